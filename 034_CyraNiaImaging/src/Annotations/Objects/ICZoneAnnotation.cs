/*
 * Base for zones marked on an image: it keeps a zone number and the outline and fill settings its
 * zone subclasses share, and passes position, size and rotation to ICAnnotationObject. No drawing
 * happens here. The values are data members saved with the annotation, and each is a virtual
 * property over its own field.
 */
using System.Windows;

using CyraNia.Shared.ImgAnnotations;

namespace CyraNia.Imaging.Annotations.Objects
{
    /// <summary>
    /// KnownType lets DataContractSerializer write and read back the barcode, OCR and zoom-to zone
    /// subclasses where a member is declared as ICZoneAnnotation, and IsReference keeps a zone that
    /// is shared by several references as one object.
    /// </summary>
    [System.Runtime.Serialization.DataContract(IsReference = true)]
    [System.Runtime.Serialization.KnownType(typeof(ICBarcodeZoneAnnotation))]
    [System.Runtime.Serialization.KnownType(typeof(ICOCRZoneAnnotation))]
    [System.Runtime.Serialization.KnownType(typeof(ICZoomToZoneAnnotation))]
    public abstract class ICZoneAnnotation : ICAnnotationObject
    {
        /// <summary>
        /// Protected, so subclasses can read and write the number directly without going through
        /// the virtual ZoneID; an override of ZoneID that stores its value elsewhere would leave
        /// this field out of step. Starts at 0.
        /// </summary>
        protected int m_zoneID = 0;
        /// <summary>
        /// Defaults match ICShapeAnnotation's: a black outline one unit wide and a white fill with
        /// Fill on and FillTransparency 255.
        /// </summary>
        private ICColor m_lineColor = new ICColor(System.Drawing.Color.Black);
        private ICColor m_fillColor = new ICColor(System.Drawing.Color.White);
        private double m_lineWidth = 1;
        private bool m_fill = true;
        private byte m_fillTransparency = 255;

        protected ICZoneAnnotation()
            : base()
        {
        }

        /// <summary>
        /// Position, size and rotation as the drawing classes pass them.
        /// </summary>
        protected ICZoneAnnotation(System.Drawing.Point AnnotationPosition) : base(AnnotationPosition.X, AnnotationPosition.Y, 0, 0, 0) { }
        /// <summary>
        /// Overloads without a size pass width and height 0, and those without a rotation pass 0;
        /// the barcode and OCR zones shown use only the parameterless constructor.
        /// </summary>
        protected ICZoneAnnotation(int posX, int posY) : base(posX, posY, 0, 0, 0) { }
        protected ICZoneAnnotation(System.Drawing.Point AnnotationPosition, System.Drawing.Size AnnotationSize) : base(AnnotationPosition.X, AnnotationPosition.Y, AnnotationSize.Width, AnnotationSize.Height, 0) { }
        protected ICZoneAnnotation(int posX, int posY, System.Drawing.Size AnnotationSize) : base(posX, posY, AnnotationSize.Width, AnnotationSize.Height, 0) { }
        protected ICZoneAnnotation(int posX, int posY, int width, int height) : base(posX, posY, width, height, 0) { }
        protected ICZoneAnnotation(System.Drawing.Point AnnotationPosition, float Rotation) : base(AnnotationPosition.X, AnnotationPosition.Y, 0, 0, Rotation) { }
        protected ICZoneAnnotation(int posX, int posY, float Rotation) : base(posX, posY, 0, 0, Rotation) { }
        protected ICZoneAnnotation(System.Drawing.Point AnnotationPosition, System.Drawing.Size AnnotationSize, float Rotation) : base(AnnotationPosition.X, AnnotationPosition.Y, AnnotationSize.Width, AnnotationSize.Height, Rotation) { }
        protected ICZoneAnnotation(int posX, int posY, System.Drawing.Size AnnotationSize, float Rotation) : base(posX, posY, AnnotationSize.Width, AnnotationSize.Height, Rotation) { }
        protected ICZoneAnnotation(int posX, int posY, int width, int height, float Rotation) : base(posX, posY, width, height, Rotation) { }

        [System.Runtime.Serialization.DataMember()]
        public virtual int ZoneID
        {
            get
            {
                return this.m_zoneID;
            }
            set
            {
                this.m_zoneID = value;
            }
        }
        [System.Runtime.Serialization.DataMember()]
        public virtual double LineWidth
        {
            get
            {
                return this.m_lineWidth;
            }
            set
            {
                this.m_lineWidth = value;
            }
        }
        [System.Runtime.Serialization.DataMember()]
        public virtual ICColor LineColor
        {
            get
            {
                return this.m_lineColor;
            }
            set
            {
                this.m_lineColor = value;
            }
        }
        /// <summary>
        /// A byte, so any value from 0 to 255 is accepted without a range check.
        /// </summary>
        [System.Runtime.Serialization.DataMember()]
        public virtual byte FillTransparency
        {
            get
            {
                return this.m_fillTransparency;
            }
            set
            {
                this.m_fillTransparency = value;
            }
        }
        /// <summary>
        /// Fill and FillColor are independent, so turning Fill off leaves FillColor unchanged.
        /// </summary>
        [System.Runtime.Serialization.DataMember()]
        public virtual bool Fill
        {
            get
            {
                return this.m_fill;
            }
            set
            {
                this.m_fill = value;
            }
        }
        [System.Runtime.Serialization.DataMember()]
        public virtual ICColor FillColor
        {
            get
            {
                return this.m_fillColor;
            }
            set
            {
                this.m_fillColor = value;
            }
        }
    }
}
