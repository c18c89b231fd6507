using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Dynamic;
using System.Text.Json;
using System.Threading.Tasks;
using CyraNia.Blazor.Common;
using CyraNia.Blazor.ImgEdit;
using CyraNia.Blazor.Models;
using CyraNia.Blazor.Utilities;
using CyraNia.Blazor.Utilities.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

namespace CyraNia.Blazor.UI
{
    /// <summary>
    /// ImgEdit Class.
    /// </summary>
    [Description("CyraNia Image Edit Component.")]
    public partial class ImgEdit : ComponentBase, IDisposable
    {
        private void ResetControl()
        {
            // This restores every setting to its default before a new image. Page counters return
            // to zero, selection is off, and output and OCR options go back to their defaults.
            selectedPage = 0;
            totalPages = 0;
            zoomValue = 0f;
            selectionType = ICSelectionType.None;
            fitToLayoutWidth = false;
            statusMessage = string.Empty;
            selectionBorderColor = new ICColor(System.Drawing.Color.Magenta);
            selectionBorderWidth = 1;
            selectionBorderDashStyle = 1;
            // The selection mask is red with an alpha of 70, so the image stays visible under the
            // selection.
            selectionMaskColor = new ICColor(System.Drawing.Color.FromArgb(70, System.Drawing.Color.Red));
            imageFit = ICImageFit.BestFit;
            dpiSize = ICImageDPISize.DPI_100;
            loadNextTiff = true;
            oCRLanguage = ICImageOCRLanguages.English;
            oCRType = ICImageOCRType.OEM_DEFAULT;
            oCRPageType = ICImageOCRPageType.AllPages;
            ocrMarginOfError = new ICPoint();
            ocrOrientAndScriptDetection = true;
            ocrPageSegMode = 5;
            format = ICImageOutputFormat.DEFAULT;
            compression = ICPritaRiaression.DEFAULT;
            imageSavePageOption = ICImageSavePageOptions.All;
            // A fresh empty list replaces any pages chosen earlier, so old page choices do not
            // carry over to the next save.
            pages = new List<int>();
            quality = 100;
            jPEGFlags = ICJPEGImageFlags.JPEGQUALITY;
            pNGFlags = ICPNGImageFlags.DEFAULT;
            tiffMultiFrame = false;
            outputType = ICImageOutputType.File;
            savePDFOutlines = false;
            pDFConformanceType = ICPDFConformanceType.NONE;
            canZoom = false;
            fitWholePage = false;
            showEdgeMarings = false;
            imageIOType = ICImageIOType.None;
            // OCR results are cleared to null instead of empty collections.
            ocrLines = null;
            ocrParagraphs = null;
            ocrWords = null;
            ocrText = null;
        }

        /// <summary>
        /// Run once when the UI is rendered for the first time.
        /// </summary>
        /// <returns></returns>
        private async ValueTask<object?> OnFirstRenderAsync()
        {
            //
            // Return a default value until the JS script is loaded
            //
            try
            {
                // The method returns true once the script runtime is available. It returns null
                // before that and on any exception, so callers treat null as not ready.
                if (JS != null)
                {
                    return true;
                }
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Runs on component load to initialize the component.
        /// </summary>
        /// <returns></returns>
        public async Task InitializeControl()
        {
            //
            // Checks if only UI has been set, and assign default URL
            //
            if (String.IsNullOrEmpty(ServiceUrl))
            {
                ServiceUrl = NavigationManager.BaseUri + "api/ImageService";
            }

            //
            // Connect to server
            //
            if (JS != null)
            {
                // The object reference lets the script call back into this component instance. ID
                // identifies this instance to the script.
                await JS.InvokeVoidAsync("initImage", DotNetObjectReference.Create(this), ID, ServiceUrl, License);
            }
            // OnComponentInit is raised even when the script runtime is unavailable.
            await OnComponentInit.InvokeAsync(new EventArgs());
        }

        private async Task SendRequest(ExpandoObject message, string method)
        {
            // RequestStarted and RequestFinished wrap the service call and the processing of its
            // reply.
            RequestStarted();

            ICResponseStatus status = await ServiceClient.RequestService(new ICRequestServiceEventArgs()
            {
                MethodName = method,
                Url = ServiceUrl,
                Message = JsonSerializer.Serialize(message)
            });

            // The reply is processed before RequestFinished, so page events fire while the request
            // still counts as running.
            await ProcessResponseStatusAsync(status);

            RequestFinished();
        }

        /// <summary>
        /// Routine to dispose unmanaged objects.
        /// </summary>
        private async void DisposeAsyncCore()
        {
            try
            {
                // module is null when it was never loaded, and then there is nothing to dispose.
                if (module is not null)
                {
                    await module.DisposeAsync();
                }
            }
            catch (Exception ex)
            {
                // A failure during disposal is reported through ErrorOccurred rather than thrown.
                ErrorOccurred(new CyraNia.Blazor.Models.ICErrorOccurredEventArgs()
                {
                    ControlName = "ImgEdit",
                    MethodName = "DisposeAsyncCore",
                    ErrorMessage = ex.Message
                });
            }
        }

        private async void onConnectFailure()
        {
            // connectCount counts failures until it equals connectID, and only then is the failure
            // reported. For example, with connectID 3, the first three calls only increment the
            // count from 0 to 3. The fourth call raises CONNECTIONERROR and resets the count.
            if (connectCount == connectID)
            {
                if (timeOut != null)
                {
                    // The handler is detached before the timer is stopped and disposed, so this
                    // timer no longer calls TimeOutElapsed.
                    timeOut.Elapsed -= TimeOutElapsed;
                    timeOut.Stop();
                    timeOut.Dispose();
                }
                // The host is told about CONNECTIONERROR before the script status is updated and
                // before the error event is raised.
                ConnectionStatusChanged(ICConnectionStatus.CONNECTIONERROR);

                await JS.InvokeVoidAsync("setImageStatus", ID, ICConnectionStatus.CONNECTIONERROR);
                ErrorOccurred(new CyraNia.Blazor.Models.ICErrorOccurredEventArgs()
                {
                    ControlName = "ImgEdit",
                    MethodName = "onConnectFailure",
                    ErrorMessage = "Error in connection to server, " +
                                "please build the required script for the " +
                                "selected database and try again."
                });
                // Resetting to zero makes the next run of failures count up from the start again.
                connectCount = 0;
            }
            else
            {
                connectCount += 1;
            }
        }

        private async void ProcessResponseStatus(ICResponseStatus res)
        {
            // An error reply raises ErrorOccurred and carries the service ErrorID as HResult. When
            // no message is supplied, the text "UnknownError" is used.
            if (res.Status == RequestStatus.ERROR)
            {
                if (res.ErrorMessage != null)
                {
                    // Only error replies that include a message update statusMessage. Replies
                    // without a message leave the previous status text in place.
                    statusMessage = res.ErrorMessage;
                    ErrorOccurred(new CyraNia.Blazor.Models.ICErrorOccurredEventArgs()
                    {
                        ControlName = "ImgEdit",
                        MethodName = "ProcessResponseStatus",
                        ErrorMessage = statusMessage,
                        HResult = res.ErrorID
                    });
                }
                else
                {
                    ErrorOccurred(new CyraNia.Blazor.Models.ICErrorOccurredEventArgs()
                    {
                        ControlName = "ImgEdit",
                        MethodName = "ProcessResponseStatus",
                        ErrorMessage = "UnknownError",
                        HResult = res.ErrorID
                    });

                }
            }

            if (res.Status == RequestStatus.SUCCESS)
            {
                if (res.Message != null)
                {
                    // If parsing fails or a value is not an integer, the exception is absorbed.
                    // totalPages and selectedPage then keep their earlier values, and the postback
                    // events below are still raised.
                    try
                    {
                        using JsonDocument doc = JsonDocument.Parse(res.Message);
                        var root = doc.RootElement;

                        // Page information can come wrapped in a Document object or sit at the
                        // root of the reply. Both shapes are read the same way, and when Document
                        // is present the root-level fields are not looked at.
                        if (root.TryGetProperty("Document", out JsonElement lcDocument))
                        {
                            if (lcDocument.TryGetProperty("TotalPages", out JsonElement lcTotalPages))
                            {
                                totalPages = lcTotalPages.GetInt32();
                                await TotalPagesChanged.InvokeAsync(totalPages);
                            }

                            if (lcDocument.TryGetProperty("CurrentPage", out JsonElement lcCurrentPage))
                            {
                                // The service reports CurrentPage zero-based, while selectedPage
                                // is kept one-based. A reply of 0 therefore shows as page 1 and
                                // raises SelectedPageChanged with 1.
                                selectedPage = lcCurrentPage.GetInt32() + 1;
                                await SelectedPageChanged.InvokeAsync(selectedPage);
                            }
                        }
                        else
                        {
                            if (root.TryGetProperty("TotalPages", out JsonElement lcTotalPages))
                            {
                                totalPages = lcTotalPages.GetInt32();
                                await TotalPagesChanged.InvokeAsync(totalPages);
                            }

                            if (root.TryGetProperty("CurrentPage", out JsonElement lcCurrentPage))
                            {
                                selectedPage = lcCurrentPage.GetInt32() + 1;
                                await SelectedPageChanged.InvokeAsync(selectedPage);
                            }
                        }
                    }
                    catch (Exception)
                    {

                    }
                }

                // These run after the page events, so postback handlers see the updated totalPages
                // and selectedPage.
                PostedBackValueReceived(res);
                PostBackReceived(res);
            }
            else
            {
                // FAIL is reported like ERROR but does not touch statusMessage.
                if (res.Status == RequestStatus.FAIL)
                {
                    if (res.ErrorMessage != null)
                    {
                        ErrorOccurred(new CyraNia.Blazor.Models.ICErrorOccurredEventArgs()
                        {
                            ControlName = "ImgEdit",
                            MethodName = "ProcessResponseStatus",
                            ErrorMessage = res.ErrorMessage,
                            HResult = res.ErrorID
                        });
                    }
                    else
                    {
                        ErrorOccurred(new CyraNia.Blazor.Models.ICErrorOccurredEventArgs()
                        {
                            ControlName = "ImgEdit",
                            MethodName = "ProcessResponseStatus",
                            ErrorMessage = "UnknownError",
                            HResult = res.ErrorID
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Opens the connection to the image service.
        /// </summary>
        /// <returns></returns>
        public async Task OpenConnection()
        {
            //
            // Checks if only UI has been set, and assign default URL
            //
            if (String.IsNullOrEmpty(ServiceUrl))
            {
                // The same default is applied here, so opening a connection works even if
                // InitializeControl did not set a URL.
                ServiceUrl = NavigationManager.BaseUri + "api/ImageService";
            }

            //
            // Check if object has been loaded
            //
            if (JS != null)
            {
                // The URL is pushed to the script before the connection opens, so the open uses
                // the current ServiceUrl.
                await JS.InvokeAsync<string>("setServiceUrl", ID, ServiceUrl);
                await JS.InvokeVoidAsync("openConnection", ID);
            }
        }

        /// <summary>
        /// Closes the connection to the image service.
        /// </summary>
        /// <returns></returns>
        public async Task CloseConnection()
        {
            //
            // Check if object has been loaded
            //
            if (JS != null)
            {
                await JS.InvokeVoidAsync("closeConnection", ID);
            }
        }

        /// <summary>
        /// Sets the size of the component layout.
        /// </summary>
        /// <param name="width">Width of the layout.</param>
        /// <param name="height">Height of the layout.</param>
        /// <returns></returns>
        public async Task LayoutSize(string width, string height)
        {
            //
            // Check if object has been loaded
            //
            if (JS != null)
            {
                await JS.InvokeVoidAsync("layoutSize", ID, width, height);
            }
        }

        /// <summary>
        /// Refreshes the component layout.
        /// </summary>
        /// <returns></returns>
        public async Task RefreshLayout()
        {
            //
            // Check if object has been loaded
            //
            if (JS != null)
            {
                await JS.InvokeVoidAsync("refreshLayout", ID);
            }
        }

        /// <summary>
        /// Test connection to database.
        /// </summary>
        /// <returns>Boolean</returns>
        public async ValueTask<bool> TestDBConnection()
        {
            //
            // Check if object has been loaded
            //
            if (JS == null)
            {
                // The method returns false without calling the script when it is not available.
                return false;
            }

            return await JS.InvokeAsync<bool>("testDB", ID);
        }

        /// <summary>
        /// Retrieves a list of images in a server path.
        /// </summary>
        /// <param name="serverPath">Server path</param>
        /// <returns>List&lt;ICServerFolderFiles&gt;</returns>
        public async ValueTask<List<ICServerFolderFiles>?> GetServerFolderFiles(string serverPath)
        {
            //
            // Check if object has been loaded
            //
            if (JS == null)
            {
                // The method returns null when the script is not available, which tells that case
                // apart from an empty list.
                return null;
            }
            
            return await JS.InvokeAsync<List<ICServerFolderFiles>>("getServerFolderFiles", ID, serverPath);
        }

        /// <summary>
        /// Returns the path to the ServerImages folder on the server.
        /// </summary>
        /// <returns>String</returns>
        public async ValueTask<string?> GetServerFilesFolder()
        {
            //
            // Check if object has been loaded
            //
            if (JS == null)
            {
                return null;
            }

            return await JS.InvokeAsync<string>("getServerFilesFolder", ID);
        }

        /// <summary>
        /// Gets a list of all the PDF outline items.
        /// </summary>
        /// <returns>List&lt;ICImageOutline&gt;</returns>
        public async ValueTask<List<ICImageOutline>?> GetPDFOutlineItems()
        {
            //
            // Check if object has been loaded
            //
            if (JS == null)
            {
                return null;
            }

            return await JS.InvokeAsync<List<ICImageOutline>>("getPDFOutlineItems", ID);
        }

        /// <summary>
        /// Creates a new image using a predefined size template.
        /// </summary>
        /// <param name="imageTemplate">ICImageSizeTemplate Image Size Template</param>
        /// <param name="dpiSize">ICImageDPISize DPI Size of Drawing.</param>
        /// <param name="backColor">Color of the new image.</param>
        /// <returns></returns>
        public async Task NewImage(ICImageSizeTemplate imageTemplate, ICImageDPISize dpiSize, string backColor)
        {
            //
            // Check if object has been loaded
            //
            if (JS != null)
            {
                if (!UsesStore)
                {
                    // With a size template, zero is passed for width and height, and the size
                    // comes from the template and DPI.
                    await JS.InvokeVoidAsync("newImage", ID, imageTemplate, 0, 0, dpiSize, backColor);
                }
                else
                {
                    await NewImageStore(imageTemplate, dpiSize, 0, 0, backColor);
                }
            }
        }

        /// <summary>
        /// Creates a new image.
        /// </summary>
        /// <param name="pixelWidth">Width of the new image.</param>
        /// <param name="pixelHeight">Height of the new image.</param>
        /// <param name="dpiSize">ICImageDPISize DPI Size of Drawing</param>
        /// <param name="backColor">Background color of the new image.</param>
        /// <returns></returns>
        public async Task NewImage(int pixelWidth, int pixelHeight, ICImageDPISize dpiSize, string backColor)
        {
            //
            // Check if object has been loaded
            //
            if (JS != null)
            {
                if (!UsesStore)
                {
                    // Width and height must both be positive on the script path. Failing values
                    // raise ErrorOccurred and nothing is sent to the script.
                    if (pixelWidth <= 0 || pixelHeight <= 0)
                    {
                        ErrorOccurred(new CyraNia.Blazor.Models.ICErrorOccurredEventArgs()
                        {
                            ControlName = "ImgEdit",
                            MethodName = "NewImage",
                            ErrorMessage = "Invalid height or width."
                        });
                        return;
                    }

                    // The template value is passed alongside the explicit width and height. Here
                    // the pixel sizes carry the size of the image.
                    await JS.InvokeVoidAsync("newImage", ID, ICImageSizeTemplate.Template_10x11, pixelWidth, pixelHeight, dpiSize, backColor);
                }
                else
                {
                    // The store path receives the pixel sizes without the positivity check made on
                    // the script path.
                    await NewImageStore(ICImageSizeTemplate.CustomPixel, dpiSize, pixelWidth, pixelHeight, backColor);
                }
            }
        }

        private async Task NewImageStore(ICImageSizeTemplate imageTemplate, ICImageDPISize dpiSize, int pixelWidth, int pixelHeight, string backColor)
        {
            RequestStarted();

            dynamic msgBase = new ExpandoObject();

            // Output settings are fixed defaults for a new image: default format and compression,
            // JPEG quality 100 and default PNG flags.
            msgBase.Format = ICImageOutputFormat.DEFAULT;
            msgBase.Compression = ICPritaRiaression.DEFAULT;
            msgBase.ImageJPEGMetaData = new ExpandoObject();
            msgBase.ImageJPEGMetaData.JPEGQuality = 100;
            msgBase.ImageJPEGMetaData.JPEGFlags = ICJPEGImageFlags.JPEGQUALITY;
            msgBase.ImagePNGMetaData = new ExpandoObject();
            msgBase.ImagePNGMetaData.PNGFlags = ICPNGImageFlags.DEFAULT;
            msgBase.Document = NewStoreDocument();
            // A new document starts with one page, and that page, index 0, is current.
            msgBase.Document.CurrentPage = 0;

            // CustomPixel uses the given pixel sizes. Every other template derives width and
            // height from the template and the DPI through ImageUtility.
            if ((imageTemplate == ICImageSizeTemplate.CustomPixel))
            {
                msgBase.Document.Pages[0].PageImage.ImageWidth = pixelWidth;
                msgBase.Document.Pages[0].PageImage.ImageHeight = pixelHeight;
            }
            else
            {
                msgBase.Document.Pages[0].PageImage.ImageWidth = ImageUtility.GetTemplateWidth(imageTemplate, dpiSize);
                msgBase.Document.Pages[0].PageImage.ImageHeight = ImageUtility.GetTemplateHeight(imageTemplate, dpiSize);
            }

            msgBase.Document.Pages[0].PageImage.ImageType = ICImageIOType.None;
            msgBase.Document.Pages[0].PageImage.ImageBackColor = backColor;
            msgBase.Document.Pages[0].PageImage.ImageDpiSize = dpiSize;


            ICResponseStatus status = await ServiceClient.RequestService(new ICRequestServiceEventArgs()
            {
                MethodName = "NewImage",
                Url = ServiceUrl,
                Message = JsonSerializer.Serialize(msgBase)
            });

            await ProcessResponseStatusAsync(status);

            RequestFinished();
        }

        /// <summary>
        /// Loads image from a given URI.
        /// </summary>
        /// <param name="imageUri">URL of the Image.</param>
        /// <returns></returns>
        public async Task LoadUrl(Uri imageUri)
        {
            //
            // Check if object has been loaded
            //
            if (JS != null)
            {
                if (!UsesStore)
                {
                    await JS.InvokeVoidAsync("loadUrl", ID, imageUri.OriginalString);
                }
                else
                {
                    // The numeric code is matched against ICLoadType inside LoadImage, and
                    // OriginalString keeps the URI exactly as it was given.
                    await LoadImage(3, imageUri.OriginalString);
                }
            }
        }

        /// <summary>
        /// Opens a file on the server.
        /// </summary>
        /// <param name="serverFilePath">FIle path on the server.</param>
        /// <returns></returns>
        public async Task LoadRemote(string serverFilePath)
        {
            //
            // Check if object has been loaded
            //
            if (JS != null)
            {
                await JS.InvokeVoidAsync("loadRemote", ID, serverFilePath);
            }
        }

        /// <summary>
        /// Opens an image from memory.
        /// </summary>
        /// <param name="imageBase64">String image in Base64 encoding.</param>
        /// <param name="fileName">Name of the image.</param>
        /// <returns></returns>
        public async Task LoadFile(string imageBase64, string fileName)
        {
            //
            // Check if object has been loaded
            //
            if (JS != null)
            {
                if (!UsesStore)
                {
                    await JS.InvokeVoidAsync("loadFile", ID, imageBase64, fileName);
                }
                else
                {
                    // The Base64 data goes through LoadImage with a file name attached.
                    await LoadImage(1, imageBase64, fileName);
                }
            }
        }

        /// <summary>
        /// Retrieves image from a url.
        /// </summary>
        /// <param name="imageBase64">Image in Base64 encoding to send to server.</param>
        /// <param name="fileName">Name of the image.</param>
        /// <returns></returns>
        public async Task LoadFileAsync(string imageBase64, string fileName)
        {
            //
            // Check if object has been loaded
            //
            if (JS != null)
            {
                if (!UsesStore)
                {
                    await JS.InvokeVoidAsync("loadFileAsync", ID, imageBase64, fileName);
                }
                else
                {
                    // The store path sends the Base64 data as a URL-type page image under the
                    // service method NewImage.
                    await LoadImageAsync(imageBase64, fileName);
                }
            }
        }

        /// <summary>
        /// Retrives image from an FTP server.
        /// </summary>
        /// <param name="ftpImageUrl">FTP URL in the format ftp://location/ImageName</param>  
        /// <returns></returns>
        public async Task LoadFTP(string ftpImageUrl)
        {
            //
            // Check if object has been loaded
            //
            if (JS != null)
            {
                if (!UsesStore)
                {
                    await JS.InvokeVoidAsync("loadFTP", ID, ftpImageUrl);
                }
                else
                {
                    await LoadImage(4, ftpImageUrl);
                }
            }
        }

        /// <summary>
        /// Opens an image based on a script provided.
        /// </summary>
        /// <param name="dbImageScript">A script which should return an image.</param>
        /// <returns></returns>
        public async Task LoadDB(string dbImageScript)
        {
            //
            // Check if object has been loaded
            //
            if (JS != null)
            {
                if (!UsesStore)
                {
                    await JS.InvokeVoidAsync("loadDB", ID, dbImageScript);
                }
                else
                {
                    await LoadImage(5, dbImageScript);
                }
            }
        }

        /// <summary>
        /// Reloads the current image displayed.
        /// </summary>
        /// <returns></returns>
        public async Task ReloadImage(int pageNumber)
        {
            //
            // Check if object has been loaded
            //
            if (JS != null)
            {
                if (!UsesStore)
                {
                    await JS.InvokeVoidAsync("reloadImage", ID, pageNumber);
                }
                else
                {
                    await ReloadImageStore(pageNumber);
                }
            }
        }

        public async Task Repaint()
        {
            if (JS != null)
            {
                await JS.InvokeVoidAsync("repaintImage", ID);
            }
        }

        /// <summary>
        /// type is compared against ICLoadType values. A code that matches no case leaves the page
        /// with no image type or source set, and the request is still sent.
        /// </summary>
        private async Task LoadImage(int type, string value, string? fileName = null)
        {
            RequestStarted();

            dynamic msgBase = new ExpandoObject();

            msgBase.Document = NewStoreDocument();
            msgBase.Document.CurrentPage = 0;

            switch (type)
            {
                // Each load kind sets a matching ImageType and stores the source in a field of its
                // own, such as file name, Base64 data, FTP URL, script or URL.
                case (int)ICLoadType.FILE_PATH:
                    msgBase.Document.Pages[0].PageImage.ImageType = ICImageIOType.File;
                    msgBase.Document.Pages[0].PageImage.ImageFileName = value;
                    break;

                case (int)ICLoadType.URL_BASE64:
                    msgBase.Document.Pages[0].PageImage.ImageType = ICImageIOType.URL;
                    msgBase.Document.Pages[0].PageImage.ImageBase64 = value;
                    // fileName may be null when a Base64 image is sent without a name.
                    msgBase.Document.Pages[0].PageImage.ImageFileName = fileName;
                    break;

                case (int)ICLoadType.FTP_IMAGE:
                    msgBase.Document.Pages[0].PageImage.ImageType = ICImageIOType.FTP;
                    msgBase.Document.Pages[0].PageImage.FTPImageURL = value;
                    break;

                case (int)ICLoadType.DB_SCRIPT:
                    msgBase.Document.Pages[0].PageImage.ImageType = ICImageIOType.Database;
                    msgBase.Document.Pages[0].PageImage.DBScript = value;
                    break;

                case (int)ICLoadType.URL_IMAGE:
                    msgBase.Document.Pages[0].PageImage.ImageType = ICImageIOType.URL;
                    msgBase.Document.Pages[0].PageImage.ImageURL = value;
                    break;
            }

            ICResponseStatus status = await ServiceClient.RequestService(new ICRequestServiceEventArgs()
            {
                MethodName = "NewImage",
                Url = ServiceUrl,
                Message = JsonSerializer.Serialize(msgBase)
            });

            await ProcessResponseStatusAsync(status);

            RequestFinished();
        }

        private async Task ReloadImageStore(int pageNumber)
        {
            RequestStarted();

            RequestFinished();
        }

        /// <summary>
        /// Builds a document message holding a single page with an empty page image.
        /// </summary>
        private static dynamic NewStoreDocument()
        {
            dynamic page = new ExpandoObject();
            page.PageImage = new ExpandoObject();
            dynamic document = new ExpandoObject();
            document.Pages = new List<object> { page };
            return document;
        }

        private async Task LoadImageAsync(string imageBase64, string? filename)
        {
            RequestStarted();

            dynamic msgBase = new ExpandoObject();

            msgBase.Document = NewStoreDocument();
            msgBase.Document.CurrentPage = 0;

            msgBase.Document.Pages[0].PageImage.ImageBase64 = imageBase64;
            msgBase.Document.Pages[0].PageImage.ImageFileName = filename;
            msgBase.Document.Pages[0].PageImage.ImageType = ICImageIOType.URL;

            ICResponseStatus status = await ServiceClient.RequestService(new ICRequestServiceEventArgs()
            {
                MethodName = "NewImage",
                Url = ServiceUrl,
                Message = JsonSerializer.Serialize(msgBase)
            });

            await ProcessResponseStatusAsync(status);

            RequestFinished();
        }

        /// <summary>
        /// Zooms the image in the viewport.
        /// </summary>
        /// <returns></returns>
        public async Task MoreZoom()
        {
            //
            // Check if object has been loaded
            //
            if (JS != null)
            {
                await JS.InvokeVoidAsync("plusZoom", ID);
                // Each zoom operation reads the resulting zoom from the script instead of
                // computing it here. This keeps zoomValue in step with clamping or fitting done in
                // the script.
                float resp = await JS.InvokeAsync<float>("getZoom", ID);
                zoomValue = resp;
            }
        }

        /// <summary>
        /// Zoom out the image in the viewport.
        /// </summary>
        /// <returns></returns>
        public async Task LessZoom()
        {

            //
            // Check if object has been loaded
            //            
            if (JS != null)
            {
                await JS.InvokeVoidAsync("minusZoom", ID);
                float resp = await JS.InvokeAsync<float>("getZoom", ID);
                zoomValue = resp;
            }
        }

        /// <summary>
        /// Zoom in or out the image in the viewport.
        /// </summary>
        /// <param name="value">0 &lt; value &lt;= 2</param>
        /// <returns></returns>
        public async Task ImageZoom(float value)
        {
            //
            // Check if object has been loaded
            //
            if (JS != null)
            {
                // Values outside the range (0, 2] are ignored without an error. The zoom is still
                // read back, so zoomValue always matches what the script reports.
                if (value > 0 && value <= 2)
                {
                    await JS.InvokeVoidAsync("imageZoom", ID, value);
                }
                float resp = await JS.InvokeAsync<float>("getZoom", ID);
                zoomValue = resp;
            }
        }

        /// <summary>
        /// Zoom the image to the selection rectangle.
        /// </summary>
        /// <returns></returns>
        public async Task ZoomToSelection()
        {
            //
            // Check if object has been loaded
            //
            if (JS != null)
            {
                await JS.InvokeVoidAsync("zoomToSelection", ID);
                float resp = await JS.InvokeAsync<float>("getZoom", ID);
                zoomValue = resp;
            }
        }

        /// <summary>
        /// Fits the image to the specified width or height or best fit.
        /// </summary>
        /// <param name="option">ICImageFit Enum</param>
        /// <param name="repaint">Should image be repainted after fit operation has been completed</param>
        /// <returns></returns>
        public async Task FitTo(ICImageFit option, bool repaint)
        {
            //
            // Check if object has been loaded
            //
            if (JS != null)
            {
                // Auto, ParentHeight and ParentWidth are folded into BestFit, FitToHeight and
                // FitToWidth before the call. Only those modes, plus any others passed through
                // unchanged, reach the script.
                if (option == ICImageFit.Auto)
                {
                    option = ICImageFit.BestFit;
                }

                if (option == ICImageFit.ParentHeight)
                {
                    option = ICImageFit.FitToHeight;
                }

                if (option == ICImageFit.ParentWidth)
                {
                    option = ICImageFit.FitToWidth;
                }

                await JS.InvokeVoidAsync("fitImageTo", ID, option, repaint);
                float resp = await JS.InvokeAsync<float>("getZoom", ID);
                zoomValue = resp;
            }
        }

        /// <summary>
        /// Gets the previous page.
        /// </summary>
        /// <returns></returns>
        public async Task PreviousPage()
        {
            //
            // Check if object has been loaded
            //
            if (JS != null)
            {
                if (!UsesStore)
                {
                    await JS.InvokeVoidAsync("previousPage", ID);
                }
                else
                {
                    // UpdatePage runs first so the bounds check below uses the current page count
                    // and position.
                    await UpdatePage();

                    // When the check fails, no request is sent and the page stays as it is.
                    if (selectedPage > 1 && totalPages > 0)
                    {
                        await SetPage(selectedPage - 2);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the next page.
        /// </summary>
        /// <returns></returns>
        public async Task NextPage()
        {
            //
            // Check if object has been loaded
            //
            if (JS != null)
            {
                if (!UsesStore)
                {
                    await JS.InvokeVoidAsync("nextPage", ID);
                }
                else
                {
                    await UpdatePage();

                    // When totalPages is 0, nothing is sent, whatever selectedPage holds.
                    if (totalPages > 0 && selectedPage < totalPages)
                    {
                        await SetPage(selectedPage);
                    }
                }
            }
        }

        /// <summary>
        /// The message carries only CurrentPage, and the reply is processed like any other, so the
        /// page events fire from the response. This call is not wrapped in RequestStarted and
        /// RequestFinished.
        /// </summary>
        private async Task SetPage(int value)
        {
            dynamic msgBase = new ExpandoObject();

            msgBase.Document = new ExpandoObject();
            msgBase.Document.CurrentPage = value;

            ICResponseStatus status = await ServiceClient.RequestService(new ICRequestServiceEventArgs()
            {
                MethodName = "SelectPage",
                Url = ServiceUrl,
                Message = JsonSerializer.Serialize(msgBase)
            });
            await ProcessResponseStatusAsync(status);
        }

        /// <summary>
        /// Rotates the image to the left.
        /// </summary>
        /// <returns></returns>
        public async Task RotateLeft()
        {
            //
            // Check if object has been loaded
            //
            if (JS != null)
            {
                if (!UsesStore)
                {
                    await JS.InvokeVoidAsync("rotateLeft", ID);
                }
                else
                {
                    await ExecMethodStore("RotateLeft");
                }
            }
        }

        /// <summary>
        /// Rotates the image to the right.
        /// </summary>
        /// <returns></returns>
        public async Task RotateRight()
        {
            //
            // Check if object has been loaded
            //
            if (JS != null)
            {
                if (!UsesStore)
                {
                    await JS.InvokeVoidAsync("rotateRight", ID);
                }
                else
                {
                    await ExecMethodStore("RotateRight");
                }
            }
        }

        /// <summary>
        /// Rotates the image based on the angle.
        /// </summary>
        /// <param name="angle">Angle of the rotation</param>
        /// <returns></returns>
        public async Task Rotate(float angle)
        {
            //
            // Check if object has been loaded
            //
            if (!UsesStore)
            {
                if (JS != null)
                {
                    // This overload always sends preserveEdges as false.
                    await JS.InvokeVoidAsync("rotate", ID, angle, false);
                }
            }
            else
            {
                await ExecMethodStore("Rotate", angle);
            }
        }

        /// <summary>
        /// Rotates the image based on the angle.
        /// </summary>
        /// <param name="angle">Angle of the rotation.</param>
        /// <param name="preserveEdges">Preserve the image edges during the rotation.</param>
        /// <returns></returns>
        public async Task Rotate(float angle, bool preserveEdges)
        {
            //
            // Check if object has been loaded
            //
            if (!UsesStore)
            {
                if (JS != null)
                {
                    await JS.InvokeVoidAsync("rotate", ID, angle, preserveEdges);
                }
            }
            else
            {
                await ExecMethodStore("Rotate", angle, preserveEdges);
            }
        }

        /// <summary>
        /// Flip the image.
        /// </summary>
        /// <returns></returns>
        public async Task Flip()
        {
            //
            // Check if object has been loaded
            //
            if (JS != null)
            {
                if (!UsesStore)
                {
                    await JS.InvokeVoidAsync("flipImage", ID);
                }
                else
                {
                    await ExecMethodStore("Flip");
                }
            }
        }

        /// <summary>
        /// Mirrors the image.
        /// </summary>
        /// <returns></returns>
        public async Task Mirror()
        {
            //
            // Check if object has been loaded
            //
            if (JS != null)
            {
                if (!UsesStore)
                {
                    await JS.InvokeVoidAsync("mirrorImage", ID);
                }
                else
                {
                    await ExecMethodStore("Mirror");
                }
            }
        }

        /// <summary>
        /// Invokes the AutoRotate operation.
        /// </summary>
        /// <returns></returns>
        public async Task AutoRotate()
        {
            //
            // Check if object has been loaded
            //
            if (JS != null)
            {
                if (!UsesStore)
                {
                    await JS.InvokeVoidAsync("autoRotate", ID);
                }
                else
                {
                    await ExecMethodStore("AutoRotate");
                }
            }
        }

        /// <summary>
        /// Every store operation goes through the single service method ExecMethod, with the
        /// operation name in Method. Angle and PreserveEdges are always sent, with 0 and false for
        /// operations that do not use them.
        /// </summary>
        private async Task ExecMethodStore(string method, float angle = 0.0f, bool preserveEdges = false)
        {
            RequestStarted();

            dynamic msgBase = new ExpandoObject();

            msgBase.Method = method;
            msgBase.Angle = angle;
            msgBase.PreserveEdges = preserveEdges;

            ICResponseStatus status = await ServiceClient.RequestService(new ICRequestServiceEventArgs()
            {
                MethodName = "ExecMethod",
                Url = ServiceUrl,
                Message = JsonSerializer.Serialize(msgBase)
            });

            await ProcessResponseStatusAsync(status);

            RequestFinished();
        }

        /// <summary>
        /// Resize the image by a percentage value.
        /// </summary>
        /// <param name="value">Percentage value to resize the image by.</param>
        /// <returns></returns>
        public async Task ResizeImage(float value)
        {
            //
            // Check if object has been loaded
            //
            if (JS != null)
            {
                if (!UsesStore)
                {
                    // The script call also passes Page, while the store path sends only the sizing
                    // values.
                    await JS.InvokeVoidAsync("resizeImage", ID, Page, value);
                }
                else
                {
                    // A percentage resize sends zero width and height. A size resize sends a zero
                    // percentage, so unused parameters always arrive as zero.
                    await ResizeImageStore("ResizeImage", value, 0, 0, false);
                }
            }
        }

        /// <summary>
        /// Resize an image by setting the width and height of the image.
        /// </summary>
        /// <param name="width">Width of the new side</param>
        /// <param name="height">Height of the new side</param>
        /// <param name="maintainRatio">Preserve the aspect ratio</param>
        /// <returns></returns>
        public async Task ResizeImage(int width, int height, bool maintainRatio)
        {
            //
            // Check if object has been loaded
            //
            if (JS != null)
            {
                if (!UsesStore)
                {
                    await JS.InvokeVoidAsync("resizeImage", ID, Page, width, height, maintainRatio);
                }
                else
                {
                    await ResizeImageStore("ResizeImage", 0.0f, width, height, maintainRatio);
                }
            }
        }

        /// <summary>
        /// Crops an image based on the selection made in the viewport.
        /// </summary>
        public async Task CropImage()
        {
            if (JS != null)
            {
                // Cropping happens only through the service. When UsesStore is false, this method
                // does nothing.
                if (UsesStore)
                {
                    await ExecMethodStore("Crop");
                }
            }
        }

        /// <summary>
        /// Clears the current selection made in the viewport.
        /// </summary>
        /// <returns></returns>
        public async Task ClearSelection()
        {
            //
            // Check if object has been loaded
            //
            if (JS != null)
            {
                if (!UsesStore)
                {
                    await JS.InvokeVoidAsync("clearSelection", ID);
                }
                else
                {
                    await ExecMethodStore("ClearSelection");
                }
            }
        }

        /// <summary>
        /// Clears the selection rectangle in the viewport.
        /// </summary>
        /// <returns></returns>
        public async Task ClearSelectionRectangle()
        {
            //
            // Check if object has been loaded
            //            
            if (JS != null)
            {
                await JS.InvokeVoidAsync("clearRectangles", ID);
                // The selection is read back after each change so the component state matches what
                // the script now shows.
                await GetSelectionRectangle();
            }
        }

        /// <summary>
        /// Sets the coordinates of the selection display in viewport.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        public async Task SetSelectionRectangle(int x, int y, int width, int height)
        {
            //
            // Check if object has been loaded
            //            
            if (JS != null)
            {
                await JS.InvokeVoidAsync("setSelectionRect", ID, x, y, width, height);
                // Coordinates are passed to the script unchanged, and the resulting rectangle is
                // read back afterwards.
                await GetSelectionRectangle();
            }
        }

        /// <summary>
        /// method becomes the service method name directly. Callers pass "ResizeImage".
        /// </summary>
        private async Task ResizeImageStore(string method, float value = 0.0f, int width = 0, int height = 0, bool maintainRatio = false)
        {
            RequestStarted();

            dynamic msgBase = new ExpandoObject();

            msgBase.Percentage = value;
            msgBase.Width = width;
            msgBase.Height = height;
            msgBase.MaintainRatio = maintainRatio;

            ICResponseStatus status = await ServiceClient.RequestService(new ICRequestServiceEventArgs()
            {
                MethodName = method,
                Url = ServiceUrl,
                Message = JsonSerializer.Serialize(msgBase)
            });

            await ProcessResponseStatusAsync(status);

            RequestFinished();
        }

        /// <summary>
        /// Append a new image to an existing image.
        /// </summary>
        /// <param name="imageUri">URI of the new image</param>
        /// <param name="startPage">Start page of the new image.</param>
        /// <param name="endPage">End page of the new image.</param>
        public async Task AppendPageUrl(Uri imageUri, int startPage, int endPage)
        {
            //
            // Check if object has been loaded
            //
            if (JS != null)
            {
                // OriginalString passes the URI text exactly as the caller supplied it. startPage
                // and endPage are forwarded unchanged.
                await JS.InvokeVoidAsync("appendPage", ID, imageUri.OriginalString, startPage, endPage);
            }
        }
    }
}
