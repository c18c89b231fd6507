/*
 * Wraps a stored text annotation: a bordered, optionally filled box whose text can be edited in
 * place. Border, background, text and color values live on the wrapped object under string keys
 * shared with the shape and stamp annotations, while the font is an ICFont field reloaded in
 * OnWrappedChanged. Render draws the fill and border, then either paints the text directly,
 * rotated for the page rotation, or, once EnableTextEdit has set the edit flag, lays a
 * BlinkingTextBox child control over the box. DisableTextEdit copies the editor's text back into
 * Text and removes the control. Render calls it on every pass while the annotation is unselected,
 * so deselecting ends editing.
 */
using CyraNia.Win32.Imaging.Annotations.Objects;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CyraNia.Win32.Imaging.Annotations.Objects
{
    public class ICTextAnnotation : ICAnnotationObject
    {
        #region fields
        /// <summary>
        /// Kept as a local wrapper and refilled from the wrapped object's font in the constructor
        /// and in OnWrappedChanged.
        /// </summary>
        private ICFont textFont;
        /// <summary>
        /// One editor control per annotation, created in the constructor and reused. It belongs to
        /// the image view's Controls only between EnableTextEdit and DisableTextEdit.
        /// </summary>
        private BlinkingTextBox textEditor;
        /// <summary>
        /// True from EnableTextEdit until DisableTextEdit. While it is true, Render hands text
        /// display to the editor instead of calling DrawString.
        /// </summary>
        private bool initializeFinish = false;
        #endregion

        #region constructors
        /// <summary>
        /// Create a ICTextAnnotation object and initialize.
        /// </summary>
        public ICTextAnnotation()
        {
            CyraNia.Imaging.Annotations.Objects.ICTextAnnotation temp = new CyraNia.Imaging.Annotations.Objects.ICTextAnnotation();
            SetWrappedObject(temp);
            textFont = new ICFont();
            textFont.InitializeICFont(temp.TextFont);
            SetAnnotationObjectType(AnnotationType.TextAnnotation);
            // Creating the editor here means EnableTextEdit, DisableTextEdit and EditText always
            // have an editor to work on.
            textEditor = new BlinkingTextBox();

        }
        #endregion

        #region properties
        #region border
        [Description("Get or sets the annotation border line width.")]
        [Category("ICTextAnnotation")]
        public virtual double LineWidth
        {
            get
            {
                // The keys are the same ones ICShapeAnnotation uses, so border and fill values are
                // stored under the shape property names.
                return (double)AnnotationPropertyAccessor.GetAnnotationProperty(GetWrappedObject(), "ICShapeAnnotationPropertyLineWidth");
            }
            set
            {
                if (GetChangeTracking() && !AnnotationPropertyAccessor.GetAnnotationProperty(GetWrappedObject(), "ICShapeAnnotationPropertyLineWidth").Equals(value))
                {
                    SetDirty(true);
                }
                // Values of zero or below throw: 0.1 is stored, 0 is rejected.
                if (value > 0)
                {
                    AnnotationPropertyAccessor.SetAnnotationProperty(GetWrappedObject(), "ICShapeAnnotationPropertyLineWidth", value);
                    return;
                }
                throw new ArgumentOutOfRangeException("ICShapeAnnotationPropertyLineWidth", ExceptionDefinitions.Instance().ValueSetValueMoreThanZero());
            }
        }
        [Category("ICTextAnnotation")]
        [Description("Get or sets the annotation border line color.")]
        public virtual Color LineColor
        {
            get
            {
                return AnnotationPropertyAccessor.GetAnnotationColor(GetWrappedObject(), "ICShapeAnnotationPropertyLineColor");   
            }
            set
            {
                if (GetChangeTracking() && !AnnotationPropertyAccessor.GetAnnotationColor(GetWrappedObject(), "ICShapeAnnotationPropertyLineColor").Equals(value))
                {
                    SetDirty(true);
                }
                AnnotationPropertyAccessor.SetAnnotationColor(GetWrappedObject(), "ICShapeAnnotationPropertyLineColor", value);
            }
        }
        #endregion
        #region background
        [Description("Get or sets the annotation has back color.")]
        [Category("ICTextAnnotation")]
        public virtual Boolean Fill
        {
            get
            {
                return (Boolean)AnnotationPropertyAccessor.GetAnnotationProperty(GetWrappedObject(), "ICShapeAnnotationPropertyFill");
            }
            set
            {
                if (GetChangeTracking() && !AnnotationPropertyAccessor.GetAnnotationProperty(GetWrappedObject(), "ICShapeAnnotationPropertyFill").Equals(value))
                {
                    SetDirty(true);
                }
                AnnotationPropertyAccessor.SetAnnotationProperty(GetWrappedObject(), "ICShapeAnnotationPropertyFill", value);
            }
        }
        [Description("Get or sets the annotation fill color.")]
        [Category("ICTextAnnotation")]
        public virtual Color FillColor
        {
            get
            {
                
                return AnnotationPropertyAccessor.GetAnnotationColor(GetWrappedObject(), "ICShapeAnnotationPropertyFillColor");
            }
            set
            {
                if (GetChangeTracking() && !AnnotationPropertyAccessor.GetAnnotationColor(GetWrappedObject(), "ICShapeAnnotationPropertyFillColor").Equals(value))
                {
                    SetDirty(true);
                }
                AnnotationPropertyAccessor.SetAnnotationColor(GetWrappedObject(), "ICShapeAnnotationPropertyFillColor", value);
            }
        }
        [Description("Get or sets the annotation fill transparency.")]
        [Category("ICTextAnnotation")]
        public virtual Byte FillTransparency
        {
            get
            {
                return (Byte)AnnotationPropertyAccessor.GetAnnotationProperty(GetWrappedObject(), "ICShapeAnnotationPropertyFillTransparency");
            }
            set
            {
                if (GetChangeTracking() && !AnnotationPropertyAccessor.GetAnnotationProperty(GetWrappedObject(), "ICShapeAnnotationPropertyFillTransparency").Equals(value))
                {
                    SetDirty(true);
                }
                AnnotationPropertyAccessor.SetAnnotationProperty(GetWrappedObject(), "ICShapeAnnotationPropertyFillTransparency", value);
            }
        }
        #endregion
        #region text
        [Category("ICTextAnnotation")]
        [Description("Get or sets the annotation text font.")]
        public ICFont TextFont
        {
            get
            {
                return textFont;
            }
            set
            {
                this.textFont = value;
            }
        }
        [Description("Get or sets the annotation text.")]
        [Category("ICTextAnnotation")]
        public string Text
        {
            get
            {
                // The `as` cast yields null instead of throwing when no string is stored.
                return AnnotationPropertyAccessor.GetAnnotationProperty(GetWrappedObject(), "ICTextAnnotationPropertyText") as string;
            }
            set
            {
                // object.Equals is used because the stored text and the new value may each be
                // null.
                if (GetChangeTracking() && !object.Equals(AnnotationPropertyAccessor.GetAnnotationProperty(GetWrappedObject(), "ICTextAnnotationPropertyText"), value))
                {
                    SetDirty(true);
                }
                AnnotationPropertyAccessor.SetAnnotationProperty(GetWrappedObject(), "ICTextAnnotationPropertyText", value);
            }
        }
        [Description("Get or sets the annotation text color.")]
        [Category("ICTextAnnotation")]
        public Color TextColor
        {
            get
            {
                return AnnotationPropertyAccessor.GetAnnotationColor(GetWrappedObject(), "ICTextAnnotationPropertyTextColor");
            }
            set
            {
                if (GetChangeTracking() && !AnnotationPropertyAccessor.GetAnnotationColor(GetWrappedObject(), "ICTextAnnotationPropertyTextColor").Equals(value))
                {
                    SetDirty(true);
                }
                AnnotationPropertyAccessor.SetAnnotationColor(GetWrappedObject(), "ICTextAnnotationPropertyTextColor", value);
            }
        }
        #endregion
        #endregion

        #region ICAnnotationObject methods
        #region internal methods
        /// <summary>
        /// inner method to draw the annotation object.
        /// </summary>
        /// <param name="canvas"></param>
        internal override void Render(ImgEdit.ImgEditCanvas canvas)
        {
            if (!IsVisible)
                return;
            Point pointLocation = GetCanvasPoint(canvas, canvas.Scale);
            Size pointSize = GetScaledSize(canvas.Scale);

            GraphicsContainer container1;
            // Graphics.Transform returns a copy of the matrix. The rotated path below changes this
            // copy and assigns it, and EndContainer restores the state saved when the container
            // began.
            Matrix backup = canvas.Canvas.Transform;
            
            Rectangle rect = new Rectangle(pointLocation, pointSize);

            container1 = canvas.Canvas.BeginContainer();

            if (Fill)
            {
                canvas.Canvas.FillRectangle(new SolidBrush(Color.FromArgb(FillTransparency, FillColor)), rect);
            }
            Pen linePen = new Pen(LineColor, (float)(LineWidth * canvas.Scale));
            canvas.Canvas.DrawRectangle(linePen, rect);

            // end graphics container.
            canvas.Canvas.EndContainer(container1);

            // This runs on every render. When the annotation is not selected, any edit in progress
            // ends and the editor's text is saved through the Text setter.
            if (!IsSelected)
            {
                DisableTextEdit();
            }
            if (!initializeFinish)
            {
                container1 = canvas.Canvas.BeginContainer();
                // For right-angle page rotations the bounds are swapped and shifted, so the text
                // rectangle covers the box once the canvas is rotated about the box's corner.
                RectangleF newrect = GetRotatedTextBounds(pointLocation, pointSize);
                if(GetRotation() != 0)
                {
                    // The pivot is the box's top-left corner in canvas pixels, and the rotation is
                    // appended after the existing transform.
                    backup.RotateAt((float)GetRotation(), new PointF(pointLocation.X, pointLocation.Y), MatrixOrder.Append);
                    canvas.Canvas.Transform = backup; 
                    canvas.Canvas.DrawString(Text, TextFont.InnerGetRealFont(canvas.Scale),
                    new SolidBrush(TextColor), newrect);
                    canvas.Canvas.EndContainer(container1);
                }
                else { canvas.Canvas.DrawString(Text, TextFont.InnerGetRealFont(canvas.Scale),
                    new SolidBrush(TextColor), newrect);}
                canvas.Canvas.EndContainer(container1);
            }
            else 
            {
                // While editing, the editor control shows the text, so nothing is painted here.
                EditText(canvas, pointLocation, pointSize);
            }
            // Handles use the unrotated scaled location and size, the same values as the border
            // rectangle.
            GetHitTester().DrawHandles(canvas, canvas.Scale, pointLocation, pointSize, IsSelected);
            SetChangeTracking(true);
        }
        /// <summary>
        /// Sets the flag before configuring the editor, so the next Render places it through
        /// EditText. Until then, the font size uses the image view's current zoom.
        /// </summary>
        public void EnableTextEdit()
        {
            initializeFinish = true;
            // The transparent background lets the box's fill and border drawn by Render show
            // through the editor.
            textEditor.BackColor = Color.Transparent;
            textEditor.SetText(Text);
            textEditor.SetTextFont(textFont.InnerGetRealFont(GetOwner().GetImageView().GetImageZoom));
            textEditor.SetShowBorder(true);
            textEditor.RebuildLayout();
            // The Contains check stops a repeated call from adding the same control twice.
            if (!((Control)GetOwner().GetImageView()).Controls.Contains(textEditor))
            {
                ((Control)GetOwner().GetImageView()).Controls.Add(textEditor);
            }
            // Focus sends keyboard input to the editor straight away.
            textEditor.Focus();
        }
        /// <summary>
        /// Clears the flag, saves the text only while the editor's border is showing, then removes
        /// the editor from the view. Removing a control that is not in the collection does nothing
        /// in Windows Forms.
        /// </summary>
        public void DisableTextEdit()
        {
            initializeFinish = false;
            if (textEditor.GetShowBorder())
            {
                // Writing through the Text setter marks the annotation dirty when tracking is on
                // and the edited text differs from the stored text.
                Text = textEditor.GetText();
                // Hiding the border makes a second call skip the copy-back, so a later disable
                // cannot overwrite Text with old editor contents.
                textEditor.SetShowBorder(false);
            }
            ((Control)GetOwner().GetImageView()).Controls.Remove(textEditor);
        }
        internal bool IsTextEditEnabled()
        {
            return initializeFinish;
        }
        private void EditText(ImgEdit.ImgEditCanvas canvas, Point pointLocation, Size pointSize)
        {
            // Laying the editor out repaints it, and its transparent background repaints this view,
            // which renders the note again: only a move, resize or zoom lays it out anew.
            if (this.textEditor.Bounds == new Rectangle(pointLocation.X + 3, pointLocation.Y + 3, pointSize.Width - 3, pointSize.Height - 3)
                && this.textEditor.GetTextFont().Size == (float)(TextFont.FontSize * canvas.Scale))
                return;
            // The editor is inset 3 pixels from the box's top-left and made 3 pixels narrower and
            // shorter, matching the bounds tested above. A box at (50,40) of size 200x100 gives
            // editor bounds (53,43,197,97).
            this.textEditor.Width = pointSize.Width - 3;
            this.textEditor.Height = pointSize.Height - 3;
            this.textEditor.Top = pointLocation.Y + 3;
            this.textEditor.Left = pointLocation.X + 3;
            // Rotation, color and font are reapplied on each layout, so changes to the page
            // rotation or the zoom reach the editor.
            this.textEditor.SetRotationAngle(GetRotation());
            this.textEditor.SetTextColor(TextColor);
            this.textEditor.SetTextFont(TextFont.InnerGetRealFont(canvas.Scale));
            this.textEditor.RebuildLayout();
        }
        internal override void OnWrappedChanged()
        {
            #region properties
            // The guard skips the reload when TextFont has been assigned null.
            if (TextFont != null)
                TextFont.InitializeICFont((GetWrappedObject() as CyraNia.Imaging.Annotations.Objects.ICTextAnnotation).TextFont);
            #endregion
        }
        #endregion
        #region private methods

        /// <summary>
        /// Only exactly 90, 180 and 270 are remapped, after the rotation is truncated to an int;
        /// any other angle, such as 45, uses the plain box. For 90, a box at (100,50) of size
        /// 200x80 gives (100,-150,80,200). Rotated about (100,50) as Render does, that rectangle
        /// covers the box.
        /// </summary>
        internal RectangleF GetRotatedTextBounds(Point pointLocation, Size pointSize)
        {
            RectangleF rotateRect = new RectangleF();
            switch ((int)GetRotation())
            {
                case 90:
                    rotateRect.X = (float)(pointLocation.X);
                    rotateRect.Y = (float)(pointLocation.Y - pointSize.Width);
                    rotateRect.Width = pointSize.Height;
                    rotateRect.Height = pointSize.Width;
                    break;
                case 180:
                    rotateRect.X = (float)(pointLocation.X - pointSize.Width);
                    rotateRect.Y = (float)(pointLocation.Y - pointSize.Height);
                    rotateRect.Width = pointSize.Width;
                    rotateRect.Height = pointSize.Height;
                    break;
                case 270:
                    rotateRect.X = (float)(pointLocation.X - pointSize.Height);
                    rotateRect.Y = (float)pointLocation.Y;
                    rotateRect.Width = pointSize.Height;
                    rotateRect.Height = pointSize.Width;
                    break;
                default:
                    rotateRect.X = (float)pointLocation.X;
                    rotateRect.Y = (float)pointLocation.Y;
                    rotateRect.Width = pointSize.Width;
                    rotateRect.Height = pointSize.Height;
                    break;
            }
            return rotateRect;
        }

        #endregion
        #endregion
    }
}
