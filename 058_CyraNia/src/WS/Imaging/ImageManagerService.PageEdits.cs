/*
 * Handles page-editing requests from remote clients of the image service and sends the results
 * back through SendMessageToClient. Each public handler decodes a MessageData body, finds the
 * caller's ICServiceClient in activeClients under a lock, and runs one operation on that client's
 * ICImageManager. Single-page edits (rotate, flip, mirror, resize, crop, clear selection) run with
 * asynchronous work switched off and answer at once with the changed page. Append, insert, delete
 * and move subscribe to the manager's progress events and reply from those handlers, which are
 * unsubscribed once the matching finished event fires. Failures inside an operation are caught,
 * reported to the client and logged.
 */
namespace CyraNia.WS.Imaging
{
    using System;
    using System.Drawing;
    using System.ServiceModel.Channels;

    using CyraNia.Imaging;
    using CyraNia.Imaging.Contracts;

    /// <summary>
    /// Service Class.
    /// </summary>
    public partial class ImageManagerService : IImageManagerService
    {
        #region Event Handling
        /// <summary>
        /// Sends the newly loaded image to the client that owns the manager, packing the file
        /// properties, page count and image object into one ImageLoaded message. The handler first
        /// removes itself from LoadFinished, so a later load on the same manager sends nothing
        /// unless the handler is subscribed again. Any failure while building or sending is
        /// reported by the manager's identifier and logged.
        /// </summary>
        private void OnImageLoaded(object sender)
        {
            ICImageManager manager = sender as ICImageManager;
            MessageData messageData = new MessageData();
            try
            {
                manager.LoadFinished -= new ICImageManager.LoadFinishedDelegate(this.OnImageLoaded);
                messageData.ImageFileProperties = new ICImageFileProperties();
                messageData.ImageFileProperties.ImageFileDirectory = manager.ImageFileDirectory;
                messageData.ImageFileProperties.ImageFileExtension = manager.ImageFileExtension;
                messageData.ImageFileProperties.ImageFileFormat = manager.ImageFileFormat;
                messageData.ImageFileProperties.ImageFileName = manager.ImageFileName;
                messageData.ImageFileProperties.ImageFilePath = manager.ImageFilePath;
                messageData.ImageFileProperties.ImageFileSize = manager.ImageFileSize;
                messageData.ImageEvent = MessageData.ImageEventType.ImageLoaded;
                messageData.PageCount = manager.ICImage.ImagePagesCount;
                // The whole ICImage object is attached here, not a single ImagePage as in the edit
                // replies below.
                messageData.ImageObject = manager.ICImage;
                this.SendMessageToClient(manager.ImageManagerIdentifier, messageData, "Image was loaded and dispatched.");
            }
            catch (Exception error)
            {
                // No ICServiceClient is at hand in an event handler, so the error goes through
                // ReportError keyed by the manager's identifier instead of ReportErrorToClient.
                this.ReportError(manager.ImageManagerIdentifier, "ERROR!", error.Message, MessageData.ProductType.SLImgEdit);
                this.WriteLog("ERROR!", error.Message);
            }

        }

        /// <summary>
        /// Reports an error raised by an image manager to that manager's client, using the
        /// description carried in the event arguments, and writes the same text to the log.
        /// </summary>
        private void OnImageError(object sender, ImageErrorEventArgs e)
        {
            ICImageManager manager = sender as ICImageManager;
            manager.ErrorOccurred -= new ICImageManager.ErrorOccurredEventHandler(this.OnErrorOccurred);
            this.ReportError(manager.ImageManagerIdentifier,
                "ERROR!", e.ErrorDescription, MessageData.ProductType.SLImgEdit);
            this.WriteLog("ERROR!", e.ErrorDescription);
        }
        #endregion

        /// <summary>
        /// Rotate Left Method.
        /// </summary>
        /// <param name="message">Message from client.</param>
        public void RotateLeft(Message message)
        {
            // The body is read with the default GetBody serializer; AppendPage and InsertPage
            // decode theirs through XmlSerializerWrapper instead.
            MessageData data = message.GetBody<MessageData>();
            // The lock on activeClients is held for the whole edit and reply, so requests from
            // every client are handled one at a time and a slow edit delays all the others.
            lock (activeClients)
            {
                // A caller whose identifier isn't registered gets no reply and no error; the
                // request is simply dropped.
                if (activeClients.ContainsKey(data.SecurityValues.CallingIdentifier))
                {
                    Object serviceObject = activeClients[data.SecurityValues.CallingIdentifier];
                    ICServiceClient serviceClient = serviceObject as ICServiceClient;
                    // A client with no image manager is likewise ignored without a reply.
                    if (serviceClient.ImageManager != null)
                    {
                        try
                        {
                            // PrepareImageManager gets the request data before the edit, so
                            // whatever it sets on the manager is in place for this operation.
                            this.PrepareImageManager(serviceClient, data);
                            // Asynchronous work is switched off around the edit and back on right
                            // after, because the next lines read the edited page straight from
                            // ImagePages and send it within this same call.
                            serviceClient.ImageManager.EnableAsynchronousWork = false;
                            // Only the page at SelectedPage is rotated; the same index picks the
                            // page returned below.
                            serviceClient.ImageManager.RotateLeft(data.SelectedPage);
                            serviceClient.ImageManager.EnableAsynchronousWork = true;
                            data.ImageEvent = MessageData.ImageEventType.PageChanged;
                            // The request object is reused as the reply: its event, page, page
                            // count and status are overwritten and it goes back to the same
                            // CallingIdentifier, so any other fields the client sent are returned
                            // unchanged.
                            data.ImagePage = serviceClient.ImageManager.ICImage.ImagePages[data.SelectedPage];
                            data.PageCount = serviceClient.ImageManager.ICImage.ImagePages.Count;
                            // ErrorStatus is set to true on this success path; the failure path
                            // below sends a separate report instead of this message.
                            data.ErrorStatus = true;
                            this.SendMessageToClient(data.SecurityValues.CallingIdentifier, data, "Reply message from WCF.");
                        }
                        catch (Exception error)
                        {
                            // On failure no PageChanged reply is sent; the client gets an error
                            // report through its LocalClient and the message is logged.
                            this.ReportErrorToClient(serviceClient.LocalClient, "ERROR!", error.Message, MessageData.ProductType.SLImgEdit);
                            this.WriteLog("ERROR!", error.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rotate Right Method.
        /// </summary>
        /// <param name="message">Message from client.</param>
        public void RotateRight(Message message)
        {
            MessageData data = message.GetBody<MessageData>();
            lock (activeClients)
            {
                if (activeClients.ContainsKey(data.SecurityValues.CallingIdentifier))
                {
                    Object serviceObject = activeClients[data.SecurityValues.CallingIdentifier];
                    ICServiceClient serviceClient = serviceObject as ICServiceClient;
                    if (serviceClient.ImageManager != null)
                    {
                        try
                        {
                            this.PrepareImageManager(serviceClient, data);
                            serviceClient.ImageManager.EnableAsynchronousWork = false;
                            // Same flow as RotateLeft, calling RotateRight on the selected page;
                            // only the manager call differs.
                            serviceClient.ImageManager.RotateRight(data.SelectedPage);
                            serviceClient.ImageManager.EnableAsynchronousWork = true;
                            data.ImageEvent = MessageData.ImageEventType.PageChanged;
                            data.ImagePage = serviceClient.ImageManager.ICImage.ImagePages[data.SelectedPage];
                            // PageCount is refreshed from ImagePages.Count after the edit rather
                            // than copied from the request.
                            data.PageCount = serviceClient.ImageManager.ICImage.ImagePages.Count;
                            data.ErrorStatus = true;
                            // The reply is addressed by the caller's identifier from
                            // SecurityValues, the same key used to find the client in
                            // activeClients.
                            this.SendMessageToClient(data.SecurityValues.CallingIdentifier, data, "Reply message from WCF.");
                        }
                        catch (Exception error)
                        {
                            this.ReportErrorToClient(serviceClient.LocalClient, "ERROR!", error.Message, MessageData.ProductType.SLImgEdit);
                            this.WriteLog("ERROR!", error.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rotate Method.
        /// </summary>
        /// <param name="message">Message from client.</param>
        public void Rotate(Message message)
        {
            MessageData data = message.GetBody<MessageData>();
            lock (activeClients)
            {
                if (activeClients.ContainsKey(data.SecurityValues.CallingIdentifier))
                {
                    Object serviceObject = activeClients[data.SecurityValues.CallingIdentifier];
                    ICServiceClient serviceClient = serviceObject as ICServiceClient;
                    if (serviceClient.ImageManager != null)
                    {
                        try
                        {
                            this.PrepareImageManager(serviceClient, data);
                            serviceClient.ImageManager.EnableAsynchronousWork = false;
                            // RequestValues.FloatValue and RequestValues.BooleanValue are passed
                            // through unchanged as RotatePage's second and third arguments; no
                            // range check is made in this method.
                            serviceClient.ImageManager.RotatePage(data.SelectedPage, data.RequestValues.FloatValue, data.RequestValues.BooleanValue);
                            serviceClient.ImageManager.EnableAsynchronousWork = true;
                            data.ImageEvent = MessageData.ImageEventType.PageChanged;
                            data.ImagePage = serviceClient.ImageManager.ICImage.ImagePages[data.SelectedPage];
                            data.PageCount = serviceClient.ImageManager.ICImage.ImagePages.Count;
                            data.ErrorStatus = true;
                            this.SendMessageToClient(data.SecurityValues.CallingIdentifier, data, "Reply message from WCF.");
                        }
                        catch (Exception error)
                        {
                            this.ReportErrorToClient(serviceClient.LocalClient, "ERROR!", error.Message, MessageData.ProductType.SLImgEdit);
                            this.WriteLog("ERROR!", error.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Flip Method.
        /// </summary>
        /// <param name="message">Message from client.</param>
        public void Flip(Message message)
        {
            MessageData data = message.GetBody<MessageData>();
            lock (activeClients)
            {
                if (activeClients.ContainsKey(data.SecurityValues.CallingIdentifier))
                {
                    Object serviceObject = activeClients[data.SecurityValues.CallingIdentifier];
                    ICServiceClient serviceClient = serviceObject as ICServiceClient;
                    if (serviceClient.ImageManager != null)
                    {
                        try
                        {
                            this.PrepareImageManager(serviceClient, data);
                            serviceClient.ImageManager.EnableAsynchronousWork = false;
                            // Flip acts only on SelectedPage; the rest of the pattern (synchronous
                            // run, reply with that page, error report on failure) matches
                            // RotateLeft.
                            serviceClient.ImageManager.Flip(data.SelectedPage);
                            serviceClient.ImageManager.EnableAsynchronousWork = true;
                            data.ImageEvent = MessageData.ImageEventType.PageChanged;
                            data.ImagePage = serviceClient.ImageManager.ICImage.ImagePages[data.SelectedPage];
                            data.PageCount = serviceClient.ImageManager.ICImage.ImagePages.Count;
                            data.ErrorStatus = true;
                            this.SendMessageToClient(data.SecurityValues.CallingIdentifier, data, "Reply message from WCF.");
                        }
                        catch (Exception error)
                        {
                            this.ReportErrorToClient(serviceClient.LocalClient, "ERROR!", error.Message, MessageData.ProductType.SLImgEdit);
                            this.WriteLog("ERROR!", error.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirror Method.
        /// </summary>
        /// <param name="message">Message from client.</param>
        public void Mirror(Message message)
        {
            MessageData data = message.GetBody<MessageData>();
            lock (activeClients)
            {
                if (activeClients.ContainsKey(data.SecurityValues.CallingIdentifier))
                {
                    Object serviceObject = activeClients[data.SecurityValues.CallingIdentifier];
                    ICServiceClient serviceClient = serviceObject as ICServiceClient;
                    if (serviceClient.ImageManager != null)
                    {
                        try
                        {
                            this.PrepareImageManager(serviceClient, data);
                            serviceClient.ImageManager.EnableAsynchronousWork = false;
                            // Mirror takes just the page index, like Flip; the reply again carries
                            // only that one page plus the new page count.
                            serviceClient.ImageManager.Mirror(data.SelectedPage);
                            serviceClient.ImageManager.EnableAsynchronousWork = true;
                            data.ImageEvent = MessageData.ImageEventType.PageChanged;
                            data.ImagePage = serviceClient.ImageManager.ICImage.ImagePages[data.SelectedPage];
                            data.PageCount = serviceClient.ImageManager.ICImage.ImagePages.Count;
                            data.ErrorStatus = true;
                            this.SendMessageToClient(data.SecurityValues.CallingIdentifier, data, "Reply message from WCF.");
                        }
                        catch (Exception error)
                        {
                            this.ReportErrorToClient(serviceClient.LocalClient, "ERROR!", error.Message, MessageData.ProductType.SLImgEdit);
                            this.WriteLog("ERROR!", error.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resize by percentage Method.
        /// </summary>
        /// <param name="message">Message from client.</param>
        public void ResizeImageByPercentage(Message message)
        {
            MessageData data = message.GetBody<MessageData>();
            lock (activeClients)
            {
                if (activeClients.ContainsKey(data.SecurityValues.CallingIdentifier))
                {
                    Object serviceObject = activeClients[data.SecurityValues.CallingIdentifier];
                    ICServiceClient serviceClient = serviceObject as ICServiceClient;
                    if (serviceClient.ImageManager != null)
                    {
                        try
                        {
                            this.PrepareImageManager(serviceClient, data);
                            serviceClient.ImageManager.EnableAsynchronousWork = false;
                            // The single float from RequestValues is the only resize argument,
                            // which selects the ResizeImage overload taking a page and one float;
                            // ResizeImageBySize uses the overload with width, height and a flag.
                            serviceClient.ImageManager.ResizeImage(data.SelectedPage, data.RequestValues.FloatValue);
                            serviceClient.ImageManager.EnableAsynchronousWork = true;
                            data.ImageEvent = MessageData.ImageEventType.PageChanged;
                            // The page is read after the resize, so the reply carries the resized
                            // page rather than the one the client had.
                            data.ImagePage = serviceClient.ImageManager.ICImage.ImagePages[data.SelectedPage];
                            data.PageCount = serviceClient.ImageManager.ICImage.ImagePages.Count;
                            data.ErrorStatus = true;
                            this.SendMessageToClient(data.SecurityValues.CallingIdentifier, data, "Reply message from WCF.");
                        }
                        catch (Exception error)
                        {
                            this.ReportErrorToClient(serviceClient.LocalClient, "ERROR!", error.Message, MessageData.ProductType.SLImgEdit);
                            this.WriteLog("ERROR!", error.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resize by size Method.
        /// </summary>
        /// <param name="message">Message from client.</param>
        public void ResizeImageBySize(Message message)
        {
            MessageData data = message.GetBody<MessageData>();
            lock (activeClients)
            {
                if (activeClients.ContainsKey(data.SecurityValues.CallingIdentifier))
                {
                    Object serviceObject = activeClients[data.SecurityValues.CallingIdentifier];
                    ICServiceClient serviceClient = serviceObject as ICServiceClient;
                    if (serviceClient.ImageManager != null)
                    {
                        try
                        {
                            this.PrepareImageManager(serviceClient, data);
                            serviceClient.ImageManager.EnableAsynchronousWork = false;
                            // Width, Height and BooleanValue come from RequestValues and are
                            // forwarded without any check in this method.
                            serviceClient.ImageManager.ResizeImage(data.SelectedPage, data.RequestValues.Width, data.RequestValues.Height, data.RequestValues.BooleanValue);
                            serviceClient.ImageManager.EnableAsynchronousWork = true;
                            data.ImageEvent = MessageData.ImageEventType.PageChanged;
                            data.ImagePage = serviceClient.ImageManager.ICImage.ImagePages[data.SelectedPage];
                            data.PageCount = serviceClient.ImageManager.ICImage.ImagePages.Count;
                            data.ErrorStatus = true;
                            this.SendMessageToClient(data.SecurityValues.CallingIdentifier, data, "Reply message from WCF.");
                        }
                        catch (Exception error)
                        {
                            this.ReportErrorToClient(serviceClient.LocalClient, "ERROR!", error.Message, MessageData.ProductType.SLImgEdit);
                            this.WriteLog("ERROR!", error.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Crop Image Method.
        /// </summary>
        /// <param name="message">Message from client.</param>
        public void CropImage(Message message)
        {
            MessageData data = message.GetBody<MessageData>();
            lock (activeClients)
            {
                if (activeClients.ContainsKey(data.SecurityValues.CallingIdentifier))
                {
                    Object serviceObject = activeClients[data.SecurityValues.CallingIdentifier];
                    ICServiceClient serviceClient = serviceObject as ICServiceClient;
                    if (serviceClient.ImageManager != null)
                    {
                        try
                        {
                            this.PrepareImageManager(serviceClient, data);
                            serviceClient.ImageManager.EnableAsynchronousWork = false;                            
                            // If the selection coordinates are fractional, Convert.ToInt32 rounds
                            // each to the nearest whole number and sends halves to the even
                            // neighbour: 10.5 becomes 10, 11.5 becomes 12 and 10.6 becomes 11. A
                            // value beyond the Int32 range throws OverflowException, which the
                            // catch below reports.
                            serviceClient.ImageManager.CropImage(data.SelectedPage, new Rectangle(Convert.ToInt32(data.SelectionRectangle.X), Convert.ToInt32(data.SelectionRectangle.Y), Convert.ToInt32(data.SelectionRectangle.Width), Convert.ToInt32(data.SelectionRectangle.Height)));
                            serviceClient.ImageManager.EnableAsynchronousWork = true;
                            data.ImageEvent = MessageData.ImageEventType.PageChanged;
                            // After cropping, the page at the same SelectedPage index is sent, so
                            // the reply shows the cropped page.
                            data.ImagePage = serviceClient.ImageManager.ICImage.ImagePages[data.SelectedPage];
                            data.PageCount = serviceClient.ImageManager.ICImage.ImagePages.Count;
                            data.ErrorStatus = true;
                            this.SendMessageToClient(data.SecurityValues.CallingIdentifier, data, "Reply message from WCF.");
                        }
                        catch (Exception error)
                        {
                            this.ReportErrorToClient(serviceClient.LocalClient, "ERROR!", error.Message, MessageData.ProductType.SLImgEdit);
                            this.WriteLog("ERROR!", error.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clear Selection Method.
        /// </summary>
        /// <param name="message">Message from client.</param>
        public void ClearSelection(Message message)
        {
            MessageData data = message.GetBody<MessageData>();
            lock (activeClients)
            {
                if (activeClients.ContainsKey(data.SecurityValues.CallingIdentifier))
                {
                    Object serviceObject = activeClients[data.SecurityValues.CallingIdentifier];
                    ICServiceClient serviceClient = serviceObject as ICServiceClient;
                    if (serviceClient.ImageManager != null)
                    {
                        try
                        {
                            this.PrepareImageManager(serviceClient, data);
                            serviceClient.ImageManager.EnableAsynchronousWork = false;
                            // The rectangle is built the same way as in CropImage, with the same
                            // rounding of each coordinate, but it is handed to ClearSelection on
                            // the selected page.
                            serviceClient.ImageManager.ClearSelection(data.SelectedPage,
                                new Rectangle(
                                Convert.ToInt32(data.SelectionRectangle.X),
                                Convert.ToInt32(data.SelectionRectangle.Y),
                                Convert.ToInt32(data.SelectionRectangle.Width),
                                Convert.ToInt32(data.SelectionRectangle.Height)));
                            serviceClient.ImageManager.EnableAsynchronousWork = true;
                            data.ImageEvent = MessageData.ImageEventType.PageChanged;
                            data.ImagePage = serviceClient.ImageManager.ICImage.ImagePages[data.SelectedPage];
                            data.PageCount = serviceClient.ImageManager.ICImage.ImagePages.Count;
                            data.ErrorStatus = true;
                            this.SendMessageToClient(data.SecurityValues.CallingIdentifier, data, "Reply message from WCF.");
                        }
                        catch (Exception error)
                        {
                            this.ReportErrorToClient(serviceClient.LocalClient, "ERROR!", error.Message, MessageData.ProductType.SLImgEdit);
                            this.WriteLog("ERROR!", error.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Append Page Method.
        /// </summary>
        /// <param name="message">Message from client.</param>
        public void AppendPage(Message message)
        {
            // This body is decoded through an XmlSerializerWrapper passed to GetBody, unlike the
            // single-page edits, which use the default serializer.
            XmlSerializerWrapper serializer = new XmlSerializerWrapper(typeof(MessageData));
            MessageData data = message.GetBody<MessageData>(serializer);
            lock (activeClients)
            {
                if (activeClients.ContainsKey(data.SecurityValues.CallingIdentifier))
                {
                    Object serviceObject = activeClients[data.SecurityValues.CallingIdentifier];
                    ICServiceClient serviceClient = serviceObject as ICServiceClient;
                    if (serviceClient.ImageManager != null)
                    {
                        try
                        {
                            this.PrepareImageManager(serviceClient, data);
                            // Both handlers are attached before AppendPage starts, so no progress
                            // event is missed; DetachAppendHandlers removes them both when
                            // AppendedPageFinished fires, which keeps later appends on the same
                            // manager from sending duplicate messages.
                            serviceClient.ImageManager.AppendedPage += new ICImageManager.AppendedPageDelegate(this.OnPageAppending);
                            serviceClient.ImageManager.AppendedPageFinished += new ICImageManager.AppendedPageFinishedDelegate(this.DetachAppendHandlers);

                            // -1 is passed on as it is; any other end page is raised by one before
                            // the call, so a request with StartPage 0 and EndPage 2 reaches
                            // AppendPage as 0 and 3.
                            if (data.ImageManagement.EndPage != -1)
                            {
                                data.ImageManagement.EndPage += 1;
                            }

                            // No reply is built here and asynchronous work is left as it is; the
                            // client hears about the result only through OnPageAppending messages.
                            serviceClient.ImageManager.AppendPage(data.ImageManagement.TransformImage,
                                data.ImageManagement.StartPage,
                                data.ImageManagement.EndPage);
                        }
                        catch (Exception error)
                        {
                            this.ReportErrorToClient(serviceClient.LocalClient, "ERROR!", error.Message, MessageData.ProductType.SLImgEdit);
                            this.WriteLog("ERROR!", error.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sends one appended page to the client each time the manager raises AppendedPage.
        /// PageCount is the image's total, while the event's pagesCount is used only to spot the
        /// last page: with pagesCount 5, the calls for pages 0 to 3 leave ImageEvent unset and the
        /// call for page 4 marks it ImageChanged.
        /// </summary>
        private void OnPageAppending(object sender, int pagesCount, int currentPage)
        {
            ICImageManager manager = sender as ICImageManager;
            // A fresh MessageData is built for each page, since the request from AppendPage isn't
            // available in this handler.
            MessageData data = new MessageData();
            data.PageCount = manager.ICImage.ImagePagesCount;
            try
            {
                if (currentPage == pagesCount - 1)
                {
                    data.ImageEvent = MessageData.ImageEventType.ImageChanged;
                }
                // currentPage indexes the image's page list directly, so it is used as a position
                // in the whole image.
                data.ImagePage = manager.ICImage.ImagePages[currentPage];
                data.ImageManagementType = MessageData.ManagementType.AppendPage;
                data.ErrorStatus = true;
                // IsLongWork and the AppendPage management type set these progress messages apart
                // from the PageChanged replies of the single-page edits, which don't assign them.
                data.IsLongWork = true;
                this.SendMessageToClient(manager.ImageManagerIdentifier, data, "Reply message from WCF.");
            }
            catch (Exception error)
            {
                this.ReportError(manager.ImageManagerIdentifier, "ERROR!", error.Message, MessageData.ProductType.SLImgEdit);
                this.WriteLog("ERROR!", error.Message);
            }
        }

        /// <summary>
        /// Runs when the manager raises AppendedPageFinished and unsubscribes both append handlers.
        /// Removing with a new delegate instance works because delegates compare equal when they
        /// wrap the same method on the same target, so the handlers added in AppendPage are the
        /// ones removed.
        /// </summary>
        private void DetachAppendHandlers(object sender, int pagesCount)
        {
            ICImageManager manager = sender as ICImageManager;
            try
            {            
                manager.AppendedPage -= new ICImageManager.AppendedPageDelegate(this.OnPageAppending);
                manager.AppendedPageFinished -= new ICImageManager.AppendedPageFinishedDelegate(this.DetachAppendHandlers);
            }
            catch (Exception error)
            {
                this.ReportError(manager.ImageManagerIdentifier, "ERROR!", error.Message, MessageData.ProductType.SLImgEdit);
                this.WriteLog("ERROR!", error.Message);
            }
        }

        /// <summary>
        /// Insert Page Method.
        /// </summary>
        /// <param name="message">Message from client.</param>
        public void InsertPage(Message message)
        {
            XmlSerializerWrapper serializer = new XmlSerializerWrapper(typeof(MessageData));
            MessageData data = message.GetBody<MessageData>(serializer);
            lock (activeClients)
            {
                if (activeClients.ContainsKey(data.SecurityValues.CallingIdentifier))
                {
                    Object serviceObject = activeClients[data.SecurityValues.CallingIdentifier];
                    ICServiceClient serviceClient = serviceObject as ICServiceClient;
                    if (serviceClient.ImageManager != null)
                    {
                        try
                        {
                            this.PrepareImageManager(serviceClient, data);
                            // Handlers are attached before the insert starts and removed together
                            // in OnInsertFinished.
                            serviceClient.ImageManager.InsertedPage += new ICImageManager.InsertedPageDelegate(this.OnPageInserted);
                            serviceClient.ImageManager.InsertedPageFinished += new ICImageManager.InsertedPageFinishedDelegate(this.OnInsertFinished);
                            // The request is stored in ICImageManagerTag so OnPageInserted, which
                            // only receives the manager, can read the client's SelectedPage.
                            serviceClient.ImageManager.ICImageManagerTag = data;

                            // Same end page adjustment as AppendPage: -1 stays, any other value
                            // goes up by one, so EndPage 4 is passed as 5.
                            if (data.ImageManagement.EndPage != -1)
                            {
                                data.ImageManagement.EndPage += 1;
                            }

                            // BeginPosition is forwarded as InsertPage's second argument; replies
                            // come only from OnPageInserted and OnInsertFinished.
                            serviceClient.ImageManager.InsertPage(data.ImageManagement.TransformImage,
                                data.ImageManagement.BeginPosition,
                                data.ImageManagement.StartPage,
                                data.ImageManagement.EndPage);
                        }
                        catch (Exception error)
                        {
                            this.ReportErrorToClient(serviceClient.LocalClient, "ERROR!", error.Message, MessageData.ProductType.SLImgEdit);
                            this.WriteLog("ERROR!", error.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sends one page to the client each time the manager raises InsertedPage, marking the
        /// message ImageChanged when currentPage equals pagesCount - 1.
        /// </summary>
        private void OnPageInserted(object sender, int pagesCount, int currentPage)
        {
            ICImageManager manager = sender as ICImageManager;
            // inData is the request stored by InsertPage; if the tag is missing or isn't
            // MessageData it is null and the reload step below is skipped.
            MessageData inData = manager.ICImageManagerTag as MessageData;
            MessageData data = new MessageData();
            data.PageCount = manager.ICImage.ImagePagesCount;
            try
            {
                if (currentPage == pagesCount - 1)
                {
                    data.ImageEvent = MessageData.ImageEventType.ImageChanged;
                }
                // When the reported page is the one the client has selected, LoadImagePage runs
                // for it before it is read, so the message carries that page as loaded by the
                // manager.
                if (inData != null && currentPage == inData.SelectedPage)
                {
                    manager.LoadImagePage(currentPage);
                }
                data.ImagePage = manager.ICImage.ImagePages[currentPage];
                data.ImageManagementType = MessageData.ManagementType.InsertPage;
                data.ErrorStatus = true;
                data.IsLongWork = true;
                this.SendMessageToClient(manager.ImageManagerIdentifier, data, "Reply message from WCF.");
            }
            catch (Exception error)
            {
                this.ReportError(manager.ImageManagerIdentifier, "ERROR!", error.Message, MessageData.ProductType.SLImgEdit);
                this.WriteLog("ERROR!", error.Message);
            }
        }

        /// <summary>
        /// When the insert finishes, both insert handlers are removed and every page after
        /// currentPage is sent to the client one message at a time, so the pages after the reported
        /// one reach it as well. With pagesCount 6 and currentPage 2, pages 3, 4 and 5 are sent; if
        /// currentPage is pagesCount - 1 or higher the loop sends nothing.
        /// </summary>
        private void OnInsertFinished(object sender, int pagesCount, int currentPage)
        {
            ICImageManager manager = sender as ICImageManager;
            try
            {
                manager.InsertedPage -= new ICImageManager.InsertedPageDelegate(this.OnPageInserted);
                manager.InsertedPageFinished -= new ICImageManager.InsertedPageFinishedDelegate(this.OnInsertFinished);
                #region Fire events to get other server pages

                for (int pageIndex = currentPage + 1; pageIndex < pagesCount; pageIndex++)
                {
                    // These follow-up messages set no ImageEvent, so within this file only
                    // OnPageInserted marks an insert message ImageChanged.
                    MessageData data = new MessageData();
                    data.PageCount = manager.ICImage.ImagePagesCount;
                    data.ImagePage = manager.ICImage.ImagePages[pageIndex];
                    data.ImageManagementType = MessageData.ManagementType.InsertPage;
                    data.ErrorStatus = true;
                    data.IsLongWork = true;
                    this.SendMessageToClient(manager.ImageManagerIdentifier, data, "Reply message from WCF.");
                }

                #endregion

            }
            catch (Exception error)
            {
                this.ReportError(manager.ImageManagerIdentifier, "ERROR!", error.Message, MessageData.ProductType.SLImgEdit);
                this.WriteLog("ERROR!", error.Message);
            }
        }

        /// <summary>
        /// Delete Page Method.
        /// </summary>
        /// <param name="message">Message from client.</param>
        public void DeletePage(Message message)
        {
            MessageData data = message.GetBody<MessageData>();
            lock (activeClients)
            {
                if (activeClients.ContainsKey(data.SecurityValues.CallingIdentifier))
                {
                    Object serviceObject = activeClients[data.SecurityValues.CallingIdentifier];
                    ICServiceClient serviceClient = serviceObject as ICServiceClient;
                    if (serviceClient.ImageManager != null)
                    {
                        try
                        {
                            // The finish handler is attached before DeletePage is called;
                            // OnPageDeleted sends the only reply and removes itself.
                            serviceClient.ImageManager.DeletedPageFinished += new ICImageManager.DeletedPageFinishedDelegate(this.OnPageDeleted);
                            // The page to delete comes from ImageManagement.Page, not from
                            // SelectedPage as in the single-page edits.
                            serviceClient.ImageManager.DeletePage(data.ImageManagement.Page);
                        }
                        catch (Exception error)
                        {
                            this.ReportErrorToClient(serviceClient.LocalClient, "ERROR!", error.Message, MessageData.ProductType.SLImgEdit);
                            this.WriteLog("ERROR!", error.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Tells the client a page was deleted and removes itself from DeletedPageFinished. The
        /// message carries the index in ImageManagement.Page and the image's page count read after
        /// deletion, but no page content.
        /// </summary>
        private void OnPageDeleted(object sender, int pagesCount, int currentPage)
        {
            ICImageManager manager = sender as ICImageManager;
            try
            {
                manager.DeletedPageFinished -= new ICImageManager.DeletedPageFinishedDelegate(this.OnPageDeleted);

                // A new ICImageManagement holds just the deleted index, so no field from the
                // original request is echoed back.
                ICImageManagement imageManagement = new ICImageManagement();
                imageManagement.Page = currentPage;

                MessageData data = new MessageData();
                data.ImageEvent = MessageData.ImageEventType.ImageChanged;
                data.ImageManagement = imageManagement;
                data.PageCount = manager.ICImage.ImagePagesCount;
                data.ImageManagementType = MessageData.ManagementType.DeletePage;
                data.ErrorStatus = true;
                data.IsLongWork = true;
                this.SendMessageToClient(manager.ImageManagerIdentifier, data, "Reply message from WCF.");
            }
            catch (Exception error)
            {
                this.ReportError(manager.ImageManagerIdentifier, "ERROR!", error.Message, MessageData.ProductType.SLImgEdit);
                this.WriteLog("ERROR!", error.Message);
            }
        }

        /// <summary>
        /// Move Page Method.
        /// </summary>
        /// <param name="message">Message from client.</param>
        public void MovePage(Message message)
        {
            MessageData data = message.GetBody<MessageData>();
            lock (activeClients)
            {
                if (activeClients.ContainsKey(data.SecurityValues.CallingIdentifier))
                {
                    Object serviceObject = activeClients[data.SecurityValues.CallingIdentifier];
                    ICServiceClient serviceClient = serviceObject as ICServiceClient;
                    if (serviceClient.ImageManager != null)
                    {
                        try
                        {
                            this.PrepareImageManager(serviceClient, data);
                            // The finish handler is attached before MovePage runs, so the
                            // completion event reaches OnPageMoved, which sends the only reply.
                            serviceClient.ImageManager.MovedPageFinished += new ICImageManager.MovedPageFinishedDelegate(this.OnPageMoved);
                            // Source and target indices come from ImageManagement as given; no
                            // range check is made in this method.
                            serviceClient.ImageManager.MovePage(data.ImageManagement.SourcePage, data.ImageManagement.TargetPage);
                        }
                        catch (Exception error)
                        {
                            this.ReportErrorToClient(serviceClient.LocalClient, "ERROR!", error.Message, MessageData.ProductType.SLImgEdit);
                            this.WriteLog("ERROR!", error.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reports a finished move to the client with the source and target indices and removes
        /// itself from MovedPageFinished. Unlike OnPageDeleted, PageCount is taken from the event's
        /// pagesCount rather than read from the image.
        /// </summary>
        private void OnPageMoved(object sender, int pagesCount, int sourcePage, int targetPage)
        {
            ICImageManager manager = sender as ICImageManager;
            try
            {
                manager.MovedPageFinished -= new ICImageManager.MovedPageFinishedDelegate(this.OnPageMoved);

                // Only the two indices are placed in the new ICImageManagement; no page content
                // travels with this message.
                ICImageManagement imageManagement = new ICImageManagement();
                imageManagement.SourcePage = sourcePage;
                imageManagement.TargetPage = targetPage;

                MessageData data = new MessageData();
                data.ImageEvent = MessageData.ImageEventType.ImageChanged;
                data.ImageManagement = imageManagement;
                data.PageCount = pagesCount;
                data.ImageManagementType = MessageData.ManagementType.MovePage;
                data.ErrorStatus = true;
                data.IsLongWork = true;
                this.SendMessageToClient(manager.ImageManagerIdentifier, data, "Reply message from WCF.");
            }
            catch (Exception error)
            {
                this.ReportError(manager.ImageManagerIdentifier, "ERROR!", error.Message, MessageData.ProductType.SLImgEdit);
                this.WriteLog("ERROR!", error.Message);
            }
        }
    }
}
