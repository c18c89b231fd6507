/*
 * Abstract base for drawn shape layers. It adds line width, line colour, a fill flag, fill colour
 * and fill transparency to the position, size and rotation of ICLayerObject. The constructors only
 * unpack System.Drawing points and sizes into the base constructor, passing zero for any width,
 * height or rotation not given. RenderLayer draws nothing here and is virtual, so derived shapes
 * can override it.
 */
namespace CyraNia.Imaging.Layers.Objects
{
    using System.Runtime.Serialization;
  
    [DataContract(IsReference = true)]
    [KnownType(typeof(ICHighlightLayer))]
    public abstract class ICShapeLayer : ICLayerObject
    {
        #region Fields

        /// <summary>
        /// Field initializers run on construction but not under DataContractSerializer. A
        /// deserialized shape therefore takes these five values only from the serialized data.
        /// </summary>
        private double m_lineWidth = 1;// serializable
        /// <summary>
        /// FromColor returns its own instance, which lets the new ICColor be filled and assigned in
        /// one expression. The result is A 255 with R, G and B at 0.
        /// </summary>
        private ICColor m_lineColor = new ICColor().FromColor(System.Windows.Media.Colors.Black); // serializable // LINE COLOR 
        /// <summary>
        /// The fill starts as white, with all four channels at 255.
        /// </summary>
        private ICColor m_fillColor = new ICColor().FromColor(System.Windows.Media.Colors.White);  // serializable // FILL COLOR
        private bool m_fill = true; // serializable
        private byte m_fillTransparency = 255; // serializable // FILL TRANSPARENCY

        #endregion

        #region Constructors

        protected ICShapeLayer()
        {}

        /// <summary>
        /// Position, size and rotation as the drawing layers pass them.
        /// </summary>
        protected ICShapeLayer(System.Drawing.Point AnnotationPosition) : base(AnnotationPosition.X, AnnotationPosition.Y, 0, 0, 0) { }
        /// <summary>
        /// Integer overloads feed the double parameters of the base constructor by implicit
        /// widening. For example, (10, 20) gives X 10, Y 20, Width 0, Height 0 and Rotation 0.
        /// </summary>
        protected ICShapeLayer(int posX, int posY) : base(posX, posY, 0, 0, 0) { }
        protected ICShapeLayer(System.Drawing.Point AnnotationPosition, System.Drawing.Size AnnotationSize) : base(AnnotationPosition.X, AnnotationPosition.Y, AnnotationSize.Width, AnnotationSize.Height, 0) { }
        protected ICShapeLayer(int posX, int posY, System.Drawing.Size AnnotationSize) : base(posX, posY, AnnotationSize.Width, AnnotationSize.Height, 0) { }
        protected ICShapeLayer(int posX, int posY, int width, int height) : base(posX, posY, width, height, 0) { }
        /// <summary>
        /// The float rotation widens to double. With no size given, Width and Height stay 0.
        /// </summary>
        protected ICShapeLayer(System.Drawing.Point AnnotationPosition, float Rotation) : base(AnnotationPosition.X, AnnotationPosition.Y, 0, 0, Rotation) { }
        protected ICShapeLayer(int posX, int posY, float Rotation) : base(posX, posY, 0, 0, Rotation) { }
        protected ICShapeLayer(System.Drawing.Point AnnotationPosition, System.Drawing.Size AnnotationSize, float Rotation) : base(AnnotationPosition.X, AnnotationPosition.Y, AnnotationSize.Width, AnnotationSize.Height, Rotation) { }
        protected ICShapeLayer(int posX, int posY, System.Drawing.Size AnnotationSize, float Rotation) : base(posX, posY, AnnotationSize.Width, AnnotationSize.Height, Rotation) { }
        protected ICShapeLayer(int posX, int posY, int width, int height, float Rotation) : base(posX, posY, width, height, Rotation) { }

        #endregion
       
        #region Properties

        [DataMember]
        public virtual double LineWidth
        {
            get { return this.m_lineWidth; }
            set { this.m_lineWidth = value; }
        }
	    
        [DataMember]
        public virtual ICColor LineColor
        {
            get { return this.m_lineColor; }
            set { this.m_lineColor = value; }
        }
        
        [DataMember]
        public virtual bool Fill
        {
            get { return this.m_fill; }
            set { this.m_fill = value; }
        }
        
        [DataMember]
        public virtual ICColor FillColor
        {
            get { return this.m_fillColor; }
            set { this.m_fillColor = value; }
        }
	    
        [DataMember]
        public virtual byte FillTransparency
        {
            get { return this.m_fillTransparency; }
            set { this.m_fillTransparency = value; }
        }

        #endregion

        /// <summary>
        /// Draws the layer; each drawing layer renders itself.
        /// </summary>
        internal virtual void RenderLayer(System.Drawing.Graphics DrawGraphics)
        {
        }
    }
}
