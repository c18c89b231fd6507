/*
 * Holds an image format and checks whether its frames fit a classic icon layout: a single frame,
 * or five frames with a thumbnail whose frames 1 to 4 are 72, 48, 32 and 16 pixels square. In
 * either case every frame must be below 256 pixels on both sides and use 1, 4, 8, 24 or 32 bits
 * per pixel. Load and Dispose both clear the file name, buffers and entry names, and Dispose does
 * its clearing through Load.
 */
using CyraNia.Shared.Common;
using System;
using System.Runtime.CompilerServices;

namespace ImageArchive
{
    internal class ImageFileRecord : IDisposable
    {
        private ICImageFormat imageFormat = null;
        private string fileName = null;
        private byte[] buffer = null;
        private byte[] extraBuffer = null;
        private string[] entryNames = null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ICImageFormat GetFormat() => imageFormat;

        /// <summary>
        /// Only the file name is kept; the byte array passed in is not stored in any field.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ImageFileRecord(string fileName, byte[] pBuffer)
        {
            this.fileName = fileName;
        }

        /// <summary>
        /// Drops the references to both buffers, the entry names and the file name; imageFormat is
        /// left as it is, so GetFormat still returns the same object afterwards.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void Load()
        {
            buffer = null;
            entryNames = null;
            extraBuffer = null;
            fileName = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsClassicIconLayout()
        {
            // A frame count other than one is accepted only for the exact five-frame shape checked
            // below; frame 0 gets no size check there and is checked only by the loop that
            // follows.
            if (imageFormat.FrameCount != 1)
            {
                bool flag1 = false;
                if (5 == imageFormat.FrameCount && imageFormat.HasThumbnail)
                {
                    uint num1 = 1;
                    ICImageInfo icImageInfo = imageFormat.GetImageInfo(num1);
                    if (icImageInfo.FrameWidth == 72U && icImageInfo.FrameHeight == 72U)
                    {
                        ICImageInfo imageInfo = imageFormat.GetImageInfo(2U);
                        if (imageInfo.FrameWidth == 48U && imageInfo.FrameHeight == 48U)
                        {
                            ICImageInfo icImageInfo2 = imageFormat.GetImageInfo(3U);
                            if (icImageInfo2.FrameWidth == 32U && icImageInfo2.FrameHeight == 32U)
                            {
                                ICImageInfo imageInfo2 = imageFormat.GetImageInfo(4U);
                                if (imageInfo2.FrameWidth == 16U && imageInfo2.FrameHeight == 16U)
                                    flag1 = true;
                            }
                        }
                    }
                }
                if (!flag1)
                    return false;
            }
            uint num2 = 0;
            // Every frame, including a single one, must pass both the size check and the depth
            // check; for example, a 32x32 frame at 16 bits per pixel reaches the default case,
            // fails the 32 comparison and returns false.
            while (num2 < imageFormat.FrameCount)
            {
                ICImageInfo imageInfo = imageFormat.GetImageInfo(num2);
                // Either side equal to 256 rejects the frame, even when the other side is smaller.
                if (imageInfo.FrameWidth == 256U || imageInfo.FrameHeight == 256U)
                    return false;
                bool flag2;
                switch (imageInfo.FrameBPP)
                {
                    case 1:
                    case 4:
                    case 8:
                    case 24:
                        flag2 = true;
                        break;
                    default:
                        flag2 = 32 == imageInfo.FrameBPP;
                        break;
                }
                if (!flag2)
                    return false;
                ++num2;
            }
            return true;
        }

        // Public implementation of Dispose pattern callable by consumers.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            // Clearing is delegated to Load, so disposing and loading leave the same fields null.
            Load();
            GC.SuppressFinalize(this);
        }
    }//--- End of class
}//--- End of Namespace
