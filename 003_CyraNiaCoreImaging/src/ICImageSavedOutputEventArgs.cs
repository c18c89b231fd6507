/*
 * Holds the output of a saved image as event data: raw bytes or a memory stream, an annotations
 * string, a file name, and a page count and position, each kept in a field behind a plain
 * read-write property.
 */
namespace CyraNia.Core.Imaging
{
    using System;
    using System.IO;

    public class ICImageSavedOutputEventArgs : EventArgs
    {
        private byte[] outputByteArray;
        private string outputAnnotations;
        private MemoryStream outputMemoryStream;
        private int pageCount;
        private int pagePosition;
        private string outputFileName;

        public byte[] OutputByteArray
        {
            get { return outputByteArray; }
            set { outputByteArray = value; }
        }

        public string OutputAnnotations
        {
            get { return outputAnnotations; }
            set { outputAnnotations = value; }
        }

        public string OutputFileName
        {
            get { return outputFileName; }
            set { outputFileName = value; }
        }

        /// <summary>
        /// The byte array and stream are stored by reference as given and are not kept in step with
        /// each other, so either may be null.
        /// </summary>
        public MemoryStream OutputMemoryStream
        {
            get { return outputMemoryStream; }
            set { outputMemoryStream = value; }
        }

        public int PageCount
        {
            get { return pageCount; }
            set { pageCount = value; }
        }

        /// <summary>
        /// No check ties this to PageCount, and any int is accepted.
        /// </summary>
        public int PagePosition
        {
            get { return pagePosition; }
            set { pagePosition = value; }
        }
    }
}
