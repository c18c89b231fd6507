using System.Drawing.Imaging;

namespace CyraNia.WPF.ImgBarDecoder
{
    /// <summary>
    /// Tesseract recognition modes.
    /// </summary>
    public enum ICImageOCRType : int
    {
        /// <summary> Tesseract only</summary>
        OEM_TESSERACT_ONLY = 0,
        /// <summary> Cube only</summary>
        OEM_CUBE_LSTM_ONLY = 1,
        /// <summary> Tesseract + Cube</summary>
        OEM_CUBE_LSTM_COMBINED = 2,
        /// <summary> Default, use datafiles if avaliable</summary>
        OEM_DEFAULT = 3
    }
}
