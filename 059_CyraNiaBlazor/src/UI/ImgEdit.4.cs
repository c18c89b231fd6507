/*
 * Reads image-editing state held on the JavaScript side for this component instance, keyed by ID,
 * and turns it into values the .NET side uses: a dynamic parameter bundle, the crop rectangle, the
 * auto-deskew flag and URL extensions. ReceiveUploadStatus handles an upload result passed back
 * from JavaScript and counts failed attempts. Once that count reaches MaxConnectionAttempts, it
 * stops the retry timer and reports a connection error. Every JavaScript call goes through
 * _jsObjectReference, so that reference must be set before these methods run.
 */
using System;
using System.Drawing;
using System.Timers;
using System.ComponentModel;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using System.Text.Json;
using System.Text.Json.Nodes;
using CyraNia.Blazor.JSInterop;
using CyraNia.Blazor.Models;
using CyraNia.Blazor.Utilities;
using CyraNia.Blazor.ImgAnnotations;
using CyraNia.Blazor.ImgEdit;

namespace CyraNia.Blazor.UI
{
    /// <summary>
    /// CyraNia Image Edit Component.
    /// </summary>
    public partial class ImgEdit : ComponentBase, IDisposable
    {
        /// <summary>
        /// Makes three JavaScript calls one after another and packs their results, plus the image
        /// references, into an ExpandoObject. Any negative selectedPage, including the default -1,
        /// falls back to SelectedPage, while 0 counts as an explicit page: GetICParams(2) uses page
        /// 2, but GetICParams() uses the current SelectedPage.
        /// </summary>
        internal async ValueTask<object?> GetICParams(int selectedPage = -1)
        {
            List<ICAnnotationObject>? iCAnnotations = await _jsObjectReference.InvokeAsync<List<ICAnnotationObject>>(JSInteropConstants.GetICAnnotations, ID);
            ICRectangle iCRectangle = await _jsObjectReference.InvokeAsync<ICRectangle>(JSInteropConstants.GetRectangle, ID);
            float rotationAngle = await _jsObjectReference.InvokeAsync<float>(JSInteropConstants.GetRotationAngle, ID);
            dynamic icParams = new System.Dynamic.ExpandoObject();
            icParams.ICImageReferences = await GetImageReferences();
            icParams.selectedPage = selectedPage > -1 ? selectedPage : SelectedPage;
            icParams.imgCropRect = iCRectangle;
            icParams.rotationAngle = rotationAngle;
            icParams.ICAnnotations = iCAnnotations;
            return icParams;
        }

        internal async ValueTask<ICRectangle> GetImageCropRectAsync()
        {
            return await _jsObjectReference.InvokeAsync<ICRectangle>(JSInteropConstants.GetImageCropRect, ID);
        }

        internal async ValueTask<bool> GetAutoDeskewAsync()
        {
            // The value read from JavaScript also overwrites the AutoDeskew property, so later
            // reads of the property match the script's value.
            AutoDeskew = await _jsObjectReference.InvokeAsync<bool>(JSInteropConstants.GetICAutoDeskew, ID);
            return AutoDeskew;
        }

        internal async ValueTask<Triple<string, string, string>> GetUrlExtensions()
        {
            // Each value is fetched only while it is null or empty and is kept for later calls.
            // AppPath is fetched without the component ID.
            if (string.IsNullOrEmpty(ExtUrlGetImages))
                ExtUrlGetImages = await _jsObjectReference.InvokeAsync<string>(JSInteropConstants.GetUrlGetImageExtension, ID);
            if (string.IsNullOrEmpty(ExtUrlUploadImageLink))
                ExtUrlUploadImageLink = await _jsObjectReference.InvokeAsync<string>(JSInteropConstants.GetUrlUploadImageLinkExtension, ID);
            if (string.IsNullOrEmpty(AppPath))
                AppPath = await _jsObjectReference.InvokeAsync<string>(JSInteropConstants.GetAppPath);
            // The order here is upload link, app path, get-images, which is not the order in which
            // they are fetched.
            return new Triple<string, string, string>(ExtUrlUploadImageLink, AppPath, ExtUrlGetImages);
        }

        internal async void ReceiveUploadStatus(ICResponseStatus res)
        {
            string errorDetail = "";
            if (res.Status)
            {
                JsonNode? jsonNode = JsonSerializer.Deserialize<JsonNode>(res.Response);
                // A successful upload only reports a ping status and returns, so the attempt
                // counter is not reset on this path.
                if (jsonNode!["success"]!.GetValue<bool>())
                {
                    ConnectionStatusChanged(ICConnectionStatus.CONNECTIONPING);
                    return;
                }
                if (jsonNode["message"] != null)
                    errorDetail = " Details: " + jsonNode["message"]!.GetValue<string>();
            }
            // The counter is compared before it is incremented, so errors are raised on the
            // failure after the counter reaches the limit. With a limit of 3, failures at counts
            // 0, 1 and 2 raise it to 3, and the fourth failure reports the error.
            if (IC_NumAttempts == MaxConnectionAttempts)
            {
                if (_ICConnectionRetryTimer is not null)
                {
                    // The handler is detached before the timer is stopped and disposed, so no
                    // further retry ticks reach it.
                    _ICConnectionRetryTimer!.Elapsed -= ICConnectionRetryTimer;
                    _ICConnectionRetryTimer.Stop();
                    _ICConnectionRetryTimer.Dispose();
                }
                ConnectionStatusChanged(ICConnectionStatus.CONNECTIONERROR);
                await _jsObjectReference.InvokeVoidAsync(JSInteropConstants.ICChangeConnectionStatus,
                    ID, ICConnectionStatus.CONNECTIONERROR);
                // Resetting to zero lets a later connection attempt start counting from the
                // beginning.
                IC_NumAttempts = 0;
                ErrorOccurred(new ICErrorOccurredEventArgs()
                {
                    ControlName = "ImgEdit",
                    MethodName = "ReceiveUploadStatus",
                    ErrorMessage = "Unable to connect to the server." + errorDetail
                });
            }
            else IC_NumAttempts += 1;
        }
    }
}
