/*
 * Scales the loaded page to fit the viewer or the parent element, moves between pages, and
 * forwards rotate, flip, mirror, auto-rotate, resize and crop requests to imageManager, either for
 * the current pageIndex or for a given page. Page changes go through displayImage. It updates
 * pageIndex and the manager's SelectedPage, calls CloseAllPages with the new index, raises the
 * loaded, displayed and navigated handlers, and re-applies the stored imageFit through FitTo when
 * a scroll viewer exists. FitTo turns viewport or parent size into displayResolution and then
 * calls DisplayImage. Each edit method first checks isBitmapLoaded(), and failures are caught and
 * reported through ErrorOccurred, then LogError, only while a handler is attached.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CyraNia.WPF.AppResources;
using CyraNia.WPF.ImgEdit;

namespace CyraNia.WPF.Imaging
{
    //Open Image Methods
    public partial class ImgEdit
    {
        #region Fit Methods

        /// <summary>
        /// Derives displayResolution as the ratio of available size to image size for the requested
        /// fit mode, then draws through DisplayImage(Repaint); nothing happens at all unless a
        /// bitmap is loaded.
        /// </summary>
        public void FitTo(ICImageFit Option, bool Repaint)
        {
            try
            {
                if (isBitmapLoaded())
                {
                    System.Drawing.Size picSize = new System.Drawing.Size();
                    int picW = 0, picH = 0;

                    // Stored before the early returns below, so the chosen mode is remembered even
                    // when this call exits without drawing, and displayImage reuses it on the next
                    // page change.
                    imageFit = Option;

                    picSize = GetImageViewerSize();
                    picW = picSize.Width;

                    picSize = GetImageViewerSize();
                    picH = picSize.Height;

                    // Without a scroll viewer the method stops here, after imageFit has been
                    // updated but before any scale is computed or DisplayImage runs.
                    if (scrollViewer == null) return;

                    // Five units are taken off each viewport dimension; a viewport under 5 in
                    // either direction goes negative and ends the call without redrawing. Example:
                    // an 805 x 605 viewport gives a budget of 800 x 600.
                    _iAdjustedViewportWidth = scrollViewer.ViewportWidth - 5;
                    _iAdjustedViewportHeight = scrollViewer.ViewportHeight - 5;
                    if ((_iAdjustedViewportWidth < 0) || (_iAdjustedViewportHeight < 0))
                        return;

                    // Each bar is set Hidden and then Auto, so both end up Auto while the ratios
                    // are computed; the ParentWidth and ParentHeight cases switch them to Hidden
                    // afterwards.
                    scrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden;
                    scrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
                    scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
                    scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;

                    // The canvas margin is reset to zero before the new scale is applied, for
                    // every fit mode.
                    ImageEditCanvas.SetValue(FrameworkElement.MarginProperty, new Thickness(0, 0, 0, 0));

                    switch (Option)
                    {
                        // BestFit uses the smaller of the width and height ratios so the whole
                        // image fits in both directions. When imageReSize_Height() is true the
                        // width budget grows by 17, and when imageReSize_Width() is true the
                        // height budget does.
                        case ICImageFit.BestFit:
                            if (imageReSize_Height())
                                _iAdjustedViewportWidth = _iAdjustedViewportWidth + 17;

                            if (imageReSize_Width())
                                _iAdjustedViewportHeight = _iAdjustedViewportHeight + 17;

                            // Example: an 800 x 600 budget and a 1600 x 900 image give min(0.5,
                            // 0.667) = 0.5; if the width budget was raised to 817 the result is
                            // min(0.511, 0.667) ≈ 0.511.
                            displayResolution = Math.Min(_iAdjustedViewportWidth / picW, _iAdjustedViewportHeight / picH);
                            break;

                        // FitToWidth sets the scale from the width alone, so the scaled height can
                        // exceed the viewport. If the image is taller than the view and
                        // imageReSize_Height() is false, 17 is taken from the width budget; if it
                        // is not taller and imageReSize_Height() is true, 17 is added. Example:
                        // 800 - 17 = 783 over a 1600-wide image gives about 0.489.
                        case ICImageFit.FitToWidth:
                            displayResolution = _iAdjustedViewportWidth / picW;

                            if (imageHeightBiggerThanView())
                            {
                                if (!imageReSize_Height())
                                    _iAdjustedViewportWidth = _iAdjustedViewportWidth - 17;
                            }
                            else
                            {
                                if (imageReSize_Height())
                                    _iAdjustedViewportWidth = _iAdjustedViewportWidth + 17;
                            }

                            displayResolution = (double)_iAdjustedViewportWidth / (double)picW;
                            break;

                        // FitToHeight has the same logic with the axes swapped:
                        // imageWidthBiggerThanView() and imageReSize_Width() decide whether 17 is
                        // taken from or added to the height budget, and the scale is that budget
                        // over picH. Example: 600 + 17 = 617 over a 900-high image gives about
                        // 0.686.
                        case ICImageFit.FitToHeight:
                            displayResolution = _iAdjustedViewportHeight / picH;

                            if (imageWidthBiggerThanView())
                            {
                                if (!imageReSize_Width())
                                    _iAdjustedViewportHeight = _iAdjustedViewportHeight - 17;
                            }
                            else
                            {
                                if (imageReSize_Width())
                                    _iAdjustedViewportHeight = _iAdjustedViewportHeight + 17;
                            }

                            displayResolution = (double)_iAdjustedViewportHeight / (double)picH;
                            break;

                        // OriginalSize always yields 1.0 (100 / 100), one display unit per image
                        // pixel, whatever the viewport size.
                        case ICImageFit.OriginalSize:
                            displayResolution = (double)System.Convert.ToDouble(100) / (double)100;
                            break;

                        // ParentWidth resizes this control to the parent's width less 5 and to a
                        // height that keeps the image's aspect ratio, less another 5. It hides
                        // both scroll bars and takes the smaller ratio. Example: a parent 805 wide
                        // and a 1600 x 900 image give a width of 800 and a percentage of 50. The
                        // height becomes 450 - 5 = 445, and the scale is min(0.5, 0.494) ≈ 0.494.
                        // With no parent, displayResolution keeps its previous value and
                        // DisplayImage still runs.
                        case ICImageFit.ParentWidth:
                            if (this.Parent != null)
                            {
                                #region Parent Width
                                // The cast yields null for a parent that is not a
                                // FrameworkElement; reading ActualWidth then throws, and the catch
                                // below reports it.
                                double dParentWidth = (this.Parent as FrameworkElement).ActualWidth - 5;

                                double dParentWdthPerc = (dParentWidth * 100) / (double)picW;

                                double dHeightParentWidthRatio = ((double)picH / 100) * dParentWdthPerc;

                                this.Width = dParentWidth;
                                this.Height = dHeightParentWidthRatio - 5;

                                scrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden;
                                scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;

                                displayResolution = Math.Min(this.Width / (double)picW, this.Height / (double)picH);
                                #endregion
                            }
                            break;
                        // ParentHeight is the same as ParentWidth with the axes swapped. Example:
                        // a parent 605 high and a 1600 x 900 image give a height of 600 and a
                        // percentage of 66.67. The width becomes 1066.7 - 5 = 1061.7, and the
                        // scale is min(0.664, 0.667) ≈ 0.664.
                        case ICImageFit.ParentHeight:
                            if (this.Parent != null)
                            {
                                #region Parent Height
                                double dParentHeigth = (this.Parent as FrameworkElement).ActualHeight - 5;

                                double dParentHgtPerc = (dParentHeigth * 100) / (double)picH;

                                double dWidthParentHeightRatio = ((double)picW / 100) * dParentHgtPerc;

                                this.Width = dWidthParentHeightRatio - 5;
                                this.Height = dParentHeigth;

                                scrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden;
                                scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;

                                displayResolution = Math.Min(this.Width / (double)picW, this.Height / (double)picH);
                                #endregion
                            }
                            break;
                    }

                    // Runs after every case, including OriginalSize and a parent-based mode with
                    // no parent, so the view is always redrawn once a scale step has been reached.
                    DisplayImage(Repaint);
                }
            }
            catch (Exception ex)
            {
                // Errors are reported and logged only when ErrorOccurred has a subscriber; with
                // none, the exception is swallowed without a log entry.
                if (ErrorOccurred != null)
                {
                    ErrorOccurred(this, StrRes.ImageOperationErrorCaption, StrRes.ImageFitProcessErrorCaption, ex.Message);
                    LogError(ex.Message);
                }
            }
        }
        #endregion

        #region Navigate Methods

        /// <summary>
        /// Steps back one page through displayImage with repaint; with no pages, or while index 0
        /// is shown, the call does nothing.
        /// </summary>
        public void PreviousPage()
        {
            if (pageCount > 0)
            {
                if (pageIndex > 0)
                    displayImage(pageIndex - 1, true);
            }
        }

        /// <summary>
        /// Steps forward one page; with no pages or at the last index (pageCount - 1) nothing
        /// happens. Example: with pageCount 3 and pageIndex 2 the view stays on page 2.
        /// </summary>
        public void NextPage()
        {
            if (pageCount > 0)
            {
                if (pageIndex < pageCount - 1)
                    displayImage(pageIndex + 1, true);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Displays a specific image page at the specified index.
        /// </summary>
        /// <param name="iPageIndex">Index of the page to display</param>
        /// <param name="Repaint">Repaint/Refresh the page after loading.</param>
        private void displayImage(int iPageIndex, bool Repaint)
        {
            // Every condition must hold: a bitmap is loaded, pageCount is positive and iPageIndex
            // lies in 0..pageCount-1 within ImagePages. Otherwise nothing changes and no handler
            // fires.
            if (isBitmapLoaded() && imageManager.ICImage.ImagePages.Count >= iPageIndex && pageCount > 0 && iPageIndex >= 0 && iPageIndex < pageCount)
            {
                #region Safe Gard
                // Records whether the index really changes, so pageNavigatedHandler fires only on
                // an actual move, while the loaded and displayed handlers also fire when the same
                // page is shown again.
                bool bSelected = false;

                if (pageIndex != iPageIndex)
                {
                    bSelected = true;
                }

                // The field and the manager's SelectedPage are set together before any handler
                // runs, so a handler reading pageIndex already sees the new page.
                imageManager.SelectedPage = pageIndex = iPageIndex;

                // Repaint is passed on as the processing state, and only then does CloseAllPages
                // receive the new index.
                SetIsProcessing(Repaint);
                imageManager.CloseAllPages(pageIndex);

                if (pageLoadedHandler != null)
                    pageLoadedHandler(this, pageIndex);

                // Re-applies the stored fit mode, always with repaint, and only when a scroll
                // viewer exists; without one the page is selected but not refitted.
                if (scrollViewer != null)
                    FitTo(imageFit, true);

                // PrepareICImageObject runs after the refit and before pageDisplayedHandler, so
                // subscribers to the displayed event come after preparation.
                PrepareICImageObject();

                if (pageDisplayedHandler != null)
                    pageDisplayedHandler(this, iPageIndex);

                if (bSelected && pageNavigatedHandler != null)
                    pageNavigatedHandler(this, iPageIndex);
                #endregion
            }
        }

        /// <summary>
        /// Finds a page by identifier and displays it at that page's PagePosition. When several
        /// pages share the identifier, the first one in ImagePages is used. A null or empty ID, no
        /// loaded bitmap or no match leaves the view unchanged. PagePosition is used directly as
        /// the index, so displayImage ignores a position outside 0..pageCount-1.
        /// </summary>
        private void SelectedPageIndex(string PageID)
        {
            int iSelectedImagePageNumber = -1;

            if (!string.IsNullOrEmpty(PageID))
            {
                if (isBitmapLoaded())
                {
                    IEnumerable<CyraNia.Imaging.ICImage.ICImagePage> Pages = imageManager.ICImage.ImagePages.Where(s => s.PageIdentifier == PageID);

                    if (Pages != null && Pages.Count() > 0)
                    {
                        iSelectedImagePageNumber = Pages.First().PagePosition;

                        displayImage(iSelectedImagePageNumber, true);
                    }
                }
            }
        }

        /// <summary>
        /// Selects a page with the same guard, index update and handler order as displayImage, but
        /// without setting the processing state, calling CloseAllPages or running FitTo.
        /// </summary>
        private void SelectedPageIndex(int iPageIndex)
        {
            if (isBitmapLoaded() && imageManager.ICImage.ImagePages.Count >= iPageIndex && pageCount > 0 && iPageIndex >= 0 && iPageIndex < pageCount)
            {
                bool bSelected = false;

                if (pageIndex != iPageIndex)
                {
                    bSelected = true;
                }

                imageManager.SelectedPage = pageIndex = iPageIndex;

                if (pageLoadedHandler != null)
                    pageLoadedHandler(this, pageIndex);

                PrepareICImageObject();

                if (pageDisplayedHandler != null)
                    pageDisplayedHandler(this, iPageIndex);

                if (bSelected && pageNavigatedHandler != null)
                    pageNavigatedHandler(this, iPageIndex);
            }
        }

        #endregion

        #region Image Processing Functions - Rotate Left/Right, Flip, Mirror

        /// <summary>
        /// Rotates the current page through the manager with false as the last argument;
        /// RotateLeftAsync differs only by passing true and by its error caption. The processing
        /// state is set before the call, so it is already on if the call throws.
        /// </summary>
        public void RotateLeft()
        {
            if (isBitmapLoaded())
            {
                SetIsProcessing(true);

                try
                {
                    imageManager.RotateLeft(pageIndex, false);
                }
                catch (Exception ex)
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred(this, StrRes.ImageOperationErrorCaption, StrRes.RotateLeftErrorCaption, ex.Message);
                        LogError(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Same steps as RotateLeft, with true passed to imageManager.RotateLeft.
        /// </summary>
        public void RotateLeftAsync()
        {
            if (isBitmapLoaded())
            {
                SetIsProcessing(true);

                try
                {
                    imageManager.RotateLeft(pageIndex, true);
                }
                catch (Exception ex)
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred(this, StrRes.ImageOperationErrorCaption, StrRes.RotateLeftErrorAsyncCaption, ex.Message);
                        LogError(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Rotates the current page the other way with the same guard, processing state and single
        /// manager call; the last argument is false here and true in RotateRightAsync.
        /// </summary>
        public void RotateRight()
        {
            if (isBitmapLoaded())
            {
                SetIsProcessing(true);

                try
                {
                    imageManager.RotateRight(pageIndex, false);
                }
                catch (Exception ex)
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred(this, StrRes.ImageOperationErrorCaption, StrRes.RotateRightErrorCaption, ex.Message);
                        LogError(ex.Message);
                    }
                }
            }
        }

        public void RotateRightAsync()
        {
            if (isBitmapLoaded())
            {
                SetIsProcessing(true);

                try
                {
                    imageManager.RotateRight(pageIndex, true);
                }
                catch (Exception ex)
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred(this, StrRes.ImageOperationErrorCaption, StrRes.RotateRightErrorAsyncCaption, ex.Message);
                        LogError(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Rotates the current page by Angle with PreserveEdges fixed at false. Angle is passed to
        /// RotatePage unchecked, and the fourth argument is false here and true in RotateAsync.
        /// </summary>
        public void Rotate(float Angle)
        {
            if (isBitmapLoaded())
            {
                SetIsProcessing(true);

                try
                {
                    imageManager.RotatePage(pageIndex, Angle, false, false);
                }
                catch (Exception ex)
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred(this, StrRes.ImageOperationErrorCaption, StrRes.RotateErrorCaption, ex.Message);
                        LogError(ex.Message);
                    }
                }
            }
        }

        public void RotateAsync(float Angle)
        {
            if (isBitmapLoaded())
            {
                SetIsProcessing(true);

                try
                {
                    imageManager.RotatePage(pageIndex, Angle, false, true);
                }
                catch (Exception ex)
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred(this, StrRes.ImageOperationErrorCaption, StrRes.RotateErrorAsyncCaption, ex.Message);
                        LogError(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Like Rotate(Angle), but the caller's PreserveEdges becomes the third argument of
        /// RotatePage.
        /// </summary>
        public void Rotate(float Angle, bool PreserveEdges)
        {
            if (isBitmapLoaded())
            {
                SetIsProcessing(true);

                try
                {
                    imageManager.RotatePage(pageIndex, Angle, PreserveEdges, false);
                }
                catch (Exception ex)
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred(this, StrRes.ImageOperationErrorCaption, StrRes.RotateErrorCaption, ex.Message);
                        LogError(ex.Message);
                    }
                }
            }
        }

        public void RotateAsync(float Angle, bool PreserveEdges)
        {
            if (isBitmapLoaded())
            {
                SetIsProcessing(true);

                try
                {
                    imageManager.RotatePage(pageIndex, Angle, PreserveEdges, true);
                }
                catch (Exception ex)
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred(this, StrRes.ImageOperationErrorCaption, StrRes.RotateErrorAsyncCaption, ex.Message);
                        LogError(ex.Message);
                    }
                }
            }
        }

        //By PageNumber
        public void Rotate(int PageNumber, float Angle)
        {
            // Targets PageNumber instead of pageIndex, so a page can be rotated without being
            // displayed. The only guard is isBitmapLoaded(); PageNumber is not range-checked
            // before RotatePage.
            if (isBitmapLoaded())
            {
                SetIsProcessing(true);

                try
                {
                    imageManager.RotatePage(PageNumber, Angle, false, false);
                }
                catch (Exception ex)
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred(this, StrRes.ImageOperationErrorCaption, StrRes.RotateErrorCaption, ex.Message);
                        LogError(ex.Message);
                    }
                }
            }
        }

        public void RotateAsync(int PageNumber, float Angle)
        {
            // Per-page rotation with true as the last RotatePage argument; PreserveEdges is fixed
            // at false.
            if (isBitmapLoaded())
            {
                SetIsProcessing(true);

                try
                {
                    imageManager.RotatePage(PageNumber, Angle, false, true);
                }
                catch (Exception ex)
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred(this, StrRes.ImageOperationErrorCaption, StrRes.RotateErrorAsyncCaption, ex.Message);
                        LogError(ex.Message);
                    }
                }
            }
        }

        //By PageNumber
        public void Rotate(int PageNumber, float Angle, bool PreserveEdges)
        {
            // Per-page overload that also forwards PreserveEdges; RotateAsync(PageNumber, Angle,
            // PreserveEdges) differs only in its final true argument and error caption.
            if (isBitmapLoaded())
            {
                SetIsProcessing(true);

                try
                {
                    imageManager.RotatePage(PageNumber, Angle, PreserveEdges, false);
                }
                catch (Exception ex)
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred(this, StrRes.ImageOperationErrorCaption, StrRes.RotateErrorCaption, ex.Message);
                        LogError(ex.Message);
                    }
                }
            }
        }

        public void RotateAsync(int PageNumber, float Angle, bool PreserveEdges)
        {
            if (isBitmapLoaded())
            {
                SetIsProcessing(true);

                try
                {
                    imageManager.RotatePage(PageNumber, Angle, PreserveEdges, true);
                }
                catch (Exception ex)
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred(this, StrRes.ImageOperationErrorCaption, StrRes.RotateErrorAsyncCaption, ex.Message);
                        LogError(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Flips the current page through imageManager.Flip with false; FlipAsync follows the same
        /// steps with true.
        /// </summary>
        public void Flip()
        {
            if (isBitmapLoaded())
            {
                SetIsProcessing(true);

                try
                {
                    imageManager.Flip(pageIndex, false);
                }
                catch (Exception ex)
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred(this, StrRes.ImageOperationErrorCaption, StrRes.FlipErrorCaption, ex.Message);
                        LogError(ex.Message);
                    }
                }
            }
        }

        public void FlipAsync()
        {
            if (isBitmapLoaded())
            {
                SetIsProcessing(true);

                try
                {
                    imageManager.Flip(pageIndex, true);
                }
                catch (Exception ex)
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred(this, StrRes.ImageOperationErrorCaption, StrRes.FlipErrorAsyncCaption, ex.Message);
                        LogError(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors the current page through imageManager.Mirror with false; MirrorAsync passes
        /// true.
        /// </summary>
        public void Mirror()
        {
            if (isBitmapLoaded())
            {
                SetIsProcessing(true);

                try
                {
                    imageManager.Mirror(pageIndex, false);
                }
                catch (Exception ex)
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred(this, StrRes.ImageOperationErrorCaption, StrRes.MirrorErrorCaption, ex.Message);
                        LogError(ex.Message);
                    }
                }
            }
        }

        public void MirrorAsync()
        {
            if (isBitmapLoaded())
            {
                SetIsProcessing(true);

                try
                {
                    imageManager.Mirror(pageIndex, true);
                }
                catch (Exception ex)
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred(this, StrRes.ImageOperationErrorCaption, StrRes.MirrorErrorAsyncCaption, ex.Message);
                        LogError(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Configures OCR on the manager before auto-rotating the current page. The language path
        /// and language list are both assigned before imageManager.AutoRotate runs, so that call
        /// sees them.
        /// </summary>
        public void AutoRotate()
        {
            if (isBitmapLoaded())
            {
                SetIsProcessing(true);

                try
                {
                    // The default is the application base directory plus a CyraNiaTessdata folder
                    // with a trailing backslash, used only when ocrLanguagesPath is null or empty.
                    // Once stored in the field, that value is reused by later calls.
                    string Path = AppDomain.CurrentDomain.BaseDirectory + "CyraNiaTessdata\\";

                    if (string.IsNullOrEmpty(this.ocrLanguagesPath))
                        this.ocrLanguagesPath = Path;

                    imageManager.OCRLanguagesPath = ocrLanguagesPath;
                    // Each call replaces the manager's list with a new one, so languages do not
                    // accumulate across calls. Each ocrLanguages entry is cast to the
                    // Shared.Common type; a null ocrLanguages throws here and the catch reports
                    // it.
                    imageManager.ImageOCRLanguages = new List<Shared.Common.ICImageOCRLanguages>();

                    foreach (ICImageOCRLanguages Language in ocrLanguages)
                        imageManager.ImageOCRLanguages.Add((Shared.Common.ICImageOCRLanguages)Language);

                    imageManager.AutoRotate(pageIndex, false);
                }
                catch (Exception ex)
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred(this, StrRes.ImageOperationErrorCaption, StrRes.AutoRotateErrorCaption, ex.Message);
                        LogError(ex.Message);
                    }
                }
            }
        }

        public void AutoRotateAsync()
        {
            if (isBitmapLoaded())
            {
                SetIsProcessing(true);

                try
                {
                    // Same OCR setup as AutoRotate; only the final true argument and the error
                    // caption differ.
                    string Path = AppDomain.CurrentDomain.BaseDirectory + "CyraNiaTessdata\\";

                    if (string.IsNullOrEmpty(this.ocrLanguagesPath))
                        this.ocrLanguagesPath = Path;

                    imageManager.OCRLanguagesPath = ocrLanguagesPath;
                    imageManager.ImageOCRLanguages = new List<Shared.Common.ICImageOCRLanguages>();

                    foreach (ICImageOCRLanguages Language in ocrLanguages)
                        imageManager.ImageOCRLanguages.Add((Shared.Common.ICImageOCRLanguages)Language);

                    imageManager.AutoRotate(pageIndex, true);
                }
                catch (Exception ex)
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred(this, StrRes.ImageOperationErrorCaption, StrRes.AutoRotateErrorAsyncCaption, ex.Message);
                        LogError(ex.Message);
                    }
                }
            }
        }
        #endregion

        #region Image Processing Functions - Resize, Crop

        /// <summary>
        /// Resizes the current page by Value, which goes to the manager unchanged with false;
        /// ResizeImageAsync passes true.
        /// </summary>
        public void ResizeImage(float Value)
        {
            if (isBitmapLoaded())
            {
                SetIsProcessing(true);

                try
                {
                    imageManager.ResizeImage(pageIndex, Value, false);
                }
                catch (Exception ex)
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred(this, StrRes.ImageOperationErrorCaption, StrRes.ResizeErrorCaption, ex.Message);
                        LogError(ex.Message);
                    }
                }
            }
        }

        public void ResizeImageAsync(float Value)
        {
            if (isBitmapLoaded())
            {
                SetIsProcessing(true);

                try
                {
                    imageManager.ResizeImage(pageIndex, Value, true);
                }
                catch (Exception ex)
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred(this, StrRes.ImageOperationErrorCaption, StrRes.ResizeErrorAsyncCaption, ex.Message);
                        LogError(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Resizes the current page to Width x Height; MaintainRatio is forwarded as is, and no
        /// size check is made here.
        /// </summary>
        public void ResizeImage(int Width, int Height, bool MaintainRatio)
        {
            if (isBitmapLoaded())
            {
                SetIsProcessing(true);

                try
                {
                    imageManager.ResizeImage(pageIndex, Width, Height, MaintainRatio, false);
                }
                catch (Exception ex)
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred(this, StrRes.ImageOperationErrorCaption, StrRes.ResizeErrorCaption, ex.Message);
                        LogError(ex.Message);
                    }
                }
            }
        }

        public void ResizeImageAsync(int Width, int Height, bool MaintainRatio)
        {
            if (isBitmapLoaded())
            {
                SetIsProcessing(true);

                try
                {
                    imageManager.ResizeImage(pageIndex, Width, Height, MaintainRatio, true);
                }
                catch (Exception ex)
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred(this, StrRes.ImageOperationErrorCaption, StrRes.ResizeErrorAsyncCaption, ex.Message);
                        LogError(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Resizes the page at PageIndex and returns the bytes the manager produces. It returns
        /// null when no bitmap is loaded or the manager throws, so callers must check for null.
        /// Passes true, false as the last two arguments, while ResizeImagePageAsync passes true,
        /// true and ignores any result.
        /// </summary>
        public byte[] ResizeImagePage(int PageIndex, int Width, int Height, bool MaintainRatio)
        {
            if (isBitmapLoaded())
            {
                SetIsProcessing(true);

                try
                {
                    return imageManager.ResizeImage(PageIndex, Width, Height, MaintainRatio, true, false);
                }
                catch (Exception ex)
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred(this, StrRes.PageOperationErrorCaption, StrRes.ResizeImagePageErrorAsyncCaption, ex.Message);
                        LogError(ex.Message);
                    }
                }
            }

            return null;
        }

        public void ResizeImagePageAsync(int PageIndex, int Width, int Height, bool MaintainRatio)
        {
            if (isBitmapLoaded())
            {
                SetIsProcessing(true);

                try
                {
                    imageManager.ResizeImage(PageIndex, Width, Height, MaintainRatio, true, true);
                }
                catch (Exception ex)
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred(this, StrRes.PageOperationErrorCaption, StrRes.ResizeImagePageErrorAsyncCaption, ex.Message);
                        LogError(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Crops the current page to the region from selectionArgs. It runs only when a bitmap is
        /// loaded and selectionShape is set, and silently does nothing otherwise. Unlike the rotate
        /// methods, the processing state is set after the crop call, so a throwing crop leaves it
        /// unchanged.
        /// </summary>
        public void CropImage()
        {
            Rectangle R = new Rectangle();

            if (isBitmapLoaded() && selectionShape != null)
            {
                try
                {
                    R = selectionArgs.GetSelectedRegion();
                    imageManager.CropImage(pageIndex, R, false);

                    SetIsProcessing(true);
                    return;
                }
                catch (Exception ex)
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred(this, StrRes.ImageOperationErrorCaption, StrRes.CropImageErrorCaption, ex.Message);
                        LogError(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Same guards and order as CropImage(), with true passed to imageManager.CropImage.
        /// </summary>
        public void CropImageAsync()
        {
            Rectangle R = new Rectangle();

            if (isBitmapLoaded() && selectionShape != null)
            {
                try
                {
                    R = selectionArgs.GetSelectedRegion();
                    imageManager.CropImage(pageIndex, R, true);

                    SetIsProcessing(true);
                    return;
                }
                catch (Exception ex)
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred(this, StrRes.ImageOperationErrorCaption, StrRes.CropImageErrorAsyncCaption, ex.Message);
                        LogError(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Crops the current page to an explicit rectangle with no selection needed. The values go
        /// straight into a System.Drawing.Rectangle without checks. Example: (10, 20, 100, 50)
        /// covers the 100 x 50 area whose top-left corner is at 10, 20.
        /// </summary>
        public void CropImage(int x, int y, int width, int height)
        {
            if (isBitmapLoaded())
            {
                try
                {
                    Rectangle R = new Rectangle(x, y, width, height);
                    imageManager.CropImage(pageIndex, R, false);

                    SetIsProcessing(true);
                }
                catch (Exception ex)
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred(this, StrRes.ImageOperationErrorCaption, StrRes.CropImageErrorCaption, ex.Message);
                        LogError(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Same as the explicit-rectangle CropImage, with true as the last argument; the processing
        /// state is again set only after the call returns.
        /// </summary>
        public void CropImageAsync(int x, int y, int width, int height)
        {
            if (isBitmapLoaded())
            {
                try
                {
                    Rectangle R = new Rectangle(x, y, width, height);
                    imageManager.CropImage(pageIndex, R, true);

                    SetIsProcessing(true);
                }
                catch (Exception ex)
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred(this, StrRes.ImageOperationErrorCaption, StrRes.CropImageErrorAsyncCaption, ex.Message);
                        LogError(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Crops the page at PageIndex and returns the resulting bytes, or null when no bitmap is
        /// loaded or the manager throws. Unlike ResizeImagePage, this method does not set the
        /// processing state.
        /// </summary>
        public byte[] CropImagePage(int PageIndex, int x, int y, int width, int height)
        {
            if (isBitmapLoaded())
            {
                Rectangle R = new Rectangle(x, y, width, height);

                try
                {
                    byte[] ImageBytes = imageManager.CropImage(PageIndex, R, true, false);

                    return ImageBytes;
                }
                catch (Exception ex)
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred(this, StrRes.PageOperationErrorCaption, StrRes.CropImagePageErrorCaption, ex.Message);
                        LogError(ex.Message);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Same as CropImagePage with true as the last argument; any bytes the manager returns are
        /// not used here.
        /// </summary>
        public void CropImagePageAsync(int PageIndex, int x, int y, int width, int height)
        {
            if (isBitmapLoaded())
            {
                Rectangle R = new Rectangle(x, y, width, height);

                try
                {
                    imageManager.CropImage(PageIndex, R, true, true);
                }
                catch (Exception ex)
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred(this, StrRes.PageOperationErrorCaption, StrRes.CropImagePageErrorAsyncCaption, ex.Message);
                        LogError(ex.Message);
                    }
                }
            }
        }
        #endregion
    }
}
