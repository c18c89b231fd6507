/*
 * Exposes the control's public events through accessors over private delegate fields, draws the
 * current page, and applies messages that deliver whole images or single pages. Messages write
 * pages into image.ImagePages, reset or keep currentPage, re-run HookImageEvents and raise the
 * matching handlers. ShowCurrentPage reads image.ImagePages[currentPage] and zoomLevel to size the
 * border, canvas and image element, then decodes the page's PageConversionStream into a reused
 * bitmapImage. The page handlers index into image, so a message carrying an ImageObject has to be
 * handled before page-only messages. Calling ShowCurrentPage before the control is ready shows a
 * placeholder bitmap instead of a page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Input;
using System.IO;
using System.Windows.Media;
using System.Windows.Markup;
using System.ComponentModel;
using CyraNia.Imaging;
using CyraNia.Imaging.Contracts;
using CyraNia.SL.Utilities;

namespace CyraNia.SL.Imaging
{
    /// <summary>
    /// User-controller that displays images and image files supported by CyraNia.
    /// </summary>
    public partial class ImgEdit : Control, IDisposable
    {
        #region Custom Events

        /// <summary>
        /// Occurs when a image selection is started.
        /// </summary>
        [CategoryAttribute("ImgEdit")]
        [DescriptionAttribute("Occurs when a image selection is started.")]
        public event SelectionStartedEventHandler SelectionStarted
        {
            // Each event keeps its subscribers in a private delegate field that the code invokes
            // directly; in this file every call first checks the field for null, so an event with
            // no subscribers is skipped.
            add { selectionStartedHandler += value; }
            remove { selectionStartedHandler -= value; }
        }
        
        /// <summary>
        /// Occurs when a image selection is in progress.
        /// </summary>

        [CategoryAttribute("ImgEdit"),
        DescriptionAttribute("Occurs when a image selection is in progress.")]
        public event SelectionEventHandler SelectionChanged
        {
            add { selectionHandler += value; }
            remove { selectionHandler -= value; }
        }
        
        /// <summary>
        /// Occurs when a image selection is completed.
        /// </summary>
        [CategoryAttribute("ImgEdit")]
        [DescriptionAttribute("Occurs when a image selection is completed.")]
        public event SelectionFinishedEventHandler SelectionFinished
        {
            add { selectionFinishedHandler += value; }
            remove { selectionFinishedHandler -= value; }
        }

        /// <summary>
        /// Occurs in every successful completed page OCR.
        /// </summary>
        [CategoryAttribute("ImgEdit")]
        [DescriptionAttribute("Occurs in every successful completed page OCR.")]
        public event OCRCompletedEventHandler OCRCompleted
        {
            add { ocrCompletedHandler += value; }
            remove { ocrCompletedHandler -= value; }
        }
        
        /// <summary>
        /// Occurs in every successful completed page zone OCR.
        /// </summary>
        [CategoryAttribute("ImgEdit")]
        [DescriptionAttribute("Occurs in every successful completed page zone OCR.")]
        public event OCRZoneCompletedEventHandler OCRZoneCompleted
        {
            add { ocrZoneCompletedHandler += value; }
            remove { ocrZoneCompletedHandler -= value; }
        }
        
        /// <summary>
        /// Occurs in every completed page text search.
        /// </summary>
        [CategoryAttribute("ImgEdit")]
        [DescriptionAttribute("Occurs in every completed page text search.")]
        public event TextSearchCompletedEventHandler TextSearchCompleted
        {
            add { textSearchCompletedHandler += value; }
            remove { textSearchCompletedHandler -= value; }
        }
        
        /// <summary>
        /// Occurs in every completed page text selection.
        /// </summary>
        [CategoryAttribute("ImgEdit")]
        [DescriptionAttribute("Occurs in every completed page text selection.")]
        public event TextSelectionCompletedEventHandler TextSelectionCompleted
        {
            add { textSelectionCompletedHandler += value; }
            remove { textSelectionCompletedHandler -= value; }
        }

        /// <summary>
        /// Occurs every time a user clicks the left mouse button in image area.
        /// </summary>
        public event MouseButtonEventHandler MouseLeftButtonDown
        {
            // Because this event has the same name as the inherited UIElement.MouseLeftButtonDown,
            // callers holding an ImgEdit reference attach here, to mouseLeftButtonDownHandler,
            // while a UIElement-typed reference still reaches the base event.
            add { mouseLeftButtonDownHandler += value; }
            remove { mouseLeftButtonDownHandler -= value; }
        }
        
        /// <summary>
        /// Occurs every time one error is raised.
        /// </summary>
        [CategoryAttribute("ImgEdit")]
        [DescriptionAttribute("Occurs every time one error is raised.")]
        public event ErrorOccurredEventHandler ErrorOccurred
        {
            add { errorOccurredHandler += value; }
            remove { errorOccurredHandler -= value; }
        }

        /// <summary>
        /// Occurs in every processed item long work.
        /// </summary>
        [CategoryAttribute("ImgEdit")]
        [DescriptionAttribute("Occurs in every processed item long work.")]
        public event WorkingProgressEventHandler WorkingProgress
        {
            // Subscribers receive the sender, the total page count and the position just
            // processed, as raised by HandleImageMessage and HandlePageMessage for long-work
            // messages.
            add { workingProgressHandler += value; }
            remove { workingProgressHandler -= value; }
        }

        /// <summary>
        /// Occurs in every start process long work.
        /// </summary>
        [CategoryAttribute("ImgEdit")]
        [DescriptionAttribute("Occurs in every start process long work.")]
        public event WorkingStartedEventHandler WorkingStarted
        {
            add { workingStartedHandler += value; }
            remove { workingStartedHandler -= value; }
        }

        /// <summary>
        /// Occurs in every finished process long work.
        /// </summary>
        [CategoryAttribute("ImgEdit")]
        [DescriptionAttribute("Occurs in every finished process long work.")]
        public event WorkingFinishedEventHandler WorkingFinished
        {
            // HandlePageUpdatedMessage raises this when the updated page is not the current one,
            // or when the message carries no page stream.
            add { workingFinishedHandler += value; }
            remove { workingFinishedHandler -= value; }
        }

        /// <summary>
        /// Occurs every changed connection status.
        /// </summary>
        [CategoryAttribute("ImgEdit")]
        [DescriptionAttribute("Occurs every changed connection status.")]
        public event ConnectionStatusChangedEventHandler ConnectionStatusChanged
        {
            add { connectionStatusChangedHandler += value; }
            remove { connectionStatusChangedHandler -= value; }
        }

        /// <summary>
        /// Occurs every successfully server response for folder content files list.
        /// </summary>
        [CategoryAttribute("ImgEdit")]
        [DescriptionAttribute("Occurs every successfully server response for folder content files list.")]
        public event ServerFilesListedCompletedEventHandler ServerFilesListedCompleted
        {
            add { serverFilesListedHandler += value; }
            remove { serverFilesListedHandler -= value; }
        }

        /// <summary>
        /// Occurs every client cached image page.
        /// </summary>
        [CategoryAttribute("ImgEdit")]
        [DescriptionAttribute("Occurs every client cached image page.")]
        public event PageCachedDelegate PageCached
        {
            add { pageCachedHandler += value; }
            remove { pageCachedHandler -= value; }
        }

        #endregion

        #region UI

        /// <summary>
        /// Full redraw: resizes and also re-decodes the current page's bitmap.
        /// </summary>
        private void ShowCurrentPage()
        {
            ShowCurrentPage(true);
        }
        
        /// <summary>
        /// When IsReadyToSelect fails, nothing is sized and the placeholder is shown instead; with
        /// setSource false, only sizes and scroll offsets change and the page image is left without
        /// a Source.
        /// </summary>
        private void ShowCurrentPage(bool setSource)
        {
            if (IsReadyToSelect())
            {
                if (imageBorder != null)
                {
                    imageBorder.Visibility = Visibility.Visible;
                    imageBorder.Opacity = 1.0;
                }

                //Calc internal render width for auto zoom
                pageWidth = System.Convert.ToInt32(image.ImagePages[currentPage].ImagePageProperties.Width * zoomLevel);
                // The scaled page size; for a 1000 x
                // 1400 page at zoomLevel 0.5 the page renders at 500 x 700, and every size set
                // below follows from these two values.
                pageHeight = System.Convert.ToInt32(image.ImagePages[currentPage].ImagePageProperties.Height * zoomLevel);

                // The border starts at the scaled page size and only grows below when a visible
                // border color is set.
                imageBorder.Width = pageWidth;
                imageBorder.Height = pageHeight;

                // paint the image border
                if (borderColor != Colors.Transparent)
                {
                    // With thickness 1 the border gains 4 in each direction, so a 500 x 700 page
                    // gets a 504 x 704 border while the canvas and image stay 500 x 700.
                    imageBorder.BorderThickness = new Thickness(1);

                    imageBorder.Width += imageBorder.BorderThickness.Top * 4;
                    imageBorder.Height += imageBorder.BorderThickness.Top * 4;
                }
                
                // The brush is set even for a transparent color, which leaves the border
                // invisible; the thickness is not changed on that path.
                imageBorder.BorderBrush = new SolidColorBrush(borderColor);

                imageCanvas.Width = pageWidth;
                imageCanvas.Height = pageHeight;

                pageImage.Width = pageWidth;
                pageImage.Height = pageHeight;

                //Restore scroll offset updating, mainly when changes zoom factor 
                if (scrollViewer.HorizontalOffset > 0)
                {
                    // The offset is rescaled by the ratio of the new page width to the extent from
                    // the last layout; an offset of 300 in a 1000-wide extent becomes 600 when the
                    // page is now 2000 wide. Offsets of zero are left untouched.
                    scrollViewer.ScrollToHorizontalOffset(scrollViewer.HorizontalOffset * pageWidth / scrollViewer.ExtentWidth);
                }
                
                if (scrollViewer.VerticalOffset > 0)
                {
                    scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset * pageHeight / scrollViewer.ExtentHeight);
                }
                // End restoration

                if (pageImage.Source !=null) pageImage.Source = null;

                // Only this branch assigns a new Source and raises pageRepaintedHandler; the
                // source was cleared just above in either case.
                if (setSource)
                {
                    if (bitmapImage == null)
                    {
                        bitmapImage = new BitmapImage();
                    }

                    // With no create options, SetSource decodes the bitmap while the stream is
                    // still open, before the using block disposes it.
                    bitmapImage.CreateOptions = BitmapCreateOptions.None;

                    using (MemoryStream m_ImagePage = new MemoryStream(image.ImagePages[currentPage].PageConversionStream))
                    {
                        bitmapImage.SetSource(m_ImagePage);
                        pageImage.Source = bitmapImage;
                    }

                    // Update the shape zone selection rendered
                    if (selectionShape != null)
                    {
                        // The selection is kept in unzoomed page coordinates and scaled here; a
                        // start of (100, 40) and a size of 200 x 50 at zoomLevel 0.5 draw at left
                        // 50, top 20 as a 100 x 25 shape.
                        Point p = selectionArgs.StartSelectionLocation;

                        p.X = p.X * zoomLevel;
                        p.Y = p.Y * zoomLevel;

                        Canvas.SetLeft(selectionShape, p.X);
                        Canvas.SetTop(selectionShape, p.Y);

                        selectionShape.Width = selectionArgs.SelectionSize.Width * zoomLevel;
                        selectionShape.Height = selectionArgs.SelectionSize.Height * zoomLevel;
                    }

                    // Raise visual render complete event, for external process, mainly fit options
                    if (pageRepaintedHandler != null) pageRepaintedHandler(this);
                }
            }
            else
            {
                // Reached whenever IsReadyToSelect returns false.
                ShowPlaceholder();
            }
        }

        /// <summary>
        /// Loads the embedded not-loaded image into the shared bitmapImage and zeroes the sizes of
        /// the three elements ShowCurrentPage sizes; nothing happens while pageImage is null.
        /// </summary>
        private void ShowPlaceholder()
        {
            if (pageImage != null)
            {
                if (bitmapImage == null)
                {
                    bitmapImage = new BitmapImage();
                }

                bitmapImage.CreateOptions = BitmapCreateOptions.None;
                
                using (MemoryStream notLoadedImage = new MemoryStream(Helper.GetResourceObject("DorreVel_U70SL.AppResources.ImageNotLoaded.png", "CyraNia.SL.AppResources")))
                {
                    bitmapImage.SetSource(notLoadedImage);
                    pageImage.Source = bitmapImage;
                }
                // Zero sizes drop the earlier page dimensions, so no stale page size stays in the
                // layout.
                imageBorder.Width = 0;
                imageBorder.Height = 0;
                imageCanvas.Width = 0;
                imageCanvas.Height = 0;
                pageImage.Width = 0;
                pageImage.Height = 0;
            }
        }
        #endregion

        #region Manage Events
        
        /// <summary>
        /// Manage the on image file load completed event.
        /// </summary>
        /// <param name="loadCompleteEvent"></param>
        private void HandleImageMessage(MessageData loadCompleteEvent)
        {
            // The message's count is taken even when it carries neither an image nor a page.
            pageCount = loadCompleteEvent.PageCount;

            // A new image object replaces the current one and moves the view back to the first
            // page, whose display is announced at once.
            if (loadCompleteEvent.ImageObject != null)
            {
                image = loadCompleteEvent.ImageObject;
                image.ImagePagesCount = pageCount;
                currentPage = 0;
                if (pageDisplayedHandler != null) pageDisplayedHandler(this, 0);
            }

            // Outlines are copied only when the message carries an image object.
            if (loadCompleteEvent.ImageObject != null) CopyOutlines(loadCompleteEvent.ImageObject.ImageOutline);

            if (loadCompleteEvent.ImagePage != null)
            {
                // Update the page count (for incremental load)
                image.ImagePagesCount = pageCount;
                int pagePos = loadCompleteEvent.ImagePage.PagePosition;

                // Add appends, so a page lands at index pagePos only when positions arrive in
                // order; with 3 pages held, position 3 is added as the fourth page, while position
                // 1 replaces the second.
                if (image.ImagePages.Count < pagePos + 1)
                {
                    image.ImagePages.Add(loadCompleteEvent.ImagePage);
                }
                else
                {
                    image.ImagePages[pagePos] = loadCompleteEvent.ImagePage;
                }

                if (pagePos == 0 && pageDisplayedHandler != null) pageDisplayedHandler(this, pagePos);
                if (loadCompleteEvent.IsLongWork && workingProgressHandler != null) workingProgressHandler(this, pageCount, loadCompleteEvent.ImagePage.PagePosition);
            }

            // Runs for every image message, whether it delivered an image, a page or neither.
            HookImageEvents(image);

            // Only a local open sets the file properties and raises the page-loaded (for
            // currentPage) and image-loaded events.
            if (loadCompleteEvent.ImageEvent == MessageData.ImageEventType.OpenLocal)
            {
                imageProperties = new ImageProperties(loadCompleteEvent.ImageFileProperties);

                if (pageLoadedHandler != null) pageLoadedHandler(this, currentPage);
                if (imageLoadedHandler != null) imageLoadedHandler(this);
                
            }

            // The first message handled while connected removes the license notice; clearing both
            // fields makes this run once per panel.
            if (isConnected && licenseNoticePanel != null)
            {
                rootGrid.Children.Remove(licenseNoticePanel);
                isConnected = false;
                licenseNoticePanel = null;
            }
        }

        private void HandlePageInsertedMessage(MessageData receivedMessage)
        {
            pageCount = receivedMessage.PageCount;
            image.ImagePagesCount = pageCount;
            // Unlike an update, the page is inserted, so every page from wantedPage onward moves
            // up one index.
            int wantedPage = receivedMessage.ImagePage.PagePosition;

            // Change by refreshed page properties attributes
            image.ImagePages.Insert(wantedPage, receivedMessage.ImagePage);
            // NumberPages runs on the whole image after the shift.
            NumberPages(image);

            // Page events are re-hooked only when the insert lands on the page being shown.
            if (wantedPage == currentPage)
            {
                HookImageEvents(image);
            }
        }

        private void HandlePageUpdatedMessage(MessageData receivedMessage)
        {
            // Without a page and its stream nothing is replaced, but waiting listeners are still
            // told the work is finished.
            if (receivedMessage.ImagePage != null && receivedMessage.ImagePage.PageConversionStream != null)
            {
                int wantedPage = receivedMessage.ImagePage.PagePosition;
                
                // Copy the previous cached object of page annotations
                object prevAnnotations = image.ImagePages[wantedPage].ImageAnnotationsCache;
                object prevLayers = image.ImagePages[wantedPage].ImageLayersCache;

                // Replacing the page object would lose its cached annotations and layers, so the
                // values read just above are put back on the new object.
                image.ImagePages[wantedPage] = receivedMessage.ImagePage;
                image.ImagePages[wantedPage].ImageAnnotationsCache = prevAnnotations;
                image.ImagePages[wantedPage].ImageLayersCache = prevLayers;

                if (wantedPage == currentPage)
                {
                    HookImageEvents(image);
                    if (pageDisplayedHandler != null) pageDisplayedHandler(this, wantedPage);
                }
                else
                {
                    // Refresh thumbnails, etc.
                    image.FireSLPageChangedEvent(wantedPage);

                    // Removing before adding keeps exactly one HandlePageChange subscription no
                    // matter how many updates arrive.
                    image.SLPageChanged -= new ICImage.SLPageChangedDelegate(HandlePageChange);
                    image.SLPageChanged += new ICImage.SLPageChangedDelegate(HandlePageChange);
                    // Work-finished is raised here and in the no-stream branch, but not when the
                    // updated page is the current one.
                    if (workingFinishedHandler != null) workingFinishedHandler(this);
                }

                // Raised in both branches, with the position taken from the message.
                if (pageChangedHandler != null) pageChangedHandler(this, receivedMessage.ImagePage.PagePosition);
            }
            else
            {
                if (workingFinishedHandler != null) workingFinishedHandler(this);
            }
        }
        
        private void HandlePageMessage(MessageData loadCompleteEvent) 
        {
            pageCount = loadCompleteEvent.PageCount;
            image.ImagePagesCount = pageCount;

            // Unlike HandleImageMessage, this assumes image is already set and the message carries
            // a page.
            int pagePos = loadCompleteEvent.ImagePage.PagePosition;

            // Same append-or-replace rule as HandleImageMessage, but NumberPages runs only after
            // an append.
            if (image.ImagePages.Count < pagePos + 1)
            {
                image.ImagePages.Add(loadCompleteEvent.ImagePage);

                NumberPages(image);
            }
            else
            {
                image.ImagePages[pagePos] = loadCompleteEvent.ImagePage;
            }

            // Events are re-hooked only when the arriving page is the one on display.
            if (pagePos == currentPage) HookImageEvents(image);
            if (pagePos == 0 && pageDisplayedHandler != null) pageDisplayedHandler(this, pagePos);
            // Page-loaded fires for every page message, while page-displayed fires only for
            // position 0.
            if (pageLoadedHandler != null) pageLoadedHandler(this, pagePos);
            if (loadCompleteEvent.IsLongWork && workingProgressHandler != null) workingProgressHandler(this, pageCount, pagePos);
        }
        #endregion
    }
}
