/*
 * Holds the settings of an OCR zone annotation, including keyword search, language, result type,
 * character filters and the last result, and draws the zone on a WPF canvas. Each property reads
 * and writes the inherited Properties store under a key equal to its own name. Render builds a new
 * AnnotationContainer, copies geometry and colors into it and adds its control to the surface.
 * Events from that container are passed on as this annotation's own events. UpdateAnnotation only
 * affects an annotation that has already been rendered.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;

namespace CyraNia.WPF.Imaging.Annotations.Objects
{
	public class ICOCRZoneAnnotation : ICZoneAnnotation
	{
		/// <summary>
		/// Container made by the latest visible Render. It is null until then, and UpdateAnnotation
		/// does nothing while it is null.
		/// </summary>
		private AnnotationContainer container;

		[Category("ICOCRZoneAnnotation"), Description("Get or sets the application of the configured annotation OCR settings.")]
		public bool ApplyAnnotationOCRSettings
		{
			get
			{
				// The stored value must be a boxed bool, or this cast throws.
				return (bool)Properties["ApplyAnnotationOCRSettings"];
			}
			set
			{
				// Setters call SetModified only after Render has run and only when the new value
				// differs from the stored one. For example, assigning true over a stored true does
				// not flag the annotation.
				if (IsRendered && !Properties["ApplyAnnotationOCRSettings"].Equals(value))
					SetModified(true);
				Properties["ApplyAnnotationOCRSettings"] = value;
			}
		}

		[Category("ICOCRZoneAnnotation"), Description("Get or sets the append annotation OCR result.")]
		public bool AppendData
		{
			get
			{
				return (bool)Properties["AppendData"];
			}
			set
			{
				if (IsRendered && !Properties["AppendData"].Equals(value))
					SetModified(true);
				Properties["AppendData"] = value;
			}
		}

		/// <summary>
		/// The setter has no range check, so any int is stored even though the value is read as a
		/// percentage.
		/// </summary>
		[Category("ICOCRZoneAnnotation"), Description("Get or sets the equality percentage to consider a valid found key word.")]
		public int EqualityValue
		{
			get
			{
				return (int)Properties["EqualityValue"];
			}
			set
			{
				if (IsRendered && !Properties["EqualityValue"].Equals(value))
					SetModified(true);
				Properties["EqualityValue"] = value;
			}
		}

		[Category("ICOCRZoneAnnotation"), Description("Get or sets the enable key word zone.")]
		public bool EnableKeyWordZone
		{
			get
			{
				return (bool)Properties["EnableKeyWordZone"];
			}
			set
			{
				if (IsRendered && !Properties["EnableKeyWordZone"].Equals(value))
					SetModified(true);
				Properties["EnableKeyWordZone"] = value;
			}
		}

		[Description("Get or sets the OCR search key word."), Category("ICOCRZoneAnnotation")]
		public string KeyWord
		{
			get
			{
				// The 'as' cast gives null instead of throwing when the stored value is not a
				// string.
				return Properties["KeyWord"] as string;
			}
			set
			{
				if (IsRendered && !Properties["KeyWord"].Equals(value))
					SetModified(true);
				Properties["KeyWord"] = value;
			}
		}

		/// <summary>
		/// The count read here is meant to be measured in the unit chosen by ResultValueType.
		/// </summary>
		[Description("Get or sets the maximum characters, words or lines to read after finding the key word."), Category("ICOCRZoneAnnotation")]
		public int MaxResultValues
		{
			get
			{
				// The stored key is "MaxResultValues", which differs from the property name.
				return (int)Properties["MaxResultValues"];
			}
			set
			{
				if (IsRendered && !Properties["MaxResultValues"].Equals(value))
					SetModified(true);
				Properties["MaxResultValues"] = value;
			}
		}

		[Description("Get or sets the OCR result value is before or after the searched key word."), Category("ICOCRZoneAnnotation")]
		public bool IsResultAfter
		{
			get
			{
				return (bool)Properties["IsResultAfter"];
			}
			set
			{
				if (IsRendered && !Properties["IsResultAfter"].Equals(value))
					SetModified(true);
				Properties["IsResultAfter"] = value;
			}
		}

		[Category("ICOCRZoneAnnotation"), Description("Get or sets the annotation OCR language.")]
		public ICImageOCRLanguages OCRLanguage
		{
			get
			{
				return (ICImageOCRLanguages)Properties["OCRLanguage"];
			}
			set
			{
				if (IsRendered && !Properties["OCRLanguage"].Equals(value))
					SetModified(true);
				Properties["OCRLanguage"] = value;
			}
		}

		[Description("Get or sets the annotation OCR result."), Category("ICOCRZoneAnnotation")]
		public string OCRResult
		{
			get
			{
				return Properties["OCRResult"] as string;
			}
			set
			{
				if (IsRendered && !Properties["OCRResult"].Equals(value))
					SetModified(true);
				Properties["OCRResult"] = value;
			}
		}

		[Description("Get or sets the annotation OCR type."), Category("ICOCRZoneAnnotation")]
		public ICImageOCRType OCRType
		{
			get
			{
				return (ICImageOCRType)Properties["OCRType"];
			}
			set
			{
				if (IsRendered && !Properties["OCRType"].Equals(value))
					SetModified(true);
				Properties["OCRType"] = value;
			}
		}

		[Description("Get or sets the result value type (characters, words or lines) to read after finding the key word."), Category("ICOCRZoneAnnotation")]
		public ICKeywordResultType ResultValueType
		{
			get
			{
				return (ICKeywordResultType)Properties["ResultValueType"];
			}
			set
			{
				if (IsRendered && !Properties["ResultValueType"].Equals(value))
					SetModified(true);
				Properties["ResultValueType"] = value;
			}
		}

		[Description("Get or sets the use the OCR key word search mode or the OCR Zone mode."), Category("ICOCRZoneAnnotation")]
		public bool UseKeyWordSearch
		{
			get
			{
				return (bool)Properties["UseKeyWordSearch"];
			}
			set
			{
				if (IsRendered && !Properties["UseKeyWordSearch"].Equals(value))
					SetModified(true);
				Properties["UseKeyWordSearch"] = value;
			}
		}

		[Description("Get or sets the OCR result black characters list."), Category("ICOCRZoneAnnotation")]
		public string BlackList
		{
			get
			{
				return Properties["BlackList"] as string;
			}
			set
			{
				if (IsRendered && !Properties["BlackList"].Equals(value))
					SetModified(true);
				Properties["BlackList"] = value;
			}
		}

		[Description("Get or sets the OCR result white characters list."), Category("ICOCRZoneAnnotation")]
		public string WhiteList
		{
			get
			{
				return Properties["WhiteList"] as string;
			}
			set
			{
				if (IsRendered && !Properties["WhiteList"].Equals(value))
					SetModified(true);
				Properties["WhiteList"] = value;
			}
		}

		/// <summary>
		/// These events are raised only by the container handlers at the end of the class, and each
		/// handler checks for subscribers first.
		/// </summary>
		internal override event ICAnnotationObject.ActivatedEventHandler Activated;

		internal override event ICAnnotationObject.ResizedEventHandler Resized;

		internal override event ICAnnotationObject.MovedEventHandler Moved;

		internal override event ICAnnotationObject.RotatedEventHandler Rotated;

		internal override void Render(Canvas surface, double angle)
		{
			// A hidden annotation returns here, so any earlier container stays in place and
			// IsRendered keeps its value.
			if (!IsVisible)
				return;
			if (container != null)
			{
				// Detaching the handlers stops the old container from raising events on this
				// annotation after it is replaced.
				container.Activated -= OnContainerActivated;
				container.Resized -= OnContainerResized;
				container.Moved -= OnContainerMoved;
				container.Rotated -= OnContainerRotated;
				container.ContainerCanvas.Children.Clear();
				container = null;
			}
			container = new AnnotationContainer();
			container.Activated += OnContainerActivated;
			container.Resized += OnContainerResized;
			container.Moved += OnContainerMoved;
			container.Rotated += OnContainerRotated;
			AttachContainer(container);
			container.IsProtected = IsProtected;
			container.ToolTip = ToolTip;
			// The container is enabled for interaction only while the annotation is selected.
			container.IsContainerEnabled = IsSelected;
			container.RotationAngle = angle;
			container.Size = new ICSize(Width, Height);
			container.Position = GetPosition();
			container.LineWidth = LineWidth;
			container.LineBrush = new SolidColorBrush(LineColor);
			Color color = FillColor;
			container.CanRotate = !IsRotationLocked();
			// When filled, FillColor keeps its RGB and takes FillTransparency as its alpha. For
			// example, opaque red with a transparency of 128 gives half-transparent red; when not
			// filled the brush is fully transparent.
			if (Fill)
				color.A = FillTransparency;
			else
				color = Colors.Transparent;
			// The conversion goes through int, so the two enum types must share numeric values for
			// each kind.
			container.Kind = (AnnotationContainer.AnnotationKind)(int)GetAnnotationKind();
			container.FillBrush = new SolidColorBrush(color);
			// The Tag lets code that handles the WPF control find the annotation behind it.
			container.Control.Tag = this;
			surface.Children.Add(container.Control);
			// From here on, property setters start flagging changes.
			IsRendered = true;
		}

		/// <summary>
		/// Only size, position and tooltip are pushed to the container. Changes to colors, line
		/// width or rotation appear only after the next Render.
		/// </summary>
		internal override void UpdateAnnotation()
		{
			if (container == null)
				return;
			container.Size = new ICSize(Width, Height);
			container.Position = GetPosition();
			container.ToolTip = ToolTip;
			container.Refresh();
		}

		internal override void FlattenAnnotation()
		{
		}

		internal override void RemoveAnnotation(Canvas surface)
		{
		}

		/// <summary>
		/// Selection and the Activated event happen only on the first activation, so activating an
		/// already selected zone raises nothing.
		/// </summary>
		private void OnContainerActivated(AnnotationContainer sender)
		{
			if (!IsSelected)
			{
				SetSelected(true);
				if (Activated != null)
					Activated(this);
			}
		}

		private void OnContainerMoved(AnnotationContainer sender)
		{
			if (Moved == null)
				return;
			Moved(this);
		}

		/// <summary>
		/// Position and size are stored before Resized is raised, so subscribers read the new
		/// geometry. The event passes position before size.
		/// </summary>
		private void OnContainerResized(AnnotationContainer sender, ICSize newSize, Point newPosition)
		{
			SetPosition(newPosition);
			SetSize(newSize);
			if (Resized == null)
				return;
			Resized(this, newPosition, newSize);
		}

		private void OnContainerRotated(AnnotationContainer sender)
		{
			if (Rotated == null)
				return;
			Rotated(this);
		}
	}
}
