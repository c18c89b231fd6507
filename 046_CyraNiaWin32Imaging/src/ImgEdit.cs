using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CyraNia.Imaging;

namespace CyraNia.Win32.Imaging
{
	/// <summary>
	/// The Win32 image viewer (missing from the first commit; written from its callers 022, 044,
	/// 045 and 047). It paints the selected page of its image manager's image at its zoom,
	/// hands the canvas to PageRepainted (where ImgAnnotations draws) and raises the selection
	/// events from the mouse, in image coordinates.
	/// </summary>
	public class ImgEdit : System.Windows.Forms.UserControl
	{
		#region Delegates
		public delegate void ImageLoadedEventHandler(object sender);
		public delegate void PageRepaintedEventHandler(object sender, ImgEditCanvas ImgCanvas);
		public delegate void PageNavigatedEventHandler(object sender, int PageIndex);
		public delegate void SelectionStartedEventHandler(object sender, SelectionEventArgs e);
		public delegate void SelectionEventHandler(object sender, SelectionEventArgs e);
		public delegate void SelectionFinishedEventHandler(object sender, SelectionEventArgs e);
		#endregion

		#region Enums
		/// <summary>
		/// Pointer: no selection; Select: a drag selects an area of the page; Annotation: a drag
		/// draws the annotation that ImgAnnotations is adding.
		/// </summary>
		public enum ICSelectionType
		{
			ICSelectionPointer = 0,
			ICSelectionSelect = 1,
			ICSelectionAnnotation = 2
		}

		/// <summary>
		/// The OCR languages, numbered as CyraNia.Shared.Common.ICImageOCRLanguages.
		/// </summary>
		public enum ICImageOCRLanguages
		{
			English = 0,
			French = 1,
			Italian = 2,
			German = 3,
			Spanish = 4,
			Dutch = 5,
			Portuguese = 6,
			Ukrainian = 7,
			Turkish = 8,
			Thai = 9,
			Swedish = 10,
			Swahili = 11,
			Serbian = 12,
			Albanian = 13,
			Slovenian = 14,
			Slovakian = 15,
			Romanian = 16,
			Polish = 17,
			Norwegian = 18,
			Lithuanian = 19,
			Korean = 20,
			Kannada = 21,
			Icelandic = 22,
			Indonesian = 23,
			Hindi = 24,
			Hungarian = 25,
			Croatian = 26,
			Hebrew = 27,
			Galician = 28,
			Finnish = 29,
			Basque = 30,
			Estonian = 31,
			Esperanto = 32,
			Greek = 33,
			Danish = 34,
			Czech = 35,
			Catalan = 36,
			Bulgarian = 37,
			Belarusian = 38,
			Azerbaijani = 39,
			Arabic = 40,
			Afrikaans = 41,
			Japanese = 42,
			Chinese_Simplified = 43,
			Chinese_Traditional = 44,
			Russian = 45,
			Vietnamese = 46,
			Frankish = 47,
			Math_Equation = 48,
			Amharic = 49,
			Assamese = 50,
			Azerbaijani_Cyrillic = 51,
			Bengali = 52,
			Tibetan = 53,
			Bosnian = 54,
			Cebuano = 55,
			Cherokee = 56,
			Welsh = 57,
			Dzongkha = 58,
			English_Middle = 59,
			Persian = 60,
			French_Middle = 61,
			Irish = 62,
			Greek_Ancient = 63,
			Gujarati = 64,
			Haitian = 65,
			Inuktitut = 66,
			Italian_Old = 67,
			Javanese = 68,
			Georgian = 69,
			Georgian_Old = 70,
			Kazakh = 71,
			Central_Khmer = 72,
			Kirghiz = 73,
			Kurdish = 74,
			Lao = 75,
			Latin = 76,
			Latvian = 77,
			Malayalam = 78,
			Marathi = 79,
			Macedonian = 80,
			Maltese = 81,
			Malay = 82,
			Burmese = 83,
			Nepali = 84,
			Oriya = 85,
			Panjabi = 86,
			Pushto = 87,
			Sanskrit = 88,
			Sinhala = 89,
			Spanish_Old = 90,
			Serbian_Latin = 91,
			Syriac = 92,
			Tamil = 93,
			Telugu = 94,
			Tajik = 95,
			Tagalog = 96,
			Tigrinya = 97,
			MIRCE = 98,
			MIRC = 99,
			Uighur = 100,
			Urdu = 101,
			Uzbek = 102,
			Uzbek_Cyrillic = 103,
			Yiddish = 104,
		}

		/// <summary>
		/// The OCR engine modes, numbered as CyraNia.Shared.Common.ICImageOCRType.
		/// </summary>
		public enum ICImageOCRType
		{
			OEM_TESSERACT_ONLY,
			OEM_CUBE_LSTM_ONLY,
			OEM_CUBE_LSTM_COMBINED,
			OEM_DEFAULT,
		}
		#endregion

		#region ImgEditCanvas
		/// <summary>
		/// The surface a page is painted on: its graphics (only while painting), the zoom, the
		/// position of the page's top left corner in the control and the painted page size.
		/// </summary>
		public class ImgEditCanvas
		{
			private Graphics canvas;
			private double scale = 1.0;
			private Point canvasPosition;
			private Size canvasSize;

			public Graphics Canvas
			{
				get { return this.canvas; }
			}

			public double Scale
			{
				get { return this.scale; }
			}

			public Point CanvasPosition
			{
				get { return this.canvasPosition; }
			}

			public Size CanvasSize
			{
				get { return this.canvasSize; }
			}

			internal void SetCanvas(Graphics Canvas)
			{
				this.canvas = Canvas;
			}

			internal void SetLayout(double Scale, Point CanvasPosition, Size CanvasSize)
			{
				this.scale = Scale;
				this.canvasPosition = CanvasPosition;
				this.canvasSize = CanvasSize;
			}
		}
		#endregion

		#region Members
		private ICImageManager imageManager;
		private int selectedPage;
		private double imageZoom = 1.0;
		private ICSelectionType enableSelectionType = ICSelectionType.ICSelectionPointer;
		private SelectionEventArgs selectionRectangle;
		private ImgEditCanvas drawCanvas = new ImgEditCanvas();
		private Point selectionStartPoint;
		private bool selectionInProgress;

		[Category("ImgEdit"), Description("Occurs when an image is loaded into the image manager.")]
		public event ImageLoadedEventHandler ImageLoaded = null;
		[Category("ImgEdit"), Description("Occurs after the page is painted, with the canvas it was painted on.")]
		public event PageRepaintedEventHandler PageRepainted = null;
		[Category("ImgEdit"), Description("Occurs when another page is selected.")]
		public event PageNavigatedEventHandler PageNavigated = null;
		[Category("ImgEdit"), Description("Occurs when a selection starts.")]
		public event SelectionStartedEventHandler SelectionStarted = null;
		[Category("ImgEdit"), Description("Occurs while a selection changes.")]
		public event SelectionEventHandler SelectionChanged = null;
		[Category("ImgEdit"), Description("Occurs when a selection is finished.")]
		public event SelectionFinishedEventHandler SelectionFinished = null;
		#endregion

		public ImgEdit()
		{
			this.DoubleBuffered = true;
			this.AutoScroll = true;
			this.BackColor = SystemColors.AppWorkspace;
			this.imageManager = new ICImageManager();
			this.imageManager.LoadFinished += new ICImageManager.LoadFinishedDelegate(this.OnImageLoaded);
		}

		#region Properties
		[Browsable(false), Description("Gets the image manager whose image is displayed.")]
		public ICImageManager ImageManager
		{
			get { return this.imageManager; }
		}

		[Browsable(false), Description("Gets the displayed image.")]
		public ICImage ICActualImage
		{
			get { return this.imageManager.ICImage; }
		}

		[Browsable(false), Description("Gets or sets the displayed page index.")]
		public int SelectedPage
		{
			get { return this.selectedPage; }
			set
			{
				// Indexes outside the image's pages are ignored.
				if (this.ICActualImage != null && value >= 0 && value < this.ICActualImage.ImagePagesCount)
				{
					this.selectedPage = value;
					this.selectionRectangle = null;
					this.ImgEditRefresh(true);
					if (this.PageNavigated != null)
					{
						this.PageNavigated(this, value);
					}
				}
			}
		}

		[Browsable(false), Description("Gets or sets the displayed page number (from 1).")]
		public int Page
		{
			get { return this.selectedPage + 1; }
			set { this.SelectedPage = value - 1; }
		}

		[Browsable(false), Description("Gets or sets what a drag on the page does.")]
		public ICSelectionType EnableSelectionType
		{
			get { return this.enableSelectionType; }
			set { this.enableSelectionType = value; }
		}

		[Browsable(false), Description("Gets the last selection made on the page (image coordinates).")]
		public SelectionEventArgs SelectionRectangle
		{
			get { return this.selectionRectangle; }
		}

		[Browsable(false), Description("Gets the canvas the page is painted on.")]
		public ImgEditCanvas DrawCanvas
		{
			get { return this.drawCanvas; }
		}

		[Browsable(false), Description("Gets the current displayed image zoom value.")]
		public double GetImageZoom
		{
			get { return this.imageZoom; }
		}
		#endregion

		#region Methods
		/// <summary>
		/// Sets the display zoom of the image; values outside (0, 2] are ignored.
		/// </summary>
		public void ImageZoom(float Value)
		{
			if (Value > 0 && Value <= 2)
			{
				this.imageZoom = Value;
				this.ImgEditRefresh(true);
			}
		}

		/// <summary>
		/// Takes up the image's current pages (a page index beyond them goes to the last page)
		/// and, with Repaint, paints the page again.
		/// </summary>
		public void ImgEditRefresh(bool Repaint)
		{
			Image page = this.GetPageImage();
			if (this.ICActualImage != null && this.selectedPage >= this.ICActualImage.ImagePagesCount)
			{
				this.selectedPage = Math.Max(0, this.ICActualImage.ImagePagesCount - 1);
				page = this.GetPageImage();
			}
			this.AutoScrollMinSize = (page == null) ? Size.Empty : new Size((int)(page.Width * this.imageZoom), (int)(page.Height * this.imageZoom));
			if (Repaint)
			{
				this.Invalidate();
			}
		}

		/// <summary>
		/// Aborts the running OCR of the image manager.
		/// </summary>
		public void OCRImageAbort()
		{
			this.imageManager.OCRImageAbort();
		}

		private Image GetPageImage()
		{
			ICImage image = this.ICActualImage;
			if (image == null || this.selectedPage < 0 || this.selectedPage >= image.ImagePagesCount)
			{
				return null;
			}
			return image.ImagePages[this.selectedPage].Page;
		}

		private void OnImageLoaded(object sender)
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new ImageLoadedEventHandler(this.OnImageLoaded), sender);
				return;
			}
			this.selectedPage = 0;
			this.selectionRectangle = null;
			this.ImgEditRefresh(true);
			if (this.ImageLoaded != null)
			{
				this.ImageLoaded(this);
			}
		}

		/// <summary>
		/// Turns a point of the control into a point of the page, kept within the page.
		/// </summary>
		private Point ToImagePoint(Point ControlPoint)
		{
			Image page = this.GetPageImage();
			int x = (int)((ControlPoint.X - this.drawCanvas.CanvasPosition.X) / this.imageZoom);
			int y = (int)((ControlPoint.Y - this.drawCanvas.CanvasPosition.Y) / this.imageZoom);
			return new Point(Math.Max(0, Math.Min(x, page.Width)), Math.Max(0, Math.Min(y, page.Height)));
		}

		private SelectionEventArgs GetSelection(Point EndPoint)
		{
			Point start = new Point(Math.Min(this.selectionStartPoint.X, EndPoint.X), Math.Min(this.selectionStartPoint.Y, EndPoint.Y));
			Size size = new Size(Math.Abs(EndPoint.X - this.selectionStartPoint.X), Math.Abs(EndPoint.Y - this.selectionStartPoint.Y));
			return new SelectionEventArgs(start, EndPoint, size);
		}
		#endregion

		#region Paint and mouse
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Image page = this.GetPageImage();
			if (page == null)
			{
				return;
			}
			Size size = new Size((int)(page.Width * this.imageZoom), (int)(page.Height * this.imageZoom));
			this.drawCanvas.SetLayout(this.imageZoom, this.AutoScrollPosition, size);
			e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
			e.Graphics.DrawImage(page, new Rectangle(this.AutoScrollPosition, size));
			this.drawCanvas.SetCanvas(e.Graphics);
			try
			{
				if (this.PageRepainted != null)
				{
					this.PageRepainted(this, this.drawCanvas);
				}
				if (this.selectionRectangle != null && this.enableSelectionType == ICSelectionType.ICSelectionSelect)
				{
					using (Pen pen = new Pen(Color.Blue) { DashStyle = DashStyle.Dash })
					{
						e.Graphics.DrawRectangle(pen,
							this.AutoScrollPosition.X + (int)(this.selectionRectangle.StartSelectionLocation.X * this.imageZoom),
							this.AutoScrollPosition.Y + (int)(this.selectionRectangle.StartSelectionLocation.Y * this.imageZoom),
							(int)(this.selectionRectangle.SelectionSize.Width * this.imageZoom),
							(int)(this.selectionRectangle.SelectionSize.Height * this.imageZoom));
					}
				}
			}
			finally
			{
				this.drawCanvas.SetCanvas(null);
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left && this.enableSelectionType != ICSelectionType.ICSelectionPointer && this.GetPageImage() != null)
			{
				this.selectionInProgress = true;
				this.selectionStartPoint = this.ToImagePoint(e.Location);
				this.selectionRectangle = new SelectionEventArgs(this.selectionStartPoint, this.selectionStartPoint, Size.Empty);
				if (this.SelectionStarted != null)
				{
					this.SelectionStarted(this, this.selectionRectangle);
				}
			}
			base.OnMouseDown(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (this.selectionInProgress && this.GetPageImage() != null)
			{
				this.selectionRectangle = this.GetSelection(this.ToImagePoint(e.Location));
				if (this.SelectionChanged != null)
				{
					this.SelectionChanged(this, this.selectionRectangle);
				}
				this.Invalidate();
			}
			base.OnMouseMove(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (this.selectionInProgress && this.GetPageImage() != null)
			{
				this.selectionInProgress = false;
				this.selectionRectangle = this.GetSelection(this.ToImagePoint(e.Location));
				if (this.SelectionFinished != null)
				{
					this.SelectionFinished(this, this.selectionRectangle);
				}
				this.Invalidate();
			}
			this.selectionInProgress = false;
			base.OnMouseUp(e);
		}
		#endregion
	}
}
