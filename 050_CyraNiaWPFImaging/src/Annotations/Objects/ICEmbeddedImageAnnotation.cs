/*
 * Shows an image annotation whose picture is kept as raw encoded bytes. The image is drawn on a
 * WPF Canvas inside an AnnotationContainer, and the container's select, move, resize and delete
 * notifications are passed on as this annotation's events. The bytes and the transparency flag are
 * kept in a keyed store rather than in fields. Each setter compares the new value with the stored
 * one before writing it, and calls __n790aa4d503cc920c6307c03e(true) on a change only when
 * __n85f3388168b68b68dccb372b() returns true. The render method decodes the bytes into a
 * BitmapImage. The refresh method updates an existing container without rebuilding it.
 */
namespace CyraNia.WPF.Imaging.Annotations.Objects {
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using System.IO;

    using CyraNia.Imaging;

    public class ICEmbeddedImageAnnotation: ICImageAnnotation {
        /// <summary>
        /// Container for the current image; null until the first visible render and replaced by
        /// every later visible render.
        /// </summary>
        AnnotationContainer _container;

        [Category("ICEmbeddedImageAnnotation")]
        [Description("Gets or sets the annotation embedded image object.")]
        public byte[] EmbeddedImage {
            // The getter casts the keyed lookup's result to byte[], so a stored value of another
            // type throws InvalidCastException.
            get { return (byte[])global::a.bb(qx(), global::g.bu(1692267629)); }
            set {
                // object.Equals compares arrays by reference, so assigning a new array with the
                // same bytes still counts as a change.
                if (__n85f3388168b68b68dccb372b() && !object.Equals(global::a.bb(qx(), global::g.bu(1692267629)), value))
                    __n790aa4d503cc920c6307c03e(true);
                global::a.bb(qx(), global::g.bu(1692267629), value);
            }
        }

        [Category("ICEmbeddedImageAnnotation")]
        [Description("Get or sets the image annotation is transparent.")]
        public bool IsTransparent {
            get { return (bool)global::a.bb(qx(), global::g.bu(1692267601)); }
            set {
                // The stored bool is boxed, and its Equals compares values, so assigning the same
                // flag again triggers nothing.
                if (__n85f3388168b68b68dccb372b() && !global::a.bb(qx(), global::g.bu(1692267601)).Equals(value))
                    __n790aa4d503cc920c6307c03e(true);
                global::a.bb(qx(), global::g.bu(1692267601), value);
            }
        }

        internal override event ICAnnotationObject.af Selected;
        internal override event ICAnnotationObject.SizeChangedEventHandler SizeChanged;
        internal override event ICAnnotationObject.MovedEventHandler Moved;
        internal override event ICAnnotationObject.ae Deleted;

        internal override BitmapSource __n23b4bd6de7a3c019e1a64c9d() {
            // Builds a bitmap from the same bytes that the render method decodes.
            return CyraNia.WPF.Utilities.Helper.ToBitmap(EmbeddedImage);
        }

        internal override void __n790aa4d503cc920c6307c03e(Canvas canvas, double zIndex) {
            if (!IsVisible)
                return;
            // Unhook and empty the old container so its events no longer reach this instance once
            // it is replaced.
            if (null != _container) {
                _container.Moved -= OnContainerMoved;
                _container.Selected -= OnContainerSelected;
                _container.SizeChanged -= OnContainerSizeChanged;
                _container.Deleted -= OnContainerDeleted;
                _container.Canvas.Children.Clear();
                _container = null;
            }

            _container = new AnnotationContainer();

            _container.Selected += OnContainerSelected;
            _container.Moved += OnContainerMoved;
            _container.SizeChanged += OnContainerSizeChanged;
            _container.Deleted += OnContainerDeleted;
            
            this.__n790aa4d503cc920c6307c03e((object)_container);

            Image image = new Image();
            // Stretch.Fill scales the picture to the container's size without keeping its aspect
            // ratio.
            image.Stretch = Stretch.Fill;

            // A null byte array makes the MemoryStream constructor throw, and bytes that cannot be
            // decoded make EndInit throw. Both are caught here, so the Image is still added, but
            // with no Source.
            try {
                MemoryStream stream;
                using ((stream = new MemoryStream(this.EmbeddedImage))) {
                    BitmapImage bmp = new BitmapImage();
                    bmp.BeginInit();
                    // With OnLoad the whole stream is read during EndInit, so the bitmap remains
                    // usable after the using block disposes the stream. Delayed loading would try
                    // to read a closed stream.
                    bmp.CacheOption = BitmapCacheOption.OnLoad;
                    bmp.StreamSource = stream;
                    bmp.EndInit();
                    image.Source = bmp;
                }
            } catch { }

            _container.IsProtected = IsProtected;
            _container.ToolTip = ToolTip;
            _container.IsContainerEnabled = IsSelected;
            _container.ZIndex = zIndex;
            _container.SizeImage = new ICSize(Width, Height);
            _container.PositionAnnotation = __na883b9eff0a690fd6422a984();
            // The container's own outline and knobs are transparent, so only the picture shows.
            _container.LineWidth = 0;
            _container.LineKnobBrush = new SolidColorBrush(Colors.Transparent);
            _container.ContainerKnobBrush = new SolidColorBrush(Colors.Transparent);
            _container.ContainerMinimumSize = (AnnotationContainer.ab)__nf452a52f192428ece66dab06();
            _container.ContainerCanSizeChanged = !__nbbb12196c029806a98d33338();


            _container.Canvas.Children.Add(image);
            _container.Container.Tag = this;
            canvas.Children.Add(_container.Container);
            this.__n85f3388168b68b68dccb372b(true);
        }

        /// <summary>
        /// Does nothing until a visible render has created a container.
        /// </summary>
        internal override void __nb31477010b0f53e7214707bb() {
            if (null != _container) {
                _container.SizeImage = new ICSize(Width, Height);
                _container.PositionAnnotation = __na883b9eff0a690fd6422a984();
                _container.ToolTip = ToolTip;
                _container.ResetContainer();
            }
        }

        internal override void __na586bda54b904d60cb025fbf() {
        }

        internal override void __n790aa4d503cc920c6307c03e(Canvas canvas) { }

        void OnContainerSelected(AnnotationContainer sender) {
            // Selected is raised only on the change from unselected to selected.
            if (!IsSelected) {
                en(true);

                if (null != Selected)
                    Selected(this);
            }
        }

        void OnContainerMoved(AnnotationContainer sender) {
            if (null != Moved)
                Moved(this);
        }

        void OnContainerSizeChanged(AnnotationContainer sender, ICSize size, Point point) {
            // The point and size are handed back to this annotation before SizeChanged is raised,
            // so handlers run after that update.
            this.__nd14694db06c872a4ee2b277e(point);
            this.__n790aa4d503cc920c6307c03e(size);
            if (null != SizeChanged)
                SizeChanged(this, point, size);
        }

        void OnContainerDeleted(AnnotationContainer sender) {
            if (null != Deleted)
                Deleted(this);
        }
         
    }

}
