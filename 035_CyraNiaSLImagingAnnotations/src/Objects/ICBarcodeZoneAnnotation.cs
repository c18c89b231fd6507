using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CyraNia.SL.Imaging;
using CyraNia.SL.Utilities;

namespace CyraNia.SL.Imaging.Annotations.Objects
{
	/// <summary>
	/// Barcode zone annotation
	/// </summary>
	public class ICBarcodeZoneAnnotation : ICZoneAnnotation
	{
		//local member
		#region Private const/enum
		private AnnotationContainer _container;
		#endregion

		#region Barcode annotation object events

		/// <summary>
		/// This will be used to manage the select event in the object
		/// </summary>
		private ICAnnotationObject.MouseDownDelegate SelectAnnotaion;

		/// <summary>
		/// This will be used to manage the move event in the object
		/// </summary>
		private ICAnnotationObject.SizeUpdateReqDelegate MoveAnnotaion;

		/// <summary>
		/// This will be used to manage the resize event in the object
		/// </summary>
		private ICAnnotationObject.MouseUpDelegate ResizeAnnotaion;

		/// <summary>
		/// This will be used to manage the rotate event in the object
		/// </summary>
		private ICAnnotationObject.MouseMoveDelegate RotateAnnotaion;
		#endregion


		/// <summary>
		/// A new annotation holds a new ICBarcodeZoneAnnotation as its data.
		/// </summary>
		public ICBarcodeZoneAnnotation()
		{
			BaseItem = new CyraNia.Imaging.Annotations.Objects.ICBarcodeZoneAnnotation();
			SetAnnotationObjectType(AnnotationType.BarcodeZoneAnnotation);
		}

		// The drawn container's notices: press, move or resize, release, double click.
		internal override void AddHandler(ICAnnotationObject.MouseDownDelegate fn) { SelectAnnotaion += fn; }
		internal override void RemoveHandler(ICAnnotationObject.MouseDownDelegate fn) { SelectAnnotaion -= fn; }
		internal override void AddHandler(ICAnnotationObject.SizeUpdateReqDelegate fn) { MoveAnnotaion += fn; }
		internal override void RemoveHandler(ICAnnotationObject.SizeUpdateReqDelegate fn) { MoveAnnotaion -= fn; }
		internal override void AddHandler(ICAnnotationObject.MouseUpDelegate fn) { ResizeAnnotaion += fn; }
		internal override void RemoveHandler(ICAnnotationObject.MouseUpDelegate fn) { ResizeAnnotaion -= fn; }
		internal override void AddHandler(ICAnnotationObject.MouseMoveDelegate fn) { RotateAnnotaion += fn; }
		internal override void RemoveHandler(ICAnnotationObject.MouseMoveDelegate fn) { RotateAnnotaion -= fn; }

		internal override void Draw(Canvas page, double zoom, bool addbounderies) { RenderAnnotation(page, zoom, addbounderies); }
		internal override void UpdateCollectionStrings() { UpdateAnnotation(); }
		internal override void OnBaseItemChanged() { RestoreAnnotationState(); }

		#region Public properties
		/// <summary>
		/// This will be used to set or get the annotation Barcode result
		/// </summary>
		[System.ComponentModel.Description("Get or sets the annotation Barcode result.")]
		[System.ComponentModel.Category("ICBarcodeZoneAnnotation")]
		public string BarcodeResult
		{
			// The "as string" cast yields null rather than throwing when the stored entry is not a
			// string.
			get { return this.Properties["BarcodeResult"] as string; }
			set
			{
				// Dirty is only flagged after the first render and only when the stored value
				// differs; setting the same value, or any value before rendering, leaves the
				// annotation clean. Equals is called on the stored entry, so a null stored result
				// throws here once rendered.
				if (this.IsSettingInitialized() && !this.Properties["BarcodeResult"].Equals(value))
				{
					SetInValidState(true);
				}
				//Override the value of the property
				this.Properties["BarcodeResult"] = value;
			}
		}

        /// <summary>
        /// This will be used to set or get the application of the configured annotation Barcode settings
        /// </summary>
        [System.ComponentModel.Category("ICBarcodeZoneAnnotation")]
        [System.ComponentModel.Description("Get or sets the application of the configured annotation Barcode settings.")]
        public bool ApplyAnnotationBarcodeSettings
        {
            // The unboxing cast throws if the setting is missing or not a bool, so the settings
            // must be seeded before this getter is used.
            get { return (bool)this.Properties["ApplyAnnotationBarcodeSettings"]; }
            set
            {
                if (this.IsSettingInitialized() && !this.Properties["ApplyAnnotationBarcodeSettings"].Equals(value))
                {
                    SetInValidState(true);
                }

                //Override the value of the property
                this.Properties["ApplyAnnotationBarcodeSettings"] = value;
            }
        }

		/// <summary>
		/// This will be used to set or get the annotation Barcode type
		/// </summary>
		[System.ComponentModel.Description("Get or sets the annotation Barcode type.")]
		[System.ComponentModel.Category("ICBarcodeZoneAnnotation")]
		public ICImageBarcodeType BarcodeType
		{
			// The stored value must be boxed as ICImageBarcodeType; a boxed int of another type
			// fails this unboxing cast.
			get { return (ICImageBarcodeType)this.Properties["BarcodeType"]; }
			set
			{
				if (this.IsSettingInitialized() && !this.Properties["BarcodeType"].Equals(value))
				{
					SetInValidState(true);
				}

				//Override the value of the property
				this.Properties["BarcodeType"] = value;
			}
		}

        /// <summary>
        /// This will be used to set or get the annotation Barcode orientation
        /// </summary>
        [System.ComponentModel.Category("ICBarcodeZoneAnnotation")]
        [System.ComponentModel.Description("Get or sets the annotation Barcode orientation.")]
        public ICImageBarcodeOrientation BarcodeOrientation
        {
            // The stored value must be boxed as ICImageBarcodeOrientation; a boxed value of
            // another type fails this unboxing cast.
            get { return (ICImageBarcodeOrientation)this.Properties["BarcodeOrientation"]; }
            set
            {
                if (this.IsSettingInitialized() && !this.Properties["BarcodeOrientation"].Equals(value))
                {
                    SetInValidState(true);
                }

                //Override the value of the property
                this.Properties["BarcodeOrientation"] = value;
            }
        }

		/// <summary>
		/// This will be used to the stop on first result
		/// </summary>
		[System.ComponentModel.Description("Get or sets the stop on first result.")]
		[System.ComponentModel.Category("ICBarcodeZoneAnnotation")]
		public bool StopOnFirstResult
		{
			get { return (bool)this.Properties["ReadMultiple"]; }
			set
			{
				// StopOnFirstResult reads and writes the "ReadMultiple" setting directly, with no
				// inversion; both names share one stored flag.
				if (this.IsSettingInitialized() && !this.Properties["ReadMultiple"].Equals(value))
				{
					SetInValidState(true);
				}

				//Override the value of the property
				this.Properties["ReadMultiple"] = value;
			}
		}

		/// <summary>
		/// This will be used to set or get the value of the barcode check digit
		/// </summary>
		[System.ComponentModel.Description("Get or sets the value of the barcode check digit.")]
		[System.ComponentModel.Category("ICBarcodeZoneAnnotation")]
		public bool EnableCheckDigit
		{
			get { return (bool)this.Properties["EnableCheckDigit"]; }
			set
			{
				if (this.IsSettingInitialized() && !this.Properties["EnableCheckDigit"].Equals(value))
				{
					SetInValidState(true);
				}

				//Override the value of the property
				this.Properties["EnableCheckDigit"] = value;
			}
		}

		/// <summary>
		/// This will be used to set or get the append annotation Barcode result
		/// </summary>
		[System.ComponentModel.Category("ICBarcodeZoneAnnotation")]
		[System.ComponentModel.Description("Get or sets the append annotation Barcode result.")]
		public bool AppendData
		{
			get { return (bool)this.Properties["AppendData"]; }
			set
			{
				if (this.IsSettingInitialized() && !this.Properties["AppendData"].Equals(value))
				{
					SetInValidState(true);
				}

				//Override the value of the property
				this.Properties["AppendData"] = value;
			}
		}
		#endregion

		#region Protected/Internal methods
        /// <summary>
        /// Each render builds a fresh container and unhooks the previous one first, so repeated
        /// renders never leave the old container raising events into this annotation.
        /// </summary>
        internal void RenderAnnotation(Canvas page, double zoom, bool addbounderies)
		{
			//Check the visibility
			if (this.IsVisible == false) { return; }

			//Validation, we need to remove the old container
			if (this._container != null)
			{
				// Unhooking the handlers drops the old container's references back to this
				// annotation; without it a stale container could still report select, move, resize
				// or rotate.
				this._container.MouseLeftButtonDown -= this._container_Dispose;
				this._container.DragDeltaMoveChanged -= this._container_Move;
				this._container.DragCompleted -= this._container_Resize;
				this._container.DblClicked -= this._container_Rotate;
				((Panel)this._container.ContentGrid).Children.Clear();
				this._container = null;
			}

			//Create new annotation container
			this._container = new AnnotationContainer();
			// The container's Dispose event is wired to the handler that selects this annotation.
			this._container.MouseLeftButtonDown += this._container_Dispose;
			this._container.DragDeltaMoveChanged += this._container_Move;
			this._container.DragCompleted += this._container_Resize;
			this._container.DblClicked += this._container_Rotate;

			//Associate the annotation container
			this.SetItemTag(this._container);

			//Requirements
			this._container.Locked = this.IsProtected;
			// The container copies these values once; later changes reach it only through
			// UpdateAnnotation, which reapplies size, angle and tooltip alone.
			this._container.ToolTipText = this.ToolTip;
			this._container.ShowControlParts = this.IsSelected;
			this._container.ZoomFactor = zoom;
			this._container.Position = this.GetPosition();
			this._container.ViewableSize = new ICSize(this.Width, this.Height);
			this._container.Rotation = this.GetAnnotationRotation();
			// Lock state, stroke, fill and stretch are not reapplied by UpdateAnnotation and need
			// a full render to change.
			this._container.BorderWidth = LineWidth;
			this._container.OutlineBrush = new SolidColorBrush(this.LineColor);

			//Get fill color instance
			Color fill = this.FillColor;

			//Set AllowDirectEdit
			this._container.Resizable = !this.IsProtected;

			//Verify if we need the border
			if (this.Fill)
			{
				//Fill transparency
				fill.A = this.FillTransparency;
			}
			else
			{
				//Fully Transparent
				fill = Colors.Transparent;
			}

			//Set the stretch property
			
			//Set the fill
			this._container.FillBrush = new SolidColorBrush(fill);

			//Get associted String information
			((FrameworkElement)this._container.Container).Tag = this;

			//Add to the children
			if (!addbounderies)
			{
				((Panel)page).Children.Add(this._container.Container);
			}
			else
			{
				((Panel)page).Children.Add(this._container.Container);
			}

			//Mark as rendered
			this._container.UpdatePosition();
			this.SetSettingInitialized(true);
		}

		/// <summary>
		/// Update the selected annotation
		/// </summary>
		internal void UpdateAnnotation()
		{
			//Validation
			if (this._container == null) { return; }

			//Just apply several properties
			this._container.ViewableSize = new ICSize(this.Width, this.Height);
			// Size is set before RefreshShape so the redraw uses the new dimensions.
			this._container.Rotation = this.GetAnnotationRotation();
			this._container.ToolTipText = this.ToolTip;
			this._container.UpdatePosition();
		}

		/// <summary>
		/// There is no state to restore for this annotation; the override is left empty on purpose.
		/// </summary>
		internal void RestoreAnnotationState()
		{
		}
		#endregion

		#region Private methods

		/// <summary>
		/// This method will handle the event associated to Select annotation
		/// </summary>
		/// <param name="container">Host shape.</param>
		private void _container_Dispose(AnnotationContainer container)
		{
			//Check for not selected annotation
			if (!this.IsSelected)
			{
				//Set up the property
				this.SetIsSelected(true);

				//Notify 
				if (this.SelectAnnotaion != null)
				{
					// Selection is raised only on the transition from unselected to selected, so
					// repeated selects of an already selected zone notify nothing.
					this.SelectAnnotaion(this);
				}
			}
		}

		/// <summary>
		/// This method will handle the event associated to Resize annotation
		/// </summary>
		/// <param name="container">Host shape.</param>
		private void _container_Resize(AnnotationContainer container)
		{
			//Notify
			if (this.ResizeAnnotaion != null)
			{
				this.ResizeAnnotaion(this);
			}
		}

		/// <summary>
		/// This method will handle the event associated to Move annotation
		/// </summary>
		/// <param name="container">Host shape.</param>
		/// <param name="size">Current annotation size.</param>
		/// <param name="location">Current annotation location.</param>
		private void _container_Move(AnnotationContainer container, ICSize size, System.Windows.Point location)
		{
			//Updating the new Size and Location
			this.SetPosition(location);
			// Location and size are written back before listeners are told, so handlers of
			// MoveAnnotaion read the updated geometry.
			this.SetSize(size);

			//Notify
			if (this.MoveAnnotaion != null)
			{
				// The handlers receive the location first and the size second, the reverse of the
				// container's argument order.
				this.MoveAnnotaion(this, location, size);
			}
		}

		/// <summary>
		/// This method will handle the event associated to Rotate annotation
		/// </summary>
		/// <param name="container">Host shape.</param>
		private void _container_Rotate(AnnotationContainer container)
		{
			//Notify
			if (this.RotateAnnotaion != null)
			{
				this.RotateAnnotaion(this);
			}
		}

		#endregion
	}
}
