/*
 * Handles the image editor control's traffic with a push receiver and its mouse interaction.
 * Incoming search results in OnMessageReceived update page word lists, can move to the matching
 * page and queue highlights. The Send methods wrap one page's or all pages' annotations or layers
 * in a SOAP 1.2 message sent through pushReceiver. Mouse handlers come as down, move and up
 * triples for area selection, hand panning, magnifying and text selection; the down handlers set
 * the shared state (mouseDownPoint, visibleArea, selectionArgs or lastSelectionArgs, isSelecting,
 * pan offsets) that the matching move and up handlers read. Selection positions and sizes are kept
 * in image units, meaning canvas pixels divided by zoomLevel, and are multiplied back when drawn.
 */
#pragma warning disable 1591

namespace CyraNia.SL.Imaging
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.ServiceModel.Channels;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;

    using CyraNia.Imaging;
    using CyraNia.Imaging.Annotations;
    using CyraNia.Imaging.Contracts;
    using CyraNia.Imaging.Layers;

    public partial class ImgEdit : Control, IDisposable
    {
        /// <summary>
        /// Applies a text-search result for one page. isSearching stays false unless this message
        /// yields matches.
        /// </summary>
        private void OnMessageReceived(MessageData data)
        {
            // Cleared first so that a message with no page, or with no match, leaves the control
            // out of search mode.
            this.isSearching = false;

            if (data.ImagePage != null)
            {
                int index = data.SelectedPage;
                
                // The incoming word list is stored for the page before anything else, even while
                // the search is still running, so later matching and highlighting work on this
                // page's words.
                this.image.ImagePages[index].PageWordList = data.ImagePage.PageWordList;
                this.searchPage = index;
    
                // On the final message, a page that was never loaded is replaced by the received
                // page object. The word list is assigned again afterwards so the stored entry
                // carries the received words in either case.
                if (data.ImageTextSearchValues.WorkFinished)
                {
                    if (!this.image.ImagePages[index].ImagePageLoaded)
                    {
                        this.image.ImagePages[index] = data.ImagePage;
                    }
    
                    this.image.ImagePages[index].PageWordList = data.ImagePage.PageWordList;
                }
    
                // Matching runs on the received word list, not the stored one, using the search
                // value and the whole-word and case options carried in the message.
                var searchLocation = FindTextMatches(data.ImageTextSearchValues.SearchValue, data.ImagePage.PageWordList, data.ImageTextSearchValues.MatchAllWord, data.ImageTextSearchValues.MatchCase, true);
    
                if (searchLocation != null)
                {
                    this.isSearching = true;
                    this.searchPage = index;
    
                    // Navigation happens only for a page with a match that is not already shown,
                    // so results for the current page don't reload it.
                    if (index != this.currentPage)
                    {
                        this.NavigateToPage(index);
                    }
                }
    
                // Highlighting is queued on the control's dispatcher instead of run inline. It
                // runs even when searchLocation is null, with that null result passed on.
                Dispatcher.BeginInvoke(delegate
                {
                    this.AddHighlightsForWords(index, searchLocation);
                });
            }
    
            // The finished handler is raised once the message marks the work finished, whether or
            // not this message carried a page.
            if (data.ImageTextSearchValues.WorkFinished && this.workingFinishedHandler != null)
            {
                this.workingFinishedHandler(this);
            }
        }

        private void HookImageEvents(ICImage sender)
        {
            // Removing the handler before adding it keeps exactly one subscription to
            // SLPageChanged, even though this method is itself that event's handler and runs again
            // on every page change.
            if (sender != null)
            {
                sender.SLPageChanged -= HookImageEvents;
                sender.SLPageChanged += HookImageEvents;
            }

            // OCR words that were waiting for the page are highlighted on their own page index and
            // then dropped, so they are applied only once.
            if (this.ocrWordList != null)
            {
                this.AddHighlightsForWords(this.ocrWordList.PageIndex, this.ocrWordList);
                this.ocrWordList = null;
            }

            this.UpdatePageInfo();

            // Page info is refreshed before the fit, and the fit is forced with the current
            // imageFit mode, before listeners hear that work is finished.
            this.FitTo(this.imageFit, true);

            if (this.workingFinishedHandler != null)
            {
                this.workingFinishedHandler(this);
            }
        }

        private void SendAllAnnotations()
        {
            // The first pass only looks for any page with annotations, so no message is built when
            // every page is empty. The second pass collects just the non-empty collections, in
            // page order.
            bool bHasAnnotation = false;

            foreach (var item in this.ICActualImage.ImagePages)
            {
                if (item.ImageAnnotations.Count > 0)
                {
                    bHasAnnotation = true;

                    break;
                }
            }

            if (bHasAnnotation)
            {
                MessageData data = new MessageData { SecurityValues = this.securityValues };
                data.ImageAnnotationObjects = new List<ICAnnotationObjects>();

                foreach (var item in this.ICActualImage.ImagePages)
                {
                    if (item.ImageAnnotations.Count > 0)
                    {
                        data.ImageAnnotationObjects.Add(item.ImageAnnotations);
                    }
                }

                // The body is serialized with DataContractSerializer for MessageData. The resolved
                // string is passed as the SOAP action, which tells the receiver which operation
                // the message is for.
                Message message = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, StringResolver.ResolveString(-1070887144), data, new DataContractSerializer(typeof(MessageData)));

                this.pushReceiver.Send(message);
            }
        }

        private void SendPageAnnotations(int index)
        {
            bool bHasAnnotation = false;

            // A null annotation collection is treated like an empty one, and in both cases nothing
            // is sent.
            if (this.ICActualImage.ImagePages[index].ImageAnnotations != null)
            {
                if (this.ICActualImage.ImagePages[index].ImageAnnotations.Count > 0)
                {
                    bHasAnnotation = true;
                }
            }

            if (bHasAnnotation)
            {
                MessageData data = new MessageData { SecurityValues = this.securityValues };

                // SelectedPage goes with the annotations so the receiver knows which page they
                // belong to.
                data.ImagePageAnnotationObjects = this.ICActualImage.ImagePages[index].ImageAnnotations;
                data.SelectedPage = index;

                Message message = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, StringResolver.ResolveString(-1070887720), data, new DataContractSerializer(typeof(MessageData)));

                this.pushReceiver.Send(message);
            }
        }

        internal void SendAllLayers()
        {
            // Same two-pass pattern as SendAllAnnotations, applied to layers: nothing is sent
            // unless at least one page has a layer.
            bool bHasLayer = false;

            foreach (var ipage in this.ICActualImage.ImagePages)
            {
                if (ipage.ImageLayers.Count > 0)
                {
                    bHasLayer = true;

                    break;
                }
            }

            if (bHasLayer)
            {
                MessageData data = new MessageData { SecurityValues = this.securityValues };
                data.ImageLayerObjects = new List<ICLayerObjects>();

                foreach (var pages in this.ICActualImage.ImagePages)
                {
                    if (pages.ImageLayers.Count > 0)
                    {
                        data.ImageLayerObjects.Add(pages.ImageLayers);
                    }
                }

                Message message = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, StringResolver.ResolveString(-1070887774), data, new DataContractSerializer(typeof(MessageData)));

                this.pushReceiver.Send(message);
            }
        }

        internal void SendPageLayers(int index)
        {
            bool bHasLayer = false;

            // A null or empty layer collection on the page means no message. Otherwise the layers
            // travel with their page index, as in SendPageAnnotations.
            if (this.ICActualImage.ImagePages[index].ImageLayers != null)
            {
                if (this.ICActualImage.ImagePages[index].ImageLayers.Count > 0)
                {
                    bHasLayer = true;
                }
            }

            if (bHasLayer)
            {
                MessageData data = new MessageData { SecurityValues = this.securityValues };

                data.ImagePageLayerObjects = this.ICActualImage.ImagePages[index].ImageLayers;

                data.SelectedPage = index;

                Message message = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, StringResolver.ResolveString(-1070887847), data, new DataContractSerializer(typeof(MessageData)));

                this.pushReceiver.Send(message);
            }
        }

        private void ResetState()
        {
            // Restores the defaults for a newly loaded image: page counters go to zero, fit goes
            // back to BestFit and search mode is cleared.
            this.reconnectAttempts = 0;
            this.isSelecting = false;
            this.pageCount = 0;
            this.currentPage = 0;
            this.imageFit = ICImageFit.BestFit;
            // The page wrappers are nulled so UpdatePageInfo builds them again from the new
            // image's current page.
            this.pageMetadata = null;
            this.pageProperties = null;
            this.pagePaperSize = null;
            this.isSearching = false;
        }

        private void ResetSelection()
        {
            // Leaves any magnifier, selection type and selection rectangle behind, then redraws
            // the current page's overlays so nothing from the old selection stays on screen.
            this.RemoveMagnifier();

            this.selectionType = ICSelectionType.None;
            
            if (this.pageImage != null)
            {
                this.pageImage.Cursor = Cursors.Arrow;
            }

            this.ClearSelectionRectangle();

            if (this.imageResources != null)
            {
                this.imageResources.RenderPageOverlays(this.currentPage, RenderMode.Refresh);
            }

            // -1 is the "no line or word yet" marker that SelectWordsInArea checks before
            // recording the first line and word of a drag.
            this.currentLineIndex = -1;
            this.previousLineIndex = -1;
            this.anchorLineIndex = -1;
            this.firstWordIndex = -1;

            // The selected-word list is emptied and then released.
            // TextSelectionMouseLeftButtonDown creates a new one when it finds null.
            if (this.searchWordList != null)
            {
                this.searchWordList.Clear();
                this.searchWordList = null;
            }

            if (this.outlineItems != null)
            {
                this.outlineItems.Clear();
            }
        }

        private bool IsReadyToSelect()
        {
            // Selection-based actions need an image with at least one page, a zoom level that is
            // not negative, and a connected push receiver. Any missing one returns false.
            if (this.image == null)
            {
                return false;
            }

            if (this.image.ImagePagesCount == 0)
            {
                return false;
            }

            if (this.zoomLevel < 0)
            {
                return false;
            }

            if (this.connectionStatus != ICConnectionStatus.Connected || this.pushReceiver == null)
            {
                return false;
            }

            return true;
        }

        private bool IsImageTallerThanViewport()
        {
            double viewportHeight = this.scrollViewer.ActualHeight;
            // Compares the page height in image units, scaled by the zoom, with the viewport.
            // Example: height 1000 at zoom 0.5 gives 500, which is not taller than a 600 viewport.
            return (this.image.ImagePages[this.currentPage].ImagePageProperties.Height * this.zoomLevel > viewportHeight);
        }

        private bool IsImageWiderThanViewport()
        {
            double viewportWidth = this.scrollViewer.ActualWidth;
            return (this.image.ImagePages[this.currentPage].ImagePageProperties.Width * this.zoomLevel > viewportWidth);
        }

        private bool IsImageControlTaller()
        {
            double viewportHeight = this.scrollViewer.ActualHeight;
            // Unlike the two checks above, these use the image control's laid-out size, so they
            // reflect what is currently rendered, not the page's own dimensions.
            return (this.pageImage.ActualHeight > viewportHeight);
        }

        private bool IsImageControlWider()
        {
            double viewportWidth = this.scrollViewer.ActualWidth;
            return (this.pageImage.ActualWidth > viewportWidth);
        }

        private void UpdatePageInfo()
        {
            if (this.image != null)
            {
                if (this.pageProperties == null)
                {
                    // The wrappers are created only once and then reused. SetProperties,
                    // SetMetadata and SetPaperSize copy the current page's values into them on
                    // every call, so they follow page changes.
                    this.pageProperties = new PageProperties(this.image.ImagePages[this.currentPage].ImagePageProperties);
                }

                this.pageProperties.SetProperties(this.image.ImagePages[this.currentPage].ImagePageProperties);

                if (this.pageMetadata == null)
                {
                    this.pageMetadata = new PageMetadata(this.image.ImagePages[this.currentPage].ImagePageMetadata);
                }
                
                this.pageMetadata.SetMetadata(this.image.ImagePages[this.currentPage].ImagePageMetadata);

                if (this.pagePaperSize == null)
                {
                    this.pagePaperSize = new PagePaperSize(this.image.ImagePages[this.currentPage].ImagePagePaperSize);
                }
                
                this.pagePaperSize.SetPaperSize(this.image.ImagePages[this.currentPage].ImagePagePaperSize);
            }
        }

        private bool IsPointInImage(Point startpoint)
        {
            // Without a recorded visible area, every point counts as inside.
            if (this.visibleArea == null)
            {
                return true;
            }

            // An axis is checked only when the image control is larger than the scroll viewer on
            // that axis. Where the whole image fits, any coordinate on that axis passes.
            if (this.pageImage.ActualWidth > this.scrollViewer.ActualWidth)
            {
                if (startpoint.X < this.visibleArea.Left)
                {
                    return false;
                }

                if (startpoint.X > this.visibleArea.Right)
                {
                    return false;
                }
            }

            if (this.pageImage.ActualHeight > this.scrollViewer.ActualHeight)
            {
                if (startpoint.Y < this.visibleArea.Top)
                {
                    return false;
                }

                if (startpoint.Y > this.visibleArea.Bottom)
                {
                    return false;
                }
            }

            return true;
        }

        private void SelectionMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (this.isSelecting == false)
            {
                if (this.selectionArgs != null)
                {
                    this.selectionArgs = null;
                }

                // A new args object is created for each drag. The visible area is recorded in
                // canvas coordinates from the scroll offsets and viewport size, which is what
                // IsPointInImage compares points against.
                this.selectionArgs = new SelectionEventArgs(new Point(0, 0), new Size(0, 0));
                this.visibleArea.Left = this.scrollViewer.HorizontalOffset;
                this.visibleArea.Right = this.visibleArea.Left + this.scrollViewer.ViewportWidth;
                this.visibleArea.Top = this.scrollViewer.VerticalOffset;
                this.visibleArea.Bottom = this.visibleArea.Top + this.scrollViewer.ViewportHeight;

                this.mouseDownPoint = e.GetPosition(this.imageCanvas);

                if (this.IsPointInImage(this.mouseDownPoint))
                {
                    // Both corners are the press point here, so the starting size is zero. The
                    // start position is converted to image units: a press at (300, 200) with zoom
                    // 2 is stored as (150, 100).
                    Size selectionSize = new Size(Math.Abs(this.mouseDownPoint.X - this.mouseDownPoint.X) / this.zoomLevel, Math.Abs(this.mouseDownPoint.Y - this.mouseDownPoint.Y) / this.zoomLevel);

                    this.selectionArgs.StartSelectionLocation = new Point(this.mouseDownPoint.X / this.zoomLevel, this.mouseDownPoint.Y / this.zoomLevel);
                    this.selectionArgs.SelectionSize = selectionSize;

                    // Listeners hear about the start only when the press lands inside the visible
                    // image. Presses outside leave isSelecting false, so the move and up handlers
                    // ignore the drag.
                    if (this.selectionStartedHandler != null)
                    {
                        this.selectionStartedHandler(this, this.selectionArgs);
                    }

                    this.isSelecting = true;
                    // Capturing the mouse keeps move and up events coming to this control even
                    // when the pointer leaves it during the drag.
                    this.CaptureMouse();
                }
            }
        }

        private void SelectionMouseMove(MouseEventArgs e)
        {
            if (this.isSelecting && this.IsPointInImage(e.GetPosition(this.imageCanvas)))
            {
                Point endpoint = e.GetPosition(this.imageCanvas);

                // Builds a normalized rectangle from the press point and the current point,
                // whatever the drag direction. Example: press (300, 200), current (100, 260), zoom
                // 2 gives location (50, 100) and size (100, 30).
                Size selectionSize = new Size(Math.Abs(this.mouseDownPoint.X - endpoint.X) / this.zoomLevel, Math.Abs(this.mouseDownPoint.Y - endpoint.Y) / this.zoomLevel);
                Point selectionLocation = new Point(Math.Min(this.mouseDownPoint.X, endpoint.X) / this.zoomLevel, Math.Min(this.mouseDownPoint.Y, endpoint.Y) / this.zoomLevel);

                if (this.selectionArgs == null)
                {
                    this.selectionArgs = new SelectionEventArgs(selectionLocation, selectionSize);
                }
                else
                {
                    this.selectionArgs.SelectionSize = selectionSize;
                    this.selectionArgs.StartSelectionLocation = selectionLocation;
                }

                // A rectangle is drawn only when a selection type is active and both sides exceed
                // handleSize in image units. Smaller drags still update selectionArgs.
                if (this.selectionType != ICSelectionType.None)
                {
                    if (this.selectionArgs.SelectionSize.Width > this.handleSize)
                    {
                        if (this.selectionArgs.SelectionSize.Height > this.handleSize)
                        {
                            this.CreateSelectionRectangle();
                        }
                    }
                }

                // The selection handler fires on every qualifying move, whether or not a rectangle
                // was drawn.
                if (this.selectionHandler != null)
                {
                    this.selectionHandler(this, this.selectionArgs);
                }
            }
        }

        private void SelectionMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            // The selection acts only if a rectangle was actually drawn during the drag, which
            // means selectionShape is set.
            if (this.isSelecting && this.selectionShape != null)
            {
                if (this.selectionArgs.SelectionSize.Width > this.handleSize)
                {
                    if (this.selectionArgs.SelectionSize.Height > this.handleSize)
                    {
                        // Types other than zoom, crop and clear do nothing here, but the finished
                        // handler is still raised for them.
                        switch (this.selectionType)
                        {
                            case ICSelectionType.ZoomSelection:
                                this.ZoomToSelectedArea();
                                break;
                            case ICSelectionType.CropSelection:
                                this.CropImage();
                                break;
                            case ICSelectionType.ClearSelection:
                                this.ClearSelection();
                                break;
                        }

                        if (this.selectionFinishedHandler != null)
                        {
                            this.selectionFinishedHandler(this, this.selectionArgs);
                        }
                    }
                    else
                    {
                        // A selection no wider or taller than handleSize is removed instead of
                        // being applied.
                        this.ClearSelectionRectangle();
                    }
                }
                else
                {
                    this.ClearSelectionRectangle();
                }
            }

            // Runs for every button release, so drag state and mouse capture are always released,
            // even when no selection took place.
            this.isSelecting = false;
            this.ReleaseMouseCapture();
        }

        private void CreateSelectionRectangle()
        {
            if (this.selectionShape == null)
            {
                // The rectangle is created and added to the canvas only once per selection and
                // reused on later moves. For annotation selection it is made fully transparent,
                // otherwise it is drawn at half opacity.
                this.selectionShape = new System.Windows.Shapes.Rectangle();
                this.selectionShape.SetValue(NameProperty, StringResolver.ResolveString(-1070887906));
                this.selectionShape.Stroke = new SolidColorBrush(this.selectionStrokeColor);
                this.selectionShape.Fill = new SolidColorBrush(this.selectionFillColor);

                if (EnableSelectionType == ICSelectionType.AnnotationSelection)
                {
                    this.selectionShape.Opacity = 0;
                }
                else
                {
                    this.selectionShape.Opacity = 0.5;
                }

                this.imageCanvas.Children.Add(this.selectionShape);
            }

            // The selection is scaled back to canvas pixels so it can be clamped against the image
            // border, which is measured in pixels.
            Point selectionstartpoint = this.selectionArgs.StartSelectionLocation;
            selectionstartpoint.X = selectionstartpoint.X * this.zoomLevel;
            selectionstartpoint.Y = selectionstartpoint.Y * this.zoomLevel;

            Size selectionSize = this.selectionArgs.SelectionSize;
            selectionSize.Width = selectionSize.Width * this.zoomLevel;
            selectionSize.Height = selectionSize.Height * this.zoomLevel;

            // The top-left corner is pinned at zero, and width and height are cut so the rectangle
            // ends at the border's edge. Example: zoom 2, start x 400 and width 200 give 800 and
            // 400 pixels; with a 1000-pixel border, 800 + 400 reaches it, so the width becomes 200
            // pixels.
            if (selectionstartpoint.X <= 0)
            {
                selectionstartpoint.X = 0;
            }

            if (selectionstartpoint.Y <= 0)
            {
                selectionstartpoint.Y = 0;
            }

            if (selectionstartpoint.X + selectionSize.Width >= this.imageBorder.ActualWidth)
            {
                selectionSize.Width = this.imageBorder.ActualWidth - selectionstartpoint.X;
            }

            if (selectionstartpoint.Y + selectionSize.Height >= this.imageBorder.ActualHeight)
            {
                selectionSize.Height = this.imageBorder.ActualHeight - selectionstartpoint.Y;
            }

            this.selectionShape.Width = selectionSize.Width;
            this.selectionShape.Height = selectionSize.Height;

            Canvas.SetLeft(this.selectionShape, selectionstartpoint.X);
            Canvas.SetTop(this.selectionShape, selectionstartpoint.Y);

            // The clamped values are turned back into image units and written into selectionArgs,
            // so zoom, crop and listeners work on the clamped area. In the example above, the
            // 200-pixel width is stored as 100.
            selectionstartpoint.X = selectionstartpoint.X / this.zoomLevel;
            selectionstartpoint.Y = selectionstartpoint.Y / this.zoomLevel;

            selectionSize.Width = selectionSize.Width / this.zoomLevel;
            selectionSize.Height = selectionSize.Height / this.zoomLevel;

            this.selectionArgs.StartSelectionLocation = selectionstartpoint;
            this.selectionArgs.SelectionSize = selectionSize;

            // hasSelection is set once a rectangle has been drawn.
            this.hasSelection = true;
        }

        private void ZoomToSelectedArea()
        {
            if (this.IsReadyToSelect() && this.selectionShape != null)
            {
                // The start is read before zoomLevel changes, because it is in image units and
                // must be multiplied by the new zoom.
                double horizontalstartpoint = this.selectionArgs.StartSelectionLocation.X;
                double verticalstartpoint = this.selectionArgs.StartSelectionLocation.Y;
                
                // Picks the largest zoom at which the whole selection fits in the root grid.
                // Example: a 800x600 grid and a 200x100 selection give min(4, 6) = 4.
                this.zoomLevel = Math.Min(this.rootGrid.ActualWidth / this.selectionArgs.SelectionSize.Width, this.rootGrid.ActualHeight / this.selectionArgs.SelectionSize.Height);

                this.ShowCurrentPage();
                // The layout is updated first so the scroll viewer knows the new content size.
                // Otherwise the offsets below could be clamped to the old extent.
                this.scrollViewer.UpdateLayout();
                this.scrollViewer.ScrollToHorizontalOffset(horizontalstartpoint * this.zoomLevel);
                this.scrollViewer.ScrollToVerticalOffset(verticalstartpoint * this.zoomLevel);

                this.ResetSelection();

                // The fit mode is set to None so a later fit doesn't override the zoom chosen
                // here.
                this.imageFit = ICImageFit.None;
            }
        }

        private void HandPanMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Positions are taken relative to the scroll viewer, not the canvas, so scrolling
            // during the pan doesn't move the reference point.
            Point displayHandStartPoint = e.GetPosition(this.scrollViewer);

            // Panning starts only when the press is left of the viewport's right edge. Presses at
            // or beyond it leave isPanning unchanged, though the offsets below are still recorded.
            if (displayHandStartPoint.X < this.scrollViewer.ViewportWidth)
            {
                this.isPanning = true;
            }

            this.panStartOffset.Y = this.scrollViewer.VerticalOffset;
            this.panStartOffset.X = this.scrollViewer.HorizontalOffset;

            Point handPanpoint = e.GetPosition(this.scrollViewer);

            this.panStartPoint.Y = handPanpoint.Y;
            this.panStartPoint.X = handPanpoint.X;
            this.panOffset.Y = this.panStartOffset.Y;
            this.panOffset.X = this.panStartOffset.X;
        }

        private void HandPanMouseMove(MouseEventArgs e)
        {
            if (this.isPanning)
            {
                // The new offset is the starting offset plus how far the pointer moved, in the
                // opposite direction. Example: start offset 100, press at y 300, pointer now at
                // 250 gives 150, so the content follows the pointer.
                this.panOffset.Y = this.panStartPoint.Y - e.GetPosition(this.scrollViewer).Y + this.panStartOffset.Y;
                this.panOffset.X = this.panStartPoint.X - e.GetPosition(this.scrollViewer).X + this.panStartOffset.X;

                this.scrollViewer.ScrollToVerticalOffset(this.panOffset.Y);
                this.scrollViewer.ScrollToHorizontalOffset(this.panOffset.X);
            }
        }

        private void HandPanMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            this.isPanning = false;
        }

        private void MagnifyingMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The lens is shown and the page dimmed to half opacity while the button is held. The
            // up handler restores both.
            this.magnifierImage.Visibility = Visibility.Visible;

            this.pageImage.Opacity = 0.5;

            Point displayMagnifyingStartPoint = e.GetPosition(this.imageCanvas);

            this.MoveMagnifier(displayMagnifyingStartPoint);
        }

        private void MagnifyingMouseMove(MouseEventArgs e)
        {
            Point displayMagnifyingStartPoint = e.GetPosition(this.imageCanvas);

            this.MoveMagnifier(displayMagnifyingStartPoint);
        }

        private void MagnifyingMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            this.pageImage.Opacity = 1;

            this.magnifierImage.Visibility = Visibility.Collapsed;
        }

        private void CreateMagnifier()
        {
            // Only one magnifier exists at a time. RemoveMagnifier nulls it so the next call
            // builds a fresh one from the current page source.
            if (this.magnifierImage != null)
            {
                return;
            }

            this.magnifierImage = new Image();
            this.magnifierImage.Visibility = Visibility.Collapsed;
            this.magnifierImage.Width = this.pageImage.Width;
            this.magnifierImage.Height = this.pageImage.Height;
            // The lens is not hit-test visible, so mouse events keep going to the page beneath it.
            this.magnifierImage.IsHitTestVisible = false;
            this.magnifierImage.Source = this.pageImage.Source;

            // The copy of the page image is enlarged by magnifierScale and clipped to a circle of
            // magnifierRadius, so only a round patch of the enlarged image shows.
            ScaleTransform transform = new ScaleTransform();
            transform.ScaleX = this.magnifierScale;
            transform.ScaleY = this.magnifierScale;

            this.magnifierImage.RenderTransform = transform;

            this.magnifierClip = new EllipseGeometry();

            this.magnifierClip.RadiusX = this.magnifierRadius;
            this.magnifierClip.RadiusY = this.magnifierRadius;

            this.magnifierImage.Clip = this.magnifierClip;

            this.imageCanvas.Children.Add(this.magnifierImage);
        }

        private void RemoveMagnifier()
        {
            if (this.magnifierImage != null)
            {
                // The source is detached and the element removed from the canvas before the
                // references are dropped.
                this.magnifierImage.Source = null;

                this.imageCanvas.Children.Remove(this.magnifierImage);

                if (this.magnifierClip != null)
                {
                    this.magnifierClip = null;
                }

                this.magnifierImage = null;
            }
        }

        private void MoveMagnifier(Point point)
        {
            // Needs CreateMagnifier to have run first, since it uses magnifierClip and
            // magnifierImage directly. The clip centre follows the point, and the lens image is
            // shifted by the negative point.
            this.magnifierClip.Center = new Point(point.X, point.Y);

            this.magnifierImage.SetValue(Canvas.LeftProperty, -point.X);
            this.magnifierImage.SetValue(Canvas.TopProperty, -point.Y);
        }

        private void TextSelectionMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A new text drag starts with no anchor, current or previous line and no first word.
            this.currentLineIndex = -1;
            this.previousLineIndex = -1;
            this.anchorLineIndex = -1;
            this.firstWordIndex = -1;

            // The selected-word list is reused and emptied when it exists, and only created when
            // ResetSelection or an earlier state left it null.
            if (this.searchWordList == null)
            {
                this.searchWordList = new ICImageWordList();
            }
            else
            {
                this.searchWordList.Clear();
            }

            this.ToggleWordSelectionAt(this.image.ImagePages[this.currentPage].PageWordList, -1, -1);

            this.lastSelectionArgs = new SelectionEventArgs(new Point(0, 0), new Size(0, 0));
            this.visibleArea.Left = this.scrollViewer.HorizontalOffset;
            this.visibleArea.Right = this.visibleArea.Left + this.scrollViewer.ViewportWidth;
            this.visibleArea.Top = this.scrollViewer.VerticalOffset;
            this.visibleArea.Bottom = this.visibleArea.Top + this.scrollViewer.ViewportHeight;

            // The visible area and press point are recorded as for area selection, but no
            // rectangle is drawn and no start handler is raised.
            this.mouseDownPoint = e.GetPosition(this.imageCanvas);

            if (this.IsPointInImage(this.mouseDownPoint))
            {
                // The start is stored in image units, and dragging is enabled only when the press
                // lands inside the visible image.
                this.lastSelectionArgs.StartSelectionLocation = new Point(this.mouseDownPoint.X / this.zoomLevel, this.mouseDownPoint.Y / this.zoomLevel);
                this.isSelecting = true;
                this.CaptureMouse();
            }
        }

        private void TextSelectionMouseMove(MouseEventArgs e)
        {
            if (this.isSelecting && this.IsPointInImage(e.GetPosition(this.imageCanvas)))
            {
                Point endpoint = e.GetPosition(this.imageCanvas);

                // Uses the same normalized rectangle as SelectionMouseMove. On every move it hands
                // that rectangle to SelectWordsInArea for the current page's words.
                Size selectionSize = new Size(Math.Abs(this.mouseDownPoint.X - endpoint.X) / this.zoomLevel, Math.Abs(this.mouseDownPoint.Y - endpoint.Y) / this.zoomLevel);
                Point selectionLocation = new Point(Math.Min(this.mouseDownPoint.X, endpoint.X) / this.zoomLevel, Math.Min(this.mouseDownPoint.Y, endpoint.Y) / this.zoomLevel);

                if (this.lastSelectionArgs == null)
                {
                    this.lastSelectionArgs = new SelectionEventArgs(selectionLocation, selectionSize);
                }
                else
                {
                    this.lastSelectionArgs.SelectionSize = selectionSize;
                    this.lastSelectionArgs.StartSelectionLocation = selectionLocation;
                }

                this.SelectWordsInArea(this.image.ImagePages[this.currentPage].PageWordList, this.lastSelectionArgs);
            }
        }

        private void TextSelectionMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            if (this.isSelecting)
            {
                // The completed handler is raised only when at least one word was selected and a
                // handler is attached.
                if (this.searchWordList != null)
                {
                    if (this.searchWordList.Count > 0)
                    {
                        if (this.textSelectionCompletedHandler != null)
                        {
                            // Words are ordered by line. LINQ's OrderBy keeps words on the same
                            // line in the order they were collected.
                            List<ICImageWordItem> selectedTextList = this.searchWordList.ICImageWordItems.OrderBy(selectedline => selectedline.LineIndex).ToList();
                            ICImageWordList tempWordList = new ICImageWordList();

                            int line = 0;

                            foreach (var item in selectedTextList)
                            {
                                if (item.LineIndex != line)
                                {
                                    line = item.LineIndex;

                                    if (!string.IsNullOrEmpty(tempWordList.ImageFormatedText))
                                    {
                                        tempWordList.ImageFormatedText += StringResolver.ResolveString(-1070887881);
                                    }
                                }

                                // Every word is followed by the resolved word separator and also
                                // added to the result list.
                                tempWordList.ImageFormatedText = tempWordList.ImageFormatedText + item.Word + StringResolver.ResolveString(-1070887876);

                                tempWordList.Add(item);
                            }

                            // ImageText gets the same formatted string as ImageFormatedText.
                            tempWordList.ImageText = tempWordList.ImageFormatedText;

                            textSelectionCompletedHandler(this, tempWordList);
                        }
                    }
                }

                this.isSelecting = false;
                this.ReleaseMouseCapture();
            }
        }

        private void StartOcr()
        {
            if (this.IsReadyToSelect())
            {
                // OCR is started only when the current page has no word list or no words. A page
                // that already has words just gets the I-beam cursor for text selection.
                if (this.image.ImagePages[this.currentPage].PageWordList == null || this.image.ImagePages[this.currentPage].PageWordList.ICImageWordItems == null || this.image.ImagePages[this.currentPage].PageWordList.ICImageWordItems.Count == 0)
                {
                    this.ocrPageType = ICImageOCRPageType.SelectedPage;
                    // OCR runs on the selected page only, with the stored language and type, and
                    // the busy flag is set after the request is issued.
                    this.OCRImage(this.ocrLanguage, this.ocrType, this.ocrPageType);

                    this.isOcrBusy = true;
                }
                else
                {
                    this.Cursor = Cursors.IBeam;
                }
            }
        }

        private void SelectWordsInArea(CyraNia.Imaging.ICImageWordList imgWords, SelectionEventArgs imgSelectationEventArgs)
        {
            // A page without a word list selects nothing.
            if (imgWords == null)
            {
                return;
            }

            foreach (CyraNia.Imaging.ICImageWordItem word in imgWords)
            {
                // Each word box is padded by 2 in width and height. Boxes from non-OCR sources are
                // scaled from 72 per inch to PDFViewDPISize with integer maths, multiplying before
                // dividing. Example: X 144 at 96 DPI gives 144 * 96 / 72 = 192.
                IntQuad rect = new IntQuad(word.X, word.Y, word.Width + 2, word.Height + 2);

                if (!imgWords.IsOCRSource)
                {
                    rect.Left = rect.Left * (int)this.PDFViewDPISize / 72;
                    rect.Top = rect.Top * (int)this.PDFViewDPISize / 72;
                    rect.Width = rect.Width * (int)this.PDFViewDPISize / 72;
                    rect.Height = rect.Height * (int)this.PDFViewDPISize / 72;
                }
                else
                {
                    // OCR boxes stay in their own units and get 2 more width, 4 in total.
                    rect.Width = rect.Width + 2;
                }

                Point point = imgSelectationEventArgs.StartSelectionLocation;

                // The right and bottom edges of the drag rectangle are rounded to integers with
                // Convert.ToInt32, which rounds halves to even, before they are compared with the
                // integer box.
                double x = point.X + imgSelectationEventArgs.SelectionSize.Width;

                int right = Convert.ToInt32(x);
                point = imgSelectationEventArgs.StartSelectionLocation;

                double y = point.Y + imgSelectationEventArgs.SelectionSize.Height;

                int bottom = Convert.ToInt32(y);

                // Words whose top is below the drag's bottom edge are skipped.
                if (bottom < rect.Top)
                {
                    continue;
                }

                // Only words whose vertical span contains the drag's bottom edge take part. The
                // first such word fixes the anchor, current and previous line.
                if (bottom <= rect.Top + rect.Height)
                {
                    if (this.currentLineIndex == -1)
                    {
                        this.previousLineIndex = word.LineIndex;
                        this.currentLineIndex = this.previousLineIndex;
                        this.anchorLineIndex = this.currentLineIndex;
                    }

                    // When the right edge falls inside this word, its index is kept as the first
                    // word of the drag, unless one is already set. If the word is already selected
                    // on the current line, it is toggled first. Its line is then selected up to
                    // the right edge.
                    if (right >= rect.Left && right <= rect.Left + rect.Width)
                    {
                        if (this.firstWordIndex == -1)
                        {
                            this.firstWordIndex = word.WordIndex;
                        }

                        if (word.IsSelected && this.currentLineIndex == word.LineIndex)
                        {
                            this.ToggleWordSelectionAt(imgWords, word.LineIndex, word.WordIndex);
                        }

                        this.SelectWordsInRange(imgWords, word.LineIndex, word.LineIndex, right);
                    }

                    // Reaching a word on another line moves the current line into previous,
                    // selects across both lines up to the right edge, and ends processing for this
                    // move.
                    if (this.currentLineIndex != word.LineIndex)
                    {
                        this.previousLineIndex = this.currentLineIndex;
                        this.currentLineIndex = word.LineIndex;

                        this.SelectWordsInRange(imgWords, this.previousLineIndex, this.currentLineIndex, right);

                        return;
                    }
                }
            }
        }
    }
}
#pragma warning restore 1591
