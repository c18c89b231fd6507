using System.Drawing;
using System.Drawing.Drawing2D;
using static CyraNia.Win32.Imaging.ImgEdit;

namespace CyraNia.Win32.Imaging.Annotations.Objects
{
	/// <summary>
	/// Represent a zoom to zone annotation.
	/// </summary>
	public class ICZoomToZoneAnnotation : ICZoneAnnotation
	{
		/// <summary>
		/// Creates the annotation on a new stored ZoomToZone annotation, as ICTextAnnotation does.
		/// </summary>
		public ICZoomToZoneAnnotation()
		{
			SetWrappedObject(new CyraNia.Imaging.Annotations.Objects.ICZoomToZoneAnnotation());
			SetAnnotationObjectType(AnnotationType.ZoomToZoneAnnotation);
		}

		#region Paint

		/// <summary> 
		/// Called when the object needs to drawing on graphics.
		/// </summary>
		/// <param name="canvas">Represent canvas where draw this annotation.</param>
		internal override void Render(ImgEditCanvas canvas)
		{
			// Hidden annotations skip both drawing and hit-tester updates.
			if (false == IsVisible)
				return;


			Point startDrawPoint = GetCanvasPoint(canvas, canvas.Scale);
			Size size = GetScaledSize(canvas.Scale);

			GraphicsContainer Container = canvas.Canvas.BeginContainer();
			Matrix oldMatrix = canvas.Canvas.Transform;

			Rectangle rect = new Rectangle(startDrawPoint, size);
			if (this.Fill == true)
			{
				// The alpha comes from FillTransparency and replaces any alpha in FillColor. For
				// example, 128 with Red gives a half-transparent red.
				canvas.Canvas.FillRectangle(new SolidBrush(Color.FromArgb(this.FillTransparency, this.FillColor)), rect);
			}
			// The pen width scales with the zoom, so a width of 2 at scale 1.5 draws 3 pixels
			// wide.
			Pen pen = new Pen(this.LineColor, (float)(this.LineWidth * canvas.Scale));
			canvas.Canvas.DrawRectangle(pen, rect);


			// Ending the container restores the graphics state that was saved when it began.
			canvas.Canvas.EndContainer(Container);
			pen.Dispose();

			// The hit tester is updated after drawing so that selection handles follow the scaled
			// rectangle.
			GetHitTester().DrawHandles(canvas, canvas.Scale, startDrawPoint, size, this.IsSelected);

			SetChangeTracking(true);

		}

		internal override void OnWrappedChanged()
		{

		}

		#endregion
	}
}
