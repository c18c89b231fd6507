namespace CyraNia.Blazor.UI
{
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.JSInterop;
    using System;
    using System.ComponentModel;
    using System.Threading.Tasks;
    using System.Linq;
    using System.Collections.Generic;
    using System.Text.Json;
    using CyraNia.Blazor.Utilities;
    using CyraNia.Blazor.Common;
    using CyraNia.Blazor.Models;
    using CyraNia.Blazor.ImgEdit;

    /// <summary>
    /// CyraNia Image Edit Component.
    /// </summary>
    public partial class ImgEdit : ComponentBase, IDisposable
    {
        #region Properties

        /// <summary>
        /// Gets or sets the value indicating whether to download the file.
        /// </summary>
        [Description("Gets or sets the download save file.")]
        [Category("ImgEdit Output")]
        [DefaultValue(false)]
        public bool DownloadFile
        {
            get
            {
                return this.downloadFile;
            }

            set
            {
                // While jsModule is null, which is before the first render finishes, the value is only
                // stored here. The client call is not awaited, so any failure in it does not reach
                // the caller of this setter.
                if (this.jsModule != null)
                {
                    this.jsModule.InvokeAsync<bool>(ICClientInterop.SetDownloadSaveFile.ToString(), this.ID, value);
                }

                this.downloadFile = value;
            }
        }

        /// <summary>
        /// Gets or sets the save the output image type.
        /// </summary>
        [DefaultValue(ICImageOutputType.File)]
        [Category("ImgEdit Output")]
        [Description("Gets or sets the output image save type.")]
        public ICImageOutputType SaveOutputType
        {
            get
            {
                return this.saveOutputType;
            }

            set
            {
                // The call starts but is not awaited, and the backing field changes right away
                // whether or not the client call succeeds.
                if (this.jsModule != null)
                {
                    this.jsModule.InvokeAsync<ICImageOutputType>(ICClientInterop.SetImageOutputType.ToString(), this.ID, value);
                }

                this.saveOutputType = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the output PDF file is searchable.
        /// </summary>
        [DefaultValue(false)]
        [Category("ImgEdit Output")]
        [Description("Gets or sets the output PDF file as search able.")]
        public bool SavePDFAsSearchable
        {
            get
            {
                return this.savePDFAsSearchable;
            }

            set
            {
                if (this.jsModule != null)
                {
                    this.jsModule.InvokeAsync<bool>(ICClientInterop.SetPdfPA_pdfSearchable.ToString(), this.ID, value);
                }

                this.savePDFAsSearchable = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [save as PDFA].
        /// </summary>
        [DefaultValue(false)]
        [Category("ImgEdit Output")]
        [Description("Gets or sets the output PDF file as PDFA1.")]
        [Obsolete("The property is deprecated and setting will be set to PDF/A 1A. This property will be removed in the future, please use the SavePDFConformance property.")]
        public bool SavePDFAsPDFA
        {
            get
            {
                // The getter returns true for any conformance type other than NONE, not just one
                // specific PDF/A level.
                return this.savePDFConformance != ICPDFConformanceType.NONE;
            }

            set
            {
                // As the obsolete message says, true sets the conformance to PDF/A 1A and false to NONE.
                this.SavePDFConformance = value ? ICPDFConformanceType.PDFA1A : ICPDFConformanceType.NONE;
            }
        }

        /// <summary>
        /// Gets or sets the output PDF file conformance type.
        /// </summary>
        [DefaultValue(ICPDFConformanceType.NONE)]
        [Category("ImgEdit Output")]
        [Description("Gets or sets the output PDF conformance type.")]
        public ICPDFConformanceType SavePDFConformance
        {
            get
            {
                return this.savePDFConformance;
            }

            set
            {
                // As with the other output settings, the client is updated only after the module
                // reference exists, and the call is not awaited.
                if (this.jsModule != null)
                {
                    this.jsModule.InvokeAsync<bool>(ICClientInterop.SetPdfConfType.ToString(), this.ID, value);
                }

                this.savePDFConformance = value;
            }
        }

        /// <summary>
        /// Gets or sets the burn annotations on save.
        /// </summary>
        /// <value>
        /// The save burn annotations.
        /// </value>
        [Description("Gets or sets the burn annotations on save.")]
        [DefaultValue(false)]
        [Category("ImgEdit Output")]
        public bool SaveBurnAnnotations
        {
            get
            {
                return this.saveBurnAnnotations;
            }

            set
            {
                if (this.jsModule != null)
                {
                    this.jsModule.InvokeAsync<bool>(ICClientInterop.SetSaveBurnAnnotations.ToString(), this.ID, value);
                }

                this.saveBurnAnnotations = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [close image after browse out].
        /// </summary>
        /// <value>
        /// The close image.
        /// </value>
        [Category("ImgEdit Output")]
        [Description("Gets or sets the close image on browser exit.")]
        [DefaultValue(false)]
        public bool AutoCloseImage
        {
            get
            {
                return this.autoCloseImage;
            }

            set
            {
                if (this.jsModule != null)
                {
                    this.jsModule.InvokeAsync<bool>(ICClientInterop.SetAutoCloseImage.ToString(), this.ID, value);
                }

                this.autoCloseImage = value;
            }
        }

        /// <summary>
        /// Gets or sets the input and output type of the image save.
        /// </summary>
        /// <value>
        /// The input output method.
        /// </value>
        [Category("ImgEdit Output")]
        [DefaultValue(ICImageIOType.None)]
        [Description("Gets or sets the image save input/output type.")]
        public ICImageIOType SaveImageIOType
        {
            get
            {
                return this.saveImageIOType;
            }

            set
            {
                if (this.jsModule != null)
                {
                    this.jsModule.InvokeAsync<ICImageIOType>(ICClientInterop.SetImageSaveIoMethod.ToString(), this.ID, value);
                }

                this.saveImageIOType = value;
            }
        }

        #endregion

        #region Handlers

        /// <summary>
        /// Called after the component has finished rendering.
        /// </summary>
        /// <param name="firstRender">if set to <c>true</c> [first render].</param>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender) 
            {
                // Both imports are awaited before the field is assigned and InitializeControl
                // runs, so the control is set up only once the interface module has loaded.
                await this.JSRuntime.InvokeAsync<IJSObjectReference>(
                    JSIAction.ImportModule.ToString(),
                    "{\"name\":\"cyrania-1.0.21\",\"lib\":\".\"}");
                var isr = await this.JSRuntime.InvokeAsync<IJSObjectReference>(
                    JSIAction.Import.ToString(), 
                    "./_content/CyraNia.Blazor.UI/scripts/imgEditInterface.js?v=2.9.8");
                // Until this line runs, jsModule is null, and the property setters only store their
                // values. That means values set before the first render never reach the client
                // unless InitializeControl sends them.
                this.jsModule = isr;
                this._module = isr;

                // This runs only on the first render. Later renders do not set up the control
                // again.
                await this.InitializeControl();
            }
        }
        
        #region ICallerHandlers

        /// <summary>
        /// Handler method that called when client ready.
        /// </summary>
        /// <param name="e">The status of client.</param>
        [JSInvokable("ConnectionStatusChanged")]
        public async void ConnectionStatusChanged(ICConnectionStatus e)
        {
            await this.OnConnectionStatusChanged.InvokeAsync(new ICConnectionStatusEventArgs() { ConnectionStatus = e });
        }

        /// <summary>
        /// Handler method that called when image load to the viewer.
        /// </summary>
        [JSInvokable("ImageLoaded")]
        public async void ImageLoaded()
        {
            // The page info is refreshed before the host callback runs, so a host handler reading
            // the cached paging values sees them after the refresh.
            await this.RefreshNavigationInfo();
            await this.OnImageLoaded.InvokeAsync(new EventArgs());
        }

        /// <summary>
        /// Handler method that called when image value changes.
        /// </summary>
        [JSInvokable("ImageChanged")]
        public async void ImageChanged()
        {
            await this.RefreshNavigationInfo();
            await this.OnImageChanged.InvokeAsync(new EventArgs());
        }

        /// <summary>
        /// Handler method that called when page displayed in the viewer.
        /// </summary>
        /// <param name="e">The event argument that contains the page number.</param>
        [JSInvokable("PageDisplayed")]
        public async void PageDisplayed(int e)
        {
            await this.RefreshNavigationInfo();
            await this.OnPageDisplayed.InvokeAsync(new ICPageEventArgs() { PageNumber = e });
        }

        /// <summary>
        /// Handler method that called when page loaded in the viewer.
        /// </summary>
        /// <param name="e">The event argument that contains the page number.</param>
        [JSInvokable("PageLoaded")]
        public async void PageLoaded(int e)
        {
            await this.RefreshNavigationInfo();
            await this.OnPageLoaded.InvokeAsync(new ICPageEventArgs() { PageNumber = e });
        }

        /// <summary>
        /// Handler method that called when new page selected in the viewer.
        /// </summary>
        /// <param name="e">The event argument that contains the page number.</param>
        [JSInvokable("PageChanged")]
        public async void PageChanged(int e)
        {
            await this.RefreshNavigationInfo();
            await this.OnPageChanged.InvokeAsync(new ICPageEventArgs() { PageNumber = e });
        }

        /// <summary>
        /// Handler method that called when a new page is navigating in the viewer.
        /// </summary>
        /// <param name="e">The event argument that contains the page number.</param>
        [JSInvokable("PageNavigating")]
        public async void PageNavigating(int e)
        {
            await this.RefreshNavigationInfo();
            await this.OnPageNavigating.InvokeAsync(new ICPageEventArgs() { PageNumber = e });
        }

        /// <summary>
        /// Handler method that called when a new page is navigated in the viewer.
        /// </summary>
        /// <param name="e">The event argument that contains the page number.</param>
        [JSInvokable("PageNavigated")]
        public async void PageNavigated(int e)
        {
            await this.RefreshNavigationInfo();
            await this.OnPageNavigated.InvokeAsync(new ICPageEventArgs() { PageNumber = e });
        }

        /// <summary>
        /// Handler method that called when page repainted in the viewer.
        /// </summary>
        [JSInvokable("PageRepainted")]
        public async void PageRepainted()
        {
            // No RefreshNavigationInfo call is made here, so a repaint does not update the cached
            // page or zoom values.
            await this.OnPageRepainted.InvokeAsync();
        }

        /// <summary>
        /// Handler method that called when image closed in the viewer.
        /// </summary>
        [JSInvokable("ImageClosed")]
        public async void ImageClosed()
        {
            await this.OnImageClosed.InvokeAsync();
        }

        /// <summary>
        /// Handler method that called when server files listed completed.
        /// </summary>
        /// <param name="e">The event argument that contains the server files.</param>
        [JSInvokable("ServerFilesListedCompleted")]
        public async void ServerFilesListedCompleted(ICChunkItem e)
        {
            var text = string.Empty;
            // When there is more than one chunk, the text is read back through follow-up calls.
            // When there is exactly one chunk, the text arrives inline. In any other case text
            // stays empty, and JsonSerializer.Deserialize throws on an empty string, so the host
            // callback is not reached.
            if (e.TotalChunks > 1)
            {
                text = await this.GetChunkItemWrapperID(e.ID);
            }
            else if (e.TotalChunks == 1 && e.Value != null && e.Value.Length > 0)
            {
                text = e.Value;
            }

            // A null e would throw at the TotalChunks check above, before this line is reached.
            var jsonResult = JsonSerializer.Deserialize<List<ICServerFolderFiles>>(text);
            await this.OnServerFilesListedCompleted.InvokeAsync(new ICServerFilesArgs() { ServerFiles = jsonResult });
        }

        /// <summary>
        /// Handler method that called when image saved completed.
        /// </summary>
        /// <param name="e">The event argument that contains the image bytes.</param>
        [JSInvokable("ImageSaved")]
        public async void ImageSaved(ICChunkItem e)
        {
            // Unlike the JSON handlers, this one checks for null. A null item or an empty payload
            // still raises OnImageSaved, with ImageOutput set to null.
            if (e != null && e.TotalChunks > 1)
            {
                var text = await this.GetChunkItemWrapperID(e.ID);
                // The decode on this line is repeated in the next call, so the base64 text is
                // decoded twice. Invalid base64 throws FormatException here.
                var y = Convert.FromBase64String(text);
                await this.OnImageSaved.InvokeAsync(new ICImageSavedEventArgs() { ImageOutput = Convert.FromBase64String(text) });
            }
            else if (e != null && e.TotalChunks == 1 && e.Value != null && e.Value.Length > 0)
            {
                await this.OnImageSaved.InvokeAsync(new ICImageSavedEventArgs() { ImageOutput = Convert.FromBase64String(e.Value) });
            }
            else 
            {
                await this.OnImageSaved.InvokeAsync(new ICImageSavedEventArgs() { ImageOutput = null });
            }            
        }

        /// <summary>
        /// Handler method that called when request started that block the viewer during the operation.
        /// </summary>
        [JSInvokable("RequestStarted")]
        public async void RequestStarted()
        {
            await this.OnRequestStarted.InvokeAsync();
        }

        /// <summary>
        /// Handler method that called when request finished that block the viewer during the operation.
        /// </summary>
        [JSInvokable("RequestFinished")]
        public async void RequestFinished()
        {
            await this.OnRequestFinished.InvokeAsync();
        }

        /// <summary>
        /// Handler method that called when progress changed for open and save file operations.the operation.
        /// </summary>
        [JSInvokable("ProgressChanged")]
        public async void ProgressChanged(ICProgressArgs e)
        {
            await this.OnProgressChanged.InvokeAsync(e);
        }

        /// <summary>
        /// Handler method that called when selection is started in the viewer.
        /// </summary>
        /// <param name="e">The event argument that contains the start point of selection.</param>
        [JSInvokable("SelectionStarted")]
        public async void SelectionStarted(ICPoint e)
        {
            await this.OnSelectionStarted.InvokeAsync(new ICSelectionEventArgs() { Point = e });
        }

        /// <summary>
        /// Handler method that called when selection is changed in the viewer.
        /// </summary>
        /// <param name="e">The event argument that contains the changed selection value.</param>
        [JSInvokable("SelectionChanged")]
        public async void SelectionChanged(ICPoint e)
        {
            await this.OnSelectionChanged.InvokeAsync(new ICSelectionEventArgs() { Point = e });
        }

        /// <summary>
        /// Handler method that called when selection is finished in the viewer.
        /// </summary>
        /// <param name="e">The event argument that contains the end selection value.</param>
        [JSInvokable("SelectionFinished")]
        public async void SelectionFinished(ICPoint e)
        {
            await this.OnSelectionFinished.InvokeAsync(new ICSelectionEventArgs() { Point = e });
            // The annotations for the current page are fetched only after the host has handled the
            // selection, and only once the module reference exists.
            if (this.jsModule != null)
            {
                await this.GetCurrentPageAnnotations();
            }
        }

        /// <summary>
        /// Handler method that called when selection mouse is move in the viewer.
        /// </summary>
        /// <param name="e">The event argument that contains the current selection point.</param>
        [JSInvokable("SelectionMouseMove")]
        public async void SelectionMouseMove(ICPoint e)
        {
            await this.OnSelectionMouseMove.InvokeAsync(new ICSelectionEventArgs() { Point = e });
        }

        /// <summary>
        /// Handler method that called when selection mouse is up in the viewer.
        /// </summary>
        /// <param name="e">The event argument that contains the mouse up selection point.</param>
        [JSInvokable("SelectionMouseUp")]
        public async void SelectionMouseUp(ICPoint e)
        {
            await this.OnSelectionMouseUp.InvokeAsync(new ICSelectionEventArgs() { Point = e });
        }

        /// <summary>
        /// Handler method that called when selection mouse down in the viewer.
        /// </summary>
        /// <param name="e">The event argument that contains the mouse down selection point.</param>
        [JSInvokable("SelectionMouseDown")]
        public async void SelectionMouseDown(ICPoint e)
        {
            await this.OnSelectionMouseDown.InvokeAsync(new ICSelectionEventArgs() { Point = e });
        }

        /// <summary>
        /// Handler method that called when OCR Process Completed.
        /// </summary>
        /// <param name="e">The event argument that contains the OCR result.</param>
        [JSInvokable("OCRCompleted")]
        public async void OCRCompleted(ICChunkItem e)
        {
            var text = string.Empty;
            // This uses the same chunk rules as the server file list: more than one chunk is read
            // back through follow-up calls, and exactly one chunk arrives inline. Any other case
            // leaves text empty, and deserializing it throws.
            if (e.TotalChunks > 1)
            {
                text = await this.GetChunkItemWrapperID(e.ID);
            }
            else if (e.TotalChunks == 1 && e.Value != null && e.Value.Length > 0)
            {
                text = e.Value;
            }

            var jsonResult = JsonSerializer.Deserialize<ICOCRResultEventArgs>(text);
            await this.OnOCRCompleted.InvokeAsync(jsonResult);
        }

        /// <summary>
        /// Handler method that called when OCR zones Process Completed.
        /// </summary>
        /// <param name="e">The event argument that contains the Zone OCR result.</param>
        [JSInvokable("OCRZonesCompleted")]
        public async void OCRZonesCompleted(ICChunkItem e)
        {
            var text = string.Empty;
            // This uses the same chunk handling as OCRCompleted. An empty or missing payload makes
            // the deserialize below throw.
            if (e.TotalChunks > 1)
            {
                text = await this.GetChunkItemWrapperID(e.ID);
            }
            else if (e.TotalChunks == 1 && e.Value != null && e.Value.Length > 0)
            {
                text = e.Value;
            }

            var jsonResult = JsonSerializer.Deserialize<ICOCRZoneResultEventArgs>(text);
            await this.OnOCRZonesCompleted.InvokeAsync(jsonResult);
        }

        /// <summary>
        /// Handler method that called when Text Selection Process Completed.
        /// </summary>
        /// <param name="e">The event argument that contains the Text Selection result.</param>
        [JSInvokable("TextSelectionCompleted")]
        public async void TextSelectionCompleted(ICChunkItem e)
        {
            var text = string.Empty;
            // This uses the same chunk handling as OCRCompleted. An empty or missing payload makes
            // the deserialize below throw.
            if (e.TotalChunks > 1)
            {
                text = await this.GetChunkItemWrapperID(e.ID);
            }
            else if (e.TotalChunks == 1 && e.Value != null && e.Value.Length > 0)
            {
                text = e.Value;
            }

            var jsonResult = JsonSerializer.Deserialize<ICTextSelectionEventArgs>(text);
            await this.OnTextSelectionCompleted.InvokeAsync(jsonResult);
        }

        /// <summary>
        /// Handler method that called when Text search Process Completed.
        /// </summary>
        /// <param name="e">The event argument that contains the Text Search result.</param>
        [JSInvokable("TextSearchCompleted")]
        public async void TextSearchCompleted(ICChunkItem e)
        {
            var text = string.Empty;
            // This uses the same chunk handling as OCRCompleted. An empty or missing payload makes
            // the deserialize below throw.
            if (e.TotalChunks > 1)
            {
                text = await this.GetChunkItemWrapperID(e.ID);
            }
            else if (e.TotalChunks == 1 && e.Value != null && e.Value.Length > 0)
            {
                text = e.Value;
            }

            var jsonResult = JsonSerializer.Deserialize<ICTextSearchEventArgs>(text);
            await this.OnTextSearchCompleted.InvokeAsync(jsonResult);
        }

        /// <summary>
        /// Handler method that called when error occurred during an process.
        /// </summary>
        [JSInvokable("ErrorOccurred")]
        public async void ErrorOccurred(ICErrorOccurredEventArgs e)
        {
            await this.OnErrorOccurred.InvokeAsync(e);
        }

        #endregion
        #region OutputImageRelatedComponentParameers

        /// <summary>
        /// Gets or sets the event callback.  
        /// This event is triggered when the viewer is rendered in the client.
        /// </summary>
        [Parameter]
        public EventCallback<EventArgs> OnComponentInit
        {
            get
            {
                return this.onComponentInit;
            }

            set
            {
                this.onComponentInit = value;
            }
        }

        /// <summary>
        /// Gets or sets the event callback.
        /// This event is triggered when the client connection status is changed.
        /// </summary>
        [Parameter]
        public EventCallback<ICConnectionStatusEventArgs> OnConnectionStatusChanged
        {
            get
            {
                return this.onConnectionStatusChanged;
            }

            set
            {
                this.onConnectionStatusChanged = value;
            }
        }

        /// <summary>
        /// Gets or sets the event callback.
        /// This event is triggered when an image loaded in the viewer.
        /// </summary>
        [Parameter]
        public EventCallback<EventArgs> OnImageLoaded
        {
            get
            {
                return this.onImageLoaded;
            }

            set
            {
                this.onImageLoaded = value;
            }
        }

        /// <summary>
        /// Gets or sets the event callback.
        /// This event is triggered when an displayed image changed in the viewer.
        /// </summary>
        [Parameter]
        public EventCallback<EventArgs> OnImageChanged
        {
            get
            {
                return this.onImageChanged;
            }

            set
            {
                this.onImageChanged = value;
            }
        }

        /// <summary>
        /// Gets or sets the event callback.
        /// This event is triggered when a new page is displayed in the viewer.
        /// </summary>
        [Parameter]
        public EventCallback<ICPageEventArgs> OnPageDisplayed
        {
            get
            {
                return this.onPageDisplayed;
            }

            set
            {
                this.onPageDisplayed = value;
            }
        }

        /// <summary>
        /// Gets or sets the event callback.
        /// This event is triggered when a new page is loaded in the viewer.
        /// </summary>
        [Parameter]
        public EventCallback<ICPageEventArgs> OnPageLoaded
        {
            get
            {
                return this.onPageLoaded;
            }

            set
            {
                this.onPageLoaded = value;
            }
        }

        /// <summary>
        /// Gets or sets the event callback.
        /// This event is triggered when a new page is selected in the viewer.
        /// </summary>
        [Parameter]
        public EventCallback<ICPageEventArgs> OnPageChanged
        {
            get
            {
                return this.onPageChanged;
            }

            set
            {
                this.onPageChanged = value;
            }
        }

        /// <summary>
        /// Gets or sets the event callback.
        /// This event is triggered when a a new page is navigating in the viewer..
        /// </summary>
        [Parameter]
        public EventCallback<ICPageEventArgs> OnPageNavigating
        {
            get
            {
                return this.onPageNavigating;
            }

            set
            {
                this.onPageNavigating = value;
            }
        }

        /// <summary>
        /// Gets or sets the event callback.
        /// This event is triggered when a new page is navigated in the viewer.
        /// </summary>
        [Parameter]
        public EventCallback<ICPageEventArgs> OnPageNavigated
        {
            get
            {
                return this.onPageNavigated;
            }

            set
            {
                this.onPageNavigated = value;
            }
        }

        /// <summary>
        /// Gets or sets the event callback.
        /// This event is triggered when a page is repainted in the viewer.
        /// </summary>
        [Parameter]
        public EventCallback<EventArgs> OnPageRepainted
        {
            get
            {
                return this.onPageRepainted;
            }

            set
            {
                this.onPageRepainted = value;
            }
        }

        /// <summary>
        /// Gets or sets the event callback.
        /// This event is triggered when an image is closed in the viewer.
        /// </summary>
        [Parameter]
        public EventCallback<EventArgs> OnImageClosed
        {
            get
            {
                return this.onImageClosed;
            }

            set
            {
                this.onImageClosed = value;
            }
        }

        /// <summary>
        /// Gets or sets the event callback.
        /// This event is triggered when file has been listed.
        /// </summary>
        [Parameter]
        public EventCallback<ICServerFilesArgs> OnServerFilesListedCompleted
        {
            get
            {
                return this.onServerFilesListedCompleted;
            }

            set
            {
                this.onServerFilesListedCompleted = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the event callback.
        /// This event is triggered when an image has been saved when output method is Stream.
        /// </summary>
        [Parameter]
        public EventCallback<ICImageSavedEventArgs> OnImageSaved
        {
            get
            {
                return this.onImageSaved;
            }

            set
            {
                this.onImageSaved = value;
            }
        }

        /// <summary>
        /// Gets or sets the event callback.
        /// This event is triggered when an async request has been started.
        /// </summary>
        [Parameter]
        public EventCallback<EventArgs> OnRequestStarted
        {
            get
            {
                return this.onRequestStarted;
            }

            set
            {
                this.onRequestStarted = value;
            }
        }

        /// <summary>
        /// Gets or sets the event callback.
        /// This event is triggered when an async request has been finished.
        /// </summary>
        [Parameter]
        public EventCallback<EventArgs> OnRequestFinished
        {
            get
            {
                return this.onRequestFinished;
            }

            set
            {
                this.onRequestFinished = value;
            }
        }

        /// <summary>
        /// Gets or sets the event callback.
        /// This event is triggered when a progress value changed.
        /// </summary>
        [Parameter]
        public EventCallback<ICProgressArgs> OnProgressChanged
        {
            get
            {
                return this.onProgressChanged;
            }

            set
            {
                this.onProgressChanged = value;
            }
        }

        /// <summary>
        /// Gets or sets the event callback.
        /// This event is triggered when selection started in the viewer.
        /// </summary>
        [Parameter]
        public EventCallback<ICSelectionEventArgs> OnSelectionStarted
        {
            get
            {
                return this.onSelectionStarted;
            }

            set
            {
                this.onSelectionStarted = value;
            }
        }

        /// <summary>
        /// Gets or sets the event callback.
        /// This event is triggered when selection changed in the viewer.
        /// </summary>
        [Parameter]
        public EventCallback<ICSelectionEventArgs> OnSelectionChanged
        {
            get
            {
                return this.onSelectionChanged;
            }

            set
            {
                this.onSelectionChanged = value;
            }
        }

        /// <summary>
        /// Gets or sets the event callback.
        /// This event is triggered when selection finished in the viewer.
        /// </summary>
        [Parameter]
        public EventCallback<ICSelectionEventArgs> OnSelectionFinished
        {
            get
            {
                return this.onSelectionFinished;
            }

            set
            {
                this.onSelectionFinished = value;
            }
        }

        /// <summary>
        /// Gets or sets the event callback.
        /// This event is triggered when mouse down when viewer is focused.
        /// </summary>
        [Parameter]
        public EventCallback<ICSelectionEventArgs> OnSelectionMouseDown
        {
            get
            {
                return this.onSelectionMouseDown;
            }

            set
            {
                this.onSelectionMouseDown = value;
            }
        }

        /// <summary>
        /// Gets or sets the event callback.
        /// This event is triggered when mouse moved when viewer is focused.
        /// </summary>
        [Parameter]
        public EventCallback<EventArgs> OnSelectionMouseMove
        {
            get
            {
                return this.onSelectionMouseMove;
            }

            set
            {
                this.onSelectionMouseMove = value;
            }
        }

        /// <summary>
        /// Gets or sets the event callback.
        /// This event is triggered when mouse up when viewer is focused.
        /// </summary>
        [Parameter]
        public EventCallback<ICSelectionEventArgs> OnSelectionMouseUp
        {
            get
            {
                return this.onSelectionMouseUp;
            }

            set
            {
                this.onSelectionMouseUp = value;
            }
        }

        /// <summary>
        /// Gets or sets the event callback.
        /// This event is triggered when OCR processing has ended.
        /// </summary>
        [Parameter]
        public EventCallback<ICOCRResultEventArgs> OnOCRCompleted
        {
            get
            {
                return this.onOCRCompleted;
            }

            set
            {
                this.onOCRCompleted = value;
            }
        }

        /// <summary>
        /// Gets or sets the event callback.
        /// This event is triggered when OCR zone processing has ended.
        /// </summary>
        [Parameter]
        public EventCallback<ICOCRZoneResultEventArgs> OnOCRZonesCompleted
        {
            get
            {
                return this.onOCRZonesCompleted;
            }

            set
            {
                this.onOCRZonesCompleted = value;
            }
        }

        /// <summary>
        /// Gets or sets the event callback.
        /// This event is triggered when Text Selection processing has ended.
        /// </summary>
        [Parameter]
        public EventCallback<ICTextSelectionEventArgs> OnTextSelectionCompleted
        {
            get
            {
                return this.onTextSelectionCompleted;
            }

            set
            {
                this.onTextSelectionCompleted = value;
            }
        }

        /// <summary>
        /// Gets or sets the event callback.
        /// This event is triggered when Search processing has ended.
        /// </summary>
        [Parameter]
        public EventCallback<ICTextSearchEventArgs> OnTextSearchCompleted
        {
            get
            {
                return this.onTextSearchCompleted;
            }

            set
            {
                this.onTextSearchCompleted = value;
            }
        }

        /// <summary>
        /// Gets or sets the event callback.
        /// This event is triggered when an error occurred during an operation.
        /// </summary>
        [Parameter]
        public EventCallback<ICErrorOccurredEventArgs> OnErrorOccurred
        {
            get
            {
                return this.onErrorOccurred;
            }

            set
            {
                this.onErrorOccurred = value;
            }
        }

        #endregion
        #endregion

        /// <summary>
        /// Gets the chunk item text.
        /// </summary>
        /// <param name="id">The chunk id.</param>
        /// <returns> The chunk parameter. </returns>
        private async ValueTask<string> GetChunkItemWrapperID(string id)
        {
            var stringList = new List<string>();
            var totalCount = await this.GetChunkItemWrapper(this.ID, id);
            // The bound is inclusive, so this reads totalCount + 1 chunks; for example a count of
            // 2 gives three reads, at indexes 0, 1 and 2. The first call passes this.ID with the
            // chunk id to get the count, and each later call passes the chunk id with an empty
            // string to get the next piece of text.
            for (var i = 0; i <= totalCount; i++)
            {
                stringList.Add(await this.GetChunkItemWrapper(id, string.Empty));
            }

            // The pieces are joined with no separator in the order they were read, so the
            // JavaScript side has to return them in sequence for the text to rebuild correctly.
            return string.Join(string.Empty, stringList);
        }

        /// <summary>
        /// Refreshes the navigation information.
        /// </summary>
        private async Task RefreshNavigationInfo()
        {
            if (this.jsModule == null)
            {
                return;
            }

            // This skips the whole refresh when the host page has not subscribed to
            // OnViewerPageInfoRefresh, so unsubscribed pages make no extra JavaScript calls on
            // every paging event.
            if (this.OnViewerPageInfoRefresh.HasDelegate)
            {
                // The page info is fetched only when the state looks stale: nothing has loaded yet
                // (TotalPages is 0), the page moved away from the last loaded page, or the zoom
                // changed. When none of these holds, neither the JavaScript call nor the host
                // callback happens.
                if (this.TotalPages == 0 || this.LastLoadedPage != this.PageNumber || this.ZoomFactor != this.OldFactor)
                {
                    var pageInfo = await this.CallViewHelper<ICPageInfo>(ICClientInterop.GetImagePagesInfo);

                    // When the call returns null, the cached values are left as they are, but the
                    // host is still notified below with those old values.
                    if (pageInfo != null)
                    {
                        this.TotalPages = pageInfo.Pages;
                        this.PageNumber = pageInfo.PageNumber;
                        // LastLoadedPage and PageNumber are given the same value, so the page
                        // check above stays false until PageNumber changes.
                        this.LastLoadedPage = pageInfo.PageNumber;
                        // Convert.ToInt32 rounds to the nearest integer and sends exact halves to
                        // the even number, so a zoom of 150.5 is stored as 150 and 151.5 as 152.
                        this.ZoomFactor = Convert.ToInt32(pageInfo.ImageZoom);
                        // OldFactor is set to match ZoomFactor so the zoom check above stays false
                        // until ZoomFactor changes again.
                        this.OldFactor = this.ZoomFactor;
                    }

                    await this.OnViewerPageInfoRefresh.InvokeAsync(new ICViewPageEventArgs()
                        { TotalPages = this.TotalPages, PageNumber = this.PageNumber, LastLoadedPage = this.LastLoadedPage, ZoomFactor = this.ZoomFactor });
                }
            }
        }
    }
}
