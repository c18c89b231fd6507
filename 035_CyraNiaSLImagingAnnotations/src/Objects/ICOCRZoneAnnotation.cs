using System;
using System.Windows;
using System.Windows.Media;
using System.ComponentModel;
using System.Windows.Controls;
using CyraNia.SL.AppResources;

namespace CyraNia.SL.Imaging.Annotations.Objects
{
	/// <summary>
	/// The <b>ICAnnotationOCRZone</b> is a class that represents the annotation object having the OCR zone shape.
	/// </summary>
	public class ICOCRZoneAnnotation : ICZoneAnnotation
	{
		#region Properties

		private AnnotationContainer _container;
		[Description("Get or sets the annotation OCR result.")]
		[Category("ICOCRZoneAnnotation")]
		public string OCRResult
		{
			get { return m_hAnnotationProperties[_ICOCRResult] as string; }
			set
			{
				// Changes are tracked only after the first draw, and a value equal to the stored
				// one leaves IsChanged alone; setting a null result on a drawn zone throws when
				// the stored value is null.
				if (IsDrawn)
					if (!m_hAnnotationProperties[_ICOCRResult].Equals(value))
						IsChanged = true;

				m_hAnnotationProperties[_ICOCRResult] = value;
			}
		}

		[Description("Get or sets the application of the configured annotation OCR settings.")]
		[Category("ICOCRZoneAnnotation")]
		public bool ApplyAnnotationOCRSettings
		{
			get { return (bool)m_hAnnotationProperties[_ICApplyAnnotationOCRSettings]; }
			set
			{
				if (IsDrawn)
					if (!m_hAnnotationProperties[_ICApplyAnnotationOCRSettings].Equals(value))
						IsChanged = true;

				m_hAnnotationProperties[_ICApplyAnnotationOCRSettings] = value;
			}
		}

		[Description("Get or sets the append annotation OCR result.")]
		[Category("ICOCRZoneAnnotation")]
		public bool AppendData
		{
			get { return (bool)m_hAnnotationProperties[_ICAppendData]; }
			set
			{
				if (IsDrawn)
					if (!m_hAnnotationProperties[_ICAppendData].Equals(value))
						IsChanged = true;

				m_hAnnotationProperties[_ICAppendData] = value;
			}
		}

		[Description("Get or sets the annotation OCR language.")]
		[Category("ICOCRZoneAnnotation")]
		public ICImageOCRLanguages OCRLanguage
		{
			get { return (ICImageOCRLanguages)m_hAnnotationProperties[_ICOCRLanguage]; }
			set
			{
				if (IsDrawn)
					if (!m_hAnnotationProperties[_ICOCRLanguage].Equals(value))
						IsChanged = true;

				m_hAnnotationProperties[_ICOCRLanguage] = value;
			}
		}

		[Description("Get or sets the annotation OCR type.")]
		[Category("ICOCRZoneAnnotation")]
		public ICImageOCRType OCRType
		{
			get { return (ICImageOCRType)m_hAnnotationProperties[_ICOCRType]; }
			set
			{
				if (IsDrawn)
					if (!m_hAnnotationProperties[_ICOCRType].Equals(value))
						IsChanged = true;

				m_hAnnotationProperties[_ICOCRType] = value;
			}
		}

		[Description("Get or sets the OCR result white characters list.")]
		[Category("ICOCRZoneAnnotation")]
		public string WhiteList
		{
			get { return m_hAnnotationProperties[_ICWhiteList] as string; }
			set
			{
				if (IsDrawn)
					if (!m_hAnnotationProperties[_ICWhiteList].Equals(value))
						IsChanged = true;

				m_hAnnotationProperties[_ICWhiteList] = value;
			}
		}

		[Description("Get or sets the OCR result black characters list.")]
		[Category("ICOCRZoneAnnotation")]
		public string BlackList
		{
			get { return m_hAnnotationProperties[_ICBlackList] as string; }
			set
			{
				if (IsDrawn)
					if (!m_hAnnotationProperties[_ICBlackList].Equals(value))
						IsChanged = true;

				m_hAnnotationProperties[_ICBlackList] = value;
			}
		}
		#endregion

		#region Events

		internal override event ICAnnotationObject.ICAnnotationObjectHandler Selected;

		internal override event ICAnnotationObject.ICAnnotationResizeHandler Resized;

		internal override event ICAnnotationObject.ICAnnotationRotateHandler Rotated;

		internal override event ICAnnotationObject.ICAnnotationHandler MouseDraw;
		#endregion

		#region Methods

		/// <summary>
		/// Rebuilds the on-screen container from scratch on every call, so settings changed since
		/// the last draw reach the canvas; hidden annotations keep their old container and stay not
		/// drawn.
		/// </summary>
		internal override void ReDraw(Canvas oCanvas, double dZoom, bool a_bExpand)
		{
			if (!IsVisible)
				return;

			// Detach the old container's handlers first, otherwise events from a stale container
			// would still reach this annotation and fire Selected or Resized twice.
			if (_container != null)
			{
				_container.ObjectSelected -= OnObjectSelected;
				_container.ObjectResized -= OnObjectResized;
				_container.ObjectRotated -= OnObjectRotated;
				_container.ObjectDrawn -= OnObjectDrawn;
				_container.ContentCanvas.Children.Clear();
				_container = null;
			}

			_container = new AnnotationContainer();
			_container.ObjectSelected += OnObjectSelected;
			_container.ObjectResized += OnObjectResized;
			_container.ObjectRotated += OnObjectRotated;
			_container.ObjectDrawn += OnObjectDrawn;
			SetContainer(_container);
			_container.IsProtected = IsProtected;
			_container.ToolTip = ToolTip;
			_container.IsSelected = IsSelected;
			_container.Zoom = dZoom;
			_container.Size = new ICSize(Width, Height);
			_container.Location = GetLocation();
			_container.LineWidth = LineWidth;
			_container.LineBrush = new SolidColorBrush(LineColor);
			Color fillColor = FillColor;
			_container.IsEditable = !IsLocked();
			// FillTransparency becomes the alpha byte of the fill colour, e.g. 128 gives a
			// half-opaque fill; with Fill off the brush is fully transparent whatever FillColor
			// holds.
			if (Fill)
				fillColor.A = FillTransparency;
			else
				fillColor = Colors.Transparent;
			_container.LineStyle = (AnnotationContainer.LineStyles)GetLineStyle();
			_container.FillBrush = new SolidColorBrush(fillColor);
			// Lets canvas hit-testing map the visual element back to this annotation.
			_container.Element.Tag = this;

			// Only one of Element or ExpandedElement is added, chosen by a_bExpand.
			if (!a_bExpand)
				oCanvas.Children.Add(_container.Element);
			else
				oCanvas.Children.Add(_container.ExpandedElement);

			// Set last, so changes made during drawing do not mark the annotation as changed; from
			// here on setters compare and flag IsChanged.
			IsDrawn = true;
		}

		/// <summary>
		/// Only refreshes geometry and tooltip of an existing container; before the first ReDraw it
		/// does nothing.
		/// </summary>
		internal override void UpdateLayout()
		{
			if (_container != null)
			{
				_container.Size = new ICSize(Width, Height);
				_container.Location = GetLocation();
				_container.ToolTip = ToolTip;
				_container.Refresh();
			}
		}

		internal override void ResetLayout()
		{
		}

		#region Help Methods
		void OnObjectSelected(AnnotationContainer ac)
		{
			// Raises Selected only on the transition to selected, so repeated clicks on a selected
			// zone do not fire it again.
			if (!IsSelected)
			{
				SetSelected(true);
				if (Selected != null)
					Selected(this);
			}
		}

		void OnObjectRotated(AnnotationContainer ac)
		{
			if (Rotated != null)
				Rotated(this);
		}

		void OnObjectResized(AnnotationContainer ac, ICSize size, Point ptLocation)
		{
			// Model location and size are updated before Resized fires, so handlers read the new
			// geometry.
			SetLocation(ptLocation);
			SetSize(size);
			if (Resized != null)
				Resized(this, ptLocation, size);
		}

		void OnObjectDrawn(AnnotationContainer ac)
		{
			if (MouseDraw != null)
				MouseDraw(this);
		}
		#endregion
		#endregion
	}
}
