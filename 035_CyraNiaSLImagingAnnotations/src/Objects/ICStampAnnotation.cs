/*
 * Wraps a stamp annotation data item as a drawable Silverlight object. The property setters read
 * and write that base item, and once the settings-initialized flag is set they mark the object
 * invalid when a value actually changes. Render rebuilds an AnnotationContainer on each call,
 * fills a shared TextBlock with the stored text, font, colour and angle, sizes the container as a
 * square from the measured text, and adds it to the given canvas. Container events are forwarded,
 * with this object as sender, to delegates registered through the AddHandler overloads. Render
 * sets the settings-initialized flag only at its end.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using CyraNia.Imaging.Annotations.Objects;

using ICAnnotation = CyraNia.Imaging.Annotations.Objects.ICStampAnnotation;

namespace CyraNia.SL.Imaging.Annotations.Objects
{
    public class ICStampAnnotation : ICAnnotationObject
    {
        /// <summary>
        /// One TextBlock is reused by every render. Render clears the old container's grid before
        /// adding the block to the new grid, which detaches it from its previous parent.
        /// </summary>
        TextBlock _textBlock = new TextBlock();

        /// <summary>
        /// Holds the container from the latest visible Render; it stays null until then, which
        /// UpdateObjectPictureForReload checks.
        /// </summary>
        private AnnotationContainer container;

        /// <summary>
        /// Each delegate is raised from one container handler: SelectionChanged on the first
        /// button-down, LocationChanged on drag delta, MouseMove on double click, and
        /// MouseLeftButtonUp on drag completed.
        /// </summary>
        private ICAnnotationObject.MouseDownDelegate SelectionChanged;
        private ICAnnotationObject.SizeUpdateReqDelegate LocationChanged;
        private ICAnnotationObject.MouseMoveDelegate MouseMove;
        private ICAnnotationObject.MouseUpDelegate MouseLeftButtonUp;

        // The drawn container's notices: press, move, release, double click.
        internal override void AddHandler(ICAnnotationObject.MouseDownDelegate fn) { SelectionChanged += fn; }
        internal override void RemoveHandler(ICAnnotationObject.MouseDownDelegate fn) { SelectionChanged -= fn; }
        internal override void AddHandler(ICAnnotationObject.SizeUpdateReqDelegate fn) { LocationChanged += fn; }
        internal override void RemoveHandler(ICAnnotationObject.SizeUpdateReqDelegate fn) { LocationChanged -= fn; }
        internal override void AddHandler(ICAnnotationObject.MouseUpDelegate fn) { MouseLeftButtonUp += fn; }
        internal override void RemoveHandler(ICAnnotationObject.MouseUpDelegate fn) { MouseLeftButtonUp -= fn; }
        internal override void AddHandler(ICAnnotationObject.MouseMoveDelegate fn) { MouseMove += fn; }
        internal override void RemoveHandler(ICAnnotationObject.MouseMoveDelegate fn) { MouseMove -= fn; }

        /// <summary>
        /// These base-class hooks forward to Render, UpdateObjectPictureForReload and
        /// RedefineAnnotationObject.
        /// </summary>
        internal override void Draw(System.Windows.Controls.Canvas panel, double zoomValue, bool zoomBitmap) { Render(panel, zoomValue, zoomBitmap); }
        internal override void UpdateCollectionStrings() { UpdateObjectPictureForReload(); }
        internal override void OnBaseItemChanged() { RedefineAnnotationObject(); }

        public ICStampAnnotation()
        {
            // BaseItem must be assigned before anything else, because every property getter casts
            // it to the stamp item type.
            ICAnnotation base_ICStampAnnotation = new ICAnnotation();
            BaseItem = base_ICStampAnnotation;

            if (Utilities.Helper.IsCultureRightToLeft(Thread.CurrentThread.CurrentCulture))
            {
                _textBlock.FlowDirection = System.Windows.FlowDirection.RightToLeft;
            }
            // The wrapper font is bound to the base item's native font, so it starts with that
            // font's values.
            _ICFont = new ICFont();
            _ICFont._SetNative(base_ICStampAnnotation.TextFont);
            SetAnnotationObjectType(AnnotationType.StampAnnotation);
        }

        /// <summary>
        /// The setter neither marks the object invalid nor writes to the base item;
        /// RedefineAnnotationObject copies the base item's font into this wrapper.
        /// </summary>
        ICFont _ICFont;
        /// <summary>
        /// Get or sets the annotation text font.
        /// </summary>
        [Category("ICStampAnnotation"), Description("Get or sets the annotation text font.")]
        public ICFont TextFont
        {
            get { return _ICFont; }
            set { _ICFont = value; }
        }

        /// <summary>
        /// Get or sets the annotation text.
        /// </summary>
        [Category("ICStampAnnotation"), Description("Get or sets the annotation text.")]
        public string Text
        {
            get { return (string)(base.BaseItem as ICAnnotation).Text; }
            set
            {
                // Before the first render the value is stored without comparison. After it, the
                // comparison calls Equals on the stored text, so the stored text must not be null.
                if (base.IsSettingInitialized())
                {
                    if (!(((ICAnnotation)base.BaseItem).Text as string).Equals(value))
                    {
                        base.SetInValidState(true);
                    }
                }
                (base.BaseItem as ICAnnotation).Text = value;
            }
        }

        /// <summary>
        /// Get or sets the annotation text angle.
        /// </summary>
        [Category("ICStampAnnotation"), Description("Get or sets the annotation text angle.")]
        public double TextAngle
        {
            get { return (double)((ICAnnotation)base.BaseItem).TextAngle; }
            set
            {
                if (base.IsSettingInitialized())
                {
                    if (!(((ICAnnotation)base.BaseItem).TextAngle).Equals(value))
                    {
                        base.SetInValidState(true);
                    }
                }
                // The change check runs before the range check, so a value such as 400 marks the
                // object invalid and then throws, leaving the angle unchanged. The bounds 0 and
                // 360 are both accepted.
                if (value >= 0 && value <= 360)
                    (base.BaseItem as ICAnnotation).TextAngle = value;
                else
                    throw new ArgumentOutOfRangeException("value", "Angle must be a positive number between 0 and 360.");
            }
        }

        /// <summary>
        /// Get or sets the annotation text color.
        /// </summary>
        [Category("ICStampAnnotation"), Description("Get or sets the annotation text color.")]
        public Color TextColor
        {
            get { return ToColor(((ICAnnotation)base.BaseItem).TextColor); }
            set
            {
                if (base.IsSettingInitialized())
                {
                    // The comparison is made after converting the stored colour to a Color, and
                    // the new value is converted back with ToICColor.
                    if ((ToColor(((ICAnnotation)base.BaseItem).TextColor)).Equals(value) == false)
                    {
                        base.SetInValidState(true);
                    }
                }
                (base.BaseItem as ICAnnotation).TextColor = ToICColor(value);
            }
        }

        /// <summary>
        /// One-shot flag: the next Render treats X and Y as the centre, converts them to the
        /// top-left corner, and then clears the flag.
        /// </summary>
        private bool _moveSticky = false;

        internal bool MoveSticky
        {
            get { return _moveSticky; }
            set { _moveSticky = value; }
        }


        internal void Render(System.Windows.Controls.Canvas panel, double zoomValue, bool zoomBitmap)
        {
            // When hidden, the method returns without building a new container and leaves any
            // existing one untouched.
            if (IsVisible == false)
                return;

            // Should remove the existing container
            if (container != null)
            {
                // The handlers are detached from the discarded container so it stops raising
                // events on this object. Clearing its grid frees _textBlock to be added to the new
                // one.
                container.MouseLeftButtonDown -= this.container_MouseEnter;
                container.DragDeltaMoveChanged -= this.container_LocationChanged;
                container.DblClicked -= this.container_MouseMove;
                container.DragCompleted -= this.container_MouseLeftButtonUp;

                container.ContentGrid.Children.Clear();
                container = null;
            }
            container = new AnnotationContainer();

            // A default font is used if none is set, since the styling below dereferences
            // TextFont.
            if (TextFont == null)
            {
                TextFont = new ICFont();
            }

            container.MouseLeftButtonDown += this.container_MouseEnter;
            container.DragDeltaMoveChanged += this.container_LocationChanged;
            container.DblClicked += this.container_MouseMove;
            container.DragCompleted += this.container_MouseLeftButtonUp;

            this.SetItemTag(container);
            // A protected annotation gives a locked container.
            container.Locked = this.IsProtected;

            container.ToolTip = this.ToolTip;

            // Set text and style
            _textBlock.Text = this.Text;

            _textBlock.FontFamily = new FontFamily(TextFont.FontFamily);

            if (TextFont.IsBold)
                _textBlock.FontWeight = FontWeights.Bold;
            else
                _textBlock.FontWeight = FontWeights.Normal;

            if (TextFont.IsItalic)
                _textBlock.FontStyle = FontStyles.Italic;
            else
                _textBlock.FontStyle = FontStyles.Normal;

            if (TextFont.IsUnderline)
                _textBlock.TextDecorations = TextDecorations.Underline;
            else
                _textBlock.TextDecorations = null;

            _textBlock.TextWrapping = System.Windows.TextWrapping.Wrap;

            _textBlock.Foreground = new SolidColorBrush(TextColor);
            // The text rotates about its centre by TextAngle degrees.
            _textBlock.RenderTransformOrigin = new Point(0.5, 0.5);

            RotateTransform rTransform = new RotateTransform();
            rTransform.Angle = TextAngle;
            _textBlock.RenderTransform = rTransform;

            _textBlock.TextWrapping = TextWrapping.NoWrap;
            _textBlock.VerticalAlignment = VerticalAlignment.Center;
            _textBlock.HorizontalAlignment = HorizontalAlignment.Center;

            _textBlock.Margin = new Thickness(0);

            // Setting container props
            container.Resizable = false;
            container.ZoomFactor = zoomValue;
            container.IgnoreZoom = true;
            container.BorderWidth = 0;
            container.ShowControlParts = IsSelected;
            // The text is measured at the unzoomed font size, so the stored size is in unzoomed
            // units. For example, with font size 12 and zoom 2, the measurement uses 12 and the
            // display then uses 24.
            _textBlock.FontSize = TextFont.FontSize;

            ICSize textSize = GetTextSize(_textBlock);
            AdjustContainerSize(textSize.Width, textSize.Height, zoomValue);

            // The display font is scaled afterwards to match the zoomed viewable size.
            _textBlock.FontSize = TextFont.FontSize * zoomValue;

            // This runs after AdjustContainerSize, so Width and Height are the new square size.
            // For example, X=100, Y=80 and size 40 give the position (80, 60).
            if (MoveSticky)
            {
                Point location = new Point();
                location.X = this.X - this.Width / 2;
                location.Y = this.Y - this.Height / 2;
                this.SetPosition(location);
                MoveSticky = false;
            }

            container.Position = GetPosition();
            container.OutlineBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Transparent);
            container.FillBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Transparent);

            container.ContentGrid.Children.Add(_textBlock);
            // Tagging the visual with this object lets code holding the element find the
            // annotation.
            container.Container.Tag = this;

            if (!zoomBitmap)
                panel.Children.Add(container.Container);
            else
                panel.Children.Add(container.Container);

            // The container is positioned after it has been added to the panel.
            container.UpdatePosition();
            SetSettingInitialized(true);
        }

        internal void UpdateObjectPictureForReload()
        {
            if (container != null)
            {
                // The container is not rebuilt. Only the viewable size is recomputed from the
                // stored size and the container's existing zoom, and the tooltip and position are
                // refreshed.
                container.ViewableSize = new ICSize(this.Width * container.ZoomFactor, this.Height * container.ZoomFactor);

                container.ToolTip = this.ToolTip;
                container.UpdatePosition();
            }
        }

        internal void RedefineAnnotationObject()
        {
            if (TextFont != null)
            {
                // After the first render, a font that differs from the base item's font marks the
                // object invalid. The wrapper is then resynchronised from the base item either
                // way.
                if (base.IsSettingInitialized() && !TextFont.Equals((this.BaseItem as ICAnnotation).TextFont))
                {
                    base.SetInValidState(true);
                }
                TextFont._SetNative((this.BaseItem as ICAnnotation).TextFont);
            }
        }

        void AdjustContainerSize(double width, double height, double zoom)
        {
            // The container is a square on the longer side. For example, text of 90×30 gives a
            // stored size of 90×90, which at zoom 1.5 becomes a viewable size of 135×135.
            double size = width >= height ? width : height;
            SetSize(new ICSize(size, size));
            container.ViewableSize = new ICSize(size * zoom, size * zoom);
        }

        ICSize GetTextSize(TextBlock textBlock)
        {
            // The measurement uses a separate copy carrying only the text and font properties, so
            // the rotation, alignment and margin of the displayed block do not affect it.
            TextBlock t = new TextBlock();
            t.FontFamily = textBlock.FontFamily;
            t.FontSize = textBlock.FontSize;
            t.FontSource = textBlock.FontSource;
            t.FontStretch = textBlock.FontStretch;
            t.FontStyle = textBlock.FontStyle;
            t.FontWeight = textBlock.FontWeight;
            t.Text = textBlock.Text;

            t.InvalidateMeasure();
            t.UpdateLayout();
            // Ten units of padding are added to each dimension. For example, an actual size of
            // 80×20 gives 90×30.
            return new ICSize(t.ActualWidth + 10, t.ActualHeight + 10);
        }

        void container_MouseEnter(AnnotationContainer container)
        {
            // An already selected annotation ignores further presses, so SelectionChanged is
            // raised only on the press that selects it.
            if (IsSelected)
            { }
            else
            {
                SetIsSelected(true);
                if (SelectionChanged != null)
                {
                    SelectionChanged(this);
                }
            }
        }

        void container_MouseMove(AnnotationContainer container)
        {
            // A double click on the container is reported through MouseMove with this annotation
            // as the argument.
            if (MouseMove != null)
            {
                MouseMove(this);
            }
        }

        void container_LocationChanged(AnnotationContainer container, ICSize newSize, Point newLocation)
        {
            // The position is stored before listeners are notified, so they read the new location.
            this.SetPosition(newLocation);
            if (LocationChanged != null)
            {
                LocationChanged(this, newLocation, newSize);
            }
        }

        void container_MouseLeftButtonUp(AnnotationContainer container)
        {
            // Drag completion is reported only if a handler is registered.
            if (MouseLeftButtonUp != null)
            {
                MouseLeftButtonUp(this);
            }
        }
    }
}
