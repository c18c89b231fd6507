using CyraNia.Blazor.Classes;
using CyraNia.Blazor.ImgScan;
using CyraNia.Blazor.ImgScan.Twain;
using CyraNia.Blazor.ImgScan.WIA;
using CyraNia.Blazor.Models;
using CyraNia.Blazor.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace CyraNia.Blazor.UI
{

	/// <summary>
	/// CyraNia Image Scan Component
	/// </summary>
	[Description("CyraNia Image Scan Component.")]
	public class ImgScan : ComponentBase, IDisposable
	{
		private IJSRuntime JS { get; set; }
		[Inject] private NavigationManager NavigationManager { get; set; }

		[Inject]
		private IJSRuntime JSRuntime
		{
			get
			{
				return JS;
			}
			set
			{
				JS = value;
			}
		}

		IJSObjectReference? _JSImageScanObjectReference = null;
		private bool _Rendered = false;
		private bool _InitializeControl = false;
		private string _ActiveSourceName = string.Empty;
		private bool _ReceiveImageInChunks = true;
		private ICDeviceSettings _ICDeviceSettings = new ICDeviceSettings();
		private TwainValues _TwainValues = new TwainValues();
		private WIAValues _WIAValues= new WIAValues();		
		private string _id;
		private string _ImgEditComponent;

		/// <summary>
		/// Gets or sets the ImgScan control ID.
		/// </summary>
		[Parameter]
		[Description("Gets or sets the ImgScan control ID.")]
		[Category("ImgScan")]
		[DefaultValue("")]
		public string ID
		{
			get
			{
				return _id;
			}
			set
			{
				_id = value;
			}
		}

		/// <summary>
		/// Gets or sets the ImgEdit container component.
		/// </summary>
		[Parameter]
		[Description("Gets or sets the ImgEdit container component.")]
		[Category("ImgScan")]
		
		public string ImgEditComponent
		{
			get
			{
				return _ImgEditComponent;
			}
			set
			{
				_ImgEditComponent = value;
			}
		}

		/// <summary>
		/// Gets or sets the active scanner source name.
		/// </summary>
		[Description("Gets or sets the active scanner source name.")]
		[DefaultValue("")]
		[Category("ImgScan")]
		
		public string ActiveSourceName
		{
			get { return _ActiveSourceName; }
		}

		/// <summary>
		/// Gets or sets the receive image in chunks.
		/// </summary>
		[Description("Gets or sets the receive image in chunks.")]
		[Category("ImgScan")]
		[DefaultValue(false)]
		public bool ReceiveImageInChunks
		{
			get{ return _ReceiveImageInChunks; }
			set
			{
				_ReceiveImageInChunks = value;
				// The setter's script call is not awaited. Before the module loads, only the local
				// value is stored and applied at the next Acquire.
				if (_JSImageScanObjectReference != null)
					_ = _JSImageScanObjectReference.InvokeVoidAsync(ICJSFuntions.imgScanSetReceivImageInChunks, ID, _ReceiveImageInChunks);
			}
		}

		/// <summary>
		/// Gets or sets the device driver type.
		/// </summary>
		[Description("Gets or sets the device driver type.")]
		[DefaultValue(ICDeviceDriverType.Twain)]
		[Category("ImgScan")]
		
		public ICDeviceDriverType DeviceDriverType
		{
			get { return _ICDeviceSettings.DeviceDriverType; }
			set
			{ 
				_ICDeviceSettings.DeviceDriverType = value; 
				// This call is not awaited. Before the module loads, only the local driver type
				// changes.
				if (_JSImageScanObjectReference != null)
					_ = _JSImageScanObjectReference.InvokeVoidAsync(ICJSFuntions.imgScanSetDeviceDriver, ID, _ICDeviceSettings.DeviceDriverType);
			}
		}

		/// <summary>
		/// Gets or sets the selected device settings.
		/// </summary>
		[Category("ImgScan Device Settings")]
		[Description("Gets or sets the selected device settings.")]
		[Browsable(false)]
		[ReadOnly(true)]
		public ICDeviceSettings DeviceSettings
		{
			get { return _ICDeviceSettings; }
			set
			{
				// Assigning through DeviceDriverType also sends the driver type to the script, so
				// a loaded module receives two calls: the driver, then the full serialized
				// settings.
				_ICDeviceSettings = value;
				DeviceDriverType = _ICDeviceSettings.DeviceDriverType;
				var jsonString = JsonSerializer.Serialize(_ICDeviceSettings);
				if (_JSImageScanObjectReference != null)
					_ = _JSImageScanObjectReference.InvokeVoidAsync(ICJSFuntions.imgScanSetCMDDeviceSettings, ID, jsonString);
			}
		}

		/// <summary>
		/// Gets the selected device twain settings.
		/// </summary>
		[Category("ImgScan Twain Settings")]
		[Browsable(false)]
		[ReadOnly(true)]
		[Description("Gets the selected device twain settings.")]
		public TwainValues TwainSettings
		{
			get { return _TwainValues; }
		}

		/// <summary>
		/// Gets the selected device WIA settings.
		/// </summary>
		[Description("Gets the selected device WIA settings.")]
		[Browsable(false)]
		[ReadOnly(true)]
		[Category("ImgScan WIA Settings")]
		public WIAValues WiaSettings
		{
			get { return _WIAValues; }
		}

		protected override async Task OnAfterRenderAsync(bool firstRender)
		{
			if (firstRender)
			{
				// The script module is loaded only once, after the first render, because JS
				// interop is unavailable before the component has rendered. Every call below
				// checks this reference and does nothing, or returns false or null, while it is
				// still null.
				_JSImageScanObjectReference = await JSRuntime.InvokeAsync<IJSObjectReference>($"{ICJSFuntions.JSCoreObjectName}.{ICJSFuntions.addVirtualScriptTag}", ICJSFuntions.imgScanSourcePath);
				_Rendered = true;
				// InitializeControl may have been called before this first render. In that case it
				// only set the flag, so the real initialization runs here, once the module
				// reference exists.
				if (_InitializeControl)
				{
					await InitializeControl();
				}
			}
		}

		#region JS Events

		[JSInvokable(nameof(SocketStatusChanged))]
		public async void SocketStatusChanged(ICWSocketStatus e)
		{			
			await OnSocketStatusChanged.InvokeAsync(new ICConnectionStatusEventArgs { ConnectionStatus = e });
		}

		[JSInvokable(nameof(ScanStarted))]
		public async void ScanStarted(ICScanChunkItem e)
		{
			var args = GetScanEventArgs(e);
			await OnScanStarted.InvokeAsync(args);
		}

		[JSInvokable(nameof(ScanPageStarted))]
		public async void ScanPageStarted(ICScanChunkItem e)
		{
			ScanEventArgs args = GetScanEventArgs(e);
			// More than one chunk means the image bytes were held back by the script side and must
			// be pulled piece by piece with GetScanChunkedItems before decoding.
			if (e != null && e.TotalChunks > 1)
			{
				var base64String = await GetScanChunkedItems(e.ID);
				args.ScannedImage = Convert.FromBase64String(base64String);
				await OnScanPageStarted.InvokeAsync(args);
			}
			else if (e != null && e.TotalChunks == 1 && e.Value != null && e.Value.Length > 0)
			{
				args.ScannedImage = Convert.FromBase64String(e.Value);
				await OnScanPageStarted.InvokeAsync(args);
			}
			else await OnScanPageStarted.InvokeAsync(args);
		}

		[JSInvokable(nameof(ScanPageFinished))]
		public async void ScanPageFinished(ICScanChunkItem e)
		{
			ScanEventArgs args = GetScanEventArgs(e);
			// Same three-way branching as ScanPageStarted: pull the chunks, decode the single
			// inline value, or raise the event with page details only.
			if (e != null && e.TotalChunks > 1)
			{
				var base64String = await GetScanChunkedItems(e.ID);
				args.ScannedImage = Convert.FromBase64String(base64String);
				await OnScanPageFinished.InvokeAsync(args);
			}
			else if (e != null && e.TotalChunks == 1 && e.Value != null && e.Value.Length > 0)
			{
				args.ScannedImage = Convert.FromBase64String(e.Value);
				await OnScanPageFinished.InvokeAsync(args);
			}
			else await OnScanPageFinished.InvokeAsync(args);
		}

		[JSInvokable(nameof(ScanFinished))]
		public async void ScanFinished(ICScanChunkItem e)
		{
			ScanEventArgs args = GetScanEventArgs(e);
			// Same branching as ScanPageFinished, applied to the end of the whole scan.
			if (e != null && e.TotalChunks > 1)
			{
				var base64String = await GetScanChunkedItems(e.ID);
				args.ScannedImage = Convert.FromBase64String(base64String);
				await OnScanFinished.InvokeAsync(args);
			} 
			else if(e != null && e.TotalChunks == 1 && e.Value != null && e.Value.Length > 0)
			{
				args.ScannedImage = Convert.FromBase64String(e.Value);
				await OnScanFinished.InvokeAsync(args);
			}
			else await OnScanFinished.InvokeAsync(args);
		}
		
		[JSInvokable(nameof(RequestStarted))]
		public async void RequestStarted()
		{
			await OnRequestStarted.InvokeAsync();
		}

		[JSInvokable(nameof(RequestFinished))]
		public async void RequestFinished()
		{
			await OnRequestFinished.InvokeAsync();
		}

		[JSInvokable(nameof(ErrorOccurred))]
		public async void ErrorOccurred(ICErrorOccurredEventArgs e)
		{
			await OnErrorOccurred.InvokeAsync(e);
		}
		#endregion

		#region Events

		/// <summary>
		/// Occurs when websocket connection state was changed.
		/// </summary>
		[Parameter]
		public EventCallback<ICConnectionStatusEventArgs> OnSocketStatusChanged { get; set; }

		/// <summary>
		/// Occurs after the device's user interface has been closed and the image has been transferred to Image Scan Web Service.
		/// </summary>
		[Parameter]
		public EventCallback<ScanEventArgs> OnScanStarted { get; set; }

		/// <summary>
		/// Occurs after the device's user interface has been closed and the image has been transferred to Image Scan Web Service.
		/// </summary>
		[Parameter]
		public EventCallback<ScanEventArgs> OnScanPageStarted { get; set; }

		/// <summary>
		/// Occurs when the image is returned from the Image Scan web service.
		/// </summary>
		[Parameter]
		public EventCallback<ScanEventArgs> OnScanPageFinished { get; set; }

		/// <summary>
		/// Occurs soon after the device's user interface has been closed and the image has been transferred to the CyraNia service,
		/// but before the image has been returned from Image Scan web service.
		/// </summary>
		[Parameter]
		public EventCallback<ScanEventArgs> OnScanFinished { get; set; }

		/// <summary>
		/// Occurs when Image Scan request started
		/// </summary>
		[Parameter]
		public EventCallback<EventArgs> OnRequestStarted { get; set; }

		/// <summary>
		/// Occurs when Image Scan request finished
		/// </summary>
		[Parameter]
		public EventCallback<EventArgs> OnRequestFinished { get; set; }

		/// <summary>
		/// Occurs when image scan component error occurred
		/// </summary>
		[Parameter]
		public EventCallback<ICErrorOccurredEventArgs> OnErrorOccurred { get; set; }
		#endregion		

		/// <summary>
		/// Rebuilds one base64 string from the chunks stored on the script side for the image with
		/// this id. The pieces are appended in index order, because the concatenated string is only
		/// valid base64 when every chunk is in sequence.
		/// </summary>
		private async Task<string> GetScanChunkedItems(string id)
		{
			StringBuilder base64StringBuilder = new StringBuilder();
			// Chunk 0 is requested first. Its TotalChunks then sets the upper bound of the loop
			// below. If chunk 0 comes back null, the result is an empty string.
			ICScanChunkItem? b364ItemChunk = await _JSImageScanObjectReference.InvokeAsync<ICScanChunkItem>(ICJSFuntions.imgScanGetScanChunks, ID, id, 0);
			if (b364ItemChunk != null)
			{
				base64StringBuilder.Append(b364ItemChunk.Value);
				// Indices 1 through TotalChunks - 1 are requested. For example, TotalChunks
				// = 3 fetches indices 1 and 2 after chunk 0. Each reply replaces b364ItemChunk
				// but does not change the loop bound.
				for (int T = 1; T < b364ItemChunk.TotalChunks; T++)
				{
					b364ItemChunk = await _JSImageScanObjectReference.InvokeAsync<ICScanChunkItem>(ICJSFuntions.imgScanGetScanChunks, ID, id, T);
					base64StringBuilder.Append(b364ItemChunk.Value);
				}
			}
			return base64StringBuilder.ToString();
		}

		/// <summary>
		/// Copies only the page metadata. The image bytes are filled in by the caller. e is
		/// dereferenced here, so it must not be null.
		/// </summary>
		private ScanEventArgs GetScanEventArgs(ICScanChunkItem e)
		{
			ScanEventArgs args = new ScanEventArgs
			{
				PageCount = e.PageCount,
				PagePosition = e.PagePosition,
				ScanEnded = e.ScanEnded,
				ImageGuid = e.ImageGuid
			};
			return args;
		}

		/// <summary>
		/// Clears only the locally cached source name and settings. Nothing is sent to the script
		/// side or the service.
		/// </summary>
		void Reset()
		{
			_ActiveSourceName = string.Empty;
			_ICDeviceSettings = new ICDeviceSettings();
			_TwainValues = new TwainValues();
			_WIAValues= new WIAValues();
		}

		/// <summary>
		/// Initialize the scan component for use.
		/// </summary>
		public async Task InitializeControl()
		{
			// Called before the first render, this only records the request. OnAfterRenderAsync
			// performs it once the module is loaded.
			if (!_Rendered)
			{
				_InitializeControl = true;
				return;
			}
			if (_JSImageScanObjectReference != null)
				await _JSImageScanObjectReference.InvokeVoidAsync(ICJSFuntions.imgScanInitialize, DotNetObjectReference.Create(this), ID, ImgEditComponent,"");
		}

		/// <summary>
		/// Open websocket connection.
		/// </summary>
		public async Task<bool> OpenConnection()
		{
			if (_JSImageScanObjectReference == null) return false;
			// The null check on the previous line already returns, so this expression always
			// reaches the script call.
			return _JSImageScanObjectReference == null? false: await _JSImageScanObjectReference.InvokeAsync<bool>(ICJSFuntions.imgScanOpenConnection, ID);
		}

		/// <summary>
		/// Close websocket connection.
		/// </summary>
		public async Task CloseConnection()
		{
			if (_JSImageScanObjectReference != null)
				await _JSImageScanObjectReference.InvokeVoidAsync(ICJSFuntions.imgScanCloseConnection, ID);
		}

		/// <summary>
		/// Gets websocket version.
		/// </summary>
		public async Task<string?> GetWSocketVersion()
		{
			string? version = null;
			if (_JSImageScanObjectReference != null)
				version = await _JSImageScanObjectReference.InvokeAsync<string?>(ICJSFuntions.imgScanGetVersion, ID);
			return version;
		}

		/// <summary>
		/// Gets device source names.
		/// </summary>
		public async Task<List<string>?> GetScannerSources()
		{
			List<string> ? sources = null;
			if (_JSImageScanObjectReference != null)
				sources = await _JSImageScanObjectReference.InvokeAsync<List<string>?>(ICJSFuntions.imgScanGetScanners, ID);
			return sources;
		}

		/// <summary>
		/// Set active scanner device driver for use.
		/// </summary>
		/// <param name="sourceName">name of a scanner source.</param>
		public async Task<bool> SetActiveSourceName(string sourceName)
		{
			if(string.IsNullOrEmpty(sourceName)) return false;
			if (_JSImageScanObjectReference == null) return false;
			// The connection is opened before the source is selected, because the selection is
			// sent to the service over that connection. If it fails, the method returns false and
			// keeps the previous source and settings.
			bool isConnected =await OpenConnection();
			if (isConnected)
			{
				
				bool status = await _JSImageScanObjectReference.InvokeAsync<bool>(ICJSFuntions.imgScanSetActiveSource, ID, sourceName);
				// The cached device, TWAIN and WIA settings are refreshed only after the service
				// accepts the source, so they always describe the active device.
				if (status)
				{
					_ActiveSourceName = sourceName;
					// This replaces the whole settings object. References a caller held to the
					// earlier DeviceSettings, TwainSettings or WiaSettings no longer reflect the
					// component.
					var ICDeviceSettings = await _JSImageScanObjectReference.InvokeAsync<ICDeviceSettings>(ICJSFuntions.imgScanGetCMDDeviceSettings, ID);
					_ICDeviceSettings = ICDeviceSettings;
					var tw = await _JSImageScanObjectReference.InvokeAsync<TwainValues>(ICJSFuntions.imgScanGetTwainSettings, ID);
					_TwainValues = tw;
					var wi = await _JSImageScanObjectReference.InvokeAsync<WIAValues>(ICJSFuntions.imgScanGetWIASettings, ID);
					_WIAValues = wi;
				}
				return status;
			}
			return false;
		}

		/// <summary>
		/// trggers acquiring image from the device source
		/// </summary>
		public async Task Acquire()
		{
			if (_JSImageScanObjectReference == null) return;
			// The chunking mode and the current device settings are pushed again on every acquire.
			// This way, values changed while the module reference was null, when the property
			// setters skip the script call, still reach the script before scanning.
			var jsonString = JsonSerializer.Serialize(_ICDeviceSettings);
			await _JSImageScanObjectReference.InvokeVoidAsync(ICJSFuntions.imgScanSetReceivImageInChunks, ID, _ReceiveImageInChunks);
			await _JSImageScanObjectReference.InvokeVoidAsync(ICJSFuntions.imgScanSetCMDDeviceSettings, ID, jsonString);
			// The scan is triggered only if the connection opens. Otherwise the method returns
			// quietly without raising an error event.
			bool isConnected = await OpenConnection();
			if (isConnected)
			{
				await _JSImageScanObjectReference.InvokeVoidAsync(ICJSFuntions.imgScanTriggerScanner, ID);
			}
		}

		/// <summary>
		/// trggers force stopping acquiring image from the device source
		/// </summary>
		public async Task Abort()
		{
			if (_JSImageScanObjectReference == null) return;
			await _JSImageScanObjectReference.InvokeVoidAsync(ICJSFuntions.imgScanForceStop, ID);
		}

		/// <summary>
		/// Close the current image transaction.
		/// </summary>
		public void Close()
		{
			Reset();
		}

		/// <summary>
		/// Set twain values.
		/// </summary>
		/// <param name="Values">twain values.</param>
		public async Task SetTwainSettings(TwainValues Values)
		{
			if (_JSImageScanObjectReference == null) return;
			// The local cache is updated only when the module is loaded, so before the first
			// render the values passed in are discarded.
			_TwainValues = Values;
			var jsonString = JsonSerializer.Serialize(Values);
			await _JSImageScanObjectReference.InvokeVoidAsync(ICJSFuntions.imgScanSetTwainSettings, ID, jsonString);
		}

		/// <summary>
		/// Set WIA values.
		/// </summary>
		/// <param name="Values">WIA values.</param>
		public async Task SetWIASettings(WIAValues Values)
		{
			if (_JSImageScanObjectReference == null) return;
			// As with TWAIN, the values are dropped while the module reference is null.
			_WIAValues = Values;
			var jsonString = JsonSerializer.Serialize(Values);
			await _JSImageScanObjectReference.InvokeVoidAsync(ICJSFuntions.imgScanSetWIASettings, ID, jsonString);
		}
		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}
	}
}
