/*
 * Wraps a JavaScript barcode encoder as a Blazor component: the browser side draws the barcode
 * image and this class keeps its settings and passes them across. Settings live in backing fields.
 * Each public setter also forwards its value to the JS module without awaiting it, and
 * InitializeProperties pushes the whole set again before every encode. The module is imported on
 * first render, so InitializeControl must wait for that and is queued if called earlier. Encode
 * results come back as chunked JSON strings that are joined and deserialized. JS calls back into
 * the [JSInvokable] methods to raise the component's events.
 */
using CyraNia.Blazor.Common;
using CyraNia.Blazor.ImgBarcodes;
using CyraNia.Blazor.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Text.Json;
using System.Text;
using CyraNia.Blazor.ImgBarCoder;

namespace CyraNia.Blazor.UI
{

	/// <summary>
	/// PritaRiaonent BarCoder component allow to encode supoorted barcode formats to an image.
	/// </summary>
	[Description("CyraNia Image BarCoder Component.")]
	public partial class ImgBarCoder : ComponentBase, IDisposable
    {
        #region  *** Fields ***

        /// <summary>
        /// Module reference from the import in OnAfterRenderAsync. It stays null until the first
        /// render, so every null-conditional call before then does nothing and only the backing
        /// field keeps the value.
        /// </summary>
        private IJSObjectReference? JSModule;

        /// <summary>
        /// Set once the JS module import has finished on first render; InitializeControl checks it
        /// to decide whether it can run now or must be deferred.
        /// </summary>
        private bool InitCalled = false;
		/// <summary>
		/// Records that InitializeControl was called before the module was ready, so
		/// OnAfterRenderAsync replays the call once the import completes.
		/// </summary>
		private bool InitOverQueue = false;

		private string _BarcodeValue = string.Empty;
        private string _HeaderValue = string.Empty;
        private string _EncodedValue = string.Empty;
        /// <summary>
        /// Manufacturer code for EAN8/EAN13, refreshed from JS after each successful encode and
        /// reset to "0" by InitValues.
        /// </summary>
        private string _manCode = "0";
        private CyraNia.Blazor.ImgBarcodes.ICImageBarcodeType  _BarcodeType;
        private CyraNia.Blazor.Common.ICImageOutputFormat _EncodeBarcodeOutputFormat;
        private CyraNia.Blazor.Common.ICPritaRiaression _EncodeBarcodeOutputCompression = CyraNia.Blazor.Common.ICPritaRiaression.NONE;
        private CyraNia.Blazor.Common.ICImageOutputType _EncodeBarcodeOutputType;
        /// <summary>
        /// Default colors match the ones InitValues restores, so a freshly built component and a
        /// closed one send the same colors.
        /// </summary>
        private CyraNia.Blazor.Models.ICColor _ForeColor = new ICColor().FromColor(Color.Black);
        private CyraNia.Blazor.Models.ICColor _BackColor = new ICColor().FromColor(Color.White);
        private int _BarcodeWidth = 400;
        private int _BarcodeHeight = 200;
        private bool _ShowFooter;
        private bool _ShowHeader;
        private ICBarCoderResult _EncodedBarcodeResult;
		private EventCallback<ICBarCoderEventArgs> _EncodeStarted;
		private EventCallback<ICBarCoderEventArgs> _EncodeFinished;
		private EventCallback<EventArgs> _RequestStarted;
		private EventCallback<EventArgs> _RequestFinished;
		private EventCallback<ICErrorOccurredEventArgs> _ErrorOccurred;
		#endregion

		#region  *** Properties ***

		/// <summary>
		/// Gets or sets the JavaScript runtime Object.
		/// </summary>
		[Inject]
		private IJSRuntime JSRuntime { get; set; }

		/// <summary>
		/// Gets or sets the ImgBarCoder control ID.
		/// </summary>
		[Parameter]
		[Category("ImgBarCoder")]
		[DefaultValue("")]
		[Description("Gets or sets the ImgBarCoder control ID.")]
		public string ID { get; set; }

		/// <summary>
		/// Gets or sets the ImgEdit container component.
		/// </summary>
		[Parameter]
		[Category("ImgBarCoder")]
		[Description("Gets or sets the ImgEdit container component.")]
		public string ImgEditComponent { get; set; }

		/// <summary>
		/// Gets or sets the license value.
		/// </summary>
		[Parameter]
		[Category("ImgBarCoder")]
		[DefaultValue("")]
		[Description("Gets or sets the license value.")]
		public string License { get; set; }


		/// <summary>
		/// Gets or sets the string value to encode.
		/// </summary>
		[Category("ImgBarCoder")]
        [DefaultValue("")]
        [Description("Gets or sets the string value to encode.")]
        public string BarcodeValue
        {
			get => _BarcodeValue;
			set
            {
                // The JS call is not awaited, so the setter returns before the browser has the
                // value; StartEncodingBarcode resends every field anyway.
                JSModule?.InvokeVoidAsync("SetBarcodeValue", ID, value);
                _BarcodeValue = value;
            }
        }


        /// <summary>
        /// Gets or sets the string image barcode header value.
        /// </summary>
        [Category("ImgBarCoder")]
        [DefaultValue("")]
        [Description("Gets or sets the string image barcode header value.")]
        public string HeaderValue
        {
            get => _HeaderValue;
            set
            {
                JSModule?.InvokeVoidAsync("SetHeaderValue", ID, value);
                _HeaderValue = value;
            }
        }


        /// <summary>
        /// Gets the binary barcode encoded value.
        /// </summary>
        [Category("ImgBarCoder")]
        [Description("Gets the binary barcode encoded value.")]
        [Browsable(false)]
        public string EncodedValue
        {
            get => _EncodedValue;
        }

        /// <summary>
        /// Gets or sets the barcode image output type.
        /// </summary>
        [Category("ImgBarCoder")]
        [DefaultValue(CyraNia.Blazor.Common.ICImageOutputType.File)]
        [Description("Gets or sets the barcode image output type.")]
        public CyraNia.Blazor.Common.ICImageOutputType EncodeBarcodeOutputType
        {
            get => _EncodeBarcodeOutputType;
            set
            {
                // The enum value is passed straight to JS interop, which serializes it through
                // System.Text.Json.
                JSModule?.InvokeVoidAsync("EncodeBarcodeOutputType", ID, value);
                _EncodeBarcodeOutputType = value;
            }
        }

        /// <summary>
        /// Gets or sets the barcode image output format.
        /// </summary>
        [Category("ImgBarCoder")]
        [DefaultValue(CyraNia.Blazor.Common.ICImageOutputFormat.BMP)]
        [Description("Gets or sets the barcode image output format.")]
        public CyraNia.Blazor.Common.ICImageOutputFormat EncodeBarcodeOutputFormat
        {
            get => _EncodeBarcodeOutputFormat;
            set
            {
                JSModule?.InvokeVoidAsync("EncodeBarcodeOutputFormat", ID, value);
                _EncodeBarcodeOutputFormat = value;
            }
        }

        /// <summary>
        /// Gets or sets the barcode image output compression.
        /// </summary>
        [Category("ImgBarCoder")]
        [DefaultValue(CyraNia.Blazor.Common.ICPritaRiaression.NONE)]
        [Description("Gets or sets the barcode image output compression.")]
        public CyraNia.Blazor.Common.ICPritaRiaression EncodeBarcodeOutputCompression
        {
            get => _EncodeBarcodeOutputCompression;
            set
            {
                JSModule?.InvokeVoidAsync("EncodeBarcodeOutputCompression", ID, value);
                _EncodeBarcodeOutputCompression = value;
            }
        }


        /// <summary>
        /// Gets or sets the barcode type to encode.
        /// </summary>
        [Category("ImgBarCoder")]
        [DefaultValue(CyraNia.Blazor.ImgBarcodes.ICImageBarcodeType.AUTO)]
        [Description("Gets or sets the barcode type to encode.")]
        public CyraNia.Blazor.ImgBarcodes.ICImageBarcodeType EncodeBarcodeType
        {
            get => _BarcodeType;
            set
            {
                JSModule?.InvokeVoidAsync("SetBarcodeType", ID, value);
                _BarcodeType = value;
            }
        }

        /// <summary>
        /// Gets the final encoded barcode result.
        /// </summary>
        [Category("ImgBarCoder")]
        [Description("Gets the final encoded barcode result.")]
        [Browsable(false)]
        public ICBarCoderResult EncodedBarcodeResult
        {
            get => _EncodedBarcodeResult;
        }

        /// <summary>
        /// Gets or sets the barcode bars, header and footer text fore-color.
        /// </summary>
        [Category("ImgBarCoder")]
        [Description("Gets or sets the barcode bars, header and footer text fore-color.")]
        public CyraNia.Blazor.Models.ICColor ForeColor
        {
            get => _ForeColor;
            set
            {
                // Colors go across as a JSON string rather than as an object argument;
                // InitializeProperties uses the same serialization for both colors.
                string _jsoncolor = JsonSerializer.Serialize(value);
                JSModule?.InvokeVoidAsync("SetForeColor", ID, _jsoncolor);
                _ForeColor = value;

            }
        }


        /// <summary>
        /// Gets or sets the encoded barcode image back-color.
        /// </summary>
        [Category("ImgBarCoder")]
        [Description("Gets or sets the encoded barcode image back-color.")]
        public CyraNia.Blazor.Models.ICColor BackColor
        {
            get => _BackColor;
            set
            {
                string _jsoncolor = JsonSerializer.Serialize(value);
                JSModule?.InvokeVoidAsync("SetBackColor", ID, _jsoncolor);
                _BackColor = value;
            }
        }


        /// <summary>
        /// Gets or sets the encoded barcode image width.
        /// </summary>
        [Category("ImgBarCoder")]
        [Description("Gets or sets the encoded barcode image width.")]
        [DefaultValue(400)]
        public int BarcodeWidth
        {
            get => _BarcodeWidth;
            set
            {
                JSModule?.InvokeVoidAsync("SetBarcodeWidth", ID, value);
                _BarcodeWidth = value;
            }
        }

        /// <summary>
        /// Gets or sets the encoded barcode image height.
        /// </summary>
        [Category("ImgBarCoder")]
        [Description("Gets or sets the encoded barcode image height.")]
        [DefaultValue(200)]
        public int BarcodeHeight
        {
            get => _BarcodeHeight;
            set
            {
                JSModule?.InvokeVoidAsync("SetBarcodeHeight", ID, value);
                _BarcodeHeight = value;
            }
        }

        /// <summary>
        /// Gets or sets the visibility of the footer value.
        /// </summary>
        [Category("ImgBarCoder")]
        [DefaultValue(true)]
        [Description("Gets or sets the visibility of the footer value.")]
        public bool ShowFooter
        {
            get => _ShowFooter;
            set
            {
                JSModule?.InvokeVoidAsync("SetShowFooter", ID, value);
                _ShowFooter = value;
            }
        }

        /// <summary>
        /// Gets or sets the visibility of the header value.
        /// </summary>
        [Category("ImgBarCoder")]
        [DefaultValue(false)]
        [Description("Gets or sets the visibility of the header value.")]
        public bool ShowHeader
        {
            get => _ShowHeader;
            set
            {
                JSModule?.InvokeVoidAsync("SetShowHeader", ID, value);
                _ShowHeader = value;
            }
        }

        /// <summary>
        /// Gets the EAN8 AND EAN13 manufacturer code.
        /// </summary>
        [Category("ImgBarCoder")]
        [Description("Gets the EAN8 AND EAN13 manufacturer code.")]
        [Browsable(false)]
        public string ManufacturerCode
        {
            get => _manCode;
        }
        #endregion

        #region  *** Event Callback Methods ***

        /// <summary>
        /// Waits for the first render so the module is imported only once, at a point where Blazor
        /// JS interop is available.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // ConfigureAwait(true) resumes on the renderer's context, which the following
                // state changes and the possible InitializeControl call rely on.
                JSModule = await JSRuntime.InvokeAsync<IJSObjectReference>("import", new[] { "./ICCyraNiaModule.js" })
                    .ConfigureAwait(true);
                // InitCalled must be set before the queued InitializeControl runs, or that call
                // would see false and queue itself again instead of initializing.
                InitCalled = true;
				if(InitOverQueue)
                    await InitializeControl();
            }
        }

        /// <summary>
        /// Called from JS through the DotNetObjectReference passed in Initialize;
        /// StartEncodingBarcode also calls it directly with null. Either way it stores the result
        /// and raises OnEncodeStarted with it.
        /// </summary>
        [JSInvokable]
        public async void EncodeStarted(ICBarCoderResult e)
        {
            _EncodedBarcodeResult = e;

            EventCallback<ICBarCoderEventArgs> bhandler = OnEncodeStarted;
			await bhandler.InvokeAsync(new()
            {
                BarCoderResult = e
            }).ConfigureAwait(true);
        }

        /// <summary>
        /// Callback from JS when encoding ends. The payload is either the whole JSON in Value or a
        /// handle to several chunks.
        /// </summary>
        [JSInvokable]
        public async void EncodeFinished(ICChunkItem e)
        {
            string _jsonObj = String.Empty;
            // More than one chunk means Value holds only a part, so all parts are fetched by the
            // chunk-set ID. A single chunk with non-empty Value is used as is. Any other case
            // leaves the string empty, and JsonSerializer.Deserialize throws on an empty string.
            if (e.TotalChunks > 1)
            {
                _jsonObj = await GetResponseValue(e.ID);
            }
            else if (e.TotalChunks == 1 && e.Value != null && e.Value.Length > 0)
            {
                _jsonObj = e.Value;
            }

            // The deserialized result only goes to OnEncodeFinished; the stored
            // EncodedBarcodeResult is not updated here.
            ICBarCoderResult e2 = JsonSerializer.Deserialize<ICBarCoderResult>(_jsonObj);
            EventCallback<ICBarCoderEventArgs> bhandler = OnEncodeFinished;
            await bhandler.InvokeAsync(new()
            {
                BarCoderResult = e2
            }).ConfigureAwait(true);

        }

        /// <summary>
        /// JS callback with no payload; it raises OnRequestStarted. RequestFinished below does the
        /// same for OnRequestFinished.
        /// </summary>
        [JSInvokable]
        public async void RequestStarted()
        {
            await OnRequestStarted.InvokeAsync();
        }


        [JSInvokable]
        public async void RequestFinished()
        {
            await OnRequestFinished.InvokeAsync();
        }

        /// <summary>
        /// Passes the error arguments from JS straight to OnErrorOccurred. StartEncodingBarcode
        /// also uses this path for exceptions on the .NET side.
        /// </summary>
        [JSInvokable]
        public async void ErrorOccurred(ICErrorOccurredEventArgs e)
        {
            await OnErrorOccurred.InvokeAsync(e);
        }

        #endregion

        #region  *** Events ***

        /// <summary>
        /// Event handler for EncodeStarted event.
        /// </summary>
        [Parameter]
        public EventCallback<ICBarCoderEventArgs> OnEncodeStarted
        {
            // Blazor parameter backed by a field, so the JS callbacks read whatever handler the
            // parent bound last.
            get => _EncodeStarted;
            set => _EncodeStarted = value;
        }

        /// <summary>
        /// Event handler for EncodeFinished event.
        /// </summary>
        [Parameter]
        public EventCallback<ICBarCoderEventArgs> OnEncodeFinished
        {
            get => _EncodeFinished;
            set => _EncodeFinished = value;
        }

        /// <summary>
        /// Event handler for RequestStarted event.
        /// </summary>
        [Parameter]
        public EventCallback<EventArgs> OnRequestStarted
        {
            get => _RequestStarted;
            set => _RequestStarted = value;
        }

        /// <summary>
        /// Event handler for RequestFinished event.
        /// </summary>
        [Parameter]
        public EventCallback<EventArgs> OnRequestFinished
        {
            get => _RequestFinished;
            set => _RequestFinished = value;
        }

        /// <summary>
        /// Event handler for ErrorOccurred event.
        /// </summary>
        [Parameter]
        public EventCallback<ICErrorOccurredEventArgs> OnErrorOccurred
        {
            get => _ErrorOccurred;
            set => _ErrorOccurred = value;
        }
        #endregion

        #region *** Methods ***

        /// <summary>
        /// Joins a chunked encode result. Chunk 0 gives the first part and the total count, and the
        /// rest are fetched by index. For example, TotalChunks 3 means calls with indices 0, 1 and
        /// 2, appended in that order. Both the control ID and the chunk-set id are sent because JS
        /// keys the chunks per control.
        /// </summary>
        private async Task<string> GetResponseValue(string id)
        {

            StringBuilder sb = new StringBuilder();
            if (JSModule != null)
            {
                // Chunk 0 comes first because only its TotalChunks says how many more requests are
                // needed.
                var e1 = await JSModule.InvokeAsync<ICChunkItem>("GetEncodedBarcode", ID, id, 0);
                if (e1 != null)
                {
                    sb.Append(e1.Value);

                    // The loop starts at 1 since chunk 0 is already appended. A TotalChunks of 1
                    // or less skips the loop.
                    for (int i = 1; i < e1.TotalChunks; i++)
                    {
                        e1 = await JSModule.InvokeAsync<ICChunkItem>("GetEncodedBarcode", ID, id, i);
                        sb.Append(e1.Value);
                    }
                }

            }
            // Returns an empty string when the module is missing or chunk 0 came back null.
            return sb.ToString();
        }
        /// <summary>
        /// Resets every backing field to its default without telling JS. The browser side keeps the
        /// old values until the next InitializeProperties call pushes these.
        /// </summary>
        private void InitValues()
        {
            _BarcodeValue = string.Empty;
            _HeaderValue = string.Empty;
            _EncodedValue = string.Empty;
            _manCode = "0";
            _BarcodeType = ICImageBarcodeType.AUTO;
            _EncodeBarcodeOutputFormat = ICImageOutputFormat.BMP;
            _EncodeBarcodeOutputCompression = ICPritaRiaression.NONE;
            _EncodeBarcodeOutputType = ICImageOutputType.File;
            _ForeColor = new ICColor().FromColor(Color.Black);
            _BackColor = new ICColor().FromColor(Color.White); ;
            _BarcodeWidth = 400;
            _BarcodeHeight = 200;
            _ShowFooter = false;
            _ShowHeader = false;
        }

        /// <summary>
        /// Pushes the complete current state to JS, one call per setting, none of them awaited. It
        /// runs after Initialize and at the start of every encode, so values written straight to
        /// fields by the EncodeBarcode overloads or InitValues reach the browser.
        /// </summary>
        private void InitializeProperties()
        {

            JSModule?.InvokeVoidAsync("SetBarcodeValue", ID, _BarcodeValue);
            JSModule?.InvokeVoidAsync("SetHeaderValue", ID, _HeaderValue);
            JSModule?.InvokeVoidAsync("EncodeBarcodeOutputType", ID, _EncodeBarcodeOutputType);
            JSModule?.InvokeVoidAsync("EncodeBarcodeOutputFormat", ID, _EncodeBarcodeOutputFormat);
            JSModule?.InvokeVoidAsync("EncodeBarcodeOutputCompression", ID, _EncodeBarcodeOutputCompression);
            JSModule?.InvokeVoidAsync("SetBarcodeType", ID, _BarcodeType);

            // Same JSON string form as the ForeColor and BackColor setters.
            string _jsoncolor = JsonSerializer.Serialize(_ForeColor);
            JSModule?.InvokeVoidAsync("SetForeColor", ID, _jsoncolor);

            _jsoncolor = JsonSerializer.Serialize(_BackColor);
            JSModule?.InvokeVoidAsync("SetBackColor", ID, _jsoncolor);

            JSModule?.InvokeVoidAsync("SetBarcodeWidth", ID, _BarcodeWidth);
            JSModule?.InvokeVoidAsync("SetBarcodeHeight", ID, _BarcodeHeight);

            JSModule?.InvokeVoidAsync("SetShowFooter", ID, _ShowFooter);
            JSModule?.InvokeVoidAsync("SetShowHeader", ID, _ShowHeader);
        }
        /// <summary>
        /// Runs the shared encode: raise the start event, sync settings, ask JS to encode, join the
        /// chunks, deserialize, then fetch the manufacturer code. It returns the result, or null
        /// when the module is missing, JS returns nothing, or any step throws.
        /// </summary>
        private async Task<ICBarCoderResult> StartEncodingBarcode()
        {
            // Passing null clears the stored result and raises OnEncodeStarted with a null
            // BarCoderResult. The call is not awaited.
            if (EncodeStarted != null)
                EncodeStarted(null);

            // Must come before the EncodeBarcode call so JS encodes with the values just set in
            // the fields.
            InitializeProperties();

            try
            {
                if (JSModule != null)
                {
                    // JS returns the first chunk of the result; its ID identifies the chunk set if
                    // more parts must be fetched.
                    var e1 = await JSModule.InvokeAsync<ICChunkItem>("EncodeBarcode", ID);

                    if (e1 != null)
                    {
                        string _jsonObj = string.Empty;
                        // Same chunk rule as EncodeFinished: more than one chunk means fetch them
                        // all; one non-empty chunk is used directly. Otherwise the empty string
                        // makes Deserialize throw, and the catch below reports it.
                        if (e1.TotalChunks > 1)
                        {
                            _jsonObj = await GetResponseValue(e1.ID);
                        }
                        else if (e1.TotalChunks == 1 && e1.Value != null && e1.Value.Length > 0)
                        {
                            _jsonObj = e1.Value;
                        }

                        var evt = JsonSerializer.Deserialize<ICBarCoderResult>(_jsonObj);
                        // The manufacturer code is requested only after a result was parsed, so a
                        // failed encode leaves the previous code in place.
                        string manuCode = await JSModule.InvokeAsync<string>("getManufacturerCode", ID);
                        _manCode = manuCode;
                        _EncodedBarcodeResult = evt;
                        return evt;
                    }

                    // A null first chunk gives null without raising an error.
                    return null;
                }


            }
            catch (Exception ex)
            {
                // Exceptions from interop or JSON parsing are not rethrown. They are reported
                // through the ErrorOccurred path, and the caller gets null.
                if (ErrorOccurred != null)
                    ErrorOccurred(new ICErrorOccurredEventArgs()
                    {
                        ControlName = "ImgBarCoder.razor.cs",
                        MethodName = "StartEncodingBarcode",
                        ErrorMessage = ex.Message
                    });

            }
            // Reached when JSModule is null or after a caught exception.
            return null;
        }

        /// <summary>
        /// Initialize the ImgBarCoder control.
        /// </summary>
        /// <returns></returns>
        public async Task InitializeControl()
        {
			// Before the first render finishes, the call is only recorded, and OnAfterRenderAsync
			// calls this method again once the module exists.
			if (!InitCalled) { 
				InitOverQueue = true; return; 
			}

			// Removes the last character of a non-empty license before it is sent. A null or empty
			// license is passed as it is.
			string _lickey = !string.IsNullOrEmpty(License) ? License.Remove(License.Length - 1, 1) : License;
			if (JSModule != null)
            {
                // Gives JS a reference to this instance so it can call the [JSInvokable] methods,
                // together with the control ID and the container component name.
                await JSModule.InvokeVoidAsync("Initialize", DotNetObjectReference.Create(this), ID, ImgEditComponent, _lickey);
                // Settings assigned before initialization live only in fields, so they are pushed
                // here once JS has set the control up.
                InitializeProperties();
            }

        }

        /// <summary>
        /// Encode a barcode.
        /// </summary>
        /// <param name="BarcodeType">Barcode type to encode.</param>
        /// <param name="ValueToEncode">Text value to encode.</param>
        /// <param name="Width">Barcode image width.</param>
        /// <param name="Height">Barcode image height.</param>
        /// <returns></returns>
        public async Task EncodeBarcode(ICImageBarcodeType BarcodeType, string ValueToEncode, int Width, int Height)
        {
            // Writes the size fields directly, not through the setters; StartEncodingBarcode sends
            // them to JS with the rest of the settings.
            _BarcodeWidth = Width;
            _BarcodeHeight = Height;
            await EncodeBarcode(BarcodeType, ValueToEncode);

        }

        /// <summary>
        /// Encode a barcode.
        /// </summary>
        /// <param name="BarcodeType">Barcode type to encode.</param>
        /// <param name="ValueToEncode">Text value to encode.</param>
        /// <param name="ForeColor">Barcode bars fore color.</param>
        /// <param name="BackColor">Barcode image background color.</param>
        /// <param name="Width">Barcode image width.</param>
        /// <param name="Height">Barcode image height.</param>
        /// <returns></returns>
        public async Task EncodeBarcode(ICImageBarcodeType BarcodeType, string ValueToEncode, CyraNia.Blazor.Models.ICColor ForeColor, CyraNia.Blazor.Models.ICColor BackColor, int Width, int Height)
        {
            // Size goes into the fields first; the colors overload then sets the colors and passes
            // on to the type-and-value overload.
            _BarcodeWidth = Width;
            _BarcodeHeight = Height;

            await EncodeBarcode(BarcodeType, ValueToEncode, ForeColor, BackColor);
        }

        /// <summary>
        /// Encode a barcode.
        /// </summary>
        /// <param name="BarcodeType">Barcode type to encode.</param>
        /// <param name="ValueToEncode">Text value to encode.</param>
        /// <param name="ForeColor">Barcode bars fore color.</param>
        /// <param name="BackColor">Barcode image background color.</param>
        /// <returns></returns>
        public async Task EncodeBarcode(ICImageBarcodeType BarcodeType, string ValueToEncode, CyraNia.Blazor.Models.ICColor ForeColor, CyraNia.Blazor.Models.ICColor BackColor)
        {
            // Colors are stored as given, without serialization here; InitializeProperties
            // serializes them during the encode.
            _BackColor = BackColor;
            _ForeColor = ForeColor;

            await EncodeBarcode(BarcodeType, ValueToEncode);
        }

        /// <summary>
        /// Encode a barcode.
        /// </summary>
        /// <param name="BarcodeType">Barcode type to encode.</param>
        /// <param name="ValueToEncode">Text value to encode.</param>
        /// <returns></returns>
        public async Task<ICBarCoderResult> EncodeBarcode(ICImageBarcodeType BarcodeType, string ValueToEncode)
        {
            // Every EncodeBarcode overload that takes arguments ends here. It stores the type and
            // value, then runs the shared encode path, which returns the result or null.
            _BarcodeType = BarcodeType;
            _BarcodeValue = ValueToEncode;

            return await StartEncodingBarcode();

        }

        /// <summary>
        /// Encode a barcode.
        /// </summary>
        public async Task<ICBarCoderResult> EncodeBarcode()
        {
            // Encodes with the settings already in place, whether set through properties,
            // parameters or an earlier overload.
            return await StartEncodingBarcode();
        }


        /// <summary>
        /// Close the ImgBarCoder control.
        /// </summary>
        public void Close()
        {
            // Only resets local defaults; the JS module and the initialized control stay as they
            // are.
            InitValues();
        }

        /// <summary>
        /// Only suppresses finalization; the JS module reference is not released here.
        /// </summary>
        public async void Dispose()
        {
            System.GC.SuppressFinalize(this);
        }
        #endregion


    }
}
