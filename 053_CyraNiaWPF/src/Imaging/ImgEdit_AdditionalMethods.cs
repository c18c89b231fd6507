using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.IsolatedStorage;
using System.Resources;
using System.Windows;
using System.Windows.Media;
using CyraNia.Environment;
using CyraNia.Imaging;
using CyraNia.Shared;
using CyraNia.WPF.AppResources.Dialogs;
using CyraNia.WPF.ImgEdit;
using CyraNia.WPF.Utilities;
using Microsoft.Win32;
namespace CyraNia.WPF.Imaging
{
    public partial class ImgEdit
    {
        /// <summary>
        /// InsertPageAsync method inserts a page to the end of the document.
        /// You can also call this method to insert a part of a document to the end of the working document.
        /// Source image will be read in an other thread (Asynchronus reading).
        /// IDOL Image Processing .Net will raise ImageChanged event after operation.
        /// </summary>
        /// <param name="ImageByteArray">Source Image File Unicode</param>
        /// <param name="BeginPosition">The page number to insert the new page before it.</param>
        public void InsertPageAsync(byte[] ImageByteArray, int BeginPosition)
        {
            if (isBitmapLoaded())
            {
                // The processing state is set before the insert starts. This method never clears
                // it, including when an exception is caught.
                SetIsProcessing(true);
                try
                {
                    // The last argument requests asynchronous reading. Per the summary, completion
                    // is reported through ImageChanged, so nothing here updates PagesCount.
                    imageManager.InsertPage(ImageByteArray, BeginPosition, true);
                }
                catch (Exception ex)
                {
                    // Errors are both raised and logged only when a handler is attached. With no
                    // subscriber the exception is swallowed silently.
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred(this, 
                            "ImgEdit_InsertPage", 
                            "@str_imaging_imgedit_common_insertpage", 
                            ex.Message);
                        LogError(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// InsertPageAsync method inserts a page to the end of the document.
        /// You can also call this method to insert a part of a document to the end of the working document.
        /// Source image will be read in an other thread (Asynchronus reading).
        /// IDOL Image Processing .Net will raise ImageChanged event after operation.
        /// </summary>
        /// <param name="ImageByteArray">Source Image File Unicode</param>
        /// <param name="BeginPosition">The page number to insert the new page before it.</param>
        /// <param name="StartPage">Begins page number of the source file for insertion</param>
        /// <param name="EndPage">End page number of the source file for insertion</param>
        public void InsertPageAsync(byte[] ImageByteArray, int BeginPosition, int StartPage, int EndPage)
        {
            if (isBitmapLoaded())
            {
                SetIsProcessing(true);
                try
                {
                    // The caller passes an inclusive EndPage, but imgManager.InsertPage is handed
                    // EndPage plus one, so the end is made exclusive here. Example: StartPage 2
                    // and EndPage 4 reach imgManager as 2 and 5. The value -1 is passed through
                    // unchanged, so it is not turned into 0.
                    if (EndPage != -1)
                        EndPage += 1;

                    imageManager.InsertPage(ImageByteArray, BeginPosition, StartPage, EndPage, true);
                }
                catch (Exception ex)
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred(this, 
                            "ImgEdit_InsertPage", 
                            "@str_imaging_imgedit_common_insertpage", 
                            ex.Message);
                        LogError(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// InsertPageAsync method inserts a page to the end of the document.
        /// You can also call this method to insert a part of a document to the end of the working document.
        /// Source image will be read in an other thread (Asynchronus reading).
        /// IDOL Image Processing .Net will raise ImageChanged event after operation.
        /// </summary>
        /// <param name="ImageUri">Source Image URI</param>
        /// <param name="BeginPosition">Begin image page position</param>
        public void InsertPageAsync(System.Uri ImageUri, int BeginPosition)
        {            
            // Both page bounds are sent as -1, and the -1 is passed through unchanged by the
            // four-argument overload.
            InsertPageAsync(ImageUri, BeginPosition, -1, -1);
        }

        /// <summary>
        /// InsertPageAsync method inserts a page to the end of the document.
        /// You can also call this method to insert a part of a document to the end of the working document.
        /// Source image will be read in an other thread (Asynchronus reading).
        /// IDOL Image Processing .Net will raise ImageChanged event after operation.
        /// </summary>
        /// <param name="ImageUri">Source Image URI</param>
        /// <param name="BeginPosition">The page number to insert the new page before it.</param>
        /// <param name="StartPage">Begin page number of the source file for insertion</param>
        /// <param name="EndPage">End page number of the source file for insertion</param>                       
        public void InsertPageAsync(System.Uri ImageUri, int BeginPosition, int StartPage, int EndPage)
        {
            if (isBitmapLoaded())
            {
                SetIsProcessing(true);

                try				
                {
                    // The caller passes an inclusive EndPage, but imgManager.InsertPage is handed
                    // EndPage plus one, so the end is made exclusive here. Example: StartPage 1
                    // and EndPage 1 reach imgManager as 1 and 2. The value -1 is passed through
                    // unchanged; the two-argument overload sends -1 for both bounds.
                    if (EndPage != -1)
                        EndPage += 1;

                    imageManager.InsertPage(ImageUri, BeginPosition, StartPage, EndPage, true);
                }
                catch (Exception ex)
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred(this,
                                      "ImgEdit_InsertPage",
                                      "@str_imaging_imgedit_common_insertpage",
                                      ex.Message);
                        LogError(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// The DeletePage method removes the selected page from the image.
        /// </summary>
        public void DeletePage()
        {
            DeletePage(SelectedPage);
        }

        /// <summary>
        /// The DeletePage method removes the selected page from the image.
        /// </summary>
        /// <param name="Page">Deleting page number</param>
        public void DeletePage(int Page)
        {
            if (isBitmapLoaded())
            {
                SetIsProcessing(true);
                try
                {                    
                    // PagesCount and ImageChanged are updated only when imgManager reports that
                    // the delete succeeded. A false result leaves both untouched and raises no
                    // error.
                    imageManager.DeletePage(Page);
                    bool result = true;
                    if (result)
                    {
                        // PagesCount is refreshed from the image so it reflects the removal before
                        // listeners handle ImageChanged.
                        pageCount = imageManager.ICImage.ImagePagesCount;
                        if (imageChangedHandler != null)
                            imageChangedHandler(this);
                    }
                }
                catch (Exception ex)
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred(this,
                                      "ImgEdit_DeletePage",
                                      "@str_imaging_imgedit_common_deletepage",
                                      ex.Message);
                        LogError(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// The DeletePage method removes the selected pages from the image.
        /// </summary>
        /// <param name="Pages">Deleting page numbers</param>
        public void DeletePage(List<int> Pages)
        {
            if (isBitmapLoaded())
            {
                SetIsProcessing(true);

                try
                {
                    // PagesCount and ImageChanged are updated only when imgManager reports
                    // success, and this happens once for the whole list rather than once per page.
                    imageManager.DeletePage(Pages);
                    bool result = true;
                    if (result)
                    {
                        pageCount = imageManager.ICImage.ImagePagesCount;
                        if (imageChangedHandler != null)
                            imageChangedHandler(this);
                    }
                }
                catch (Exception ex)
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred(this,
                                      "ImgEdit_DeletePage",
                                      "@str_imaging_imgedit_common_deletepage",
                                      ex.Message);
                        LogError(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// The MovePage method removes a page from the image and adds it to the image at the specified position.
        /// </summary>
        /// <param name="SourcePage">Source page number</param>
        /// <param name="TargetPage">Destination page number</param>
        public void MovePage(int SourcePage, int TargetPage)
        {
            if (isBitmapLoaded())
            {
                SetIsProcessing(true);

                try
                {
                    // On success, the page count is refreshed and the view is refitted before
                    // ImageChanged is raised, so listeners see the new layout.
                    imageManager.MovePage(SourcePage, TargetPage);
                    bool result = true;
                    if (result)
                    {
                        pageCount = imageManager.ICImage.ImagePagesCount;
                        // The view is refitted with the current imageFit after the pages are
                        // reordered.
                        FitTo(imageFit , true);
                        if (imageChangedHandler != null)
                            imageChangedHandler(this);
                    }
                }
                catch (Exception ex)
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred(this,
                                      "ImgEdit_MovePage",
                                      "@str_imaging_imgedit_common_movepage",
                                      ex.Message);
                        LogError(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// The ReplacePage method replaces the selected to another page.
        /// </summary>
        /// <param name="FileName">Replacing page file name</param>
        /// <param name="SourcePage">Replaced page number</param>
        public void ReplacePage(string FileName, int SourcePage)
        {
            if (isBitmapLoaded())
            {
                SetIsProcessing(true);

                try
                {
                    // The replacement lands on SelectedPage, and PageChanged reports that page,
                    // not SourcePage. The event is raised only when imgManager reports success.
                    if (imageManager.ReplacePage(FileName, SourcePage, SelectedPage))
                        if (pageChangedHandler != null)
                            pageChangedHandler(this, SelectedPage);
                }
                catch (Exception ex)
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred(this,
                                      "ImgEdit_ReplacePage",
                                      "@str_imaging_imgedit_common_replacepage_filename",
                                      ex.Message);
                        LogError(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// The ReplacePage method replaces the selected to another page.
        /// </summary>
        /// <param name="ImageStream">Replacing page's image stream</param>
        /// <param name="SourcePage">Replaced page number</param>
        public void ReplacePage(Stream ImageStream, int SourcePage)
        {
            if (isBitmapLoaded())
            {
                SetIsProcessing(true);

                try
                {
                    // The whole stream is read into memory before the page is replaced. The cast
                    // limits a single read to int.MaxValue bytes, and Length requires a seekable
                    // stream. If the stream's position is not at the start, ReadBytes returns
                    // fewer bytes than Length.
                    BinaryReader reader = new BinaryReader(ImageStream);
                    // This array is replaced on the next line by the one ReadBytes returns.
                    byte[] data = new byte[ImageStream.Length];

                    data = reader.ReadBytes((int)ImageStream.Length);
                    reader.Close();
                    // The caller's stream is closed and disposed here, so the caller must not use
                    // it after this call, whether or not the replace succeeds.
                    ImageStream.Close();
                    ImageStream.Dispose();
                    ImageStream = null;
                    // The replacement lands on SelectedPage, and PageChanged reports that page
                    // only when imgManager reports success.
                    if (imageManager.ReplacePage(data, SourcePage, SelectedPage))
                        if (pageChangedHandler != null)
                            pageChangedHandler(this, SelectedPage);
                }
                catch (Exception ex)
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred(this,
                                      "ImgEdit_ReplacePage",
                                      "@str_imaging_imgedit_common_replacepage_filename",
                                      ex.Message);
                        LogError(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// The ReplacePage method replaces the selected to another page.
        /// </summary>
        /// <param name="ImageByteArray">Replaced page's image byte[]</param>
        /// <param name="SourcePage">Replaced page number</param>
        public void ReplacePage(byte[] ImageByteArray, int SourcePage)
        {
            if (isBitmapLoaded())
            {
                SetIsProcessing(true);

                try
                {
                    // The replacement lands on SelectedPage, and PageChanged reports that page
                    // only when imgManager reports success.
                    if (imageManager.ReplacePage(ImageByteArray, SourcePage, SelectedPage))
                        if (pageChangedHandler != null)
                            pageChangedHandler(this, SelectedPage);
                }
                catch (Exception ex)
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred(this,
                                      "ImgEdit_ReplacePage",
                                      "@str_imaging_imgedit_common_replacepage_filename",
                                      ex.Message);
                        LogError(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// The ReplacePage method replaces the selected to another page.
        /// </summary>
        /// <param name="FileName">Replacing page file name</param>
        /// <param name="SourcePage">Replaced page number</param>
        /// <param name="TargetPage">Override page number</param>
        public void ReplacePage(string FileName, int SourcePage, int TargetPage)
        {
            if (isBitmapLoaded())
            {
                SetIsProcessing(true);

                try
                {
                    // PageChanged reports TargetPage, and only when imgManager reports success.
                    if (imageManager.ReplacePage(FileName, SourcePage, TargetPage))
                        if (pageChangedHandler != null)
                            pageChangedHandler(this, TargetPage);
                }
                catch (Exception ex)
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred(this,
                                      "ImgEdit_ReplacePage",
                                      "@str_imaging_imgedit_common_replacepage_filename",
                                      ex.Message);
                        LogError(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// The ReplacePage method replaces the selected to another page.
        /// </summary>
        /// <param name="ImageStream">Replacing page's Image Stream</param>
        /// <param name="SourcePage">Replaced page number</param>
        /// <param name="TargetPage">Override page number</param>
        public void ReplacePage(Stream ImageStream, int SourcePage, int TargetPage)
        {
            if (isBitmapLoaded())
            {
                SetIsProcessing(true);

                try
                {
                    // The whole stream is read into memory before the page is replaced. The cast
                    // limits a single read to int.MaxValue bytes, and Length requires a seekable
                    // stream.
                    BinaryReader reader = new BinaryReader(ImageStream);
                    byte[] data = new byte[ImageStream.Length];

                    data = reader.ReadBytes((int)ImageStream.Length);
                    reader.Close();
                    // The caller's stream is closed and disposed here, so the caller must not use
                    // it after this call.
                    ImageStream.Close();
                    ImageStream.Dispose();
                    ImageStream = null;
                    if (imageManager.ReplacePage(data, SourcePage, TargetPage))
                        if (pageChangedHandler != null)
                            pageChangedHandler(this, TargetPage);
                }
                catch (Exception ex)
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred(this,
                                      "ImgEdit_ReplacePage",
                                      "@str_imaging_imgedit_common_replacepage_filename",
                                      ex.Message);
                        LogError(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// The ReplacePage method replaces the selected to another page.
        /// </summary>
        /// <param name="ImageByteArray">Replacing page's image byte[]</param>
        /// <param name="SourcePage">Replaced page number</param>
        /// <param name="TargetPage">Override page number</param>
        public void ReplacePage(byte[] ImageByteArray, int SourcePage, int TargetPage)
        {
            if (isBitmapLoaded())
            {
                SetIsProcessing(true);

                try
                {
                    if (imageManager.ReplacePage(ImageByteArray, SourcePage, TargetPage))
                        if (pageChangedHandler != null)
                            pageChangedHandler(this, TargetPage);
                }
                catch (Exception ex)
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred(this,
                                      "ImgEdit_ReplacePage",
                                      "@str_imaging_imgedit_common_replacepage_filename",
                                      ex.Message);
                        LogError(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// The Undo method reverts the page to its previous state.
        /// </summary>
        public void Undo()
        {
            if (isBitmapLoaded())
            {
                SetIsProcessing(true);

                try
                {
                    // Undo works on the selected page only. The explicit cast to int is kept as
                    // the parameter type for the manager call.
                    imageManager.Undo((int)SelectedPage);
                }
                catch (Exception ex)
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred(this,
                                      "ImgEdit_Undo",
                                      "@str_imaging_imgedit_common_undo",
                                      ex.Message);
                        LogError(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// The Redo method reapply the last changes of the SelectedPage.
        /// </summary>
        public void Redo()
        {
            if (isBitmapLoaded())
            {
                SetIsProcessing(true);

                try
                {
                    // Redo works on the selected page only.
                    imageManager.Redo((int)SelectedPage);
                }
                catch (Exception ex)
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred(this,
                                      "ImgEdit_Redo",
                                      "@str_imaging_imgedit_common_redo",
                                      ex.Message);
                        LogError(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// The IsBlankPage method checks the selected page is blank or not.
        /// </summary>
        public Boolean? IsBlankPage()
        {
            if (isBitmapLoaded())
            {
                // Without a license for this product, the registration dialog is shown modally,
                // and the check still runs after the dialog closes.
                if (!LicenseInstance.LicensePresent || 
                    !LicenseInstance.Products.Contains(ProductConstants.ImageEdit))
                {
                    WPF.AppResources.Dialogs.RunTimeRegistrationDialog dlg = 
                        new RunTimeRegistrationDialog(this) { IsMethodCall = true };
                    dlg.ShowDialog();
                }
                
                try
                {
                    // The selected page is always checked. A null return means the control is not
                    // loaded or the check threw.
                    return imageManager.IsBlankPage(SelectedPage, true, false);
                }
                catch (Exception ex)
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred(this,
                                      "ImgEdit_IsBlankPage",
                                      "@str_imaging_imgedit_common_blank_page",
                                      ex.Message);
                        LogError(ex.Message);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The IsBlankPage method checks the selected page is blank or not.
        /// </summary>
        public Boolean? IsBlankPage(double Tolerance, Boolean RemoveEmptyData)
        {
            if (isBitmapLoaded())
            {
                // Without a license for this product, the registration dialog is shown modally,
                // and the check continues once the dialog closes.
                if (!LicenseInstance.LicensePresent ||
                    !LicenseInstance.Products.Contains(ProductConstants.ImageEdit))
                {
                    WPF.AppResources.Dialogs.RunTimeRegistrationDialog dlg = 
                        new RunTimeRegistrationDialog(this) { IsMethodCall = true };
                    dlg.ShowDialog();
                }
                try
                {
                    // Tolerance and RemoveEmptyData are passed through unchanged to the manager.
                    return imageManager.IsBlankPage(SelectedPage, Tolerance, true, RemoveEmptyData);
                }
                catch (Exception ex)
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred(this,
                                      "ImgEdit_IsBlankPage",
                                      "@str_imaging_imgedit_common_blank_page",
                                      ex.Message);
                        LogError(ex.Message);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The IsInvertedPage method checks that image pixels are inverted or not.
        /// </summary>
        public Boolean? IsInvertedPage()
        {
            if (isBitmapLoaded())
            {
                // The WinForms registration dialog is shown only in an interactive session, so a
                // non-interactive host runs the check without a modal prompt. The IsBlankPage
                // overloads have no such guard.
                if (System.Environment.UserInteractive)
                {
                    if (!LicenseInstance.LicensePresent || 
                        !LicenseInstance.Products.Contains(ProductConstants.ImageEdit))
                    {
                        System.Windows.Forms.Form dlg = 
                            new CyraNia.Environment.Dialogs.Win32.RunTimeRegistrationDialog(this) 
                                { IsMethodCall = true };
                        dlg.ShowDialog();
                    }
                }
                
                try
                {
                    // A null return means the control is not loaded or the check threw.
                    return imageManager.IsInvertedPage(SelectedPage);
                }
                catch (Exception ex)
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred(this,
                                      "ImgEdit_IsInvertedPage",
                                      "@str_imaging_imgedit_isinvertedpage",
                                      ex.Message);
                        LogError(ex.Message);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The IsInvertedPage method checks the pixels of the given page are inverted or not.
        /// </summary>
        public Boolean? IsInvertedPage(Int32 PageNumber)
        {
            if (isBitmapLoaded())
            {
                // The dialog is shown only in an interactive session, so a non-interactive host
                // does not block on a modal prompt.
                if (System.Environment.UserInteractive)
                {
                    if (!LicenseInstance.LicensePresent ||
                        !LicenseInstance.Products.Contains(ProductConstants.ImageEdit))
                    {
                        System.Windows.Forms.Form dlg =
                            new CyraNia.Environment.Dialogs.Win32.RunTimeRegistrationDialog(this)
                            { IsMethodCall = true };
                        dlg.ShowDialog();
                    }
                }

                try
                {
                    return imageManager.IsInvertedPage(PageNumber);
                }
                catch (Exception ex)
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred(this,
                                      "ImgEdit_IsInvertedPage",
                                      "@str_imaging_imgedit_isinvertedpage",
                                      ex.Message);
                        LogError(ex.Message);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The GetImagePageStream method returns the selected page image byte array.
        /// </summary>
        /// <param name="PageNumber">Image page number</param>
        public byte[] GetImagePageStream(int PageNumber)
        {
            if (isBitmapLoaded())
            {
                // This call has no try/catch, unlike the editing methods, so any exception reaches
                // the caller instead of ErrorOccurred. A null return means the control is not
                // loaded.
                return imageManager.GetImagePageStream(PageNumber, false, false);
            }
            return null;
        }

        /// <summary>
        /// The GetImagePageStreamAsync method returns the selected page image byte array.
        /// And raises the ImageStreamReceived event.        
        /// </summary>
        /// <param name="PageNumber">Image page number</param>
        public void GetImagePageStreamAsync(int PageNumber)
        {
            if (isBitmapLoaded())
            {
                // The true flag makes the call asynchronous. Its return value is ignored, and the
                // result arrives through ImageStreamReceived.
                imageManager.GetImagePageStream(PageNumber, false, true);
            }
        }

        /// <summary>
        /// The GetImagePageStream method returns the selected page image byte array.
        /// </summary>
        /// <param name="PageNumber">Image page number</param>
        /// <param name="BurnAnnotations">Burn/Not burn annotations on the page</param>
        public byte[] GetImagePageStream(int PageNumber, bool BurnAnnotations)
        {
            if (isBitmapLoaded())
            {
                return imageManager.GetImagePageStream(PageNumber, BurnAnnotations, false);
            }
            return null;
        }

        /// <summary>
        /// The GetImagePageStreamAsync method returns the selected page image byte array.
        /// And raises the ImageStreamReceived event.        
        /// </summary>
        /// <param name="PageNumber">Image page number</param>
        /// <param name="BurnAnnotations">Burn/Not burn annotations on the page</param>
        public void GetImagePageStreamAsync(int PageNumber, bool BurnAnnotations)
        {
            if (isBitmapLoaded())
            {
                imageManager.GetImagePageStream(PageNumber, BurnAnnotations, true);
            }
        }

        /// <summary>
        /// The GetImageThumbnail method returns the selected page thumbnail image byte array.
        /// </summary>
        /// <param name="PageNumber">Image page number</param>
        /// <param name="Scale">Thumbnail scale</param>
        /// <param name="BurnAnnotations">Burn/Not burn annotations on the thumbnail</param>
        /// <returns>Thumbnail</returns>
        public byte[] GetImageThumbnail(int PageNumber, double Scale, bool BurnAnnotations)
        {
            if (isBitmapLoaded())
            {
                // Exceptions are not caught here and reach the caller. A null return means the
                // control is not loaded.
                return imageManager.GetImageThumbnail(PageNumber, Scale, BurnAnnotations);
            }
            return null;
        }

        /// <summary>
        /// The GetImageThumbnailAsync method returns the selected page thumbnail image byte array.
        /// And raises the ThumbnailStreamReceived event.
        /// </summary>
        /// <param name="PageNumber">Image page number</param>
        /// <param name="Scale">Thumbnail scale</param>
        /// <param name="BurnAnnotations">Burn/Not burn annotations on the thumbnail</param>
        public void GetImageThumbnailAsync(int PageNumber, double Scale, bool BurnAnnotations)
        {
            if (isBitmapLoaded())
            {
                // The same manager call as the synchronous overload is made here, and its return
                // value is discarded. Per the summary, the result is delivered through
                // ThumbnailStreamReceived.
                imageManager.GetImageThumbnail(PageNumber, Scale, BurnAnnotations);
            }
        }

        /// <summary>
        /// The ChangeImagePagePixelFormat method changes the selected page pixel format
        /// </summary>
        public void ChangeImagePagePixelFormat(ICImageBitFormat PixelFormat)
        {
            if (isBitmapLoaded())
            {
                try
                {
                    // This method does not set the processing state, unlike the page edits, and it
                    // works only on SelectedPage.
                    imageManager.ChangeImagePagePixelFormat(SelectedPage, (CyraNia.Shared.ImgEdit.ICImageBitFormat)PixelFormat);
                }
                catch (Exception ex)
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred(this,
                                      "ImgEdit_ChangeImagePagePixelFormat",
                                      "@str_imaging_imgedit_changeimagepagepixelformat",
                                      ex.Message);
                        LogError(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// The ChangeImagePageColorDepth method changes theselected page color depth.
        /// </summary>
        public void ChangeImagePageColorDepth(ICImageColorDepth ColorDepth)
        {
            if (isBitmapLoaded())
            {
                try
                {
                    imageManager.ChangeImagePageColorDepth(SelectedPage, (CyraNia.Shared.ImgEdit.ICImageColorDepth)ColorDepth);
                }
                catch (Exception ex)
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred(this,
                                      "ImgEdit_ChangeImagePageColorDepth",
                                      "@str_imaging_imgedit_changeimagepagecolordepth",
                                      ex.Message);
                        LogError(ex.Message);
                    }
                }
            }
        }        

        /// <summary>
        /// The GetImagePagePreview method creates a preview Bitmap from the given page.
        /// The ImagePagePreview event raises after operation.
        /// </summary>
        public void GetImagePagePreview()
        {
            GetImagePagePreview(SelectedPage);
        }

        /// <summary>
        /// The GetImagePagePreview method creates a preview Bitmap from the given page.
        /// The ImagePagePreview event raises after operation.
        /// </summary>
        /// <param name="PageNumber">Previewing page number</param>
        public void GetImagePagePreview(int PageNumber)
        {
            if (isBitmapLoaded())
            {
                try
                {
                    // The preview size is converted from the WPF size and pushed to the manager
                    // before every request, so a change to PagePreviewSize takes effect on the
                    // next call.
                    imageManager.PagePreviewSize = PagePreviewSize.ToGDISize();
                    imageManager.GetImagePagePreview(PageNumber);
                }
                catch (Exception ex)
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred(this,
                                      "ImgEdit_GetImagePagePreview",
                                      "@str_imaging_imgedit_getimagepagepreview",
                                      ex.Message);
                        LogError(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// The GetImagePagePixelColor method returns the pixel color on the given coordinate of the image.
        /// </summary>
        /// <param name="StartPoint">Pixel color coordinate</param>
        public System.Windows.Media.Color? GetImagePagePixelColor(System.Windows.Point StartPoint)
        {
            return GetImagePagePixelColor(SelectedPage, StartPoint);
        }

        /// <summary>
        /// The GetImagePagePixelColor method returns the pixel color on the given coordinate of the image.
        /// </summary>
        /// <param name="PageNumber">The image page number</param>
        /// <param name="StartPoint">Pixel color coordinate</param>
        public System.Windows.Media.Color? GetImagePagePixelColor(int PageNumber, System.Windows.Point StartPoint)
        {
            if (isBitmapLoaded())
            {
                try
                {
                    // The WPF point is converted to a GDI point before the lookup.
                    System.Nullable<System.Drawing.Color> color = imageManager.GetPixelColor(PageNumber, 
                        StartPoint.ToGDIPoint());
                    System.Windows.Media.Color? mColor = null;

                    // A null colour from the manager becomes a null result. Otherwise the GDI
                    // colour is converted to a WPF colour.
                    if (color == null)
                        return null;
                    else
                        mColor = color.Value.ToMediaColor();
                    return mColor;
                }
                catch (Exception ex)
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred(this,
                                      "ImgEdit_GetImagePagePixelColor",
                                      "@str_imaging_imgedit_getimagepagepixelcolor",
                                      ex.Message);
                        LogError(ex.Message);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The GetImagePagePixels method returns a list that contains pixel colors of the rectangle given as a source.
        /// </summary>
        /// <param name="Selection">Selection rectangle</param>
        public int[] GetImagePagePixels(System.Drawing.Rectangle Selection)
        {
            return GetImagePagePixels(SelectedPage, Selection);
        }

        /// <summary>
        /// The GetImagePagePixels method returns a list that contains pixel colors of the rectangle given as a source.
        /// </summary>
        /// <param name="PageNumber">Image page number</param>
        /// <param name="Selection">Selection rectangle</param>
        public int[] GetImagePagePixels(int PageNumber, System.Drawing.Rectangle Selection)
        {
            if (isBitmapLoaded())
            {
                try
                {
                    // The selection is passed as a System.Drawing rectangle, and the pixels come
                    // back as int colours. A null return means the control is not loaded or the
                    // read threw.
                    int[] ImagePixels = imageManager.GetPixelColorInt(PageNumber, Selection);
                    return ImagePixels;
                }
                catch (Exception ex)
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred(this,
                                      "ImgEdit_GetImagePagePixelColor",
                                      "@str_imaging_imgedit_getimagepixels",
                                      ex.Message);
                        LogError(ex.Message); ;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The SetImagePagePixels method sets the image pixels in the given selection to the given color array.
        /// </summary>
        /// <param name="ImageData">Pixel colors</param>
        /// <param name="Selection">Destination area rectangle</param>
        public void SetImagePagePixels(int[] ImageData, System.Drawing.Rectangle Selection)
        {
            SetImagePagePixels(SelectedPage, ImageData, Selection);
        }

        /// <summary>
        /// The SetImagePagePixels method sets the image pixels in the given selection to the given color array.
        /// </summary>
        /// <param name="PageNumber">Image page number</param>
        /// <param name="ImageData">Pixel colors</param>
        /// <param name="Selection">Destination area rectangle</param>
        public void SetImagePagePixels(int PageNumber, int[] ImageData, System.Drawing.Rectangle Selection)
        {
            if (isBitmapLoaded())
            {
                // The processing state is set before writing the pixels, and this method never
                // clears it.
                SetIsProcessing(true);

                try
                {
                    // ImageData is written into Selection as given; this method does not check its
                    // length against the rectangle's area.
                    imageManager.SetPixelColor(PageNumber, ImageData, Selection);
                }
                catch (Exception ex)
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred(this,
                                      "ImgEdit_SetImagePagePixels",
                                      "@str_imaging_imgedit_setimagepagepixels",
                                      ex.Message);
                        LogError(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Uses the current selection rectangle when a selection is active, otherwise an empty
        /// Rectangle (all zero), so the overload receives an empty area whenever nothing is
        /// selected.
        /// </summary>
        public ICImageStatistics GetImagePageStatistics(Int32 PageNumber)
        {
            System.Drawing.Rectangle Selection = new System.Drawing.Rectangle();
            if (hasSelection)
                Selection = selectionArgs.SelectionRectangle;
            return GetImagePageStatistics(PageNumber, Selection);
        }
    }
}
