using System;
using System.IO;
using System.Reflection;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using CyraNia.Imaging;
using CyraNia.Environment;
using CyraNia.WPF.Utilities;

namespace CyraNia.WPF.Imaging
{
	#region -------------------------------ImgBarCoder----------------------------------
	[LicenseProvider(typeof(ImgBarCoder.ImgBarCoderLicenseProvider))]
	public partial class ImgBarCoder : Control
	{
		private Grid mGridMain;
		private System.Windows.Controls.Image mImage;
		private ICImageManager mImageManager;
		private ICImageBarCoder mBarCoder;

		String mOutputFileName = string.Empty;
		String mHeaderValue = string.Empty;
		String mBarcodeValue = string.Empty;
		String mEncodedValue = string.Empty;

		Boolean mShowFooter = true;
		Boolean mShowHeader = false;

		String mManufacturerCode = "";

		CyraNia.WPF.ImgBarCoder.ICImageBarcodeType mEncodeBarcodeType;
		CyraNia.WPF.ImgBarCoder.ICImageOutputFormat mEncodeBarcodeOutputFormat;
		CyraNia.WPF.ImgBarCoder.ICImageOutputType mEncodeBarcodeOutputType;
		CyraNia.WPF.ImgBarCoder.ICPritaRiaression mEncodeBarcodeOutputCompression = CyraNia.WPF.ImgBarCoder.ICPritaRiaression.NONE;

		bool IsValidBarcodeResult = false;
		BarcodeResult baResult;

		System.Windows.Media.Color mForeColor = System.Windows.Media.Colors.Black;
		System.Windows.Media.Color mBackColor = System.Windows.Media.Colors.White;
		int mWidth = 400;
		int mHeight = 200;

		internal static bool InternalEnableMethod = false;
		private new License License = null;

		private string mExceptionMessage;

		private CyraNia.WPF.ImgBarCoder.ICTraceOutputType mErrorTraceOutputType = CyraNia.WPF.ImgBarCoder.ICTraceOutputType.None;
		private string mErrorFilePath = null;

		private bool mEnableAsynchronousWork;

		#region ------------------------------Constructor and Destructor-----------------------------
		static ImgBarCoder()
		{
            // This OverrideMetadata call tells the system that this element wants to provide a style that is different than its base class.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ImgBarCoder), new FrameworkPropertyMetadata(typeof(ImgBarCoder)));
        }

        /// <summary>
        /// Initialize the Control
        /// </summary>
        public ImgBarCoder()
        {
            this.DefaultStyleKey = typeof(ImgBarCoder);
            this.Loaded += this.ControlLoaded;


			// The field holds a random GUID string from construction onwards.
			mExceptionMessage = System.Guid.NewGuid().ToString();
			// Validate calls ImgBarCoderLicenseProvider.GetLicense, which also sets
			// InternalEnableMethod, so this line has to come before the check below.
			License = System.ComponentModel.LicenseManager.Validate(typeof(ImgBarCoder), this);
			// Registration shows the CPU key code unless a licence is present that includes the
			// BARCODE8 product.
			if (!LicenseInstance.LicensePresent || !LicenseInstance.Products.Contains("BARCODE8"))
			{
				Registration = CyraNia.Environment.LicenseInstance.CPUKeyCode;
			}
			else
			{
				Registration = "LicensedTo=www.dorrenex.com";
			}

			// Only runs when the provider reported runtime usage; in other usage modes
			// mImageManager and mBarCoder stay null and the encode methods cannot be used.
			if (!InternalEnableMethod)
			{
				this.InitializeObject();
			}

		}

        /// <summary>
        /// Free all the resources used by the control.
        /// </summary>
        public void Dispose()
        {
            // Disposes the licence and closes the image manager; SuppressFinalize follows the
            // usual dispose pattern.
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Free the resources used by the control.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.License != null)
                {
                    this.License.Dispose();
                    this.License = null;
                }

                if (this.mImageManager != null)
                {
                    // The manager is closed before it is disposed, then set to null so a second
                    // Dispose call does nothing.
                    this.mImageManager.Close();
                    this.mImageManager.Dispose();
                    this.mImageManager = null;
                }

            }

        }
        #endregion Constructor and Destructor

		/// <summary>
		/// Control is Loaded Event
		/// </summary>
		private void ControlLoaded(object sender, RoutedEventArgs e)
		{
			this.FlowDirection = FlowDirection.LeftToRight;
			if (!Helper.IsInDesignMode)
			{
				// At run time the control hides itself once loaded; it stays visible only in the
				// designer.
				this.Visibility = Visibility.Collapsed;
			}
		}

        /// <summary>
        /// Handle the Control Template loading
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            //Handle Layout Area
            this.mGridMain = this.GetTemplateChild("MainLayout") as Grid;
            // MainLayout is required and a template without it throws; PART_Image is optional and
            // only gets a splash image when it is present.
            if (this.mGridMain == null)
                throw (new Exception("Missing Required Template Parts"));

			//Handle Image Area
			this.mImage = this.GetTemplateChild("PART_Image") as System.Windows.Controls.Image;
			if (this.mImage != null)
			{
				this.mImage.Source = Helper.GetResourceImage("ImgBarCoder.ImgSplashScreenLarge.png", "CyraNia.WPF.ImgBarCoder.dll");
			}
		}

		/// <summary>
		/// ImgBarCoder - Gets or sets the method behavior (true: Asynchronous Mode, false: Syncronous Mode)
		/// </summary>
		[Category("ImgBarCoder")]
		[Browsable(false)]
		[Description("Enables or disables the asynchronous background Work.")]
		[DefaultValue(true)]
		[Obsolete("This property is deprecated and it will be removed in a future version. Please use the async methods instead.")]
		public bool EnableAsynchronousWork
		{
			get
			{
				return this.mEnableAsynchronousWork;
			}
			set
			{
				this.mEnableAsynchronousWork = value;
			}
		}

		/// <summary>
		/// ImgBarCoder - Gets or sets the string value to encode
		/// </summary>
		[Description("Gets or sets the string value to encode.")]
		[DefaultValue("")]
		[Category("ImgBarCoder")]
		public String BarcodeValue
		{
			get
			{
				return this.mBarcodeValue;
			}
			set
			{
				this.mBarcodeValue = value;
				IsValidBarcodeResult = false;
			}
		}

		/// <summary>
		/// ImgBarCoder - Gets or sets the string image barcode header value
		/// </summary>
		[Description("Gets or sets the string image barcode header value.")]
		[DefaultValue("")]
		[Category("ImgBarCoder")]
		public String HeaderValue
		{
			get
			{
				return this.mHeaderValue;
			}
			set
			{
				this.mHeaderValue = value;
			}
		}

		/// <summary>
		/// ImgBarCoder - Gets the binary barcode encoded value
		/// </summary>
		[Description("Gets the binary barcode encoded value.")]		
		[Browsable(false)]
		[Category("ImgBarCoder")]		
		public String EncodedValue
		{
			get
			{
				return this.mEncodedValue;
			}
		}

		/// <summary>
        /// ImgBarCoder - Gets or sets the barcode image output type
		/// </summary>
        [Description("Gets or sets the barcode image output type.")]
		[DefaultValue(CyraNia.WPF.ImgBarCoder.ICImageOutputType.File)]
		[Category("ImgBarCoder")]
        public CyraNia.WPF.ImgBarCoder.ICImageOutputType EncodeBarcodeOutputType
		{
			get
			{
				return this.mEncodeBarcodeOutputType;
			}
			set
			{
				this.mEncodeBarcodeOutputType = value;
			}
		}
		
		/// <summary>
        /// ImgBarCoder - Gets or sets the barcode image output format
		/// </summary>
        [Description("Gets or sets the barcode image output format.")]
		[DefaultValue(CyraNia.WPF.ImgBarCoder.ICImageOutputFormat.DEFAULT)]
		[Category("ImgBarCoder")]
        public CyraNia.WPF.ImgBarCoder.ICImageOutputFormat EncodeBarcodeOutputFormat
		{
			get
			{
				return this.mEncodeBarcodeOutputFormat;
			}
			set
			{
				this.mEncodeBarcodeOutputFormat = value;
			}
		}

		/// <summary>
        /// ImgBarCoder - Gets or sets the barcode image output compression
		/// </summary>
        [DefaultValue(CyraNia.WPF.ImgBarCoder.ICPritaRiaression.NONE)]
        [Description("Gets or sets the barcode image output compression.")]
		[Category("ImgBarCoder")]
        public CyraNia.WPF.ImgBarCoder.ICPritaRiaression EncodeBarcodeOutputCompression
		{
			get
			{
				return this.mEncodeBarcodeOutputCompression;
			}
			set
			{
				this.mEncodeBarcodeOutputCompression = value;
			}
		}

		/// <summary>
        /// ImgBarCoder - Gets or sets the barcode type to encode
		/// </summary>
        [Description("Gets or sets the barcode type to encode.")]
		[Category("ImgBarCoder")]
		[DefaultValue(CyraNia.WPF.ImgBarCoder.ICImageBarcodeType.CODE128)]
        public CyraNia.WPF.ImgBarCoder.ICImageBarcodeType EncodeBarcodeType
		{
			get
			{
				return this.mEncodeBarcodeType;
			}
			set
			{
				this.mEncodeBarcodeType = value;
			}
		}

		/// <summary>
        /// ImgBarCoder - Gets the created barcode encode result
		/// </summary>
		[Browsable(false)]
		[Category("ImgBarCoder")]
		[Description("Gets the final encoded barcode result.")]
		public BarcodeResult EncodedBarcodeResult
		{
			get
			{
				if (this.IsValidBarcodeResult)
				{
					return this.baResult;
				}

				// Returns null until an encode has succeeded, and again after BarcodeValue is
				// changed.
				return null;
			}
		}

		/// <summary>
        /// ImgBarCoder - Gets or sets the barcode bars, header and footer text fore-color
		/// </summary>
        [Description("Gets or sets the barcode bars, header and footer text fore-color.")]
		[Category("ImgBarCoder")]
        public System.Windows.Media.Color ForeColor
		{
			get
			{
				return this.mForeColor;
			}
			set
			{
				this.mForeColor = value;
			}
		}

		/// <summary>
        /// ImgBarCoder - Gets or sets the encoded barcode image back-color
		/// </summary>
        [Description("Gets or sets the encoded barcode image back-color.")]
		[Category("ImgBarCoder")]
		public System.Windows.Media.Color BackColor
		{
			get
			{
				return this.mBackColor;
			}
			set
			{
				this.mBackColor = value;
			}
		}

		/// <summary>
        /// ImgBarCoder - Gets or sets the encoded barcode image width
		/// </summary>
        [Description("Gets or sets the encoded barcode image width.")]
		[DefaultValue(400)]
		[Category("ImgBarCoder")]
		public Int32 BarcodeWidth
		{
			get
			{
				return this.mWidth;
			}
			set
			{
				this.mWidth = value;
			}
		}

		/// <summary>
        /// ImgBarCoder - Gets or sets the encoded barcode image height
		/// </summary>
        [Description("Gets or sets the encoded barcode image height.")]
		[DefaultValue(200)]
		[Category("ImgBarCoder")]
		public Int32 BarcodeHeight
		{
			get
			{
				return this.mHeight;
			}
			set
			{
				this.mHeight = value;
			}
		}

		/// <summary>
        /// ImgBarCoder - Gets or sets if show the footer from the encoded barcode image
		/// </summary>
		[Description("Gets or sets the visibility of the footer value.")]
		[DefaultValue(true)]
		[Category("ImgBarCoder")]
		public Boolean ShowFooter
		{
			get
			{
				return this.mShowFooter;
			}
			set
			{
				this.mShowFooter = value;
			}
		}

		/// <summary>
        /// ImgBarCoder - Gets or sets if show the header from the encoded barcode image
		/// </summary>
		[DefaultValue(false)]
		[Description("Gets or sets the visibility of the header value.")]
		[Category("ImgBarCoder")]
		public Boolean ShowHeader
		{
			get
			{
				return this.mShowHeader;
			}
			set
			{
				this.mShowHeader = value;
			}
		}

		/// <summary>
		/// ImgBarCoder - Gets whether the manufacture code from the EAN8 and EAN13 barcode encoding
		/// </summary>
		[Description("Gets the EAN8 AND EAN13 manufacturer code.")]
		[Browsable(false)]
		[Category("ImgBarCoder")]		
		public String ManufacturerCode
		{
			get
			{
				return this.mManufacturerCode;
			}
		}

		/// <summary>
		/// Get or set the trace log output type
		/// </summary>
		[Category("ImgBarCoder Trace")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Description("Gets or sets the trace log output type.")]
		[Browsable(false)]
		[DefaultValue(CyraNia.WPF.ImgBarCoder.ICTraceOutputType.None)]
		public CyraNia.WPF.ImgBarCoder.ICTraceOutputType ErrorTraceOutputType
		{
			get
			{
				return this.mErrorTraceOutputType;
			}
			set
			{
				this.mErrorTraceOutputType = value;
				// The manager may not exist yet; InitializeObject copies the stored value across
				// when it is created.
				if (this.mImageManager != null)
				{
					this.mImageManager.ErrorTraceOutputType = (CyraNia.Shared.Common.ICTraceOutputType)this.mErrorTraceOutputType;
				}
			}
		}

		/// <summary>
		/// Get or set if the trace file is created
		/// </summary>
		[Category("ImgBarCoder Trace")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[Description("Gets the error log file path.")]
		[DefaultValue((string)null)]
		public string ErrorFilePath
		{
			get
			{
				return this.mErrorFilePath;
			}
			set
			{
				this.mErrorFilePath = value;
				// Same as ErrorTraceOutputType: the value is stored here and copied in by
				// InitializeObject if the manager does not exist yet.
				if (this.mImageManager != null)
				{
					this.mImageManager.ErrorFilePath = this.mErrorFilePath;
				}
			}
		}

		/// <summary>
        /// ImgBarCoder - Gets the developer machine key code
		/// </summary>
        [Description("Gets the developer machine key code.")]
		[Category("ImgBarCoder")]
        public String Registration
        {
            get { return (String)this.GetValue(RegistrationProperty); }
            set { this.SetValue(RegistrationProperty, value); }
        }
        public static readonly DependencyProperty RegistrationProperty =
            DependencyProperty.Register("Registration", typeof(String), typeof(ImgBarCoder), new PropertyMetadata("http://www.cyrania.com"));

		#region ------------------------Events---------------------------
		/// <summary>
		/// Barcode Encode Started Event
		/// </summary>
		/// <param name="sender"></param>
        public delegate void EncodeStartedEventHandler(object sender);
		/// <summary>
		/// Barcode Encode Started Event
		/// </summary>
		/// <param name="sender"></param>
		[Category("ImgBarCoder")]
		[Description("Occurs when the barcode encode is finished.")]
		public event EncodeStartedEventHandler EncodeStarted;

		/// <summary>
		/// Barcode Encode finished Event
		/// </summary>
		/// <param name="sender"></param>
        /// <param name="Result"></param>
        public delegate void EncodeFinishedEventHandler(object sender, BarcodeResult Result);
		/// <summary>
		/// Barcode Encode finished Event
		/// </summary>
		/// <param name="sender"></param>
        /// <param name="Result"></param>
        [Category("ImgBarCoder")]
		[Description("Occurs when the barcode encode is finished.")]
		public event EncodeFinishedEventHandler EncodeFinished;

		/// <summary>
		/// Barcode error occurred event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="ControlName"></param>
		/// <param name="MethodName"></param>
		/// <param name="ErrorMessage"></param>
		public delegate void ErrorOccurredEventHandler(object sender, string ControlName, string MethodName, string ErrorMessage);
		/// <summary>
		/// Barcode error occurred event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="ControlName"></param>
		/// <param name="MethodName"></param>
		/// <param name="ErrorMessage"></param>
		[Category("ImgBarCoder")]
		[Description("Occurs every time one error is raised.")]
		public event ErrorOccurredEventHandler ErrorOccurred;
		#endregion ------------------------Events---------------------------

		#region ------------------------Private Methods---------------------------
		/// <summary>
		/// Create outside object
		/// </summary>
		private void InitializeObject()
		{
			if (this.mImageManager == null)
			{
				try
				{
					// Needs License to be set, so it can only run after Validate in the
					// constructor.
					this.mImageManager = new ICImageManager(this, this.License.LicenseKey, "BARCODE8", InternalEnableMethod);
				}
				catch (Exception ex)
				{
					if (this.ErrorOccurred != null)
					{
						this.ErrorOccurred(this, "ImgBarCoder", "InitializeObject", ex.Message);
					}

					// On failure mBarCoder stays null, and the trace settings below are skipped
					// because mImageManager is null.
					return;
				}

                this.mImageManager.ImageLoadOptions = ICImageLoadPageOptions.WPF;

				this.mBarCoder = new ICImageBarCoder(this.mImageManager, "BARCODE8");
			}
			// Runs on both new and existing managers so that trace settings given before creation
			// still take effect.
			this.mImageManager.ErrorFilePath = this.ErrorFilePath;
			this.mImageManager.ErrorTraceOutputType = (CyraNia.Shared.Common.ICTraceOutputType)this.ErrorTraceOutputType;
		}

		/// <summary>
		/// Encode a barcode internal method
		/// </summary>
		/// <param name="EncodeHeaderValue"></param>
		private void EncodeBarcodeInternal(bool EncodeHeaderValue)
		{
			if (this.EncodeStarted != null)
			{
				this.EncodeStarted(this);
			}

			// A new result for each call, so results handed out earlier keep their own values.
			baResult = new BarcodeResult();

			this.mBarCoder.BackColor = mBackColor.ToGDIColor();
			this.mBarCoder.ForeColor = mForeColor.ToGDIColor();
			this.mBarCoder.HeaderValue = this.mHeaderValue;
			this.mBarCoder.ShowFooter = this.mShowFooter;
			this.mBarCoder.ShowHeader = this.mShowHeader;
			this.mBarCoder.EncodeBarcodeType = (CyraNia.Shared.ImgBarcodes.ICImageBarcodeType)this.mEncodeBarcodeType;
			this.mBarCoder.BarcodeValue = this.mBarcodeValue;
			this.mBarCoder.Width = this.mWidth;
			this.mBarCoder.Height = this.mHeight;

			try
			{
                bool EncodeStatus = this.mBarCoder.EncodeBarcode();

                baResult.SetStatus(EncodeStatus);
                baResult.SetErrowDescription(this.mBarCoder.LastError);

                // EncodedBarcodeResult returns null unless this is true; setting BarcodeValue
                // clears it again.
                this.IsValidBarcodeResult = EncodeStatus;
                
                // On success EncodeFinished is raised from the SaveFinished handler, not here, so
                // the result carries the output file path, bytes or bitmap by the time listeners
                // see it.
                if (EncodeStatus)
				{
                    if (this.mEncodeBarcodeOutputType == CyraNia.WPF.ImgBarCoder.ICImageOutputType.File)
                    {
                        // Only File writes to disk; every other output type is saved to memory and
                        // is turned into a result field in ImageManagerSaveFinished.
                        this.mImageManager.ImageOutputType = CyraNia.Imaging.ICImageOutputType.FileSystem;
                    }
                    else
                    {
                        // In memory, as the bytes ImageManagerSaveFinished reads (OutputByteArray).
                        this.mImageManager.ImageOutputType = CyraNia.Imaging.ICImageOutputType.ByteArray;
                    }
                    // Subscribed just before SaveImageAs and removed inside
                    // ImageManagerSaveFinished, so at most one subscription is live per save as
                    // long as each save completes.
                    this.mImageManager.SaveFinished += new ICImageManager.SaveFinishedDelegate(this.ImageManagerSaveFinished);
					this.mImageManager.SaveImageAs(this.mOutputFileName, (CyraNia.Shared.Common.ICImageOutputFormat)this.mEncodeBarcodeOutputFormat, (CyraNia.Shared.Common.ICPritaRiaression)this.mEncodeBarcodeOutputCompression, EncodeHeaderValue);
				}
				else
				{
					// On a failed encode listeners get EncodeFinished with Status false, then
					// ErrorOccurred with the encoder's last error.
					if (this.EncodeFinished != null) this.EncodeFinished(this, baResult);
					if (this.ErrorOccurred != null) this.ErrorOccurred(this, "ImgBarCoder", "ControlLoadedBombing", baResult.ErrorDescription);
				}
			}
			catch (Exception ex)
			{
				// An exception raises only ErrorOccurred, not EncodeFinished; this includes a null
				// mBarCoder, since the assignments above it also sit inside this try.
				if (this.ErrorOccurred != null) this.ErrorOccurred(this, "ImgBarCoder", "ControlLoadedBombing", ex.Message);
			}
		}

		/// <summary>
		/// Handler the image save finished event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="SaveResult"></param>
		private void ImageManagerSaveFinished(object sender, CyraNia.Imaging.ICImageOutputResult SaveResult)
		{
			// The handler is added again on every successful encode, so it has to come off here
			// first; otherwise the next save would raise EncodeFinished once per earlier encode.
			this.mImageManager.SaveFinished -= new ICImageManager.SaveFinishedDelegate(this.ImageManagerSaveFinished);

			switch (this.mEncodeBarcodeOutputType)
			{
				case CyraNia.WPF.ImgBarCoder.ICImageOutputType.File:
					baResult.SetBarcodeFilePath(SaveResult.OutputFileName);
					break;
				case CyraNia.WPF.ImgBarCoder.ICImageOutputType.ByteArray:
					baResult.SetBarcodeByteArray(SaveResult.OutputByteArray);
					break;
				case CyraNia.WPF.ImgBarCoder.ICImageOutputType.Bitmap:
					baResult.SetBarcodeBitmap(SaveResult.OutputByteArray);
					break;
				case CyraNia.WPF.ImgBarCoder.ICImageOutputType.MemoryStream:
                // MemoryStream, Base64 and any other value are all decoded into a BitmapImage, the
                // same as Bitmap.
                case CyraNia.WPF.ImgBarCoder.ICImageOutputType.Base64:
				default:
					baResult.SetBarcodeBitmap(SaveResult.OutputByteArray);
					break;
			}
			// Status is set to true no matter what SaveResult holds; a null byte array leaves
			// BarcodeBitmap null but still reports success.
			baResult.SetStatus(true);

			if (this.EncodeFinished != null) this.EncodeFinished(this, baResult);
		}
		#endregion ------------------------Private Methods---------------------------

		#region ------------------------Public Methods---------------------------
		/// <summary>
		/// ImgBarCoder - Encode a barcode
		/// </summary>
		/// <param name="BarcodeType"></param>
		/// <param name="ValueToEncode"></param>
		/// <param name="Width"></param>
		/// <param name="Height"></param>
		public void EncodeBarcode(CyraNia.WPF.ImgBarCoder.ICImageBarcodeType BarcodeType, String ValueToEncode, Int32 Width, Int32 Height)
		{
			this.BarcodeWidth = Width;
			this.BarcodeHeight = Height;
			this.EncodeBarcode(BarcodeType, ValueToEncode);
		}

		/// <summary>
		/// ImgBarCoder - Encode a barcode
		/// </summary>
		/// <param name="BarcodeType"></param>
		/// <param name="ValueToEncode"></param>
		/// <param name="ForeColor"></param>
		/// <param name="BackColor"></param>
		/// <param name="Width"></param>
		/// <param name="Height"></param>
		public void EncodeBarcode(CyraNia.WPF.ImgBarCoder.ICImageBarcodeType BarcodeType, String ValueToEncode, System.Windows.Media.Color ForeColor, System.Windows.Media.Color BackColor, Int32 Width, Int32 Height)
		{
			this.BarcodeWidth = Width;
			this.BarcodeHeight = Height;
			this.EncodeBarcode(BarcodeType, ValueToEncode, ForeColor, BackColor);
		}

		/// <summary>
		/// ImgBarCoder - Encode a barcode
		/// </summary>
		/// <param name="BarcodeType"></param>
		/// <param name="ValueToEncode"></param>
		/// <param name="ForeColor"></param>
		/// <param name="BackColor"></param>
		public void EncodeBarcode(CyraNia.WPF.ImgBarCoder.ICImageBarcodeType BarcodeType, String ValueToEncode, System.Windows.Media.Color ForeColor, System.Windows.Media.Color BackColor)
		{
			this.BackColor = BackColor;
			this.ForeColor = ForeColor;
			this.EncodeBarcode(BarcodeType, ValueToEncode);
		}

		/// <summary>
		/// ImgBarCoder - Encode a barcode
		/// </summary>
		/// <param name="BarcodeType"></param>
		/// <param name="ValueToEncode"></param>
		public void EncodeBarcode(CyraNia.WPF.ImgBarCoder.ICImageBarcodeType BarcodeType, String ValueToEncode)
		{
			this.EncodeBarcodeType = BarcodeType;
			// Writes the field directly, so IsValidBarcodeResult is not cleared here; the encode
			// that follows sets it again.
			this.mBarcodeValue = ValueToEncode;
            // false/true is passed on to SaveImageAs as its last argument; the Async overloads
            // only differ from these in passing true.
            this.EncodeBarcodeInternal(false);
		}

		/// <summary>
		/// ImgBarCoder - Encode a barcode Async
		/// </summary>
		/// <param name="BarcodeType"></param>
		/// <param name="ValueToEncode"></param>
		/// <param name="Width"></param>
		/// <param name="Height"></param>
		public void EncodeBarcodeAsync(CyraNia.WPF.ImgBarCoder.ICImageBarcodeType BarcodeType, String ValueToEncode, Int32 Width, Int32 Height)
		{
			this.BarcodeWidth = Width;
			this.BarcodeHeight = Height;
			this.EncodeBarcodeAsync(BarcodeType, ValueToEncode);
		}

		/// <summary>
		/// ImgBarCoder - Encode a barcode Async
		/// </summary>
		/// <param name="BarcodeType"></param>
		/// <param name="ValueToEncode"></param>
		/// <param name="ForeColor"></param>
		/// <param name="BackColor"></param>
		/// <param name="Width"></param>
		/// <param name="Height"></param>
		public void EncodeBarcodeAsync(CyraNia.WPF.ImgBarCoder.ICImageBarcodeType BarcodeType, String ValueToEncode, System.Windows.Media.Color ForeColor, System.Windows.Media.Color BackColor, Int32 Width, Int32 Height)
		{
			this.BarcodeWidth = Width;
			this.BarcodeHeight = Height;
			this.EncodeBarcodeAsync(BarcodeType, ValueToEncode, ForeColor, BackColor);
		}

		/// <summary>
		/// ImgBarCoder - Encode a barcode Async
		/// </summary>
		/// <param name="BarcodeType"></param>
		/// <param name="ValueToEncode"></param>
		/// <param name="ForeColor"></param>
		/// <param name="BackColor"></param>
		public void EncodeBarcodeAsync(CyraNia.WPF.ImgBarCoder.ICImageBarcodeType BarcodeType, String ValueToEncode, System.Windows.Media.Color ForeColor, System.Windows.Media.Color BackColor)
		{
			this.BackColor = BackColor;
			this.ForeColor = ForeColor;
			this.EncodeBarcodeAsync(BarcodeType, ValueToEncode);
		}

		/// <summary>
		/// ImgBarCoder - Encode a barcode Async
		/// </summary>
		/// <param name="BarcodeType"></param>
		/// <param name="ValueToEncode"></param>
		public void EncodeBarcodeAsync(CyraNia.WPF.ImgBarCoder.ICImageBarcodeType BarcodeType, String ValueToEncode)
		{
			this.EncodeBarcodeType = BarcodeType;
			this.mBarcodeValue = ValueToEncode;
            this.EncodeBarcodeInternal(true);
		}
		#endregion ------------------------Public Methods---------------------------

		/// <summary>
		/// Licence that only holds a key; Dispose does nothing because there is nothing to release.
		/// </summary>
		internal sealed class ImgBarCoderLicense : License
		{
			private string pLicenseKey = string.Empty;

			internal ImgBarCoderLicense(String Key)
			{
				pLicenseKey = Key;
			}

			public override String LicenseKey
			{
				get
				{
					return this.pLicenseKey;
				}
			}

			public override void Dispose()
			{
			}
		}

		internal sealed partial class ImgBarCoderLicenseProvider : LicenseProvider
		{
			private LicenseContext pLicenseContext;
			private Type pRuntimeType;
			private ApplicationSecurity pASCalc;

			public override License GetLicense(LicenseContext ctx, Type type, object instance, bool allowExceptions)
			{
				// A static flag written by the provider and read by the constructor right after
				// LicenseManager.Validate returns: true in any non-runtime usage mode, which makes
				// the constructor skip InitializeObject.
				ImgBarCoder.InternalEnableMethod = ctx.UsageMode == LicenseUsageMode.Runtime ? false : true;


				String licensedToKey = String.Empty;


				this.pLicenseContext = ctx;
				this.pRuntimeType = type;

				if (ctx.UsageMode == LicenseUsageMode.Runtime)
				{
					if (!Helper.IsInDesignMode)
					{
						licensedToKey = ctx.GetSavedLicenseKey(type, null);

						this.pASCalc = new ApplicationSecurity(this, licensedToKey);

						// If there is no saved key or security fails to start, a demo licence is
						// returned; the error dialog is shown only when
						// LicenseInstance.ExDialogVisibility is false.
						if (licensedToKey == null || !this.pASCalc.StartStatus)
						{
                            if (!LicenseInstance.ExDialogVisibility)
                            {
                                Window errDialog = new AppResources.Dialogs.LicenseErrorDialog(this) { ErrorDescription = "Missing License Exception, please check your License Status, using the Visual Studio Desing Mode or the LicenseWizard WPF application" };
                                errDialog.ShowDialog();
                            }
							return new ImgBarCoder.ImgBarCoderLicense(this.pASCalc.GetDemoLicense());
						}

						// The key that was read is used only when it is not locked by file or
						// subscription and is not a demo product; otherwise a demo key is used.
						if (!this.pASCalc.LockedByFile && !this.pASCalc.LockedBySub && !this.pASCalc.IsDemoProduct)
						{
							licensedToKey = this.pASCalc.ReadedLicense;
						}
						else
						{
							licensedToKey = this.pASCalc.GetDemoLicense();
						}


						this.pASCalc.VerifyLicense();

						// The key is saved to the context only when package validation passes;
						// either way a licence holding licensedToKey is returned.
						if (this.ValidatePackages(LicenseUsageMode.Runtime))
						{
						    ctx.SetSavedLicenseKey(type, licensedToKey);
						    return new ImgBarCoder.ImgBarCoderLicense(licensedToKey);
						}
						else
						{
						    return new ImgBarCoder.ImgBarCoderLicense(licensedToKey);
						}
					}
				}



				// Reached in non-runtime usage mode, and also in runtime mode when
				// Helper.IsInDesignMode is true.
				this.pASCalc = new ApplicationSecurity(this, null);
				if (!this.pASCalc.StartStatus)
				{
					Window errDialog = new AppResources.Dialogs.LicenseErrorDialog(this) { ErrorDescription = "Missing License Exception, please check your License Status, using the Visual Studio Desing Mode or the LicenseWizard WPF application"};
					errDialog.ShowDialog();
				}

                if (this.ValidatePackages(LicenseUsageMode.Designtime))
                {
					licensedToKey = this.pASCalc.ReadedLicense;
                }
				else
				{
					licensedToKey = this.pASCalc.GetDemoLicense();
				}

				// In this path the key is always saved, whether it was read or is a demo key.
				ctx.SetSavedLicenseKey(type, licensedToKey);

				return new ImgBarCoder.ImgBarCoderLicense(licensedToKey);
			}

		}

		/// <summary>
		/// BarcodeResult
		/// </summary>
		public class BarcodeResult
		{
			private bool mStatus;
			/// <summary>
			/// BarcodeResult - Get if the barcode encode successfully finished
			/// </summary>
			public bool Status
			{
				get
				{
					return this.mStatus;
				}
			}
			internal void SetStatus(bool value)
			{
				this.mStatus = value;
			}

			private String mErrorDescription;
			/// <summary>
			/// BarcodeResult - Get the barcode encode error description if has
			/// </summary>
			public String ErrorDescription
			{
				get
				{
					return this.mErrorDescription;
				}
			}
			internal void SetErrowDescription(String value)
			{
				this.mErrorDescription = value;
			}

			private String mBarcodeFilePath;
			/// <summary>
			/// BarcodeResult - Get the barcode encode image file path if it has been saved in a file
			/// </summary>
			public String BarcodeFilePath
			{
				get
				{
					return this.mBarcodeFilePath;
				}
			}
			internal void SetBarcodeFilePath(String value)
			{
				this.mBarcodeFilePath = value;
			}

			private BitmapImage mBarcodeBitmap;
			/// <summary>
			/// BarcodeResult - Get the encoded barcode image in a BitmapImage
			/// </summary>
			public BitmapImage BarcodeBitmap
			{
				get
				{
					return this.mBarcodeBitmap;
				}
			}
			internal void SetBarcodeBitmap(BitmapImage value)
			{
				this.mBarcodeBitmap = value;
			}

			private byte[] mBarcodeByteArray;
			/// <summary>
			/// BarcodeResult - Get the encoded barcode image in a Byte[] array
			/// </summary>
			public byte[] BarcodeByteArray
			{
				get
				{
					return this.mBarcodeByteArray;
				}
			}
			internal void SetBarcodeByteArray(byte[] value)
			{
				this.mBarcodeByteArray = value;
			}

			/// <summary>
			/// Decodes encoded image bytes into a BitmapImage; null input leaves the current
			/// BarcodeBitmap as it is.
			/// </summary>
			internal void SetBarcodeBitmap(byte[] value)
			{
				if (value != null)
				{
					using (System.IO.MemoryStream mStream = new System.IO.MemoryStream(value))
					{
						this.SetBarcodeBitmap(new BitmapImage());
						this.BarcodeBitmap.BeginInit();
						// OnLoad makes BitmapImage read the whole stream during EndInit, so the
						// bitmap stays valid after the using block disposes the MemoryStream;
						// without it the image would read from a closed stream later.
						this.BarcodeBitmap.CacheOption = BitmapCacheOption.OnLoad;
						this.BarcodeBitmap.StreamSource = mStream;
						this.BarcodeBitmap.EndInit();
					}
				}
			}
		}
	}
	#endregion -------------------------------ImgBarCoder----------------------------------
}
