/*
 * Shows a text annotation on a WPF Canvas. The zoom-taking render override builds a fresh
 * AnnotationContainer, styles a TextBlock from TextFont, TextColor and the zoom, and adds the
 * container to the canvas. Style and text values live in qx() under g.bu keys. Most setters call
 * __n790aa4d503cc920c6307c03e(true) when __n85f3388168b68b68dccb372b() is true and the value
 * differs. Container callbacks select, move, resize and start or end editing, and editing swaps
 * the TextBlock for a TextBox that writes Text on each change. The render override must run first,
 * because the edit methods and __nb31477010b0f53e7214707bb do nothing while container is null.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;
using CyraNia.Imaging.Annotations;
using CyraNia.Imaging.Annotations.Objects;

namespace CyraNia.WPF.Imaging.Annotations.Objects
{
	public class ICTextAnnotation : ICAnnotationObject
	{
		/// <summary>
		/// Shown in the container panel outside edit mode; this one instance moves into each new
		/// container, so it has to leave the old panel first.
		/// </summary>
		private System.Windows.Controls.TextBlock displayBlock = new System.Windows.Controls.TextBlock();

		/// <summary>
		/// Takes the TextBlock's place while editing; only one of the two sits in the panel at a
		/// time.
		/// </summary>
		private System.Windows.Controls.TextBox editBox = new System.Windows.Controls.TextBox();

		/// <summary>
		/// Zoom from the last render, reused to size the edit and display fonts between renders.
		/// </summary>
		private double zoomFactor = 1.0;

		/// <summary>
		/// Recreated on every visible render and null until the first one, which makes both edit
		/// methods do nothing.
		/// </summary>
		private AnnotationContainer container = null;

		private bool isEditing = false;

		private ICFont textFont = null;

		internal override event ICAnnotationObject.af SelectionChanged;

		internal override event ICAnnotationObject.ac AnnotationMoved;

		internal override event ICAnnotationObject.ad TextAnnotationEditStarted;

		internal override event ICAnnotationObject.ae TextAnnotationEditFinished;

		public ICTextAnnotation()
		{
			// The core annotation object is created here and handed to em; TextFont is then filled
			// from its TextFont through fg.
			CyraNia.Imaging.Annotations.Objects.ICTextAnnotation annotation = new CyraNia.Imaging.Annotations.Objects.ICTextAnnotation();
			this.em(annotation);
			// Under a right-to-left current culture both text controls flow right to left;
			// otherwise they keep the WPF default.
			if (System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.IsRightToLeft)
			{
				this.editBox.FlowDirection = System.Windows.FlowDirection.RightToLeft;
				this.displayBlock.FlowDirection = System.Windows.FlowDirection.RightToLeft;
			}
			this.textFont = new ICFont();
			this.textFont.fg(annotation.TextFont);
			this.em(CyraNia.WPF.Imaging.Annotations.AnnotationType.TextAnnotation);
			// Subscribed once for the object's lifetime, so every change typed into the box
			// updates Text.
			this.editBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnEditBoxTextChanged);
		}

		private void OnEditBoxTextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
		{
			// Also fires when EnableAnnotationEdit loads Text into the box, which writes back the
			// same value.
			Text = this.editBox.Text;
		}

		[Category("ICTextAnnotation")]
		[Description("Get or sets the annotation border line width.")]
		public virtual double LineWidth
		{
			get
			{
				return (double)qx()[g.bu(1692267778)];
			}
			// Values of zero or below throw ArgumentOutOfRangeException and are not stored, and so
			// does NaN, since it fails the comparison; e.g. 0.5 is stored while 0.0 throws.
			set
			{
				if (__n85f3388168b68b68dccb372b())
				{
					if (!((double)qx()[g.bu(1692267778)]).Equals(value))
					{
						this.__n790aa4d503cc920c6307c03e(true);
					}
				}
				if (value > 0.0)
				{
					qx()[g.bu(1692267778)] = value;
					return;
				}
				throw new ArgumentOutOfRangeException(g.bu(1692267778), g.bu(1692267250));
			}
		}

		[Category("ICTextAnnotation")]
		[Description("Get or sets the annotation border line color.")]
		public virtual System.Windows.Media.Color LineColor
		{
			get
			{
				return (System.Windows.Media.Color)qx()[g.bu(1692267217)];
			}
			set
			{
				if (__n85f3388168b68b68dccb372b())
				{
					if (!((System.Windows.Media.Color)qx()[g.bu(1692267217)]).Equals(value))
					{
						this.__n790aa4d503cc920c6307c03e(true);
					}
				}
				qx()[g.bu(1692267217)] = value;
			}
		}

		[Description("Get or sets the annotation has back color.")]
		[Category("ICTextAnnotation")]
		public virtual bool Fill
		{
			get
			{
				return (bool)qx()[g.bu(1692267201)];
			}
			set
			{
				if (__n85f3388168b68b68dccb372b())
				{
					if (!((bool)qx()[g.bu(1692267201)]).Equals(value))
					{
						this.__n790aa4d503cc920c6307c03e(true);
					}
				}
				qx()[g.bu(1692267201)] = value;
			}
		}

		[Category("ICTextAnnotation")]
		[Description("Get or sets the annotation fill color.")]
		public virtual System.Windows.Media.Color FillColor
		{
			get
			{
				return (System.Windows.Media.Color)qx()[g.bu(1692267194)];
			}
			set
			{
				if (__n85f3388168b68b68dccb372b())
				{
					if (!((System.Windows.Media.Color)qx()[g.bu(1692267194)]).Equals(value))
					{
						this.__n790aa4d503cc920c6307c03e(true);
					}
				}
				qx()[g.bu(1692267194)] = value;
			}
		}

		[Description("Get or sets the annotation fill transparency.")]
		[Category("ICTextAnnotation")]
		public virtual byte FillTransparency
		{
			get
			{
				return (byte)qx()[g.bu(1692267178)];
			}
			set
			{
				if (__n85f3388168b68b68dccb372b())
				{
					if (!((byte)qx()[g.bu(1692267178)]).Equals(value))
					{
						this.__n790aa4d503cc920c6307c03e(true);
					}
				}
				qx()[g.bu(1692267178)] = value;
			}
		}

		[Category("ICTextAnnotation")]
		[Description("Get or sets the annotation text font.")]
		public ICFont TextFont
		{
			get
			{
				return this.textFont;
			}
			// Unlike the other setters, this one stores the reference with no change check and
			// accepts null, which the render override then replaces with a new ICFont.
			set
			{
				this.textFont = value;
			}
		}

		[Category("ICTextAnnotation")]
		[Description("Get or sets the annotation text.")]
		public string Text
		{
			get
			{
				return qx()[g.bu(1692267148)] as string;
			}
			// OnEditBoxTextChanged calls this on each edit change, so the change check can fire in
			// the middle of an edit.
			set
			{
				if (__n85f3388168b68b68dccb372b())
				{
					if (!((string)qx()[g.bu(1692267148)]).Equals(value))
					{
						this.__n790aa4d503cc920c6307c03e(true);
					}
				}
				qx()[g.bu(1692267148)] = value;
			}
		}

		[Category("ICTextAnnotation")]
		[Description("Gets the annotation text edit is enabled.")]
		public bool IsEditTextEnabled
		{
			// True only between an EnableAnnotationEdit call that passes its guard and the next
			// DisableAnnotationEdit.
			get
			{
				return this.isEditing;
			}
		}

		[Category("ICTextAnnotation")]
		[Description("Get or sets the annotation text color.")]
		public System.Windows.Media.Color TextColor
		{
			get
			{
				return (System.Windows.Media.Color)qx()[g.bu(1692267051)];
			}
			set
			{
				if (__n85f3388168b68b68dccb372b())
				{
					if (!((System.Windows.Media.Color)qx()[g.bu(1692267051)]).Equals(value))
					{
						this.__n790aa4d503cc920c6307c03e(true);
					}
				}
				qx()[g.bu(1692267051)] = value;
			}
		}

		internal override void __n790aa4d503cc920c6307c03e(System.Windows.Controls.Canvas canvas, double zoom)
		{
			// A hidden annotation leaves any existing container as it is and adds nothing to the
			// canvas.
			if (!this.IsVisible)
			{
				return;
			}
			if (this.container != null)
			{
				this.container.dx(new AnnotationContainer.aa(this.OnContainerChanged));
				this.container.dx(new AnnotationContainer.v(this.OnContainerChanged));
				this.container.dx(new AnnotationContainer.w(this.OnContainerEditRequested));
				this.container.dx(new AnnotationContainer.z(this.OnContainerEditFinished));
				// Clearing the old panel detaches the shared displayBlock or editBox. A WPF
				// element can have only one parent, so adding it to the new panel below would
				// otherwise fail.
				this.container.qj().Children.Clear();
				this.container = null;
			}
			// Handlers are removed from the old container above and attached to the new one below,
			// so only the current container raises events into this object.
			this.container = new AnnotationContainer();
			this.container.dy(IsProtected);
			this.container.dw(ToolTip);
			// Stored here so that later switches into and out of edit mode size the font with the
			// same zoom.
			this.zoomFactor = zoom;
			if (this.TextFont == null)
			{
				this.TextFont = new ICFont();
			}
			this.container.dw(new AnnotationContainer.aa(this.OnContainerChanged));
			this.container.dw(new AnnotationContainer.v(this.OnContainerChanged));
			this.container.dw(new AnnotationContainer.w(this.OnContainerEditRequested));
			this.container.dw(new AnnotationContainer.z(this.OnContainerEditFinished));
			__n790aa4d503cc920c6307c03e(container);
			this.displayBlock.Text = Text;
			this.displayBlock.FontFamily = new System.Windows.Media.FontFamily(this.TextFont.FontFamily);
			this.displayBlock.FontWeight = (this.TextFont.IsBold ? System.Windows.FontWeights.Bold : System.Windows.FontWeights.Normal);
			this.displayBlock.FontStyle = (this.TextFont.IsItalic ? System.Windows.FontStyles.Italic : System.Windows.FontStyles.Normal);
			this.displayBlock.TextDecorations = (this.TextFont.IsUnderline ? System.Windows.TextDecorations.Underline : null);
			// Font size scales with zoom; e.g. a 12 point font at zoom 1.5 gives 18.
			this.displayBlock.FontSize = this.TextFont.FontSize * zoom;
			this.displayBlock.TextWrapping = System.Windows.TextWrapping.Wrap;
			this.displayBlock.Foreground = new System.Windows.Media.SolidColorBrush(this.TextColor);
			this.displayBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			this.displayBlock.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
			// The container is enabled only while the annotation is selected.
			this.container.IsContainerEnabled = this.IsSelected;
			this.container.dw(zoom);
			this.container.dw(new ICSize(Width, Height));
			this.container.dw(this.__na883b9eff0a690fd6422a984());
			this.container.dx(LineWidth);
			this.container.dw(new System.Windows.Media.SolidColorBrush(LineColor));
			this.container.dx(!this.__nbbb12196c029806a98d33338());
			// FillTransparency becomes the alpha of the stored FillColor, e.g. 128 gives a roughly
			// half-opaque fill. With Fill off, the fill is drawn Transparent and FillColor is kept.
			// Only the Fill path goes through the FillColor setter and its change check.
			System.Windows.Media.Color brushColor = FillColor;
			if (Fill)
			{
				System.Windows.Media.Color fillColor = FillColor;
				fillColor.A = FillTransparency;
				FillColor = fillColor;
				brushColor = fillColor;
			}
			else
			{
				brushColor = System.Windows.Media.Colors.Transparent;
			}
			this.container.dw((AnnotationContainer.ab)this.__nf452a52f192428ece66dab06());
			this.container.dx(new System.Windows.Media.SolidColorBrush(brushColor));
			this.container.qj().Children.Add(this.displayBlock);
			// The Tag gives the canvas child a reference back to this annotation.
			this.container.dw().Tag = this;
			canvas.Children.Add(this.container.dw());
			// __n85f3388168b68b68dccb372b(true) is called only after the container is on the
			// canvas; the setters consult __n85f3388168b68b68dccb372b() before their change
			// checks.
			this.__n85f3388168b68b68dccb372b(true);
		}

		/// <summary>
		/// Pushes the current Width and Height, the result of __na883b9eff0a690fd6422a984() and
		/// ToolTip into the existing container, then calls qw(); before the first render it does
		/// nothing.
		/// </summary>
		internal override void __nb31477010b0f53e7214707bb()
		{
			if (this.container != null)
			{
				this.container.dw(new ICSize(this.Width, Height));
				this.container.dw(this.__na883b9eff0a690fd6422a984());
				this.container.dw(ToolTip);
				this.container.qw();
			}
		}

		/// <summary>
		/// Refreshes TextFont from the core object's TextFont via fg. It first calls
		/// __n790aa4d503cc920c6307c03e(true) if __n85f3388168b68b68dccb372b() is true and fg()
		/// differs from that font, and a null TextFont skips all of it.
		/// </summary>
		internal override void __na586bda54b904d60cb025fbf()
		{
			if (TextFont != null)
			{
				if (this.__n85f3388168b68b68dccb372b())
				{
					if (!this.TextFont.fg().Equals(((QueryCoreAnnotationObject() as CyraNia.Imaging.Annotations.Objects.ICTextAnnotation).TextFont)))
					{
						this.__n790aa4d503cc920c6307c03e(true);
					}
				}
				this.TextFont.fg((QueryCoreAnnotationObject() as CyraNia.Imaging.Annotations.Objects.ICTextAnnotation).TextFont);
			}
		}

		/// <summary>
		/// Empty; this type's drawing is done by the zoom-taking overload above.
		/// </summary>
		internal override void __n790aa4d503cc920c6307c03e(System.Windows.Controls.Canvas canvas)
		{
		}

		public void EnableAnnotationEdit()
		{
			// Does nothing before the first render, while already editing, or for a protected
			// annotation.
			if (this.container != null && !this.isEditing && !IsProtected)
			{
				// Removes displayBlock so that editBox can take its place in the panel.
				this.container.qj().Children.Clear();
				this.editBox.Text = Text;
				if (this.TextFont.IsBold)
				{
					this.editBox.FontWeight = System.Windows.FontWeights.Bold;
				}
				if (this.TextFont.IsItalic)
				{
					this.editBox.FontStyle = System.Windows.FontStyles.Italic;
				}
				// AcceptsReturn allows multi-line text, which matches the wrapped display.
				this.editBox.AcceptsReturn = true;
				this.editBox.BorderThickness = new System.Windows.Thickness(0.0);
				this.editBox.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Transparent);
				this.editBox.FontSize = this.TextFont.FontSize * this.zoomFactor;
				this.editBox.TextWrapping = System.Windows.TextWrapping.Wrap;
				this.editBox.Foreground = new System.Windows.Media.SolidColorBrush(TextColor);
				this.editBox.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
				this.editBox.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
				// Selecting all of the text means the first keystroke replaces the old text.
				this.editBox.SelectAll();
				this.container.qj().Children.Add(this.editBox);
				this.editBox.Focus();
				this.isEditing = true;
			}
		}

		public void DisableAnnotationEdit()
		{
			if (this.container != null && this.isEditing)
			{
				// displayBlock still shows the text from before the edit, while Text has followed
				// each change. E.g. "abc" edited to "abd" gives true and raises
				// TextAnnotationEditFinished, while an unchanged edit raises nothing.
				bool flag = this.displayBlock.Text != Text;
				this.container.qj().Children.Clear();
				this.displayBlock.Text = Text;
				if (this.TextFont.IsBold)
				{
					this.displayBlock.FontWeight = System.Windows.FontWeights.Bold;
				}
				if (this.TextFont.IsItalic)
				{
					this.displayBlock.FontStyle = System.Windows.FontStyles.Italic;
				}
				this.displayBlock.FontSize = this.TextFont.FontSize * this.zoomFactor;
				this.displayBlock.TextWrapping = System.Windows.TextWrapping.Wrap;
				this.displayBlock.Foreground = new System.Windows.Media.SolidColorBrush(TextColor);
				this.displayBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
				this.displayBlock.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
				this.container.qj().Children.Add(this.displayBlock);
				this.isEditing = false;
				if (flag && this.TextAnnotationEditFinished != null)
				{
					this.TextAnnotationEditFinished(this);
				}
			}
		}

		/// <summary>
		/// Raises SelectionChanged, after en(true), only when the annotation was not selected; an
		/// already selected annotation gets no event.
		/// </summary>
		private void OnContainerChanged(AnnotationContainer sender)
		{
			if (!IsSelected)
			{
				this.en(true);
				if (this.SelectionChanged != null)
				{
					this.SelectionChanged(this);
				}
			}
		}

		/// <summary>
		/// TextAnnotationEditStarted is raised even when EnableAnnotationEdit then declines, for
		/// example on a protected annotation.
		/// </summary>
		private void OnContainerEditRequested(AnnotationContainer sender)
		{
			if (this.TextAnnotationEditStarted != null)
			{
				this.TextAnnotationEditStarted(this);
			}
			EnableAnnotationEdit();
		}

		/// <summary>
		/// Applies the container's offset and new size to this object, then raises AnnotationMoved
		/// with the same values.
		/// </summary>
		private void OnContainerChanged(AnnotationContainer sender, ICSize newSize, System.Windows.Point offset)
		{
			this.__nd14694db06c872a4ee2b277e(offset);
			this.__n790aa4d503cc920c6307c03e(newSize);
			if (this.AnnotationMoved != null)
			{
				this.AnnotationMoved(this, offset, newSize);
			}
		}

		/// <summary>
		/// Forwards the event without comparing text, unlike DisableAnnotationEdit, and leaves edit
		/// mode as it is.
		/// </summary>
		private void OnContainerEditFinished(AnnotationContainer sender)
		{
			if (this.TextAnnotationEditFinished != null)
			{
				this.TextAnnotationEditFinished(this);
			}
		}
	}
}
