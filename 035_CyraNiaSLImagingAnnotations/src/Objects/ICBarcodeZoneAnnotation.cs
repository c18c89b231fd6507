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
		internal override event ICAnnotationObject.SelectAnnotation SelectAnnotaion;

		/// <summary>
		/// This will be used to manage the move event in the object
		/// </summary>
		internal override event ICAnnotationObject.MoveAnnotation MoveAnnotaion;

		/// <summary>
		/// This will be used to manage the resize event in the object
		/// </summary>
		internal override event ICAnnotationObject.ResizeAnnotation ResizeAnnotaion;

		/// <summary>
		/// This will be used to manage the rotate event in the object
		/// </summary>
		internal override event ICAnnotationObject.RotateAnnotation RotateAnnotaion;
		#endregion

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
			get { return this.AnnotationSettings["BarcodeResult"] as string; }
			set
			{
				// Dirty is only flagged after the first render and only when the stored value
				// differs; setting the same value, or any value before rendering, leaves the
				// annotation clean. Equals is called on the stored entry, so a null stored result
				// throws here once rendered.
				if (this.IsRendered && !this.AnnotationSettings["BarcodeResult"].Equals(value))
				{
					IsDirtyAnnotation = true;
				}
				//Override the value of the property
				this.AnnotationSettings["BarcodeResult"] = value;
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
            get { return (bool)this.AnnotationSettings["ApplyAnnotationBarcodeSettings"]; }
            set
            {
                if (this.IsRendered && !this.AnnotationSettings["ApplyAnnotationBarcodeSettings"].Equals(value))
                {
                    IsDirtyAnnotation = true;
                }

                //Override the value of the property
                this.AnnotationSettings["ApplyAnnotationBarcodeSettings"] = value;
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
			get { return (ICImageBarcodeType)this.AnnotationSettings["BarcodeType"]; }
			set
			{
				if (this.IsRendered && !this.AnnotationSettings["BarcodeType"].Equals(value))
				{
					IsDirtyAnnotation = true;
				}

				//Override the value of the property
				this.AnnotationSettings["BarcodeType"] = value;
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
            get { return (ICImageBarcodeOrientation)this.AnnotationSettings["BarcodeOrientation"]; }
            set
            {
                if (this.IsRendered && !this.AnnotationSettings["BarcodeOrientation"].Equals(value))
                {
                    IsDirtyAnnotation = true;
                }

                //Override the value of the property
                this.AnnotationSettings["BarcodeOrientation"] = value;
            }
        }

		/// <summary>
		/// This will be used to the stop on first result
		/// </summary>
		[System.ComponentModel.Description("Get or sets the stop on first result.")]
		[System.ComponentModel.Category("ICBarcodeZoneAnnotation")]
		public bool StopOnFirstResult
		{
			get { return (bool)this.AnnotationSettings["ReadMultiple"]; }
			set
			{
				// StopOnFirstResult reads and writes the "ReadMultiple" setting directly, with no
				// inversion; both names share one stored flag.
				if (this.IsRendered && !this.AnnotationSettings["ReadMultiple"].Equals(value))
				{
					IsDirtyAnnotation = true;
				}

				//Override the value of the property
				this.AnnotationSettings["ReadMultiple"] = value;
			}
		}

		/// <summary>
		/// This will be used to set or get the value of the barcode check digit
		/// </summary>
		[System.ComponentModel.Description("Get or sets the value of the barcode check digit.")]
		[System.ComponentModel.Category("ICBarcodeZoneAnnotation")]
		public bool EnableCheckDigit
		{
			get { return (bool)this.AnnotationSettings["EnableCheckDigit"]; }
			set
			{
				if (this.IsRendered && !this.AnnotationSettings["EnableCheckDigit"].Equals(value))
				{
					IsDirtyAnnotation = true;
				}

				//Override the value of the property
				this.AnnotationSettings["EnableCheckDigit"] = value;
			}
		}

		/// <summary>
		/// This will be used to set or get the append annotation Barcode result
		/// </summary>
		[System.ComponentModel.Category("ICBarcodeZoneAnnotation")]
		[System.ComponentModel.Description("Get or sets the append annotation Barcode result.")]
		public bool AppendData
		{
			get { return (bool)this.AnnotationSettings["AppendData"]; }
			set
			{
				if (this.IsRendered && !this.AnnotationSettings["AppendData"].Equals(value))
				{
					IsDirtyAnnotation = true;
				}

				//Override the value of the property
				this.AnnotationSettings["AppendData"] = value;
			}
		}
		#endregion

		#region Protected/Internal methods
        /// <summary>
        /// Each render builds a fresh container and unhooks the previous one first, so repeated
        /// renders never leave the old container raising events into this annotation.
        /// </summary>
        internal override void RenderAnnotation(Canvas page, double zoom, bool addbounderies)
		{
			//Check the visibility
			if (this.IsVisible == false) { return; }

			//Validation, we need to remove the old container
			if (this._container != null)
			{
				// Unhooking the handlers drops the old container's references back to this
				// annotation; without it a stale container could still report select, move, resize
				// or rotate.
				this._container.Dispose -= this._container_Dispose;
				this._container.Move -= this._container_Move;
				this._container.Resize -= this._container_Resize;
				this._container.Rotate -= this._container_Rotate;
				((Panel)this._container.ShapePanel).Children.Clear();
				this._container = null;
			}

			//Create new annotation container
			this._container = new AnnotationContainer();
			// The container's Dispose event is wired to the handler that selects this annotation.
			this._container.Dispose += this._container_Dispose;
			this._container.Move += this._container_Move;
			this._container.Resize += this._container_Resize;
			this._container.Rotate += this._container_Rotate;

			//Associate the annotation container
			((ICAnnotationObject)this).HostContainer = this._container;

			//Requirements
			this._container.IsLocked = this.IsProtected;
			// The container copies these values once; later changes reach it only through
			// UpdateAnnotation, which reapplies size, angle and tooltip alone.
			this._container.Tooltip = this.ToolTip;
			this._container.IsSelected = this.IsSelected;
			this._container.Zoom = zoom;
			this._container.Size = new ICSize(this.Width, this.Height);
			this._container.Angle = this.Angle;
			// Lock state, stroke, fill and stretch are not reapplied by UpdateAnnotation and need
			// a full render to change.
			this._container.Thickness = LineWidth;
			this._container.Stroke = new SolidColorBrush(this.LineColor);

			//Get fill color instance
			Color fill = this.FillColor;

			//Set AllowDirectEdit
			this._container.AllowDirectEdit = !this.LockAnnotation;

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
			this._container.Stretch = (AnnotationContainer.StretchType)(int)this.SizeMode;
			//Set the fill
			this._container.Fill = new SolidColorBrush(fill);

			//Get associted String information
			((FrameworkElement)this._container.ShapeContainer).Tag = this;

			//Add to the children
			if (!addbounderies)
			{
				((Panel)page).Children.Add(this._container.ShapeContainer);
			}
			else
			{
				((Panel)page).Children.Add(this._container.CreateCanvas());
			}

			//Mark as rendered
			this.IsRendered = true;
		}

		/// <summary>
		/// Update the selected annotation
		/// </summary>
		internal override void UpdateAnnotation()
		{
			//Validation
			if (this._container == null) { return; }

			//Just apply several properties
			this._container.Size = new ICSize(this.Width, this.Height);
			// Size is set before RefreshShape so the redraw uses the new dimensions.
			this._container.Angle = this.Angle;
			this._container.Tooltip = this.ToolTip;
			this._container.RefreshShape();
		}

		/// <summary>
		/// There is no state to restore for this annotation; the override is left empty on purpose.
		/// </summary>
		internal override void RestoreAnnotationState()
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
				this.IsSelected = true;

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
			this.Location = location;
			// Location and size are written back before listeners are told, so handlers of
			// MoveAnnotaion read the updated geometry.
			this.Size = size;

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
