/*
 * Defines a disposable scanner component class. Its public surface groups device, output,
 * page-separation, device-settings and trace options as designer-annotated properties, raises scan
 * and camera events through custom accessors, and offers methods for choosing a source, acquiring,
 * negotiating TWAIN capabilities and driving a camera. Private instance fields sit beside the
 * properties and events. A static lock object and a static trace switch are shared by every
 * instance and set once by the static constructor. In the code here, method and accessor bodies
 * are empty or return fixed values, so setters and event subscriptions keep no state and most
 * getters report constants rather than their fields. Nested classes carry scan event data, handler
 * reply flags and page-separation settings, and every method, constructor and accessor is marked
 * NoInlining, so the JIT keeps each one a separate call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using CyraNia.Imaging;
using CyraNia.Shared.ImgScan.DirectShow;
using CyraNia.Win32.ImgScan;
using CyraNia.Win32.ImgScan.Twain;
using CyraNia.Win32.ImgScan.WIA;

namespace ImageScanning
{
internal partial class ImageScanner : IDisposable

{
		/// <summary>
		/// The body is empty, so every instance field starts at its CLR default: null references,
		/// false, 0, and the zero member of each enum.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
public ImageScanner()
		{
		}

		/// <summary>
		/// Takes the created manager as its second argument, but the empty body stores it in
		/// neither primaryManager nor secondaryManager.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
private void OnManagerCreated(object sender, ICImageManager manager)

		{
		}

		/// <summary>
		/// Receives only the sender, with no payload, so it cannot tell which of the two manager
		/// fields the disposed manager came from.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
private void OnManagerDisposed(object sender)
		{
		}

		/// <summary>
		/// Takes no arguments and returns nothing, so any manager it set up would have to reach the
		/// rest of the class through the manager fields.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
private void InitializeManager()
		{
		}

		/// <summary>
		/// The parameter type is ICImageScan.ScanStartedEventArgs, which is a different type from
		/// the ScanStartedEventArgs nested in this class despite the shared name.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
private void OnScanStarted(object sender, ICImageScan.ScanStartedEventArgs e)

		{
		}

		/// <summary>
		/// Uses the same ICImageScan.ScanStartedEventArgs payload type as OnScanStarted, so
		/// page-start and scan-start notifications arrive with identical argument shapes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
private void OnScanPageStarted(object sender, ICImageScan.ScanStartedEventArgs e)

		{
		}

		/// <summary>
		/// Takes ICImageScan.ScanEventArgs, not the nested ImageScanner.ScanEventArgs declared
		/// further down, even though both names match.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
private void OnScanPageFinished(object sender, ICImageScan.ScanEventArgs e)

		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
private void OnScanFinished(object sender, ICImageScan.ScanEventArgs e)

		{
		}

		/// <summary>
		/// Shares the ICImageScan.ScanEventArgs payload with the page-finished and scan-finished
		/// callbacks.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
private void OnScanImageSplitted(object sender, ICImageScan.ScanEventArgs e)

		{
		}

		/// <summary>
		/// The second parameter is typed object, so the handler gets no compile-time shape for the
		/// closing notification.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
private void OnDataSourceClosing(object sender, object e)
		{
		}

		/// <summary>
		/// Receives each trace line as a plain string. Whether it is written anywhere is governed
		/// by traceOutputType and the static traceEnabled flag.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
private void OnTraceMessage(object sender, string message)
		{
		}

		/// <summary>
		/// Takes ImageErrorEventArgs, while the public ErrorOccurred event uses its own
		/// ErrorOccurredHandler delegate type.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
private void OnImageError(object sender, ImageErrorEventArgs e)

		{
		}

		/// <summary>
		/// Receives an ICImageOutputResult for a finished output step.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
private void OnImageOutput(object sender, ICImageOutputResult result)

		{
		}

		/// <summary>
		/// Camera callbacks come as a pair: this one takes ICCameraEventArgs for live frames, and
		/// OnCameraImage takes ICCaptureEventArgs for captured stills.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
private void OnCameraFrame(object sender, ICCameraEventArgs e)

		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
private void OnCameraImage(object sender, ICCaptureEventArgs e)

		{
		}

		/// <summary>
		/// Returns default(ICImageManager) rather than either stored manager field, so callers must
		/// handle an empty result.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
internal ICImageManager GetManager()
		{
			return default;

		}

		/// <summary>
		/// Accepts a manager but keeps no reference to it. A following GetManager call still
		/// returns default.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
internal void SetManager(ICImageManager manager)

		{
		}

		/// <summary>
		/// Browsable(false) hides this property from a property grid. DefaultValue(false) is the
		/// value a designer compares against when deciding whether to serialize or reset it. The
		/// getter returns true regardless of what is assigned.
		/// </summary>
		[Description("Enables or disables the internal message loop.")]
[DefaultValue(false)]
[Browsable(false)]
[Category("ImgScan")]
public bool EnableMessageLoop
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		/// <summary>
		/// Reads always yield true. Assignments are discarded and do not reach useTwain19Manager.
		/// </summary>
		[Category("ImgScan")]
[DefaultValue(true)]
[Description("Enables or disables the use of the old twain 1.9 specification manager.")]
public bool UseTwain19Manager
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		/// <summary>
		/// ShowScannerUI and ShowScannerDialogs are separate switches. Both getters return true and
		/// ignore assigned values.
		/// </summary>
		[DefaultValue(true)]
[Category("ImgScan")]
[Description("Gets or sets the display of the scanner driver settings window.")]
public bool ShowScannerUI
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		[DefaultValue(true)]
[Category("ImgScan")]
[Description("Gets or sets the display of the scanner dialogs.")]
public bool ShowScannerDialogs
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		/// <summary>
		/// The getter returns null, not activeSourceName, so code comparing the source name should
		/// allow for null.
		/// </summary>
		[DefaultValue("")]
[Category("ImgScan")]
[Description("Gets or sets the active scanner source name.")]
public string ActiveSourceName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			// The method: target on a property accessor is already the default target, so this
			// attribute acts the same as the untargeted ones on other accessors.
			[method: MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		/// <summary>
		/// The getter returns the imageAcquireMode field. The empty setter never writes it, so
		/// reads yield the field's default enum value.
		/// </summary>
		[DefaultValue(ICImageAcquireMode.Auto)]
[Category("ImgScan")]
[Description("Gets or sets the scanned multi page image acquire mode.")]
public ICImageAcquireMode ImageAcquireMode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return imageAcquireMode;
			}
			[method: MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		/// <summary>
		/// Read-only, with no setter. It reports internalAcquireMode, which nothing in this class
		/// assigns.
		/// </summary>
		[Category("ImgScan")]
[Description("Gets the scanned multi page internal image acquire mode.")]
public ICImageAcquireMode InternalAcquireMode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return internalAcquireMode;
			}
		}

		/// <summary>
		/// Reads return the deviceDriverType field. Assignments through the setter do not change
		/// it.
		/// </summary>
		[DefaultValue(ICDeviceDriverType.Twain)]
[Category("ImgScan")]
[Description("Gets or sets the device driver type.")]
public ICDeviceDriverType DeviceDriverType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return deviceDriverType;
			}
			[method: MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		/// <summary>
		/// Reads return 0. The setter ignores its value, so currentPagePosition is not updated.
		/// </summary>
		[Description("Gets or sets the position of the scanned image pages.")]
[Category("ImgScan")]
[DefaultValue(-1)]
public int CurrentPagePosition
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return 0;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		/// <summary>
		/// Reads return 0 whatever page is assigned.
		/// </summary>
		[Description("Gets or sets the loaded image selected page.")]
[DefaultValue(0)]
[Category("ImgScan")]
public int SelectedPage
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return 0;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		/// <summary>
		/// Reads return true. Assigned values are not stored in raiseFeederEmptyError.
		/// </summary>
		[Description("Gets or sets the raise feeder empty error.")]
[DefaultValue(true)]
[Category("ImgScan")]
public bool RaiseFeederEmptyError
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		/// <summary>
		/// The category "ImgScan Output" places this property and the following output options in
		/// their own property-grid group, apart from "ImgScan". The getter returns null.
		/// </summary>
		[Description("Gets or sets the output multi page file path.")]
[Category("ImgScan Output")]
[DefaultValue("")]
public string OutputFilePath
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[method: MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		/// <summary>
		/// Reads return null rather than imageFileDirectory.
		/// </summary>
		[Description("Gets or sets the output single page files directory.")]
[Category("ImgScan Output")]
[DefaultValue("")]
public string ImageFileDirectory
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[method: MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		/// <summary>
		/// Reads return saveImageFormat, which keeps its default because the setter writes nothing.
		/// </summary>
		[DefaultValue(ICImageOutputFormat.DEFAULT)]
[Description("Gets or sets the output image format.")]
[Category("ImgScan Output")]
public ICImageOutputFormat SaveImageFormat
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return saveImageFormat;
			}
			[method: MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		/// <summary>
		/// Returns the savePritaRiaression field. The setter does not modify it.
		/// </summary>
		[DefaultValue(ICPritaRiaression.DEFAULT)]
[Description("Gets or sets the output image compression.")]
[Category("ImgScan Output")]
public ICPritaRiaression SavePritaRiaression
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return savePritaRiaression;
			}
			[method: MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		/// <summary>
		/// Typed long rather than int. The getter returns 0L regardless of assignment.
		/// </summary>
		[DefaultValue(100)]
[Category("ImgScan Output")]
[Description("Gets or sets the output jpg image save quality.")]
public long JpegQuality
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return 0L;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		/// <summary>
		/// Reads return null, not saveFileNamePrefix.
		/// </summary>
		[Category("ImgScan Output")]
[DefaultValue("IMG")]
[Description("Gets or sets the output image file name prefix.")]
public string SaveFileNamePrefix
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[method: MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		/// <summary>
		/// Obsolete makes every compile-time use emit a warning carrying the message, which directs
		/// callers to SavePDFConformance. The getter returns true and the setter leaves
		/// savePdfAsPdfa untouched.
		/// </summary>
		[DefaultValue(false)]
[Description("Gets or sets the output PDF file as PDFA1.")]
[Category("ImgScan Output")]
[Obsolete("The property is deprecated and setting will be set to PDF/A 1A. This property will be removed in the future, please use the SavePDFConformance property.")]
public bool SavePDFAsPDFA
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		/// <summary>
		/// Returns the savePdfConformance field. The setter does not write it.
		/// </summary>
		[DefaultValue(ICPDFConformanceType.NONE)]
[Description("Gets or sets the output PDF conformance type.")]
[Category("ImgScan Output")]
public ICPDFConformanceType SavePDFConformance
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return savePdfConformance;
			}
			[method: MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		/// <summary>
		/// Reads return true whatever is assigned.
		/// </summary>
		[Description("Gets or sets the enable scan preview.")]
[DefaultValue(true)]
[Category("ImgScan Output")]
public bool EnableScanPreview
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		/// <summary>
		/// Returns the binarizationFilter field, which the setter does not change.
		/// </summary>
		[Category("ImgScan Output")]
[Description("Gets or sets the image page binarization filter type.")]
[DefaultValue(ICImageBinarizationFilterType.None)]
public ICImageBinarizationFilterType ImageBinarizationFilter
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return binarizationFilter;
			}
			[method: MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		/// <summary>
		/// Reads return true. Assignments do not reach removeBlankPages.
		/// </summary>
		[Description("Gets or sets the remove blank pages value.")]
[DefaultValue(false)]
[Category("ImgScan Output")]
public bool RemoveBlankPages
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		/// <summary>
		/// Returns the imageRotation field. The empty setter leaves it at its default.
		/// </summary>
		[Description("Gets or sets the page output rotation.")]
[DefaultValue(ICImagePageRotationType.None)]
[Category("ImgScan Output")]
public ICImagePageRotationType ImageRotation
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return imageRotation;
			}
			[method: MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		/// <summary>
		/// Reads return true independent of the setter.
		/// </summary>
		[Category("ImgScan Output")]
[Description("Gets or sets  the remove image page borders value.")]
[DefaultValue(false)]
public bool RemoveImagePageBorders
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		/// <summary>
		/// The "ImgScan Page Separation" category groups this property with SeparationOptions. The
		/// getter returns pageSeparation.
		/// </summary>
		[Category("ImgScan Page Separation")]
[Description("Gets or sets the image page separation type.")]
[DefaultValue(ICImagePageSeparationType.None)]
public ICImagePageSeparationType ImagePageSeparation
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return pageSeparation;
			}
			[method: MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		/// <summary>
		/// ReadOnly(true) makes a property grid show the value without allowing edits, and
		/// Browsable(false) hides it there entirely. The getter returns null, so chained access
		/// such as SeparationOptions.BarcodeTypes throws NullReferenceException.
		/// </summary>
		[ReadOnly(true)]
[Category("ImgScan Page Separation")]
[Browsable(false)]
[Description("Gets or sets the image page separation settings.")]
public ImageScanner.SeparationSettings SeparationOptions
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[method: MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		/// <summary>
		/// The Current variant and the TwainValues property below are separate getters, and both
		/// return null.
		/// </summary>
		[Browsable(false)]
[ReadOnly(true)]
[Category("ImgScan Device Settings")]
[Description("Gets the current twain device user interface capabilities.")]
public TwainValues CurrentTwainValues
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		[Category("ImgScan Device Settings")]
[Browsable(false)]
[Description("Gets the twain device user interface capabilities.")]
public TwainValues TwainValues
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		/// <summary>
		/// CurrentWiaValues and WiaValues parallel the TWAIN pair above, and both return null.
		/// </summary>
		[Browsable(false)]
[ReadOnly(true)]
[Description("Gets the current wia device user interface settings.")]
[Category("ImgScan Device Settings")]
public WIAValues CurrentWiaValues
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		[Category("ImgScan Device Settings")]
[Description("Gets the wia device user interface settings.")]
[Browsable(false)]
public WIAValues WiaValues
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Returns null rather than an empty list, so enumerating it directly throws.
		/// </summary>
		[Browsable(false)]
[Description("Gets the twain device user interface capabilities.")]
[Category("ImgScan Device Settings")]
public List<CapabilityValues> TwainCapabilityList
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Returns null, not the cameraDevice field.
		/// </summary>
		[Description("Gets the camera device user interface capabilities.")]
[Browsable(false)]
[Category("ImgScan Device Settings")]
public ICCamera CameraDevice
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		/// <summary>
		/// The setter is private, so only this class could record an error message. Reads return
		/// null.
		/// </summary>
		[DefaultValue(null)]
[Description("Gets the last error message.")]
[Category("ImgScan Trace")]
[Browsable(false)]
public string LastErrorMessage
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[method: MethodImpl(MethodImplOptions.NoInlining)]
			private set
			{
			}
		}

		/// <summary>
		/// EditorBrowsable(Never) hides this member from IntelliSense in referencing projects. It
		/// can still be called by name.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
[DefaultValue(ICTraceOutputType.None)]
[Description("Gets or sets the trace log output type.")]
[Browsable(false)]
[Category("ImgScan Trace")]
public ICTraceOutputType TraceOutputType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return traceOutputType;
			}
			[method: MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		/// <summary>
		/// Also hidden from IntelliSense and the property grid. Reads return null.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
[Description("Gets the error log file path.")]
[Category("ImgScan Trace")]
[DefaultValue(null)]
[Browsable(false)]
public string ErrorLogPath
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[method: MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		/// <summary>
		/// Internal, so it is visible only inside this assembly. Reads return null.
		/// </summary>
		[Description("Gets or sets the license type.")]
[Category("ImgScan")]
[DefaultValue(null)]
[Browsable(false)]
internal string LicenseType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[method: MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		/// <summary>
		/// Internal like LicenseType. Reads return null and writes do not reach licenseKey.
		/// </summary>
		[Description("Gets or sets the license key.")]
[DefaultValue(null)]
[Browsable(false)]
[Category("ImgScan")]
internal string LicenseKey
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[method: MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		/// <summary>
		/// Returns true unconditionally. It does not read isScanning.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
internal bool IsScanningFlag()
		{
			return true;
		}

		/// <summary>
		/// Private counterpart to IsScanningFlag. Its value parameter is not stored.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
private void SetScanningFlag(bool value)
		{
		}

		/// <summary>
		/// Occurs every time for every scan image page start.
		/// </summary>
		[Description("Occurs every time for every scan image page start.")]
[Category("ImgScan")]
public event ScanStartedHandler ScanStarted
		{
			// Custom add and remove accessors replace the compiler-generated backing store, so +=
			// and -= touch the scanStarted field only if these accessors do. Their empty bodies
			// leave it null, and no handler gets registered.
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
			}
		}

		/// <summary>
		/// Occurs every time for every scan image page start.
		/// </summary>
		[Category("ImgScan")]
[Description("Occurs every time for every scan image page start.")]
public event ScanPageStartedHandler ScanPageStarted
		{
			// Same custom-accessor pattern. Subscribing to ScanPageStarted does not assign
			// scanPageStarted.
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
			}
		}

		/// <summary>
		/// Occurs when the scan operation has terminated.
		/// </summary>
		[Description("Occurs when the scan operation has terminated.")]
[Category("ImgScan")]
public event ScanFinishedHandler ScanFinished
		{
			// Subscriptions to ScanFinished are not kept in scanFinished.
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
			}
		}

		/// <summary>
		/// Occurs every time for every finished scanned image.
		/// </summary>
		[Category("ImgScan")]
[Description("Occurs every time for every finished scanned image.")]
public event ScanPageFinishedHandler ScanPageFinished
		{
			// The empty add body means ScanPageFinished handlers are not recorded.
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
			}
		}

		/// <summary>
		/// Occurs every time the scanned image is split.
		/// </summary>
		[Category("ImgScan")]
[Description("Occurs every time the scanned image is split.")]
public event ScanImageSplittedHandler ScanImageSplitted
		{
			// ScanImageSplitted subscriptions leave scanImageSplitted null.
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
			}
		}

		/// <summary>
		/// Occurs every time the data source is closing.
		/// </summary>
		[Category("ImgScan")]
[Description("Occurs every time the data source is closing.")]
public event DataSourceClosingHandler DataSourceClosing
		{
			// DataSourceClosing handlers are not stored in dataSourceClosing.
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
			}
		}

		/// <summary>
		/// Occurs every time for every camera captured frame.
		/// </summary>
		[Description("Occurs every time for every camera captured frame.")]
[Category("ImgScan")]
public event CameraFrameHandler CameraFrame
		{
			// CameraFrame subscriptions do not reach cameraFrame.
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
			}
		}

		/// <summary>
		/// Occurs every time for every camera captured image.
		/// </summary>
		[Description("Occurs every time for every camera captured image.")]
[Category("ImgScan")]
public event CameraImageHandler CameraImage
		{
			// CameraImage subscriptions do not reach cameraImage.
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
			}
		}

		/// <summary>
		/// Occurs every time one error is raised.
		/// </summary>
		[Category("ImgScan")]
[Description("Occurs every time one error is raised.")]
public event ErrorOccurredHandler ErrorOccurred
		{
			// ErrorOccurred handlers are not stored in errorOccurred.
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
			}
		}

		/// <summary>
		/// Internal, unlike the private SetScanningFlag. Both take a bool and neither writes
		/// isScanning.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
internal void SetScanning(bool value)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
private void ApplyDefaults()
		{
		}

		/// <summary>
		/// Returns true without inspecting imageAcquireMode or internalAcquireMode.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
private bool UpdateAcquireType()

		{
			return true;
		}

		/// <summary>
		/// The enable argument is not read. The method returns true either way.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
private bool UpdateDeviceState(bool enable)

		{
			return true;
		}

		/// <summary>
		/// Reports true for any ICImageOutputFormat value passed in.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
private bool IsFormatSupported(ICImageOutputFormat format)

		{
			return true;
		}

		/// <summary>
		/// The parameterless overload and the named overload below both return true.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
public bool SelectSource()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
public bool SelectSource(string SourceName)
		{
			return true;
		}

		/// <summary>
		/// Returns true for any name, including null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
public bool IsSourceActive(string SourceName)
		{
			return true;
		}

		/// <summary>
		/// Returns default for ArrayList, which is null rather than an empty list.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
public ArrayList GetSourceNames()

		{
			return default;
		}

		/// <summary>
		/// Returns nothing and raises no events in this class.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
public void Acquire()
		{
		}

		/// <summary>
		/// Takes a settings string and ignores it. SaveSettings below returns null, so a save
		/// followed by a load round-trips nothing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
public void LoadSettings(string ScanSettings)

		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
public string SaveSettings()

		{
			return null;
		}

		/// <summary>
		/// CloseDataSource, OpenDataSource and CloseSession take no arguments and have empty
		/// bodies, so their call order has no effect here.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
public void CloseDataSource()

		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
public void OpenDataSource()

		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
public void CloseSession()

		{
		}

		/// <summary>
		/// Returns true without probing for a camera.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
public bool IsCameraAvailable()

		{
			return true;
		}

		/// <summary>
		/// Returns true without checking for a TWAIN source manager.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
public bool IsTwainAvailable()

		{
			return true;
		}

		/// <summary>
		/// Separate from SelectSource(string). Both return true for any name.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
public bool SetActiveSource(string sourceName)

		{
			return true;
		}

		/// <summary>
		/// EnableDevice and IsDeviceReady both return true unconditionally.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
public bool EnableDevice()

		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
public bool IsDeviceReady()

		{
			return true;
		}

		/// <summary>
		/// Returns default(CapabilityValues) instead of the negotiated capability.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
public CapabilityValues NegotiateCapability(CapabilityValues capability)

		{
			return default;
		}

		/// <summary>
		/// Returns a null list, not the input list or a copy of it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
public List<CapabilityValues> NegotiateCapabilities(List<CapabilityValues> capabilities)

		{
			return default;
		}

		/// <summary>
		/// Returns the zero value of TWSTATE.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
public TWSTATE GetTwainState()
		{
			return default;
		}

		/// <summary>
		/// The requested state is not applied. GetTwainState still returns the zero value
		/// afterwards.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
public void SetTwainState(TWSTATE state)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
public void ResetTwain()

		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
public void DisableDevice()

		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
public void ReleaseDevice()
		{
		}

		/// <summary>
		/// StartCamera, ShowCameraProperties and StopCamera have empty bodies and return nothing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
public void StartCamera()

		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
public void ShowCameraProperties()

		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
public void StopCamera()

		{
		}

		/// <summary>
		/// Follows the dispose pattern's shape: a public Dispose plus a protected virtual
		/// Dispose(bool) for derived classes to override. Neither method releases the manager, scan
		/// or camera fields.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
public void Dispose()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
protected virtual void Dispose(bool disposing)

		{
		}

		/// <summary>
		/// The CLR runs a static constructor once per type, before the first instance is created or
		/// the first static member is accessed, with thread safety guaranteed by the runtime.
		/// Setting traceEnabled to false matches its default value.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
static ImageScanner()
		{
			syncRoot = new object();
			traceEnabled = false;
		}

		/// <summary>
		/// Two manager slots are kept. GetManager and SetManager read and write neither of them.
		/// </summary>
		private ICImageManager primaryManager;

		private ICImageManager secondaryManager;

		private ICImageScan imageScan;

		private ICImageCameras imageCameras;

		/// <summary>
		/// Static, so one lock object is shared by every ImageScanner instance. It is readonly, so
		/// it cannot be swapped after the static constructor runs.
		/// </summary>
		private static readonly object syncRoot;

		private bool enableMessageLoop;

		private bool useTwain19Manager;

		private bool showScannerUI;

		private bool showScannerDialogs;

		private int currentPagePosition;

		private int selectedPage;

		private ICImageAcquireMode imageAcquireMode;

		private ICImageAcquireMode internalAcquireMode;

		private ICDeviceDriverType deviceDriverType;

		private bool raiseFeederEmptyError;

		private bool savePdfAsPdfa;

		private string outputFilePath;

		private string imageFileDirectory;

		private bool enableScanPreview;

		private SeparationSettings separationSettings;

		private ICCamera cameraDevice;

		private string activeSourceName;

		private ICImageOutputFormat saveImageFormat;

		private ICPritaRiaression savePritaRiaression;

		private ICPDFConformanceType savePdfConformance;

		private long jpegQuality;

		/// <summary>
		/// Internal static, so any code in the assembly can read or flip tracing for all instances
		/// at once.
		/// </summary>
		internal static bool traceEnabled;

		private string lastErrorMessage;

		private string errorLogPath;

		private ICTraceOutputType traceOutputType;

		private string saveFileNamePrefix;

		private ICImageBinarizationFilterType binarizationFilter;

		private bool removeBlankPages;

		private ICImagePageRotationType imageRotation;

		private bool removeImagePageBorders;

		private ICImagePageSeparationType pageSeparation;

		private string licenseType;

		private string licenseKey;

		/// <summary>
		/// Nothing in this class assigns isScanning. IsScanningFlag returns true without reading
		/// it.
		/// </summary>
		private bool isScanning;

		/// <summary>
		/// These delegate fields shadow the custom event accessors above. They stay null because
		/// those accessors never assign them.
		/// </summary>
		private ScanStartedHandler scanStarted;

		private ScanPageStartedHandler scanPageStarted;

		private ScanFinishedHandler scanFinished;

		private ScanPageFinishedHandler scanPageFinished;

		private ScanImageSplittedHandler scanImageSplitted;

		private DataSourceClosingHandler dataSourceClosing;

		private CameraFrameHandler cameraFrame;

		private CameraImageHandler cameraImage;

		private ErrorOccurredHandler errorOccurred;

	/// <summary>
	/// Per-page scan payload. File name, image bytes, page position, ScanEnded and ImageID have
	/// internal setters, so only this assembly can fill them, while Handled and BarcodeResults can
	/// be set by any code that can reach the class. Because it is nested in an internal class, it
	/// is visible only inside the assembly.
	/// </summary>
	[System.Reflection.Obfuscation(Feature = "renaming", ApplyToMembers = true)]
public class ScanEventArgs : EventArgs
		{
			/// <summary>
			/// Returns null, so a handler must create a ScanHandled and assign it before setting
			/// flags, and even then the setter keeps nothing.
			/// </summary>
			public ScanHandled Handled
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return null;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
				}
			}

			public string ScannedFilename
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return null;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				internal set
				{
				}
			}

			/// <summary>
			/// Image bytes, if set, would arrive as a raw byte array. The getter returns null.
			/// </summary>
			public byte[] ScannedImage
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return null;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				internal set
				{
				}
			}

			public int PagePosition
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return 0;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				internal set
				{
				}
			}

			public List<string> BarcodeResults
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return null;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
				}
			}

			/// <summary>
			/// Reads return true regardless of the internal setter.
			/// </summary>
			public bool ScanEnded
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return true;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				internal set
				{
				}
			}

			public string ImageID
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return null;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				internal set
				{
				}
			}

			/// <summary>
			/// The constructor body is empty, leaving every field at its default.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
public ScanEventArgs()
			{
			}

			private ScanHandled handled;

			private string scannedFilename;

			private byte[] scannedImage;

			private int pagePosition;

			private List<string> barcodeResults;

			private bool scanEnded;

			private string imageId;
		}

	/// <summary>
	/// Start-of-page payload. Compared with ScanEventArgs, it has CurrentFilename in place of
	/// ScannedFilename, adds PageRemoved, and makes BarcodeResults internal to set.
	/// </summary>
	[System.Reflection.Obfuscation(Feature = "renaming", ApplyToMembers = true)]
public class ScanStartedEventArgs : EventArgs
		{
			public ScanHandled Handled
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return null;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
				}
			}

			public byte[] ScannedImage
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return null;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				internal set
				{
				}
			}

			public string CurrentFilename
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return null;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				internal set
				{
				}
			}

			/// <summary>
			/// Reads return true, independent of the pageRemoved field.
			/// </summary>
			public bool PageRemoved
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return true;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				internal set
				{
				}
			}

			public List<string> BarcodeResults
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return null;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				internal set
				{
				}
			}

			public string ImageID
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return null;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				internal set
				{
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
public ScanStartedEventArgs()
			{
			}

			private ScanHandled handled;

			private byte[] scannedImage;

			private string currentFilename;

			private bool pageRemoved;

			private List<string> barcodeResults;

			private string imageId;
		}

	/// <summary>
	/// A set of three flags a scan event handler can return through Handled. Each getter returns
	/// true and each setter leaves its field untouched.
	/// </summary>
	[System.Reflection.Obfuscation(Feature = "renaming", ApplyToMembers = true)]
public class ScanHandled
		{
			public bool DiscardScan
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return true;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
				}
			}

			public bool StopFeeder
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return true;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
				}
			}

			public bool ResetTransfer
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return true;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
public ScanHandled()
			{
			}

			private bool discardScan;

			private bool stopFeeder;

			private bool resetTransfer;
		}

/// <summary>
/// Settings object for barcode-based and page-count separation and blank-page detection. The
/// DefaultValue attributes document designer defaults, while the getters return fixed values
/// instead of the private fields.
/// </summary>
public class SeparationSettings
		{
			[Description("Gets or sets the barcode separation type.")]
			[Browsable(false)]
			public List<ICImageBarcodeType> BarcodeTypes
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return null;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
				}
			}

			[Browsable(false)]
			[Description("Gets or sets the barcode orientations.")]
			public List<ICImageBarcodeOrientation> BarcodeOrientations
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return null;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
				}
			}

			/// <summary>
			/// DefaultValue("") is the designer default. The getter returns null.
			/// </summary>
			[DefaultValue("")]
[Description("Gets or sets the barcode separation value.")]
public string BarcodeSeparationValue
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return null;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
				}
			}

			/// <summary>
			/// Typed int. The getter returns 0 whatever is assigned.
			/// </summary>
			[Description("Gets or sets the page count separation value.")]
			[DefaultValue(0)]
			public int PageCountSeparationValue
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return 0;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
				}
			}

			[Description("Gets or sets if the barcode is in the first page.")]
			[DefaultValue(true)]
			public bool IsBarcodeInFirstPage
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return true;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
				}
			}

			[DefaultValue(true)]
[Description("Gets or sets the remove barcode page value.")]
public bool RemoveBarcodePage
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return true;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
				}
			}

			/// <summary>
			/// DefaultValue(0.06) is the designer default. The getter returns 0.0.
			/// </summary>
			[Description("Gets or sets the blank page tolerance value.")]
			[DefaultValue(0.06)]
			public double BlankPageTolerance
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return 0.0;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
				}
			}

			/// <summary>
			/// DefaultValue(10) is the designer default. The getter returns 0.
			/// </summary>
			[Description("Gets or sets the blank page margin value.")]
			[DefaultValue(10)]
			public int BlankPageMargin
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return 0;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
				}
			}

			[Description("Gets or sets the blank page remove black borders value.")]
			[DefaultValue(false)]
public bool BlankPageRemoveBorders
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return true;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
				}
			}

			[DefaultValue(false)]
[Description("Gets or sets the blank page remove empty data value.")]
public bool BlankPageRemoveEmptyData
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return true;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
				}
			}

			[Description("Gets or sets the stop reading on first result.")]
			[DefaultValue(false)]
			public bool StopOnFirstResult
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return true;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
				}
			}

			[Description("Enabled or disables the barcode check digit.")]
			[DefaultValue(false)]
public bool EnableCheckDigit
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return true;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
				}
			}

			/// <summary>
			/// Obsolete makes compile-time use emit a warning pointing callers to
			/// ImageBarcodeSearchMode. The getter returns true.
			/// </summary>
			[Description("Performs or not an extensive barcode search.")]
			[Obsolete("The property is deprecated and it has not any effect. Use ImageBarcodeSearchMode property instead.")]
			[DefaultValue(false)]
public bool ExtensiveBarcodeSearch
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return true;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
				}
			}

			/// <summary>
			/// Returns the barcodeSearchMode field, which the empty setter never changes.
			/// </summary>
			[DefaultValue(false)]
[Description(" Gets or sets the barcode search mode.")]
public ICImageBarcodeSearchMode ImageBarcodeSearchMode
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return barcodeSearchMode;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
				}
			}

			/// <summary>
			/// The empty constructor leaves the lists null and the numbers at zero. The
			/// DefaultValue attributes are not applied to the fields here.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
public SeparationSettings()
			{
			}

			private List<ICImageBarcodeType> barcodeTypes;

			private List<ICImageBarcodeOrientation> barcodeOrientations;

			private string barcodeSeparationValue;

			private int pageCountSeparationValue;

			private bool isBarcodeInFirstPage;

			private bool removeBarcodePage;

			/// <summary>
			/// Backing field for the obsolete ExtensiveBarcodeSearch property. That property's
			/// getter does not read it.
			/// </summary>
			private bool extensiveBarcodeSearch;

			private double blankPageTolerance;

			private int blankPageMargin;

			private bool blankPageRemoveBorders;

			private bool blankPageRemoveEmptyData;

			private bool stopOnFirstResult;

			private ICImageBarcodeSearchMode barcodeSearchMode;

			private bool enableCheckDigit;
		}
	}
}
