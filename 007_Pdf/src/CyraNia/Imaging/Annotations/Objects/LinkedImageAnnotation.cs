/*
 * Draws a picture read from a file path as an annotation. The bitmap is loaded on first use and
 * stays cached until ImagePath is set to a different value, which clears the cache. Draw rotates
 * the drawing about the X, Y point, can resize the annotation to match the container's resolution,
 * and then paints the cached image.
 */
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

namespace CyraNia.Imaging.Annotations.Objects
{
	public class LinkedImageAnnotation : ICImageAnnotation
	{
		private string imagePath;
		private Image localCacheImage;

		#region Properties
		
		public string ImagePath {get {return imagePath;} set{if (value != imagePath) {imagePath = value; localCacheImage = null;}}}
		#endregion //Properties 
		

		public override Image GetImage()
		{
			try
			{
				if(localCacheImage == null)
				localCacheImage = new Bitmap(imagePath);
				return localCacheImage;
			}
			catch
			{
				// Any failure while loading gives null, which Draw treats as nothing to paint.
				return (null);
			}

		}

		#region Internal Methods

		internal override void Draw(Graphics g)
		{
			
			GraphicsContainer gContainer = g.BeginContainer();
			Matrix m = g.Transform;
			if(this.Rotation != 0)
			{
				m.RotateAt((float) this.Rotation, new PointF((float) this.X, (float) this.Y), MatrixOrder.Append);
				g.Transform = m;
			}

			Image rotatedImage = GetImage();

			if(rotatedImage != null)
			{

				if(this.AutoSize == true)  //Enable image auto resize
				{
					// Converts pixels to inches at the image's own resolution, then back to pixels
					// at the container's resolution. For example, a 600-pixel image at 300 DPI in
					// a 96 DPI container becomes 192 pixels wide.
					double scaleWidth = (rotatedImage.Width / rotatedImage.HorizontalResolution) * this.Container.HorizontalResolution;
					double scaleHeight = (rotatedImage.Height / rotatedImage.VerticalResolution) * this.Container.VerticalResolution;
					this.Height = (int) scaleHeight;
					this.Width = (int) scaleWidth;
				}
				g.DrawImage(rotatedImage, (float) this.X, (float) this.Y, (float) this.Width, (float) this.Height);

			}

			g.EndContainer(gContainer);
	
		}	
		#endregion //Internal Methods
	}
}
