using System;
using System.Runtime.Serialization;
using CyraNia.Imaging.Annotations.Objects;

namespace CyraNia.Imaging.Annotations
{
	/// <summary>
	/// Base of every annotation kept on a page: its type, position, size, rotation and
	/// identifiers. The data classes use the parameterless constructor; the drawing classes pass
	/// their position, size and rotation through the positional one and override Draw.
	/// </summary>
	[DataContract(IsReference = true)]
	[KnownType(typeof(ICShapeAnnotation))]
	[KnownType(typeof(ICZoneAnnotation))]
	[KnownType(typeof(ICImageAnnotation))]
	[KnownType(typeof(ICTextAnnotation))]
	[KnownType(typeof(ICStampAnnotation))]
	public abstract class ICAnnotationObject
	{
		private AnnotationType m_AnnotationObjectType;
		private bool m_AutoSize;
		private double m_X;
		private double m_Y;
		private double m_Width;
		private double m_Height;
		private double m_Rotation;
		private int m_ID;
		private string m_UID;
		private bool m_IsVisible = true;
		private bool m_IsProtected;
		private string m_ToolTip;
		private string m_Tag;
		private ICAnnotationObjects m_Container;

		/// <summary>
		/// Each annotation made gets a UID of its own: the viewers find an annotation's data by it
		/// (ICAnnotationObjects.Contains). A restored annotation keeps the UID it was saved with.
		/// </summary>
		protected ICAnnotationObject()
		{
			m_UID = Guid.NewGuid().ToString();
		}

		protected ICAnnotationObject(double posX, double posY, double width, double height, double rotation)
		{
			m_X = posX;
			m_Y = posY;
			m_Width = width;
			m_Height = height;
			m_Rotation = rotation;
			m_UID = Guid.NewGuid().ToString();
		}

		[DataMember]
		public AnnotationType AnnotationObjectType
		{
			get { return m_AnnotationObjectType; }
			set { m_AnnotationObjectType = value; }
		}

		[DataMember]
		public bool AutoSize
		{
			get { return m_AutoSize; }
			set { m_AutoSize = value; }
		}

		[DataMember]
		public double X
		{
			get { return m_X; }
			set { m_X = value; }
		}

		[DataMember]
		public double Y
		{
			get { return m_Y; }
			set { m_Y = value; }
		}

		[DataMember]
		public double Width
		{
			get { return m_Width; }
			set { m_Width = value; }
		}

		[DataMember]
		public double Height
		{
			get { return m_Height; }
			set { m_Height = value; }
		}

		[DataMember]
		public double Rotation
		{
			get { return m_Rotation; }
			set { m_Rotation = value; }
		}

		[DataMember]
		public int ID
		{
			get { return m_ID; }
			set { m_ID = value; }
		}

		[DataMember]
		public string UID
		{
			get { return m_UID; }
			set { m_UID = value; }
		}

		[DataMember]
		public bool IsVisible
		{
			get { return m_IsVisible; }
			set { m_IsVisible = value; }
		}

		[DataMember]
		public bool IsProtected
		{
			get { return m_IsProtected; }
			set { m_IsProtected = value; }
		}

		[DataMember]
		public virtual string ToolTip
		{
			get { return m_ToolTip; }
			set { m_ToolTip = value; }
		}

		[DataMember]
		public string Tag
		{
			get { return m_Tag; }
			set { m_Tag = value; }
		}

		/// <summary>
		/// The page collection the annotation was added to; set by ICAnnotationObjects.Add and
		/// not serialized (the collection carries its items).
		/// </summary>
		public ICAnnotationObjects Container
		{
			get { return m_Container; }
			set { m_Container = value; }
		}

		/// <summary>
		/// Draws a visible annotation, turned by Rotation degrees about its top-left corner (X, Y)
		/// as LinkedImageAnnotation does; each drawing class renders itself in Render. Zones
		/// render nothing.
		/// </summary>
		internal virtual void Draw(System.Drawing.Graphics DrawGraphics)
		{
			if (!IsVisible)
				return;

			System.Drawing.Drawing2D.GraphicsContainer container = DrawGraphics.BeginContainer();
			if (Rotation != 0)
			{
				System.Drawing.Drawing2D.Matrix m = DrawGraphics.Transform;
				m.RotateAt((float)Rotation, new System.Drawing.PointF((float)X, (float)Y), System.Drawing.Drawing2D.MatrixOrder.Append);
				DrawGraphics.Transform = m;
			}
			Render(DrawGraphics);
			DrawGraphics.EndContainer(container);
		}

		internal virtual void Render(System.Drawing.Graphics DrawGraphics)
		{
		}

		/// <summary>
		/// The annotation's rectangle on the page.
		/// </summary>
		internal System.Drawing.RectangleF Bounds
		{
			get { return new System.Drawing.RectangleF((float)X, (float)Y, (float)Width, (float)Height); }
		}
	}
}
