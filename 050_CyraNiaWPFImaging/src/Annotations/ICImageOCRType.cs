using System;
using CyraNia.Resources;

namespace CyraNia.WPF.Imaging.Annotations
{
    /// <summary>
    /// This enumerator defines numerable OCR type that the OCR engine can recognize.
    /// </summary>
    [Serializable()]
    public enum ICImageOCRType
    {  
        /// <summary>
        /// Recognize only alphanumeric characters
        /// </summary>
        Alfanumeric,
        /// <summary>
        /// Recognize only numeric characters
        /// </summary>
        Numeric
    }
}
