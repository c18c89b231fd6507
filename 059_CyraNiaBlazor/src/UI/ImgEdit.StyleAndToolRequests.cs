using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using System;
using System.Drawing;
using System.ComponentModel;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using CyraNia.Blazor.Common;
using CyraNia.Blazor.Models;
using CyraNia.Blazor.ImgEdit;
using CyraNia.Blazor.Utilities.Services;
using CyraNia.Blazor.Utilities;
using CyraNia.Blazor.Utilities.Enums;
using static System.Net.Mime.MediaTypeNames;
using System.Threading.Tasks;
using static System.Formats.Asn1.AsnWriter;

namespace CyraNia.Blazor.UI
{
    /// <summary>
    /// Class of the ImgEdit component.
    /// </summary>
    public partial class ImgEdit : ComponentBase, IDisposable
    {
        /// <summary>
        /// Change the component style.
        /// </summary>
        /// <param name="backColor">Component back color.</param>
        /// <param name="dpiSize">Component images DPI based on the page paper size.</param>
        /// <param name="imageTemplate">Component images size template based on the page paper size.</param> 
        /// <param name="pixelWidth">Component width in pixel.</param>
        /// <param name="pixelHeight">Component Height in pixel.</param>
        private async Task SetStyle(string backColor, ICImageDPISize dpiSize, ICImageSizeTemplate imageTemplate, int pixelWidth, int pixelHeight)
        {
            string method = "Setting Operation";

            int ip = await jsModule.InvokeAsync<int>("getInnerProcess", this.ID);
            ICRectangle paperArea = await jsModule.InvokeAsync<ICRectangle>("getPaperArea", this.ID);

            // The JS side stores the connection state as an int, so it is cast back to
            // ICConnectionStatus here.
            ICConnectionStatus oldConnectionStatus = (ICConnectionStatus)ip;

            // An unsupported page is treated as a new connection: the status becomes CONNECTING
            // and the request is sent as "Connecting" instead of "Setting Operation".
            if (oldConnectionStatus == ICConnectionStatus.PAGE_NOT_SUPPORTED)
            {
                this.ConnectionStatusChanged(ICConnectionStatus.CONNECTING);

                oldConnectionStatus = ICConnectionStatus.CONNECTING;

                method = "Connecting";
            }

            // The image is closed first. The status chosen above is then written back to the JS
            // side, so CONNECTING, if set, is in place before the request starts.
            await this.CloseImage();

            await jsModule.InvokeVoidAsync("setInnerProcess", this.ID, oldConnectionStatus);

            this.RequestStarted();

            object obj = await this.GetCurrentOperation();

            var objSetting = new
            {
                operation = obj,
                style = new
                {
                    backColor = backColor,
                    dpiSize = dpiSize,
                    template = imageTemplate,
                    width = pixelWidth,
                    height = pixelHeight
                },
                paperArea = paperArea,
                page = SelectedPage,
                pageColor = 1,
                dpiType = 2
            };

            ICResponseStatus outRes = await ServiceClient.RequestService(new ICRequestServiceEventArgs() { MethodName = method, Url = serviceUrl, Message = JsonSerializer.Serialize(objSetting) });

            // jsModule is checked again after the awaited request. Results are only passed to the JS
            // side while it is still set, but RequestFinished runs either way.
            if (jsModule != null)
            {
                if (outRes.Status)
                {
                    JsonNode output = JsonSerializer.Deserialize<JsonNode>(outRes.Response);

                    // The response must contain the ChangesApplied key. If it is missing, the
                    // indexer returns null and GetValue throws.
                    if (output[ICResponseConstants.ChangesApplied].GetValue<bool>())
                    {

                        // Only a request that began as a connection moves the status to CONNECTED.
                        // It also refreshes the image count and reloads the options, so a later
                        // style change does neither.
                        if (oldConnectionStatus == ICConnectionStatus.CONNECTING)
                        {
                            oldConnectionStatus = ICConnectionStatus.CONNECTED;

                            this.ConnectionStatusChanged(oldConnectionStatus);

                            await jsModule.InvokeVoidAsync("setInnerProcess", this.ID, oldConnectionStatus);

                            // ImagesCount is optional. When it is absent, azg keeps its previous
                            // value.
                            if (output["ImagesCount"] != null)
                            {
                                azg = output["ImagesCount"].GetValue<int>();
                            }

                            this.GetOptions();
                        }

                        // The second argument to afterRequestService is the outcome code. Here 0
                        // means the changes were applied and 1 means they were rejected or the
                        // request failed.
                        await jsModule.InvokeVoidAsync("afterRequestService", this.ID, 0, outRes);
                    }
                    else
                    {
                        await jsModule.InvokeVoidAsync("afterRequestService", this.ID, 1, outRes);
                    }
                }
                else
                {
                    await jsModule.InvokeVoidAsync("afterRequestService", this.ID, 1, outRes);
                }
            }

            this.RequestFinished();
        }

        /// <summary>
        /// Get the page count, rotation angle and the image, page, metadata and paper properties of the page.
        /// </summary>
        private async Task GetImageProperties()
        {
            if (jsModule != null)
            {
                try
                {
                    // The values are read one after another. If a call throws, the fields read
                    // before it keep their new values, the later ones keep their old values, and
                    // the error is swallowed.
                    imagePageCount = await jsModule.InvokeAsync<int>("getPageCount", this.ID);

                    rotationAngle = await jsModule.InvokeAsync<int>("getRotationAngle", this.ID);

                    imageProperties = await jsModule.InvokeAsync<ImageProperties>("getImageProperties", this.ID);

                    pageProperties = await jsModule.InvokeAsync<PageProperties>("getPageProperties", this.ID);

                    pageMetadata = await jsModule.InvokeAsync<PageMetadata>("getPageMetadata", this.ID);

                    pagePaperSize = await jsModule.InvokeAsync<PagePaperSize>("getPagePaper", this.ID);
                }
                catch { }
            }
        }

        /// <summary>
        /// Change the component resizing state if the user is doing it or not.
        /// </summary>
        private async Task ChangeResizingStatus()
        {
            int ip = await jsModule.InvokeAsync<int>("getInnerProcess", this.ID);

            ICConnectionStatus status = (ICConnectionStatus)ip;

            // While connecting or reconnecting, no resize request is sent and
            // RequestStarted/RequestFinished are not called.
            if (status != ICConnectionStatus.CONNECTING && status != ICConnectionStatus.RECONNECTING)
            {
                this.RequestStarted();

                object obj = await this.GetCurrentOperation();

                var objSetting = new { operation = obj, page = SelectedPage };

                ICResponseStatus outRes = await ServiceClient.RequestService(new ICRequestServiceEventArgs() { MethodName = MethodsConstants.ChangeResizingStatus, Url = serviceUrl, Message = JsonSerializer.Serialize(objSetting) });

                if (jsModule != null)
                {
                    if (outRes.Status)
                    {
                        JsonNode output = JsonSerializer.Deserialize<JsonNode>(outRes.Response);

                        if (output[ICResponseConstants.ChangesApplied].GetValue<bool>())
                        {
                            // On success an explicit null extra argument is passed, unlike the
                            // failure calls.
                            await jsModule.InvokeVoidAsync("afterRequestService", this.ID, 0, outRes, null);
                        }
                        else
                        {
                            await jsModule.InvokeVoidAsync("afterRequestService", this.ID, 1, outRes);
                        }
                    }
                    else
                    {
                        await jsModule.InvokeVoidAsync("afterRequestService", this.ID, 1, outRes);
                    }
                }

                this.RequestFinished();
            }
        }

        /// <summary>
        /// Change Image option like Flip, Rotation, Zoom, Crop and close the image.
        /// </summary>
        /// <param name="maintainRatio">Zooming constant size or responsive size.</param>
        /// <param name="value">Control value for the option (Default for Flip options).</param>
        /// <param name="width">Zooming width or Crop width.</param>
        /// <param name="height">Zooming height or crop height.</param>
        /// <param name="method">Method name to do the operation.</param>
        private async Task ChangedPageFromTool(bool maintainRatio, float value, int width, int height, string method)
        {
            // If jsModule is unset, the tool operation is skipped entirely and no request state is
            // raised.
            if (jsModule != null)
            {
                this.RequestStarted();

                object obj = await this.GetCurrentOperation();

                // value, width and height are sent for every method. Each service method uses only
                // the ones it needs, for example value for rotation or zoom and width/height for
                // crop.
                var objSetting = new { maintainRatio = maintainRatio, value = value, width = width, height = height, operation = obj, page = SelectedPage };

                ICResponseStatus outRes = await ServiceClient.RequestService(new ICRequestServiceEventArgs() { MethodName = method, Url = serviceUrl, Message = JsonSerializer.Serialize(objSetting) });

                if (jsModule != null)
                {
                    if (outRes.Status)
                    {
                        JsonNode output = JsonSerializer.Deserialize<JsonNode>(outRes.Response);

                        if (output[ICResponseConstants.ChangesApplied].GetValue<bool>())
                        {
                            // The extra object tells the JS side whether the applied operation was
                            // Close, so it can handle that case differently.
                            await jsModule.InvokeVoidAsync("afterRequestService", this.ID, 0, outRes, new { method = method == MethodsConstants.Close ? true : false });
                        }
                        else
                        {
                            await jsModule.InvokeVoidAsync("afterRequestService", this.ID, 1, outRes);
                        }
                    }
                    else
                    {
                        await jsModule.InvokeVoidAsync("afterRequestService", this.ID, 1, outRes);
                    }
                }

                this.RequestFinished();
            }
        }
    }
}
