/*
 * Carries a byte array and six integer page or position values as a WCF data contract. Each value
 * is exposed as a DataMember property over a private field, with no validation. The only behaviour
 * beyond storage is the -1 starting value that the integer fields get when the object is built
 * with new.
 */
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Runtime.Serialization;
using CyraNia.Shared.Common;

namespace CyraNia.Imaging.Contracts
{
    [DataContract(Namespace = "urn:ic.cyrania.net", Name = "ICImageManagement")]
    public class ICImageManagement
    {
        #region Members

        /// <summary>
        /// In XML encoding the serializer writes this array as base64 text. The setter keeps the
        /// caller's array reference without copying.
        /// </summary>
        byte[] m_TransformImage;
        /// <summary>
        /// Every page and position starts at -1 for objects built with new, so a value the caller
        /// never sets travels as -1 rather than 0. A deserialized object missing one of these
        /// members gets 0 instead, because DataContractSerializer skips field initializers.
        /// </summary>
        int m_StartPage = -1;
        int m_EndPage = -1;
        int m_BeginPosition = -1;
        int m_SourcePage = -1;
        int m_TargetPage = -1;
        int m_Page = -1;

        #endregion

        #region Public Properties

        [DataMember]
        public byte[] TransformImage
        {
            get
            {
                return m_TransformImage;
            }
            set
            {
                m_TransformImage = value;
            }
        }

        [DataMember]
        public int StartPage
        {
            get
            {
                return m_StartPage;
            }
            set
            {
                m_StartPage = value;
            }
        }

        [DataMember]
        public int EndPage
        {
            get
            {
                return m_EndPage;
            }
            set
            {
                m_EndPage = value;
            }
        }

        [DataMember]
        public int BeginPosition
        {
            get
            {
                return m_BeginPosition;
            }
            set
            {
                m_BeginPosition = value;
            }
        }

        [DataMember]
        public int SourcePage
        {
            get
            {
                return m_SourcePage;
            }
            set
            {
                m_SourcePage = value;
            }
        }

        [DataMember]
        public int TargetPage
        {
            get
            {
                return m_TargetPage;
            }
            set
            {
                m_TargetPage = value;
            }
        }

        [DataMember]
        public int Page
        {
            get
            {
                return m_Page;
            }
            set
            {
                m_Page = value;
            }
        }
        #endregion
    }
}
