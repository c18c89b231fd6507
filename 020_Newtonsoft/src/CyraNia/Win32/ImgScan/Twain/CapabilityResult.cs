using System.Reflection;
using CyraNia.Shared.ImgScan.Twain;

namespace CyraNia.Win32.ImgScan.Twain
{
    /// <summary>
    /// Represents the result of a capability request.
    /// </summary>
    [Obfuscation(Feature =  "renaming" , ApplyToMembers = true)]
    public abstract class CapabilityResult
    {
        #region TWCC
        /// <summary>
        /// Both codes stay at their default values until a caller sets them.
        /// </summary>
        private TWCC m_ConditionCode;
        /// <summary>
        /// The condition code if an operation fails.
        /// </summary>
        public TWCC ConditionCode { get { return m_ConditionCode; } set { m_ConditionCode = value; } }
        #endregion
        #region TWRC
        private TWRC m_ErrorCode;
        /// <summary>
        /// The error code if a command fails.
        /// </summary>
        public TWRC ErrorCode
        {
            get { return m_ErrorCode; }
            set { m_ErrorCode = value; }
        }
        #endregion
    }
}
