using System;
using System.Collections.Generic;
using System.ServiceModel.Channels;
using CyraNia.Environment;
using CyraNia.Imaging;
using CyraNia.Imaging.Annotations;
using CyraNia.Imaging.Contracts;
using CyraNia.Imaging.Layers;

namespace CyraNia.WS.Imaging
{
    /// <summary>
    /// The members the service contract and the other pieces of the service call and that no piece held:
    /// the shared preparation of the manager, the server's licence, the thumbnail, page, annotation and
    /// layer operations.
    /// </summary>
    public partial class ImageManagerService : IImageManagerService
    {
        #region Manager preparation

        /// <summary>
        /// Prepares the client's image manager for a request: its events report to the calling
        /// identifier, and each page it changes is rendered again for the client (the page bytes the
        /// client decodes), so the page sent back shows the change.
        /// </summary>
        private void PrepareImageManager(ICServiceClient client, MessageData messageData)
        {
            client.ImageManager.ImageManagerIdentifier = messageData.SecurityValues.CallingIdentifier;
            client.ImageManager.PageChanged -= new ICImageManager.PageChangedDelegate(this.OnPageRendering);
            client.ImageManager.PageChanged += new ICImageManager.PageChangedDelegate(this.OnPageRendering);
        }

        private void OnPageRendering(object sender, int index)
        {
            ICImageManager manager = sender as ICImageManager;
            byte[] pageStream = manager.GetImagePageStream(index, false, false);
            manager.ICImage.ImagePages[index].PageConversionStream = pageStream;
        }

        /// <summary>
        /// Renders the requested page (or, for -1, the pages of the range) for the client before the
        /// manager reports it displayed.
        /// </summary>
        private void OperationLoadImagePage(ICServiceClient client, MessageData messageData)
        {
            this.PrepareImageManager(client, messageData);
            List<int> pages = messageData.SelectedPage == -1 ? messageData.PageRange : new List<int> { messageData.SelectedPage };
            foreach (int page in pages)
            {
                this.OnPageRendering(client.ImageManager, page);
            }
        }

        #endregion

        #region Licence

        /// <summary>
        /// Reads the server's own licence and, when the licence server grants it, keeps it as the
        /// main licence that the clients' licences are compared with.
        /// </summary>
        private void ValidateLicense()
        {
            ApplicationSecurity security = new ApplicationSecurity(this, null);
            security.VerifyLicense();
            if (security.HasValidApplication)
            {
                ClientSecurity mainLicense = new ClientSecurity(this);
                mainLicense.GetInformation(security.Licensed);
                clientSecurity = mainLicense;
            }
            else
            {
                this.WriteLog("ValidateLicense", "The server license was not granted.");
            }
        }

        /// <summary>
        /// Whether the service holds the main licence it needs to serve clients.
        /// </summary>
        private bool ValidateClientLicense()
        {
            if (clientSecurity == null)
                this.ValidateLicense();
            return clientSecurity != null;
        }

        #endregion

        #region Barcodes

        /// <summary>
        /// Sends each barcode the decoder finds to the client that asked for the read.
        /// </summary>
        private void OnBarcodeScanResult(object sender, ICImageBarDecoder.BarcodesResult result)
        {
            ICImageBarDecoder barDecoder = sender as ICImageBarDecoder;
            MessageData response = new MessageData();
            response.ImageBarDecoderValues = new ICImageBarDecoderValues();
            try
            {
                response.ResponseInformationType = MessageData.InformationType.BarcodeResultInformation;
                response.ImageBarDecoderValues.BarcodeResult = result.Text;
                response.ImageBarDecoderValues.BarcodeResultType = (CyraNia.Shared.ImgBarcodes.ICImageBarcodeType)result.BarcodeType;
                response.ImageBarDecoderValues.SelectedPage = result.PageNumber;
                response.ImageBarDecoderValues.ZoneID = result.ZoneID;
                response.ImageBarDecoderValues.ProcessedItem = result.ItemIndex;
                response.ImageBarDecoderValues.ProcessedTotal = result.ItemCount;
                response.ErrorStatus = true;
                this.SendMessageToClient(barDecoder.ImageManagerIdentifier, response, "ImageBarDecoder.ScanResult");
            }
            catch (Exception ex)
            {
                this.ReportError(barDecoder.ImageManagerIdentifier, "ImageBarDecoder.ScanResult", ex.Message, MessageData.ProductType.SLImgBarDecoder);
                this.WriteLog("ImageBarDecoder.ScanResult", ex.Message);
            }
        }

        /// <summary>
        /// Draws the barcode the client describes.
        /// </summary>
        public void ImageBarcodeEncode(Message message)
        {
            MessageData messageData = message.GetBody<MessageData>();
            lock (activeClients)
            {
                if (activeClients.ContainsKey(messageData.SecurityValues.CallingIdentifier))
                {
                    this.OperationLoadBarcode(messageData);
                }
            }
        }

        /// <summary>
        /// Draws the barcode the client describes as the image of its manager, and sends it back: the
        /// picture the client shows and the image in the output format and compression it asked for.
        /// </summary>
        private void OperationLoadBarcode(MessageData messageData)
        {
            ICServiceClient client = activeClients[messageData.SecurityValues.CallingIdentifier] as ICServiceClient;
            try
            {
                ICImageBarCoderValues values = messageData.ImageBarCoderValues;
                ICImageBarCoder barCoder = new ICImageBarCoder(client.ImageManager, "BARCODE8");
                barCoder.BarcodeValue = values.BarcodeValue;
                barCoder.HeaderValue = values.HeaderValue;
                barCoder.ShowHeader = values.ShowHeader;
                barCoder.ShowFooter = values.ShowFooter;
                barCoder.EncodeBarcodeType = values.EncodeBarcodeType;
                barCoder.ForeColor = ColorConverter.ToColor(values.EncodeForeColor);
                barCoder.BackColor = ColorConverter.ToColor(values.EncodeBackColor);
                barCoder.Width = values.BarcodeWidth;
                barCoder.Height = values.BarcodeHeight;
                client.ImageManager.EnableAsynchronousWork = false;
                if (!barCoder.EncodeBarcode())
                {
                    this.ReportErrorToClient(client.LocalClient, "ImageBarcodeEncode", barCoder.LastError, MessageData.ProductType.SLImgBarCoder);
                    return;
                }
                values.EncodedBarcodeConversion = client.ImageManager.GetImagePageStream(0, false, false);

                ICImageOutputResult output = null;
                ICImageManager.SaveFinishedDelegate saved = delegate(object sender, ICImageOutputResult result) { output = result; };
                client.ImageManager.ImageOutputType = ICImageOutputType.ByteArray;
                client.ImageManager.SaveFinished += saved;
                client.ImageManager.SaveImageAs("barcode", (CyraNia.Shared.Common.ICImageOutputFormat)messageData.OutputValues.ImageFormat,
                    (CyraNia.Shared.Common.ICPritaRiaression)messageData.OutputValues.PritaRiaression, false);
                client.ImageManager.SaveFinished -= saved;
                values.EncodedBarcodeResult = output.OutputByteArray;

                MessageData response = new MessageData();
                response.ResponseInformationType = MessageData.InformationType.BarCoderResultInformation;
                response.ResponseProductType = MessageData.ProductType.SLImgBarCoder;
                response.ImageBarCoderValues = values;
                response.ErrorStatus = true;
                this.SendMessageToClient(messageData.SecurityValues.CallingIdentifier, response, "ImageBarCoder.EncodeFinished");
            }
            catch (Exception ex)
            {
                this.ReportErrorToClient(client.LocalClient, "ImageBarcodeEncode", ex.Message, MessageData.ProductType.SLImgBarCoder);
                this.WriteLog("ImageBarcodeEncode", ex.Message);
            }
        }

        #endregion

        #region Thumbnails

        public void LoadImageThumbnails(Message message)
        {
            MessageData messageData = message.GetBody<MessageData>();
            lock (activeClients)
            {
                if (activeClients.ContainsKey(messageData.SecurityValues.CallingIdentifier))
                {
                    this.OperationLoadThumbnails(messageData);
                }
            }
        }

        /// <summary>
        /// Sends one thumbnail per page of the requested range (end page excluded; no range: every
        /// page), each fitted in the requested thumbnail size.
        /// </summary>
        private void OperationLoadThumbnails(MessageData messageData)
        {
            ICServiceClient client = activeClients[messageData.SecurityValues.CallingIdentifier] as ICServiceClient;
            ICImageThumbnailsValues values = messageData.ImageThumbnailsValues ?? new ICImageThumbnailsValues();
            int pageCount = client.ImageManager.ICImage.ImagePagesCount;
            int endPage = values.EndPage > values.StartPage && values.EndPage < pageCount ? values.EndPage : pageCount;
            for (int page = values.StartPage; page < endPage; page++)
            {
                this.SendThumbnail(client, values, page, page - values.StartPage, endPage - values.StartPage, MessageData.ImageEventType.ThumbnailsLoading);
            }
        }

        public void LoadThumbnailPage(Message message)
        {
            MessageData messageData = message.GetBody<MessageData>();
            lock (activeClients)
            {
                if (activeClients.ContainsKey(messageData.SecurityValues.CallingIdentifier))
                {
                    ICServiceClient client = activeClients[messageData.SecurityValues.CallingIdentifier] as ICServiceClient;
                    this.SendThumbnail(client, messageData.ImageThumbnailsValues, messageData.ImageThumbnailsValues.ThumbnailItem, 0, 1, MessageData.ImageEventType.ThumbnailsRefreshing);
                }
            }
        }

        private void SendThumbnail(ICServiceClient client, ICImageThumbnailsValues values, int page, int offset, int total, MessageData.ImageEventType imageEvent)
        {
            try
            {
                ICImageProperties properties = client.ImageManager.ICImage.ImagePages[page].ImagePageProperties;
                double scale = Math.Min(values.ThumbnailWidth / (double)properties.Width, values.ThumbnailHeight / (double)properties.Height);

                MessageData response = new MessageData();
                response.ResponseInformationType = MessageData.InformationType.ThumbnailsResultInformation;
                response.ResponseProductType = MessageData.ProductType.SLImgThumbnails;
                response.ImageEvent = imageEvent;
                response.ImageThumbnailsValues = new ICImageThumbnailsValues();
                response.ImageThumbnailsValues.ThumbnailWidth = values.ThumbnailWidth;
                response.ImageThumbnailsValues.ThumbnailHeight = values.ThumbnailHeight;
                response.ImageThumbnailsValues.DrawAnnotations = values.DrawAnnotations;
                response.ImageThumbnailsValues.ThumbnailImage = client.ImageManager.GetImageThumbnail(page, scale, values.DrawAnnotations);
                response.ImageThumbnailsValues.ThumbnailItem = page;
                response.ImageThumbnailsValues.ThumbnailOffset = offset;
                response.ImageThumbnailsValues.TotalThumbnails = total;
                response.ImageThumbnailsValues.ImageThumbnailsCount = client.ImageManager.ICImage.ImagePagesCount;
                response.PageCount = client.ImageManager.ICImage.ImagePagesCount;
                response.ErrorStatus = true;
                this.SendMessageToClient(client.CallingIdentifier, response, "ImageManager.ThumbnailLoaded");
            }
            catch (Exception ex)
            {
                this.ReportErrorToClient(client.LocalClient, "LoadThumbnails", ex.Message, MessageData.ProductType.SLImgThumbnails);
                this.WriteLog("LoadThumbnails", ex.Message);
            }
        }

        #endregion

        #region Annotations

        /// <summary>
        /// Draws the page's annotations (those the client sends, else those the page holds) into the
        /// page, and sends the changed page back.
        /// </summary>
        public void BurnAnnotations(Message message)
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
                            this.PrepareImageManager(client, messageData);
                            if (messageData.ImagePageAnnotationObjects != null)
                                client.ImageManager.ICImage.ImagePages[messageData.SelectedPage].ImageAnnotations = messageData.ImagePageAnnotationObjects;
                            client.ImageManager.EnableAsynchronousWork = false;
                            client.ImageManager.BurnAnnotations(messageData.SelectedPage);
                            client.ImageManager.EnableAsynchronousWork = true;
                            messageData.ImagePageAnnotationObjects = null;
                            messageData.ImageEvent = MessageData.ImageEventType.PageChanged;
                            messageData.ImagePage = client.ImageManager.ICImage.ImagePages[messageData.SelectedPage];
                            messageData.PageCount = client.ImageManager.ICImage.ImagePages.Count;
                            messageData.ErrorStatus = true;
                            this.SendMessageToClient(messageData.SecurityValues.CallingIdentifier, messageData, "ImageManager.PageChanged");
                        }
                        catch (Exception ex)
                        {
                            this.ReportErrorToClient(client.LocalClient, "ICImageManager.BurnAnnotations", ex.Message, MessageData.ProductType.SLImgEdit);
                            this.WriteLog("ICImageManager.BurnAnnotations", ex.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sends the annotations of every page.
        /// </summary>
        public void LoadImageAnnotations(Message message)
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
                            messageData.ImageAnnotationObjects = new List<ICAnnotationObjects>();
                            foreach (ICImage.ICImagePage page in client.ImageManager.ICImage.ImagePages)
                            {
                                if (page.ImageAnnotations != null)
                                {
                                    page.ImageAnnotations.PageIndex = page.PagePosition;
                                    messageData.ImageAnnotationObjects.Add(page.ImageAnnotations);
                                }
                            }
                            messageData.PageCount = client.ImageManager.ICImage.ImagePages.Count;
                            messageData.ErrorStatus = true;
                            this.SendMessageToClient(messageData.SecurityValues.CallingIdentifier, messageData, "ImageManager.AnnotationsLoaded");
                        }
                        catch (Exception ex)
                        {
                            this.ReportErrorToClient(client.LocalClient, "LoadImageAnnotations", ex.Message, MessageData.ProductType.SLImgEdit);
                            this.WriteLog("LoadImageAnnotations", ex.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the annotations the client sends for the selected page.
        /// </summary>
        public void UpdateImagePageAnnotations(Message message)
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
                            client.ImageManager.ICImage.ImagePages[messageData.SelectedPage].ImageAnnotations = messageData.ImagePageAnnotationObjects;
                            messageData.ErrorStatus = true;
                            this.SendMessageToClient(messageData.SecurityValues.CallingIdentifier, messageData, "ImageManager.AnnotationsUpdated");
                        }
                        catch (Exception ex)
                        {
                            this.ReportErrorToClient(client.LocalClient, "UpdateImagePageAnnotations", ex.Message, MessageData.ProductType.SLImgEdit);
                            this.WriteLog("UpdateImagePageAnnotations", ex.Message);
                        }
                    }
                }
            }
        }

        #endregion

        #region Layers

        /// <summary>
        /// Sends the layers of every page.
        /// </summary>
        public void LoadImageLayers(Message message)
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
                            messageData.ImageLayerObjects = new List<ICLayerObjects>();
                            foreach (ICImage.ICImagePage page in client.ImageManager.ICImage.ImagePages)
                            {
                                if (page.ImageLayers != null)
                                {
                                    page.ImageLayers.PageIndex = page.PagePosition;
                                    messageData.ImageLayerObjects.Add(page.ImageLayers);
                                }
                            }
                            messageData.PageCount = client.ImageManager.ICImage.ImagePages.Count;
                            messageData.ErrorStatus = true;
                            this.SendMessageToClient(messageData.SecurityValues.CallingIdentifier, messageData, "ImageManager.LayersLoaded");
                        }
                        catch (Exception ex)
                        {
                            this.ReportErrorToClient(client.LocalClient, "LoadImageLayers", ex.Message, MessageData.ProductType.SLImgEdit);
                            this.WriteLog("LoadImageLayers", ex.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the layers the client sends for the selected page.
        /// </summary>
        public void UpdateImagePageLayers(Message message)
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
                            client.ImageManager.ICImage.ImagePages[messageData.SelectedPage].ImageLayers = messageData.ImagePageLayerObjects;
                            messageData.ErrorStatus = true;
                            this.SendMessageToClient(messageData.SecurityValues.CallingIdentifier, messageData, "ImageManager.LayersUpdated");
                        }
                        catch (Exception ex)
                        {
                            this.ReportErrorToClient(client.LocalClient, "UpdateImagePageLayers", ex.Message, MessageData.ProductType.SLImgEdit);
                            this.WriteLog("UpdateImagePageLayers", ex.Message);
                        }
                    }
                }
            }
        }

        #endregion
    }
}
