using System.Timers;
using CyraNia.Blazor.Common;
using CyraNia.Blazor.ImgEdit;
using CyraNia.Blazor.Models;

namespace CyraNia.Blazor.UI
{
    /// <summary>
    /// The fields ImgEdit.cs, ImgEdit.PagesFiltersOcrAndSave.cs and ImgEdit.StyleAndToolRequests.cs use, and the helpers they call.
    /// </summary>
    public partial class ImgEdit : ComponentBase, IDisposable
    {
        /// <summary>
        /// The viewer's script module (scripts/imgEditInterface.js); null until the first render.
        /// </summary>
        private IJSObjectReference jsModule;
        private int imagePageCount;
        private int rotationAngle;
        private string axp;
        private string axq;
        private ICColor axr;
        private int axs;
        private int axt;
        private ICColor axu;
        /// <summary>
        /// The image service url; InitializeControl gives it NavigationManager.BaseUri + "api/ImageService" when empty.
        /// </summary>
        private string serviceUrl;
        private string axw;
        private ICImageDPISize axy;
        private bool axz;
        private string aya;
        private ICImageOCRType ayc;
        private bool aye;
        private ICPoint ayf;
        private bool ayg;
        private int ayh;
        private ImageProperties imageProperties;
        private PageProperties pageProperties;
        private PageMetadata pageMetadata;
        private PagePaperSize pagePaperSize;
        private ICImageOutputFormat aym;
        private ICImageSavePageOptions ayo;
        private List<int> ayp;
        private int ayq;
        private ICPNGImageFlags ays;
        private ICImageOutputType saveOutputType;
        private bool savePDFAsSearchable;
        private ICPDFConformanceType savePDFConformance;
        private bool downloadFile;
        private bool saveBurnAnnotations;
        private bool autoCloseImage;
        private ICImageIOType saveImageIOType;
        private string azb;
        private string azc;
        private string azd;
        private System.Timers.Timer connectTimer;
        private int azg;
        private int azh;
        private EventCallback<EventArgs> onComponentInit;
        private EventCallback<ICConnectionStatusEventArgs> onConnectionStatusChanged;
        private EventCallback<EventArgs> onImageLoaded;
        private EventCallback<EventArgs> onImageChanged;
        private EventCallback<ICPageEventArgs> onPageDisplayed;
        private EventCallback<ICPageEventArgs> onPageLoaded;
        private EventCallback<ICPageEventArgs> onPageChanged;
        private EventCallback<ICPageEventArgs> onPageNavigating;
        private EventCallback<ICPageEventArgs> onPageNavigated;
        private EventCallback<EventArgs> onPageRepainted;
        private EventCallback<EventArgs> onImageClosed;
        private EventCallback<ICServerFilesArgs> onServerFilesListedCompleted;
        private EventCallback<ICImageSavedEventArgs> onImageSaved;
        private EventCallback<EventArgs> onRequestStarted;
        private EventCallback<EventArgs> onRequestFinished;
        private EventCallback<ICProgressArgs> onProgressChanged;
        private EventCallback<ICSelectionEventArgs> onSelectionStarted;
        private EventCallback<ICSelectionEventArgs> onSelectionChanged;
        private EventCallback<ICSelectionEventArgs> onSelectionFinished;
        private EventCallback<ICSelectionEventArgs> onSelectionMouseDown;
        private EventCallback<EventArgs> onSelectionMouseMove;
        private EventCallback<ICSelectionEventArgs> onSelectionMouseUp;
        private EventCallback<ICOCRResultEventArgs> onOCRCompleted;
        private EventCallback<ICOCRZoneResultEventArgs> onOCRZonesCompleted;
        private EventCallback<ICTextSelectionEventArgs> onTextSelectionCompleted;
        private EventCallback<ICTextSearchEventArgs> onTextSearchCompleted;
        private EventCallback<ICErrorOccurredEventArgs> onErrorOccurred;

        /// <summary>
        /// The paging state RefreshNavigationInfo keeps, as the viewer last reported it.
        /// </summary>
        private int TotalPages { get; set; }
        private int PageNumber { get; set; }
        private int LastLoadedPage { get; set; }
        private int ZoomFactor { get; set; }
        private int OldFactor { get; set; }

        /// <summary>
        /// Gets or sets the event callback.
        /// This event is triggered when the viewer's page information has been refreshed.
        /// </summary>
        [Parameter]
        public EventCallback<ICViewPageEventArgs> OnViewerPageInfoRefresh { get; set; }

        /// <summary>
        /// Connects the viewer script to this component: it gets the callback reference, the ID,
        /// the image service url and the licence value, then OnComponentInit is raised.
        /// </summary>
        public async Task InitializeControl()
        {
            if (string.IsNullOrEmpty(serviceUrl))
            {
                serviceUrl = NavigationManager.BaseUri + "api/ImageService";
            }

            if (jsModule != null)
            {
                await jsModule.InvokeVoidAsync(ImgEditJSModule.InitImage, DotNetObjectReference.Create(this), ID, serviceUrl, License);
            }

            await OnComponentInit.InvokeAsync(new EventArgs());
        }

        /// <summary>
        /// Reloads the image options (page count, rotation, image, page, metadata and paper properties).
        /// </summary>
        private async void GetOptions()
        {
            await GetImageProperties();
        }

        /// <summary>
        /// Calls one viewer function that takes the control ID and returns T.
        /// </summary>
        private async ValueTask<T> CallViewHelper<T>(ICClientInterop method)
        {
            return await jsModule.InvokeAsync<T>(method.ToString(), ID);
        }

        /// <summary>
        /// With a chunk id, the number of further chunks the viewer holds for it (int); without one,
        /// the next chunk's text for id (string).
        /// </summary>
        private async ValueTask<dynamic> GetChunkItemWrapper(string id, string chunkId)
        {
            if (string.IsNullOrEmpty(chunkId))
            {
                return await jsModule.InvokeAsync<string>(ImgEditJSModule.GetChunkItem, id);
            }

            return await jsModule.InvokeAsync<int>(ImgEditJSModule.GetChunkItemsCount, id, chunkId);
        }

        /// <summary>
        /// Gathers the base64 text of a saved image that the viewer holds in chunks.
        /// </summary>
        private async ValueTask<string> GetSaveImageBase64Separately(string id)
        {
            return await GetChunkItemWrapperID(id);
        }

        /// <summary>
        /// Has the viewer reload the annotations of the displayed page.
        /// </summary>
        private async Task GetCurrentPageAnnotations()
        {
            await jsModule.InvokeVoidAsync(ImgEditJSModule.GetCurrentPageAnnotations, ID);
        }

        /// <summary>
        /// The state of the viewer's current operation, sent with each image service request.
        /// </summary>
        private async ValueTask<object> GetCurrentOperation()
        {
            return await jsModule.InvokeAsync<object>(ImgEditJSModule.GetOperation, ID);
        }

        /// <summary>
        /// Displays the given page.
        /// </summary>
        private void DisplayPage(int page)
        {
            if (jsModule != null)
            {
                _ = jsModule.InvokeVoidAsync(ImgEditJSModule.SetPage, ID, page);
            }
        }

        /// <summary>
        /// Stops and releases the connect timer.
        /// </summary>
        private void ClearConnectTimer()
        {
            if (connectTimer is not null)
            {
                connectTimer.Elapsed -= _connectTimer_Elapsed;
                connectTimer.Stop();
                connectTimer.Dispose();
                connectTimer = null;
            }
        }

        /// <summary>
        /// The connection did not come up in time: the timer is released and the host is told.
        /// </summary>
        private void onConnectTimeout()
        {
            ClearConnectTimer();
            ConnectionStatusChanged(ICConnectionStatus.CONNECTIONERROR);
            ErrorOccurred(new ICErrorOccurredEventArgs() { ControlName = "ImgEdit", MethodName = "onConnectTimeout", ErrorMessage = "Connection to the image service timed out." });
        }
    }
}
