using CyraNia.SL.Imaging;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Xml.Linq;
using System.Windows.Input;
using System.IO;

using CyraNia.SL.Utilities;

namespace CyraNia.SL.Imaging
{
    /// <summary>
    /// Class for thumbnail
    /// </summary>
    internal sealed class Thumbnail : Control, IDisposable
    {
        #region private Fields

        /// <summary>
        /// The layout grid element
        /// </summary>
        private Grid LayoutGridElement;

        /// <summary>
        /// The border element
        /// </summary>
        private Border _thumbnailBorder;

        /// <summary>
        /// The image element
        /// </summary>
        private Image _thumbnailImage;

        /// <summary>
        /// The caption element
        /// </summary>
        private TextBlock _thumbnailCaption;

        /// <summary>
        /// The focus canvas
        /// </summary>
        private Canvas _canvasFocusBorder;

        /// <summary>
        /// The Bitmap image
        /// </summary>
        private BitmapImage _bitmapImage;

        /// <summary>
        /// The byte array of image
        /// </summary>
        private byte[] _imageByteArray;

        /// <summary>
        /// Boolean value to check if image is selected or not
        /// </summary>
        private bool _isSelectedImage;

        private int _thumbnailIndex = -1;

        private ThumbnailObject _thumbnailProperties;

        private ImgThumbnails _callingControl;

        private string _thumbnailCaptionText = string.Empty;

        private bool _isImageSetCompletly;

        private bool _isFocused;

        #endregion private Fields

        #region Constructor

        /// <summary>
        /// Initializes the <see cref="Thumbnail"/> class.
        /// </summary>
        public Thumbnail()
        {
            LoadTemplateResources();

            Loaded += new RoutedEventHandler(Thumbnail_Loaded);
        }

        #endregion Constructor

        private void LoadTemplateResources()
        {
            // The template dictionary is merged into application resources on every construction,
            // so each new thumbnail adds another entry to MergedDictionaries.
            var resourceDictionary = new Uri("/CyraNia.SL.ImgThumbnails;component/Themes/Controls.xaml", UriKind.Relative);
            var resourceManager = new ResourceDictionary
                                      {
                                          Source = resourceDictionary
                                      };

            Application.Current.Resources.MergedDictionaries.Add(resourceManager);

            //Set the Default Template
            var template =
                (ControlTemplate)(Application.Current.Resources["ThumbnailComponentTemplate"]);
            // Setting Template here means OnApplyTemplate runs before Loaded, so the template
            // parts are resolved by the time Thumbnail_Loaded reads them.
            Template = template;
        }

        #region Control Themes

        /// <summary>
        /// Called when the control is loaded
        /// </summary>
        protected void Thumbnail_Loaded(object sender, RoutedEventArgs e)
        {
            FlowDirection = FlowDirection.LeftToRight;

            if (LayoutGridElement != null)
            {
                // The focus canvas is built at load time because it needs the grid's actual size.
                // It covers the grid minus the caption height, so clicks on the caption do not
                // select the thumbnail.
                _canvasFocusBorder = new Canvas();
                _canvasFocusBorder.Background =
                    Helper.GetSolidColorFromHex(ColorHelper.GetHexCodeFromColorEnum(ColorsList.White));
                _canvasFocusBorder.Width = LayoutGridElement.ActualWidth;
                // If the caption Height was never set, it is NaN and the canvas height becomes NaN
                // as well.
                _canvasFocusBorder.Height = LayoutGridElement.ActualHeight - _thumbnailCaption.Height;
                _canvasFocusBorder.VerticalAlignment = VerticalAlignment.Top;
                _canvasFocusBorder.Cursor = Cursors.Hand;
                // The tag holds the index as it was at load time; a later change to ThumbnailIndex
                // does not update it.
                _canvasFocusBorder.Tag = _thumbnailIndex;

                // The double-click helper, the left-button handler and the press helper all listen
                // on the same canvas, so one click can reach all three.
                _helperDoubleClick = new DoubleClickHelper(_canvasFocusBorder);
                _helperDoubleClick.DoubleClicked +=
                    _helperDoubleClick_DoubleClicked;

                _canvasFocusBorder.MouseLeftButtonDown +=
                    ThumbnailSelection_MouseLeftButtonDown;

                _helperPressedElement = new PressedElementHelper(_canvasFocusBorder);
                _helperPressedElement.ElementPressed +=
                    new PressedElementHelper.ElementPressedEventHandler(_helperPressedElement_ElementPressed);

                // The canvas is added last, so it sits above the template children and receives
                // their mouse input.
                LayoutGridElement.Children.Add(_canvasFocusBorder);
            }

            if (_thumbnailBorder != null)
            {
                _thumbnailBorder.Background = _borderNotSelectedBackground;
                _thumbnailBorder.BorderBrush = _borderNotSelectedBorderBrush;
            }

            if (_thumbnailCaption != null)
            {
                _thumbnailCaption.Foreground = CaptionTextBrushProperty;
            }

            if (_thumbnailCaption != null)
            {
                _thumbnailCaption.Text = ThumbnailCaptionText;
            }

            // This applies the border that matches a selection state set before the control
            // loaded.
            FocusThumbnail();
        }

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call
        /// <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. In simplest terms, this means the method
        /// is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Every template part is required. A missing part throws here, before Loaded can use
            // it.
            LayoutGridElement = GetTemplateChild("LayoutGrid") as Grid;
            if (LayoutGridElement == null)
                throw new Exception("Part 'CustomeThumbNail' missing from Template");

            _thumbnailBorder = GetTemplateChild("_thumbBorder") as Border;
            if (_thumbnailBorder == null)
                throw new Exception("Part '_thumbBorder' missing from Template");

            _thumbnailImage = GetTemplateChild("_thumbImage") as Image;
            if (_thumbnailImage == null)
                throw new Exception("Part '_thumbImage' missing from Template");

            _thumbnailCaption = GetTemplateChild("_thumbCaption") as TextBlock;
            if (_thumbnailCaption == null)
                throw new Exception("Part '_thumbCaption' missing from Template");
        }

        #endregion Control Themes

        #region Events

        internal delegate void ThumbnailDoubleClickDow(object sender);

        internal delegate void ThumbnailMouseDow(object sender);

        internal delegate void ThumbnailMoveLeftMouseButtonUp(object sender);

        internal delegate void ThumbnailMoveLeftMouseButtonDown(object sender);

        internal delegate void ThumbnailLeftMouseButtonDown(object sender);

        /// <summary>
        /// Occurs when the thumbnail is selected.
        /// </summary>
        internal event ThumbnailLeftMouseButtonDown ThumbnailLeftMouseDown;

        /// <summary>
        /// Occurs when the selected thumbnail is clicked again.
        /// </summary>
        internal event ThumbnailMoveLeftMouseButtonDown ThumbnailDrag;

        internal event ThumbnailDoubleClickDow ThumbnailDoubleClick;

        internal event ThumbnailMouseDow ThumbnailMouseDown;

        internal event ThumbnailMoveLeftMouseButtonUp ThumbnailDrop;

        #endregion Events

        #region ThumbnailSelectedions
        /// <summary>
        /// A click on the canvas toggles the selection. The first click selects and raises
        /// ThumbnailLeftMouseDown; a click on an already selected thumbnail clears it and raises
        /// ThumbnailDrag.
        /// </summary>
        void ThumbnailSelection_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // ThumbnailMouseDown is raised for every left-button press, before the selection
            // changes.
            if (ThumbnailMouseDown != null)
            {
                ThumbnailMouseDown(this);
            }

            // This needs ThumbnailOwner to have been called; with no parent control the comparison
            // throws.
            if (_callingControl.SelectedThumbnail != _thumbnailIndex)
            {
                // When this thumbnail is not the parent's current selection, the press helper is
                // told to skip this mouse-down, so the first click does not also count as a press.
                _helperPressedElement.ByPassMouseDownEvent = true;
            }

            if (!_isSelectedImage)
            {
                ThumbnailIsSelected = true;
                if (ThumbnailLeftMouseDown != null)
                {
                    ThumbnailLeftMouseDown(this);
                }
            }
            else
            {
                ThumbnailIsSelected = false;
                if (ThumbnailDrag != null)
                {
                    ThumbnailDrag(this);
                }
            }
        }

        private void _helperDoubleClick_DoubleClicked(FrameworkElement element)
        {
            if (ThumbnailDoubleClick != null)
            {
                ThumbnailDoubleClick(this);
            }
        }

        private void _helperPressedElement_ElementPressed(FrameworkElement element)
        {
            if (ThumbnailDrop != null)
            {
                ThumbnailDrop(this);
            }
        }

        /// <summary>
        /// The border reflects only the selection state; keyboard-style focus is shown separately
        /// through the canvas background in ThumbnailIsHighlighted.
        /// </summary>
        private void FocusThumbnail()
        {
            if (_thumbnailBorder == null)
                return;

            if (ThumbnailIsSelected)
            {
                _thumbnailBorder.BorderThickness = _borderFocusedBorderThickness;
                _thumbnailBorder.BorderBrush = _borderFocusedBorderBrush;
            }
            else
            {
                // An unselected thumbnail always gets a 1-pixel border, whatever
                // FocusedBorderThickness is.
                _thumbnailBorder.BorderThickness = new Thickness(1.0);
                _thumbnailBorder.BorderBrush = _borderNotSelectedBorderBrush;
            }
        }

        private void SetThumbnailCaption()
        {
            if (_thumbnailCaption == null)
                return;

            _thumbnailCaption.Text = _thumbnailCaptionText;
        }

        internal ImgThumbnails Parent
        {
            get { return _callingControl; }
        }

        internal void ThumbnailOwner(ImgThumbnails parent)
        {
            _callingControl = parent;
        }

        #endregion ThumbnailSelectedions

        #region Properties

        /// <summary>
        /// The bytes are kept so they can be read back through ImageByteArray. The bitmap is
        /// decoded once from a stream that is disposed right after SetSource.
        /// </summary>
        internal void UpdateImageURL(byte[] imgData)
        {
            _imageByteArray = imgData;

            // The template must already be applied, otherwise _thumbnailImage is null. Null data
            // throws in the MemoryStream constructor.
            using (MemoryStream ms = new MemoryStream(imgData))
            {
                _bitmapImage = new BitmapImage();
                _bitmapImage.SetSource(ms);

                _thumbnailImage.Source = _bitmapImage;
                _thumbnailImage.Stretch = Stretch.Uniform;

                // After this line only the Image element holds the bitmap, so Dispose has nothing
                // left in this field.
                _bitmapImage = null;
            }

            // This flag is set only when decoding succeeds; if SetSource throws, it keeps its
            // earlier value.
            _isImageSetCompletly = true;
        }

        internal void RemoveEvents()
        {
            if (_helperPressedElement != null)
            {
                _helperPressedElement.ClearEvent();
            }
        }

        /// <summary>
        /// Margin.Left and Margin.Top serve as the thumbnail's position, as
        /// ThumbnailObject.UpdateThumbnailPosition sets them. Edges are excluded: with margin
        /// (10,20) and size 100x80, the point (10,50) misses and (11,50) hits.
        /// </summary>
        internal bool ThumbnailContains(Point point)
        {
            if (point.X > Margin.Left
                && point.X < Margin.Left + ActualWidth
                && point.Y > Margin.Top
                && point.Y < Margin.Top + ActualHeight)
            {
                return true;
            }

            return false;
        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);

        }

        /// <summary>
        /// All cleanup happens only when disposing is true. _thumbnailImage must already be
        /// resolved from the template, otherwise this throws.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (disposing == true)
            {
                if (_bitmapImage != null)
                {
                    _bitmapImage = null;
                }

                if (_thumbnailImage.Source != null)
                {
                    _thumbnailImage.Source = null;
                }

                if (_canvasFocusBorder != null)
                {
                    _canvasFocusBorder.MouseLeftButtonDown -=
                        ThumbnailSelection_MouseLeftButtonDown;
                }

                if (_helperPressedElement != null)
                {
                    // The helper is disposed before its handler is removed, so nothing is raised
                    // through it during teardown.
                    _helperPressedElement.Dispose();
                    _helperPressedElement.ElementPressed -=
                        new PressedElementHelper.ElementPressedEventHandler(_helperPressedElement_ElementPressed);
                }

                if (_helperDoubleClick != null)
                {
                    _helperDoubleClick.Dispose();
                    _helperDoubleClick.DoubleClicked -=
                        _helperDoubleClick_DoubleClicked;
                }
            }
        }

        #endregion

        #region Thickness
        /// <summary>
        /// Gets or sets the index of the thumbnail.
        /// </summary>
        /// <value>The thumbnail index.</value>
        internal int ThumbnailIndex
        {
            get
            {
                return _thumbnailIndex;
            }
            set
            {
                _thumbnailIndex = value;
            }
        }
        #endregion Thickness

        #region Brushes
        /// <summary>
        /// Gets or sets a value indicating whether the image is selected.
        /// </summary>
        /// <value><c>true</c> if the image is selected; otherwise, <c>false</c>.</value>
        internal bool ThumbnailIsSelected
        {
            get
            {
                return _isSelectedImage;
            }
            set
            {
                _isSelectedImage = value;
                // A thumbnail shown as loading is shown whole again once it is selected.
                Opacity = 1;
                FocusThumbnail();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the thumbnail has the focus.
        /// </summary>
        /// <value><c>true</c> if focused; otherwise, <c>false</c>.</value>
        internal bool ThumbnailIsHighlighted
        {
            get
            {
                return _isFocused;
            }
            set
            {
                // Focus changes only the canvas background. Before Loaded there is no canvas, and
                // the value only takes effect the next time this setter runs.
                _isFocused = value;

                if (_isFocused)
                {
                    if (_canvasFocusBorder != null)
                        _canvasFocusBorder.Background = _focusedBorderBackground;
                }
                else
                {
                    if (_canvasFocusBorder != null)
                        _canvasFocusBorder.Background =
                            Helper.GetSolidColorFromHex(ColorHelper.GetHexCodeFromColorEnum(ColorsList.White));
                }
            }
        }
        #endregion Brushes

        #region internal Properties

        /// <summary> 
        /// Gets the byte array of current image.
        /// </summary> 
        /// <value>The image byte array.</value>
        internal byte[] ImageByteArray
        {
            get
            {
                return _imageByteArray;
            }
        }

        internal Point HitPosition
        {
            get
            {
                return _hitPosition;
            }
            set
            {
                _hitPosition = value;
            }
        }

        /// <summary>
        /// Setting this only stores the text. The caption on screen is updated at load time, and
        /// SetThumbnailCaption is what applies later changes.
        /// </summary>
        internal string ThumbnailCaptionText
        {
            get
            {
                return _thumbnailCaptionText;
            }
            set
            {
                _thumbnailCaptionText = value;
            }
        }

        internal string ThumbnailFileName
        {
            get
            {
                return _fileName;
            }
            set
            {
                _fileName = value;
            }
        }

        internal ThumbnailObject ThumbnailObject
        {
            get
            {
                return _thumbnailProperties;
            }
            set
            {
                _thumbnailProperties = value;
            }
        }

        /// <summary>
        /// Exposes whether an image has been set. It is true after UpdateImageURL finishes, and
        /// callers may also reset it.
        /// </summary>
        internal bool bolCopyImageMovementHere
        {
            get
            {
                return _isImageSetCompletly;
            }
            set
            {
                _isImageSetCompletly = value;
            }
        }

        /// <summary>
        /// These brush setters only store values; they must be set before Loaded, or before the
        /// next selection or focus change, to show up.
        /// </summary>
        internal SolidColorBrush FocusedBackgroundBrush
        {
            get
            {
                return _focusedBorderBackground;
            }
            set
            {
                _focusedBorderBackground = value;
            }
        }

        internal SolidColorBrush NotSelectionBackgroundBrush
        {
            get
            {
                return _borderNotSelectedBackground;
            }
            set
            {
                _borderNotSelectedBackground = value;
            }
        }
        public Thickness FocusedBorderThickness
        {
            get
            {
                return _borderFocusedBorderThickness;
            }
            set
            {
                _borderFocusedBorderThickness = value;
            }
        }

        public SolidColorBrush FocusedBorderBrushProperty
        {
            get { return _borderFocusedBorderBrush; }
            set { _borderFocusedBorderBrush = value; }
        }

        public SolidColorBrush NotSelectedBorderBrushProperty
        {
            get { return _borderNotSelectedBorderBrush; }
            set { _borderNotSelectedBorderBrush = value; }
        }

        public SolidColorBrush CaptionTextBrushProperty
        {
            get { return _captionTextBrush; }
            set { _captionTextBrush = value; }
        }

        #region Private fields
        /// <summary>
        /// The focused border thickness
        /// </summary>
        private Thickness _borderFocusedBorderThickness = new Thickness(2, 2, 2, 2);

        /// <summary>
        /// The focused border brush
        /// </summary>
        private SolidColorBrush _borderFocusedBorderBrush = new SolidColorBrush(Colors.Black);

        /// <summary>
        /// The not selected border brush
        /// </summary>
        private SolidColorBrush _borderNotSelectedBorderBrush = new SolidColorBrush(Colors.Black);

        /// <summary>
        /// The not selected border background
        /// </summary>
        private SolidColorBrush _borderNotSelectedBackground = new SolidColorBrush(Colors.LightGray);

        /// <summary>
        /// The focused border background
        /// </summary>
        private SolidColorBrush _focusedBorderBackground = new SolidColorBrush(Colors.Transparent);

        /// <summary>
        /// Applied to the caption once, when the control loads.
        /// </summary>
        private SolidColorBrush _captionTextBrush = new SolidColorBrush(Colors.Black);
        #endregion Private fields

        /// <summary>
        /// The picture of the thumbnail: the bytes it was last given.
        /// </summary>
        internal byte[] ThumbnailImage
        {
            get { return ImageByteArray; }
            set { UpdateImageURL(value); }
        }

        /// <summary>
        /// Set once the thumbnail has come into view (and its picture been asked for).
        /// </summary>
        internal bool ThumbnailIsVisible
        {
            get { return _isVisible; }
            set { _isVisible = value; }
        }

        /// <summary>
        /// Shows the thumbnail dimmed while the editor loads its page.
        /// </summary>
        internal void ThumbnailLoading()
        {
            Opacity = 0.5;
        }

        // The colours ImgThumbnails gives each thumbnail: the highlight, the background, the
        // selection thickness, the plain and the selected border, and the caption.
        internal void ThumbnailBorderBrush(SolidColorBrush value) { FocusedBackgroundBrush = value; }
        internal void ThumbnailBackground(SolidColorBrush value) { NotSelectionBackgroundBrush = value; }
        internal void ThumbnailBorderThickness(Thickness value) { FocusedBorderThickness = value; }
        internal void ThumbnailBorderSelectedBrush(SolidColorBrush value) { NotSelectedBorderBrushProperty = value; }
        internal void ThumbnailSelectedBrush(SolidColorBrush value) { FocusedBorderBrushProperty = value; }
        internal void ThumbnailCaptionForeground(SolidColorBrush value) { CaptionTextBrushProperty = value; }

        private bool _isVisible;

        private Point _hitPosition;

        private PressedElementHelper _helperPressedElement;

        private DoubleClickHelper _helperDoubleClick;

        private string _fileName;

        #endregion Properties
    }
}
