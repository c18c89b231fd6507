using System.Windows;

using CyraNia.Shared.ImgAnnotations;

namespace CyraNia.Imaging.Annotations.Objects
{
    /// <summary>
    /// Only text styling is serialized; m_lineColor has no property and is never sent.
    /// </summary>
    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class ICStampAnnotation : ICAnnotationObject
    {
        /// <summary>
        /// A fresh ICFont and black text are the defaults, so a new stamp can be drawn without
        /// setting a font.
        /// </summary>
        private ICFont m_TextFont = new ICFont();
        /// <summary>
        /// TextAngle starts at zero; its units are not set here.
        /// </summary>
        private double m_TextAngle = 0;
        private string m_Text = string.Empty;
        private ICColor m_TextColor = new ICColor(System.Drawing.Color.Black);
        private ICColor m_lineColor = new ICColor(System.Drawing.Color.Black);
        public ICStampAnnotation()
            : base()
        {
            this.AnnotationObjectType = AnnotationType.StampAnnotation;
        }

        [System.Runtime.Serialization.DataMember()]
        public ICFont TextFont
        {
            get
            {
                return this.m_TextFont;
            }
            set
            {
                this.m_TextFont = value;
            }
        }
        [System.Runtime.Serialization.DataMember()]
        public string Text
        {
            get
            {
                return this.m_Text;
            }
            set
            {
                this.m_Text = value;
            }
        }
        [System.Runtime.Serialization.DataMember()]
        public double TextAngle
        {
            get
            {
                return this.m_TextAngle;
            }
            set
            {
                this.m_TextAngle = value;
            }
        }
        [System.Runtime.Serialization.DataMember()]
        public ICColor TextColor
        {
            get
            {
                return this.m_TextColor;
            }
            set
            {
                this.m_TextColor = value;
            }
        }
    }
}
