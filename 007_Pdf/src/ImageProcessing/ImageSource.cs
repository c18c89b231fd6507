/*
 * Wraps an image saver and caches the image's bytes, a bitmap, a stream and a data length. Callers
 * fill these through the setters, or let GetImageBytes pull bytes from the saver by reflection,
 * and then read them back through the getters or ImageStream. Reset and Dispose both dispose the
 * bitmap and drop the cached bytes.
 */
using cry;
using System;
using System.Reflection;
using System.Drawing;
using System.IO;
using System.Runtime;
using System.Runtime.CompilerServices;

namespace ImageProcessing
{
    internal class ImageSource : IDisposable
    {
        private ImageSaving.ImageSaver saver = null;
        private byte[] imageBytes = null;
        private Bitmap bitmap = null;
        private Stream imageStream = null;
        private int dataLength = 0;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ImageSource(ImageSaving.ImageSaver image)
        {
            saver = image;
        }

        /// <summary>
        /// The result of Bootstrap3.ltd on the cached bytes decides between a fresh MemoryStream
        /// over those bytes and the stored stream; the setter ignores null, so the earlier stream
        /// is kept.
        /// </summary>
        public Stream ImageStream
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return !Bootstrap3.ltd(imageBytes) ? new MemoryStream(imageBytes) : imageStream; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { if (value != null) imageStream = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] GetImageBytes()
        {
            // For any image type other than AGqT, the cached bytes are passed through
            // Bootstrap3.ptd with no fetch from the saver.
            if (saver.akkn() != CyraNia.Shared.Common.ICImageType.AGqT)
                return Bootstrap3.ptd<byte[]>(imageBytes);

            // A fetch happens only when akqi is below one and nothing is cached yet, so later
            // calls reuse the bytes from the first successful fetch.
            if (saver.akqi() < 1 && (null == imageBytes || imageBytes.Length <= 0))
                try
                {
                    // Takes the first non-public instance member of the saver's runtime type whose
                    // name comes from Bootstrap3.vwl and invokes it with no arguments; any
                    // failure, including a missing member, is swallowed and leaves imageBytes
                    // unchanged.
                    MethodInfo methodInfo = (MethodInfo)saver.GetType().GetMember(Bootstrap3.vwl(25003), BindingFlags.NonPublic | BindingFlags.Instance)[0];
                    imageBytes = (byte[])methodInfo.Invoke(saver, new object[0]);
                }
                catch (Exception) { }

            return Bootstrap3.ptd<byte[]>(imageBytes);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetImageBytes(byte[] rawIconDir)
        {
            // A null argument is ignored, so any bytes cached earlier stay in place.
            if (rawIconDir != null)
                imageBytes = rawIconDir;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetDataLength()
        {
            return dataLength;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetDataLength(int length)
        {
            dataLength = length;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Bitmap GetBitmap()
        {
            return bitmap;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetBitmap(Bitmap image)
        {
            bitmap = image;
        }

        // Public implementation of Dispose pattern callable by consumers.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void Reset()
        {
            if (bitmap != null)
                bitmap.Dispose();

            if (imageBytes != null)
                imageBytes = null;
        }

        // Protected implementation of Dispose pattern.
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Dispose(bool disposing)
        {
            // The flag is not consulted; both explicit disposal and this overload run the same
            // Reset steps.
            Reset();
        }//--- End of Dispose 
    }//--- End of class
}//--- End of Namespace
