/*
 * Holds a paper size as a width and height in inches plus a reference to an ICImagePaperSizeValues
 * entry, and serializes all three as data members. Each setter only stores its value, so nothing
 * here keeps the inch pair in step with the values object.
 */
using System;
using System.Windows;
using System.Runtime.Serialization;

namespace CyraNia.Imaging
{
    [DataContract()]
    public class ICImagePaperSize: IDisposable
    {
        #region Private fields
        private double m_PaperInchesX;
        private double m_PaperInchesY;
        private ICImagePaperSizeValues m_PaperSizeValue;
        #endregion

        #region Public properties
        [DataMember()]
        public double PaperInchesX
        {
            get
            {
                return m_PaperInchesX;
            }
            set
            {
                m_PaperInchesX = value;
            }
        }

        [DataMember()]
        public double PaperInchesY
        {
            get
            {
                return m_PaperInchesY;
            }
            set
            {
                m_PaperInchesY = value;
            }
        }

        /// <summary>
        /// Defaults to null, because the field has no initializer, so readers must check it before
        /// use.
        /// </summary>
        [DataMember()]
        public ICImagePaperSizeValues PaperSizeValue
        {
            get
            {
                return m_PaperSizeValue;
            }
            set
            {
                m_PaperSizeValue = value;
            }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {

        }

        #endregion
    }
}
