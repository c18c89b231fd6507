/*
 * Declares a serializable set of page parameters for image operations: six int page and position
 * fields plus a byte array named TransformImage. Each int starts at -1 for objects built with new,
 * so a receiver sees -1 in any of them that the caller left alone. TransformImage starts null.
 */
#pragma warning disable 1591

namespace CyraNia.Imaging.Contracts {
    using System.Runtime.Serialization;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:ic.cyrania.net", Name="ICImageManagement")]
    public class ICImageManagement {
        
        /// <summary>
        /// The -1 values are field initializers, which DataContractSerializer skips on
        /// deserialization. Every member is still emitted, so -1 round-trips when present, but an
        /// element missing from the XML yields 0 instead of -1.
        /// </summary>
        private int m_StartPageField = -1;
        
        private int m_EndPageField = -1;
        
        private int m_BeginPositionField = -1;
        
        private int m_SourcePageField = -1;
        
        private int m_TargetPageField = -1;
        
        private int m_PageField = -1;
        
        /// <summary>
        /// TransformImage is written as base64 text and returned by reference, so edits to the
        /// array returned by the getter change this object.
        /// </summary>
        private byte[] TransformImageField;
        
        /// <summary>
        /// No property checks ranges or order, so a StartPage greater than EndPage, or a negative
        /// page other than -1, passes through unchanged.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int StartPage {
            get {
                return this.m_StartPageField;
            }
            set {
                this.m_StartPageField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int EndPage {
            get {
                return this.m_EndPageField;
            }
            set {
                this.m_EndPageField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int BeginPosition {
            get {
                return this.m_BeginPositionField;
            }
            set {
                this.m_BeginPositionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SourcePage {
            get {
                return this.m_SourcePageField;
            }
            set {
                this.m_SourcePageField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int TargetPage {
            get {
                return this.m_TargetPageField;
            }
            set {
                this.m_TargetPageField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Page {
            get {
                return this.m_PageField;
            }
            set {
                this.m_PageField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] TransformImage {
            get {
                return this.TransformImageField;
            }
            set {
                this.TransformImageField = value;
            }
        }
    }
}

#pragma warning restore 1591
