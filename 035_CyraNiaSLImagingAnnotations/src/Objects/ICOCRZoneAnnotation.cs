/*
 * Represents an OCR zone annotation whose OCR settings live in the property table
 * `m_hAnnotationProperties`, which it shares with its base classes. Each setter stores its value
 * in that table. Once settings are initialized, a setter also marks the annotation as changed, but
 * only when the new value differs from the stored one. `ReDraw` builds a fresh
 * `AnnotationContainer` on the canvas from the annotation's size, position, colors and rotation.
 * It also wires the container's mouse and drag events to handlers, which pass them on to the
 * delegates registered through the `AddHandler` overloads. `UpdateLayout` only refreshes a
 * container that `ReDraw` has already built. `ReDraw` is also what sets the settings-initialized
 * flag, so change tracking in the setters starts only after the first visible draw.
 */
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

		/// <summary>
		/// The container currently drawn for this annotation. It is null until the first visible
		/// `ReDraw`, and each later `ReDraw` replaces it.
		/// </summary>
		private AnnotationContainer _container;
		[Description("Get or sets the annotation OCR result.")]
		[Category("ICOCRZoneAnnotation")]
		public string OCRResult
		{
			get { return m_hAnnotationProperties[_ICOCRResult] as string; }
			set
			{
				// Before the first `ReDraw`, assignments only load values. Afterwards, only a
				// value that differs by `Equals` from the stored one flags the annotation as
				// changed, so assigning the same value again leaves the state alone.
				if (IsSettingInitialized())
					if (!m_hAnnotationProperties[_ICOCRResult].Equals(value))
						SetInValidState(true);

				m_hAnnotationProperties[_ICOCRResult] = value;
			}
		}

		[Description("Get or sets the application of the configured annotation OCR settings.")]
		[Category("ICOCRZoneAnnotation")]
		public bool ApplyAnnotationOCRSettings
		{
			// The getter unboxes with a cast, so the table must hold a `bool` under this key
			// before it is read.
			get { return (bool)m_hAnnotationProperties[_ICApplyAnnotationOCRSettings]; }
			set
			{
				if (IsSettingInitialized())
					if (!m_hAnnotationProperties[_ICApplyAnnotationOCRSettings].Equals(value))
						SetInValidState(true);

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
				if (IsSettingInitialized())
					if (!m_hAnnotationProperties[_ICAppendData].Equals(value))
						SetInValidState(true);

				m_hAnnotationProperties[_ICAppendData] = value;
			}
		}

		[Description("Get or sets the annotation OCR language.")]
		[Category("ICOCRZoneAnnotation")]
		public ICImageOCRLanguages OCRLanguage
		{
			// The stored entry must be an `ICImageOCRLanguages` value for this cast to succeed.
			get { return (ICImageOCRLanguages)m_hAnnotationProperties[_ICOCRLanguage]; }
			set
			{
				if (IsSettingInitialized())
					if (!m_hAnnotationProperties[_ICOCRLanguage].Equals(value))
						SetInValidState(true);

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
				if (IsSettingInitialized())
					if (!m_hAnnotationProperties[_ICOCRType].Equals(value))
						SetInValidState(true);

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
				if (IsSettingInitialized())
					if (!m_hAnnotationProperties[_ICWhiteList].Equals(value))
						SetInValidState(true);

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
				if (IsSettingInitialized())
					if (!m_hAnnotationProperties[_ICBlackList].Equals(value))
						SetInValidState(true);

				m_hAnnotationProperties[_ICBlackList] = value;
			}
		}
		#endregion

		#region Events

		/// <summary>
		/// These private multicast delegates are filled only through `AddHandler` and
		/// `RemoveHandler`. Each is null while it has no subscriber, so every raise checks for null
		/// first.
		/// </summary>
		private ICAnnotationObject.MouseDownDelegate Selected;

		private ICAnnotationObject.SizeUpdateReqDelegate Resized;

		private ICAnnotationObject.MouseUpDelegate Rotated;

		private ICAnnotationObject.MouseMoveDelegate MouseDraw;
		#endregion


		/// <summary>
		/// A new annotation holds a new ICOCRZoneAnnotation as its data.
		/// </summary>
		public ICOCRZoneAnnotation()
		{
			// `BaseItem` is an instance of the same-named class from the
			// `CyraNia.Imaging.Annotations.Objects` namespace, not this class.
			BaseItem = new CyraNia.Imaging.Annotations.Objects.ICOCRZoneAnnotation();
			SetAnnotationObjectType(AnnotationType.OCRZoneAnnotation);
		}

		// The drawn container's notices: press, move or resize, release, double click.
		internal override void AddHandler(ICAnnotationObject.MouseDownDelegate fn) { Selected += fn; }
		internal override void RemoveHandler(ICAnnotationObject.MouseDownDelegate fn) { Selected -= fn; }
		internal override void AddHandler(ICAnnotationObject.SizeUpdateReqDelegate fn) { Resized += fn; }
		internal override void RemoveHandler(ICAnnotationObject.SizeUpdateReqDelegate fn) { Resized -= fn; }
		internal override void AddHandler(ICAnnotationObject.MouseUpDelegate fn) { Rotated += fn; }
		internal override void RemoveHandler(ICAnnotationObject.MouseUpDelegate fn) { Rotated -= fn; }
		internal override void AddHandler(ICAnnotationObject.MouseMoveDelegate fn) { MouseDraw += fn; }
		internal override void RemoveHandler(ICAnnotationObject.MouseMoveDelegate fn) { MouseDraw -= fn; }

		/// <summary>
		/// These overrides forward to `ReDraw`, `UpdateLayout` and `ResetLayout`.
		/// </summary>
		internal override void Draw(Canvas oCanvas, double dZoom, bool a_bExpand) { ReDraw(oCanvas, dZoom, a_bExpand); }
		internal override void UpdateCollectionStrings() { UpdateLayout(); }
		internal override void OnBaseItemChanged() { ResetLayout(); }

		#region Methods

		internal void ReDraw(Canvas oCanvas, double dZoom, bool a_bExpand)
		{
			// An invisible annotation returns at once: any earlier container stays as it is and
			// the settings-initialized flag is not set.
			if (!IsVisible)
				return;

			if (_container != null)
			{
				// Detaching the handlers before dropping the old container stops it from raising
				// events into this annotation after it is replaced.
				_container.MouseLeftButtonDown -= OnObjectSelected;
				_container.DragDeltaMoveChanged -= OnObjectResized;
				_container.DragCompleted -= OnObjectRotated;
				_container.DblClicked -= OnObjectDrawn;
				_container.ContentGrid.Children.Clear();
				_container = null;
			}

			_container = new AnnotationContainer();
			_container.MouseLeftButtonDown += OnObjectSelected;
			_container.DragDeltaMoveChanged += OnObjectResized;
			_container.DragCompleted += OnObjectRotated;
			_container.DblClicked += OnObjectDrawn;
			SetItemTag(_container);
			// `Locked` and `Resizable` both follow `IsProtected`, so a protected annotation is
			// locked and cannot be resized.
			_container.Locked = IsProtected;
			_container.ToolTipText = ToolTip;
			_container.ShowControlParts = IsSelected;
			_container.ZoomFactor = dZoom;
			_container.ViewableSize = new ICSize(Width, Height);
			_container.Position = GetPosition();
			_container.BorderWidth = LineWidth;
			_container.OutlineBrush = new SolidColorBrush(LineColor);
			Color fillColor = FillColor;
			_container.Resizable = !IsProtected;
			// `Color` is a struct, so only this local copy changes. For example, `FillColor` with
			// alpha 255 and `FillTransparency` 128 gives a half-opaque fill; with `Fill` off, the
			// fill is fully transparent and only the outline shows.
			if (Fill)
				fillColor.A = FillTransparency;
			else
				fillColor = Colors.Transparent;
			_container.Rotation = GetAnnotationRotation();
			_container.FillBrush = new SolidColorBrush(fillColor);
			// The tag lets code that finds this element on the canvas get back to its annotation.
			_container.Container.Tag = this;

			if (!a_bExpand)
				oCanvas.Children.Add(_container.Container);
			else
				oCanvas.Children.Add(_container.Container);

			// The flag is set last, so setter calls made earlier during the draw do not count as
			// changes.
			_container.UpdatePosition();
			SetSettingInitialized(true);
		}

		/// <summary>
		/// Refreshes only size, position and tooltip, without rebuilding; colors, line width and
		/// rotation need a `ReDraw`. It does nothing before the first draw.
		/// </summary>
		internal void UpdateLayout()
		{
			if (_container != null)
			{
				_container.ViewableSize = new ICSize(Width, Height);
				_container.Position = GetPosition();
				_container.ToolTipText = ToolTip;
				_container.UpdatePosition();
			}
		}

		internal void ResetLayout()
		{
		}

		#region Help Methods
		void OnObjectSelected(AnnotationContainer ac)
		{
			// `Selected` is raised only on the change from unselected to selected, so clicking an
			// already selected annotation raises nothing.
			if (!IsSelected)
			{
				SetSelected(true);
				if (Selected != null)
					Selected(this);
			}
		}

		/// <summary>
		/// The container's `DragCompleted` is passed on through the `Rotated` delegate.
		/// </summary>
		void OnObjectRotated(AnnotationContainer ac)
		{
			if (Rotated != null)
				Rotated(this);
		}

		void OnObjectResized(AnnotationContainer ac, ICSize size, Point ptLocation)
		{
			// Position and size are stored before subscribers are told, so handlers read the new
			// values.
			SetPosition(ptLocation);
			SetSize(size);
			if (Resized != null)
				Resized(this, ptLocation, size);
		}

		/// <summary>
		/// A double click on the container is passed on through the `MouseDraw` delegate.
		/// </summary>
		void OnObjectDrawn(AnnotationContainer ac)
		{
			if (MouseDraw != null)
				MouseDraw(this);
		}
		#endregion
		#endregion
	}
}
