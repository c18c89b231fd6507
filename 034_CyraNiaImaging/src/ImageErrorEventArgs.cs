/*
 * Defines three event-argument classes for image work, all plain holders whose setters store
 * values without checks. One reports a change in a page collection: the page count, the position,
 * a display flag, and the page as a bitmap, bytes or both. One reports an error: a status flag, a
 * description, and the names of the class and method involved. One carries requested image bytes
 * along with two optional yes/no answers.
 */
using System;

namespace CyraNia.Imaging
{
    public class ImageCollectionChangedEventArgs: EventArgs 
    {
        #region Public properties
        private int m_TotalPages;

        public int TotalPages
        {
            get
            {
                return m_TotalPages;
            }
            set
            {
                m_TotalPages = value;
            }
        }

        private int m_PagePosition;

        public int PagePosition
        {
            get
            {
                return m_PagePosition;
            }
            set
            {
                m_PagePosition = value;
            }
        }

        private bool m_Display;

        public bool Display
        {
            get
            {
                return m_Display;
            }
            set
            {
                m_Display = value;
            }
        }

        /// <summary>
        /// The bitmap and the bytes are separate fields, so either, both or neither may be set, and
        /// nothing here converts one into the other.
        /// </summary>
        private System.Drawing.Bitmap m_ImageBitmap;

        /// <summary>
        /// The page as a bitmap, where an engine hands it so (the WPF ImgEdit checks it).
        /// </summary>
        public System.Drawing.Bitmap ImageBitmap
        {
            get
            {
                return m_ImageBitmap;
            }
            set
            {
                m_ImageBitmap = value;
            }
        }

        private byte[] m_ImageData;

        /// <summary>
        /// Backed by a byte array despite its name. The getter returns the same array, so a handler
        /// that changes its contents changes what other handlers see.
        /// </summary>
        public byte[] ImageStream
        {
            get
            {
                return m_ImageData;
            }
            set
            {
                m_ImageData = value;
            }
        }
        #endregion
    }

    public class ImageErrorEventArgs : EventArgs
    {
        #region Private fields
        /// <summary>
        /// True by default, so arguments built with the parameterless constructor start with
        /// RequestStatus true.
        /// </summary>
        private bool m_RequestStatus = true;
        private string m_ClassName;
        private string m_MethodName;
        private string m_ErrorDescription;
        #endregion

        #region Constructors
        public ImageErrorEventArgs()
        {

        }
        /// <summary>
        /// The description comes before the class and method names in this argument list, so
        /// callers must pass them in that order.
        /// </summary>
        public ImageErrorEventArgs(bool Status, string Description, string Class,
                                    string Method)
        {
            m_RequestStatus = Status;
            m_ErrorDescription = Description;
            m_ClassName = Class;
            m_MethodName = Method;
        }
        #endregion

        #region Public Properties
        public bool RequestStatus
        {
            get
            {
                return m_RequestStatus;
            }
            set
            {
                m_RequestStatus = value;
            }
        }

        public string ClassName
        {
            get
            {
                return m_ClassName;
            }
            set
            {
                m_ClassName = value;
            }
        }

        public string MethodName
        {
            get
            {
                return m_MethodName;
            }
            set
            {
                m_MethodName = value;
            }
        }
        public string ErrorDescription
        {
            get
            {
                return m_ErrorDescription;
            }
            set
            {
                m_ErrorDescription = value;
            }
        }
        #endregion

    }   



    public class ImageRequestedEventArgs : EventArgs
    {
        #region Private fields
        private byte[] m_ImageByteArray;
        #endregion

        #region Public Properties

        public byte[] ImageByteArray
        {
            get
            {
                return m_ImageByteArray;
            }
            set
            {
                m_ImageByteArray = value;
            }
        }

        /// <summary>
        /// The public field and the property share this storage, so writes through either are seen
        /// by both. null stands apart from true and false as "not set".
        /// </summary>
        public bool? m_IsBlankPage = null;
        public bool? IsBlankPage
        {
            get
            {
                return m_IsBlankPage;
            }
            set
            {
                m_IsBlankPage = value;
            }
        }

        /// <summary>
        /// Starts null like IsBlankPage, so a handler that never sets it leaves the value neither
        /// true nor false.
        /// </summary>
        public bool? m_IsRequestFinished = null;
        public bool? IsRequestFinished
        {
            get
            {
                return m_IsRequestFinished;
            }
            set
            {
                m_IsRequestFinished = value;
            }
        }

        #endregion

    }

}
