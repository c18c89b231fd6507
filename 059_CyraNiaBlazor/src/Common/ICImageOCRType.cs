namespace CyraNia.Blazor.Common
{
    public enum ICImageOCRType
    {
        OEM_TESSERACT_ONLY = 0,  // Run Tesseract only - fastest
        OEM_CUBE_LSTM_ONLY = 1,  // Run Cube only - better accuracy, but slower
        OEM_CUBE_LSTM_COMBINED = 2,  // Run both and combine results - best accuracy
        /// <summary>
        /// OEM_DEFAULT is a separate value, 3, not an alias for one of the three modes.
        /// </summary>
        OEM_DEFAULT = 3  // Specify this mode when calling init_*(),
    }
}
