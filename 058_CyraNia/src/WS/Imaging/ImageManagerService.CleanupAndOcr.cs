/*
 * Handles image cleanup and text recognition requests for each connected client's image manager.
 * Each public handler unwraps the MessageData body from the WCF Message and finds the caller in
 * activeClients by CallingIdentifier while holding a lock on that dictionary. It then works on
 * that client's ImageManager. The cleanup handlers run one operation with asynchronous work
 * switched off and send the changed page back as a PageChanged "Processing" message. OCR requests
 * go either to PDF text extraction or to the OCR engine, and their results come back through event
 * handlers. RunOcr and RunPdfTextExtraction subscribe those handlers for each request, and the
 * handlers forward each result as a "SuccessOCREvent" message.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Channels;
using CyraNia.Imaging;
using CyraNia.Imaging.Contracts;
using CyraNia.Imaging.OCR;
using CyraNia.Imaging.Annotations;
using CyraNia.Imaging.Annotations.Objects;
using CyraNia.Shared;
using imgEdit = CyraNia.Shared.ImgEdit;
using imgCom = CyraNia.Shared.Common;

namespace CyraNia.WS.Imaging
{
	public partial class ImageManagerService : IImageManagerService
	{
        /// <summary>
        /// Pixelates the selected page, or a rectangle on it, and returns the updated page. Both
        /// the strength and the boolean flag come from RequestValues and are passed through
        /// unchanged.
        /// </summary>
        public void FilterPixelate(Message message)
        {
            var data = message.GetBody<MessageData>();
            // The lock is held for the whole operation, not just the lookup, so requests from all
            // clients on this path run one at a time.
            lock (activeClients)
            {
                if (activeClients.ContainsKey(data.SecurityValues.CallingIdentifier))
                {
                    ICServiceClient serviceClient = (ICServiceClient)activeClients[data.SecurityValues.CallingIdentifier];
                    if (serviceClient.ImageManager != null)
                    {
                        try
                        {
                            // Applies the request's state to the manager before the filter runs,
                            // so the filter sees the page and settings the client sent.
                            this.PrepareImageManager(serviceClient, data);
                            serviceClient.ImageManager.EnableAsynchronousWork = false;
                            ICImageSelection imageSelection = null;
                            // A null SelectionRectangle leaves imageSelection null. The casts
                            // truncate fractional coordinates, so X = 10.7 and Width = 99.9 become
                            // 10 and 99.
                            if (data.SelectionRectangle != null)
                                imageSelection = new ICImageSelection(new Point((int)data.SelectionRectangle.X, (int)data.SelectionRectangle.Y),
                                    new Size((int)data.SelectionRectangle.Width, (int)data.SelectionRectangle.Height));
                            serviceClient.ImageManager.FilterPixelate(data.SelectedPage, data.RequestValues.shortValue, data.RequestValues.BooleanValue, imageSelection, false);
                            serviceClient.ImageManager.EnableAsynchronousWork = true;
                            data.ImageEvent = MessageData.ImageEventType.PageChanged;
                            // The page is read back after the filter so the response carries the
                            // result. PageCount is sent too, because the client receives the page
                            // count with every change.
                            data.ImagePage = serviceClient.ImageManager.ICImage.ImagePages[data.SelectedPage];
                            data.PageCount = serviceClient.ImageManager.ICImage.ImagePages.Count;
                            data.ErrorStatus = true;
                            this.SendMessageToClient(data.SecurityValues.CallingIdentifier, data, "Processing");
                        }
                        catch (Exception ex)
                        {
                            // Failures go back to the caller's LocalClient and are also written to
                            // the log under the operation's name.
                            this.ReportErrorToClient(serviceClient.LocalClient, "FilterPixelate", ex.Message, MessageData.ProductType.SLImgEdit);
                            this.WriteLog("FilterPixelate", ex.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes page borders with fixed arguments: Color.Black, 10 and Color.White. The client
        /// cannot change them through MessageData.
        /// </summary>
        public void RemoveBorders(Message message)
        {
            var data = message.GetBody<MessageData>();
            lock (activeClients)
            {
                if (activeClients.ContainsKey(data.SecurityValues.CallingIdentifier))
                {
                    ICServiceClient serviceClient = (ICServiceClient)activeClients[data.SecurityValues.CallingIdentifier];
                    if (serviceClient.ImageManager != null)
                    {
                        try
                        {
                            this.PrepareImageManager(serviceClient, data);
                            serviceClient.ImageManager.EnableAsynchronousWork = false;
                            // The final false argument is passed the same way as in the other
                            // cleanup calls in this file.
                            serviceClient.ImageManager.RemoveBorders(data.SelectedPage, Color.Black, 10, Color.White, false);
                            serviceClient.ImageManager.EnableAsynchronousWork = true;
                            data.ImageEvent = MessageData.ImageEventType.PageChanged;
                            data.ImagePage = serviceClient.ImageManager.ICImage.ImagePages[data.SelectedPage];
                            data.PageCount = serviceClient.ImageManager.ICImage.ImagePages.Count;
                            data.ErrorStatus = true;
                            this.SendMessageToClient(data.SecurityValues.CallingIdentifier, data, "Processing");
                        }
                        catch (Exception ex)
                        {
                            this.ReportErrorToClient(serviceClient.LocalClient, "RemoveBorders", ex.Message, MessageData.ProductType.SLImgEdit);
                            this.WriteLog("RemoveBorders", ex.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Auto-crops the selected page and sends the resulting page and page count back to the
        /// caller.
        /// </summary>
        public void AutoCropImage(Message message)
        {
            var data = message.GetBody<MessageData>();
            lock (activeClients)
            {
                if (activeClients.ContainsKey(data.SecurityValues.CallingIdentifier))
                {
                    ICServiceClient serviceClient = (ICServiceClient)activeClients[data.SecurityValues.CallingIdentifier];
                    if (serviceClient.ImageManager != null)
                    {
                        try
                        {
                            this.PrepareImageManager(serviceClient, data);
                            serviceClient.ImageManager.EnableAsynchronousWork = false;
                            // The page is read from ImagePages only after this call returns, so
                            // cropping must finish synchronously for the response to show it.
                            serviceClient.ImageManager.AutoCropImage(data.SelectedPage, false);
                            serviceClient.ImageManager.EnableAsynchronousWork = true;
                            data.ImageEvent = MessageData.ImageEventType.PageChanged;
                            data.ImagePage = serviceClient.ImageManager.ICImage.ImagePages[data.SelectedPage];
                            data.PageCount = serviceClient.ImageManager.ICImage.ImagePages.Count;
                            data.ErrorStatus = true;
                            this.SendMessageToClient(data.SecurityValues.CallingIdentifier, data, "Processing");
                        }
                        catch (Exception ex)
                        {
                            this.ReportErrorToClient(serviceClient.LocalClient, "AutoCropImage", ex.Message, MessageData.ProductType.SLImgEdit);
                            this.WriteLog("AutoCropImage", ex.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deskews the selected page. RequestValues.BooleanValue is passed to DeskewImage
        /// unchanged.
        /// </summary>
        public void DeskewImage(Message message)
        {
            var data = message.GetBody<MessageData>();
            lock (activeClients)
            {
                if (activeClients.ContainsKey(data.SecurityValues.CallingIdentifier))
                {
                    ICServiceClient serviceClient = (ICServiceClient)activeClients[data.SecurityValues.CallingIdentifier];
                    if (serviceClient.ImageManager != null)
                    {
                        try
                        {
                            this.PrepareImageManager(serviceClient, data);
                            serviceClient.ImageManager.EnableAsynchronousWork = false;
                            // Runs while EnableAsynchronousWork is false, like the other cleanup
                            // calls, so the page read on the following lines is the updated one.
                            serviceClient.ImageManager.DeskewImage(data.SelectedPage, data.RequestValues.BooleanValue, false);
                            serviceClient.ImageManager.EnableAsynchronousWork = true;
                            data.ImageEvent = MessageData.ImageEventType.PageChanged;
                            data.ImagePage = serviceClient.ImageManager.ICImage.ImagePages[data.SelectedPage];
                            data.PageCount = serviceClient.ImageManager.ICImage.ImagePages.Count;
                            data.ErrorStatus = true;
                            this.SendMessageToClient(data.SecurityValues.CallingIdentifier, data, "Processing");
                        }
                        catch (Exception ex)
                        {
                            this.ReportErrorToClient(serviceClient.LocalClient, "DeskewImage", ex.Message, MessageData.ProductType.SLImgEdit);
                            this.WriteLog("DeskewImage", ex.Message);
                        }
                    }
                }
            }
        }

		#region OCR Events
		/// <summary>
		/// Receives each OCR page result. ocrPritaRialeted marks the final callback for the
		/// request. That flag is copied into OCRFinished and triggers unsubscription.
		/// </summary>
		private void OnOcrCompleted(object sender, int imagePage, ICImageWordList ocrPageWords, bool ocrPritaRialeted)
		{
			// sender is the ICImageManager whose event fired, and its ImageManagerIdentifier
			// routes the reply. RunOcr sets that identifier to the caller's CallingIdentifier.
			ICImageManager imageManager = (ICImageManager)sender;
			
			// RunOcr adds new handlers on every request, so they are removed on the last callback.
			// Otherwise a later request would run this handler once per earlier subscription.
			// Removal works with a new delegate instance because delegates compare by target and
			// method.
			if (ocrPritaRialeted)
			{
				imageManager.OCRCompleted -= new ICImageManager.OCRCompletedEventHandler(OnOcrCompleted);
				imageManager.ErrorOccurred -= new ICImageManager.ErrorOccurredEventHandler(OnErrorOccurred);
			}
			
			MessageData serverResponse = new MessageData();
			serverResponse.ImageOCRValues = new ICImageOCRValues();
			
			try
			{
				serverResponse.ResponseInformationType = MessageData.InformationType.OCRResultInformation;
				serverResponse.ImageOCRValues.OCRPageResult = ocrPageWords;
				serverResponse.ImageOCRValues.SelectedPage = imagePage;
				// ProcessedItem and SelectedPage both take the page index. ProcessedTotal takes
				// the image's page count, so with a 5-page image, page 2 is reported as item 2 of
				// 5.
				serverResponse.ImageOCRValues.ProcessedItem = imagePage;
				serverResponse.ImageOCRValues.ProcessedTotal = imageManager.ICImage.ImagePagesCount;
				serverResponse.ImageOCRValues.ImageOCRPageType = imgEdit.ICImageOCRPageType.SelectedPage;
				serverResponse.ErrorStatus = true;
				serverResponse.ImageOCRValues.OCRFinished = ocrPritaRialeted;

				this.SendMessageToClient(imageManager.ImageManagerIdentifier, serverResponse, "SuccessOCREvent");
			}
			catch (Exception ex)
			{
				this.ReportError(imageManager.ImageManagerIdentifier, "Exception", ex.Message, MessageData.ProductType.SLImgEdit);
				this.WriteLog("Exception", ex.Message);
			}
		}

		/// <summary>
		/// Receives the result for one OCR zone and sends its words, recognized text and formatted
		/// text, along with the zone's page, position and ZoneID.
		/// </summary>
		private void OnOcrZoneCompleted(object sender, ImageOCRZone ocrZone, bool ocrPritaRialeted)
		{
			ICImageManager imageManager = (ICImageManager)sender;
			
			// Only the zone handler is removed on the final zone. ErrorOccurred stays subscribed
			// here.
			if (ocrPritaRialeted)
				imageManager.OCRZoneCompleted -= new ICImageManager.OCRZoneCompletedEventHandler(OnOcrZoneCompleted);
			
			MessageData serverResponse = new MessageData();
			serverResponse.ImageOCRValues = new ICImageOCRValues();
			
			try
			{
				serverResponse.ResponseInformationType = MessageData.InformationType.OCRResultInformation;
				serverResponse.ImageOCRValues.OCRPageResult = ocrZone.OCRZoneWordList;
				serverResponse.ImageOCRValues.OCRZoneResult = ocrZone.OCRZoneAnnotation.OCRResult;
				serverResponse.ImageOCRValues.OCRZoneFormatedResult = ocrZone.OCRZoneWordList.ImageFormatedText;
				serverResponse.ImageOCRValues.SelectedPage = ocrZone.PageIndex;
				// ItemIndex is the document-wide zone number assigned in CollectOcrZones.
				// ProcessedTotal comes from ICImageOCRTag, which RunOcr sets to the zone count, so
				// the third of four zones is reported as item 2 of 4.
				serverResponse.ImageOCRValues.ProcessedItem = ocrZone.ItemIndex;
				serverResponse.ImageOCRValues.ProcessedTotal = (int)imageManager.ICImageOCRTag;
				// OCRZoneAnnotation is cast to ICZoneAnnotation to read its ZoneID. Any other
				// runtime type throws, and the exception is reported through the catch below.
				serverResponse.ImageOCRValues.ZoneID = ((ICZoneAnnotation)ocrZone.OCRZoneAnnotation).ZoneID;
				serverResponse.ImageOCRValues.ImageOCRPageType = imgEdit.ICImageOCRPageType.ImageZoneOCR;
				serverResponse.ErrorStatus = true;
				serverResponse.ImageOCRValues.OCRFinished = ocrPritaRialeted;

				this.SendMessageToClient(imageManager.ImageManagerIdentifier, serverResponse, "SuccessOCREvent");
			}
			catch (Exception ex)
			{
				this.ReportError(imageManager.ImageManagerIdentifier, "Exception", ex.Message, MessageData.ProductType.SLImgEdit);
				this.WriteLog("Exception", ex.Message);
			}
		}

		/// <summary>
		/// Receives text read from one PDF zone. pdfTextInterpreted marks the final zone and
		/// triggers removal of this handler.
		/// </summary>
		private void OnTextZoneReaderCompleted(object sender, int totalZones, int currentZoneIndex, int zoneID, ICImageWordList pageWords, bool pdfTextInterpreted)
		{
			ICImageManager imageManager = (ICImageManager)sender;
			
			if (pdfTextInterpreted)
				imageManager.TextZoneReaderCompleted -= new ICImageManager.TextZoneReaderCompletedEventHandler(OnTextZoneReaderCompleted);
			
			MessageData serverResponse = new MessageData();
			serverResponse.ImageOCRValues = new ICImageOCRValues();
			
			try
			{
				serverResponse.ResponseInformationType = MessageData.InformationType.OCRResultInformation;
				// OCRZoneResult takes the plain text of pageWords, while OCRPageResult keeps the
				// full word list.
				serverResponse.ImageOCRValues.OCRZoneResult = pageWords.ImageText;
				serverResponse.ImageOCRValues.OCRPageResult = pageWords;
				serverResponse.ImageOCRValues.OCRZoneFormatedResult = pageWords.ImageFormatedText;
				serverResponse.ImageOCRValues.SelectedPage = pageWords.PageIndex;
				// currentZoneIndex is reduced by one before it is reported, so a currentZoneIndex
				// of 3 with totalZones 5 is sent as ProcessedItem 2 of 5.
				serverResponse.ImageOCRValues.ProcessedItem = currentZoneIndex - 1;
				serverResponse.ImageOCRValues.ProcessedTotal = totalZones;
				serverResponse.ImageOCRValues.ZoneID = zoneID;
				serverResponse.ImageOCRValues.ImageOCRPageType = imgEdit.ICImageOCRPageType.ImageZoneOCR;
				serverResponse.ErrorStatus = true;
				serverResponse.ImageOCRValues.OCRFinished = pdfTextInterpreted;

				this.SendMessageToClient(imageManager.ImageManagerIdentifier, serverResponse, "SuccessOCREvent");
			}
			catch (Exception ex)
			{
				this.ReportError(imageManager.ImageManagerIdentifier, "Exception", ex.Message, MessageData.ProductType.SLImgEdit);
				this.WriteLog("Exception", ex.Message);
			}
		}

		/// <summary>
		/// Receives PDF text for one page when a whole page or a page selection was read. The
		/// current page index and the total page count are reported as the progress values.
		/// </summary>
		private void OnTextReaderCompleted(object sender, int totalPages, int currentPageIndex, ICImageWordList pageWords, bool pdfTextInterpreted)
		{
			ICImageManager imageManager = (ICImageManager)sender;
			MessageData serverResponse = new MessageData();
			serverResponse.ImageOCRValues = new ICImageOCRValues();
			
			try
			{
				serverResponse.ResponseInformationType = MessageData.InformationType.OCRResultInformation;
				serverResponse.ImageOCRValues.OCRPageResult = pageWords;
				serverResponse.ImageOCRValues.SelectedPage = pageWords.PageIndex;
				serverResponse.ImageOCRValues.ProcessedItem = currentPageIndex;
				serverResponse.ImageOCRValues.ProcessedTotal = totalPages;
				serverResponse.ImageOCRValues.ImageOCRPageType = imgEdit.ICImageOCRPageType.SelectedPage;
				serverResponse.ErrorStatus = true;
				serverResponse.ImageOCRValues.OCRFinished = pdfTextInterpreted;

				this.SendMessageToClient(imageManager.ImageManagerIdentifier, serverResponse, "SuccessOCREvent");
				
				// This handler is removed after the final message is sent. If the send throws,
				// control goes to the catch and the removal on this line is skipped.
				if (pdfTextInterpreted && imageManager != null)
					imageManager.TextReaderCompleted -= new ICImageManager.TextReaderCompletedEventHandler(OnTextReaderCompleted);
			}
			catch (Exception ex)
			{
				this.ReportError(imageManager.ImageManagerIdentifier, "Exception", ex.Message, MessageData.ProductType.SLImgEdit);
				this.WriteLog("Exception", ex.Message);
			}
		}

		/// <summary>
		/// Removes itself on the first engine error, then reports the error description to the
		/// client identified by ImageManagerIdentifier. RunOcr therefore subscribes it again for
		/// each request.
		/// </summary>
		private void OnErrorOccurred(object sender, ImageErrorEventArgs e)
		{
			ICImageManager imageManager = (ICImageManager)sender;
			imageManager.ErrorOccurred -= new ICImageManager.ErrorOccurredEventHandler(OnErrorOccurred);
			
			this.ReportError(imageManager.ImageManagerIdentifier, "ErrorOCREvent", e.ErrorDescription, MessageData.ProductType.SLImgEdit);
			this.WriteLog("ErrorOCREvent", e.ErrorDescription);
		}
		#endregion
		
		#region OCR utils
		/// <summary>
		/// Gathers every OCR zone annotation across all pages, in page order and then item order.
		/// Pages whose ImageAnnotations is null are skipped.
		/// </summary>
		private List<ImageOCRZone> CollectOcrZones(ICImage image)
		{
			List<ImageOCRZone> ocrZoneAnnotations = new List<ImageOCRZone>();
			int totalZones = 0;

			foreach (ICImage.ICImagePage page in image.ImagePages)
			{
				if (page.ImageAnnotations != null)
				{
					foreach (ICAnnotationObject annotationObject in page.ImageAnnotations.Items)
					{
						if (annotationObject.AnnotationObjectType == CyraNia.Imaging.AnnotationType.OCRZoneAnnotation)
						{
							// page.PagePosition ties each zone to its page, and the handler later
							// reports it as SelectedPage.
							ocrZoneAnnotations.Add(new ImageOCRZone((ICOCRZoneAnnotation)annotationObject, page.PagePosition));
							// totalZones always equals the list length before the add, so
							// ItemIndex is the zone's position in the returned list. Two zones on
							// the first page and one on the second get 0, 1 and 2.
							ocrZoneAnnotations[ocrZoneAnnotations.Count - 1].ItemIndex = totalZones;
							totalZones++;
						}
					}
				}
			}

			return ocrZoneAnnotations;
		}

		/// <summary>
		/// Applies the same filter as CollectOcrZones but wraps each zone as an ImagePDFZone for
		/// PDF text reading, with no ItemIndex set.
		/// </summary>
		private List<ImagePDFZone> CollectPdfZones(ICImage image)
		{
			List<ImagePDFZone> ocrZones = new List<ImagePDFZone>();

			foreach (ICImage.ICImagePage page in image.ImagePages)
			{
				if (page.ImageAnnotations != null)
				{
					foreach (ICAnnotationObject annotationObject in page.ImageAnnotations.Items)
					{
						if (annotationObject.AnnotationObjectType == CyraNia.Imaging.AnnotationType.OCRZoneAnnotation)
						{
							ocrZones.Add(new ImagePDFZone((ICOCRZoneAnnotation)annotationObject, page.PagePosition));
						}
					}
				}
			}

			return ocrZones;
		}
		
		/// <summary>
		/// Configures the client's image manager from the request and starts OCR for one of four
		/// page types. Results arrive later through the subscribed event handlers.
		/// </summary>
		private void RunOcr(MessageData data, ICServiceClient serviceClient)
		{
			// The page type starts at the enum's default value, so the catch block can still
			// switch on it when an exception occurs before the request's type is read.
			imgEdit.ICImageOCRPageType ocrPageType = new imgEdit.ICImageOCRPageType();

			try
			{
				// Without an existing languages directory no OCR is started. The error goes to the
				// caller's identifier and the method returns before any handler is subscribed.
				if (String.IsNullOrEmpty(this.ocrLanguagesPath) || !Directory.Exists(this.ocrLanguagesPath))
				{
					this.ReportError(data.SecurityValues.CallingIdentifier, "ErrorOCREvent", "OCREngine Error", MessageData.ProductType.SLImgEdit);
					return;
				}

				if (data.ImageOCRValues == null)
				{
					// A missing ImageOCRValues is reported through callbackClient rather than
					// serviceClient.LocalClient.
					this.ReportErrorToClient(callbackClient, "ErrorOCREvent", "OCR Language unspecified", MessageData.ProductType.SLImgEdit);
					return;
				}
				
				serviceClient.ImageManager.OCRLanguagesPath = this.ocrLanguagesPath;
				serviceClient.ImageManager.ImageOCRLanguage = (ICImageOCRLanguages)data.ImageOCRValues.ImageOCRLanguage;
				// The completion and error handlers use this identifier to address their replies,
				// so it must be set before OCR starts.
				serviceClient.ImageManager.ImageManagerIdentifier = data.SecurityValues.CallingIdentifier;
				serviceClient.ImageManager.ImageOCRType = (ICImageOCRType)data.ImageOCRValues.ImageOCRType;
				serviceClient.ImageManager.OCRWhiteList = data.ImageOCRValues.OCRWhiteList;
				serviceClient.ImageManager.OCRBlackList = data.ImageOCRValues.OCRBlackList;
				serviceClient.ImageManager.OCRNumericOnly = data.ImageOCRValues.OCRNumericOnly;
				serviceClient.ImageManager.OCRAutoOrientation = data.ImageOCRValues.OCRAutoOrientation;
				// ErrorOccurred is subscribed before the switch. It is therefore attached for
				// every page type, including values the switch does not handle.
				serviceClient.ImageManager.ErrorOccurred += new CyraNia.Imaging.ICImageManager.ErrorOccurredEventHandler(this.OnErrorOccurred);
				ocrPageType = data.ImageOCRValues.ImageOCRPageType;

				// A page type that matches no case falls through, and no OCR is started.
				switch (ocrPageType)
				{
					case imgEdit.ICImageOCRPageType.SelectedPage:
						{
							serviceClient.ImageManager.OCRCompleted += new ICImageManager.OCRCompletedEventHandler(OnOcrCompleted);
							serviceClient.ImageManager.OCRImage(data.SelectedPage);
						}
						break;

					case imgEdit.ICImageOCRPageType.PageSelection:
						{
							serviceClient.ImageManager.OCRCompleted += new ICImageManager.OCRCompletedEventHandler(OnOcrCompleted);
							// The selection rectangle's coordinates are truncated to integers, as
							// in FilterPixelate.
							Rectangle selection = new Rectangle((int)data.ImageOCRValues.SelectionRectangle.X, (int)data.ImageOCRValues.SelectionRectangle.Y,
								(int)data.ImageOCRValues.SelectionRectangle.Width, (int)data.ImageOCRValues.SelectionRectangle.Height);
							serviceClient.ImageManager.OCRImage(data.SelectedPage, selection);
						}
						break;

					case imgEdit.ICImageOCRPageType.AllPages:
						{
							serviceClient.ImageManager.OCRCompleted += new ICImageManager.OCRCompletedEventHandler(OnOcrCompleted);
							serviceClient.ImageManager.OCRImage();
						}
						break;

					case imgEdit.ICImageOCRPageType.ImageZoneOCR:
						{
							// The client's annotations are applied first, so zones drawn on the
							// client exist in ICImage before they are collected.
							this.ApplyPageAnnotations(data.SecurityValues.CallingIdentifier, data.OutputValues.ImageAnnotationObjects);
							List<ImageOCRZone> ocrZoneAnnotations = this.CollectOcrZones(serviceClient.ImageManager.ICImage);
							
							if (ocrZoneAnnotations.Count > 0)
							{
								serviceClient.ImageManager.OCRZoneCompleted += new ICImageManager.OCRZoneCompletedEventHandler(OnOcrZoneCompleted);
								// The zone count is kept in ICImageOCRTag. OnOcrZoneCompleted
								// reads it as ProcessedTotal, and OCRImageAbort checks it for null
								// before aborting.
								serviceClient.ImageManager.ICImageOCRTag = ocrZoneAnnotations.Count;
								serviceClient.ImageManager.OCRImage(ocrZoneAnnotations);
							}
							else
							{
								// When there are no zones, no zone handler is subscribed and the
								// caller gets an error through callbackClient.
								this.ReportErrorToClient(callbackClient, "ErrorOCREvent", "No OCR Zones available", MessageData.ProductType.SLImgEdit);
							}
						}
						break;
				}
			}
			catch (Exception ex)
			{
				// On failure, the completion handler subscribed for the recorded page type is
				// removed, along with the error handler. A retry then starts without duplicate
				// handlers.
				if (serviceClient.ImageManager != null)
				{
					switch (ocrPageType)
					{
						case imgEdit.ICImageOCRPageType.AllPages:
						case imgEdit.ICImageOCRPageType.SelectedPage:
						case imgEdit.ICImageOCRPageType.PageSelection:
							serviceClient.ImageManager.OCRCompleted -= new ICImageManager.OCRCompletedEventHandler(this.OnOcrCompleted);
							break;

						case imgEdit.ICImageOCRPageType.ImageZoneOCR:
							serviceClient.ImageManager.OCRZoneCompleted -= new ICImageManager.OCRZoneCompletedEventHandler(OnOcrZoneCompleted);
							break;
					}

					serviceClient.ImageManager.ErrorOccurred -= new ICImageManager.ErrorOccurredEventHandler(OnErrorOccurred);
				}

				this.ReportErrorToClient(serviceClient.LocalClient, "ErrorOCREvent", ex.Message, MessageData.ProductType.SLImgEdit);
				this.WriteLog("ProcessImageOCR", ex.Message);
			}
		}

		/// <summary>
		/// Reads embedded PDF text instead of running OCR. Whole-page and selection requests use
		/// TextReaderCompleted, and zone requests use TextZoneReaderCompleted.
		/// </summary>
		private void RunPdfTextExtraction(MessageData data, ICServiceClient serviceClient)
		{
			imgEdit.ICImageOCRPageType ocrPageType = new imgEdit.ICImageOCRPageType();

			try
			{
				// ErrorOccurred is not subscribed on this path. Errors are reported only through
				// the catch below.
				ocrPageType = data.ImageOCRValues.ImageOCRPageType;
				switch (ocrPageType)
				{
					case imgEdit.ICImageOCRPageType.AllPages:
						{
							serviceClient.ImageManager.TextReaderCompleted += new ICImageManager.TextReaderCompletedEventHandler(OnTextReaderCompleted);
							serviceClient.ImageManager.GetPDFImageText();
						}
						break;

					case imgEdit.ICImageOCRPageType.SelectedPage:
						{
							serviceClient.ImageManager.TextReaderCompleted += new ICImageManager.TextReaderCompletedEventHandler(OnTextReaderCompleted);
							serviceClient.ImageManager.GetPDFImageText(data.SelectedPage);
						}
						break;

					case imgEdit.ICImageOCRPageType.PageSelection:
						{
							serviceClient.ImageManager.TextReaderCompleted += new ICImageManager.TextReaderCompletedEventHandler(OnTextReaderCompleted);
							Rectangle selection = new Rectangle((int)data.ImageOCRValues.SelectionRectangle.X, (int)data.ImageOCRValues.SelectionRectangle.Y,
								 (int)data.ImageOCRValues.SelectionRectangle.Width, (int)data.ImageOCRValues.SelectionRectangle.Height);
							serviceClient.ImageManager.GetPDFImageText(data.SelectedPage, selection);
						}
						break;

					// Any page type other than the three named ones, including ImageZoneOCR, is
					// handled as a zone request.
					default:
						{
							List<ImagePDFZone> imagePDFZoneList = this.CollectPdfZones(serviceClient.ImageManager.ICImage);
							if (imagePDFZoneList.Count > 0)
							{
								serviceClient.ImageManager.TextZoneReaderCompleted += new ICImageManager.TextZoneReaderCompletedEventHandler(OnTextZoneReaderCompleted);
								serviceClient.ImageManager.GetPDFImageText(imagePDFZoneList);
							}
							else
							{
								// An image with no zones throws here. The catch below reports it
								// as a ProcessPDFTextReader error.
								throw new Exception("No OCR Zones available");
							}
						}
						break;
				}
			}
			catch (Exception ex)
			{
				if (serviceClient != null)
				{
					if (serviceClient.ImageManager != null)
					{
						// Removes the handler that matches the page type. For a page type that is
						// neither named nor ImageZoneOCR, nothing is removed.
						switch (ocrPageType)
						{
							case imgEdit.ICImageOCRPageType.AllPages:
							case imgEdit.ICImageOCRPageType.SelectedPage:
							case imgEdit.ICImageOCRPageType.PageSelection:
								serviceClient.ImageManager.TextReaderCompleted -= new ICImageManager.TextReaderCompletedEventHandler(OnTextReaderCompleted);
								break;
							case imgEdit.ICImageOCRPageType.ImageZoneOCR:
								serviceClient.ImageManager.TextZoneReaderCompleted -= new ICImageManager.TextZoneReaderCompletedEventHandler(OnTextZoneReaderCompleted);
								break;
						}
					}
				}

				this.ReportErrorToClient(serviceClient.LocalClient, "ProcessPDFTextReader", ex.Message, MessageData.ProductType.SLImgEdit);
				this.WriteLog("ProcessPDFTextReader", ex.Message);
			}
		}

		#endregion
		
		#region Service Methods
		/// <summary>
		/// Chooses the text source for a request. A PDF whose selected page is readable goes to PDF
		/// text extraction, and every other case goes to the OCR engine.
		/// </summary>
		public void OCRImagePage(Message message)
		{
			var data = message.GetBody<MessageData>();
			lock (activeClients)
			{
				if (activeClients.ContainsKey(data.SecurityValues.CallingIdentifier))
				{
					ICServiceClient serviceClient = activeClients[data.SecurityValues.CallingIdentifier] as ICServiceClient;
					if (serviceClient != null && serviceClient.ImageManager != null)
					{
						if (serviceClient.ImageManager.ImageFileFormat == imgCom.ICImageFormat.PDF)
						{
							// Readability is checked only for data.SelectedPage, even when the
							// request is for all pages or zones.
							if (serviceClient.ImageManager.IsPDFReadable(data.SelectedPage))
							{
								this.RunPdfTextExtraction(data, serviceClient);
							}
							else
							{
								this.RunOcr(data, serviceClient);
							}
						}
						else
						{
							this.RunOcr(data, serviceClient);
						}
					}
					else
					{
						// A missing or null client, or a client without an image manager, is only
						// logged, and no reply is sent.
						this.WriteLog("OCRImagePage", "ImageManager has not been created");
					}
				}
				else
				{
					this.WriteLog("OCRImagePage", "client not subscribed yet");
				}
			}
		}

		/// <summary>
		/// Asks the client's image manager to abort OCR, but only when ICImageOCRTag is set. In
		/// this file, only the zone OCR branch of RunOcr sets it.
		/// </summary>
		public void OCRImageAbort(Message message)
		{
			var data = message.GetBody<MessageData>();
			lock (activeClients)
			{
				if (activeClients.ContainsKey(data.SecurityValues.CallingIdentifier))
				{
					ICServiceClient serviceClient = activeClients[data.SecurityValues.CallingIdentifier] as ICServiceClient;
					if (serviceClient != null && serviceClient.ImageManager != null)
					{
						try
						{
							if (serviceClient.ImageManager.ICImageOCRTag != null)
								serviceClient.ImageManager.OCRImageAbort();
						}
						catch (Exception ex)
						{
							// Abort failures go back to the caller's LocalClient and are written
							// to the log.
							this.ReportErrorToClient(serviceClient.LocalClient, "OCRImageAbort", ex.Message, MessageData.ProductType.SLImgEdit);
							this.WriteLog("OCRImageAbort", ex.Message);
						}
					}
					else
					{
						this.WriteLog("OCRImageAbort", "ImageManager has not been created");
					}
				}
				else
				{
					this.WriteLog("OCRImageAbort", "client not subscribed yet");
				}
			}
		}
		#endregion
	}
}
