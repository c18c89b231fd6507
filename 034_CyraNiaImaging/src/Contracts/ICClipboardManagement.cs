/*
 * Carries pasted image bytes and an X, Y position under a fixed contract name and namespace.
 */
using System.Windows;

namespace CyraNia.Imaging.Contracts
{
    [System.Runtime.Serialization.DataContract(Name = "ICClipboardManagement", Namespace = "urn:ic.cyrania.net")]
    public class ICClipboardManagement
    {
        /// <summary>
        /// PasteImage has no initializer and starts null.
        /// </summary>
        [System.Runtime.Serialization.DataMember()]
        public byte[] PasteImage { get; set; }
        [System.Runtime.Serialization.DataMember()]
        public int X { get; set; }
        [System.Runtime.Serialization.DataMember()]
        public int Y { get; set; }
    }
}
