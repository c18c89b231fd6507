/*
 * Holds a scan area as four float edges together with the unit they are measured in. It only
 * stores values and checks nothing, so Top can exceed Bottom or Left exceed Right.
 */
using System.Reflection;
using CyraNia.Shared.ImgScan.Twain;

namespace CyraNia.Win32.ImgScan.Twain
{
    [Obfuscation(Feature =  "renaming" , ApplyToMembers = true)]
    public class AreaSettings
    {
        private object m_ParentObject;
        #region ICAP_UNITS Member(s)
        /// <summary>
        /// One unit applies to all four edges. Setting it does not rescale edges already stored, so
        /// they must be set again in the new unit.
        /// </summary>
        private ICAP_UNITS m_Units;
        public ICAP_UNITS Units
        {
            get { return m_Units; }
            set { m_Units = value; }
        }
        #endregion
        #region Area Management
        private float m_Top;
        public float Top
        {
            get { return m_Top; }
            set { m_Top = value; }
        }
        private float m_Left;
        public float Left
        {
            get { return m_Left; }
            set { m_Left = value; }
        }
        private float m_Bottom;
        public float Bottom
        {
            get { return m_Bottom; }
            set { m_Bottom = value; }
        }
        private float m_Right;
        public float Right
        {
            get { return m_Right; }
            set { m_Right = value; }
        }
        #endregion
    }
}
