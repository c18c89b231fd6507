/*
 * Handles incoming WCF messages that each ask for one edit on a page held by a per-client image
 * manager, then sends the changed page back. Every handler reads the MessageData body and takes
 * the lock on activeClients. It then looks up the caller by SecurityValues.CallingIdentifier and
 * does nothing when the caller is unknown or has no image manager. The edit runs with asynchronous
 * work switched off, and afterwards the page and page count are copied into a reply sent through
 * SendMessageToClient. The filter handlers first pass the request to PrepareImageManager. Any
 * exception is reported to the client's LocalClient through ReportErrorToClient and written to the
 * log under the operation's name.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

using ICImaging = CyraNia.Imaging;
using ICIAnnotations = CyraNia.Imaging.Annotations;
using ICIContracts = CyraNia.Imaging.Contracts;
using ICShared = CyraNia.Shared;


namespace CyraNia.WS.Imaging
{
    public partial class ImageManagerService : IImageManagerService
    {
        #region "Supported IImageManager Services"

        #region "Image Management"

        /// <summary>
        /// Hands the request's TransformImage, SourcePage and TargetPage to the image manager's
        /// ReplacePage, then reloads the target page's stream and publishes the result under the
        /// ManagementStarted topic rather than PageChanged. Unlike the filter handlers, it does not
        /// call PrepareImageManager first.
        /// </summary>
        public void ReplacePage(Message message)
        {
            // GetBody deserializes the message body, and a WCF Message body can be read only once,
            // so this is the single read. It sits before the try, so a body that cannot be read as
            // MessageData throws out of the handler and no error reply is sent to the client.
            ICIContracts.MessageData messageData = message.GetBody<ICIContracts.MessageData>();
            // The lock is held across the lookup, the page operation and the reply. Calls from all
            // clients that lock activeClients are therefore handled one at a time, and a slow page
            // operation makes every other waiting caller wait with it.
            lock (activeClients)
            {
                // An identifier that is not in activeClients ends the call with no reply and no
                // error report, because the report path needs the client's LocalClient.
                if (activeClients.ContainsKey(messageData.SecurityValues.CallingIdentifier) == true)
                {
                   ICServiceClient client = activeClients[messageData.SecurityValues.CallingIdentifier] as ICServiceClient;
  
                    // A registered client whose ImageManager is still null is passed over
                    // silently, just like an unknown identifier.
                    if (client.ImageManager != null)
                    {
                        // Everything that touches the image manager is inside the try. A failure
                        // in replacing, reloading or building the reply is therefore reported to
                        // the client instead of escaping to the service host.
                        try
                        {
                            // Asynchronous work stays off for both the replace and the reload, and
                            // is turned back on only after LoadImagePageStream returns. The reply
                            // built next reads ImagePages directly, so it relies on both calls
                            // having finished their change by the time they return.
                            client.ImageManager.EnableAsynchronousWork = false;
                            client.ImageManager.ReplacePage(messageData.ImageManagement.TransformImage, messageData.ImageManagement.SourcePage, messageData.ImageManagement.TargetPage);
                            // Reloads the stream of TargetPage after the replace and before that
                            // same page is read into the reply.
                            client.ImageManager.LoadImagePageStream(messageData.ImageManagement.TargetPage);
                            client.ImageManager.EnableAsynchronousWork = true;

                            // Only the target page number is copied into the fresh ImageManagement
                            // object. The client learns which page changed, but not the transform
                            // or source page it asked for.
                            ICIContracts.ICImageManagement imageManagement = new ICIContracts.ICImageManagement();
                            imageManagement.Page = messageData.ImageManagement.TargetPage;

                            //Kludge to avoid serialization related errors.
                            messageData = new ICIContracts.MessageData();
                            // Because messageData was just replaced, the request's SecurityValues,
                            // RequestValues and ImageManagement are no longer reachable through
                            // it. The reply holds only what is assigned here plus whatever the
                            // MessageData constructor sets. For example, TargetPage 2 sends
                            // ImagePages[2].
                            messageData.ImagePage = client.ImageManager.ICImage.ImagePages[imageManagement.Page];
                            messageData.ImageEvent = CyraNia.Imaging.Contracts.MessageData.ImageEventType.PageChanged;
                            messageData.ImageManagement = imageManagement;
                            // The page count here comes from ImagePagesCount on the image, while
                            // every other handler in this file reads ImagePages.Count.
                            messageData.PageCount = client.ImageManager.ICImage.ImagePagesCount;
                            // ImageManagementType and IsLongWork are set only by this handler. The
                            // other handlers reuse the request object as their reply, so those two
                            // fields go back exactly as the client sent them.
                            messageData.ImageManagementType = ICIContracts.MessageData.ManagementType.ReplacePage;
                            // ErrorStatus is set to true on the success path in every handler.
                            // Failures take the catch branch and never reach this assignment or
                            // the send.
                            messageData.ErrorStatus = true;
                            messageData.IsLongWork = true;
                            // The reply is addressed by the image manager's
                            // ImageManagerIdentifier, because the replaced messageData no longer
                            // carries the caller's CallingIdentifier. It is published under the
                            // ManagementStarted topic even though ImageEvent says PageChanged.
                            SendMessageToClient(client.ImageManager.ImageManagerIdentifier, messageData, "ImageManager.ManagementStarted");
                        }
                        catch (Exception ex)
                        {
                            // Only the exception message is forwarded, tagged with the SLImgEdit
                            // product type. The operation name string is what tells this failure
                            // apart from the filter failures in both the report and the log.
                            ReportErrorToClient(client.LocalClient, "ICImageManager.ReplacePage", ex.Message, ICIContracts.MessageData.ProductType.SLImgEdit);
                            WriteLog("ICImageManager.ReplacePage", ex.Message);
                        }
                    }
                }
            }
        }

        #endregion

        #region "Undo / Redo"

        /// <summary>
        /// Runs the image manager's Undo for SelectedPage and sends that page back. The request
        /// object itself is reused as the reply, so its SecurityValues, RequestValues and other
        /// fields travel back unchanged.
        /// </summary>
        public void Undo(Message message)
        {
            ICIContracts.MessageData messageData = message.GetBody<ICIContracts.MessageData>();
            lock (activeClients)
            {
                if (activeClients.ContainsKey(messageData.SecurityValues.CallingIdentifier) == true)
                {
                  ICServiceClient client = activeClients[messageData.SecurityValues.CallingIdentifier] as ICServiceClient;
  
                    if (client.ImageManager != null)
                    {
                        try
                        {
                            // Undo runs with asynchronous work off, and the flag is restored as
                            // soon as Undo returns. The page read two lines below is therefore
                            // taken after Undo has finished its call.
                            client.ImageManager.EnableAsynchronousWork = false;
                            client.ImageManager.Undo(messageData.SelectedPage);
                            client.ImageManager.EnableAsynchronousWork = true;
                            messageData.ImageEvent = ICIContracts.MessageData.ImageEventType.PageChanged;
                            // The page is read by SelectedPage: SelectedPage 0 sends
                            // ImagePages[0]. PageCount is counted after Undo returns, so any
                            // change to the number of pages reaches the client in the same reply.
                            messageData.ImagePage = client.ImageManager.ICImage.ImagePages[messageData.SelectedPage];
                            messageData.PageCount = client.ImageManager.ICImage.ImagePages.Count;
                            messageData.ErrorStatus = true;
                            // The reply goes back to the caller's own CallingIdentifier under the
                            // PageChanged topic. No ImageManagementType or IsLongWork is set,
                            // unlike ReplacePage.
                            SendMessageToClient(messageData.SecurityValues.CallingIdentifier, messageData, "ImageManager.PageChanged");
                        }
                        catch (Exception ex)
                        {
                            ReportErrorToClient(client.LocalClient, "ICImageManager.Undo", ex.Message, ICIContracts.MessageData.ProductType.SLImgEdit);
                            WriteLog("ICImageManager.Undo", ex.Message);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Mirrors Undo step for step: the same lookup, reply fields and topic, with Redo called on
        /// SelectedPage instead. A change to the reply shape in one of the two usually belongs in
        /// both.
        /// </summary>
        public void Redo(Message message)
        {
            ICIContracts.MessageData messageData = message.GetBody<ICIContracts.MessageData>();
            lock (activeClients)
            {
                if (activeClients.ContainsKey(messageData.SecurityValues.CallingIdentifier) == true)
                {
                 ICServiceClient client = activeClients[messageData.SecurityValues.CallingIdentifier] as ICServiceClient;
  
                    if (client.ImageManager != null)
                    {
                        try
                        {
                            client.ImageManager.EnableAsynchronousWork = false;
                            // Redo receives only the page number; nothing from RequestValues or
                            // SelectionRectangle is used.
                            client.ImageManager.Redo(messageData.SelectedPage);
                            client.ImageManager.EnableAsynchronousWork = true;
                            messageData.ImageEvent = ICIContracts.MessageData.ImageEventType.PageChanged;
                            messageData.ImagePage = client.ImageManager.ICImage.ImagePages[messageData.SelectedPage];
                            messageData.PageCount = client.ImageManager.ICImage.ImagePages.Count;
                            messageData.ErrorStatus = true;
                            SendMessageToClient(messageData.SecurityValues.CallingIdentifier, messageData, "ImageManager.PageChanged");
                        }
                        catch (Exception ex)
                        {
                            // The "ICImageManager.Redo" name passed to both ReportErrorToClient
                            // and WriteLog is what separates Redo failures from Undo failures in
                            // the log.
                            ReportErrorToClient(client.LocalClient, "ICImageManager.Redo", ex.Message, ICIContracts.MessageData.ProductType.SLImgEdit);
                            WriteLog("ICImageManager.Redo", ex.Message);
                        }
                    }
                }
            }
        }

        #endregion

        #region "Raster Filters"

        /// <summary>
        /// Runs FilterMedian over SelectedPage with a null selection, so any SelectionRectangle in
        /// the request is ignored. The second argument is the fixed value 3 rather than anything
        /// from RequestValues, so the client cannot vary it.
        /// </summary>
        public void FilterMedian(Message message)
        {
            ICIContracts.MessageData messageData = message.GetBody<ICIContracts.MessageData>();
            lock (activeClients)
            {
                if (activeClients.ContainsKey(messageData.SecurityValues.CallingIdentifier) == true)
                {
                   ICServiceClient client = activeClients[messageData.SecurityValues.CallingIdentifier] as ICServiceClient;
  
                    if (client.ImageManager != null)
                    {
                        try
                        {
                            // PrepareImageManager receives the client and the whole request before
                            // asynchronous work is switched off. Being inside the try, a failure
                            // there is reported under the filter's name just like a failure in the
                            // filter itself.
                            PrepareImageManager(client, messageData);

                            // The flag goes off before the filter call and back on right after it
                            // returns, with the page read afterwards. This on/off bracket recurs
                            // in every filter handler.
                            client.ImageManager.EnableAsynchronousWork = false;
                            client.ImageManager.FilterMedian(messageData.SelectedPage, 3, null, false);
                            client.ImageManager.EnableAsynchronousWork = true;
                            messageData.ImageEvent = ICIContracts.MessageData.ImageEventType.PageChanged;
                            messageData.ImagePage = client.ImageManager.ICImage.ImagePages[messageData.SelectedPage];
                            messageData.PageCount = client.ImageManager.ICImage.ImagePages.Count;
                            messageData.ErrorStatus = true;
                            // The reply is the request itself with ImageEvent, ImagePage,
                            // PageCount and ErrorStatus overwritten. RequestValues and
                            // SelectionRectangle are therefore echoed back exactly as they were
                            // sent.
                            SendMessageToClient(messageData.SecurityValues.CallingIdentifier, messageData, "ImageManager.PageChanged");
                        }
                        catch (Exception ex)
                        {
                            ReportErrorToClient(client.LocalClient, "ICImageManager.FilterMedian", ex.Message, ICIContracts.MessageData.ProductType.SLImgEdit);
                            WriteLog("ICImageManager.FilterMedian", ex.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Passes RequestValues.FloatValue to FilterBlackAndWhite for SelectedPage. No selection
        /// argument exists on this call, so the request's SelectionRectangle has no effect here.
        /// </summary>
        public void FilterBlackAndWhite(Message message)
        {
            ICIContracts.MessageData messageData = message.GetBody<ICIContracts.MessageData>();
            lock (activeClients)
            {
                if (activeClients.ContainsKey(messageData.SecurityValues.CallingIdentifier) == true)
                {
                   ICServiceClient client = activeClients[messageData.SecurityValues.CallingIdentifier] as ICServiceClient;
  
                    if (client.ImageManager != null)
                    {
                        try
                        {
                            PrepareImageManager(client, messageData);
                            client.ImageManager.EnableAsynchronousWork = false;
                            // FloatValue goes through exactly as received; this handler does no
                            // range check on it before the call.
                            client.ImageManager.FilterBlackAndWhite(messageData.SelectedPage, messageData.RequestValues.FloatValue, false);
                            client.ImageManager.EnableAsynchronousWork = true;
                            messageData.ImageEvent = ICIContracts.MessageData.ImageEventType.PageChanged;
                            messageData.ImagePage = client.ImageManager.ICImage.ImagePages[messageData.SelectedPage];
                            messageData.PageCount = client.ImageManager.ICImage.ImagePages.Count;
                            messageData.ErrorStatus = true;
                            SendMessageToClient(messageData.SecurityValues.CallingIdentifier, messageData, "ImageManager.PageChanged");
                        }
                        catch (Exception ex)
                        {
                            ReportErrorToClient(client.LocalClient, "ICImageManager.FilterBlackAndWhite", ex.Message, ICIContracts.MessageData.ProductType.SLImgEdit);
                            WriteLog("ICImageManager.FilterBlackAndWhite", ex.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Calls FilterInvert on SelectedPage, limited to the request's SelectionRectangle when one
        /// is present, and passes null when it is absent.
        /// </summary>
        public void FilterInvert(Message message)
        {
            ICIContracts.MessageData messageData = message.GetBody<ICIContracts.MessageData>();
            lock (activeClients)
            {
                if (activeClients.ContainsKey(messageData.SecurityValues.CallingIdentifier) == true)
                {
                   ICServiceClient client = activeClients[messageData.SecurityValues.CallingIdentifier] as ICServiceClient;
  
                    if (client.ImageManager != null)
                    {
                        try
                        {
                            PrepareImageManager(client, messageData);
                            client.ImageManager.EnableAsynchronousWork = false;
                            // Starts as null so that a request without a rectangle passes null to
                            // the filter; only a non-null SelectionRectangle is converted.
                            ICImaging.ICImageSelection selectionRectangle = null;
                            if (messageData.SelectionRectangle != null)
                            {
                                // The int casts drop any fractional part toward zero: if X is 10.7
                                // and Width is 50.9, the selection starts at 10 and is 50 wide.
                                // Sizes are passed on as they come, including zero.
                                selectionRectangle = new ICImaging.ICImageSelection(
                                    new System.Drawing.Point((int)messageData.SelectionRectangle.X, (int)messageData.SelectionRectangle.Y),
                                    new System.Drawing.Size((int)messageData.SelectionRectangle.Width, (int)messageData.SelectionRectangle.Height));
                            }
                            client.ImageManager.FilterInvert(messageData.SelectedPage, selectionRectangle, false);
                            client.ImageManager.EnableAsynchronousWork = true;
                            messageData.ImageEvent = ICIContracts.MessageData.ImageEventType.PageChanged;
                            messageData.ImagePage = client.ImageManager.ICImage.ImagePages[messageData.SelectedPage];
                            messageData.PageCount = client.ImageManager.ICImage.ImagePages.Count;
                            messageData.ErrorStatus = true;
                            // The page is sent back whether or not a selection was used, so the
                            // client always receives the whole ImagePage object rather than just
                            // the selected area.
                            SendMessageToClient(messageData.SecurityValues.CallingIdentifier, messageData, "ImageManager.PageChanged");
                        }
                        catch (Exception ex)
                        {
                            ReportErrorToClient(client.LocalClient, "ICImageManager.FilterInvert", ex.Message, ICIContracts.MessageData.ProductType.SLImgEdit);
                            WriteLog("ICImageManager.FilterInvert", ex.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as FilterInvert: an optional selection built from the request,
        /// FilterGrayScale on SelectedPage, then the page sent back under PageChanged.
        /// </summary>
        public void FilterGrayScale(Message message)
        {
            ICIContracts.MessageData messageData = message.GetBody<ICIContracts.MessageData>();
            lock (activeClients)
            {
                if (activeClients.ContainsKey(messageData.SecurityValues.CallingIdentifier) == true)
                {
                 ICServiceClient client = activeClients[messageData.SecurityValues.CallingIdentifier] as ICServiceClient;
  
                    if (client.ImageManager != null)
                    {
                        try
                        {
                            PrepareImageManager(client, messageData);
                            client.ImageManager.EnableAsynchronousWork = false;
                            ICImaging.ICImageSelection selectionRectangle = null;
                            if (messageData.SelectionRectangle != null)
                            {
                                // This rectangle conversion appears in the same form in
                                // FilterInvert, FilterGrayScale, FilterSmooth, FilterBrightness,
                                // FilterContrast, FilterGamma, FilterColor and FilterSharpen.
                                // Changing how coordinates are converted means changing all eight
                                // copies.
                                selectionRectangle = new ICImaging.ICImageSelection(
                                    new System.Drawing.Point((int)messageData.SelectionRectangle.X, (int)messageData.SelectionRectangle.Y),
                                    new System.Drawing.Size((int)messageData.SelectionRectangle.Width, (int)messageData.SelectionRectangle.Height));
                            }
                            client.ImageManager.FilterGrayScale(messageData.SelectedPage, selectionRectangle, false);
                            client.ImageManager.EnableAsynchronousWork = true;
                            messageData.ImageEvent = ICIContracts.MessageData.ImageEventType.PageChanged;
                            messageData.ImagePage = client.ImageManager.ICImage.ImagePages[messageData.SelectedPage];
                            messageData.PageCount = client.ImageManager.ICImage.ImagePages.Count;
                            messageData.ErrorStatus = true;
                            SendMessageToClient(messageData.SecurityValues.CallingIdentifier, messageData, "ImageManager.PageChanged");
                        }
                        catch (Exception ex)
                        {
                            ReportErrorToClient(client.LocalClient, "ICImageManager.FilterGrayScale", ex.Message, ICIContracts.MessageData.ProductType.SLImgEdit);
                            WriteLog("ICImageManager.FilterGrayScale", ex.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Calls FilterSmooth on SelectedPage within the optional selection; it reads no strength
        /// or amount from RequestValues.
        /// </summary>
        public void FilterSmooth(Message message)
        {
            ICIContracts.MessageData messageData = message.GetBody<ICIContracts.MessageData>();
            lock (activeClients)
            {
                if (activeClients.ContainsKey(messageData.SecurityValues.CallingIdentifier) == true)
                {
                 ICServiceClient client = activeClients[messageData.SecurityValues.CallingIdentifier] as ICServiceClient;
  
                    if (client.ImageManager != null)
                    {
                        try
                        {
                            PrepareImageManager(client, messageData);
                            client.ImageManager.EnableAsynchronousWork = false;
                            ICImaging.ICImageSelection selectionRectangle = null;
                            if (messageData.SelectionRectangle != null)
                            {
                                selectionRectangle = new ICImaging.ICImageSelection(
                                    new System.Drawing.Point((int)messageData.SelectionRectangle.X, (int)messageData.SelectionRectangle.Y),
                                    new System.Drawing.Size((int)messageData.SelectionRectangle.Width, (int)messageData.SelectionRectangle.Height));
                            }
                            // Only the page index and the selection come from the request; the
                            // trailing false is fixed here for every call.
                            client.ImageManager.FilterSmooth(messageData.SelectedPage, selectionRectangle, false);
                            client.ImageManager.EnableAsynchronousWork = true;
                            messageData.ImageEvent = ICIContracts.MessageData.ImageEventType.PageChanged;
                            messageData.ImagePage = client.ImageManager.ICImage.ImagePages[messageData.SelectedPage];
                            messageData.PageCount = client.ImageManager.ICImage.ImagePages.Count;
                            messageData.ErrorStatus = true;
                            SendMessageToClient(messageData.SecurityValues.CallingIdentifier, messageData, "ImageManager.PageChanged");
                        }
                        catch (Exception ex)
                        {
                            ReportErrorToClient(client.LocalClient, "ICImageManager.FilterSmooth", ex.Message, ICIContracts.MessageData.ProductType.SLImgEdit);
                            WriteLog("ICImageManager.FilterSmooth", ex.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Passes RequestValues.Int32Value to FilterBrightness for SelectedPage, inside the
        /// optional selection.
        /// </summary>
        public void FilterBrightness(Message message)
        {
            ICIContracts.MessageData messageData = message.GetBody<ICIContracts.MessageData>();
            lock (activeClients)
            {
                if (activeClients.ContainsKey(messageData.SecurityValues.CallingIdentifier) == true)
                {
                   ICServiceClient client = activeClients[messageData.SecurityValues.CallingIdentifier] as ICServiceClient;
  
                    if (client.ImageManager != null)
                    {
                        try
                        {
                            PrepareImageManager(client, messageData);
                            client.ImageManager.EnableAsynchronousWork = false;
                            ICImaging.ICImageSelection selectionRectangle = null;
                            if (messageData.SelectionRectangle != null)
                            {
                                selectionRectangle = new ICImaging.ICImageSelection(
                                    new System.Drawing.Point((int)messageData.SelectionRectangle.X, (int)messageData.SelectionRectangle.Y),
                                    new System.Drawing.Size((int)messageData.SelectionRectangle.Width, (int)messageData.SelectionRectangle.Height));
                            }
                            // FilterGaussianBlur and FilterMeanRemoval read the same Int32Value
                            // field. One RequestValues field therefore carries a different meaning
                            // depending on which operation the message invokes.
                            client.ImageManager.FilterBrightness(messageData.SelectedPage, messageData.RequestValues.Int32Value, selectionRectangle, false);
                            client.ImageManager.EnableAsynchronousWork = true;
                            messageData.ImageEvent = ICIContracts.MessageData.ImageEventType.PageChanged;
                            messageData.ImagePage = client.ImageManager.ICImage.ImagePages[messageData.SelectedPage];
                            messageData.PageCount = client.ImageManager.ICImage.ImagePages.Count;
                            messageData.ErrorStatus = true;
                            SendMessageToClient(messageData.SecurityValues.CallingIdentifier, messageData, "ImageManager.PageChanged");
                        }
                        catch (Exception ex)
                        {
                            ReportErrorToClient(client.LocalClient, "ICImageManager.FilterBrightness", ex.Message, ICIContracts.MessageData.ProductType.SLImgEdit);
                            WriteLog("ICImageManager.FilterBrightness", ex.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Built like FilterBrightness, but it reads its amount from RequestValues.sbyteValue
        /// instead of Int32Value. A client that fills only Int32Value for a contrast request will
        /// not have that value used.
        /// </summary>
        public void FilterContrast(Message message)
        {
            ICIContracts.MessageData messageData = message.GetBody<ICIContracts.MessageData>();
            lock (activeClients)
            {
                if (activeClients.ContainsKey(messageData.SecurityValues.CallingIdentifier) == true)
                {
                   ICServiceClient client = activeClients[messageData.SecurityValues.CallingIdentifier] as ICServiceClient;
  
                    if (client.ImageManager != null)
                    {
                        try
                        {
                            PrepareImageManager(client, messageData);
                            client.ImageManager.EnableAsynchronousWork = false;
                            ICImaging.ICImageSelection selectionRectangle = null;
                            if (messageData.SelectionRectangle != null)
                            {
                                selectionRectangle = new ICImaging.ICImageSelection(
                                    new System.Drawing.Point((int)messageData.SelectionRectangle.X, (int)messageData.SelectionRectangle.Y),
                                    new System.Drawing.Size((int)messageData.SelectionRectangle.Width, (int)messageData.SelectionRectangle.Height));
                            }
                            // The argument order matches FilterBrightness: the page, then the
                            // amount, then the selection, then false.
                            client.ImageManager.FilterContrast(messageData.SelectedPage, messageData.RequestValues.sbyteValue, selectionRectangle, false);
                            client.ImageManager.EnableAsynchronousWork = true;
                            messageData.ImageEvent = ICIContracts.MessageData.ImageEventType.PageChanged;
                            messageData.ImagePage = client.ImageManager.ICImage.ImagePages[messageData.SelectedPage];
                            messageData.PageCount = client.ImageManager.ICImage.ImagePages.Count;
                            messageData.ErrorStatus = true;
                            SendMessageToClient(messageData.SecurityValues.CallingIdentifier, messageData, "ImageManager.PageChanged");
                        }
                        catch (Exception ex)
                        {
                            ReportErrorToClient(client.LocalClient, "ICImageManager.FilterContrast", ex.Message, ICIContracts.MessageData.ProductType.SLImgEdit);
                            WriteLog("ICImageManager.FilterContrast", ex.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Passes the three channel values RequestValues.Red, Green and Blue to FilterGamma, each
        /// cast to float, together with the optional selection.
        /// </summary>
        public void FilterGamma(Message message)
        {
            ICIContracts.MessageData messageData = message.GetBody<ICIContracts.MessageData>();
            lock (activeClients)
            {
                if (activeClients.ContainsKey(messageData.SecurityValues.CallingIdentifier) == true)
                {
                 ICServiceClient client = activeClients[messageData.SecurityValues.CallingIdentifier] as ICServiceClient;
  
                    if (client.ImageManager != null)
                    {
                        try
                        {
                            PrepareImageManager(client, messageData);
                            client.ImageManager.EnableAsynchronousWork = false;
                            ICImaging.ICImageSelection selectionRectangle = null;
                            if (messageData.SelectionRectangle != null)
                            {
                                selectionRectangle = new ICImaging.ICImageSelection(
                                    new System.Drawing.Point((int)messageData.SelectionRectangle.X, (int)messageData.SelectionRectangle.Y),
                                    new System.Drawing.Size((int)messageData.SelectionRectangle.Width, (int)messageData.SelectionRectangle.Height));
                            }
                            // Each field is narrowed to float before the call. FilterColor reads
                            // the same three fields but converts them to whole numbers instead, so
                            // the same request values reach the two filters in different forms.
                            client.ImageManager.FilterGamma(messageData.SelectedPage, (float)messageData.RequestValues.Red, (float)messageData.RequestValues.Green, (float)messageData.RequestValues.Blue, selectionRectangle, false);
                            client.ImageManager.EnableAsynchronousWork = true;
                            messageData.ImageEvent = ICIContracts.MessageData.ImageEventType.PageChanged;
                            messageData.ImagePage = client.ImageManager.ICImage.ImagePages[messageData.SelectedPage];
                            messageData.PageCount = client.ImageManager.ICImage.ImagePages.Count;
                            messageData.ErrorStatus = true;
                            SendMessageToClient(messageData.SecurityValues.CallingIdentifier, messageData, "ImageManager.PageChanged");
                        }
                        catch (Exception ex)
                        {
                            ReportErrorToClient(client.LocalClient, "ICImageManager.FilterGamma", ex.Message, ICIContracts.MessageData.ProductType.SLImgEdit);
                            WriteLog("ICImageManager.FilterGamma", ex.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Passes the Red, Green and Blue request values to FilterColor as integers for
        /// SelectedPage, within the optional selection.
        /// </summary>
        public void FilterColor(Message message)
        {
            ICIContracts.MessageData messageData = message.GetBody<ICIContracts.MessageData>();
            lock (activeClients)
            {
                if (activeClients.ContainsKey(messageData.SecurityValues.CallingIdentifier) == true)
                {
                   ICServiceClient client = activeClients[messageData.SecurityValues.CallingIdentifier] as ICServiceClient;
  
                    if (client.ImageManager != null)
                    {
                        try
                        {
                            PrepareImageManager(client, messageData);
                            client.ImageManager.EnableAsynchronousWork = false;
                            ICImaging.ICImageSelection selectionRectangle = null;
                            if (messageData.SelectionRectangle != null)
                            {
                                selectionRectangle = new ICImaging.ICImageSelection(
                                    new System.Drawing.Point((int)messageData.SelectionRectangle.X, (int)messageData.SelectionRectangle.Y),
                                    new System.Drawing.Size((int)messageData.SelectionRectangle.Width, (int)messageData.SelectionRectangle.Height));
                            }
                            // For a fractional value, Convert.ToInt32 rounds to the nearest
                            // integer with halves going to the even neighbour, so 2.5 becomes 2
                            // and 3.5 becomes 4. A value outside the Int32 range throws
                            // OverflowException, which the catch reports as a FilterColor error.
                            client.ImageManager.FilterColor(messageData.SelectedPage, Convert.ToInt32(messageData.RequestValues.Red), Convert.ToInt32(messageData.RequestValues.Green), Convert.ToInt32(messageData.RequestValues.Blue), selectionRectangle, false);
                            client.ImageManager.EnableAsynchronousWork = true;
                            messageData.ImageEvent = ICIContracts.MessageData.ImageEventType.PageChanged;
                            messageData.ImagePage = client.ImageManager.ICImage.ImagePages[messageData.SelectedPage];
                            messageData.PageCount = client.ImageManager.ICImage.ImagePages.Count;
                            messageData.ErrorStatus = true;
                            SendMessageToClient(messageData.SecurityValues.CallingIdentifier, messageData, "ImageManager.PageChanged");
                        }
                        catch (Exception ex)
                        {
                            ReportErrorToClient(client.LocalClient, "ICImageManager.FilterColor", ex.Message, ICIContracts.MessageData.ProductType.SLImgEdit);
                            WriteLog("ICImageManager.FilterColor", ex.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Passes RequestValues.Int32Value to FilterGaussianBlur with a null selection. No
        /// rectangle is built, and the request's SelectionRectangle is ignored.
        /// </summary>
        public void FilterGaussianBlur(Message message)
        {
            ICIContracts.MessageData messageData = message.GetBody<ICIContracts.MessageData>();
            lock (activeClients)
            {
                if (activeClients.ContainsKey(messageData.SecurityValues.CallingIdentifier) == true)
                {
                   ICServiceClient client = activeClients[messageData.SecurityValues.CallingIdentifier] as ICServiceClient;
  
                    if (client.ImageManager != null)
                    {
                        try
                        {
                            PrepareImageManager(client, messageData);
                            client.ImageManager.EnableAsynchronousWork = false;
                            // Only SelectedPage and Int32Value from the request influence the
                            // blur.
                            client.ImageManager.FilterGaussianBlur(messageData.SelectedPage, messageData.RequestValues.Int32Value, null, false);
                            client.ImageManager.EnableAsynchronousWork = true;
                            messageData.ImageEvent = ICIContracts.MessageData.ImageEventType.PageChanged;
                            messageData.ImagePage = client.ImageManager.ICImage.ImagePages[messageData.SelectedPage];
                            messageData.PageCount = client.ImageManager.ICImage.ImagePages.Count;
                            messageData.ErrorStatus = true;
                            SendMessageToClient(messageData.SecurityValues.CallingIdentifier, messageData, "ImageManager.PageChanged");
                        }
                        catch (Exception ex)
                        {
                            ReportErrorToClient(client.LocalClient, "ICImageManager.FilterGaussianBlur", ex.Message, ICIContracts.MessageData.ProductType.SLImgEdit);
                            WriteLog("ICImageManager.FilterGaussianBlur", ex.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Has the same shape as FilterGaussianBlur: Int32Value as the parameter, a null selection,
        /// and then the usual PageChanged reply.
        /// </summary>
        public void FilterMeanRemoval(Message message)
        {
            ICIContracts.MessageData messageData = message.GetBody<ICIContracts.MessageData>();
            lock (activeClients)
            {
                if (activeClients.ContainsKey(messageData.SecurityValues.CallingIdentifier) == true)
                {
                   ICServiceClient client = activeClients[messageData.SecurityValues.CallingIdentifier] as ICServiceClient;
  
                    if (client.ImageManager != null)
                    {
                        try
                        {
                            PrepareImageManager(client, messageData);
                            client.ImageManager.EnableAsynchronousWork = false;
                            // With null as the selection, FilterMeanRemoval is never limited by a
                            // SelectionRectangle, whatever the request contains.
                            client.ImageManager.FilterMeanRemoval(messageData.SelectedPage, messageData.RequestValues.Int32Value, null, false);
                            client.ImageManager.EnableAsynchronousWork = true;
                            messageData.ImageEvent = ICIContracts.MessageData.ImageEventType.PageChanged;
                            messageData.ImagePage = client.ImageManager.ICImage.ImagePages[messageData.SelectedPage];
                            messageData.PageCount = client.ImageManager.ICImage.ImagePages.Count;
                            messageData.ErrorStatus = true;
                            SendMessageToClient(messageData.SecurityValues.CallingIdentifier, messageData, "ImageManager.PageChanged");
                        }
                        catch (Exception ex)
                        {
                            ReportErrorToClient(client.LocalClient, "ICImageManager.FilterMeanRemoval", ex.Message, ICIContracts.MessageData.ProductType.SLImgEdit);
                            WriteLog("ICImageManager.FilterMeanRemoval", ex.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Calls FilterSharpen with only the page and the optional selection; like FilterSmooth, it
        /// reads nothing from RequestValues.
        /// </summary>
        public void FilterSharpen(Message message)
        {
            ICIContracts.MessageData messageData = message.GetBody<ICIContracts.MessageData>();
            lock (activeClients)
            {
                if (activeClients.ContainsKey(messageData.SecurityValues.CallingIdentifier) == true)
                {
                   ICServiceClient client = activeClients[messageData.SecurityValues.CallingIdentifier] as ICServiceClient;
  
                    if (client.ImageManager != null)
                    {
                        try
                        {
                            PrepareImageManager(client, messageData);
                            client.ImageManager.EnableAsynchronousWork = false;
                            ICImaging.ICImageSelection selectionRectangle = null;
                            if (messageData.SelectionRectangle != null)
                            {
                                selectionRectangle = new ICImaging.ICImageSelection(
                                    new System.Drawing.Point((int)messageData.SelectionRectangle.X, (int)messageData.SelectionRectangle.Y),
                                    new System.Drawing.Size((int)messageData.SelectionRectangle.Width, (int)messageData.SelectionRectangle.Height));
                            }
                            // The selection built above is the only request-derived argument
                            // besides SelectedPage.
                            client.ImageManager.FilterSharpen(messageData.SelectedPage, selectionRectangle, false);
                            client.ImageManager.EnableAsynchronousWork = true;
                            messageData.ImageEvent = ICIContracts.MessageData.ImageEventType.PageChanged;
                            messageData.ImagePage = client.ImageManager.ICImage.ImagePages[messageData.SelectedPage];
                            messageData.PageCount = client.ImageManager.ICImage.ImagePages.Count;
                            messageData.ErrorStatus = true;
                            SendMessageToClient(messageData.SecurityValues.CallingIdentifier, messageData, "ImageManager.PageChanged");
                        }
                        catch (Exception ex)
                        {
                            ReportErrorToClient(client.LocalClient, "ICImageManager.FilterSharpen", ex.Message, ICIContracts.MessageData.ProductType.SLImgEdit);
                            WriteLog("ICImageManager.FilterSharpen", ex.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Calls FilterEmbossLaplacian on SelectedPage with a null selection and no request
        /// parameter, so SelectedPage is the only request value that affects the result.
        /// </summary>
        public void FilterEmbossLaplacian(Message message)
        {
            ICIContracts.MessageData messageData = message.GetBody<ICIContracts.MessageData>();
            lock (activeClients)
            {
                if (activeClients.ContainsKey(messageData.SecurityValues.CallingIdentifier) == true)
                {
                   ICServiceClient client = activeClients[messageData.SecurityValues.CallingIdentifier] as ICServiceClient;
  
                    if (client.ImageManager != null)
                    {
                        try
                        {
                            PrepareImageManager(client, messageData);
                            client.ImageManager.EnableAsynchronousWork = false;
                            // The selection is null here, so a SelectionRectangle sent with this
                            // request is not converted and has no effect.
                            client.ImageManager.FilterEmbossLaplacian(messageData.SelectedPage, null, false);
                            client.ImageManager.EnableAsynchronousWork = true;
                            messageData.ImageEvent = ICIContracts.MessageData.ImageEventType.PageChanged;
                            messageData.ImagePage = client.ImageManager.ICImage.ImagePages[messageData.SelectedPage];
                            messageData.PageCount = client.ImageManager.ICImage.ImagePages.Count;
                            messageData.ErrorStatus = true;
                            SendMessageToClient(messageData.SecurityValues.CallingIdentifier, messageData, "ImageManager.PageChanged");
                        }
                        catch (Exception ex)
                        {
                            ReportErrorToClient(client.LocalClient, "ICImageManager.FilterEmbossLaplacian", ex.Message, ICIContracts.MessageData.ProductType.SLImgEdit);
                            WriteLog("ICImageManager.FilterEmbossLaplacian", ex.Message);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Has the same shape as FilterEmbossLaplacian: no parameter and a null selection, with the
        /// page and page count returned under PageChanged.
        /// </summary>
        public void FilterEdgeDetectQuick(Message message)
        {
            ICIContracts.MessageData messageData = message.GetBody<ICIContracts.MessageData>();
            lock (activeClients)
            {
                if (activeClients.ContainsKey(messageData.SecurityValues.CallingIdentifier) == true)
                {
                   ICServiceClient client = activeClients[messageData.SecurityValues.CallingIdentifier] as ICServiceClient;
  
                    if (client.ImageManager != null)
                    {
                        try
                        {
                            PrepareImageManager(client, messageData);
                            client.ImageManager.EnableAsynchronousWork = false;
                            client.ImageManager.FilterEdgeDetectQuick(messageData.SelectedPage, null, false);
                            client.ImageManager.EnableAsynchronousWork = true;
                            messageData.ImageEvent = ICIContracts.MessageData.ImageEventType.PageChanged;
                            messageData.ImagePage = client.ImageManager.ICImage.ImagePages[messageData.SelectedPage];
                            messageData.PageCount = client.ImageManager.ICImage.ImagePages.Count;
                            messageData.ErrorStatus = true;
                            // Addressed to the caller's CallingIdentifier taken from the reused
                            // request, as in every handler except ReplacePage.
                            SendMessageToClient(messageData.SecurityValues.CallingIdentifier, messageData, "ImageManager.PageChanged");
                        }
                        catch (Exception ex)
                        {
                            ReportErrorToClient(client.LocalClient, "ICImageManager.FilterEdgeDetectQuick", ex.Message, ICIContracts.MessageData.ProductType.SLImgEdit);
                            WriteLog("ICImageManager.FilterEdgeDetectQuick", ex.Message);
                        }
                    }
                }
            }
        }
        #endregion
        #endregion
    }
}
