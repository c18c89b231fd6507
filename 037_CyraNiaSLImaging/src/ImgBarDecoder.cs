/*
 * Drives a remote barcode decoding service from a Silverlight control. It gathers read options,
 * sends them with an image source over a push connection, and turns the service's replies into
 * events and a result collection. Requests go out through a PushDataReceiver, and replies come
 * back through a PushDataProcessor whose four events are wired to the Processor_ handlers. When an
 * ImgEdit component with its own processor and receiver is attached, those are shared instead of
 * created. Every request carries securityValues, which the license setup started in the
 * constructor fills in. connectionStarted, set and cleared by the processor and receiver
 * callbacks, decides whether a read goes out on the open connection or starts a new one.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using CyraNia.SL.Imaging;
using CyraNia.Imaging.Contracts;
using System.Windows.Media;
using System.IO;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Diagnostics;
using CyraNia.Shared.ImgBarcodes;
using System.Collections.Generic;
using CyraNia.SL.Imaging.Messages;
using CyraNia.SL.Utilities;
using System.Net;

namespace CyraNia.SL.Imaging
{
	/// <summary>
	/// The barcode decoder control
	/// </summary>
	public partial class ImgBarDecoder : Control, IDisposable
	{
		#region Private fields

		/// <summary>
		/// Filled in OnApplyTemplate; a template without this part is rejected there with an
		/// exception.
		/// </summary>
		private Grid spImageBarReadContent;
		private Image imgImageBarReadHelp;
		/// <summary>
		/// Set when the processor reports the connection started, and cleared on connection end or
		/// on a receiver error. The read methods send on the existing receiver only while it is
		/// true; otherwise they build a new receiver.
		/// </summary>
		private bool connectionStarted;
		/// <summary>
		/// Either a receiver this control created or the one borrowed from the ImgEdit connection
		/// manager. Dispose releases a borrowed one without closing it.
		/// </summary>
		private PushDataReceiver PushReceiver;
		private PushDataProcessor Processor;
		/// <summary>
		/// True while Processor is one this control created itself. ConfigCore sets it false when
		/// it takes the ImgEdit processor, and ClearCoreService disposes the processor only while
		/// it is true.
		/// </summary>
		private bool standaloneProcessor = true;
		private bool wasDisposed;
		/// <summary>
		/// Stays null until ConfigSecurityValues runs. OpenConnection gives up without it, and the
		/// read methods spin until it exists.
		/// </summary>
		private ICSecurityValues securityValues;
		private CyraNia.LicenseConnection.Client _lClient;
		/// <summary>
		/// A new GUID per instance, written into securityValues.CallingIdentifier by
		/// ConfigSecurityValues.
		/// </summary>
		private string _imgBarDecoderComponentDataIdentifier;

		#endregion

	    #region Component type events

        /// <summary>
        /// Occurs every changed connection status.
        /// </summary>
        [
        Description("Occurs every changed connection status."),
        Category("ImgBarDecoder")
        ]
        public event ConnectionStatusChangedEventHandler ConnectionStatusChanged;

        /// <summary>
        /// Occurs on every barcode scan result.
        /// </summary>
        [
        Description("Occurs on every barcode scan result."),
        Category("ImgBarDecoder")
        ]
        public event ScanResultHandler ScanResult;

        /// <summary>
        /// Occurs when the barcode scan is finished.
        /// </summary>
        [
        Description("Occurs when the barcode scan is finished."),
        Category("ImgBarDecoder")
        ]
        public event ScanFinishedHandler ScanFinished;

        /// <summary>
        /// Occurs every time one error is raised.
        /// </summary>
        [
        Description("Occurs every time one error is raised."),
        Category("ImgBarDecoder")
        ]
        public event ErrorOccurredEventHandler ErrorOccurred;

        /// <summary>
        /// Occurs in every start process long work.
        /// </summary>
        [
        Description("Occurs in every start process long work."),
        Category("ImgBarDecoder")
        ]
        public event WorkingStartedEventHandler WorkingStarted;

        /// <summary>
        /// Occurs in every processed item long work.
        /// </summary>
        [
        Description("Occurs in every processed item long work."),
        Category("ImgBarDecoder")
        ]
        public event WorkingProgressEventHandler WorkingProgress;

        /// <summary>
        /// Occurs in every finished process long work.
        /// </summary>
        [
        Description("Occurs in every finished process long work."),
        Category("ImgBarDecoder")
        ]
        public event WorkingFinishedEventHandler WorkingFinished;

	    #endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the barcode decoder class.
		/// </summary>
		public ImgBarDecoder()
		{
			// Makes the runtime look up the default template keyed by this type; OnApplyTemplate
			// then searches that template for its named parts.
			DefaultStyleKey = typeof(ImgBarDecoder);

			this.Loaded += new RoutedEventHandler(ImgBarDecoder_Loaded);

            _imgBarDecoderComponentDataIdentifier = Guid.NewGuid().ToString();

            // License setup starts at construction, before the control loads, because every
            // request needs the security values it produces.
            ConfigLicense();
		}

		#endregion

		#region Loaded event

		/// <summary>
		/// Handles the Loaded event of the ImgBarDecoder control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
		protected void ImgBarDecoder_Loaded(object sender, RoutedEventArgs e)
		{
			this.FlowDirection = System.Windows.FlowDirection.LeftToRight;
			// Outside the designer the control is collapsed, so it takes no layout space at run
			// time and is seen only at design time.
			if (!Helper.IsInDesignMode)
				this.Visibility = System.Windows.Visibility.Collapsed;

			// Wires the processor events once the control is loaded, picking up an ImgEdit
			// component if one was already assigned.
			ConfigCore();
		}

		#endregion

		#region Draw UserControl

		/// <summary>
		/// Draw the control.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// The content grid is a required template part, so a template without it throws here.
			this.spImageBarReadContent = GetTemplateChild("spImageBarReadContent") as Grid;
			if (this.spImageBarReadContent == null)
				throw new Exception("Content: TemplateBinding was set though no XAML <spImageBarReadContent></spImageBarReadContent> part was defined in the control template.");

			// The help image part is optional and gets its picture from an embedded resource only
			// when it is present.
			this.imgImageBarReadHelp = GetTemplateChild("imgImageBarReadHelp") as Image;
			if (this.imgImageBarReadHelp != null)
				this.imgImageBarReadHelp.Source = Helper.GetResourceImage("CyraNia.SL.ImgBarDecoder", "ImageBarDecoder_Help.png");
		}

		/// <summary>
		/// On the imgedit commands invoked
		/// </summary>
		/// <param name="ICimgEdit"></param>
		/// <param name="Status"></param>
		private void imgEditCommands_Invoked(object ICimgEdit, ImgEdit.ICConnectionStatus Status)
		{
			// Only an editor connection error is acted on. ConfigCore is re-run so this control
			// rewires itself to whatever processor the editor holds at that moment.
			switch (Status)
			{
				case ImgEdit.ICConnectionStatus.ConnectionError:
					this.ConfigCore();
					break;
			}
		}
		#endregion

		#region Protected Service Events

		/// <summary>
		/// The pusher connection error
		/// </summary>
		/// <param name="ErrorDescription"></param>
		protected void Pusher_ConnectionError(string ErrorDescription)
		{
			// Cleared at once so the next read builds a fresh receiver. The error event itself is
			// queued onto the control's dispatcher rather than raised in the calling context.
			this.connectionStarted = false;

			this.Dispatcher.BeginInvoke(
			delegate
			{
				if (this.ErrorOccurred != null)
					this.ErrorOccurred(this, "ImageBarDecoder", "Private Void Pusher_ConnectionError", string.Format("Connection error: {0}", ErrorDescription));
			}
			);
		}

		/// <summary>
		/// The processor connection started
		/// </summary>
		/// <param name="obj"></param>
		protected void Processor_ConnectionStarted(MessageData obj)
		{
			this.connectionStarted = true;

			// The start message carries the server's files folder, which is stored for
			// ServerFilesFolder before listeners hear Connected.
			this.SetClientFilesFolder(obj.FolderFilesPath);

			if (this.ConnectionStatusChanged != null)
				this.ConnectionStatusChanged(this, ICConnectionStatus.Connected);
		}

		/// <summary>
		/// The processor connection ended
		/// </summary>
		protected void Processor_ConnectionEnded(object sender, EventArgs e)
		{
			// After NotConnected is reported the receiver is closed but the reference is kept; a
			// later read disposes and replaces it because connectionStarted is now false.
			this.connectionStarted = false;
			if (this.ConnectionStatusChanged != null)
				this.ConnectionStatusChanged(this, ICConnectionStatus.NotConnected);

			if (this.PushReceiver != null)
				this.PushReceiver.Close();
		}

		/// <summary>
		/// The processor connection ping
		/// </summary>
		protected void Processor_ConnectionPing(object sender, EventArgs e)
		{
			// A ping only surfaces as a ConnectionPing status; the connection state is not
			// changed.
			if (this.ConnectionStatusChanged != null)
				this.ConnectionStatusChanged(this, ICConnectionStatus.ConnectionPing);
		}

		/// <summary>
		/// The processor process information data
		/// </summary>
		/// <param name="obj"></param>
		protected void Processor_ProcessInformationData(MessageData obj)
		{
			switch (obj.ResponseInformationType)
			{
				case MessageData.InformationType.Error:
					// Errors are raised only when tagged as coming from the service or of unknown
					// product. On a processor shared with ImgEdit, error messages tagged with
					// other product types raise nothing here. WorkingFinished follows the error so
					// the long work is closed out as well.
					if (obj.ResponseProductType == MessageData.ProductType.Service ||
						obj.ResponseProductType == MessageData.ProductType.Unknown)
					{
						if (this.ErrorOccurred != null)
							this.ErrorOccurred(this, "ImageBarDecoder", obj.ErrorMethodName, obj.ErrorMessage);

						if (this.WorkingFinished != null)
							this.WorkingFinished(this);
					}

					break;
		 
				case MessageData.InformationType.SingleImage:
					// Each SingleImage message is either one decoded barcode or the end marker.
					// The numeric type and orientation are cast straight to this control's enums,
					// so 2048 becomes QRCODE and 270 becomes TopToBottom; Count is the length of
					// the text.
					if (!obj.ImageBarDecoderValues.BarcodeFinished)
					{
						BarcodesResult result = new BarcodesResult();
						result.SetText(obj.ImageBarDecoderValues.BarcodeResult);
						result.SetCount(obj.ImageBarDecoderValues.BarcodeResult.Length);
						result.SetBarcodeType((ImgBarDecoder.ICImageBarcodeType)obj.ImageBarDecoderValues.BarcodeResultType);
						result.SetBarcodeOrientation((ImgBarDecoder.ICImageBarcodeOrientation)obj.ImageBarDecoderValues.BarcodeResultOrientation);
						result.SetPage(obj.ImageBarDecoderValues.SelectedPage);
						result.SetZoneID(obj.ImageBarDecoderValues.ZoneID);

						// Stored before ScanResult fires, so a handler reading
						// ReadedBarcodesResults already finds it there. Progress then reports
						// ProcessedItem out of ProcessedTotal.
						this._barcodesResults.SetResult(result);
						if (this.ScanResult != null)
							this.ScanResult(this, result);

						if (this.WorkingProgress != null)
							this.WorkingProgress(this, obj.ImageBarDecoderValues.ProcessedTotal, obj.ImageBarDecoderValues.ProcessedItem);
					}
					else
					{
						// The end marker passes ErrorStatus as the Sucess argument together with
						// ErrorMessage. Progress is then reported at ProcessedTotal - 1, so a
						// total of 5 gives (5, 4), and WorkingFinished closes the work.
						if (this.ScanFinished != null)
							this.ScanFinished(this, obj.ErrorStatus, obj.ErrorMessage);

						if (this.WorkingProgress != null)
							this.WorkingProgress(this, obj.ImageBarDecoderValues.ProcessedTotal, obj.ImageBarDecoderValues.ProcessedTotal - 1);

						if (this.WorkingFinished != null)
							this.WorkingFinished(this);
					}
					break;
			}
		}

		#endregion

		#region ImageBar Component Properties

        /// <summary>
        /// Empty by default. StartReadingBarcodesByImgEdit copies the editor's URL into it while it
        /// is still empty.
        /// </summary>
        private string _webServicesURL = string.Empty;

        /// <summary>
        /// Gets or sets the image manager web service url.
        /// </summary>
        [
        Description("Gets or sets the image manager web service url."),
        Category("ImgBarDecoder Connection")
        ]
        public string WebServiceURL
        {
            get { return this._webServicesURL; }
            set { this._webServicesURL = value; }
        }

		/// <summary>
		/// Read by the parameterless ReadBarcodes, which closes, disposes and clears it after
		/// reading, so it must be assigned again before each such read.
		/// </summary>
		private FileStream _imageFileStream;

		/// <summary>
		/// Gets or sets the image file stream.
		/// </summary>
		[
		Description("Gets or sets the image file stream."),
		Category("ImgBarDecoder")
		]
		public FileStream ImageFileStream
		{
			get { return this._imageFileStream; }
			set { this._imageFileStream = value; }
		}


        /// <summary>
        /// Set only from the connection start message, so it stays null until the first connection
        /// has started.
        /// </summary>
        private string _serverFilesFolder;

        /// <summary>
        /// Gets the configured server files folder.
        /// </summary>
        [
        Description("Gets the configured server files folder."),
        Category("ImgBarDecoder")
        ]
        public string ServerFilesFolder
        {
            get { return this._serverFilesFolder; }
        }

        /// <summary>
        /// On set the client files folder
        /// </summary>
        /// <param name="ServerFilesFolder"></param>
        private void SetClientFilesFolder(string ServerFilesFolder)
        {
            this._serverFilesFolder = ServerFilesFolder;
        }

		/// <summary>
		/// Null means no selection. The read requests then send a new ICRectangle whose fields keep
		/// their default values.
		/// </summary>
		private SelectionRectangle _imagePageSelection;

		/// <summary>
		/// Gets or sets the image page selection rectangle.
		/// </summary>
		[
		Description("Gets or sets the image page selection rectangle."),
		Category("ImgBarDecoder")
		]
		public SelectionRectangle ImagePageSelection
		{
			get { return this._imagePageSelection; }
			set { this._imagePageSelection = value; }
		}

		/// <summary>
		/// Sent to the service cast by number to the shared page type. ImageBarcodeZones also makes
		/// the ImgEdit path send the page annotations.
		/// </summary>
		private ICImageBarcodePageType _imageBarcodePageType = ICImageBarcodePageType.SelectedPage;

		/// <summary>
		/// Gets or sets the image Barcode page read type.
		/// </summary>
		[
		DefaultValue(ICImageBarcodePageType.SelectedPage),
		Description("Gets or sets the image Barcode page read type."),
		Category("ImgBarDecoder")
		]
		public ICImageBarcodePageType ImageBarcodePageType
		{
			get { return this._imageBarcodePageType; }
			set { this._imageBarcodePageType = value; }
		}

		/// <summary>
		/// Used by the byte-array and server-file reads only; the ImgEdit path takes the editor's
		/// SelectedPage instead.
		/// </summary>
		private int _selectedPage = 0;

		/// <summary>
		/// Gets or sets the selected image page.
		/// </summary>
		[
		DefaultValue(0),
		Description("Gets or sets the selected image page."),
		Category("ImgBarDecoder")
		]
		public int SelectedPage
		{
			get { return this._selectedPage; }
			set { this._selectedPage = value; }
		}

		/// <summary>
		/// The getter returns null until something is assigned, while the setter turns a null value
		/// into an empty list. Either way, a null or empty list adds no types to the request.
		/// </summary>
		private List<ICImageBarcodeType> _imageBarcodeTypes = null;

		/// <summary>
		/// Gets the image barcode read types.
		/// </summary>
		[
		Description("Gets the image barcode read types."),
		Category("ImgBarDecoder")
		]
		public List<ICImageBarcodeType> ImageBarcodeTypes
		{
			get { return this._imageBarcodeTypes; }
			set 
			{ 
				if (value == null)
					this._imageBarcodeTypes = new List<ICImageBarcodeType>();
				else
					this._imageBarcodeTypes = value; 
			}
		}


		/// <summary>
		/// Follows the same null rule as the barcode types list: null is read as no orientations,
		/// and assigning null stores an empty list.
		/// </summary>
		private List<ICImageBarcodeOrientation> _imageBarcodeOrientations = null;

		/// <summary>
		/// Gets the image barcode read orientation.
		/// </summary>
		[
		Description("Gets the image barcode read orientation."),
		Category("ImgBarDecoder")
		]
		public List<ICImageBarcodeOrientation> ImageBarcodeOrientations
		{
			get { return this._imageBarcodeOrientations; }
			set 
			{
				if (value == null)
					this._imageBarcodeOrientations = new List<ICImageBarcodeOrientation>();
				else
					this._imageBarcodeOrientations = value; 
			}
		}

		private ImgEdit _imgEdit;

		/// <summary>
		/// Gets or sets the ImgEdit container component.
		/// </summary>
		[
		Description("Gets or sets the ImgEdit container component."),
		Category("ImgBarDecoder")
		]
		public ImgEdit ImgEditComponent
		{
			get { return this._imgEdit; }
			set 
			{ 
				// Assigning re-runs ConfigCore, which may swap Processor for the editor's
				// processor and subscribes to the editor's connection status.
				this._imgEdit = value;
				this.ConfigCore();
			}
		}

		/// <summary>
		/// This flag, EnableCheckDigit and ExtensiveSearch are copied unchanged into the decoder
		/// values of every read request.
		/// </summary>
		private bool _stopOnFirstResult = true;

		/// <summary>
		/// Gets the stop barcode read on first result.
		/// </summary>
		[
		Description("Gets the stop barcode read on first result."),       
		Category("ImgBarDecoder"),
		System.ComponentModel.DefaultValue(true)
		]
		public bool StopOnFirstResult
		{
			get { return this._stopOnFirstResult; }
			set { this._stopOnFirstResult = value; }
		}

        private bool _enableCheckDigit = false;

        /// <summary>
        /// Enabled or disables the barcode check digit.
        /// </summary>
        [
        Description("Enabled or disables the barcode check digit."),
        Category("ImgBarDecoder"),
        System.ComponentModel.DefaultValue(false)
        ]
        public bool EnableCheckDigit
        {
            get { return this._enableCheckDigit; }
            set { this._enableCheckDigit = value; }
        }

        private bool _extensiveSearch = false;

		/// <summary>
		/// Performs or not an extensive barcode search.
		/// </summary>
		[
		Description("Performs or not an extensive barcode search."),       
		Category("ImgBarDecoder"),
		System.ComponentModel.DefaultValue(false)
		]
		public bool ExtensiveSearch
		{
			get { return this._extensiveSearch; }
			set { this._extensiveSearch = value; }
		}


		/// <summary>
		/// Null before the first read and replaced by an empty collection at the start of each
		/// read. Processor_ProcessInformationData appends each decoded barcode to it.
		/// </summary>
		private BarcodesResultCollection _barcodesResults;

		/// <summary>
		/// Gets the image barcode read results.
		/// </summary>
		[
		Description("Gets the image barcode read results."),       
		Category("ImgBarDecoder"),
		System.ComponentModel.DefaultValue(null)
		]
		public BarcodesResultCollection ReadedBarcodesResults
		{
			get { return this._barcodesResults; }
		}

		#endregion

		#region ImageBar Component public method

		/// <summary>
		/// Opens the barcode connection service
		/// </summary>
		public void OpenConnection()
		{
			// Any earlier receiver is detached and disposed before a new one is made, so this
			// method leaves at most one receiver of its own.
			if (this.PushReceiver != null)
			{
				this.PushReceiver.ConnectionError -= new PushDataReceiver.ConnectionErrorDelegate(Pusher_ConnectionError);
				this.PushReceiver.Dispose();
				this.PushReceiver = null;
			}

			// The connection message cannot be built without the security values of the license
			// setup, so without them the connection fails.
			if (this.securityValues == null)
			{
				// Listeners see ConnectionError then NotConnected, and no receiver is created.
				if (this.ConnectionStatusChanged != null)
				{
					this.ConnectionStatusChanged(this, ICConnectionStatus.ConnectionError);
					this.ConnectionStatusChanged(this, ICConnectionStatus.NotConnected);
				}
				return;
			}

			// The opening message carries only the security values, with no image or read options.
			MessageData _OBJ = new MessageData
			{
				SecurityValues = this.securityValues
			};

			// The receiver gets the processor that will take the replies, the service URL, the
			// service name and the opening message.
			this.PushReceiver = new PushDataReceiver(this.Processor, this.WebServiceURL, "ImgBarDecoderDataService", _OBJ);
			this.PushReceiver.ConnectionError += new PushDataReceiver.ConnectionErrorDelegate(Pusher_ConnectionError);

			if (this.ConnectionStatusChanged != null)
				this.ConnectionStatusChanged(this, ICConnectionStatus.Connecting);

			// If Start throws, listeners see ConnectionError then NotConnected, the receiver is
			// disposed and dropped, and no exception leaves the method.
			try
			{
				this.PushReceiver.Start();
			}
			catch
			{
				if (this.ConnectionStatusChanged != null)
				{
					this.ConnectionStatusChanged(this, ICConnectionStatus.ConnectionError);
					this.ConnectionStatusChanged(this, ICConnectionStatus.NotConnected);
				}
				if (this.PushReceiver != null)
				{
					this.PushReceiver.Dispose();
					this.PushReceiver = null;
				}
			}
		}

		/// <summary>
		/// Close the barcode connection service
		/// </summary>
		public void CloseConnection()
		{
			// With no receiver nothing happens. The error handler is removed before the close
			// request goes out, so errors from the closing receiver no longer reach ErrorOccurred.
			if (this.PushReceiver != null)
			{
				this.PushReceiver.ConnectionError -= new PushDataReceiver.ConnectionErrorDelegate(Pusher_ConnectionError);

				MessageData _OBJ = new MessageData
				{
					SecurityValues = this.securityValues
				};

				// Requests are SOAP 1.2 messages with WS-Addressing, named by their action and
				// carrying MessageData serialized by a DataContractSerializer. Every request in
				// this class has this shape.
				Message request = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, "CloseImageBarDecoderService",
									_OBJ, new DataContractSerializer(typeof(MessageData)));
				PushReceiver.Send(request);

				// NotConnected is raised here without waiting for the processor's ConnectionEnded,
				// and any failure while closing the receiver is ignored.
				if (this.ConnectionStatusChanged != null)
					this.ConnectionStatusChanged(this, ICConnectionStatus.NotConnected);

				try
				{
					this.PushReceiver.Close();
				}
				catch (System.Exception)
				{
				}
			}
		}

		/// <summary>
		/// Reads the image page barcodes
		/// </summary>
		public void ReadBarcodes()
		{
			try
			{
				// The ImgEdit path wins whenever it is usable. CanReadBarcodesByImgEdit also
				// adopts the editor's receiver as a side effect of the check.
				if (this.CanReadBarcodesByImgEdit())
					this.StartReadingBarcodesByImgEdit();
				else
				{
					// Otherwise the whole ImageFileStream is read, with its length cast to int.
					// When the property is null nothing is sent and no event is raised.
					if (this.ImageFileStream != null)
					{
						byte[] imgSource;
						BinaryReader imgReader = new BinaryReader(this.ImageFileStream);

						imgSource = new byte[this.ImageFileStream.Length];
						imgSource = imgReader.ReadBytes((int)this.ImageFileStream.Length);

						// The reader and stream are closed and the property cleared before
						// sending, so the stream is used up by this call.
						imgReader.Close();
						this.ImageFileStream.Close();
						this.ImageFileStream.Dispose();
						this.ImageFileStream = null;

						this.ReadBarcodes(imgSource);
					}
				}

			}
			catch (System.Exception ex)
			{
				// Exceptions from either path are reported through ErrorOccurred and not rethrown.
				if (this.ErrorOccurred != null)
					this.ErrorOccurred(this, "ImageBarDecoder", "Public: ReadBarcodes", ex.Message);
			}
		}

		/// <summary>
		/// Reads the image page barcodes
		/// </summary>
		/// <paramref name="ImageSource">
		/// Represents the image file data in bytes format.
		/// </paramref>
		public void ReadBarcodes(byte[] ImageSource)
		{
			// A receiver left over from an ended connection is disposed, so the send below builds
			// a fresh one.
			if (!this.connectionStarted)
			{
				if (this.PushReceiver != null)
				{
					this.PushReceiver.Dispose();
					this.PushReceiver = null;
				}
			}

			// Spins on the calling thread until the license setup has created securityValues. It
			// stays null only if the license setup threw before reaching ConfigSecurityValues.
			do
			{
			}
			while (this.securityValues == null);

			// Each read starts a new collection, so results of earlier reads are dropped.
			this._barcodesResults = new BarcodesResultCollection();

			// Both option lists are always created, and stay empty when nothing was chosen.
			ICImageBarDecoderValues barCodeDecoderOPT = new ICImageBarDecoderValues();
			barCodeDecoderOPT.ImageBarcodeOrientations = new List<CyraNia.Shared.ImgBarcodes.ICImageBarcodeOrientation>();
			barCodeDecoderOPT.ImageBarcodeTypes = new List<CyraNia.Shared.ImgBarcodes.ICImageBarcodeType>();

			// Each value is cast by number to the shared enum, so the numbers of the two enum
			// definitions have to match.
			if (this._imageBarcodeOrientations != null)
			{
				if (this._imageBarcodeOrientations.Count > 0)
					foreach (ICImageBarcodeOrientation op in this._imageBarcodeOrientations)
						barCodeDecoderOPT.ImageBarcodeOrientations.Add((CyraNia.Shared.ImgBarcodes.ICImageBarcodeOrientation)op);
			}

			if (this._imageBarcodeTypes != null && this._imageBarcodeTypes.Count > 0)
				foreach (ICImageBarcodeType ty in this._imageBarcodeTypes)
					barCodeDecoderOPT.ImageBarcodeTypes.Add((CyraNia.Shared.ImgBarcodes.ICImageBarcodeType)ty);

			// Cast by number as well, so ImageBarcodeZones goes out as 3.
			barCodeDecoderOPT.ImageBarcodePageType = (CyraNia.Shared.ImgBarcodes.ICImageBarcodePageType)_imageBarcodePageType;
			barCodeDecoderOPT.SelectedPage = this.SelectedPage;

			// The rectangle is always sent; location and size are copied only when a selection is
			// set.
			barCodeDecoderOPT.SelectionRectangle = new ICRectangle();
			if (this._imagePageSelection != null)
			{
				barCodeDecoderOPT.SelectionRectangle.X = this._imagePageSelection.SelectionLocation.X;
				barCodeDecoderOPT.SelectionRectangle.Y = this._imagePageSelection.SelectionLocation.Y;
				barCodeDecoderOPT.SelectionRectangle.Width = this._imagePageSelection.SelectionSize.Width;
				barCodeDecoderOPT.SelectionRectangle.Height = this._imagePageSelection.SelectionSize.Height;
			}

			barCodeDecoderOPT.StopOnFirstResult = this._stopOnFirstResult;
            barCodeDecoderOPT.EnableCheckDigit = this._enableCheckDigit;
			barCodeDecoderOPT.ExtensiveSearch = this._extensiveSearch;

			// The image bytes travel in LoadImage, with PageCount 0 and ReadBarcodesEnabled set.
			MessageData _OBJ = new MessageData
			{
				ImageBarDecoderValues = barCodeDecoderOPT,
				ReadBarcodesEnabled = true,
				PageCount = 0,
				LoadImage = ImageSource,
				SecurityValues = this.securityValues
			};

			// On a live connection the options go as a ReadImageBarDecoderBarcodes request.
			// Otherwise the same message becomes the opening message of a new receiver, so the
			// read starts together with the connection.
			if (this.connectionStarted && this.PushReceiver != null)
			{
				Message request = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, "ReadImageBarDecoderBarcodes",
									_OBJ, new DataContractSerializer(typeof(MessageData)));

				PushReceiver.Send(request);

				if (this.WorkingStarted != null)
					this.WorkingStarted(this);
			}
			else
			{
				this.PushReceiver = new PushDataReceiver(this.Processor, this.WebServiceURL, "ImgBarDecoderDataService", _OBJ);
				this.PushReceiver.ConnectionError += new PushDataReceiver.ConnectionErrorDelegate(Pusher_ConnectionError);

				if (this.ConnectionStatusChanged != null)
					this.ConnectionStatusChanged(this, ICConnectionStatus.Connecting);

				try
				{
					this.PushReceiver.Start();

					if (this.WorkingStarted != null)
						this.WorkingStarted(this);
				}
				catch
				{
					// If Start throws, listeners see ConnectionError then NotConnected and the
					// receiver reference is dropped.
					if (this.ConnectionStatusChanged != null)
					{
						this.ConnectionStatusChanged(this, ICConnectionStatus.ConnectionError);
						this.ConnectionStatusChanged(this, ICConnectionStatus.NotConnected);
					}
					if (this.PushReceiver != null)
					{
						this.PushReceiver = null;
					}
				}
			}
        }

		/// <summary>
		/// Configures the data processor, sharing the ImgEdit connection when available.
		/// </summary>
		private void ConfigCore()
		{
			try
			{
				// Reset first; only the branch that takes the editor's processor sets it false.
				this.standaloneProcessor = true;

				// Removing the four handlers before adding them again keeps each one subscribed
				// once, however often ConfigCore runs. It also detaches them from a processor that
				// is about to be replaced.
				if (this.Processor != null)
				{
					this.Processor.ConnectionEnded -= new EventHandler(Processor_ConnectionEnded);
					this.Processor.ConnectionPing -= new EventHandler(Processor_ConnectionPing);
					this.Processor.ConnectionStarted -= new Action<MessageData>(Processor_ConnectionStarted);
					this.Processor.ProcessInformationData -= new Action<MessageData>(Processor_ProcessInformationData);
				}

				if (this._imgEdit == null)
				{
					// Without an editor, an existing processor is kept and one is created only
					// when none exists.
					if (this.Processor == null)
						this.Processor = new PushDataProcessor();
				}
				else
				{
					// Removing then adding keeps exactly one subscription to the editor's status
					// event, even across repeated calls.
					this._imgEdit.ConnectionStatusChanged -= new ImgEdit.ConnectionStatusChangedEventHandler(imgEditCommands_Invoked);
					this._imgEdit.ConnectionStatusChanged += new ImgEdit.ConnectionStatusChangedEventHandler(imgEditCommands_Invoked);

					if (this._imgEdit.ConnectionManager != null && this._imgEdit.ConnectionManager.DataProcessor != null)
					{
						// When the editor has a processor it replaces this control's processor.
						// The replaced one is not disposed here, and ClearCoreService later
						// disposes the held processor only when it is not shared.
						this.Processor = this._imgEdit.ConnectionManager.DataProcessor;
						this.standaloneProcessor = false;
					}
					else if (this.Processor == null)
						this.Processor = new PushDataProcessor();
				}

				// Processor is non-null at this point in every branch, so the handlers always
				// attach.
				this.Processor.ConnectionEnded += new EventHandler(Processor_ConnectionEnded);
				this.Processor.ConnectionPing += new EventHandler(Processor_ConnectionPing);
				this.Processor.ConnectionStarted += new Action<MessageData>(Processor_ConnectionStarted);
				this.Processor.ProcessInformationData += new Action<MessageData>(Processor_ProcessInformationData);
			}
			catch (System.Exception ex)
			{
				// Failures are reported through ErrorOccurred rather than thrown to the caller.
				if (this.ErrorOccurred != null)
					this.ErrorOccurred(this, "ImageBarDecoder", "Private: ConfigCore();", ex.Message);
			}
		}

		/// <summary>
		/// Determines whether the barcodes can be read through the ImgEdit component connection.
		/// </summary>
		/// <returns></returns>
		private bool CanReadBarcodesByImgEdit()
		{
			// Re-running ConfigCore first makes Processor and standaloneProcessor match the editor
			// as it is now.
			this.ConfigCore();

			if (this._imgEdit == null)
				return false;

			// Each check below returns false before PushReceiver is touched. The path needs the
			// editor's receiver, a shared processor and a loaded image with at least one page.
			PushDataReceiver editReceiver = null;
			if (this._imgEdit.ConnectionManager != null)
				editReceiver = this._imgEdit.ConnectionManager.DataReceiver;

			if (editReceiver == null || this.Processor == null)
				return false;

			if (this.standaloneProcessor)
				return false;

			if (this._imgEdit.ICActualImage == null)
				return false;

			if (this._imgEdit.ICActualImage.ImagePagesCount == 0)
				return false;

			// On success, a receiver of this control's own that differs from the editor's is
			// detached and disposed, and the editor's receiver is adopted.
			if (this.PushReceiver != null && this.PushReceiver != editReceiver)
			{
				this.PushReceiver.ConnectionError -= new PushDataReceiver.ConnectionErrorDelegate(Pusher_ConnectionError);
				this.PushReceiver.Dispose();
			}
			this.PushReceiver = editReceiver;

			return true;
		}

		/// <summary>
		/// Reads the barcodes of the image loaded in the ImgEdit component.
		/// </summary>
		private void StartReadingBarcodesByImgEdit()
		{
			// Without a URL of its own the control uses the editor's URL.
			if (string.IsNullOrEmpty(this._webServicesURL))
				this._webServicesURL = this._imgEdit.WebServiceURL;

			this._barcodesResults = new BarcodesResultCollection();

			// Spins until the license setup has produced securityValues, like the other read
			// paths.
			do
			{
			}
			while (this.securityValues == null);

			// The shared securityValues now carries the editor's connection identifier. Later
			// requests keep it until ConfigSecurityValues resets it to this control's own
			// identifier.
			this.securityValues.CallingIdentifier = this._imgEdit.ConnectionManager.ConnectionIdentifier;

			ICImageBarDecoderValues barCodeDecoderOPT = new ICImageBarDecoderValues();
			barCodeDecoderOPT.ImageBarcodeOrientations = new List<CyraNia.Shared.ImgBarcodes.ICImageBarcodeOrientation>();
			barCodeDecoderOPT.ImageBarcodeTypes = new List<CyraNia.Shared.ImgBarcodes.ICImageBarcodeType>();

			if (this._imageBarcodeOrientations != null)
			{
				if (this._imageBarcodeOrientations.Count > 0)
					foreach (ICImageBarcodeOrientation op in this._imageBarcodeOrientations)
						barCodeDecoderOPT.ImageBarcodeOrientations.Add((CyraNia.Shared.ImgBarcodes.ICImageBarcodeOrientation)op);
			}

			if (this._imageBarcodeTypes != null && this._imageBarcodeTypes.Count > 0)
				foreach (ICImageBarcodeType ty in this._imageBarcodeTypes)
					barCodeDecoderOPT.ImageBarcodeTypes.Add((CyraNia.Shared.ImgBarcodes.ICImageBarcodeType)ty);

			barCodeDecoderOPT.ImageBarcodePageType = (CyraNia.Shared.ImgBarcodes.ICImageBarcodePageType)_imageBarcodePageType;
			// The page comes from the editor, not from this control's SelectedPage property.
			barCodeDecoderOPT.SelectedPage = this._imgEdit.SelectedPage;

			barCodeDecoderOPT.SelectionRectangle = new ICRectangle();
			if (this._imagePageSelection != null)
			{
				barCodeDecoderOPT.SelectionRectangle.X = this._imagePageSelection.SelectionLocation.X;
				barCodeDecoderOPT.SelectionRectangle.Y = this._imagePageSelection.SelectionLocation.Y;
				barCodeDecoderOPT.SelectionRectangle.Width = this._imagePageSelection.SelectionSize.Width;
				barCodeDecoderOPT.SelectionRectangle.Height = this._imagePageSelection.SelectionSize.Height;
			}

			barCodeDecoderOPT.StopOnFirstResult = this._stopOnFirstResult;
			barCodeDecoderOPT.EnableCheckDigit = this._enableCheckDigit;
			barCodeDecoderOPT.ExtensiveSearch = this._extensiveSearch;

			ICOutputValues outputOPT = new ICOutputValues();
			// For zone reads the editor is refreshed with false, and the annotations of every
			// annotated page are sent as the zones in OutputValues.
			if (this._imageBarcodePageType == ICImageBarcodePageType.ImageBarcodeZones)
			{
				this._imgEdit.ImgEditRefresh(false);
				outputOPT.ImageAnnotationObjects = this.SetAnnotations();
			}

			MessageData _OBJ = new MessageData
			{
				ImageBarDecoderValues = barCodeDecoderOPT,
				SecurityValues = this.securityValues,
				OutputValues = outputOPT
			};

			// Sent on the editor's receiver with no connection check here; this path is reached
			// only after CanReadBarcodesByImgEdit returned true.
			Message request = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, "ReadImageBarDecoderBarcodesByImgEditComponent",
								_OBJ, new DataContractSerializer(typeof(MessageData)));

			PushReceiver.Send(request);

			if (this.WorkingStarted != null)
				this.WorkingStarted(this);
		}

        /// <summary>
        /// Sets the annotations.
        /// </summary>
        /// <returns></returns>
        private List<CyraNia.Imaging.Annotations.ICAnnotationObjects> SetAnnotations()
        {
            List<CyraNia.Imaging.Annotations.ICAnnotationObjects> lst = new List<CyraNia.Imaging.Annotations.ICAnnotationObjects>();

            CyraNia.Imaging.Annotations.ICAnnotationObjects annotationPage = null;

            // Only pages with at least one annotation contribute. Each adds its own annotation
            // collection with PageIndex set to its PagePosition, and the result is an empty list
            // when no page has any.
            foreach (CyraNia.Imaging.ICImage.ICImagePage icPg in this._imgEdit.ICActualImage.ImagePages)
            {
                if (icPg.ImageAnnotations != null && icPg.ImageAnnotations.Count > 0)
                {
                    annotationPage = new CyraNia.Imaging.Annotations.ICAnnotationObjects();
                    annotationPage = icPg.ImageAnnotations;
                    annotationPage.PageIndex = icPg.PagePosition;
                    lst.Add(annotationPage);
                }
            }
            return lst;
        }

        /// <summary>
        /// Clears the core service
        /// </summary>
        private void ClearCoreService()
		{
			// The handlers are removed in every case, the processor is disposed only when this
			// control owns it, and the field is cleared either way.
			if (this.Processor != null)
			{
				this.Processor.ConnectionEnded -= new EventHandler(Processor_ConnectionEnded);
				this.Processor.ConnectionPing -= new EventHandler(Processor_ConnectionPing);
				this.Processor.ConnectionStarted -= new Action<MessageData>(Processor_ConnectionStarted);
				this.Processor.ProcessInformationData -= new Action<MessageData>(Processor_ProcessInformationData);
				if (this.standaloneProcessor)
					this.Processor.Dispose();
				this.Processor = null;
			}
		}

		/// <summary>
		/// Configs the license.
		/// </summary>
		private void ConfigLicense()
		{
			// Under a debugger the security values arrive later through license client sign-in.
			// Otherwise they are read at once from the license file.
			if (Debugger.IsAttached)
			{
				try
				{
					int port = 4520;
					// The token joins this type's full name with a new GUID, so every instance
					// signs in with a different token.
					string token = "LIC_CHK_" + this.GetType().FullName + "_CUST_ID" + Guid.NewGuid().ToString("N");

					string server = "license-server.example";

					// UserJoined supplies the key and license. SignInFailed passes nulls, which
					// still creates securityValues, and an exception during setup leaves it null.
					_lClient = new CyraNia.LicenseConnection.Client(server, port, token, CyraNia.LicenseConnection.Client.UserType.SL_App);
					_lClient.SignedIn += new EventHandler<EventArgs>(m_LicenseClient_SignedIn);
					_lClient.SignInFailed += new EventHandler<CyraNia.LicenseConnection.ClientEventArgs>(m_LicenseClient_SignInFailed);
					_lClient.UserJoined += new EventHandler<CyraNia.LicenseConnection.MessageEventArgs>(m_LicenseClient_UserJoined);
					_lClient.SignIn();
				}
				catch
				{
					return;
				}
			}
			else
			{
				ValidateLicense();
			}
		}

        /// <summary>
        /// Reads the local license file and sets its contents
        /// as the license text of the component.
        /// </summary>
        private void ValidateLicense()
		{
			try
			{
				// keyPath stays null, and keyContent stays null when the file is missing.
				// ConfigSecurityValues runs in both cases, so securityValues exists afterwards.
				byte[] fileBuf = Helper.GetContentObject(new Uri("/redistributables/SilverlightImaging.license", UriKind.Relative));
				string keyPath = null;
				string keyContent = null;
				if (fileBuf != null)
				{
					keyContent = Helper.ToString(fileBuf);
				}
				this.ConfigSecurityValues(keyPath, keyContent);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Handles the UserJoined event of the m_LicenseClient control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="CyraNia.LicenseConnection.MessageEventArgs"/> instance containing the event data.</param>
		protected void m_LicenseClient_UserJoined(object sender, CyraNia.LicenseConnection.MessageEventArgs e)
		{
			// The first message item becomes the digital key and the second the digital license.
			this.ConfigSecurityValues(e.Message.Data[0], e.Message.Data[1]);
		}

		/// <summary>
		/// Handles the SignedIn event of the m_LicenseClient control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		protected void m_LicenseClient_SignedIn(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Handles the SignInFailed event of the m_LicenseClient control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="CyraNia.LicenseConnection.ClientEventArgs"/> instance containing the event data.</param>
		protected void m_LicenseClient_SignInFailed(object sender, CyraNia.LicenseConnection.ClientEventArgs e)
		{
			this.ConfigSecurityValues(null, null);
		}

		/// <summary>
		/// Configs the security values.
		/// </summary>
		/// <param name="DigitalKey">The digital key.</param>
		/// <param name="DigitalLicense">The digital license.</param>
		private void ConfigSecurityValues(string DigitalKey, string DigitalLicense)
		{
			// Created once; later calls overwrite its fields in place.
			if (this.securityValues == null)
				this.securityValues = new ICSecurityValues();

			// The public key is the 31 characters starting at the last ", PublicKeyToken=" marker
			// of the assembly's full name, marker included.
			string assemblyDataDigitalKeyToken = this.GetType().Assembly.FullName;
			int publicKeyStartIndex = assemblyDataDigitalKeyToken.LastIndexOf(", PublicKeyToken=");
			string publicKey = assemblyDataDigitalKeyToken.Substring(publicKeyStartIndex, 31);

			this.securityValues.CallingAssembly = this.GetType().ToString();
			this.securityValues.DigitalKey = DigitalKey;
			this.securityValues.DigitalLicense = DigitalLicense;
			this.securityValues.Publickey = publicKey;
			// The identifier goes back to this instance's GUID, replacing any editor identifier
			// set by StartReadingBarcodesByImgEdit.
			this.securityValues.CallingIdentifier = this._imgBarDecoderComponentDataIdentifier;
			this.securityValues.IsDebuggerAttached = Debugger.IsAttached;
		}

		/// <summary>
		/// Read an image page barcode
		/// </summary>
		/// <param name="ImageFileStream">
		/// Represents the image file data in bytes format.
		/// </param>
		public void ReadBarcodes(FileStream ImageFileStream)
		{
			try
			{
				// A null stream reaches the catch below and is reported through ErrorOccurred as
				// "File not found!!!". A non-null stream is read whole, then closed and disposed,
				// so the caller's stream is used up.
				if (ImageFileStream != null)
				{
					byte[] imgSource;
					BinaryReader imgReader = new BinaryReader(ImageFileStream);

					imgSource = new byte[ImageFileStream.Length];
					imgSource = imgReader.ReadBytes((int)ImageFileStream.Length);

					imgReader.Close();
					ImageFileStream.Close();
					ImageFileStream.Dispose();
					ImageFileStream = null;

					// Clearing the parameter only affects the local copy; the bytes then go
					// through the byte-array read.
					this.ReadBarcodes(imgSource);
				}
				else
					throw new Exception("File not found!!!"); 
			}
			catch (System.Exception ex)
			{
				if (this.ErrorOccurred != null)
					this.ErrorOccurred(this, "ImageBarDecoder", "Public: ReadBarcodes", ex.Message);
			}
		}

		/// <summary>
		/// Reads the barcodes
		/// </summary>
		/// <param name="ServerFilePath">
		/// Represents the remote file path.
		/// </param>
		public void ReadBarcodes(string ServerFilePath)
		{
			// Works like the byte-array read, but the file already lies on the server.
			// RemoteFilePath replaces the image bytes, and a live connection uses the
			// ReadImageBarDecoderBarcodesByClientFilesFolder action.
			if (!this.connectionStarted)
			{
				if (this.PushReceiver != null)
				{
					this.PushReceiver.Dispose();
					this.PushReceiver = null;
				}
			}

			// Spins until the license setup has produced securityValues.
			do
			{
			}
			while (this.securityValues == null);

			this._barcodesResults = new BarcodesResultCollection();

			ICImageBarDecoderValues barCodeDecoderOPT = new ICImageBarDecoderValues();
			barCodeDecoderOPT.ImageBarcodeOrientations = new List<CyraNia.Shared.ImgBarcodes.ICImageBarcodeOrientation>();
			barCodeDecoderOPT.ImageBarcodeTypes = new List<CyraNia.Shared.ImgBarcodes.ICImageBarcodeType>();

			if (this._imageBarcodeOrientations != null)
			{
				if (this._imageBarcodeOrientations.Count > 0)
					foreach (ICImageBarcodeOrientation op in this._imageBarcodeOrientations)
						barCodeDecoderOPT.ImageBarcodeOrientations.Add((CyraNia.Shared.ImgBarcodes.ICImageBarcodeOrientation)op);
			}

			if (this._imageBarcodeTypes != null && this._imageBarcodeTypes.Count > 0)
				foreach (ICImageBarcodeType ty in this._imageBarcodeTypes)
					barCodeDecoderOPT.ImageBarcodeTypes.Add((CyraNia.Shared.ImgBarcodes.ICImageBarcodeType)ty);

			barCodeDecoderOPT.ImageBarcodePageType = (CyraNia.Shared.ImgBarcodes.ICImageBarcodePageType)_imageBarcodePageType;
			barCodeDecoderOPT.SelectedPage = this.SelectedPage;

			barCodeDecoderOPT.SelectionRectangle = new ICRectangle();
			if (this._imagePageSelection != null)
			{
				barCodeDecoderOPT.SelectionRectangle.X = this._imagePageSelection.SelectionLocation.X;
				barCodeDecoderOPT.SelectionRectangle.Y = this._imagePageSelection.SelectionLocation.Y;
				barCodeDecoderOPT.SelectionRectangle.Width = this._imagePageSelection.SelectionSize.Width;
				barCodeDecoderOPT.SelectionRectangle.Height = this._imagePageSelection.SelectionSize.Height;
			}


			barCodeDecoderOPT.StopOnFirstResult = this._stopOnFirstResult;
            barCodeDecoderOPT.EnableCheckDigit = this._enableCheckDigit;
			barCodeDecoderOPT.ExtensiveSearch = this._extensiveSearch;

			MessageData _OBJ = new MessageData
			{
				ImageBarDecoderValues = barCodeDecoderOPT,
				ReadBarcodesEnabled = true,
				PageCount = 0,
				RemoteFilePath = ServerFilePath,
				SecurityValues = this.securityValues
			};

			#region Comunication Test
			// Live connection sends the request, otherwise the message opens a new receiver,
			// exactly as in the byte-array read.
			if (this.connectionStarted && this.PushReceiver != null)
			{
				Message request = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, "ReadImageBarDecoderBarcodesByClientFilesFolder",
									_OBJ, new DataContractSerializer(typeof(MessageData)));

				PushReceiver.Send(request);

				if (this.WorkingStarted != null)
					this.WorkingStarted(this);
			}
			else
			{
				this.PushReceiver = new PushDataReceiver(this.Processor, this.WebServiceURL, "ImgBarDecoderDataService", _OBJ);
				this.PushReceiver.ConnectionError += new PushDataReceiver.ConnectionErrorDelegate(Pusher_ConnectionError);

				if (this.ConnectionStatusChanged != null)
					this.ConnectionStatusChanged(this, ICConnectionStatus.Connecting);

				try
				{
					this.PushReceiver.Start();

					if (this.WorkingStarted != null)
						this.WorkingStarted(this);
				}
				catch
				{
					if (this.ConnectionStatusChanged != null)
					{
						this.ConnectionStatusChanged(this, ICConnectionStatus.ConnectionError);
						this.ConnectionStatusChanged(this, ICConnectionStatus.NotConnected);
					}
					if (this.PushReceiver != null)
					{
						this.PushReceiver = null;
					}
				}
			}
			#endregion
		}

		/// <summary>
		/// Reads the barcodes
		/// </summary>
		/// <param name="ImageUri">
		/// Represents the image remote file path.
		/// </param>
		public void ReadBarcodes(Uri ImageUri)
		{
			try
			{
				// The download is asynchronous. Only errors while starting it are caught here;
				// later failures arrive in WebClient_OpenReadCompleted.
				WebClient wb = new WebClient();
				wb.OpenReadCompleted += new OpenReadCompletedEventHandler(WebClient_OpenReadCompleted);
				wb.OpenReadAsync(ImageUri);
			}
			catch (System.Exception ex)
			{
				if (this.ErrorOccurred != null)
					this.ErrorOccurred(this, "ImageBarDecoder", "Public: ReadBarcodes", ex.Message);
			}
		}
       
		/// <summary>
		/// Process the results of an asynchronous open request.
		/// </summary>
		/// <param name="sender"></param>
		/// <param Name="e"></param>
		private void WebClient_OpenReadCompleted(object sender, OpenReadCompletedEventArgs e)
		{
			// The handler first unsubscribes itself from the WebClient that raised it.
			byte[] imgSource;
			(sender as WebClient).OpenReadCompleted -= new OpenReadCompletedEventHandler(WebClient_OpenReadCompleted);

			string File, Message;
			// On success the whole downloaded stream is read and handed to the byte-array read. On
			// failure the inner exception's message is preferred when there is one.
			if (e.Error == null)
			{
				BinaryReader imgReader = new BinaryReader(e.Result);

				imgSource = new byte[e.Result.Length];
				imgSource = imgReader.ReadBytes((int)e.Result.Length);

				imgReader.Close();
				this.ReadBarcodes(imgSource);
			}
			else
			{
				File = "Public: ReadBarcodes(Uri ImageUri)";
				Message = (e.Error.InnerException ?? e.Error).Message;
				if (this.ErrorOccurred != null)
					this.ErrorOccurred(this, "ImageBarDecoder", File, Message);

			}

			// Cancellation is reported as "Connection aborted", separately from the error branch
			// above.
			if (e.Cancelled)
			{
				File = "Public: ReadBarcodes(Uri ImageUri)";
				Message = "Connection aborted";
				if (this.ErrorOccurred != null)
					this.ErrorOccurred(this, "ImageBarDecoder", File, Message);
			}
		}

		/// <summary>
		/// Abort the current barcode read process
		/// </summary>
		public void AbortBarcodeRead()
		{
			// Only a live connection of this control gets the abort request; otherwise the call
			// does nothing.
			if (this.connectionStarted && this.PushReceiver != null)
			{
				MessageData _OBJ = new MessageData
				{
					SecurityValues = this.securityValues
				};

				Message request = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, "AbortImageBarDecoderService",
					_OBJ, new DataContractSerializer(typeof(MessageData)));

				PushReceiver.Send(request);
			}
		}

		#endregion

		#region IDisposable Members

		/// <summary>
		/// Implements the Dispose method of the IDisposable 
		/// interface. Used to clean up unmanaged resources.
		/// </summary>
		public void Dispose()
		{
			// Repeated calls return at once after the first one.
			if (this.wasDisposed)
				return;

			// The abort goes out first, while the receiver still exists.
			this.AbortBarcodeRead();

			try
			{
				this.Loaded -= new RoutedEventHandler(ImgBarDecoder_Loaded);

				if (this._imageBarcodeTypes != null)
				{
					this._imageBarcodeTypes.Clear();
					this._imageBarcodeTypes = null;
				}
				if (this._imageBarcodeOrientations != null)
				{
					this._imageBarcodeOrientations.Clear();
					this._imageBarcodeOrientations = null;
				}
                if (this._imgEdit != null)
                {
                    this._imgEdit.ConnectionStatusChanged -= new ImgEdit.ConnectionStatusChangedEventHandler(imgEditCommands_Invoked);
                    // A receiver borrowed from the editor is only released, not closed, so the
                    // editor's connection stays open.
                    if (this._imgEdit.ConnectionManager != null && this.PushReceiver == this._imgEdit.ConnectionManager.DataReceiver)
                        this.PushReceiver = null;
                    this._imgEdit = null;
                }

				// A receiver of this control's own is detached, closed with errors ignored, then
				// disposed.
				if (this.PushReceiver != null)
				{
					this.PushReceiver.ConnectionError -= new PushDataReceiver.ConnectionErrorDelegate(Pusher_ConnectionError);

					#region Close barcode service

					try
					{
						this.PushReceiver.Close();
					}
					catch { }

					this.PushReceiver.Dispose();
					this.PushReceiver = null;

					#endregion
				}

				// The license client exists only when a debugger was attached at construction; it
				// is signed out if it is signed in.
				if (Debugger.IsAttached)
				{
					if (this._lClient != null)
					{
						this._lClient.SignedIn -= new EventHandler<EventArgs>(m_LicenseClient_SignedIn);
						this._lClient.SignInFailed -= new EventHandler<CyraNia.LicenseConnection.ClientEventArgs>(m_LicenseClient_SignInFailed);
						this._lClient.UserJoined -= new EventHandler<CyraNia.LicenseConnection.MessageEventArgs>(m_LicenseClient_UserJoined);

						if (this._lClient.IsSignedIn)
							this._lClient.SignOut();

						this._lClient = null;
					}
				}

				// The processor is disposed last, after the receiver that feeds it. When it is the
				// ImgEdit processor, the shared one is left to the editor.
				this.ClearCoreService();
			}
			catch (System.Exception ex)
			{
				// Failures while cleaning up are reported, not thrown.
				if (this.ErrorOccurred != null)
					this.ErrorOccurred(this, "ImageBarDecoder", "Public: Dispose();", ex.Message);

			}

			// Set after the catch, so the control counts as disposed even when cleanup failed part
			// way.
			this.wasDisposed = true; 
		}

		#endregion

	}
}
