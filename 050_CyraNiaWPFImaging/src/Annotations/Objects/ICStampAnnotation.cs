/*
 * Shows a text stamp annotation: a rotated, styled TextBlock inside an AnnotationContainer placed
 * on a Canvas. The constructor takes defaults from a core stamp object, and DrawObject rebuilds
 * the container each time it is called. DrawObject measures the text at base font size, sizes the
 * object to the rotated bounds, and then scales the font by the zoom factor. Container mouse
 * callbacks are turned into this object's annotation events. The text, angle and color live in
 * VariantStorage with the same changed-state rules as the other annotations, while the font is
 * kept in a separate ICFont field.
 */
using System;
using System.ComponentModel;
using System.Linq;
using CyraNia.Imaging.Annotations;
using CyraNia.Shared;


using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using CyraNia.WPF.AppResources;

namespace CyraNia.WPF.Imaging.Annotations.Objects
{
    public partial class ICStampAnnotation : ICAnnotationObject
    {
        #region Constructor

        public ICStampAnnotation()
        {
            // The core object supplies the default property values, and its TextFont is copied
            // into the separate _Font field below.
            CyraNia.Imaging.Annotations.Objects.ICStampAnnotation coreObject = new CyraNia.Imaging.Annotations.Objects.ICStampAnnotation();
            base.ConfigureProperties(coreObject); 
            // Flow direction also feeds GetTextSize, so right-to-left cultures are measured in
            // that direction. _TextBlock already exists here because field initializers run before
            // the constructor body.
            if (System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.IsRightToLeft == true)
                _TextBlock.FlowDirection = FlowDirection.RightToLeft;

            _Font = new ICFont();
            _Font.CopyFrom(coreObject.TextFont);
            base.ConfigureAnnotationType(global::CyraNia.WPF.Imaging.Annotations.AnnotationType.StampAnnotation);
        }
        #endregion

        #region Events

        internal override event AnnotationMouseDownEventHandler AnnotationMouseDown;

        internal override event AnnotationMouseUpEventHandler AnnotationMouseUp;

        internal override event MouseMoveToBoundsEventHandler MouseMoveToBounds;

        internal override event AnnotationMouseLeaveEventHandler AnnotationMouseLeave;

        #endregion

        #region Declarations 

        private AnnotationContainer _AnnObj;
        private TextBlock _TextBlock = new System.Windows.Controls.TextBlock();
        private Grid _Grid = new Grid();

        private ICFont _Font;
        /// <summary>
        /// One-shot flag. While true, the next DrawObject moves the location from the stored center
        /// point to the top-left of the new bounds and then clears it.
        /// </summary>
        private bool _UpdateTextLocation;

        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the annotation text font.
        /// </summary>
        /// <remarks></remarks>
        [Description("Get or sets the annotation text font.")]
        [Category("ICStampAnnotation")]        
        public ICFont TextFont
        {
            get
            {
                return _Font;
            }
            set
            {
                _Font = value;
            }
        }

        [Description("Get or sets the annotation text.")]
        [Category("ICStampAnnotation")]     
        public string Text
        {
            get
            {
                return VariantStorage[Constants.Text] as string;
            }
            set
            {
                if (_InitComplete == true)
                    if (!VariantStorage[Constants.Text].Equals(value))
                        SetChangedState(true);
                VariantStorage[Constants.Text] = value;
            }
        }

        [Description("Get or sets the annotation text angle.")]
        [Category("ICStampAnnotation")]       
        public double TextAngle
        {
            get
            {                
                return (double)VariantStorage[Constants.TextAngle];
            }
            set
            {
                if (_InitComplete)
                    if (!VariantStorage[Constants.TextAngle].Equals(value))
                        SetChangedState(true);
                // Accepts 0 through 360 inclusive; for example 360 is stored, while -1 or 361
                // throws.
                if (value >= 0 && value <= 360)
                {
                    VariantStorage[Constants.TextAngle] = value;
                }
                else
                {
                    throw new ArgumentOutOfRangeException(Constants.TextAngle, global::AppResourceLibrary.GetRes(AppResourceLibrary.IDC_MSG_L_AC_VALUE_EQ_BETWEEN_0_AND_360));
                }
            }
        }

        [Description("Get or sets the annotation text color.")]
        [Category("ICStampAnnotation")]        
        public Color TextColor
        {
            get
            {
                return (Color)VariantStorage[Constants.TextColor];
            }
            set
            {
                if (_InitComplete == true)
                    if  (!(((Color)VariantStorage[Constants.TextColor]).Equals((System.Windows.Media.Color)value) == true))
                        SetChangedState(true);
                VariantStorage[Constants.TextColor] = value;
            }
        }

        #endregion

        #region Methods
        #region Public
        #endregion
        #region Internal

        /// <summary>
        /// Getter half of the flag pair; the overload taking a bool sets it.
        /// </summary>
        internal bool UpdateTextLocation()
        {
            return _UpdateTextLocation;
        }
        
        internal void UpdateTextLocation(bool value)
        {
            _UpdateTextLocation = value;
        }
        
        
        /// <summary>
        /// Rebuilds the visual from scratch on each call. An invisible annotation returns before
        /// the old container is touched.
        /// </summary>
        internal override void DrawObject(System.Windows.Controls.Canvas container, double zoomFactor)
        {
                if (this.IsVisible == false)
                    return;

                // The old container's handlers are detached so it stops raising events for this
                // object. Its canvas is cleared because _Grid is reused, and a WPF element cannot
                // be added to a second parent while it still has one.
                if (_AnnObj != null)
                {
                    _AnnObj.Remove_OnMMouseDown(new AnnotationContainer.AnnotationContainerMouseDownEventHandler(container_MouseDown));
                    _AnnObj.Remove_OnMouseMove(new AnnotationContainer.MouseMoveEventHandler(container_MouseMove));
                    _AnnObj.Remove_OnMMouseUp(new AnnotationContainer.AnnotationContainerMouseUpEventHandler(container_MouseUp));
                    _AnnObj.Remove_OnMouseLeave(new AnnotationContainer.AnnotationContainerMouseLeaveEventHandler(container_MouseLeave));
                    _AnnObj.GetCanvas().Children.Clear();
                    _AnnObj = null;
                }

                _AnnObj = new AnnotationContainer();
                // A null font is replaced by a default ICFont so the font reads below cannot
                // dereference null.
                if (this.TextFont == null)
                {
                    this.TextFont = new ICFont();
                }
                _AnnObj.Add_OnMMouseDown(new AnnotationContainer.AnnotationContainerMouseDownEventHandler(container_MouseDown));
                _AnnObj.Add_OnMouseMove(new AnnotationContainer.MouseMoveEventHandler(container_MouseMove));
                _AnnObj.Add_OnMMouseUp(new AnnotationContainer.AnnotationContainerMouseUpEventHandler(container_MouseUp));
                _AnnObj.Add_OnMouseLeave(new AnnotationContainer.AnnotationContainerMouseLeaveEventHandler(container_MouseLeave));

                base.DrawObject(_AnnObj);


                //Set and add Annotation properties
                _AnnObj.IsIsolated = IsProtected;
                _AnnObj.Add_ToolTip(ToolTip);
                if (_Grid != null)
                    _Grid.Children.Clear();
                _Grid.VerticalAlignment = VerticalAlignment.Center;
                _Grid.HorizontalAlignment = HorizontalAlignment.Center;
                // A zero-size centered grid plus the negative margins set later let the text
                // spread equally around the grid's point.
                _Grid.Width = 0;
                _Grid.Height = 0;
                                
                _TextBlock.Text = Text;
                _TextBlock.FontFamily = new System.Windows.Media.FontFamily(_Font.FontFamily);
                _TextBlock.FontWeight = (_Font.IsBold == true) ? System.Windows.FontWeights.Bold : System.Windows.FontWeights.Normal;
                _TextBlock.FontStyle = (_Font.IsItalic == true) ? System.Windows.FontStyles.Italic : System.Windows.FontStyles.Normal;
                _TextBlock.TextDecorations = (_Font.IsUnderline == true) ? System.Windows.TextDecorations.Underline : null;
                _TextBlock.Foreground = new System.Windows.Media.SolidColorBrush((Color)TextColor);

                //To normalize text angle
                _TextBlock.RenderTransformOrigin = new Point(0.5, 0.5);
                System.Windows.Media.RotateTransform rt = new System.Windows.Media.RotateTransform();
                rt.Angle = TextAngle;
                _TextBlock.RenderTransform = rt;

                _TextBlock.TextWrapping = TextWrapping.NoWrap;
                _TextBlock.VerticalAlignment = VerticalAlignment.Center;
                _TextBlock.HorizontalAlignment = HorizontalAlignment.Center;

                _Grid.Children.Add(_TextBlock);
                        
                //SetGeometry
                _AnnObj.SetResizable(false);
                _AnnObj.SetZoomFactor(zoomFactor);
                SetDrawingState(true);
                _AnnObj.SetMovable(true);
                _AnnObj.IsContainerEnabled = IsSelected;
                _AnnObj.SetVisibility((global::CyraNia.WPF.Imaging.Annotations.AnnotationContainer.Visibility)VisibilityState);

                // The base font size is set before measuring, so textSize and the stored object
                // size are in unzoomed units. Only afterwards is the displayed font scaled by
                // zoomFactor.
                _TextBlock.FontSize = _Font.FontSize;
                ICSize textSize = GetTextSize(_TextBlock);
                // This is half the padded size, scaled by zoomFactor, on every side. For example, a
                // 110 by 30 measurement at zoom 1 gives margins of -55, -15, -55, -15.
                _TextBlock.Margin = new Thickness((textSize.Width * zoomFactor / 2) * -1, (textSize.Height * zoomFactor / 2) * -1, (textSize.Width * zoomFactor / 2) * -1, (textSize.Height * zoomFactor / 2) * -1);
                // Sets the unzoomed object size and the zoomed container size. Width and Height
                // therefore hold the rotated bounds before the location step below reads them.
                GetProperObjectSize(textSize.Width, textSize.Height, zoomFactor);
                
                _TextBlock.FontSize = _Font.FontSize * zoomFactor;
                if (UpdateTextLocation() == true)
                {
                    // Shifts the center to a top-left corner: a stamp at (200, 100) with 97 by 68
                    // bounds moves to (151.5, 66).
                    var newLoc = default(Point);
                    newLoc.X = this.X - (this.Width / 2);
                    newLoc.Y = this.Y - (this.Height / 2);
                    this.SetLocation(newLoc);
                    UpdateTextLocation(false);
                }
                _AnnObj.ChangeCursor(AnnotationCursor);
                _AnnObj.SetBorderWidth(0);
                //'Transparency of annotation object
                _AnnObj.SetBorderColor(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Transparent));
                _AnnObj.SetBackgroundColor(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Transparent));
                _AnnObj.GetCanvas().Children.Add(_Grid);
                // The Tag lets code that holds only the WPF element get back to this annotation.
                _AnnObj.GetContainer().Tag = this; //''for holding main object. it will need to cast from user defined control
                container.Children.Add(_AnnObj.GetContainer());

                Refresh(true);
            }

        internal override void Refresh()
        {
            if (_AnnObj != null)
            {
                // Uses the stored Width and Height as given, without a zoom factor.
                _AnnObj.SetContainerSize(new ICSize(this.Width, Height));
                _AnnObj.ChangeCursor(AnnotationCursor);
                _AnnObj.Add_ToolTip(ToolTip);
                // Resize handles are hidden to match SetResizable(false) in DrawObject.
                _AnnObj.HideResizeHandlers();    
            }
        }

        internal override void DrawObject(System.Windows.Controls.Canvas location)
        {
        }

        /// <summary>
        /// Compares the current font with the core object's font and marks a change if they differ.
        /// It then copies the core font into TextFont, so the core object is the source here.
        /// </summary>
        internal override void UpdateFont()
        {
            if (TextFont != null)
            {
                if (_InitComplete == true)
                    if (!TextFont.Equals((QueryCoreAnnotationObject() as CyraNia.Imaging.Annotations.Objects.ICStampAnnotation).TextFont))
                        SetChangedState(true);
                TextFont.CopyFrom((QueryCoreAnnotationObject() as CyraNia.Imaging.Annotations.Objects.ICStampAnnotation).TextFont);
            }
        }
        #endregion
        #region Private

        /// <summary>
        /// Computes the axis-aligned box around the text rotated by TextAngle. Both branches come
        /// to width·|cos|+height·|sin| by height·|cos|+width·|sin|. At 30° with 100 by 20 that
        /// gives 96.6 by 67.3, rounded up to 97 by 68. At 90° it gives 20 by 100.
        /// </summary>
        private void GetProperObjectSize(double width, double height, double zoomFactor)
        {
            double angle = TextAngle * Math.PI / 180;
            // Negative angles are brought into [0, 2π) so the quadrant test below sees them.
            while (angle < 0)
                angle += 2 * Math.PI;

            double widthPartX, widthPartY, heightPartY, heightPartX;
            if ((angle >= 0 && angle < Math.PI / 2) || (angle >= Math.PI && angle < 3 * Math.PI / 2))
            {
                widthPartX = Math.Abs(Math.Cos(angle)) * width;
                widthPartY = Math.Abs(Math.Sin(angle)) * width;
                heightPartY = Math.Abs(Math.Cos(angle)) * height;
                heightPartX = Math.Abs(Math.Sin(angle)) * height;
            }
            else
            {
                widthPartX = Math.Abs(Math.Sin(angle)) * height;
                widthPartY = Math.Abs(Math.Cos(angle)) * height;
                heightPartY = Math.Abs(Math.Sin(angle)) * width;
                heightPartX = Math.Abs(Math.Cos(angle)) * width;
            }

            double boundWidth = widthPartX + heightPartX;
            double boundHeight = heightPartY + widthPartY;
            // Rounding up ensures the whole rotated text fits inside whole-unit bounds.
            int objectWidth = (int)Math.Ceiling(boundWidth);
            int objectHeight = (int)Math.Ceiling(boundHeight);

            SetSize(new ICSize(objectWidth, objectHeight));
            _AnnObj.SetContainerSize(new ICSize(objectWidth * zoomFactor, objectHeight * zoomFactor));
        }

        private ICSize GetTextSize(System.Windows.Controls.TextBlock textBlock)
        {
            // Measures with the TextBlock's own family, style, weight, stretch, size and flow
            // direction. The brush only satisfies the FormattedText constructor and does not
            // change the size.
            System.Windows.Media.Typeface typeface = new System.Windows.Media.Typeface(textBlock.FontFamily, textBlock.FontStyle, textBlock.FontWeight, textBlock.FontStretch);
            System.Windows.Media.FormattedText formattedText = new System.Windows.Media.FormattedText(textBlock.Text, System.Globalization.CultureInfo.CurrentCulture, textBlock.FlowDirection, typeface, textBlock.FontSize, System.Windows.Media.Brushes.Red);
            // Adds 10 to each dimension as padding, so a 100 by 20 measurement becomes 110 by 30.
            return new ICSize(formattedText.Width + 10, formattedText.Height + 10);
        }

        private void container_MouseDown(global::CyraNia.WPF.Imaging.Annotations.AnnotationContainer sender)
        {
            // Clicking an already selected stamp raises nothing; only the first click selects it
            // and raises AnnotationMouseDown.
            if (IsSelected == false)
            {
                CallAnnotationSelected(true);

                if (AnnotationMouseDown != null)
                    AnnotationMouseDown(this);
            }
        }

        private void container_MouseMove(global::CyraNia.WPF.Imaging.Annotations.AnnotationContainer sender)
        {
            if (MouseMoveToBounds != null)
            {
                MouseMoveToBounds(this);
            }
        }

        private void container_MouseUp(global::CyraNia.WPF.Imaging.Annotations.AnnotationContainer sender, ICSize size, Point location)
        {
            // The location reported by the container is stored before listeners run, so
            // AnnotationMouseUp handlers see the moved position.
            this.SetLocation(location);
            
            if (AnnotationMouseUp != null)
                AnnotationMouseUp(this, location, size);
        }

        private void container_MouseLeave(global::CyraNia.WPF.Imaging.Annotations.AnnotationContainer sender)
        {
            if (AnnotationMouseLeave != null)
                AnnotationMouseLeave(this);
        }

        #endregion
        #endregion
    }
}
