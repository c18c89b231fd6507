/*
 * Carries an image as a byte array with two nullable flags, all settable after construction and
 * null until set.
 */
using System;

namespace CyraNia.WPF.Imaging
{
    public class ImageRequestedEventArgs : EventArgs
    {
        private byte[] _imageArray;
        private bool? _isBlankPage;
        private bool? _isFinished;

        public byte[] ImageByteArray
        {
            get { return _imageArray; }
            set { _imageArray = value; }
        }

        /// <summary>
        /// Null here means the flag was never set, which differs from an explicit true or false.
        /// </summary>
        public bool? IsBlankPage
        {
            get { return _isBlankPage; }
            set { _isBlankPage = value; }
        }

        public bool? IsRequestFinished
        {
            get { return _isFinished; }
            set { _isFinished = value; }
        }
    }
}
