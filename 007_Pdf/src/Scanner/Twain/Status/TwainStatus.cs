/*
 * Abstract base that gives a derived result object two status slots, a TWCC condition code and a
 * TWRC result code, each with its own get and set pair.
 */
namespace Scanner.Twain.Status
{
    internal abstract class TwainStatus
    {
        /// <summary>
        /// Holds the enum's zero value until SetReturnCode runs.
        /// </summary>
        private CyraNia.Shared.ImgScan.Twain.TWCC returnCode;

        private CyraNia.Shared.ImgScan.Twain.TWRC resultCode;

        /// <summary>
        /// Protected, so only subclasses such as CapabilityItem can be constructed.
        /// </summary>
        protected TwainStatus()
        {
        }

        internal CyraNia.Shared.ImgScan.Twain.TWCC GetReturnCode()
        {
            return returnCode;
        }

        internal void SetReturnCode(CyraNia.Shared.ImgScan.Twain.TWCC value)
        {
            returnCode = value;
        }

        internal CyraNia.Shared.ImgScan.Twain.TWRC GetResultCode()
        {
            return resultCode;
        }

        internal void SetResultCode(CyraNia.Shared.ImgScan.Twain.TWRC value)
        {
            resultCode = value;
        }
    }
}
