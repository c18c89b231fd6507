/*
 * Serves the image text search, paste, save, page and image close, and barcode read requests of
 * each remote client, working on the ImageManager held in that client's ICServiceClient entry.
 * Each public entry point unpacks MessageData from the WCF message, looks up the caller in
 * activeClients while holding a lock on that dictionary, checks its inputs, then configures and
 * starts the long-running work. Results come back through event handlers (OnTextSearchCompleted,
 * OnPageSaved, NotifySaveFinished, OnBarcodeScanFinished). These handlers find their caller again
 * from state stored on the sender: ImageManagerIdentifier, ICImageOCRTag or the decoder's own
 * identifier. Handlers are attached just before the work starts and detached in the final
 * callback, so progress events keep flowing until the work reports that it is finished.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.ServiceModel;
using CyraNia.Imaging;
using CyraNia.Imaging.Annotations;
using CyraNia.Imaging.Annotations.Objects;
using CyraNia.Imaging.Contracts;
using CyraNia.Shared.Common;
using CyraNia.Shared.ImgEdit;
using CyraNia.Shared.ImgAnnotations;
using CyraNia.Shared.ImgBarcodes;
using ICImageWordList = CyraNia.Imaging.ICImageWordList;
using ICImageOutputType = CyraNia.Imaging.ICImageOutputType;
using ICImageSavePageOptions = CyraNia.Imaging.ICImageSavePageOptions;
using ICImageBarcodeOrientation = CyraNia.Shared.ImgBarcodes.ICImageBarcodeOrientation;
using ICImageBarcodeType = CyraNia.Shared.ImgBarcodes.ICImageBarcodeType;
using ICImageBarcodePageType = CyraNia.Shared.ImgBarcodes.ICImageBarcodePageType;

namespace CyraNia.WS.Imaging
{
    /// <summary>
    /// Service Management
    /// </summary>
    public partial class ImageManagerService : IImageManagerService
    {
        #region WSImgTextSearch

        /// <summary>
        /// This method search text
        /// </summary>
        /// <param name="message"></param>
        public void SearchText(System.ServiceModel.Channels.Message message)
        {
            ICServiceClient serviceClient;
            // The calling identifier in SecurityValues is the key for every lookup below; a
            // message without SecurityValues throws here, before the lock is taken.
            MessageData messageData = message.GetBody<MessageData>();
            // The lock covers the lookup, the validation and the start of the search, so no other
            // request can change activeClients while this client's ImageManager is being
            // configured.
            lock (activeClients)
            {
                if (activeClients.ContainsKey(messageData.SecurityValues.CallingIdentifier))
                {
                    // The 'as' cast yields null for an entry of another type; the null check on
                    // the next line sends that case to the same log path as a client without an
                    // ImageManager.
                    serviceClient = activeClients[messageData.SecurityValues.CallingIdentifier] as ICServiceClient;
                    if (serviceClient != null && serviceClient.ImageManager != null)
                    {
                        // OCR needs a language data directory on the server; if it is unset or
                        // missing, the request is refused before any handler is attached, so no
                        // completion event can ever fire for it.
                        if (String.IsNullOrEmpty(ocrLanguagesPath) || !Directory.Exists(ocrLanguagesPath))
                        {
                            ReportError(messageData.SecurityValues.CallingIdentifier, StreamTools.ac(2027733099), StreamTools.ac(2027733589), MessageData.ProductType.SLImgEdit);
                            return;
                        }

                        // The language and the search parameters are both needed below; each
                        // missing block is reported separately and ends the request before the
                        // ImageManager is touched.
                        if (messageData.ImageOCRValues == null)
                        {
                            ReportErrorToClient(callbackClient, StreamTools.ac(2027733099), StreamTools.ac(2027733500), MessageData.ProductType.SLImgEdit);
                            return;
                        }

                        if (messageData.ImageTextSearchValues == null)
                        {
                            ReportErrorToClient(callbackClient, StreamTools.ac(2027733099), StreamTools.ac(2027733108), MessageData.ProductType.SLImgEdit);
                            return;
                        }

                        // Every property is set before SearchText or SearchPageText runs, so the
                        // search reads a complete configuration.
                        serviceClient.ImageManager.OCRLanguagesPath = ocrLanguagesPath;
                        // The handler is attached on each request and detached only when a result
                        // arrives with isFinished true; until then OnTextSearchCompleted receives
                        // every intermediate page result.
                        serviceClient.ImageManager.TextSearchCompleted += new CyraNia.Imaging.ICImageManager.TextSearchCompletedEventHandler(OnTextSearchCompleted);
                        // The client's language value is cast straight to the imaging enum, so the
                        // two enums must keep matching numeric values.
                        serviceClient.ImageManager.ImageOCRLanguage = (CyraNia.Imaging.ICImageOCRLanguages)messageData.ImageOCRValues.ImageOCRLanguage;
                        serviceClient.ImageManager.ImageOCRType = CyraNia.Imaging.ICImageOCRType.Alfanumeric;
                        // OnTextSearchCompleted only receives the sender, so the caller's
                        // identifier is stored on the ImageManager for the reply to be routed
                        // back.
                        serviceClient.ImageManager.ImageManagerIdentifier = messageData.SecurityValues.CallingIdentifier;
                        // The request's search values are parked on the ImageManager so the
                        // completion handler can echo them to the client, since the event
                        // arguments do not carry them.
                        serviceClient.ImageManager.ICImageOCRTag = messageData.ImageTextSearchValues;
                        // SearchAllDocument chooses a multi-page search that takes NextPage and
                        // SearchUp, rather than a search of StartPage alone, which ignores both.
                        if (messageData.ImageTextSearchValues.SearchAllDocument)
                        {
                            serviceClient.ImageManager.SearchText(messageData.ImageTextSearchValues.SearchValue,
                                        messageData.ImageTextSearchValues.StartPage,
                                        messageData.ImageTextSearchValues.NextPage,
                                        messageData.ImageTextSearchValues.MatchAllWord,
                                        messageData.ImageTextSearchValues.MatchCase,
                                        messageData.ImageTextSearchValues.SearchUp,
                                        false);
                        }
                        else
                        {
                            serviceClient.ImageManager.SearchPageText(messageData.ImageTextSearchValues.SearchValue,
                                                messageData.ImageTextSearchValues.StartPage,
                                                messageData.ImageTextSearchValues.MatchAllWord,
                                                messageData.ImageTextSearchValues.MatchCase,
                                                false);
                        }
                        return;

                    }

                    // Reached when the identifier is registered but the entry is not an
                    // ICServiceClient or has no ImageManager; the request is only logged and the
                    // client gets no reply.
                    WriteLog(StreamTools.ac(2027733099), StreamTools.ac(2027733207));
                    return;
                }

                // Reached for an unknown calling identifier; again only a log entry is written.
                WriteLog(StreamTools.ac(2027733099), StreamTools.ac(2027733008));
            }
        }

        /// <summary>
        /// This method occurs when an image search is finished
        /// </summary>
        /// <param name="sender">The image manager associated with the search</param>
        /// <param name="maximumPage">The maximum image page</param>
        /// <param name="pagePosition">The image page position</param>
        /// <param name="wordList">It is null if no word found or if not result type include word item, otherwise it contains the word list of the image page</param>
        /// <param name="isFinished">True if the search finished, otherwise false</param>
        private void OnTextSearchCompleted(object sender, int maximumPage, int pagePosition, ICImageWordList wordList, bool isFinished)
        {
            ICImageManager imageManager;
            // The sender is the ImageManager that raised TextSearchCompleted, which carries the
            // identifier and the search values stored by SearchText.
            imageManager = sender as ICImageManager;
            // Detaching only on the final event keeps per-page results arriving; a new delegate
            // built from the same target and method compares equal, so this removes the handler
            // attached in SearchText.
            if (isFinished)
                imageManager.TextSearchCompleted -= new CyraNia.Imaging.ICImageManager.TextSearchCompletedEventHandler(OnTextSearchCompleted);

            ICImageTextSearchValues searchValues;
            // The stored tag gives back the original search parameters, which are copied into the
            // reply field by field.
            searchValues = imageManager.ICImageOCRTag as ICImageTextSearchValues;

            // A new MessageData with its own ImageTextSearchValues is built, so the reply carries
            // no other field from the request.
            MessageData response = new MessageData();
            response.ImageTextSearchValues = new ICImageTextSearchValues();

            try
            {
                response.ResponseInformationType = MessageData.InformationType.TextSearchResultInformation;
                // The page is loaded only when words were found; the next line then reads
                // ImagePages at pagePosition in either case.
                if (wordList != null)
                    imageManager.LoadImagePage(pagePosition);

                // pagePosition is used directly as the list index, so an index outside ImagePages
                // throws into the catch below and the client receives an error instead of a
                // result.
                response.ImagePage = imageManager.ICImage.ImagePages[pagePosition];
                response.SelectedPage = pagePosition;
                response.ImageTextSearchValues.MatchAllWord = searchValues.MatchAllWord;
                response.ImageTextSearchValues.MatchCase = searchValues.MatchCase;
                response.ImageTextSearchValues.SearchAllDocument = searchValues.SearchAllDocument;
                response.ImageTextSearchValues.SearchValue = searchValues.SearchValue;
                response.ImageTextSearchValues.StartPage = searchValues.StartPage;
                response.ImageTextSearchValues.SearchUp = searchValues.SearchUp;
                // WorkFinished tells the client whether more TextSearchCompleted replies will
                // follow; only the last reply has it set.
                response.ImageTextSearchValues.WorkFinished = isFinished;
                response.ErrorStatus = true;

                // The reply goes to the identifier stored on the ImageManager, not to the
                // request's sender, because this runs inside the event and not inside the request.
                SendMessageToClient(imageManager.ImageManagerIdentifier, response, StreamTools.ac(2027733701));
            }
            catch (Exception ex)
            {
                // Failures while building the reply are sent back by identifier and also logged,
                // so the client learns the search ended with an error.
                ReportError(imageManager.ImageManagerIdentifier, StreamTools.ac(2027733099), ex.Message, MessageData.ProductType.SLImgEdit);
                WriteLog(StreamTools.ac(2027733099), ex.Message);
            }
        }

        #endregion

        #region WSImgEdit

        /// <summary>
        /// This method paste the image from clipboard into the image page
        /// </summary>
        /// <param name="message"></param>
        public void PasteIntoImage(System.ServiceModel.Channels.Message message)
        {
            // PasteIntoImage, SaveImage, ClosePage and CloseImage share one pattern: look up the
            // client under the lock, act only when it has an ImageManager, and report any
            // exception to the client's LocalClient.
            MessageData messageData = message.GetBody<MessageData>();
            lock (activeClients)
            {
                if (activeClients.ContainsKey(messageData.SecurityValues.CallingIdentifier))
                {
                    ICServiceClient client = activeClients[messageData.SecurityValues.CallingIdentifier] as ICServiceClient;
                    // Unlike SearchText, no null check is made on client, so an entry of another
                    // type throws here; an unknown identifier or a missing ImageManager produces
                    // no reply and no log entry.
                    if (client.ImageManager != null)
                    {
                        try
                        {
                            // The manager is prepared from the message before the paste, so the
                            // paste acts on the state the client sent.
                            PrepareImageManager(client, messageData);
                            // The pasted bytes are placed at the clipboard X and Y of the selected
                            // page; that page is then read back in its changed state.
                            client.ImageManager.PasteIntoImage(messageData.SelectedPage, messageData.ClipboardValues.X, messageData.ClipboardValues.Y, messageData.ClipboardValues.PasteImage);
                            // The request message itself is reused as the reply, with the changed
                            // page, the page count and the PageChanged event added.
                            messageData.ImageEvent = MessageData.ImageEventType.PageChanged;
                            messageData.ImagePage = client.ImageManager.ICImage.ImagePages[messageData.SelectedPage];
                            messageData.PageCount = client.ImageManager.ICImage.ImagePages.Count;
                            messageData.ErrorStatus = true;
                            //does not send back the image data, to save time in very big images
                            messageData.ClipboardValues.PasteImage = new byte[0];
                            // Because the clipboard bytes were emptied just above, the reply
                            // carries the updated page but not the pasted image.
                            SendMessageToClient(messageData.SecurityValues.CallingIdentifier, messageData, StreamTools.ac(2027737024));
                        }
                        catch (Exception ex)
                        {
                            ReportErrorToClient(client.LocalClient, StreamTools.ac(2027734999), ex.Message, MessageData.ProductType.SLImgEdit);
                            WriteLog(StreamTools.ac(2027736885), ex.Message);
                        }
                    }
                 }
            }

        }

        /// <summary>
        /// This method save an image with all image page
        /// </summary>
        public void SaveImage(System.ServiceModel.Channels.Message message)
        {
            // Save starts asynchronously: this method only applies the client's metadata and
            // annotations, attaches the save events and starts SaveImageAs; the results arrive
            // through OnPageSaved and NotifySaveFinished.
            MessageData messageData = message.GetBody<MessageData>();
            lock (activeClients)
            {
                if (activeClients.ContainsKey(messageData.SecurityValues.CallingIdentifier))
                {
                    ICServiceClient client = activeClients[messageData.SecurityValues.CallingIdentifier] as ICServiceClient;
                    if (client.ImageManager != null)
                    {
                        try
                        {
                            // Metadata and annotations from the client are written onto the pages
                            // before saving so they become part of the output; each helper catches
                            // and logs its own errors, so a failure there does not stop the save.
                            ApplyPageMetadata(messageData.SecurityValues.CallingIdentifier, messageData.OutputValues.ImageMetadata);
                            ApplyPageAnnotations(messageData.SecurityValues.CallingIdentifier, messageData.OutputValues.ImageAnnotationObjects);

                            // Both handlers are attached before SaveImageAs so that no page event
                            // is missed; NotifySaveFinished detaches them both.
                            client.ImageManager.PageSaved += new ICImageManager.PageSavedDelegate(OnPageSaved);
                            client.ImageManager.SaveFinished += new ICImageManager.SaveFinishedDelegate(NotifySaveFinished);

                            // For a local file the result is requested as a byte array, which
                            // NotifySaveFinished returns in OutputValues.ImageOutput; for a remote
                            // file the output type already set on the manager is kept.
                            if (!messageData.OutputValues.IsRemoteFile)
                                client.ImageManager.ImageOutputType = ICImageOutputType.ByteArray;

                            client.ImageManager.SaveCompressedFile = messageData.OutputValues.SaveCompressedStream;

                            //save only the page displayed
                            if ((ICImageSavePageOptions)messageData.OutputValues.PageOptions == ICImageSavePageOptions.Page)
                                messageData.OutputValues.PageRange.Add(messageData.SelectedPage);

                            // The format, compression and page option values are cast from the
                            // message's numbers to the imaging enums, so both sides must keep the
                            // same numeric values.
                            client.ImageManager.SaveImageAs(messageData.OutputValues.ImageFilename,
                                                (ICImageOutputFormat)messageData.OutputValues.ImageFormat,
                                                (ICPritaRiaression)messageData.OutputValues.PritaRiaression,
                                                (ICImageSavePageOptions)messageData.OutputValues.PageOptions,
                                                messageData.OutputValues.PageRange);
                        }
                        catch (Exception ex)
                        {
                            ReportErrorToClient(client.LocalClient, StreamTools.ac(2027735036), ex.Message, MessageData.ProductType.SLImgEdit);
                            WriteLog(StreamTools.ac(2027735036), ex.Message);
                        }
                    }
                 }
            }
        }

        /// <summary>
        /// This method occurs when the save is finished
        /// </summary>
        /// <param name="sender">The ICImageManager object that is executing the save</param>
        /// <param name="imageOutputResult">The image output result</param>
        private void NotifySaveFinished(object sender, ICImageOutputResult imageOutputResult)
        {
            ICImageManager imageManager;
            imageManager = sender as ICImageManager;
            // Both handlers are detached first, so a later save on the same manager does not call
            // them twice.
            imageManager.PageSaved -= new ICImageManager.PageSavedDelegate(OnPageSaved);
            imageManager.SaveFinished -= new ICImageManager.SaveFinishedDelegate(NotifySaveFinished);

            // A new MessageData is built for the final reply, so fields of the request do not
            // return to the client.
            MessageData response = new MessageData();
            try
            {
                // These lines assume OutputValues already exists on a new MessageData; if it does
                // not, the catch below reports the error.
                response.OutputValues.ImageOutput = imageOutputResult.OutputByteArray;
                response.OutputValues.SavedImageAnnotations = imageOutputResult.OutputAnnotations;
                // For every save option except Range, the reply also carries the file properties,
                // the whole image and the ImageLoaded event, so the client can treat the saved
                // file as the one now open; a Range save sends only the output, the annotations
                // and the page count.
                if (imageManager.SaveImagePageOptions != ICImageSavePageOptions.Range)
                {
                    response.ImageFileProperties = new ICImageFileProperties();
                    response.ImageFileProperties.ImageFileDirectory = imageManager.ImageFileDirectory;
                    response.ImageFileProperties.ImageFileExtension = imageManager.ImageFileExtension;
                    response.ImageFileProperties.ImageFileFormat = imageManager.ImageFileFormat;
                    response.ImageFileProperties.ImageFileName = imageManager.ImageFileName;
                    response.ImageFileProperties.ImageFilePath = imageManager.ImageFilePath;
                    response.ImageFileProperties.ImageFileSize = imageManager.ImageFileSize;
                    response.ImageEvent = MessageData.ImageEventType.ImageLoaded;
                    response.ImageObject = imageManager.ICImage;
                }
                response.PageCount = imageManager.ICImage.ImagePages.Count;
                response.ErrorStatus = true;
                // SaveFinished true marks the last message of this save, in contrast to the false
                // sent with each OnPageSaved progress message.
                response.OutputValues.SaveFinished = true;
                SendMessageToClient(imageManager.ImageManagerIdentifier, response, StreamTools.ac(2027734796));
            }
            catch (Exception ex)
            {
                ReportError(imageManager.ImageManagerIdentifier, StreamTools.ac(2027734812), ex.Message, MessageData.ProductType.SLImgEdit);
                WriteLog(StreamTools.ac(2027734812), ex.Message);
            }
        }

        /// <summary>
        /// This method occurs when a page is saved
        /// </summary>
        /// <param name="sender">The image manager object that is executing the save</param>
        /// <param name="imageOutputResult">The image output result</param>
        private void OnPageSaved(object sender, ICImageOutputResult imageOutputResult)
        {
            ICImageManager imageManager;
            imageManager = sender as ICImageManager;

            MessageData response = new MessageData();
            try
            {
                // Each saved page produces one progress message with the total and the current
                // position, for example 3 of 10.
                response.OutputValues.SavedTotalPages = imageOutputResult.PageCount;
                response.OutputValues.SavedPage = imageOutputResult.PagePosition;
                response.OutputValues.SaveFinished = false;
                response.ErrorStatus = true;
                // IsLongWork and SaveFinished false mark this as a progress update; the same
                // message tag as the final reply is used, so the client tells them apart by these
                // flags.
                response.IsLongWork = true;
                SendMessageToClient(imageManager.ImageManagerIdentifier, response, StreamTools.ac(2027734796));
            }
            catch (Exception ex)
            {
                ReportError(imageManager.ImageManagerIdentifier, StreamTools.ac(2027734831), ex.Message, MessageData.ProductType.SLImgEdit);
                WriteLog(StreamTools.ac(2027734831), ex.Message);
            }
        }

        /// <summary>
        /// This method loads the image metadata in each image page
        /// </summary>
        /// <param name="callingIdentifier">The calling identifier that called the remote method</param>
        /// <param name="imageMetadataList">The list of image metadata to load</param>
        private void ApplyPageMetadata(string callingIdentifier, List<ICImageMetadata> imageMetadataList)
        {
            try
            {
                // Called under the caller's lock; the identifier is not checked here, so an
                // unknown one throws and is only logged.
                ICServiceClient client = activeClients[callingIdentifier] as ICServiceClient;
                // Metadata entries are matched to pages by list order alone, so the first entry
                // goes to page 0, the second to page 1 and so on.
                int pageIndex = 0;
                foreach (ICImageMetadata metadata in imageMetadataList)
                {
                    metadata.HasMetadata = true;
                    // If the list has more entries than the image has pages, the extra index
                    // throws; pages already assigned keep their new metadata and the rest of the
                    // list is skipped after the log entry.
                    client.ImageManager.ICImage.ImagePages[pageIndex].ImagePageMetadata = metadata;
                    pageIndex++;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so SaveImage goes on and saves with whatever
                // metadata was applied.
                WriteLog(StreamTools.ac(2027734847), ex.Message);
            }
        }

        /// <summary>
        /// This method clear image annotations in each image page
        /// </summary>
        /// <param name="callingIdentifier">The calling identifier that called the remote method</param>
        private void ClearPageAnnotations(string callingIdentifier)
        {
            try
            {
                // Each page's annotations are set to null, so pages absent from the next
                // ApplyPageAnnotations call end with none.
                ICServiceClient client = activeClients[callingIdentifier] as ICServiceClient;
                for (int pageIndex = 0; pageIndex < client.ImageManager.ICImage.ImagePages.Count; pageIndex++)
                    client.ImageManager.ICImage.ImagePages[pageIndex].ImageAnnotations = null;

            }
            catch (Exception ex)
            {
                WriteLog(StreamTools.ac(2027734855), ex.Message);
            }
        }

        /// <summary>
        /// This method loads the image annotation objects in each image page
        /// </summary>
        /// <param name="callingIdentifier">The calling identifier that called the remote method</param>
        /// <param name="annotationObjectsList">The list of Image annotations to load. They can be more than 1 object per page</param>
        private void ApplyPageAnnotations(string callingIdentifier, List<ICAnnotationObjects> annotationObjectsList)
        {
            try
            {
                // Clearing first makes the client's list the complete new state of annotations,
                // not an addition to the old ones.
                ClearPageAnnotations(callingIdentifier);
                ICServiceClient client = activeClients[callingIdentifier] as ICServiceClient;
                foreach (ICAnnotationObjects annotationObjects in annotationObjectsList)
                {
                    // Empty collections are skipped, so their page keeps the null set by the
                    // clear; entries are placed by their own PageIndex, and a repeated PageIndex
                    // leaves the last one.
                    if (annotationObjects.Count > 0)
                        client.ImageManager.ICImage.ImagePages[annotationObjects.PageIndex].ImageAnnotations = annotationObjects;
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, so after a failure some pages may already have new
                // annotations while the rest are still cleared.
                WriteLog(StreamTools.ac(2027734891), ex.Message);
            }
        }

        /// <summary>
        /// This method close the image but keep the annotations
        /// </summary>
        /// <param name="message"></param>
        public void ClosePage(System.ServiceModel.Channels.Message message)
        {
            MessageData messageData = message.GetBody<MessageData>();
            lock (activeClients)
            {
                if (activeClients.ContainsKey(messageData.SecurityValues.CallingIdentifier))
                {
                    ICServiceClient client = activeClients[messageData.SecurityValues.CallingIdentifier] as ICServiceClient;
                    if (client.ImageManager != null)
                    {
                        try
                        {
                            // Only the selected page is closed; the request message is echoed back
                            // as the confirmation.
                            client.ImageManager.ClosePage(messageData.SelectedPage);
                            messageData.ErrorStatus = true;
                            SendMessageToClient(messageData.SecurityValues.CallingIdentifier, messageData, StreamTools.ac(2027737024));
                        }
                        catch (Exception ex)
                        {
                            ReportErrorToClient(client.LocalClient, StreamTools.ac(2027734660), ex.Message, MessageData.ProductType.SLImgEdit);
                            WriteLog(StreamTools.ac(2027734660), ex.Message);
                        }
                    }
                 }
            }
        }

        /// <summary>
        /// This method close the image and release resources
        /// It is necessary close the image in the cliente to release all server resources
        /// </summary>
        /// <param name="message"></param>
        public void CloseImage(System.ServiceModel.Channels.Message message)
        {
            MessageData messageData = message.GetBody<MessageData>();
            lock (activeClients)
            {
                if (activeClients.ContainsKey(messageData.SecurityValues.CallingIdentifier))
                {
                    ICServiceClient client = activeClients[messageData.SecurityValues.CallingIdentifier] as ICServiceClient;
                    if (client.ImageManager != null)
                    {
                        try
                        {
                            // Close and Dispose run before the reply, so the client is told of the
                            // close only after the server side is released.
                            client.ImageManager.Close();
                            client.ImageManager.Dispose();
                            // When the client asked for disposal no reply is sent; otherwise the
                            // reply has an empty page and a page count of 0.
                            if (!messageData.Dispose)
                            {
                                messageData.ImagePage = null;
                                messageData.PageCount = 0;
                                messageData.ErrorStatus = true;
                                SendMessageToClient(messageData.SecurityValues.CallingIdentifier, messageData, StreamTools.ac(2027737024));
                            }
                             // Pending finalizers are waited for and a collection is then forced,
                             // so the released image memory is reclaimed right away.
                             GC.WaitForPendingFinalizers();
                            GC.Collect();
                       }
                        catch (Exception ex)
                        {
                            ReportErrorToClient(client.LocalClient, StreamTools.ac(2027734676), ex.Message, MessageData.ProductType.SLImgEdit);
                            WriteLog(StreamTools.ac(2027734676), ex.Message);
                        }
                    }
                 }
            }
        }


        #endregion

        #region WSImgBarDecoder

        /// <summary>
        /// This method read a barcode from the image page
        /// </summary>
        /// <param name="message"></param>
        public void ImageBarcodeRead(System.ServiceModel.Channels.Message message)
        {
            MessageData messageData = message.GetBody<MessageData>();
            // Passes false so the image remains loaded after the read; OnBarcodeScanFinished
            // disposes the ImageManager only when this flag is true.
            ReadBarcodes(messageData, false);
        }

        /// <summary>
        /// This method read a barcode from the image page
        /// </summary>
        /// <param name="messageData">The MessageDate object with all properties used in this method</param>
        /// <param name="closeImageOnFinish">To dispose the image object in the end of the read</param>
        private void ReadBarcodes(MessageData messageData, bool closeImageOnFinish)
        {
            // All barcode read modes pass through this method; it builds a decoder from the
            // request, attaches the result handlers and starts the read matching the page type.
            ICServiceClient client;
            ICImageBarDecoder barDecoder;
            lock (activeClients)
            {
                if (activeClients.ContainsKey(messageData.SecurityValues.CallingIdentifier))
                {
                    client = activeClients[messageData.SecurityValues.CallingIdentifier] as ICServiceClient;
                    if (client != null && client.ImageManager != null)
                    {
                        try
                        {
                            // A missing ImageBarDecoderValues block ends the request with an error
                            // before any decoder is created.
                            if (messageData.ImageBarDecoderValues == null)
                            {
                                ReportErrorToClient(callbackClient, StreamTools.ac(2027734693), StreamTools.ac(2027734732), MessageData.ProductType.SLImgBarDecoder);
                                return;
                            }

                            //local object permits the use of multiple asynchronous calls for one client
                            //static object can be used but is a waste of resources client side
                            barDecoder = new ICImageBarDecoder(client.ImageManager, StreamTools.ac(2027734604));
                            // Orientations and types are copied into new lists, so a missing or
                            // empty list in the request leaves the decoder with an empty list and
                            // not a null one.
                            barDecoder.BarcodeOrientations = new List<ICImageBarcodeOrientation>();
                            if (messageData.ImageBarDecoderValues.ImageBarcodeOrientations != null &&
                                    messageData.ImageBarDecoderValues.ImageBarcodeOrientations.Count > 0)
                            {
                                foreach (ICImageBarcodeOrientation orientation in messageData.ImageBarDecoderValues.ImageBarcodeOrientations)
                                {
                                    barDecoder.BarcodeOrientations.Add(orientation);
                                }
                            }
                            // Stored on the decoder so OnBarcodeScanFinished, which only has the
                            // decoder, knows whether to dispose the image.
                            barDecoder.CloseImageOnFinish = closeImageOnFinish;
                            barDecoder.BarcodeTypes = new List<ICImageBarcodeType>();
                            if (messageData.ImageBarDecoderValues.ImageBarcodeTypes != null)
                            {
                                foreach (ICImageBarcodeType barcodeType in messageData.ImageBarDecoderValues.ImageBarcodeTypes)
                                {
                                    barDecoder.BarcodeTypes.Add(barcodeType);
                                }
                            }
                            barDecoder.StopOnFirstResult = messageData.ImageBarDecoderValues.StopOnFirstResult;
                            barDecoder.EnableCheckDigit = messageData.ImageBarDecoderValues.EnableCheckDigit;
                            // ExtensiveSearch chooses the Extensive search mode; otherwise the
                            // Fast mode is used.
                            barDecoder.BarcodeSearchMode = messageData.ImageBarDecoderValues.ExtensiveSearch ? ICImageBarDecoder.SearchMode.Extensive : ICImageBarDecoder.SearchMode.Fast;
                            // The identifier lets OnBarcodeScanFinished find the client again and
                            // address the reply.
                            barDecoder.ImageManagerIdentifier = messageData.SecurityValues.CallingIdentifier;
                            barDecoder.ScanResult += new CyraNia.Imaging.ICImageBarDecoder.ScanResultHandler(OnBarcodeScanResult);
                            barDecoder.ScanFinished += new CyraNia.Imaging.ICImageBarDecoder.ScanFinishedHandler(OnBarcodeScanFinished);
                            // Only the most recently started decoder is stored on the
                            // ImageManager, so AbortBarcodeRead reaches that one.
                            client.ImageManager.ICImageBarDecoderTag = barDecoder;

                            // Four page types are handled; any other value starts no read, and the
                            // attached handlers are never called.
                            switch (messageData.ImageBarDecoderValues.ImageBarcodePageType)
                            {
                                case ICImageBarcodePageType.SelectedPage:
                                    barDecoder.ReadImageBarcodes(messageData.ImageBarDecoderValues.SelectedPage);
                                    break;
                                case ICImageBarcodePageType.PageSelection:
                                    // The selection rectangle is cast to int for each value, which
                                    // drops any fractional part, for example X 12.8 becomes 12.
                                    barDecoder.ReadImageBarcodes(messageData.ImageBarDecoderValues.SelectedPage,
                                                        (int)messageData.ImageBarDecoderValues.SelectionRectangle.X,
                                                        (int)messageData.ImageBarDecoderValues.SelectionRectangle.Y,
                                                        (int)messageData.ImageBarDecoderValues.SelectionRectangle.Width,
                                                        (int)messageData.ImageBarDecoderValues.SelectionRectangle.Height);
                                    break;
                                case ICImageBarcodePageType.AllPages:
                                    barDecoder.ReadImageBarcodes();
                                    break;
                                case ICImageBarcodePageType.ImageBarcodeZones:
                                    // The client's annotations are applied first, because the
                                    // barcode zones are read from the annotations now stored on
                                    // the pages.
                                    ApplyPageAnnotations(messageData.SecurityValues.CallingIdentifier, messageData.OutputValues.ImageAnnotationObjects);
                                    //gets the list of barcode zones from the image annotation
                                    List<ICImageBarDecoder.ImageBarcodeZone> barcodeZones = FindBarcodeZones(client.ImageManager.ICImage);
                                    // With no barcode zone annotation on any page the read is not
                                    // started and an error is reported instead.
                                    if (barcodeZones.Count > 0)
                                        barDecoder.ReadImageBarcodeZones(barcodeZones);
                                    else
                                        ReportErrorToClient(callbackClient, StreamTools.ac(2027734693), StreamTools.ac(2027734623), MessageData.ProductType.SLImgBarDecoder);
                                    break;
                            }
                        }
                        catch (Exception ex)
                        {
                            ReportErrorToClient(client.LocalClient, StreamTools.ac(2027734693), ex.Message, MessageData.ProductType.SLImgBarDecoder);
                            WriteLog(StreamTools.ac(2027734693), ex.Message);
                        }
                        // Returning here ends the request whether the read started, failed or was
                        // refused.
                        return;
                    }

                    // The client is registered but has no usable ImageManager; this is logged
                    // only.
                    WriteLog(StreamTools.ac(2027734693), StreamTools.ac(2027733207));
                    return;
                }

                // Unknown calling identifier; logged only.
                WriteLog(StreamTools.ac(2027734693), StreamTools.ac(2027733008));

            }
        }

        /// <summary>
        /// This method aborts the current barcode read execution
        /// </summary>
        /// <param name="message"></param>
        public void AbortBarcodeRead(System.ServiceModel.Channels.Message message)
        {
            MessageData messageData = message.GetBody<MessageData>();
            lock (activeClients)
            {
                if (activeClients.ContainsKey(messageData.SecurityValues.CallingIdentifier))
                {
                    ICServiceClient client = activeClients[messageData.SecurityValues.CallingIdentifier] as ICServiceClient;
                    if(client != null && client.ImageManager != null)
                    {
                        try
                        {
                            // The tag is set only by ReadBarcodes, so with no read started there
                            // is nothing to abort and the call does nothing.
                            if (client.ImageManager.ICImageBarDecoderTag != null)
                            {
                                ICImageBarDecoder barDecoder = client.ImageManager.ICImageBarDecoderTag as ICImageBarDecoder;
                                // The 'as' check skips a tag of another type without throwing.
                                if(barDecoder != null)
                                    barDecoder.AbortBarcodeRead();
                            }
                        }
                        catch (Exception ex)
                        {
                            ReportErrorToClient(client.LocalClient, StreamTools.ac(2027734439), ex.Message, MessageData.ProductType.SLImgBarDecoder);
                            WriteLog(StreamTools.ac(2027734439), ex.Message);
                        }
                        return;
                    }
                    WriteLog(StreamTools.ac(2027734439), StreamTools.ac(2027733207));
                    return;
                }

                WriteLog(StreamTools.ac(2027734439), StreamTools.ac(2027733008));

            }
        }

        /// <summary>
        /// This method gets a list of annotations type barcode zone
        /// </summary>
        /// <param name="image">The image that is being used in the session</param>
        /// <returns>The list of ImageBarcodeZone to set in ICImageBarDecoder.ReadImageBarcode</returns>
        private System.Collections.Generic.List<CyraNia.Imaging.ICImageBarDecoder.ImageBarcodeZone> FindBarcodeZones(CyraNia.Imaging.ICImage image)
        {
            List<CyraNia.Imaging.ICImageBarDecoder.ImageBarcodeZone> barcodeZones;
            barcodeZones = new List<CyraNia.Imaging.ICImageBarDecoder.ImageBarcodeZone>();
            // Pages are walked in list order and annotations in item order, so the zones come out
            // sorted by page and then by their order on the page.
            foreach (ICImage.ICImagePage imagePage in image.ImagePages)
            {
                if (imagePage.ImageAnnotations != null)
                {
                    foreach (ICAnnotationObject annotation in imagePage.ImageAnnotations.Items)
                    {
                        // Only barcode zone annotations become zones; every other annotation type
                        // is ignored.
                        if (annotation.AnnotationObjectType == CyraNia.Imaging.AnnotationType.BarcodeZoneAnnotation)
                        {
                            // Each zone keeps the page position it came from, so the decoder knows
                            // which page to read.
                            barcodeZones.Add(new CyraNia.Imaging.ICImageBarDecoder.ImageBarcodeZone((ICBarcodeZoneAnnotation)annotation, imagePage.PagePosition));
                        }
                    }
                }
            }

            return barcodeZones;
        }

        /// <summary>
        /// This method occurs when an barcode read is finished
        /// </summary>
        /// <param name="sender">The image barcode decoder object that started the barcode read</param>
        /// <param name="finished">The barcode read is finished</param>
        /// <param name="emergencyStopMessage">The text with the error or timeout</param>
        private void OnBarcodeScanFinished(object sender, bool finished, string emergencyStopMessage)
        {
            ICImageBarDecoder barDecoder;
            ICServiceClient client;
            barDecoder = sender as ICImageBarDecoder;
            // Both handlers are detached here, as this is the last event for this decoder.
            barDecoder.ScanResult -= new CyraNia.Imaging.ICImageBarDecoder.ScanResultHandler(OnBarcodeScanResult);
            barDecoder.ScanFinished -= new CyraNia.Imaging.ICImageBarDecoder.ScanFinishedHandler(OnBarcodeScanFinished);

            // A new MessageData is built, so the reply only reports completion and carries no
            // request fields.
            MessageData response = new MessageData();
            response.ImageBarDecoderValues = new ICImageBarDecoderValues();

            try
            {
                response.ResponseInformationType = MessageData.InformationType.BarcodeResultInformation;
                response.ImageBarDecoderValues.BarcodeFinished = true;
                response.ErrorStatus = true;
                // The finished message is sent before the image is disposed, so the client hears
                // of completion even if the disposal then fails.
                SendMessageToClient(barDecoder.ImageManagerIdentifier, response, StreamTools.ac(2027733701));
                // True only for reads started with closeImageOnFinish set; ImageBarcodeRead passes
                // false.
                if (barDecoder.CloseImageOnFinish)
                {
                    // activeClients is read here by the decoder's identifier; if the identifier is
                    // no longer registered, the lookup throws and the catch reports the error.
                    client = activeClients[barDecoder.ImageManagerIdentifier] as ICServiceClient;
                    if (client.ImageManager != null)
                        client.ImageManager.Dispose();
                }
            }
            catch (Exception ex)
            {
                ReportError(barDecoder.ImageManagerIdentifier, StreamTools.ac(2027734478), ex.Message, MessageData.ProductType.SLImgBarDecoder);
                WriteLog(StreamTools.ac(2027734478), ex.Message);
            }

        }
       
        #endregion

    }
}
