    /*
     * Shows an image annotation whose picture is kept as bytes in EmbeddedImage and converted with
     * Helper.ToBitmap each time it is needed. Draw wraps an Image control in a new
     * AnnotationContainer, unhooking the events of any previous container, and relays the
     * container's select, drag, drag-complete and double-click events to listeners added through
     * the AddHandler overloads. EmbeddedImage and IsTransparent are stored in Properties. Once
     * IsSettingInitialized reports true, setting either one to a different value calls
     * SetInValidState(true). Draw calls SetSettingInitialized(true) as its last step.
     * UpdateCollectionStrings refreshes only size, rotation and tooltip on the container that
     * already exists.
     */
    using System;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using System.Windows;
    using System.ComponentModel;
    using CyraNia.SL.Utilities;

    namespace CyraNia.SL.Imaging.Annotations.Objects
    {
        /// <summary>
        /// The annotaion object for drawing an embedded image.
        /// </summary>
        public class ICEmbeddedImageAnnotation : ICImageAnnotation
        {
            /// <summary>
            /// Holds the container from the latest Draw. It is null until Draw runs on a visible
            /// annotation.
            /// </summary>
            private AnnotationContainer _container;

            /// <summary>
            /// These listener chains stay null until AddHandler adds a handler, so each relay
            /// method checks for null first.
            /// </summary>
            private ICAnnotationObject.MouseDownDelegate _eSelected;
            private ICAnnotationObject.SizeUpdateReqDelegate _eOffset;
            private ICAnnotationObject.MouseUpDelegate _eWidthAndHeight;
            private ICAnnotationObject.MouseMoveDelegate _eRemove;

            /// <summary>
            /// A new annotation holds a new ICEmbeddedImageAnnotation as its data.
            /// </summary>
            public ICEmbeddedImageAnnotation()
            {
                // The data object is the CyraNia.Imaging.Annotations.Objects class of the same
                // name, which is a different type from this one.
                BaseItem = new CyraNia.Imaging.Annotations.Objects.ICEmbeddedImageAnnotation();
                SetAnnotationObjectType(AnnotationType.EmbeddedImageAnnotation);
            }

            // The drawn container's notices: press, move or resize, release, double click.
            internal override void AddHandler(ICAnnotationObject.MouseDownDelegate fn) { _eSelected += fn; }
            internal override void RemoveHandler(ICAnnotationObject.MouseDownDelegate fn) { _eSelected -= fn; }
            /// <summary>
            /// Adding the same handler twice makes it run twice, and each RemoveHandler call
            /// removes one copy.
            /// </summary>
            internal override void AddHandler(ICAnnotationObject.SizeUpdateReqDelegate fn) { _eOffset += fn; }
            internal override void RemoveHandler(ICAnnotationObject.SizeUpdateReqDelegate fn) { _eOffset -= fn; }
            internal override void AddHandler(ICAnnotationObject.MouseUpDelegate fn) { _eWidthAndHeight += fn; }
            internal override void RemoveHandler(ICAnnotationObject.MouseUpDelegate fn) { _eWidthAndHeight -= fn; }
            internal override void AddHandler(ICAnnotationObject.MouseMoveDelegate fn) { _eRemove += fn; }
            internal override void RemoveHandler(ICAnnotationObject.MouseMoveDelegate fn) { _eRemove -= fn; }

            /// <summary>
            /// The default stamp is the stored bytes converted anew on each call.
            /// </summary>
            internal override BitmapSource GetDefaultStamp() { return xGetBitmap(); }
            internal override void Draw(Canvas canvas, double zoom, bool forSave) { xVisibleCreateContainer(canvas, zoom, forSave); }
            internal override void UpdateCollectionStrings() { xUpdateContainer(); }
            internal override void OnBaseItemChanged() { xLoadFromStreamT(); }

            /// <summary>
            /// Gets or sets the annotation embedded image object.
            /// </summary>
            [Category("ICEmbeddedImageAnnotation")]
            [Description("Gets or sets the annotation embedded image object.")]
            public byte[] EmbeddedImage
            {
                // A stored null casts to a null array. A stored value of any other type throws
                // InvalidCastException.
                get { return (byte[])Properties["EmbeddedImage"]; }
                set
                {
                    // object.Equals compares arrays by reference. For example, assigning a new
                    // array with the same bytes as the stored one still calls
                    // SetInValidState(true).
                    if (IsSettingInitialized())
                        if (!object.Equals(Properties["EmbeddedImage"], value))
                            SetInValidState(true);
                    // The value is stored whether or not the invalid flag was set.
                    Properties["EmbeddedImage"] = value;
                }
            }
            /// <summary>
            /// Get or sets the image annotation is transparent.
            /// </summary>
            [Category("ICEmbeddedImageAnnotation")]
            [Description("Get or sets the image annotation is transparent.")]
            public bool IsTransparent
            {
                // If the stored entry is null, unboxing it to bool throws NullReferenceException.
                get { return (bool)Properties["IsTransparent"]; }
                set
                {
                    // Booleans compare by value, so assigning the current value again does not
                    // mark the annotation invalid.
                    if (IsSettingInitialized())
                        if (!((bool)Properties["IsTransparent"]).Equals(value))
                            SetInValidState(true);
                    Properties["IsTransparent"] = value;
                }
            }

            internal BitmapSource xGetBitmap()
            {
                // Nothing is cached, so each call converts the current bytes again and returns a
                // new bitmap.
                return Helper.ToBitmap(EmbeddedImage);
            }
            internal void xVisibleCreateContainer(Canvas canvas, double zoom, bool forSave)
            {
                // A hidden annotation leaves any earlier container as it was and does not call
                // SetSettingInitialized.
                if (!IsVisible)
                    return;
                // The old container's four handlers are unhooked and its content is cleared before
                // a new container replaces it.
                if (_container != null)
                {
                    _container.MouseLeftButtonDown -= oHandleSelect;
                    _container.DragDeltaMoveChanged -= oHandleOffset;
                    _container.DragCompleted -= oHandleWidthAndHeight;
                    _container.DblClicked -= oHandleDoubleClick;
                    _container.ContentGrid.Children.Clear();
                    _container = null;
                }
                _container = new AnnotationContainer();
                _container.MouseLeftButtonDown += new AnnotationContainer.AnnotationDelegate(oHandleSelect);
                _container.DragDeltaMoveChanged += new AnnotationContainer.AnnotationMoveHandler(oHandleOffset);
                _container.DragCompleted += new AnnotationContainer.AnnotationDragCompletedHandler(oHandleWidthAndHeight);
                _container.DblClicked += new AnnotationContainer.AnnotationDoubleClickHandler(oHandleDoubleClick);

                SetItemTag(_container);
                //create image control
                Image image = new Image();
                // The Image gets its source from the bytes at draw time, so a later change to
                // EmbeddedImage appears only after the next Draw.
                image.Source = Helper.ToBitmap(EmbeddedImage);

                // A protected annotation gets a container that is locked, not resizable and
                // disabled.
                _container.Locked = IsProtected;
                _container.ToolTipText = ToolTip;
                _container.ShowControlParts = IsSelected;
                _container.ZoomFactor = zoom;
                _container.Position = GetPosition();
                _container.ViewableSize = new ICSize(Width, Height);
                _container.Rotation = GetAnnotationRotation();
                // With no border and transparent brushes, only the image itself is visible.
                _container.BorderWidth = 0;
                _container.FillBrush = new SolidColorBrush(Colors.Transparent);
                _container.OutlineBrush = new SolidColorBrush(Colors.Transparent);
                _container.Resizable = !IsProtected;
                _container.IsEnabled = !IsProtected;
                _container.ContentGrid.Children.Add(image);
                // The Tag lets code that holds only the visual element get back to this
                // annotation.
                _container.Container.Tag = this;
                if (!forSave)
                    canvas.Children.Add(_container.Container);
                else
                    canvas.Children.Add(_container.Container);
                _container.UpdatePosition();
                // From this point on, changes made through the property setters above call
                // SetInValidState.
                SetSettingInitialized(true);
            }
            internal void xUpdateContainer()
            {
                if (_container != null)
                {
                    // Only size, rotation and tooltip are updated. The image and protection stay
                    // as they were at the last Draw.
                    _container.ViewableSize = new ICSize(Width, Height);
                    _container.Rotation = GetAnnotationRotation();
                    _container.ToolTipText = ToolTip;
                    _container.UpdatePosition();
                }
            }
            internal void xLoadFromStreamT() { }

            private void oHandleSelect(AnnotationContainer container)
            {
                // Selection is reported only on the change from unselected to selected.
                if (!IsSelected)
                {
                    SetIsSelected(true);
                    if (_eSelected != null)
                        _eSelected(this);
                }
            }
            private void oHandleWidthAndHeight(AnnotationContainer container)
            {
                if (_eWidthAndHeight != null)
                    _eWidthAndHeight(this);
            }
            private void oHandleOffset(AnnotationContainer container, ICSize offset, System.Windows.Point location)
            {
                // Position and size are stored before listeners run, so they read the values from
                // the drag.
                SetPosition(location);
                SetSize(offset);
                if (_eOffset != null)
                    _eOffset(this, location, offset);
            }
            private void oHandleDoubleClick(AnnotationContainer container)
            {
                // A double click is forwarded to the chain registered through the
                // MouseMoveDelegate overload.
                if (_eRemove != null)
                    _eRemove(this);
            }
        }
    }
