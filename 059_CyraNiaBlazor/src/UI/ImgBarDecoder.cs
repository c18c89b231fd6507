/*
 * Wraps a barcode reader that runs in a JavaScript module as a Blazor component that renders no
 * markup of its own. Read settings are kept in private fields; each setter also forwards the new
 * value to the module once it is loaded. The module is imported on first render, and
 * InitializeControl then calls "init" with a DotNetObjectReference and replays every setting. The
 * script reports progress back through the JSInvokable methods, which raise the matching
 * EventCallback parameters. ReadBarcodes and AbortBarcodeRead start and cancel a read, and Close
 * resets the local state to its defaults.
 */
using CyraNia.Blazor.ImgBarcodes;
using CyraNia.Blazor.ImgBarDecoder;
using CyraNia.Blazor.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;

namespace CyraNia.Blazor.UI
{
    /// <summary>
    /// Represents the CyraNia Image BarDecoder Component.
    /// </summary>
    [Description("CyraNia Image BarDecoder Component.")]
    public class ImgBarDecoder : ComponentBase, IDisposable
    {
        #region Private variables

        /// <summary>
        /// Supplied by Blazor dependency injection; it is used only in OnAfterRenderAsync to import
        /// the module.
        /// </summary>
        [Inject]
        private IJSRuntime JsRuntime { get; set; }
        /// <summary>
        /// Stays null until the first render has finished importing the module. Every setter and
        /// method checks it first, so calls made before then only update the local fields.
        /// </summary>
        private IJSObjectReference jsModule;
        /// <summary>
        /// Set once the module is loaded. InitializeControl reads it to decide whether it can run
        /// now or must wait.
        /// </summary>
        private bool isRendered = false;
        /// <summary>
        /// Set when InitializeControl is called before the first render, so OnAfterRenderAsync runs
        /// it once the module is available.
        /// </summary>
        private bool toInitialize = false;
        /// <summary>
        /// Gains one entry per ScanResult callback. ReadBarcodes replaces it with the list it gets
        /// back, and InitComponent replaces it with an empty list.
        /// </summary>
        private List<ICBarDecoderResults> barDecoderResults = new List<ICBarDecoderResults>();
        private ICRectangle selection = null;
        private ICImageBarcodePageType imageBarcodePageType = ICImageBarcodePageType.SelectedPage;
        private int selectedPage = 0;
        private List<ICImageBarcodeType> imageBarcodeTypes = new List<ICImageBarcodeType>();
        private List<ICImageBarcodeOrientation> imageBarcodeOrientations = new List<ICImageBarcodeOrientation>();
        private bool stopOnFirstResult = false;
        /// <summary>
        /// Has no public property. Its value is sent to the script only in InitializeControl and is
        /// reset to true by InitComponent.
        /// </summary>
        private bool distorted = true;
        private bool checkDigit = false;
        private ICImageBarcodeSearchMode imageBarcodeSearchMode = ICImageBarcodeSearchMode.Normal;
        /// <summary>
        /// Passed as the first argument of every script call after "init", together with this
        /// instance in the "init" call.
        /// </summary>
        private string id;
        private string imgEditComponent;
        private string license;
        private EventCallback<ICBarDecoderEventArgs> onScanResult;
        private EventCallback<ICBarDecoderEventArgs> onScanFinished;
        private EventCallback<EventArgs> onRequestStarted;
        private EventCallback<EventArgs> onRequestFinished;
        private EventCallback<ICErrorOccurredEventArgs> onErrorOccurred;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the ImgBarDecoder control ID.
        /// </summary>
        [Parameter]
        [Category("ImgBarDecoder")]
        [Description("Gets or sets the ImgBarDecoder control ID.")]
        [DefaultValue("")]
        public string ID { get { return this.id; } set { this.id = value; } }

        /// <summary>
        /// Gets or sets the ImgEdit container component. 
        /// </summary>
        [Category("ImgBarDecoder")]
        [Description("Gets or sets the ImgEdit container component.")]
        [Parameter]
        public string ImgEditComponent { get { return this.imgEditComponent; } set { this.imgEditComponent = value; } }

        /// <summary>
        /// Gets or sets the license value.
        /// </summary>
        [Category("ImgBarDecoder")]
        [Description("Gets or sets the license value.")]
        [DefaultValue("")]
        [Parameter]
        public string License { get { return this.license; } set { this.license = value; } }

        /// <summary>
        /// Gets the image barcode read results.
        /// </summary>
        [Category("ImgBarDecoder")]
        [DefaultValue(null)]
        [Description("Gets the image barcode read results.")]
        public List<ICBarDecoderResults> BarDecoderResults { get { return this.barDecoderResults; } }

        /// <summary>
        /// Gets or sets the image page selection rectangle.
        /// </summary>
        [Description("Gets or sets the image page selection rectangle.")]
        [Category("ImgBarDecoder")]
        public ICRectangle ImagePageSelection
        {
            get
            {
                return this.selection;
            }
            set
            {
                // The same pattern holds for each setting setter below: when the module is loaded
                // the value goes to the script first, then the field is stored. The returned task
                // is not awaited, so the field is updated at once. Before load only the field
                // changes, and InitializeControl sends it later.
                if (this.jsModule != null)
                    this.jsModule.InvokeVoidAsync("setDecoderImageSelection", this.ID, value);
                this.selection = value;
            }
        }

        /// <summary>
        /// Gets or sets the image Barcode page read type.
        /// </summary>
        [Description("Gets or sets the image Barcode page read type.")]
        [Category("ImgBarDecoder")]
        [DefaultValue(ICImageBarcodePageType.SelectedPage)]
        public ICImageBarcodePageType ImageBarcodePageType
        {
            get
            {
                return this.imageBarcodePageType;
            }
            set
            {
                if (this.jsModule != null)
                    this.jsModule.InvokeVoidAsync("setDecoderImageBarcodePageType", this.ID, value);
                this.imageBarcodePageType = value;
            }
        }

        /// <summary>
        /// Gets or sets the selected image page.
        /// </summary>
        [Category("ImgBarDecoder")]
        [DefaultValue(0)]
        [Description("Gets or sets the selected image page.")]
        public int SelectedPage
        {
            get
            {
                return this.selectedPage;
            }
            set
            {
                if (this.jsModule != null)
                    this.jsModule.InvokeVoidAsync("setDecoderSelectedPage", this.ID, value);
                this.selectedPage = value;
            }
        }

        /// <summary>
        /// Gets or sets the image barcode read types.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("ImgBarDecoder")]
        [Description("Gets or sets the image barcode read types.")]
        public List<ICImageBarcodeType> ImageBarcodeTypes
        {
            get
            {
                return this.imageBarcodeTypes;
            }
            set
            {
                if (this.jsModule != null)
                    this.jsModule.InvokeVoidAsync("setDecoderImageBarcodeTypes", this.ID, value);
                this.imageBarcodeTypes = value;
            }
        }

        /// <summary>
        /// Gets or sets the image barcode read orientation.
        /// </summary>
        [Description("Gets or sets the image barcode read orientation.")]
        [Category("ImgBarDecoder")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<ICImageBarcodeOrientation> ImageBarcodeOrientations
        {
            get
            {
                return this.imageBarcodeOrientations;
            }
            set
            {
                if (this.jsModule != null)
                    this.jsModule.InvokeVoidAsync("setDecoderImageBarcodeOrientations", this.ID, value);
                this.imageBarcodeOrientations = value;
            }
        }

        /// <summary>
        /// Gets or sets the stop barcode read on first result.
        /// </summary>
        [Category("ImgBarDecoder")]
        [DefaultValue(false)]
        [Description("Gets or sets the stop barcode read on first result.")]
        public bool StopOnFirstResult
        {
            get
            {
                return this.stopOnFirstResult;
            }
            set
            {
                if (this.jsModule != null)
                    this.jsModule.InvokeVoidAsync("setDecoderStopOnFirstResult", this.ID, value);
                this.stopOnFirstResult = value;
            }
        }

        /// <summary>
        /// Enabled or disables the barcode check digit.
        /// </summary>
        [Category("ImgBarDecoder")]
        [DefaultValue(false)]
        [Description("Enabled or disables the barcode check digit.")]
        public bool EnableCheckDigit
        {
            get
            {
                return this.checkDigit;
            }
            set
            {
                if (this.jsModule != null)
                    this.jsModule.InvokeVoidAsync("setDecoderEnableCheckDigit", this.ID, value);
                this.checkDigit = value;
            }
        }

        /// <summary>
        ///  Gets or sets the barcode search mode.
        /// </summary>
        [Description(" Gets or sets the barcode search mode.")]
        [Category("ImgBarDecoder")]
        [DefaultValue(false)]
        public ICImageBarcodeSearchMode ImageBarcodeSearchMode
        {
            get
            {
                return this.imageBarcodeSearchMode;
            }
            set
            {
                if (this.jsModule != null)
                    this.jsModule.InvokeVoidAsync("setDecoderImageBarcodeSearchMode", this.ID, value);
                this.imageBarcodeSearchMode = value;
            }
        }
        /// <summary>
        /// If firstRender is true the component has just finished its first render.
        /// </summary>
        /// <returns>Task Object</returns>
        /// <param name="firstRender">Gets or sets whether the first render.</param>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Loads the component's script as an ES module from the static web assets of the
                // CyraNia.Blazor.UI library. The resulting reference is used for all later interop
                // calls.
                this.jsModule = await this.JsRuntime.InvokeAsync<IJSObjectReference>("import", "./_content/CyraNia.Blazor.UI/imgbardecoder.js");
                // Set only after jsModule is assigned, so a deferred InitializeControl run below
                // finds the module ready and does not defer a second time.
                this.isRendered = true;
                // Runs the initialization requested before render. Later renders skip this block,
                // so this happens at most once.
                if (this.toInitialize)
                {
                    await this.InitializeControl();
                }
            }
        }

        #region Jsinvoke

        /// <summary>
        /// Called for every barcode result.
        /// </summary>
        /// <param name="e">ICBarDecoderResults type parameter.</param>
        [JSInvokable("ScanResult")]
        public async void ScanResult(ICBarDecoderResults e)
        {
            // Results arrive here one at a time while a read is running, so BarDecoderResults
            // grows as results are found.
            this.barDecoderResults.Add(e);
            // Each callback wraps the single new result in a one-item list, so handlers get the
            // same argument type as OnScanFinished.
            await this.OnScanResult.InvokeAsync(new ICBarDecoderEventArgs()
            {
                BarDecoderResults = new List<ICBarDecoderResults>() { e }
            });
        }

        /// <summary>
        /// Called when the barcode read is completed.
        /// </summary>
        /// <param name="e">List type parameter.</param>
        [JSInvokable("ScanFinished")]
        public async void ScanFinished(List<ICBarDecoderResults> e)
        {
            // Hands on the list the script sends, unchanged. It does not update barDecoderResults.
            await this.OnScanFinished.InvokeAsync(new ICBarDecoderEventArgs()
            {
                BarDecoderResults = e
            });
        }

        /// <summary>
        /// Called when the barcode read has started.
        /// </summary>
        [JSInvokable("RequestStarted")]
        public async void RequestStarted()
        {
            // Raises OnRequestStarted with no argument. If no handler was bound, the callback is
            // empty.
            await this.OnRequestStarted.InvokeAsync();
        }


        /// <summary>
        /// Called when the barcode read has completed.
        /// </summary>
        [JSInvokable("RequestFinished")]
        public async void RequestFinished()
        {
            // Raises OnRequestFinished with no argument, the counterpart of RequestStarted.
            await this.OnRequestFinished.InvokeAsync();
        }

        /// <summary>
        /// Called when an error occurred.
        /// </summary>
        /// <param name="e">Error event arguments.</param>
        [JSInvokable("ErrorOccurred")]
        public async void ErrorOccurred(ICErrorOccurredEventArgs e)
        {
            // Passes the script's error arguments straight to the OnErrorOccurred handler.
            await this.OnErrorOccurred.InvokeAsync(e);
        }

        #endregion

        /// <summary>
        /// Called for every barcode result.
        /// </summary>
        [Parameter]
        public EventCallback<ICBarDecoderEventArgs> OnScanResult
        {
            get
            {
                return this.onScanResult;
            }
            set
            {
                this.onScanResult = value;
            }
        }

        /// <summary>
        /// Called when the barcode read completed.
        /// </summary>
        [Parameter]
        public EventCallback<ICBarDecoderEventArgs> OnScanFinished
        {
            get
            {
                return this.onScanFinished;
            }
            set
            {
                this.onScanFinished = value;
            }
        }

        /// <summary>
        /// Called when the barcode read has started.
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
        ///  Called when the barcode read has completed.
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
        ///  Called when an error occurred.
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
        #region Public methods

        /// <summary>
        /// Initializes the ImgBarDecoder Component.
        /// </summary>
        private void InitComponent()
        {
            // Restores the same defaults as the field initializers. No script call is made here,
            // so the module keeps its earlier settings until InitializeControl sends the fields
            // again.
            this.barDecoderResults = new List<ICBarDecoderResults>();
            this.selection = null;
            this.imageBarcodePageType = ICImageBarcodePageType.SelectedPage;
            this.selectedPage = 0;
            this.imageBarcodeTypes = new List<ICImageBarcodeType>();
            this.imageBarcodeOrientations = new List<ICImageBarcodeOrientation>();
            this.stopOnFirstResult = false;
            this.distorted = true;
            this.checkDigit = false;
            this.imageBarcodeSearchMode = ICImageBarcodeSearchMode.Normal;
        }

        /// <summary>
        /// Initializes the ImgBarDecoder Component.
        /// </summary>
        public async Task InitializeControl()
        {
            // Before the first render the module cannot be imported yet, so the call is recorded
            // and replayed from OnAfterRenderAsync.
            if (!this.isRendered)
            {
                this.toInitialize = true;
                return;
            }

            // Drops the last character of a non-empty license before it is sent. For example
            // "ABCD1" becomes "ABCD". A null or empty license is passed on unchanged.
            var lic = !String.IsNullOrEmpty(this.License) ? this.License.Remove(this.License.Length - 1, 1) : this.License;
            
            if (this.jsModule != null)
            {
                // "init" must come first. It gives the script a reference to this instance, which
                // the script needs in order to call the JSInvokable methods, along with the ID,
                // the container name and the license.
                await this.jsModule.InvokeVoidAsync("init", DotNetObjectReference.Create(this), this.ID, this.ImgEditComponent, lic);
                // Each setting is then sent again, so values assigned before the module loaded,
                // when the setters only stored them locally, reach the script. These calls are
                // awaited in order.
                await this.jsModule.InvokeVoidAsync("setDecoderImageSelection", this.ID, this.ImagePageSelection);
                await this.jsModule.InvokeVoidAsync("setDecoderImageBarcodePageType", this.ID, this.ImageBarcodePageType);
                await this.jsModule.InvokeVoidAsync("setDecoderSelectedPage", this.ID, this.SelectedPage);
                await this.jsModule.InvokeVoidAsync("setDecoderImageBarcodeTypes", this.ID, this.ImageBarcodeTypes);
                await this.jsModule.InvokeVoidAsync("setDecoderImageBarcodeOrientations", this.ID, this.ImageBarcodeOrientations);
                await this.jsModule.InvokeVoidAsync("setDecoderStopOnFirstResult", this.ID, this.StopOnFirstResult);
                // The one setting sent from a field with no public property.
                await this.jsModule.InvokeVoidAsync("setDecoderDistorted", this.ID, this.distorted);
                await this.jsModule.InvokeVoidAsync("setDecoderEnableCheckDigit", this.ID, this.checkDigit);
                await this.jsModule.InvokeVoidAsync("setDecoderImageBarcodeSearchMode", this.ID, this.ImageBarcodeSearchMode);
            }
        }

        /// <summary>
        /// Use this method to start the barcode read operation.
        /// </summary>
        public async Task<List<ICBarDecoderResults>> ReadBarcodes()
        {
            // Cleared first, so if the module is not loaded the method returns an empty list.
            this.barDecoderResults = new List<ICBarDecoderResults>();

            if (this.jsModule != null)
            {
                // The list returned by "readBarcodes" replaces the one the ScanResult callbacks
                // filled during the read.
                barDecoderResults = await this.jsModule.InvokeAsync<List<ICBarDecoderResults>>("readBarcodes", this.ID);
            }

            // Returns the same list object that BarDecoderResults exposes afterwards.
            return this.BarDecoderResults;
        }

        /// <summary>
        /// Use this method to abort the barcode read operation.
        /// </summary>
        public async Task AbortBarcodeRead()
        {
            // Sends the abort request to the script for this ID. It does nothing when the module
            // is not loaded.
            if (this.jsModule != null)
                await this.jsModule.InvokeVoidAsync("abortBarcodeRead", this.ID);
        }

        /// <summary>
        /// Closes the ImgBarDecoder component.
        /// </summary>
        public void Close()
        {
            // Resets only the C# side: results, selection and read settings go back to their
            // defaults.
            this.InitComponent();
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public async void Dispose()
        {
            // Only suppresses finalization. It makes no call to the module and does not dispose
            // the DotNetObjectReference created in InitializeControl.
            GC.SuppressFinalize(this);
        }
        #endregion

        /// <summary>
        /// Renders the component markup.
        /// </summary>
        /// <param name="builder">The render tree builder.</param>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Emits empty markup. Everything visible is handled by the script in the ImgEdit
            // container named by ImgEditComponent.
            builder.AddMarkupContent(0, "");
        }
    }
}
