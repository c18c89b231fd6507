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
            private AnnotationContainer _container;

            internal override event ICAnnotationObject.CSelected _eSelected;
            internal override event ICAnnotationObject.COffset _eOffset;
            internal override event ICAnnotationObject.CWidthAndHeight _eWidthAndHeight;
            internal override event ICAnnotationObject.CRemove _eRemove;

            /// <summary>
            /// Gets or sets the annotation embedded image object.
            /// </summary>
            [Category("ICEmbeddedImageAnnotation")]
            [Description("Gets or sets the annotation embedded image object.")]
            public byte[] EmbeddedImage
            {
                // Stored in the shared property bag. The cast fails if the entry holds something
                // other than a byte array.
                get { return (byte[])Properties["EmbeddedImage"]; }
                set
                {
                    // Changes only mark the annotation modified once loading is over, so values
                    // applied while loading are not counted as edits. Arrays are compared by
                    // reference, so assigning a new array with the same bytes still counts as a
                    // change.
                    if (xIsLoaded())
                        if (!((byte[])Properties["EmbeddedImage"]).Equals(value))
                            xSetModified(true);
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
                // The cast to bool fails if the entry is missing or null.
                get { return (bool)Properties["IsTransparent"]; }
                set
                {
                    // This is the same loaded-only rule as EmbeddedImage. Here the comparison is
                    // by value, so setting the current value again does not mark a change.
                    if (xIsLoaded())
                        if (!((bool)Properties["IsTransparent"]).Equals(value))
                            xSetModified(true);
                    Properties["IsTransparent"] = value;
                }
            }

            /// <summary>
            /// Decodes the stored bytes again on every call, so each caller gets a fresh bitmap.
            /// </summary>
            internal override BitmapSource xGetBitmap()
            {
                return EmbeddedImage.ToBitmap();
            }
            /// <summary>
            /// Rebuilds the visual from scratch on every call. A hidden annotation adds nothing to
            /// the canvas.
            /// </summary>
            internal override void xVisibleCreateContainer(Canvas canvas, double zoom, bool forSave)
            {
                if (!IsVisible)
                    return;
                // Detach the old container's handlers so the discarded container can no longer
                // raise events for this annotation.
                if (_container != null)
                {
                    _container.ClickSelectColumn -= oHandleSelect;
                    _container.DoubleClickAndOffset -= oHandleOffset;
                    _container.DoubleClickAndWidthAndHeight -= oHandleWidthAndHeight;
                    _container.MouseDoubleClick -= oHandleDoubleClick;
                    _container.Panel.Children.Clear();
                    _container = null;
                }
                _container = new AnnotationContainer();
                _container.ClickSelectColumn += new AnnotationContainer.Select(oHandleSelect);
                _container.DoubleClickAndOffset += new AnnotationContainer.Offset(oHandleOffset);
                _container.DoubleClickAndWidthAndHeight += new AnnotationContainer.WidthAndHeight(oHandleWidthAndHeight);
                _container.MouseDoubleClick += new AnnotationContainer.DblDlick(oHandleDoubleClick);

                xCreateContainerEvent(_container);
                //create image control
                Image image = new Image();
                // The picture is decoded from EmbeddedImage each time the container is built. The
                // image control is then sized by the container.
                image.Source = EmbeddedImage.ToBitmap();

                _container.IsProtected = IsProtected;
                _container.ToolTip = ToolTip;
                _container.IsSelected = IsSelected;
                _container.Zoom = zoom;
                _container.Size = new ICSize(Width, Height);
                _container.Rotate = xGetRotate();
                _container.Thickness = 0;
                // Transparent brushes and a zero border leave only the picture visible.
                _container.Background = new SolidColorBrush(Colors.Transparent);
                _container.Foreground = new SolidColorBrush(Colors.Transparent);
                _container.ToolMode = (AnnotationContainer.Mode)xGetToolMode();
                // A locked annotation gets a disabled container, so it cannot be selected, moved
                // or resized.
                _container.IsEnabled = !xIsLocked();
                _container.Panel.Children.Add(image);
                // The tag maps the canvas element back to its owning annotation.
                _container.Container.Tag = this;
                if (!forSave)
                    canvas.Children.Add(_container.Container);
                else
                    canvas.Children.Add(_container.ForSave());
                xSetChange(true);
            }
            /// <summary>
            /// Updates geometry and tooltip only. A changed EmbeddedImage appears only after the
            /// container is rebuilt.
            /// </summary>
            internal override void xUpdateContainer()
            {
                if (_container != null)
                {
                    _container.Size = new ICSize(Width, Height);
                    _container.Rotate = xGetRotate();
                    _container.ToolTip = ToolTip;
                    _container.Refresh();
                }
            }
            internal override void xLoadFromStreamT() { }

            /// <summary>
            /// Selects the annotation and notifies listeners once. Clicks while it is already
            /// selected are ignored.
            /// </summary>
            private void oHandleSelect(AnnotationContainer container)
            {
                if (!IsSelected)
                {
                    xSetSelected(true);
                    if (_eSelected != null)
                        _eSelected(this);
                }
            }
            private void oHandleWidthAndHeight(AnnotationContainer container)
            {
                if (_eWidthAndHeight != null)
                    _eWidthAndHeight(this);
            }
            /// <summary>
            /// The new location and offset are stored before the event fires, so listeners read the
            /// updated values.
            /// </summary>
            private void oHandleOffset(AnnotationContainer container, ICSize offset, System.Windows.Point location)
            {
                xSetLocation(location);
                xSetOffset(offset);
                if (_eOffset != null)
                    _eOffset(this, location, offset);
            }
            private void oHandleDoubleClick(AnnotationContainer container)
            {
                if (_eRemove != null)
                    _eRemove(this);
            }
        }
    }
