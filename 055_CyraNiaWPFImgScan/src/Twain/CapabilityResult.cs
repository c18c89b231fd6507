/*
 * Abstract base for capability results, carrying the TWAIN condition code and return code of the
 * operation.
 */
namespace CyraNia.WPF.ImgScan.Twain
{
    public abstract class CapabilityResult
    {
        TWCC _conditionCode;
        TWRC _errorCode;

        public TWCC ConditionCode { get { return _conditionCode; } set { _conditionCode = value; } }
        public TWRC ErrorCode { get { return _errorCode; } set { _errorCode = value; } }
    }
}
