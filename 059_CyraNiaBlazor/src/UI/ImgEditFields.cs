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
        private IJSObjectReference axj;
        private int axk;
        private int axl;
        private string axp;
        private string axq;
        private ICColor axr;
        private int axs;
        private int axt;
        private ICColor axu;
        /// <summary>
        /// The image service url; InitializeControl gives it NavigationManager.BaseUri + "api/ImageService" when empty.
        /// </summary>
        private string axv;
        private string axw;
        private ICImageDPISize axy;
        private bool axz;
        private string aya;
        private ICImageOCRType ayc;
        private bool aye;
        private ICPoint ayf;
        private bool ayg;
        private int ayh;
        private ImageProperties ayi;
        private PageProperties ayj;
        private PageMetadata ayk;
        private PagePaperSize ayl;
        private ICImageOutputFormat aym;
        private ICImageSavePageOptions ayo;
        private List<int> ayp;
        private int ayq;
        private ICPNGImageFlags ays;
        private ICImageOutputType ayu;
        private bool ayv;
        private ICPDFConformanceType ayw;
        private bool ayx;
        private bool ayy;
        private bool ayz;
        private ICImageIOType aza;
        private string azb;
        private string azc;
        private string azd;
        private System.Timers.Timer azf;
        private int azg;
        private int azh;
        private EventCallback<EventArgs> azn;
        private EventCallback<ICConnectionStatusEventArgs> azo;
        private EventCallback<EventArgs> azp;
        private EventCallback<EventArgs> azq;
        private EventCallback<ICPageEventArgs> azr;
        private EventCallback<ICPageEventArgs> azs;
        private EventCallback<ICPageEventArgs> azt;
        private EventCallback<ICPageEventArgs> azu;
        private EventCallback<ICPageEventArgs> azv;
        private EventCallback<EventArgs> azw;
        private EventCallback<EventArgs> azx;
        private EventCallback<ICServerFilesArgs> azy;
        private EventCallback<ICImageSavedEventArgs> azz;
        private EventCallback<EventArgs> baa;
        private EventCallback<EventArgs> bab;
        private EventCallback<ICProgressArgs> bac;
        private EventCallback<ICSelectionEventArgs> bad;
        private EventCallback<ICSelectionEventArgs> bae;
        private EventCallback<ICSelectionEventArgs> baf;
        private EventCallback<ICSelectionEventArgs> bag;
        private EventCallback<EventArgs> bah;
        private EventCallback<ICSelectionEventArgs> bai;
        private EventCallback<ICOCRResultEventArgs> baj;
        private EventCallback<ICOCRZoneResultEventArgs> bak;
        private EventCallback<ICTextSelectionEventArgs> bal;
        private EventCallback<ICTextSearchEventArgs> bam;
        private EventCallback<ICErrorOccurredEventArgs> ban;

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
            if (string.IsNullOrEmpty(axv))
            {
                axv = NavigationManager.BaseUri + "api/ImageService";
            }

            if (axj != null)
            {
                await axj.InvokeVoidAsync(ImgEditJSModule.InitImage, DotNetObjectReference.Create(this), ID, axv, License);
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
            return await axj.InvokeAsync<T>(method.ToString(), ID);
        }

        /// <summary>
        /// With a chunk id, the number of further chunks the viewer holds for it (int); without one,
        /// the next chunk's text for id (string).
        /// </summary>
        private async ValueTask<dynamic> GetChunkItemWrapper(string id, string chunkId)
        {
            if (string.IsNullOrEmpty(chunkId))
            {
                return await axj.InvokeAsync<string>(ImgEditJSModule.GetChunkItem, id);
            }

            return await axj.InvokeAsync<int>(ImgEditJSModule.GetChunkItemsCount, id, chunkId);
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
            await axj.InvokeVoidAsync(ImgEditJSModule.GetCurrentPageAnnotations, ID);
        }

        /// <summary>
        /// The state of the viewer's current operation, sent with each image service request.
        /// </summary>
        private async ValueTask<object> bav()
        {
            return await axj.InvokeAsync<object>(ImgEditJSModule.GetOperation, ID);
        }

        /// <summary>
        /// Displays the given page.
        /// </summary>
        private void bbj(int page)
        {
            if (axj != null)
            {
                _ = axj.InvokeVoidAsync(ImgEditJSModule.SetPage, ID, page);
            }
        }

        /// <summary>
        /// Stops and releases the connect timer.
        /// </summary>
        private void ClearConnectTimer()
        {
            if (azf is not null)
            {
                azf.Elapsed -= _connectTimer_Elapsed;
                azf.Stop();
                azf.Dispose();
                azf = null;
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
