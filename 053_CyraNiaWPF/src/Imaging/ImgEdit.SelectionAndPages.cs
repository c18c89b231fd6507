using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Interop;
using CyraNia.Imaging;
using CyraNia.Environment;
using CyraNia.WPF.Utilities;
using System.IO;
using CyraNia.WPF.ImgEdit;
using CyraNia.WPF.AppResources;

namespace CyraNia.WPF.Imaging
{
    public partial class ImgEdit : System.Windows.Controls.Control, System.IDisposable
    {
        /// <summary>
        /// Clears the current selection, but preserves the selection rectangle.
        /// </summary>
        public void ClearSelection()
        {
            System.Drawing.Rectangle area;
            Exception error;
            // When isBitmapLoaded() fails, the method returns silently and reports nothing to subscribers.
            if (!isBitmapLoaded())
                return;
            // selectionShape stays null while no selection rectangle is drawn, so in that case there is no
            // area to clear and nothing happens.
            if (!(selectionShape == null))
            {
                try
                {
                    // The area to clear is taken from the current selection through selectionArgs.GetSelectedRegion(). The
                    // selection itself is kept.
                    area = selectionArgs.GetSelectedRegion();
                    imageManager.ClearSelection(this.pageIndex, area, false);
                    // SetIsProcessing(true) runs only after the clear has succeeded. If it fails, the catch
                    // block is reached without it.
                    SetIsProcessing(true);
                }
                catch (Exception ex)
                {
                    error = ex;
                    // A failure is reported only when ErrorOccurred has a subscriber, and the LogError call happens
                    // only then as well. With no subscriber, the exception is swallowed.
                    if (this.ErrorOccurred != null)
                    {
                        // The first key groups the failure and the second tells the synchronous
                        // clear apart from the asynchronous one.
                        this.ErrorOccurred(this, "FailedClearSelection", "FailedClearSelection", error.Message);
                        LogError(error.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Asynchronously clears the current selection, but preserves the selection rectangle.
        /// </summary>
        public void ClearSelectionAsync()
        {
            System.Drawing.Rectangle area;
            Exception error;
            if (!isBitmapLoaded())
                return;
            // This overload needs a drawn selection, just like the synchronous one.
            if (!(selectionShape == null))
            {
                try
                {
                    area = selectionArgs.GetSelectedRegion();
                    // Passing true hands the clear to the background. Errors that happen later are
                    // not caught here.
                    imageManager.ClearSelection(this.pageIndex, area, true);
                    SetIsProcessing(true);
                }
                catch (Exception ex)
                {
                    error = ex;
                    if (this.ErrorOccurred != null)
                    {
                        // The second key marks this failure as coming from the asynchronous clear.
                        this.ErrorOccurred(this, "FailedClearSelection", "FailedAsyncSelectionClear", error.Message);
                        LogError(error.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Clears the specified image region, ignoring any current selection.
        /// </summary>
        /// <param name="x">The X-coordinate of the upper-left corner of the rectangle to clear, 
        /// in zero-based pixel coordinates.</param>
        /// <param name="y">The Y-coordinate of the upper-left corner of the rectangle to clear, 
        /// in zero-based pixel coordinates.</param>
        /// <param name="width">The width, in pixels, of the rectangle to clear.</param>
        /// <param name="height">The height, in pixels, of the rectangle to clear.</param>
        public void ClearSelection(int x, int y, int width, int height)
        {
            Exception error;
            if (!isBitmapLoaded())
                return;
            // This overload does not check selectionShape, so it works even when no selection is drawn.
            try
            {
                // Here SetIsProcessing(true) runs before the clear, so it has already run even if building the
                // rectangle or the clear throws.
                SetIsProcessing(true);
                // The rectangle is built from the caller's values as given. A zero or negative
                // width or height is not rejected here.
                System.Drawing.Rectangle area = new System.Drawing.Rectangle(x, y, width, height);
                imageManager.ClearSelection(this.pageIndex, area, false);
            }
            catch (Exception ex)
            {
                error = ex;
                if (this.ErrorOccurred != null)
                {
                    this.ErrorOccurred(this, "FailedClearSelection", "FailedClearSelection", error.Message);
                    LogError(error.Message);
                }
            }
        }

        /// <summary>
        /// Asynchronously clears the specified image region, ignoring any current selection.
        /// </summary>
        /// <param name="x">The X-coordinate of the upper-left corner of the rectangle to clear, 
        /// in zero-based pixel coordinates.</param>
        /// <param name="y">The Y-coordinate of the upper-left corner of the rectangle to clear, 
        /// in zero-based pixel coordinates.</param>
        /// <param name="width">The width, in pixels, of the rectangle to clear.</param>
        /// <param name="height">The height, in pixels, of the rectangle to clear.</param>
        public void ClearSelectionAsync(int x, int y, int width, int height)
        {
            Exception error;
            if (!isBitmapLoaded())
                return;
            try
            {
                // As in the synchronous region overload, SetIsProcessing(true) comes before the clear.
                SetIsProcessing(true);
                System.Drawing.Rectangle area = new System.Drawing.Rectangle(x, y, width, height);
                // The region clear runs in the background, so only errors raised while starting it
                // are reported here.
                imageManager.ClearSelection(this.pageIndex, area, true);
            }
            catch (Exception ex)
            {
                error = ex;
                if (this.ErrorOccurred != null)
                {
                    this.ErrorOccurred(this, "FailedClearSelection", "FailedAsyncSelectionClear", error.Message);
                    LogError(error.Message);
                }
            }
        }

        /// <summary>
        /// Removes the selection rectangle, if one exists.
        /// </summary>
        public void ClearSelectionRectangle()
        {
            // With no drawn selection there is nothing to remove from imageContainer, but the selection state
            // below is still reset.
            if (!(selectionShape == null))
            {
                foreach (UIElement element in this.imageContainer.Children)
                {
                    // The match is on the exact runtime type name, so a type derived from
                    // Rectangle is never removed here, even if it carries the selection name.
                    if (element.GetType().ToString() == "System.Windows.Shapes.Rectangle")
                    {
                        if ((element as Rectangle).GetValue(Rectangle.NameProperty).ToString() == "SelectionRectangle")
                        {
                            // Removing an item while a foreach runs over the same Children
                            // collection would make the next step of the loop throw. The break
                            // right after it is needed for that reason, and it also means only the
                            // first matching rectangle is removed.
                            imageContainer.Children.Remove(element);
                            break;
                        }
                    }
                }
                // selectionShape is cleared even when no rectangle with that name was found among the
                // children.
                selectionShape = null;
            }
            // The selection type, the selection area and the hasSelection flag are reset on every call,
            // including when selectionShape was already null.
            selectionType = ICSelectionType.None;
            selectionArgs = null;
            hasSelection = false;
            // The cursor is reset and the layout is updated only when imageControl exists. With no imageControl, the
            // fields are still reset.
            if (!(imageControl == null))
            {
                imageControl.Cursor = Cursors.Arrow;
                this.UpdateLayout();
            }
        }

        /// <summary>
        /// Draws the selection rectangle in the specified image region.
        /// </summary>
        /// <param name="x">The X-coordinate of the rectangle.</param>
        /// <param name="y">The Y-coordinate of the rectangle.</param>
        /// <param name="width">The width of the rectangle.</param>
        /// <param name="height">The height of the rectangle.</param>
        public void SetSelectionRectangle(int x, int y, int width, int height)
        {
            // This clears selectionArgs, so it has to run before the new selection area is assigned.
            // Otherwise the new area would be wiped straight away. It also makes sure at most one
            // selection rectangle is present.
            ClearSelectionRectangle();
            Point origin = new Point(x, y);
            Size extent = new Size(width, height);
            // selectionArgs is set before AddSelectionRectangle runs, so AddSelectionRectangle sees the new area.
            selectionArgs = new SelectionEventArgs(origin, extent);
            AddSelectionRectangle();
        }

        /// <summary>
        /// Add the pages of the specified file to the new document.
        /// </summary>
        /// <param name="FileName">File to be added.</param>
        public void AppendPage(string FileName)
        {
            Exception error;
            if (!isBitmapLoaded())
                return;
            // SetIsProcessing(true) runs before the try, so it has already run even when the append fails.
            SetIsProcessing(true);
            try
            {
                this.imageManager.AppendPage(FileName, false);
                // The page count is refreshed only after a synchronous append that succeeded. If
                // it fails, pageCount keeps its earlier value.
                this.pageCount = imageManager.ICImage.ImagePagesCount;
            }
            catch (Exception ex)
            {
                error = ex;
                if (this.ErrorOccurred != null)
                {
                    // Append failures share the "FailedAppendPage" group. The second key tells the
                    // synchronous append apart from the asynchronous one.
                    this.ErrorOccurred(this, "FailedAppendPage", "FailedAppendPage", error.Message);
                    LogError(error.Message);
                }
            }
        }

        /// <summary>
        /// Add the pages of the specified range in the specified file to the new document.
        /// </summary>
        /// <param name="FileName">File to be added.</param>
        /// <param name="StartPage">Index of the start frame - 0-based</param>
        /// <param name="EndPage">Index of the end frame - 0-based</param>
        public void AppendPage(string FileName, int StartPage, int EndPage)
        {
            Exception error;
            if (!isBitmapLoaded())
                return;
            SetIsProcessing(true);
            try
            {
                if (EndPage != -1)
                    EndPage += 1;
                this.imageManager.AppendPage(FileName, StartPage, EndPage, false);
                this.pageCount = imageManager.ICImage.ImagePagesCount;
            }
            catch (Exception ex)
            {
                error = ex;
                if (this.ErrorOccurred != null)
                {
                    this.ErrorOccurred(this, "FailedAppendPage", "FailedAppendPage", error.Message);
                    LogError(error.Message);
                }
            }
        }

        /// <summary>
        /// Add the pages of the specified image stream to the new document.
        /// </summary>
        /// <param name="imageStream">Stream to be added.</param>
        public void AppendPage(Stream ImageStream)
        {
            byte[] imageData;
            if (!isBitmapLoaded())
                return;
            SetIsProcessing(true);
            try
            {
                {
                    // The whole stream is read into memory here. Its length is cast to int, so
                    // ReadBytes never asks for more than int.MaxValue bytes.
                    BinaryReader reader = new BinaryReader(ImageStream);
                    imageData = new byte[ImageStream.Length];
                    imageData = reader.ReadBytes((int)ImageStream.Length);
                    // Closing the reader also closes the stream it wraps. The stream given by the
                    // caller is finished with after this call and cannot be used again, even if
                    // the append that follows fails.
                    reader.Close();
                    ImageStream.Close();
                    ImageStream.Dispose();
                    ImageStream = null;
                    // Only the copied bytes go on to imageManager, because the stream has already been
                    // closed by this point.
                    this.imageManager.AppendPage(imageData, false);
                    this.pageCount = imageManager.ICImage.ImagePagesCount;
                }
            }
            catch (Exception ex)
            {
                // The exception is reported only when ErrorOccurred has a subscriber. With no subscriber it
                // is swallowed.
                if (this.ErrorOccurred != null)
                {
                    this.ErrorOccurred(this, "FailedAppendPage", "FailedAppendPage", ex.Message);
                    LogError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Add the pages of the specified range in the specified image stream to the new document.
        /// </summary>
        /// <param name="imageStream">Stream to be added.</param>
        /// <param name="StartPage">Index of the start frame - 0-based</param>
        /// <param name="EndPage">Index of the end frame - 0-based</param>
        public void AppendPage(Stream ImageStream, int StartPage, int EndPage)
        {
            byte[] imageData;
            if (!isBitmapLoaded())
                return;
            SetIsProcessing(true);
            try
            {
                {
                    // The stream is read in full and then closed before the page range is
                    // adjusted, so the caller's stream is consumed even if imageManager rejects the range.
                    BinaryReader reader = new BinaryReader(ImageStream);
                    imageData = new byte[ImageStream.Length];
                    imageData = reader.ReadBytes((int)ImageStream.Length);
                    reader.Close();
                    ImageStream.Close();
                    ImageStream.Dispose();
                    ImageStream = null;
                    if (EndPage != -1)
                        EndPage += 1;
                    this.imageManager.AppendPage(imageData, StartPage, EndPage, false);
                    this.pageCount = imageManager.ICImage.ImagePagesCount;
                }
            }
            catch (Exception ex)
            {
                if (this.ErrorOccurred != null)
                {
                    this.ErrorOccurred(this, "FailedAppendPage", "FailedAppendPage", ex.Message);
                    LogError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Add the pages of the specified image byte array to the new document.
        /// </summary>
        /// <param name="ImageByteArray">Byte array to be added.</param>
        public void AppendPage(byte[] ImageByteArray)
        {
            Exception error;
            if (!isBitmapLoaded())
                return;
            SetIsProcessing(true);
            try
            {
                // The byte array is handed on as it is. It is not copied or checked here,
                // including when it is null or empty.
                this.imageManager.AppendPage(ImageByteArray, false);
                this.pageCount = imageManager.ICImage.ImagePagesCount;
            }
            catch (Exception ex)
            {
                error = ex;
                if (this.ErrorOccurred != null)
                {
                    this.ErrorOccurred(this, "FailedAppendPage", "FailedAppendPage", error.Message);
                    LogError(error.Message);
                }
            }
        }

        /// <summary>
        /// Add the pages of the specified range in the specified image byte array to the new document.
        /// </summary>
        /// <param name="ImageByteArray">Byte array to be added.</param>
        /// <param name="StartPage">Index of the start frame - 0-based</param>
        /// <param name="EndPage">Index of the end frame - 0-based</param>
        public void AppendPage(byte[] ImageByteArray, int StartPage, int EndPage)
        {
            Exception error;
            if (!isBitmapLoaded())
                return;
            SetIsProcessing(true);
            try
            {
                if (EndPage != -1)
                    EndPage += 1;
                this.imageManager.AppendPage(ImageByteArray, StartPage, EndPage, false);
                this.pageCount = imageManager.ICImage.ImagePagesCount;
            }
            catch (Exception ex)
            {
                error = ex;
                if (this.ErrorOccurred != null)
                {
                    this.ErrorOccurred(this, "FailedAppendPage", "FailedAppendPage", error.Message);
                    LogError(error.Message);
                }
            }
        }

        /// <summary>
        /// Add the pages of the specified Uri file to the new document.
        /// </summary>
        /// <param name="ImageUri">Uri of file to be added.</param>
        public void AppendPage(Uri ImageUri)
        {
            // Passing -1 for both bounds asks for the whole file. The range overload passes this
            // -1 on unchanged.
            this.AppendPage(ImageUri, -1, -1);
        }

        /// <summary>
        /// Add the pages of the specified range in the specified Uri file to the new document.
        /// </summary>
        /// <param name="ImageUri">Uri of file to be added.</param>
        /// <param name="StartPage">Index of the start frame - 0-based</param>
        /// <param name="EndPage">Index of the end frame - 0-based</param>
        public void AppendPage(Uri ImageUri, int StartPage, int EndPage)
        {
            Exception error;
            if (!isBitmapLoaded())
                return;
            SetIsProcessing(true);
            try
            {
                // The overload without a range calls this one with -1 for both bounds. The -1
                // check keeps that value from becoming 0 and is kept unchanged. Any other EndPage
                // is raised by one, so an inclusive end of 4 goes on as 5.
                if (EndPage != -1)
                    EndPage += 1;
                this.imageManager.AppendPage(ImageUri, StartPage, EndPage, false);
                this.pageCount = imageManager.ICImage.ImagePagesCount;
            }
            catch (Exception ex)
            {
                error = ex;
                if (this.ErrorOccurred != null)
                {
                    this.ErrorOccurred(this, "FailedAppendPage", "FailedAppendPage", error.Message);
                    LogError(error.Message);
                }
            }
        }

        /// <summary>
        /// Asynchronous add the pages of the specified file to the new document.
        /// </summary>
        /// <param name="FileName">File to be added.</param>
        public void AppendPageAsync(string FileName)
        {
            Exception error;
            if (!isBitmapLoaded())
                return;
            SetIsProcessing(true);
            try
            {
                // The asynchronous paths never refresh pageCount here, because the pages are not yet in
                // place when this call returns.
                this.imageManager.AppendPage(FileName, true);
            }
            catch (Exception ex)
            {
                error = ex;
                if (this.ErrorOccurred != null)
                {
                    // The second key marks this failure as coming from the asynchronous append.
                    this.ErrorOccurred(this, "FailedAppendPage", "FailedAppendAsync", error.Message);
                    LogError(error.Message);
                }
            }
        }

        /// <summary>
        /// Asynchronously add the pages of the specified range of the specified file 
        /// to the new document.
        /// </summary>
        /// <param name="FileName">File to be added.</param>
        /// <param name="StartPage">Index of the start frame - 0-based</param>
        /// <param name="EndPage">Index of the end frame - 0-based</param>
        public void AppendPageAsync(string FileName, int StartPage, int EndPage)
        {
            Exception error;
            if (!isBitmapLoaded())
                return;
            SetIsProcessing(true);
            try
            {
                if (EndPage != -1)
                    EndPage += 1;
                // pageCount is not updated in this path, unlike the synchronous overloads.
                this.imageManager.AppendPage(FileName, StartPage, EndPage, true);
            }
            catch (Exception ex)
            {
                error = ex;
                if (this.ErrorOccurred != null)
                {
                    this.ErrorOccurred(this, "FailedAppendPage", "FailedAppendAsync", error.Message);
                    LogError(error.Message);
                }
            }
        }

        /// <summary>
        /// Asynchronously add the pages of the specified image stream to the new document.
        /// </summary>
        /// <param name="imageStream">Stream to be added.</param>
        public void AppendPageAsync(Stream ImageStream)
        {
            byte[] imageData;
            if (!isBitmapLoaded())
                return;
            SetIsProcessing(true);
            try
            {
                {
                    // The stream is read at once, on the calling thread. Only the append itself
                    // runs in the background, and it works on the copied bytes.
                    BinaryReader reader = new BinaryReader(ImageStream);
                    imageData = new byte[ImageStream.Length];
                    imageData = reader.ReadBytes((int)ImageStream.Length);
                    reader.Close();
                    ImageStream.Close();
                    ImageStream.Dispose();
                    ImageStream = null;
                    this.imageManager.AppendPage(imageData, true);
                }
            }
            catch (Exception ex)
            {
                if (this.ErrorOccurred != null)
                {
                    this.ErrorOccurred(this, "FailedAppendPage", "FailedAppendAsync", ex.Message);
                    LogError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Asynchronously add the pages of the specified range and the specified image stream 
        /// to the new document.
        /// </summary>
        /// <param name="imageStream">Stream to be added.</param>
        /// <param name="StartPage">Index of the start frame - 0-based</param>
        /// <param name="EndPage">Index of the end frame - 0-based</param>
        public void AppendPageAsync(Stream ImageStream, int StartPage, int EndPage)
        {
            byte[] imageData;
            if (!isBitmapLoaded())
                return;
            SetIsProcessing(true);
            try
            {
                {
                    // The stream is read completely and closed before the background append
                    // starts.
                    BinaryReader reader = new BinaryReader(ImageStream);
                    imageData = new byte[ImageStream.Length];
                    imageData = reader.ReadBytes((int)ImageStream.Length);
                    reader.Close();
                    ImageStream.Close();
                    ImageStream.Dispose();
                    ImageStream = null;
                    if (EndPage != -1)
                        EndPage += 1;
                    this.imageManager.AppendPage(imageData, StartPage, EndPage, true);
                }
            }
            catch (Exception ex)
            {
                if (this.ErrorOccurred != null)
                {
                    this.ErrorOccurred(this, "FailedAppendPage", "FailedAppendAsync", ex.Message);
                    LogError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Asynchronously add the pages of the specified image byte array to the new document.
        /// </summary>
        /// <param name="ImageByteArray">Byte array to be added.</param>
        public void AppendPageAsync(byte[] ImageByteArray)
        {
            Exception error;
            if (!isBitmapLoaded())
                return;
            SetIsProcessing(true);
            try
            {
                this.imageManager.AppendPage(ImageByteArray, true);
            }
            catch (Exception ex)
            {
                error = ex;
                if (this.ErrorOccurred != null)
                {
                    this.ErrorOccurred(this, "FailedAppendPage", "FailedAppendAsync", error.Message);
                    LogError(error.Message);
                }
            }
        }

        /// <summary>
        /// Asynchronously add the pages of the specified range and the specified image byte array 
        /// to the new document.
        /// </summary>
        /// <param name="ImageByteArray">Byte array to be added.</param>
        /// <param name="StartPage">Index of the start frame - 0-based</param>
        /// <param name="EndPage">Index of the end frame - 0-based</param>
        public void AppendPageAsync(byte[] ImageByteArray, int StartPage, int EndPage)
        {
            Exception error;
            if (!isBitmapLoaded())
                return;
            SetIsProcessing(true);
            try
            {
                if (EndPage != -1)
                    EndPage += 1;
                this.imageManager.AppendPage(ImageByteArray, StartPage, EndPage, true);
            }
            catch (Exception ex)
            {
                error = ex;
                if (this.ErrorOccurred != null)
                {
                    this.ErrorOccurred(this, "FailedAppendPage", "FailedAppendAsync", error.Message);
                    LogError(error.Message);
                }
            }
        }

        /// <summary>
        /// Asynchronously add the pages of the specified Uri file to the new document.
        /// </summary>
        /// <param name="ImageUri">Uri file to be added.</param>
        public void AppendPageAsync(Uri ImageUri)
        {
            // Passing -1 for both bounds asks for the whole file, and the range overload keeps
            // this value as it is.
            this.AppendPageAsync(ImageUri, -1, -1);
        }

        /// <summary>
        /// Asynchronously add the pages of the specified range and the specified Uri file 
        /// to the new document.
        /// </summary>
        /// <param name="ImageUri">Uri of file to be added.</param>
        /// <param name="StartPage">Index of the start frame - 0-based</param>
        /// <param name="EndPage">Index of the end frame - 0-based</param>
        public void AppendPageAsync(Uri ImageUri, int StartPage, int EndPage)
        {
            Exception error;
            if (!isBitmapLoaded())
                return;
            SetIsProcessing(true);
            try
            {
                // The -1 from the range-less overload passes through as it is. Every other EndPage
                // is turned from an inclusive index into one past the last page, so 0..0 reaches
                // imageManager as 0..1.
                if (EndPage != -1)
                    EndPage += 1;
                this.imageManager.AppendPage(ImageUri, StartPage, EndPage, true);
            }
            catch (Exception ex)
            {
                error = ex;
                if (this.ErrorOccurred != null)
                {
                    this.ErrorOccurred(this, "FailedAppendPage", "FailedAppendAsync", error.Message);
                    LogError(error.Message);
                }
            }
        }

        /// <summary>
        /// Insert the pages of the specified file to the new document at the 
        /// beginning position.
        /// </summary>
        /// <param name="FileName">File to be inserted.</param>
        /// <param name="BeginPosition">Index of the destination frame - 0-based</param>
        public void InsertPage(string FileName, int BeginPosition)
        {
            Exception error;
            if (!isBitmapLoaded())
                return;
            SetIsProcessing(true);
            try
            {
                // The page count is refreshed only on the synchronous path, after imageManager has finished
                // the insert.
                this.imageManager.InsertPage(FileName, BeginPosition, false);
                this.pageCount = imageManager.ICImage.ImagePagesCount;
            }
            catch (Exception ex)
            {
                error = ex;
                if (this.ErrorOccurred != null)
                {
                    // Insert failures share the "FailedInsertPage" group.
                    this.ErrorOccurred(this, "FailedInsertPage", "FailedInsertPage", error.Message);
                    LogError(error.Message);
                }
            }
        }

        /// <summary>
        /// Insert the pages of the specified range in the specified file to the new document at the 
        /// beginning position.
        /// </summary>
        /// <param name="FileName">File to be inserted.</param>
        /// <param name="BeginPosition">Index of the destination frame - 0-based</param>
        /// <param name="StartPage">Index of the start frame - 0-based</param>
        /// <param name="EndPage">Index of the end frame - 0-based</param>
        public void InsertPage(string FileName, int BeginPosition, int StartPage, int EndPage)
        {
            Exception error;
            if (!isBitmapLoaded())
                return;
            SetIsProcessing(true);
            try
            {
                if (EndPage != -1)
                    EndPage += 1;
                this.imageManager.InsertPage(FileName, BeginPosition, StartPage, EndPage, false);
                this.pageCount = imageManager.ICImage.ImagePagesCount;
            }
            catch (Exception ex)
            {
                error = ex;
                if (this.ErrorOccurred != null)
                {
                    this.ErrorOccurred(this, "FailedInsertPage", "FailedInsertPage", error.Message);
                    LogError(error.Message);
                }
            }
        }

        /// <summary>
        /// Insert the pages of the specified image stream to the new document at the 
        /// beginning position.
        /// </summary>
        /// <param name="imageStream">Stream to be inserted.</param>
        /// <param name="BeginPosition">Index of the destination frame - 0-based</param>
        public void InsertPage(Stream ImageStream, int BeginPosition)
        {
            byte[] imageData;
            if (!isBitmapLoaded())
                return;
            SetIsProcessing(true);
            try
            {
                {
                    // The stream is read into memory and closed before the insert, so the caller
                    // must not use it again after this call.
                    BinaryReader reader = new BinaryReader(ImageStream);
                    imageData = new byte[ImageStream.Length];
                    imageData = reader.ReadBytes((int)ImageStream.Length);
                    reader.Close();
                    ImageStream.Close();
                    ImageStream.Dispose();
                    ImageStream = null;
                    this.imageManager.InsertPage(imageData, BeginPosition, false);
                    this.pageCount = imageManager.ICImage.ImagePagesCount;
                }
            }
            catch (Exception ex)
            {
                if (this.ErrorOccurred != null)
                {
                    this.ErrorOccurred(this, "FailedInsertPage", "FailedInsertPage", ex.Message);
                    LogError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Insert the pages of the specified range in the specified image stream to the new document at the 
        /// beginning position.
        /// </summary>
        /// <param name="imageStream">Stream to be inserted.</param>
        /// <param name="BeginPosition">Index of the destination frame - 0-based</param>
        /// <param name="StartPage">Index of the start frame - 0-based</param>
        /// <param name="EndPage">Index of the end frame - 0-based</param>
        public void InsertPage(Stream ImageStream, int BeginPosition, int StartPage, int EndPage)
        {
            byte[] imageData;
            if (!isBitmapLoaded())
                return;
            SetIsProcessing(true);
            try
            {
                {
                    // The stream is closed here, before the range is adjusted and before the
                    // insert is tried.
                    BinaryReader reader = new BinaryReader(ImageStream);
                    imageData = new byte[ImageStream.Length];
                    imageData = reader.ReadBytes((int)ImageStream.Length);
                    reader.Close();
                    ImageStream.Close();
                    ImageStream.Dispose();
                    ImageStream = null;
                    if (EndPage != -1)
                        EndPage += 1;
                    this.imageManager.InsertPage(imageData, BeginPosition, StartPage, EndPage, false);
                    this.pageCount = imageManager.ICImage.ImagePagesCount;
                }
            }
            catch (Exception ex)
            {
                if (this.ErrorOccurred != null)
                {
                    this.ErrorOccurred(this, "FailedInsertPage", "FailedInsertPage", ex.Message);
                    LogError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Insert the pages of the specified image to the new document at the 
        /// beginning position.
        /// </summary>
        /// <param name="ImageByteArray">Byte array to be inserted.</param>
        /// <param name="BeginPosition">Index of the destination frame - 0-based</param>
        public void InsertPage(byte[] ImageByteArray, int BeginPosition)
        {
            Exception error;
            if (!isBitmapLoaded())
                return;
            SetIsProcessing(true);
            try
            {
                // The array goes straight to imageManager, and BeginPosition is not checked here.
                this.imageManager.InsertPage(ImageByteArray, BeginPosition, false);
                this.pageCount = imageManager.ICImage.ImagePagesCount;
            }
            catch (Exception ex)
            {
                error = ex;
                if (this.ErrorOccurred != null)
                {
                    this.ErrorOccurred(this, "FailedInsertPage", "FailedInsertPage", error.Message);
                    LogError(error.Message);
                }
            }
        }

        /// <summary>
        /// Insert the pages of the specified range in the specified image to the new document at the 
        /// beginning position.
        /// </summary>
        /// <param name="ImageByteArray">Byte array to be inserted.</param>
        /// <param name="BeginPosition">Index of the destination frame - 0-based</param>
        /// <param name="StartPage">Index of the start frame - 0-based</param>
        /// <param name="EndPage">Index of the end frame - 0-based</param>
        public void InsertPage(byte[] ImageByteArray, int BeginPosition, int StartPage, int EndPage)
        {
            Exception error;
            if (!isBitmapLoaded())
                return;
            SetIsProcessing(true);
            try
            {
                if (EndPage != -1)
                    EndPage += 1;
                this.imageManager.InsertPage(ImageByteArray, BeginPosition, StartPage, EndPage, false);
                this.pageCount = imageManager.ICImage.ImagePagesCount;
            }
            catch (Exception ex)
            {
                error = ex;
                if (this.ErrorOccurred != null)
                {
                    this.ErrorOccurred(this, "FailedInsertPage", "FailedInsertPage", error.Message);
                    LogError(error.Message);
                }
            }
        }

        /// <summary>
        /// Insert the pages of the specified Uri file to the new document at the 
        /// beginning position.
        /// </summary>
        /// <param name="ImageUri">Uri of file to be inserted.</param>
        /// <param name="BeginPosition">Index of the destination frame - 0-based</param>
        public void InsertPage(Uri ImageUri, int BeginPosition)
        {
            // Passing -1 for both bounds inserts every page. The range overload does not shift
            // this value.
            this.InsertPage(ImageUri, BeginPosition, -1, -1);
        }

        /// <summary>
        /// Insert the pages of the specified range in the specified Uri file to the new document at the 
        /// beginning position.
        /// </summary>
        /// <param name="ImageUri">Uri of file to be inserted.</param>
        /// <param name="BeginPosition">Index of the destination frame - 0-based</param>
        /// <param name="StartPage">Index of the start frame - 0-based</param>
        /// <param name="EndPage">Index of the end frame - 0-based</param>
        public void InsertPage(Uri ImageUri, int BeginPosition, int StartPage, int EndPage)
        {
            Exception error;
            if (!isBitmapLoaded())
                return;
            SetIsProcessing(true);
            try
            {
                // The -1 from the range-less overload is kept as it is. Other values become
                // exclusive, so StartPage 1 and EndPage 1 insert only page 1 and reach imageManager as 1 and
                // 2.
                if (EndPage != -1)
                    EndPage += 1;
                this.imageManager.InsertPage(ImageUri, BeginPosition, StartPage, EndPage, false);
                this.pageCount = imageManager.ICImage.ImagePagesCount;
            }
            catch (Exception ex)
            {
                error = ex;
                if (this.ErrorOccurred != null)
                {
                    this.ErrorOccurred(this, "FailedInsertPage", "FailedInsertPage", error.Message);
                    LogError(error.Message);
                }
            }
        }

        /// <summary>
        /// Insert the pages of the specified file to the new document at the 
        /// beginning position asynchronously.
        /// </summary>
        /// <param name="FileName">File to be inserted.</param>
        /// <param name="BeginPosition">Index of the destination frame - 0-based</param>
        public void InsertPageAsync(string FileName, int BeginPosition)
        {
            Exception error;
            if (!isBitmapLoaded())
                return;
            SetIsProcessing(true);
            try
            {
                // pageCount is left as it is, because the asynchronous insert may still be running when
                // this method returns.
                this.imageManager.InsertPage(FileName, BeginPosition, true);
            }
            catch (Exception ex)
            {
                error = ex;
                if (this.ErrorOccurred != null)
                {
                    // The second key marks this failure as coming from the asynchronous insert.
                    this.ErrorOccurred(this, "FailedInsertPage", "FailedInsertAsync", error.Message);
                    LogError(error.Message);
                }
            }
        }

        /// <summary>
        /// Insert the pages of the specified range in the specified file to the new document at the 
        /// beginning position asynchronously.
        /// </summary>
        /// <param name="FileName">File to be inserted.</param>
        /// <param name="BeginPosition">Index of the destination frame - 0-based</param>
        /// <param name="StartPage">Index of the start frame - 0-based</param>
        /// <param name="EndPage">Index of the end frame - 0-based</param>
        public void InsertPageAsync(string FileName, int BeginPosition, int StartPage, int EndPage)
        {
            Exception error;
            if (!isBitmapLoaded())
                return;
            SetIsProcessing(true);
            try
            {
                if (EndPage != -1)
                    EndPage += 1;
                this.imageManager.InsertPage(FileName, BeginPosition, StartPage, EndPage, true);
            }
            catch (Exception ex)
            {
                error = ex;
                if (this.ErrorOccurred != null)
                {
                    this.ErrorOccurred(this, "FailedInsertPage", "FailedInsertAsync", error.Message);
                    LogError(error.Message);
                }
            }
        }

        /// <summary>
        /// Insert the pages of the specified image stream to the new document at the 
        /// beginning position asynchronously.
        /// </summary>
        /// <param name="imageStream">Stream to be inserted.</param>
        /// <param name="BeginPosition">Index of the destination frame - 0-based</param>
        public void InsertPageAsync(Stream ImageStream, int BeginPosition)
        {
            byte[] imageData;
            if (!isBitmapLoaded())
                return;
            SetIsProcessing(true);
            try
            {
                {
                    // The read happens at once, and only the insert that follows runs in the
                    // background, using the copied bytes.
                    BinaryReader reader = new BinaryReader(ImageStream);
                    imageData = new byte[ImageStream.Length];
                    imageData = reader.ReadBytes((int)ImageStream.Length);
                    reader.Close();
                    ImageStream.Close();
                    ImageStream.Dispose();
                    ImageStream = null;
                    this.imageManager.InsertPage(imageData, BeginPosition, true);
                }
            }
            catch (Exception ex)
            {
                if (this.ErrorOccurred != null)
                {
                    this.ErrorOccurred(this, "FailedInsertPage", "FailedInsertAsync", ex.Message);
                    LogError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Insert the pages of the specified image stream to the new document at the 
        /// beginning position asynchronously.
        /// </summary>
        /// <param name="imageStream">Stream to be inserted.</param>
        /// <param name="BeginPosition">Index of the destination frame - 0-based</param>
        /// <param name="StartPage">Index of the start frame - 0-based</param>
        /// <param name="EndPage">Index of the end frame - 0-based</param>
        public void InsertPageAsync(Stream ImageStream, int BeginPosition, int StartPage, int EndPage)
        {
            byte[] imageData;
            if (!isBitmapLoaded())
                return;
            SetIsProcessing(true);
            try
            {
                {
                    // The stream is read and closed on the calling thread. The background insert
                    // gets only the byte array.
                    BinaryReader reader = new BinaryReader(ImageStream);
                    imageData = new byte[ImageStream.Length];
                    imageData = reader.ReadBytes((int)ImageStream.Length);
                    reader.Close();
                    ImageStream.Close();
                    ImageStream.Dispose();
                    ImageStream = null;
                    if (EndPage != -1)
                        EndPage += 1;
                    this.imageManager.InsertPage(imageData, BeginPosition, StartPage, EndPage, true);
                }
            }
            catch (Exception ex)
            {
                if (this.ErrorOccurred != null)
                {
                    this.ErrorOccurred(this, "FailedInsertPage", "FailedInsertAsync", ex.Message);
                    LogError(ex.Message);
                }
            }
        }
    }
}
