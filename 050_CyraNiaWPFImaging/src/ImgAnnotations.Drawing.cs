/*
 * A partial WPF control that turns pointer input into image annotations and adds them to the
 * selected page. Most Draw methods either reuse annotationPreview, if its AnnotationObjectType
 * matches, by moving and resizing it, or build a new annotation with fixed default colors, and
 * then pass it to the matching Add method. The line-segment and free-draw methods only feed points
 * into their annotation. Each Add method shown runs UpdateAnnotations first and takes the selected
 * page's annotation cache. It clears the selection, adds the annotation, redraws the set at the
 * current zoom and raises the added and selected handlers. The methods share annotationPreview,
 * selectedAnnotation, pageChangePending and objectsType, and any exception in an Add method goes
 * to errorOccurredHandler.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CyraNia.Imaging;

namespace CyraNia.WPF.Imaging
{
    public partial class ImgAnnotations : System.Windows.Controls.Control, IDisposable
    {
        #region " Helper Methods "
        /// <summary>
        /// Returns true only when both mouse coordinates are zero or more and the object size,
        /// scaled by the current zoom, fits inside the edit canvas's actual height and width.
        /// </summary>
        private bool IsInside(Point mousePoint, Point objectSize)
        {
            // A negative X or Y rejects the point before any size check, while a coordinate of
            // exactly zero passes.
            if (mousePoint.X < 0)
            {
                return false;
            }

            if (mousePoint.Y < 0)
            {
                return false;    
            }

            // The comparison is strict. At zoom 2, a height of 250 gives exactly 500 and still
            // passes on a canvas 500 high, but a height of 300 gives 600 and fails.
            if ((objectSize.Y * imageEdit.GetImageZoom) > imageEdit.ImageEditCanvas.ActualHeight)
            {
                return false;
            }

            // The width is checked the same way as the height, so an object that fits vertically
            // can still fail here.
            if ((objectSize.X * imageEdit.GetImageZoom) > imageEdit.ImageEditCanvas.ActualWidth)
            {
                return false;
            }

            return true;
        }
        #endregion

        #region " Draw Annotations Methods "
        /// <summary>
        /// When annotationPreview already holds a text annotation, it is reused: only its size and position
        /// change, and its text, font and colors stay as they are. Otherwise a new note gets the
        /// defaults below.
        /// </summary>
        private void DrawNotes(Point imagePoint, Annotations.ICSize drawSize)
        {
            Annotations.Objects.ICTextAnnotation _IAnnotation;

            // The choice goes by AnnotationObjectType. A null preview, or a preview of any other
            // type, leads to the else branch and a new note.
            if ((this.annotationPreview != null) && (this.annotationPreview.AnnotationObjectType == AnnotationType.TextAnnotation))
            {
                _IAnnotation = (this.annotationPreview as Annotations.Objects.ICTextAnnotation);

                // Only the geometry is written on this path, so the preview's existing text and
                // styling carry into the added note.
                _IAnnotation.Width = drawSize.Width;
                _IAnnotation.Height = drawSize.Height;
                _IAnnotation.X = imagePoint.X;
                _IAnnotation.Y = imagePoint.Y;

                // AddNote catches its own errors, so a failure from this point on shows up only
                // through errorOccurredHandler.
                this.AddNote(_IAnnotation);
                
                return;
            }
            else
            {
                // A new note starts with empty text, a bold font of size 28, yellow line and fill,
                // and FillTransparency 72.
                _IAnnotation = new Annotations.Objects.ICTextAnnotation();

                _IAnnotation.Width = drawSize.Width;
                _IAnnotation.Height = drawSize.Height;
                _IAnnotation.Text = string.Empty;
                _IAnnotation.TextFont.FontSize = 28d;
                _IAnnotation.TextFont.IsBold = true;
                _IAnnotation.X = imagePoint.X;
                _IAnnotation.Y = imagePoint.Y;

                _IAnnotation.LineColor = System.Windows.Media.Colors.Yellow;
                _IAnnotation.FillColor = System.Windows.Media.Colors.Yellow;
                _IAnnotation.FillTransparency = 72;
                this.AddNote((Annotations.Objects.ICTextAnnotation)_IAnnotation);
            }
        }

        /// <summary>
        /// Stamps take no drawSize, so neither path sets Width or Height. Both paths only place the
        /// stamp at imagePoint and set StampAlignment.
        /// </summary>
        private void DrawStamp(Point imagePoint)
        {
            Annotations.Objects.ICStampAnnotation _IAnnotation;

            if ((this.annotationPreview != null) && (this.annotationPreview.AnnotationObjectType == AnnotationType.StampAnnotation))
            {
                _IAnnotation = (this.annotationPreview as Annotations.Objects.ICStampAnnotation);
                _IAnnotation.X = imagePoint.X;
                _IAnnotation.Y = imagePoint.Y;
                // StampAlignment is forced to true on the reuse path too, so a preview that had it
                // false is changed.
                _IAnnotation.StampAlignment = true;

                this.AddStamp(_IAnnotation);

                return;
            }
            else
            {
                // A new stamp gets a fixed text, TextAngle 310, red text and a bold font of size
                // 32. A reused preview keeps whatever text and style it already had.
                _IAnnotation = new Annotations.Objects.ICStampAnnotation();

                _IAnnotation.Text = "CyraNia";
                
                _IAnnotation.TextAngle = 310d;
                _IAnnotation.TextColor = System.Windows.Media.Colors.Red;
                _IAnnotation.TextFont.FontSize = 32d;
                _IAnnotation.TextFont.IsBold = true;
                _IAnnotation.X = imagePoint.X;
                _IAnnotation.Y = imagePoint.Y;
                _IAnnotation.StampAlignment = true;
                this.AddStamp(_IAnnotation);
                return;
            }
        }

        /// <summary>
        /// This follows the same reuse-or-create pattern as DrawNotes. A new OCR zone is blue in
        /// line and fill with FillTransparency 72, while a reused preview keeps its colors.
        /// </summary>
        private void DrawOCRZone(Point imagePoint, Annotations.ICSize drawSize)
        {
            Annotations.Objects.ICOCRZoneAnnotation _IAnnotation;

            if ((this.annotationPreview != null) && (this.annotationPreview.AnnotationObjectType == AnnotationType.OCRZoneAnnotation))
            {
                // The preview is changed in place and then handed to AddOCRZone, so the object
                // added is the preview object itself.
                _IAnnotation = (this.annotationPreview as Annotations.Objects.ICOCRZoneAnnotation);

                _IAnnotation.Width = drawSize.Width;
                _IAnnotation.Height = drawSize.Height;
                _IAnnotation.X = imagePoint.X;
                _IAnnotation.Y = imagePoint.Y;

                this.AddOCRZone(_IAnnotation);
                return;
            }
            else
            {
                _IAnnotation = new Annotations.Objects.ICOCRZoneAnnotation();

                _IAnnotation.Width = drawSize.Width;
                _IAnnotation.Height = drawSize.Height;
                _IAnnotation.X = imagePoint.X;
                _IAnnotation.Y = imagePoint.Y;

                _IAnnotation.LineColor = System.Windows.Media.Colors.Blue;
                _IAnnotation.FillColor = System.Windows.Media.Colors.Blue;
                _IAnnotation.FillTransparency = 72;
                this.AddOCRZone(_IAnnotation);
            }
        }

        /// <summary>
        /// The reuse branch returns early, so there is no else. Code below the if runs only when
        /// the preview is null or of another type.
        /// </summary>
        private void DrawBarcodeZone(Point imagePoint, Annotations.ICSize drawSize)
        {
            Annotations.Objects.ICBarcodeZoneAnnotation _IAnnotation;

            if ((this.annotationPreview != null) && (this.annotationPreview.AnnotationObjectType == AnnotationType.BarcodeZoneAnnotation))
            {
                _IAnnotation = (this.annotationPreview as Annotations.Objects.ICBarcodeZoneAnnotation);

                _IAnnotation.Width = drawSize.Width;
                _IAnnotation.Height = drawSize.Height;
                _IAnnotation.X = imagePoint.X;
                _IAnnotation.Y = imagePoint.Y;

                this.AddBarcodeZone(_IAnnotation);
                return;
            }

            // A new barcode zone is gray in line and fill with FillTransparency 72.
            _IAnnotation = new Annotations.Objects.ICBarcodeZoneAnnotation();

            _IAnnotation.Width = drawSize.Width;
            _IAnnotation.Height = drawSize.Height;
            _IAnnotation.X = imagePoint.X;
            _IAnnotation.Y = imagePoint.Y;

            _IAnnotation.LineColor = System.Windows.Media.Colors.Gray;
            _IAnnotation.FillColor = System.Windows.Media.Colors.Gray;
            _IAnnotation.FillTransparency = 72;
            this.AddBarcodeZone(_IAnnotation);
        }

        /// <summary>
        /// This is the same pattern as DrawBarcodeZone. A new zoom-to-zone annotation is red in
        /// line and fill with FillTransparency 72.
        /// </summary>
        private void DrawZoomToZone(Point imagePoint, Annotations.ICSize drawSize)
        {
            Annotations.Objects.ICZoomToZoneAnnotation _IAnnotation;

            if ((this.annotationPreview != null) && (this.annotationPreview.AnnotationObjectType == AnnotationType.ZoomToZoneAnnotation))
            {
                _IAnnotation = (this.annotationPreview as Annotations.Objects.ICZoomToZoneAnnotation);

                _IAnnotation.Width = drawSize.Width;
                _IAnnotation.Height = drawSize.Height;
                _IAnnotation.X = imagePoint.X;
                _IAnnotation.Y = imagePoint.Y;

                this.AddZoomToZone(_IAnnotation);
                return;
            }

            _IAnnotation = new Annotations.Objects.ICZoomToZoneAnnotation();

            _IAnnotation.Width = drawSize.Width;
            _IAnnotation.Height = drawSize.Height;
            _IAnnotation.X = imagePoint.X;
            _IAnnotation.Y = imagePoint.Y;

            _IAnnotation.LineColor = System.Windows.Media.Colors.Red;
            _IAnnotation.FillColor = System.Windows.Media.Colors.Red;
            _IAnnotation.FillTransparency = 72;
            this.AddZoomToZone(_IAnnotation);
        }

        /// <summary>
        /// A new highlight is green in line and fill with FillTransparency 72. A reused highlight
        /// preview keeps its colors and gets only the new size and position.
        /// </summary>
        private void DrawHighlight(Point imagePoint, Annotations.ICSize drawSize)
        {
            if ((this.annotationPreview != null) && (this.annotationPreview.AnnotationObjectType == AnnotationType.HighlightAnnotation))
            {
                Annotations.Objects.ICHighlightAnnotation _IAnnotation = (this.annotationPreview as Annotations.Objects.ICHighlightAnnotation);
                _IAnnotation.Width = drawSize.Width;
                _IAnnotation.Height = drawSize.Height;
                _IAnnotation.X = imagePoint.X;
                _IAnnotation.Y = imagePoint.Y;

                // This passes annotationPreview again, which is the same object as _IAnnotation, so the size and
                // position set above are carried over.
                this.AddHighlight((this.annotationPreview as Annotations.Objects.ICHighlightAnnotation));
                return;
            }

            // A second local name is used because C# does not allow a local declared after the if
            // block to reuse a name already declared inside it.
            Annotations.Objects.ICHighlightAnnotation _IAnnotation2 = new Annotations.Objects.ICHighlightAnnotation();
            _IAnnotation2.Width = drawSize.Width;
            _IAnnotation2.Height = drawSize.Height;
            _IAnnotation2.X = imagePoint.X;
            _IAnnotation2.Y = imagePoint.Y;

            _IAnnotation2.LineColor = System.Windows.Media.Colors.Green;
            _IAnnotation2.FillColor = System.Windows.Media.Colors.Green;
            _IAnnotation2.FillTransparency = 72;
            this.AddHighlight(_IAnnotation2);
        }

        /// <summary>
        /// A new hide annotation is black in line and fill. FillTransparency is not set here, so it
        /// keeps whatever value ICHideAnnotation starts with.
        /// </summary>
        private void DrawHide(Point imagePoint, Annotations.ICSize drawSize)
        {
            if ((this.annotationPreview != null) && (this.annotationPreview.AnnotationObjectType == AnnotationType.HideAnnotation))
            {
                Annotations.Objects.ICHideAnnotation _IAnnotation = (this.annotationPreview as Annotations.Objects.ICHideAnnotation);
                _IAnnotation.Width = drawSize.Width;
                _IAnnotation.Height = drawSize.Height;
                _IAnnotation.X = imagePoint.X;
                _IAnnotation.Y = imagePoint.Y;

                this.AddHide((this.annotationPreview as Annotations.Objects.ICHideAnnotation));
                return;
            }

            Annotations.Objects.ICHideAnnotation _IAnnotation2 = new Annotations.Objects.ICHideAnnotation();
            _IAnnotation2.Width = drawSize.Width;
            _IAnnotation2.Height = drawSize.Height;
            _IAnnotation2.X = imagePoint.X;
            _IAnnotation2.Y = imagePoint.Y;

            _IAnnotation2.LineColor = System.Windows.Media.Colors.Black;
            _IAnnotation2.FillColor = System.Windows.Media.Colors.Black;
            this.AddHide(_IAnnotation2);
        }

        /// <summary>
        /// A new ellipse is orange in line and fill with FillTransparency 72, and it takes the same
        /// size-and-position reuse as the other area shapes.
        /// </summary>
        private void DrawEllipse(Point imagePoint, Annotations.ICSize drawSize)
        {
            if ((this.annotationPreview != null) && (this.annotationPreview.AnnotationObjectType == AnnotationType.EllipseAnnotation))
            {
                Annotations.Objects.ICEllipseAnnotation _IAnnotation = (this.annotationPreview as Annotations.Objects.ICEllipseAnnotation);
                _IAnnotation.Width = drawSize.Width;
                _IAnnotation.Height = drawSize.Height;
                _IAnnotation.X = imagePoint.X;
                _IAnnotation.Y = imagePoint.Y;

                this.AddEllipse((this.annotationPreview as Annotations.Objects.ICEllipseAnnotation));
                return;
            }

            Annotations.Objects.ICEllipseAnnotation _IAnnotation2 = new Annotations.Objects.ICEllipseAnnotation();
            _IAnnotation2.Width = drawSize.Width;
            _IAnnotation2.Height = drawSize.Height;
            _IAnnotation2.X = imagePoint.X;
            _IAnnotation2.Y = imagePoint.Y;

            _IAnnotation2.LineColor = System.Windows.Media.Colors.Orange;
            _IAnnotation2.FillColor = System.Windows.Media.Colors.Orange;
            _IAnnotation2.FillTransparency = 72;
            this.AddEllipse(_IAnnotation2);
        }

        /// <summary>
        /// A new line is green with FillTransparency 255, not the 72 used by the area shapes above.
        /// </summary>
        private void DrawLine(Point imagePoint, Annotations.ICSize drawSize)
        {
            if ((this.annotationPreview != null) && (this.annotationPreview.AnnotationObjectType == AnnotationType.LineAnnotation))
            {
                Annotations.Objects.ICLineAnnotation _IAnnotation = (this.annotationPreview as Annotations.Objects.ICLineAnnotation);
                _IAnnotation.Width = drawSize.Width;
                _IAnnotation.Height = drawSize.Height;
                _IAnnotation.X = imagePoint.X;
                _IAnnotation.Y = imagePoint.Y;

                this.AddLine((this.annotationPreview as Annotations.Objects.ICLineAnnotation));
                return;
            }

            Annotations.Objects.ICLineAnnotation _IAnnotation2 = new Annotations.Objects.ICLineAnnotation();
            _IAnnotation2.Width = drawSize.Width;
            _IAnnotation2.Height = drawSize.Height;
            _IAnnotation2.X = imagePoint.X;
            _IAnnotation2.Y = imagePoint.Y;

            _IAnnotation2.LineColor = System.Windows.Media.Colors.Green;
            _IAnnotation2.FillColor = System.Windows.Media.Colors.Green;
            _IAnnotation2.FillTransparency = 255;
            this.AddLine(_IAnnotation2);
        }

        /// <summary>
        /// A new arrow is red in line and fill with FillTransparency 255, matching DrawLine rather
        /// than the area shapes.
        /// </summary>
        private void DrawArrow(Point imagePoint, Annotations.ICSize drawSize)
        {
            if ((this.annotationPreview != null) && (this.annotationPreview.AnnotationObjectType == AnnotationType.ArrowAnnotation))
            {
                Annotations.Objects.ICArrowAnnotation _IAnnotation = (this.annotationPreview as Annotations.Objects.ICArrowAnnotation);
                _IAnnotation.Width = drawSize.Width;
                _IAnnotation.Height = drawSize.Height;
                _IAnnotation.X = imagePoint.X;
                _IAnnotation.Y = imagePoint.Y;

                this.AddArrow((this.annotationPreview as Annotations.Objects.ICArrowAnnotation));
                return;
            }

            Annotations.Objects.ICArrowAnnotation _IAnnotation2 = new Annotations.Objects.ICArrowAnnotation();
            _IAnnotation2.Width = drawSize.Width;
            _IAnnotation2.Height = drawSize.Height;
            _IAnnotation2.X = imagePoint.X;
            _IAnnotation2.Y = imagePoint.Y;

            _IAnnotation2.LineColor = System.Windows.Media.Colors.Red;
            _IAnnotation2.FillColor = System.Windows.Media.Colors.Red;
            _IAnnotation2.FillTransparency = 255;
            this.AddArrow(_IAnnotation2);
        }

        /// <summary>
        /// A reused embedded-image preview keeps its current image and is only resized and moved. A
        /// new one loads its image from an application resource.
        /// </summary>
        private void DrawEmbeddedImage(Point imagePoint, Annotations.ICSize drawSize)
        {
            if ((this.annotationPreview != null) && (this.annotationPreview.AnnotationObjectType == AnnotationType.EmbeddedImageAnnotation))
            {
                Annotations.Objects.ICEmbeddedImageAnnotation _IAnnotation = (this.annotationPreview as Annotations.Objects.ICEmbeddedImageAnnotation);
                _IAnnotation.Width = drawSize.Width;
                _IAnnotation.Height = drawSize.Height;
                _IAnnotation.X = imagePoint.X;
                _IAnnotation.Y = imagePoint.Y;

                this.AddEmbeddedImage((this.annotationPreview as Annotations.Objects.ICEmbeddedImageAnnotation));
                return;
            }

            Annotations.Objects.ICEmbeddedImageAnnotation _IAnnotation2 = new Annotations.Objects.ICEmbeddedImageAnnotation();
            _IAnnotation2.Width = drawSize.Width;
            _IAnnotation2.Height = drawSize.Height;
            _IAnnotation2.X = imagePoint.X;
            _IAnnotation2.Y = imagePoint.Y;
           
            // The resource folder and the file name are passed as two separate arguments to
            // GetResourceObject.
            _IAnnotation2.EmbeddedImage = Utilities.Helper.GetResourceObject("/CyraNia.WPF;component/EE/2021-01-06_PRITARIA_MERGE/AnnImages/", "Checkbox.png");
            
            this.AddEmbeddedImage(_IAnnotation2);
        }

        /// <summary>
        /// This method only feeds points and calls no Add method. Each point pair is imagePoint
        /// together with drawSize packed into a Point.
        /// </summary>
        private void DrawLineSegments(Point imagePoint, Annotations.ICSize drawSize)
        {
            if ((this.annotationPreview != null) && (this.annotationPreview.AnnotationObjectType == AnnotationType.LineSegmentsAnnotation))
            {
                Annotations.Objects.ICLineSegmentsAnnotation _IAnnotation = (this.annotationPreview as Annotations.Objects.ICLineSegmentsAnnotation);
                // On the reuse path, ResetLineSegments runs first and the new point pair is
                // appended after it.
                this.ResetLineSegments(_IAnnotation);
                _IAnnotation.AddPoint(new Point(imagePoint.X, imagePoint.Y), new Point(drawSize.Width, drawSize.Height));
                return;
            }

            Annotations.Objects.ICLineSegmentsAnnotation _IAnnotation2 = new Annotations.Objects.ICLineSegmentsAnnotation();

            // A new line-segments annotation is magenta with LineWidth 5 and FillTransparency 72.
            _IAnnotation2.LineWidth = 5;
            _IAnnotation2.LineColor = System.Windows.Media.Colors.Magenta;
            _IAnnotation2.FillColor = System.Windows.Media.Colors.Magenta;
            _IAnnotation2.FillTransparency = 72;
            // On the new path the order is reversed: the point pair is appended before
            // ResetLineSegments is called.
            _IAnnotation2.AddPoint(new Point(imagePoint.X, imagePoint.Y), new Point(drawSize.Width, drawSize.Height));
            this.ResetLineSegments(_IAnnotation2);
        }

        /// <summary>
        /// Converts the Size into a Point, with Width as X and Height as Y, because AddPoint takes
        /// two Points. For example, a size of 40 by 10 is passed as Point(40, 10).
        /// </summary>
        private void ResetLineSegments(Annotations.Objects.ICLineSegmentsAnnotation g, Point p, Size size)
        {
            g.AddPoint(p, new Point(size.Width, size.Height));
        }

        /// <summary>
        /// When annotationPreview already holds a free-draw annotation, it is extended by one point. Otherwise a
        /// new one is started with a line width of 5 and black lines.
        /// </summary>
        private void DrawFreeDraw(Point imagePoint, bool addPoint)
        {
            if ((this.annotationPreview != null) && (this.annotationPreview.AnnotationObjectType == AnnotationType.FreeDrawAnnotation))
            {
                Annotations.Objects.ICFreeDrawAnnotation _IAnnotation = (this.annotationPreview as Annotations.Objects.ICFreeDrawAnnotation);
                // An existing free-draw preview goes through ResetFreeDrawPoints before the new
                // point is appended to it.
                this.ResetFreeDrawPoints(_IAnnotation);
                _IAnnotation.AddPoint(new Point(imagePoint.X, imagePoint.Y));
                return;
            }

            Annotations.Objects.ICFreeDrawAnnotation _IAnnotation2 = new Annotations.Objects.ICFreeDrawAnnotation();

            _IAnnotation2.LineWidth = 5;
            _IAnnotation2.LineColor = System.Windows.Media.Colors.Black;
            // FillTransparency 255 is set without a FillColor, so only LineWidth and LineColor
            // differ from the type's starting values besides it.
            _IAnnotation2.FillTransparency = 255;
            this.ResetFreeDrawPoints(_IAnnotation2);
            _IAnnotation2.AddPoint(new Point(imagePoint.X, imagePoint.Y));
        }

        /// <summary>
        /// Forwards the single point p to AddPoint on the given free-draw annotation.
        /// </summary>
        private void ResetFreeDrawPoints(Annotations.Objects.ICFreeDrawAnnotation g, Point p)
        {
            g.AddPoint(p);
        }

        /// <summary>
        /// Adds a note anntation to the image.
        /// </summary>
        public void AddNote(Annotations.Objects.ICTextAnnotation textAnnotation)
        {
            // Any exception in this block ends in the catch below, including one thrown by an annotationAddedHandler or
            // selectedAnnotationHandler handler or by a SelectedPage outside ImagePages. When errorOccurredHandler has no handler, the
            // exception is dropped without any report.
            Annotations.ICAnnotationObjects mAnnotations;
            try
            {
                // UpdateAnnotations gates the whole add. When it returns false, the note is not
                // added, drawn or announced, and no error is reported.
                if (this.UpdateAnnotations())
                {
                    // The set is the annotation cache of the currently selected page. The as-cast
                    // gives null if the cache is another type, and the next call then throws into
                    // the catch.
                    mAnnotations = (this.imageEdit.ImageManager.ICImage.ImagePages[this.imageEdit.SelectedPage].ImageAnnotationsCache as Annotations.ICAnnotationObjects);
                    // The selection reset runs before Add, so it covers only the annotations
                    // already on the page, not the note being added.
                    mAnnotations.ResetSelectedAnnotation(false);
                    // DrawAnnotation is switched on before the note joins the set, so the Draw
                    // call further down runs with it already set.
                    textAnnotation.DrawAnnotation = true;

                    // selectedAnnotation is assigned before Add, so it holds the annotation even when Add or Draw
                    // throws.
                    this.selectedAnnotation = textAnnotation;
                    mAnnotations.Add(textAnnotation);
                    // Draw repaints the whole set at the current zoom. The cast from objectsType to
                    // DrawAnnotationsType is unchecked, so a value outside the enum is passed on
                    // as it is.
                    mAnnotations.Draw(this.imageEdit.ImageEditCanvas, this.imageEdit.GetImageZoom, (Annotations.ICAnnotationObjects.DrawAnnotationsType)Convert.ToInt32(this.objectsType));
                    if (this.annotationAddedHandler != null)
                    {
                        // Items[Count - 1] is taken to be the annotation just added, so Add must
                        // append at the end of the set. This runs, and pageChangePending is set, only when annotationAddedHandler has
                        // a handler.
                        this.annotationAddedHandler(this, mAnnotations.Items[mAnnotations.Count - 1]);
                        this.pageChangePending = true;
                    }

                    if (this.selectedAnnotationHandler != null)
                    {
                        // This handler receives the note that was passed in, while
                        // annotationAddedHandler received the set's last item. The two are the
                        // same object only when Add appended the note at the end.
                        this.selectedAnnotationHandler(this, textAnnotation);
                    }
                }
            }
            catch (Exception ex)
            {
                if (this.errorOccurredHandler != null)
                {
                    // The report carries a fixed category and message with ex.Message as the
                    // detail. The exception object and its stack trace are not passed on.
                    this.errorOccurredHandler(this, "Messages", "当发生异常时添加注释。", ex.Message);
                }
            }
        }

        /// <summary>
        /// Adds a stamp anntation to the image.
        /// </summary>
        public void AddStamp(Annotations.Objects.ICStampAnnotation stampAnnotation)
        {
            // Runs the same sequence as AddNote, including setting pageChangePending only when
            // annotationAddedHandler has a handler.
            Annotations.ICAnnotationObjects mAnnotations;
            try
            {
                if (this.UpdateAnnotations())
                {
                    // An index of SelectedPage outside ImagePages throws here, and the catch turns
                    // it into an errorOccurredHandler report.
                    mAnnotations = (this.imageEdit.ImageManager.ICImage.ImagePages[this.imageEdit.SelectedPage].ImageAnnotationsCache as Annotations.ICAnnotationObjects);
                    mAnnotations.ResetSelectedAnnotation(false);
                    stampAnnotation.DrawAnnotation = true;
                    this.selectedAnnotation = stampAnnotation;
                    mAnnotations.Add(stampAnnotation);
                    mAnnotations.Draw(this.imageEdit.ImageEditCanvas, this.imageEdit.GetImageZoom, (Annotations.ICAnnotationObjects.DrawAnnotationsType)Convert.ToInt32(this.objectsType));
                    if (this.annotationAddedHandler != null)
                    {
                        // Taking Items[Count - 1] assumes Add put the stamp at the end of the set.
                        this.annotationAddedHandler(this, mAnnotations.Items[mAnnotations.Count - 1]);
                        this.pageChangePending = true;
                    }

                    if (this.selectedAnnotationHandler != null)
                    {
                        // The selection handler gets the stamp passed in, which is also the object
                        // now held in selectedAnnotation.
                        this.selectedAnnotationHandler(this, stampAnnotation);
                    }
                }
            }
            catch (Exception ex)
            {
                if (this.errorOccurredHandler != null)
                {
                    // The same fixed message text is used as in AddNote, so the report alone does
                    // not show which kind of annotation failed.
                    this.errorOccurredHandler(this, "Messages", "当发生异常时添加注释。", ex.Message);
                }
            }
        }

        /// <summary>
        /// Adds an OCR zone anntation to the image.
        /// </summary>
        public void AddOCRZone(Annotations.Objects.ICOCRZoneAnnotation ocrZoneAnnotation)
        {
            // Follows the same sequence as AddNote, including setting pageChangePending only when
            // annotationAddedHandler has a handler.
            Annotations.ICAnnotationObjects mAnnotations;
            try
            {
                if (this.UpdateAnnotations())
                {
                    // The set is looked up again on every call, so it follows whatever page is
                    // selected at the moment the OCR zone is added.
                    mAnnotations = (this.imageEdit.ImageManager.ICImage.ImagePages[this.imageEdit.SelectedPage].ImageAnnotationsCache as Annotations.ICAnnotationObjects);
                    mAnnotations.ResetSelectedAnnotation(false);
                    ocrZoneAnnotation.DrawAnnotation = true;
                    this.selectedAnnotation = ocrZoneAnnotation;
                    mAnnotations.Add(ocrZoneAnnotation);
                    mAnnotations.Draw(this.imageEdit.ImageEditCanvas, this.imageEdit.GetImageZoom, (Annotations.ICAnnotationObjects.DrawAnnotationsType)Convert.ToInt32(this.objectsType));
                    if (this.annotationAddedHandler != null)
                    {
                        this.annotationAddedHandler(this, mAnnotations.Items[mAnnotations.Count - 1]);
                        // pageChangePending is only ever set to true here, never cleared, so later
                        // adds leave it true.
                        this.pageChangePending = true;
                    }

                    if (this.selectedAnnotationHandler != null)
                    {
                        this.selectedAnnotationHandler(this, ocrZoneAnnotation);
                    }
                }
            }
            catch (Exception ex)
            {
                if (this.errorOccurredHandler != null)
                {
                    // An error is reported only if errorOccurredHandler has a handler. Otherwise
                    // the OCR zone's failure leaves no trace apart from any state already changed,
                    // such as selectedAnnotation.
                    this.errorOccurredHandler(this, "Messages", "当发生异常时添加注释。", ex.Message);
                }
            }
        }

        /// <summary>
        /// Adds a barcode zone anntation to the image.
        /// </summary>
        public void AddBarcodeZone(Annotations.Objects.ICBarcodeZoneAnnotation barcodeZoneAnnotation)
        {
            // This takes the same steps as AddNote, except that pageChangePending is set only when selectedAnnotationHandler has a
            // handler, not annotationAddedHandler.
            Annotations.ICAnnotationObjects mAnnotations;
            try
            {
                if (this.UpdateAnnotations())
                {
                    // As in AddNote, the set comes from the selected page's cache, and a missing
                    // page or a cache of another type ends in the catch.
                    mAnnotations = (this.imageEdit.ImageManager.ICImage.ImagePages[this.imageEdit.SelectedPage].ImageAnnotationsCache as Annotations.ICAnnotationObjects);
                    mAnnotations.ResetSelectedAnnotation(false);
                    barcodeZoneAnnotation.DrawAnnotation = true;
                    this.selectedAnnotation = barcodeZoneAnnotation;
                    mAnnotations.Add(barcodeZoneAnnotation);
                    mAnnotations.Draw(this.imageEdit.ImageEditCanvas, this.imageEdit.GetImageZoom, (Annotations.ICAnnotationObjects.DrawAnnotationsType)Convert.ToInt32(this.objectsType));
                    if (this.annotationAddedHandler != null)
                    {
                        // No flag is set here; pageChangePending is set further down only when selectedAnnotationHandler has a handler.
                        this.annotationAddedHandler(this, mAnnotations.Items[mAnnotations.Count - 1]);
                    }

                    if (this.selectedAnnotationHandler != null)
                    {
                        this.selectedAnnotationHandler(this, barcodeZoneAnnotation);
                        this.pageChangePending = true;
                    }
                }
            }
            catch (Exception ex)
            {
                if (this.errorOccurredHandler != null)
                {
                    // The barcode zone's error report uses the same fixed category and message as
                    // the other Add methods.
                    this.errorOccurredHandler(this, "Messages", "当发生异常时添加注释。", ex.Message);
                }
            }
        }

        /// <summary>
        /// Adds a zoom to zone anntation to the image.
        /// </summary>
        public void AddZoomToZone(Annotations.Objects.ICZoomToZoneAnnotation zoomToZoneAnnotation)
        {
            // This takes the same steps as AddNote, except that pageChangePending is set only when selectedAnnotationHandler has a
            // handler.
            Annotations.ICAnnotationObjects mAnnotations;
            try
            {
                if (this.UpdateAnnotations())
                {
                    // The zoom-to-zone annotation is added to the selected page's set in the same
                    // way as the other kinds. No zooming is done in this method.
                    mAnnotations = (this.imageEdit.ImageManager.ICImage.ImagePages[this.imageEdit.SelectedPage].ImageAnnotationsCache as Annotations.ICAnnotationObjects);
                    mAnnotations.ResetSelectedAnnotation(false);
                    zoomToZoneAnnotation.DrawAnnotation = true;
                    this.selectedAnnotation = zoomToZoneAnnotation;
                    mAnnotations.Add(zoomToZoneAnnotation);
                    // Draw repaints every annotation in the set, so adding one zone also redraws
                    // all earlier annotations on the page.
                    mAnnotations.Draw(this.imageEdit.ImageEditCanvas, this.imageEdit.GetImageZoom, (Annotations.ICAnnotationObjects.DrawAnnotationsType)Convert.ToInt32(this.objectsType));
                    if (this.annotationAddedHandler != null)
                    {
                        this.annotationAddedHandler(this, mAnnotations.Items[mAnnotations.Count - 1]);
                    }

                    if (this.selectedAnnotationHandler != null)
                    {
                        this.selectedAnnotationHandler(this, zoomToZoneAnnotation);
                        this.pageChangePending = true;
                    }
                }
            }
            catch (Exception ex)
            {
                if (this.errorOccurredHandler != null)
                {
                    this.errorOccurredHandler(this, "Messages", "当发生异常时添加注释。", ex.Message);
                }
            }
        }

        /// <summary>
        /// Adds a highlight anntation to the image.
        /// </summary>
        public void AddHighlight(Annotations.Objects.ICHighlightAnnotation highlightAnnotation)
        {
            // This takes the same steps as AddNote, except that pageChangePending is set only when selectedAnnotationHandler has a
            // handler.
            Annotations.ICAnnotationObjects mAnnotations;
            try
            {
                if (this.UpdateAnnotations())
                {
                    // The highlight goes through the same lookup, reset, add and draw steps as
                    // AddNote.
                    mAnnotations = (this.imageEdit.ImageManager.ICImage.ImagePages[this.imageEdit.SelectedPage].ImageAnnotationsCache as Annotations.ICAnnotationObjects);
                    mAnnotations.ResetSelectedAnnotation(false);
                    highlightAnnotation.DrawAnnotation = true;
                    this.selectedAnnotation = highlightAnnotation;
                    mAnnotations.Add(highlightAnnotation);
                    // The cast of objectsType to DrawAnnotationsType is done on every add, so the
                    // draw mode follows whatever objectsType holds at that moment.
                    mAnnotations.Draw(this.imageEdit.ImageEditCanvas, this.imageEdit.GetImageZoom, (Annotations.ICAnnotationObjects.DrawAnnotationsType)Convert.ToInt32(this.objectsType));
                    if (this.annotationAddedHandler != null)
                    {
                        this.annotationAddedHandler(this, mAnnotations.Items[mAnnotations.Count - 1]);
                    }

                    if (this.selectedAnnotationHandler != null)
                    {
                        this.selectedAnnotationHandler(this, highlightAnnotation);
                        this.pageChangePending = true;
                    }
                }
            }
            catch (Exception ex)
            {
                if (this.errorOccurredHandler != null)
                {
                    // A failure while adding a highlight is reported with the same fixed text as
                    // every other Add method in this file.
                    this.errorOccurredHandler(this, "Messages", "当发生异常时添加注释。", ex.Message);
                }
            }
        }
        #endregion " Draw Annotations Methods "
    }
}
