/*
 * Stores a barcode zone annotation's barcode settings and result in the shared Properties store,
 * and keeps four handler lists that are updated without locks. It also owns an AnnotationContainer
 * that draws the zone on a WPF Canvas. The Canvas-and-zoom overload builds a fresh container from
 * the annotation's size, position, line and fill settings, subscribes to its selection, move and
 * resize events and adds its control to the canvas. Those container events return through the
 * private On... handlers, which update this annotation and raise the matching stored handlers. The
 * parameterless refresh acts only on a container the render overload has already built; before
 * that it does nothing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Windows.Media;
using System.Threading;
using System.ComponentModel;
using CyraNia.WPF.Utilities;

namespace CyraNia.WPF.Imaging.Annotations.Objects
{
    /// <summary>
    /// Represents a type of annotation that indicates the coordinates of a barcode on the image.
    /// </summary>
    public class ICBarcodeZoneAnnotation : ICZoneAnnotation
    {
        /// <summary>
        /// Container currently drawing this annotation; null until the Canvas-and-zoom overload
        /// first runs on a visible annotation, and replaced by a new instance on each later run.
        /// </summary>
        private AnnotationContainer __AC;

        /// <summary>
        /// Handler lists raised from the container callbacks at the end of the class; each is
        /// changed only through the CompareExchange loops below, so concurrent add and remove calls
        /// do not lose one another's updates.
        /// </summary>
        private ICAnnotationObject.AnnotationEventHandler AnnotationEvent;
        private ICAnnotationObject.AnnotationMovedEventHandler AnnotationMoved;
        private ICAnnotationObject.AnnotationSelectedEventHandler AnnotationSelected;
        private ICAnnotationObject.AnnotationUnselectedEventHandler AnnotationUnselected;

        /// <summary>
        /// Adds eventHandler to AnnotationEvent without a lock. It combines against a snapshot and
        /// writes only if the field still holds that snapshot. If another thread changed the field
        /// in between, CompareExchange returns the newer list and the loop retries with it. A null
        /// eventHandler leaves the list as it was, because Combine returns the other operand when
        /// one side is null.
        /// </summary>
        internal override void __n790aa4d503cc920c6307c03e(ICAnnotationObject.AnnotationEventHandler eventHandler)
        {
            ICAnnotationObject.AnnotationEventHandler handler2;
            ICAnnotationObject.AnnotationEventHandler AnnotationEvent = this.AnnotationEvent;
            do
            {
                handler2 = AnnotationEvent;
                ICAnnotationObject.AnnotationEventHandler handler3 = (ICAnnotationObject.AnnotationEventHandler)Delegate.Combine(handler2, eventHandler);
                AnnotationEvent = System.Threading.Interlocked.CompareExchange<ICAnnotationObject.AnnotationEventHandler>(ref this.AnnotationEvent, handler3, handler2);
            } while (AnnotationEvent != handler2);
        }

        /// <summary>
        /// Removes eventHandler with the same retry loop. Delegate.Remove takes out the last
        /// occurrence, returns the list unchanged when the handler is absent, and yields null once
        /// the last handler is gone.
        /// </summary>
        internal override void __n85f3388168b68b68dccb372b(ICAnnotationObject.AnnotationEventHandler eventHandler)
        {
            ICAnnotationObject.AnnotationEventHandler handler2;
            ICAnnotationObject.AnnotationEventHandler AnnotationEvent = this.AnnotationEvent;
            do
            {
                handler2 = AnnotationEvent;
                ICAnnotationObject.AnnotationEventHandler handler3 = (ICAnnotationObject.AnnotationEventHandler)Delegate.Remove(handler2, eventHandler);
                AnnotationEvent = System.Threading.Interlocked.CompareExchange<ICAnnotationObject.AnnotationEventHandler>(ref this.AnnotationEvent, handler3, handler2);
            } while (AnnotationEvent != handler2);
        }

        /// <summary>
        /// Same lock-free add as for AnnotationEvent, applied to AnnotationMoved.
        /// </summary>
        internal override void __n790aa4d503cc920c6307c03e(ICAnnotationObject.AnnotationMovedEventHandler eventHandler)
        {
            ICAnnotationObject.AnnotationMovedEventHandler handler2;
            ICAnnotationObject.AnnotationMovedEventHandler AnnotationMoved = this.AnnotationMoved;
            do
            {
                handler2 = AnnotationMoved;
                ICAnnotationObject.AnnotationMovedEventHandler handler3 = (ICAnnotationObject.AnnotationMovedEventHandler)Delegate.Combine(handler2, eventHandler);
                AnnotationMoved = System.Threading.Interlocked.CompareExchange<ICAnnotationObject.AnnotationMovedEventHandler>(ref this.AnnotationMoved, handler3, handler2);
            } while (AnnotationMoved != handler2);
        }

        /// <summary>
        /// Same lock-free removal, applied to AnnotationMoved.
        /// </summary>
        internal override void __n85f3388168b68b68dccb372b(ICAnnotationObject.AnnotationMovedEventHandler eventHandler)
        {
            ICAnnotationObject.AnnotationMovedEventHandler handler2;
            ICAnnotationObject.AnnotationMovedEventHandler AnnotationMoved = this.AnnotationMoved;
            do
            {
                handler2 = AnnotationMoved;
                ICAnnotationObject.AnnotationMovedEventHandler handler3 = (ICAnnotationObject.AnnotationMovedEventHandler)Delegate.Remove(handler2, eventHandler);
                AnnotationMoved = System.Threading.Interlocked.CompareExchange<ICAnnotationObject.AnnotationMovedEventHandler>(ref this.AnnotationMoved, handler3, handler2);
            } while (AnnotationMoved != handler2);
        }

        /// <summary>
        /// Same lock-free add, applied to AnnotationSelected.
        /// </summary>
        internal override void __n790aa4d503cc920c6307c03e(ICAnnotationObject.AnnotationSelectedEventHandler eventHandler)
        {
            ICAnnotationObject.AnnotationSelectedEventHandler handler2;
            ICAnnotationObject.AnnotationSelectedEventHandler AnnotationSelected = this.AnnotationSelected;
            do
            {
                handler2 = AnnotationSelected;
                ICAnnotationObject.AnnotationSelectedEventHandler handler3 = (ICAnnotationObject.AnnotationSelectedEventHandler)Delegate.Combine(handler2, eventHandler);
                AnnotationSelected = System.Threading.Interlocked.CompareExchange<ICAnnotationObject.AnnotationSelectedEventHandler>(ref this.AnnotationSelected, handler3, handler2);
            } while (AnnotationSelected != handler2);
        }

        /// <summary>
        /// Same lock-free removal, applied to AnnotationSelected.
        /// </summary>
        internal override void __n85f3388168b68b68dccb372b(ICAnnotationObject.AnnotationSelectedEventHandler eventHandler)
        {
            ICAnnotationObject.AnnotationSelectedEventHandler handler2;
            ICAnnotationObject.AnnotationSelectedEventHandler AnnotationSelected = this.AnnotationSelected;
            do
            {
                handler2 = AnnotationSelected;
                ICAnnotationObject.AnnotationSelectedEventHandler handler3 = (ICAnnotationObject.AnnotationSelectedEventHandler)Delegate.Remove(handler2, eventHandler);
                AnnotationSelected = System.Threading.Interlocked.CompareExchange<ICAnnotationObject.AnnotationSelectedEventHandler>(ref this.AnnotationSelected, handler3, handler2);
            } while (AnnotationSelected != handler2);
        }

        /// <summary>
        /// Same lock-free add, applied to AnnotationUnselected.
        /// </summary>
        internal override void __n790aa4d503cc920c6307c03e(ICAnnotationObject.AnnotationUnselectedEventHandler eventHandler)
        {
            ICAnnotationObject.AnnotationUnselectedEventHandler handler2;
            ICAnnotationObject.AnnotationUnselectedEventHandler AnnotationUnselected = this.AnnotationUnselected;
            do
            {
                handler2 = AnnotationUnselected;
                ICAnnotationObject.AnnotationUnselectedEventHandler handler3 = (ICAnnotationObject.AnnotationUnselectedEventHandler)Delegate.Combine(handler2, eventHandler);
                AnnotationUnselected = System.Threading.Interlocked.CompareExchange<ICAnnotationObject.AnnotationUnselectedEventHandler>(ref this.AnnotationUnselected, handler3, handler2);
            } while (AnnotationUnselected != handler2);
        }

        /// <summary>
        /// Same lock-free removal, applied to AnnotationUnselected.
        /// </summary>
        internal override void __n85f3388168b68b68dccb372b(ICAnnotationObject.AnnotationUnselectedEventHandler eventHandler)
        {
            ICAnnotationObject.AnnotationUnselectedEventHandler handler2;
            ICAnnotationObject.AnnotationUnselectedEventHandler AnnotationUnselected = this.AnnotationUnselected;
            do
            {
                handler2 = AnnotationUnselected;
                ICAnnotationObject.AnnotationUnselectedEventHandler handler3 = (ICAnnotationObject.AnnotationUnselectedEventHandler)Delegate.Remove(handler2, eventHandler);
                AnnotationUnselected = System.Threading.Interlocked.CompareExchange<ICAnnotationObject.AnnotationUnselectedEventHandler>(ref this.AnnotationUnselected, handler3, handler2);
            } while (AnnotationUnselected != handler2);
        }
        /// <summary>
        /// Gets or sets the annotation Barcode result.
        /// </summary>
        [Category("ICBarcodeZoneAnnotation"), Description("Get or sets the annotation Barcode result.")]
        public string BarcodeResult
        {
            // The as cast turns a non-string entry into null instead of throwing.
            get { return this.Properties.GetValue(_s2EA1331E60B66BA7_, true) as string; }
            set
            {
                // The overload is called with true only when the parameterless check returns true
                // and the value really changes, so setting the same value again stores it without
                // that call. Equals runs on the stored object with value boxed, so the stored
                // type's own equality decides.
                if (__n85f3388168b68b68dccb372b() && !this.Properties.GetValue(_s2EA1331E60B66BA7_, true).Equals(value))
                    __n790aa4d503cc920c6307c03e(true);
                // The value is stored whether or not the change call was made.
                base.Properties.SetValue(_s2EA1331E60B66BA7_, value);
            }
        }//EndProperty BarcodeResult
        /// <summary> 	
        /// Gets or sets the application of the configured annotation Barcode settings.
        /// </summary>
        [Category("ICBarcodeZoneAnnotation"), Description("Get or sets the application of the configured annotation Barcode settings.")]
        public bool ApplyAnnotationBarcodeSettings
        {
            get
            {
                // Unboxing cast: the stored entry must be a boxed bool, or the getter throws.
                return (bool)this.Properties.GetValue(_s2EA1331E60B66BA7_1_, true);
            }
            set
            {
                // Same change check and store as BarcodeResult.
                if (__n85f3388168b68b68dccb372b() && !this.Properties.GetValue(_s2EA1331E60B66BA7_1_, true).Equals(value))
                    __n790aa4d503cc920c6307c03e(true);
                base.Properties.SetValue(_s2EA1331E60B66BA7_1_, value);
            }
        }//EndProperty ApplyAnnotationBarcodeSettings
        /// <summary>
        /// Gets or sets the annotation Barcode type.
        /// </summary>
        [Category("ICBarcodeZoneAnnotation"), Description("Get or sets the annotation Barcode type.")]
        public ICImageBarcodeType BarcodeType
        {
            get
            {
                // Unboxed to the enum, so the stored entry must be a boxed ICImageBarcodeType or a
                // boxed value of its underlying type.
                return (ICImageBarcodeType)this.Properties.GetValue(_s2EA1331E60B66BA7__, true);
            }
            set
            {
                // Same change check and store as BarcodeResult; enum values compare by their
                // numeric value.
                if (__n85f3388168b68b68dccb372b() && !this.Properties.GetValue(_s2EA1331E60B66BA7__, true).Equals(value))
                    __n790aa4d503cc920c6307c03e(true);
                base.Properties.SetValue(_s2EA1331E60B66BA7__, value);
            }
        }//EndProperty BarcodeType
        /// <summary>
        /// Gets or sets the annotation Barcode orientation.
        /// </summary>
        [Category("ICBarcodeZoneAnnotation"), Description("Get or sets the annotation Barcode orientation.")]
        public ICImageBarcodeOrientation BarcodeOrientation
        {
            get
            {
                // Same unboxing rule as BarcodeType, for ICImageBarcodeOrientation.
                return (ICImageBarcodeOrientation)this.Properties.GetValue(_s2EA1331E60B66BA7__1, true);
            }
            set
            {
                if (__n85f3388168b68b68dccb372b() && !this.Properties.GetValue(_s2EA1331E60B66BA7__1, true).Equals(value))
                    __n790aa4d503cc920c6307c03e(true);
                base.Properties.SetValue(_s2EA1331E60B66BA7__1, value);
            }
        }//EndProperty BarcodeOrientation
        /// <summary>
        /// Gets or sets the stop on first result.
        /// </summary>
        [Category("ICBarcodeZoneAnnotation"), Description("Get or sets the stop on first result.")]
        public bool StopOnFirstResult
        {
            get
            {
                return (bool)this.Properties.GetValue(_s2EA1331E60B66BA7_11, true);
            }
            set
            {
                // Same change check and store as BarcodeResult.
                if (__n85f3388168b68b68dccb372b() && !this.Properties.GetValue(_s2EA1331E60B66BA7_11, true).Equals(value))
                    __n790aa4d503cc920c6307c03e(true);
                base.Properties.SetValue(_s2EA1331E60B66BA7_11, value);
            }
        }//EndProperty StopOnFirstResult
        /// <summary>
        /// Gets or sets the value of the barcode check digit.
        /// </summary>
        [Category("ICBarcodeZoneAnnotation"), Description("Get or sets the value of the barcode check digit.")]
        public bool EnableCheckDigit
        {
            get
            {
                return (bool)this.Properties.GetValue(_s2EA1331E60B66BA7_12, true);
            }
            set
            {
                // Same change check and store as BarcodeResult.
                if (__n85f3388168b68b68dccb372b() && !this.Properties.GetValue(_s2EA1331E60B66BA7_12, true).Equals(value))
                    __n790aa4d503cc920c6307c03e(true);
                base.Properties.SetValue(_s2EA1331E60B66BA7_12, value);
            }
        }//EndProperty EnableCheckDigit
        /// <summary>
        /// Gets or sets the append annotation Barcode result.
        /// </summary>
        [Category("ICBarcodeZoneAnnotation"), Description("Get or sets the append annotation Barcode result.")]
        public bool AppendData
        {
            get
            {
                return (bool)this.Properties.GetValue(_s2EA1331E60B66BA7_13, true);
            }
            set
            {
                // Same change check and store as BarcodeResult.
                if (__n85f3388168b68b68dccb372b() && !this.Properties.GetValue(_s2EA1331E60B66BA7_13, true).Equals(value))
                    __n790aa4d503cc920c6307c03e(true);
                base.Properties.SetValue(_s2EA1331E60B66BA7_13, value);
            }
        }//EndProperty AppendData
        /// <summary>
        /// Gets or sets the barcode search mode.
        /// </summary>
        [Category("ICBarcodeZoneAnnotation"), Description(" Gets or sets the barcode search mode.")]
        public ICImageBarcodeSearchMode ImageBarcodeSearchMode
        {
            get
            {
                return (ICImageBarcodeSearchMode)this.Properties.GetValue(_s2EA1331E60B66BA7_131, true);
            }
            set
            {
                // Same change check and store as BarcodeResult.
                if (__n85f3388168b68b68dccb372b() && !this.Properties.GetValue(_s2EA1331E60B66BA7_131, true).Equals(value))
                    __n790aa4d503cc920c6307c03e(true);
                base.Properties.SetValue(_s2EA1331E60B66BA7_131, value);
            }
        }//EndProperty ImageBarcodeSearchMode

        /// <summary>
        /// Builds the drawing for canvas x at zoom y. It replaces any earlier container, copies
        /// this annotation's state onto the new one and adds its control to x.
        /// </summary>
        internal override void __n790aa4d503cc920c6307c03e(Canvas x, double y)
        {
            // Hidden annotations return before anything is detached or created, so a previous
            // container and its subscriptions stay as they were.
            if (!this.IsVisible)
                return;

            // Unsubscribing first stops the previous container's events from reaching this
            // annotation after replacement. Its canvas children are cleared before the reference
            // is dropped.
            if (__AC != null)
            {
                __AC.AnnotationControlsSelected -= new AnnotationContainer.AnnotationControlsSelectedEventHanlder(OnAnnotationControlsSelected);
                __AC.AnnotationControlsUnselected -= new AnnotationContainer.AnnotationControlsUnselectedEventHanlder(OnAnnotationControlsUnselected);
                __AC.AnnotationControlsMoved -= new AnnotationContainer.AnnotationControlsMovedEventHandler(OnAnnotationControlsMoved);
                __AC.AnnotationControlsResized -= new AnnotationContainer.AnnotationControlsResizedEventHandler(OnAnnotationControlsResized);
                __AC.ContainerCanvas.Children.Clear();
                __AC = null;
            }

            __AC = new AnnotationContainer();
            __AC.AnnotationControlsSelected += new AnnotationContainer.AnnotationControlsSelectedEventHanlder(OnAnnotationControlsSelected);
            __AC.AnnotationControlsUnselected += new AnnotationContainer.AnnotationControlsUnselectedEventHanlder(OnAnnotationControlsUnselected);
            __AC.AnnotationControlsMoved += new AnnotationContainer.AnnotationControlsMovedEventHandler(OnAnnotationControlsMoved);
            __AC.AnnotationControlsResized += new AnnotationContainer.AnnotationControlsResizedEventHandler(OnAnnotationControlsResized);

            // The new container goes to the object overload before any of its properties are set
            // from this annotation.
            this.__n790aa4d503cc920c6307c03e((object)__AC);

            __AC.IsProtected = this.IsProtected;
            __AC.ToolTip = this.ToolTip;
            // The container is enabled only while the annotation is selected.
            __AC.IsContainerEnabled = this.IsSelected;

            __AC.Zoom = y;

            __AC.Size = new ICSize(this.Width, this.Height);
            // Size comes straight from Width and Height, while the position comes from the helper.
            __AC.Position = __na883b9eff0a690fd6422a984();

            // Color is a struct, so fc is a copy; changing its alpha below leaves FillColor itself
            // untouched.
            Color fc = this.FillColor;

            __AC.LineWidth = this.LineWidth;
            __AC.LineBrush = new SolidColorBrush(this.LineColor);

            // Maskable is the negation of the helper's result.
            __AC.Maskable = !this.__nbbb12196c029806a98d33338();

            // Without fill the brush is fully transparent. With fill the colour keeps its RGB and
            // takes FillTransparency as alpha: FillColor (255,0,0) with FillTransparency 64 gives
            // a red brush at alpha 64 out of 255.
            if (!this.Fill)
                fc = Colors.Transparent;
            else
                fc.A = this.FillTransparency;

            // The helper's result is cast to the container's Style type.
            __AC.ContainerStyle = (AnnotationContainer.Style)this.__nf452a52f192428ece66dab06();
            __AC.FillBrush = new SolidColorBrush(fc);

            // Tag links the WPF control back to this annotation for code that holds only the
            // control.
            __AC.Control.Tag = this;
            x.Children.Add(__AC.Control);

            // Called with true only after the control is on the canvas.
            __n85f3388168b68b68dccb372b(true);
        }

        /// <summary>
        /// Pushes the current size, position and tooltip to an existing container and refreshes it.
        /// Before the first render there is no container, so nothing happens. Line, fill,
        /// protection and selection settings are not updated here; they are set only when the
        /// container is rebuilt.
        /// </summary>
        internal override void __nb31477010b0f53e7214707bb()
        {
            if (__AC != null)
            {
                __AC.Size = new ICSize(this.Width, this.Height);
                __AC.Position = __na883b9eff0a690fd6422a984();
                __AC.ToolTip = this.ToolTip;
                __AC.Refresh();
            }
        }

        /// <summary>
        /// Empty override: calls do nothing for this annotation type.
        /// </summary>
        internal override void __na586bda54b904d60cb025fbf()
        {
        }

        /// <summary>
        /// Empty override: this Canvas-only overload draws nothing; drawing goes through the
        /// overload that also takes a zoom.
        /// </summary>
        internal override void __n790aa4d503cc920c6307c03e(Canvas x)
        { 
        }

        /// <summary>
        /// Runs when the container reports its controls selected. The IsSelected guard stops a
        /// repeated selection from raising AnnotationSelected twice. The flag is set before the
        /// handlers run, so they see the annotation as selected.
        /// </summary>
        private void OnAnnotationControlsSelected(AnnotationContainer sender)
        {
            if (this.IsSelected)
                return;

            this.IsSelected = true;

            if (this.AnnotationSelected != null)
                AnnotationSelected(this);
        }

        /// <summary>
        /// Forwards unselection to AnnotationUnselected without changing IsSelected here.
        /// </summary>
        private void OnAnnotationControlsUnselected(AnnotationContainer sender)
        {
            if (AnnotationUnselected != null) AnnotationUnselected(this);
        }

        /// <summary>
        /// Applies the container's move to this annotation, first with the distance and then with
        /// the previous size, before raising AnnotationMoved, so handlers see the updated
        /// annotation. The handler receives the distance before the size, the reverse of the
        /// container callback's order.
        /// </summary>
        private void OnAnnotationControlsMoved(AnnotationContainer sender, ICSize prevSize, Point movedDistance)
        {
            this.__nd14694db06c872a4ee2b277e(movedDistance);
            this.__n790aa4d503cc920c6307c03e(prevSize);

            if (AnnotationMoved!=null)
             AnnotationMoved(this, movedDistance, prevSize);
        }

        /// <summary>
        /// A resize is reported through the general AnnotationEvent, as no resize-specific handler
        /// list exists here.
        /// </summary>
        private void OnAnnotationControlsResized(AnnotationContainer sender)
        {
            if (AnnotationEvent != null) AnnotationEvent(this);
        }
    }//EndClass ICBarcodeZoneAnnotation
}//EndNamespace
