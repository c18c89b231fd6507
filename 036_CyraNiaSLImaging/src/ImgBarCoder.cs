/*
 * A templated Silverlight control that asks a server to encode a barcode by sending SOAP messages,
 * and turns the server's reply into a BarcodeResult. GetConnectionStatus picks the message
 * processor. It borrows the DataProcessor of an attached ImgEdit's ConnectionManager when one
 * exists, otherwise it creates its own, and it hooks the Processor_* handlers to whichever
 * processor it chose. The EncodeBarcode overloads store their arguments and call
 * InternalProcessBarcode. That method either sends over the ImgEdit's existing receiver or opens a
 * new PushDataReceiver to the direct barcoder service, carrying the request. Replies come back
 * through Processor_ProcessInformationData, which fills mEncodedBarcodeResult and raises
 * EncodeFinished and WorkingFinished. Security values built by SetSignInParameters are attached to
 * each message the class builds.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Diagnostics; 
using System.Runtime.Serialization;

using System.ServiceModel.Channels;
using System.Windows;
using System.Windows.Media; 
using System.Windows.Media.Imaging; 
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;

using CyraNia.SL.Utilities;
using CyraNia.SL.Imaging.Messages;
using CyraNia.Imaging.Contracts;
using CyraNia.LicenseConnection;
using Message = System.ServiceModel.Channels.Message;

namespace CyraNia.SL.Imaging
{
    #region Image Barcoder Services

    /// <summary>
    /// Image Barcoder Encode Services for Silverlight Controls.
    /// </summary>
    public class ImgBarCoder : System.Windows.Controls.Control, IDisposable
    {
        #region Fields

        /// <summary>
        /// Found by name in OnApplyTemplate, which throws if the template lacks it.
        /// </summary>
        private Grid GridMain;
        /// <summary>
        /// An optional template part; when present it only gets a placeholder resource image.
        /// </summary>
        private Image mDefaultOutImage;
        
        /// <summary>
        /// When set, its ConnectionManager supplies both the processor and the receiver. When null,
        /// the control works on its own and GetConnectionStatus creates a private processor.
        /// </summary>
        private ImgEdit mImgEditControl = default(ImgEdit);

        /// <summary>
        /// Reset to true at the start of every GetConnectionStatus call, and cleared only when the
        /// ImgEdit's DataProcessor is borrowed. While it is true, EnableControlForUse returns
        /// false, so InternalProcessBarcode opens its own direct connection.
        /// </summary>
        private bool mLocalEncode = true;
        /// <summary>
        /// Passed, without validation, to each PushDataReceiver this class creates, so a change
        /// takes effect only on the next connection.
        /// </summary>
        private string mWebServiceURL = string.Empty;

        private string mBarcodeValue = string.Empty;
        private string mHeaderValue = string.Empty;
        private string mEncodedValue = string.Empty;
        private string mManufacturerCode = "http://www.drarivan.com/ImageEdit";

        /// <summary>
        /// Output format and compression go to the server as plain ints through
        /// GetDefaultMessageDataContract. The output type is never sent; it only decides how the
        /// reply bytes are unpacked.
        /// </summary>
        private ICImageOutputFormat mEncodeBarcodeOutputFormat = ICImageOutputFormat.UNKNOWN;
        private ICPritaRiaression mEncodeBarcodeOutputCompression = ICPritaRiaression.NONE;
        private ICImageOutputType mEncodeBarcodeOutputType = ICImageOutputType.NONE;
        private ICImageBarcodeType mEncodeBarcodeType = ICImageBarcodeType.AUTO;

        /// <summary>
        /// Both colours are turned into hex strings by Helper.ConvertToHex before they are sent.
        /// </summary>
        private System.Windows.Media.Color mForeColor = Colors.Black;
        private System.Windows.Media.Color mBackColor = Colors.White;

        /// <summary>
        /// Sent unchanged in the request; no range check is made in this class.
        /// </summary>
        private int mBarcodeWidth = 400;
        private int mBarcodeHeight = 200;

        private bool mShowFooter = false;
        private bool mShowHeader = false;
        /// <summary>
        /// Gates EncodedBarcodeResult. It becomes true only in the success branch of
        /// Processor_ProcessInformationData, and only the BarcodeValue setter clears it.
        /// </summary>
        private bool mEncodeCompleted = false;

        /// <summary>
        /// PushDataStreamer holds the transport (of type PushDataReceiver) used for Send, Start and
        /// Close. The field named PushDataReceiver holds the processor (of type PushDataProcessor)
        /// whose events deliver replies, so inside this class the field names and the type names
        /// cross over.
        /// </summary>
        private PushDataReceiver PushDataStreamer = default(PushDataReceiver);
        private PushDataProcessor PushDataReceiver = default(PushDataProcessor);

        /// <summary>
        /// Kept across encodes. A failed reply reuses this object instead of creating a new one.
        /// </summary>
        private BarcodeResult mEncodedBarcodeResult = default(BarcodeResult);

        #region Proxy 

        /// <summary>
        /// Stays null until SetSignInParameters runs. OpenConnection refuses to connect while it is
        /// null, and every message built here references this same object.
        /// </summary>
        ICSecurityValues mSecurityValues;

        /// <summary>
        /// Created only when a debugger is attached; its events feed SetSignInParameters.
        /// </summary>
        private LicenseConnection.Client m_LicenseClient; 
        /// <summary>
        /// A fresh GUID per instance, used as CallingIdentifier until EnableControlForUse replaces
        /// it with the ImgEdit connection's identifier.
        /// </summary>
        private string m_ClientID; 

        #endregion

        #endregion 
        #region Constructors
         
        /// <summary>
        /// Barcoder Constructor.
        /// </summary>
        public ImgBarCoder()
        {
            // Links the control to its default style, whose template must provide GridMain.
            this.DefaultStyleKey = typeof(ImgBarCoder);

            this.Loaded += new RoutedEventHandler(ImgBarCoder_Loaded);

            // Must be assigned before InitLicenseConnection, because the non-debug path reaches
            // SetSignInParameters synchronously and copies this value into CallingIdentifier.
            this.m_ClientID = System.Guid.NewGuid().ToString();

            // Runs in the constructor, so in the non-debug case the security values exist before
            // any property is set.
            this.InitLicenseConnection();
        }

        #endregion 

        #region Dependency Properties

        /// <summary>
        /// Backs the Registration property so it can be set from markup or bound; the default is a
        /// fixed literal.
        /// </summary>
        public static readonly DependencyProperty RegistrationProperty = DependencyProperty.Register("Registration", typeof(string), typeof(ImgBarCoder), new PropertyMetadata("BarcoderX__1dd3594b-68ee-43f1-8101-3b2986822fc3_9c902f47-c86c-437b-8e75-eafb56a5b585"));
        #endregion 
        #region Delegates and Events
        // Delegates

        /// <summary>
        /// ConnectionStatusChangedEventHandler Delegate.
        /// </summary>
        public delegate void ConnectionStatusChangedEventHandler(object sender, ICConnectionStatus ServiceStatus);

        /// <summary>
        /// EncodeFinishedEventHandler Delegate.
        /// </summary>
        public delegate void EncodeFinishedEventHandler(object sender, BarcodeResult Result);

        /// <summary>
        /// EncodeStartedEventHandler Delegate.
        /// </summary>
        public delegate void EncodeStartedEventHandler(object sender);

        /// <summary>
        /// ErrorOccurredEventHandler Delegate.
        /// </summary>
        public delegate void ErrorOccurredEventHandler(object sender, string ControlName, string MethodName, string ErrorMessage);

        /// <summary>
        /// WorkingFinishedEventHandler Delegate.
        /// </summary>
        public delegate void WorkingFinishedEventHandler(object sender);

        /// <summary>
        /// WorkingStartedEventHandler Delegate.
        /// </summary>
        public delegate void WorkingStartedEventHandler(object sender);

        // Events

        /// <summary>
        /// Occurs every changed connection status.
        /// </summary>
        [DescriptionAttribute("Occurs every changed connection status.")]
        [CategoryAttribute("ImgBarCoder Connection")]  
        public event ConnectionStatusChangedEventHandler ConnectionStatusChanged;
         
        /// <summary>
        /// Occurs when the barcode encode is finished.
        /// </summary>
        [DescriptionAttribute("Occurs when the barcode encode is finished.")]
        [CategoryAttribute("ImgBarCoder")]  
        public event EncodeStartedEventHandler EncodeStarted;

        /// <summary>
        /// Occurs when the barcode encode is finished.
        /// </summary>
        [DescriptionAttribute("Occurs when the barcode encode is finished.")]
        [CategoryAttribute("ImgBarCoder")]  
        public event EncodeFinishedEventHandler EncodeFinished;

        /// <summary>
        /// Occurs every time one error is raised.
        /// </summary>
        [DescriptionAttribute("Occurs every time one error is raised.")]
        [CategoryAttribute("ImgBarCoder")]  
        public event ErrorOccurredEventHandler ErrorOccurred;

        /// <summary>
        /// Occurs in every start process long work.
        /// </summary>
        [DescriptionAttribute("Occurs in every start process long work.")]
        [CategoryAttribute("ImgBarCoder")]  
        public event WorkingStartedEventHandler WorkingStarted;

        /// <summary>
        /// Occurs in every finished process long work.
        /// </summary>
        [DescriptionAttribute("Occurs in every finished process long work.")]
        [CategoryAttribute("ImgBarCoder")]  
        public event WorkingFinishedEventHandler WorkingFinished;
        #endregion 

        #region Enumerations
         

        /// <summary>
        /// ICImageBarcodeType.
        /// </summary>
        public enum ICImageBarcodeType
        {
            /// <summary>
            /// These numbers are cast by value into the shared barcode enum in
            /// GetDefaultMessageDataContract, so each must match that enum's number. For example,
            /// QRCODE goes over as 2048 and AUTO as 0; declaration order does not matter.
            /// </summary>
            AUTO = 0,
            CODE11 = 3,
            CODE39EXT = 13,
            CODABAR = 2,
            CODE39 = 4,
            CODE93 = 8,
            CODE128 = 16,
            EAN8 = 64,
            EAN13 = 128,
            ILV2OF5 = 256,
            PDF417 = 1024,
            QRCODE = 2048,
            UPCA = 16384,
            UPCE = 32768,
        }

        /// <summary>
        /// ICPritaRiaression.
        /// </summary>
        public enum ICPritaRiaression
        {
            /// <summary>
            /// The request sends this as an int in OutputValues.PritaRiaression, so the numbers
            /// are part of the wire contract.
            /// </summary>
            UNKNOWN = -1,
            DEFAULT = 0,
            NONE = 1,
            RLE = 2,
            CCITT3 = 3,
            CCITT4 = 4,
            LZW = 5,
            OJPEG = 6,
            JPEG = 7,
        }
         
        /// <summary>
        /// ICImageOutputStream.
        /// </summary>
        public enum ICImageOutputFormat
        {
            /// <summary>
            /// Cast to int into OutputValues.ImageFormat, so PNG is sent as 13 and the field
            /// default UNKNOWN as -1.
            /// </summary>
            UNKNOWN = -1,
            DEFAULT = -2,
            BMP = 0,
            JPEG = 2,
            PNG = 13,
            TIFF = 18,
            GIF = 25,
            PDF = 32,
        }

        /// <summary>
        /// ICImageOutputType.
        /// </summary>
        public enum ICImageOutputType
        {
            /// <summary>
            /// Processor_ProcessInformationData branches on this: STREAM wraps the reply bytes in a
            /// MemoryStream, BYTEARRAY keeps the bytes, BITMAP keeps both bytes and bitmap, and
            /// NONE fills only the bitmap.
            /// </summary>
            NONE = 0,
            STREAM = 1,
            BITMAP = 2,
            BYTEARRAY = 3, 
        }

        /// <summary>
        /// ICConnectionStatus.
        /// </summary>
        public enum ICConnectionStatus
        {
            /// <summary>
            /// Raised through ConnectionStatusChanged as follows: Connecting before Start,
            /// Connected when the processor reports a start, ConnectionPing on each ping, and
            /// NotConnected when a connection ends or is closed. A failed Start raises
            /// ConnectionError followed by NotConnected.
            /// </summary>
            NotConnected = 0,
            Connecting = 1,
            Connected = 2,
            ConnectionPing = 3,
            ConnectionError = 4,
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the image manager web service url.
        /// </summary>
        [DescriptionAttribute("Gets or sets the image manager web service url.")]
        [CategoryAttribute("ImgBarCoder Connection")]  
        public string WebServiceURL
        { 
            get { return this.mWebServiceURL; }
            set { this.mWebServiceURL = value;  }
        }

        /// <summary>
        /// Filled from the FolderFilesPath of the message that starts the processor connection, so
        /// it stays null until Connected has been reported.
        /// </summary>
        private string mServerFilesFolder = null;
        /// <summary>
        /// Gets the configured server files folder.
        /// </summary>
        [DescriptionAttribute("Gets the configured server files folder.")]
        [CategoryAttribute("ImgBarCoder")]
        public string ServerFilesFolder
        {
            get { return this.mServerFilesFolder; }
        }

        /// <summary>
        /// Kept private so that only Processor_ConnectionStarted can change the public read-only
        /// value.
        /// </summary>
        private void SetServerFilesFolder(string value)
        {
            this.mServerFilesFolder = value;
        }

        /// <summary>
        /// Gets or sets the ImgEdit container component.
        /// </summary>
        [DescriptionAttribute("Gets or sets the ImgEdit container component.")]
        [CategoryAttribute("ImgBarCoder")]  
        public ImgEdit ImgEditComponent
        {
            get { return this.mImgEditControl; }
            set
            {
                // GetConnectionStatus then moves the handlers to the new ImgEdit's processor;
                // assigning null falls back to a private processor.
                this.mImgEditControl = value;
                GetConnectionStatus();
            }
        }

        /// <summary>
        /// Gets or sets the string value to encode.
        /// </summary>
        [DescriptionAttribute("Gets or sets the string value to encode.")]
        [CategoryAttribute("ImgBarCoder")]
        [DefaultValue("")]
        public string BarcodeValue
        {
            get { return this.mBarcodeValue; }
            set 
            { 
                this.mBarcodeValue = value; 
                // Clearing the flag makes EncodedBarcodeResult return null until the next
                // successful reply. EncodeBarcode writes the field directly, so it does not pass
                // through this reset.
                this.mEncodeCompleted = false; 
            }
        }

        /// <summary>
        /// Gets or sets the string image barcode header value.
        /// </summary>
        [DescriptionAttribute("Gets or sets the string image barcode header value.")]
        [CategoryAttribute("ImgBarCoder")]  
        [DefaultValue("")] 
        public string HeaderValue
        {
            get { return this.mHeaderValue; }
            set { this.mHeaderValue = value; }
        }

        /// <summary>
        /// Gets the binary barcode encoded value.
        /// </summary>
        [DescriptionAttribute("Gets the binary barcode encoded value.")]
        [BrowsableAttribute(false)]
        [CategoryAttribute("ImgBarCoder")]
        public string EncodedValue
        {
            get { return this.mEncodedValue; }
        }

        /// <summary>
        /// Gets or sets the barcode image output type.
        /// </summary>
        [DescriptionAttribute("Gets or sets the barcode image output type.")]
        [CategoryAttribute("ImgBarCoder")]  
        [DefaultValue(ICImageOutputType.NONE)] 
        public ICImageOutputType EncodeBarcodeOutputType
        {
            get { return this.mEncodeBarcodeOutputType; }
            set { this.mEncodeBarcodeOutputType = value; }
        }

        /// <summary>
        /// Gets or sets the barcode image output format.
        /// </summary>
        [DescriptionAttribute("Gets or sets the barcode image output format.")]
        [CategoryAttribute("ImgBarCoder")]  
        [DefaultValue(ICImageOutputFormat.UNKNOWN)] 
        public ICImageOutputFormat EncodeBarcodeOutputFormat
        {
            get { return this.mEncodeBarcodeOutputFormat; }
            set { this.mEncodeBarcodeOutputFormat = value; }
        }

        /// <summary>
        /// Gets or sets the barcode image output compression.
        /// </summary>
        [DescriptionAttribute("Gets or sets the barcode image output compression.")]
        [CategoryAttribute("ImgBarCoder")]  
        [DefaultValue(ICPritaRiaression.NONE)]
        public ICPritaRiaression EncodeBarcodeOutputCompression
        {
            get { return this.mEncodeBarcodeOutputCompression; }
            set { this.mEncodeBarcodeOutputCompression = value; }
        }

        /// <summary>
        /// Gets or sets the barcode type to encode.
        /// </summary>
        [DescriptionAttribute("Gets or sets the barcode type to encode.")]
        [CategoryAttribute("ImgBarCoder")]  
        [DefaultValue(ICImageBarcodeType.AUTO)] 
        public ICImageBarcodeType EncodeBarcodeType
        {
            get { return this.mEncodeBarcodeType; }
            set { this.mEncodeBarcodeType = value; }
        }

        /// <summary>
        /// Gets the final encoded barcode result.
        /// </summary>
        [DescriptionAttribute("Gets the final encoded barcode result.")]
        [BrowsableAttribute(false)]
        [CategoryAttribute("ImgBarCoder")]  
        public BarcodeResult EncodedBarcodeResult
        {
            get 
            {
                // A failed reply does not touch the flag, so after an earlier success this returns
                // the same object, now carrying Status false and the new error text.
                if (this.mEncodeCompleted == true)
                {
                    return mEncodedBarcodeResult; 
                }

                return null;
            }
        }

        /// <summary>
        /// Gets or sets the barcode bars, header and footer text forecolor.
        /// </summary>
        [DescriptionAttribute("Gets or sets the barcode bars, header and footer text forecolor.")]
        [CategoryAttribute("ImgBarCoder")]  
        public System.Windows.Media.Color ForeColor
        {
            get { return this.mForeColor; }
            set { this.mForeColor = value; }
        }

        /// <summary>
        /// Gets or sets the encoded barcode image backcolor.
        /// </summary>
        [DescriptionAttribute("Gets or sets the encoded barcode image backcolor.")]
        [CategoryAttribute("ImgBarCoder")]  
        public System.Windows.Media.Color BackColor
        {
            get { return this.mBackColor; }
            set { this.mBackColor = value; }
        }

        /// <summary>
        /// Gets or sets the encoded barcode image width.
        /// </summary>
        [DescriptionAttribute("Gets or sets the encoded barcode image width.")]
        [CategoryAttribute("ImgBarCoder")]  
        [DefaultValue(400)] 
        public int BarcodeWidth
        {
            get { return this.mBarcodeWidth; }
            set { this.mBarcodeWidth = value; }
        }

        /// <summary>
        /// Gets or sets the encoded barcode image height.
        /// </summary>
        [DescriptionAttribute("Gets or sets the encoded barcode image height.")]
        [CategoryAttribute("ImgBarCoder")]  
        [DefaultValue(200)] 
        public int BarcodeHeight
        {
            get { return this.mBarcodeHeight; }
            set { this.mBarcodeHeight = value; }
        }

        /// <summary>
        /// Gets or sets the visibility of the footer value.
        /// </summary>
        [DescriptionAttribute("Gets or sets the visibility of the footer value.")]
        [CategoryAttribute("ImgBarCoder")]  
        [DefaultValue(true)]     
        public bool ShowFooter
        {
            get { return this.mShowFooter; }
            set { this.mShowFooter = value; }
        }

        /// <summary>
        /// Gets or sets the visibility of the header value.
        /// </summary>
        [DescriptionAttribute("Gets or sets the visibility of the header value.")]
        [CategoryAttribute("ImgBarCoder")]  
        [DefaultValue(false)]     
        public bool ShowHeader
        {
            get { return this.mShowHeader; }
            set { this.mShowHeader = value; }
        }

        /// <summary>
        /// Gets the EAN8 AND EAN13 manufacturer code.
        /// </summary>
        [DescriptionAttribute("Gets the EAN8 AND EAN13 manufacturer code.")]
        [CategoryAttribute("ImgBarCoder")]  
        [BrowsableAttribute(false)]
        public string ManufacturerCode
        {
            get { return this.mManufacturerCode; }
        }



        /// <summary>
        /// Gets the developer machine key code.
        /// </summary>
        [CategoryAttribute("ImgBarCoder")]  
        [DescriptionAttribute("Gets the developer machine key code.")]
        public string Registration
        {
            get
            {
                return (string)GetValue(RegistrationProperty);
            }

            set
            {
                SetValue(RegistrationProperty, value);
            }
        }
        #endregion 
        #region Methods
         

        /// <summary>
        /// OnTemplateApply.
        /// </summary> 
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
             
            //this is the best place to get templated controls by name
            // and keep track of them as member properties of our control
            GridMain = GetTemplateChild("GridMain") as Grid;

            if (GridMain == null)
            {
                // Throws because later code assumes the grid part exists; DefaultOutImage, by
                // contrast, is optional.
                throw new System.Exception("This template is missing a critical part!");
            }

            
            mDefaultOutImage = GetTemplateChild("DefaultOutImage") as Image;

            if (mDefaultOutImage != null)
            { 
                // Loads the placeholder image from the assembly's resources through Helper.
                mDefaultOutImage.Source = Helper.GetResourceImage("CyraNia.SL.ImgBarCoder.Resources", "default_image.png");
            }
        }


        /// <summary>
        /// ImgBarCoder_Loaded.
        /// </summary>
        protected void ImgBarCoder_Loaded(object sender, RoutedEventArgs e)
        {
            this.FlowDirection = FlowDirection.LeftToRight;

            if (Helper.IsInDesignMode == false)
            {
                // At run time the control is hidden and results reach the caller only through
                // events and properties; in the designer it stays visible.
                this.Visibility = Visibility.Collapsed;
            }

            // This may run after the ImgEditComponent setter has already called it.
            // GetConnectionStatus removes its handlers first, so the repeat adds no duplicates.
            this.GetConnectionStatus();
        }

        /// <summary>
        /// ImgEdit_ConnectionStatusChanged.
        /// </summary>
        private void ImgEdit_ConnectionStatusChanged(object sender, ImgEdit.ICConnectionStatus ServiceStatus)
        {
            // Only Connected triggers a re-check, since the ImgEdit's ConnectionManager may have a
            // DataProcessor only from that point on.
            if (ServiceStatus == ImgEdit.ICConnectionStatus.Connected)
            {
                this.GetConnectionStatus();
            }
        }

        /// <summary>
        /// Pusher connection was wrong.
        /// </summary>
        protected void Pusher_ConnectionError(string ErrorDescription)
        {
            // Moves onto the control's dispatcher so handlers can touch UI elements. The order
            // raised is ConnectionError, then ErrorOccurred, then WorkingFinished.
            this.Dispatcher.BeginInvoke(delegate()
            {
                if (this.ConnectionStatusChanged != null)
                {
                    this.ConnectionStatusChanged(this, ICConnectionStatus.ConnectionError);
                }

                if (this.ErrorOccurred != null)
                {
                    this.ErrorOccurred(this,
                        "Barcoder",
                        "Pusher_ConnectionError()",
                        ErrorDescription);
                }

                if (this.WorkingFinished != null)
                {
                    this.WorkingFinished(this);
                }
            });
        }

        /// <summary>
        /// Connection Processor was started.
        /// </summary>
        protected void Processor_ConnectionStarted(MessageData obj)
        {
            // The folder is stored before Connected is raised, so handlers can already read
            // ServerFilesFolder.
            this.SetServerFilesFolder(obj.FolderFilesPath);

            if (this.ConnectionStatusChanged != null)
            {
                this.ConnectionStatusChanged(this, ICConnectionStatus.Connected);
            }
        }

        /// <summary>
        /// Connection Processor was ended.
        /// </summary>
        protected void Processor_ConnectionEnded(object sender, EventArgs e)
        {
            if (this.ConnectionStatusChanged != null)
            {
                this.ConnectionStatusChanged(this, ICConnectionStatus.NotConnected);
            }

            // Listeners are told NotConnected first; then the transport is closed if one is held.
            if (PushDataStreamer != null) PushDataStreamer.Close();
        }

        /// <summary>
        /// Connection Processor ping.
        /// </summary>
        protected void Processor_ConnectionPing(object sender, EventArgs e)
        {
            if (this.ConnectionStatusChanged != null)
            {
                this.ConnectionStatusChanged(this, ICConnectionStatus.ConnectionPing);
            }
        }

        /// <summary>
        /// Process messages from the server.
        /// </summary>
        protected void Processor_ProcessInformationData(MessageData obj)
        {
            // Only WorkingFinished and Error messages are handled; every other information type is
            // ignored.
            switch (obj.ResponseInformationType)
            {
                case MessageData.InformationType.WorkingFinished:
                     
                    // When ErrorStatus is true, a new result is built from the reply's
                    // EncodedBarcodeResult bytes and EncodedBarcodeConversion, marked with status
                    // true, and mEncodeCompleted is set. When it is false, only ErrorMessage is
                    // recorded.
                    if (obj.ErrorStatus == true)
                    {
                        this.mEncodedBarcodeResult = new BarcodeResult();

                        if (this.mEncodeBarcodeOutputType == ICImageOutputType.STREAM)
                        {
                            // The stream wraps the reply array directly and starts at position 0.
                            this.mEncodedBarcodeResult.SetBarcodeStream(new MemoryStream(obj.ImageBarCoderValues.EncodedBarcodeResult));
                        }
                        else if (this.mEncodeBarcodeOutputType == ICImageOutputType.BYTEARRAY)
                        {
                            this.mEncodedBarcodeResult.SetBarcodeByteArray(obj.ImageBarCoderValues.EncodedBarcodeResult);
                        }
                        else if (this.mEncodeBarcodeOutputType == ICImageOutputType.BITMAP)
                        {
                            // BITMAP keeps the raw bytes as well as the decoded bitmap, so callers
                            // get both forms.
                            this.mEncodedBarcodeResult.SetBarcodeByteArray(obj.ImageBarCoderValues.EncodedBarcodeResult);
                            this.mEncodedBarcodeResult.SetBarcodeBitmap(obj.ImageBarCoderValues.EncodedBarcodeConversion);
                        }
                        else
                        {
                            // NONE and any other value end up here. If EncodedBarcodeConversion is
                            // null, SetBarcodeBitmap(byte[]) does nothing and BarcodeBitmap stays
                            // null.
                            this.mEncodedBarcodeResult.SetBarcodeBitmap(obj.ImageBarCoderValues.EncodedBarcodeConversion);
                        }

                        this.mEncodedBarcodeResult.SetStatus(true); 
                        this.mEncodeCompleted = true;

                        if (this.EncodeFinished != null)
                        {
                            this.EncodeFinished(this, this.mEncodedBarcodeResult);
                        }
                    } 
                    else
                    {
                        // The previous result is reused when there is one, so any stream, bitmap
                        // or bytes from an earlier encode stay on it next to the new error
                        // description.
                        if (this.mEncodedBarcodeResult == null)
                        {
                            this.mEncodedBarcodeResult = new BarcodeResult();
                        }

                        this.mEncodedBarcodeResult.SetErrorDescription(obj.ErrorMessage);
                        this.mEncodedBarcodeResult.SetStatus(false);

                        if (this.EncodeFinished != null)
                        {
                            this.EncodeFinished(this, this.mEncodedBarcodeResult);
                        }
                    }

                    // Raised after EncodeFinished for both outcomes, closing the WorkingStarted
                    // raised when the request went out.
                    if (this.WorkingFinished != null)
                    {
                        this.WorkingFinished(this);
                    }
                    break;

                case MessageData.InformationType.Error:

                    // The processor may be shared with ImgEdit, so only errors tagged for the
                    // barcoder or the global class are reported here.
                    if ((obj.ResponseProductType == MessageData.ProductType.ImageBarcoder) || 
                        (obj.ResponseProductType == MessageData.ProductType.GlobalClass))
                    {
                        if (this.ErrorOccurred != null)
                        {
                            this.ErrorOccurred(this,
                                "Barcoder",
                                obj.ErrorMethodName,
                                obj.ErrorMessage);
                        }

                        if (this.WorkingFinished != null)
                        {
                            this.WorkingFinished(this);
                        }
                    }
                    break;
            }
        }
         

        #region IDisposable Members 

        /// <summary>
        /// Dispose all services.
        /// </summary>
        public void Dispose()
        {
            if (this.mImgEditControl != null)
            {
                // Removing a handler with a new delegate instance works because delegates compare
                // equal when their target and method match. Only the ImgEdit link is released
                // here.
                this.mImgEditControl.ConnectionStatusChanged -= new ImgEdit.ConnectionStatusChangedEventHandler(ImgEdit_ConnectionStatusChanged);
                this.mImgEditControl = null;
            }
        }

        #endregion


        /// <summary>
        /// Chooses the processor that delivers replies and attaches the four Processor_* handlers
        /// to it. Any exception is reported through ErrorOccurred rather than thrown.
        /// </summary>
        private void GetConnectionStatus()
        {
            try
            {
                this.mLocalEncode = true;
                // Handlers are removed from the current processor first, so the additions at the
                // end leave exactly one subscription each, however often this runs.
                if (this.PushDataReceiver != null)
                {
                    this.PushDataReceiver.ConnectionEnded -= new EventHandler(Processor_ConnectionEnded);
                    this.PushDataReceiver.ConnectionPing -= new EventHandler(Processor_ConnectionPing);
                    this.PushDataReceiver.ConnectionStarted -= new Action<MessageData>(Processor_ConnectionStarted);
                    this.PushDataReceiver.ProcessInformationData -= new Action<MessageData>(Processor_ProcessInformationData);
                }

                if (this.mImgEditControl == null) 
                { 
                    if (this.PushDataReceiver == null)
                    {
                        this.PushDataReceiver = new PushDataProcessor();
                    }
                }
                else
                {
                    // Removing and then adding keeps exactly one ImgEdit status subscription
                    // across repeated calls.
                    this.mImgEditControl.ConnectionStatusChanged -= new ImgEdit.ConnectionStatusChangedEventHandler(ImgEdit_ConnectionStatusChanged);
                    this.mImgEditControl.ConnectionStatusChanged += new ImgEdit.ConnectionStatusChangedEventHandler(ImgEdit_ConnectionStatusChanged);

                    if (mImgEditControl.ConnectionManager.DataProcessor != null)
                    {
                        // Borrowing the ImgEdit's processor is the only place where mLocalEncode
                        // becomes false.
                        this.PushDataReceiver = this.mImgEditControl.ConnectionManager.DataProcessor;
                        this.mLocalEncode = false;
                    }
                    else
                    {
                        // An existing processor is kept, including one borrowed from an ImgEdit on
                        // an earlier call.
                        if (this.PushDataReceiver == null)
                        {
                            this.PushDataReceiver = new PushDataProcessor();
                        }
                    }
                }
                
                // Subscribes
                this.PushDataReceiver.ConnectionEnded += new EventHandler(Processor_ConnectionEnded);
                // Each handler is attached to whichever processor was chosen above; if that
                // processor is null, the exception lands in the catch below.
                this.PushDataReceiver.ConnectionPing += new EventHandler(Processor_ConnectionPing);
                this.PushDataReceiver.ConnectionStarted += new Action<MessageData>(Processor_ConnectionStarted);
                this.PushDataReceiver.ProcessInformationData += new Action<MessageData>(Processor_ProcessInformationData);
            }
            catch (System.Exception ex)
            {
                if (this.ErrorOccurred != null)
                {
                    this.ErrorOccurred(this,
                        "Barcoder",
                        "GetConnectionStatus()",
                        ex.Message);
                }
            }
        }

        /// <summary>
        /// Returns true only when an ImgEdit is attached, its ConnectionManager offers a receiver,
        /// a processor exists and that processor was borrowed. True means the request can go over
        /// the ImgEdit's existing connection.
        /// </summary>
        private bool EnableControlForUse()
        {
            // Runs first so that mLocalEncode and PushDataReceiver reflect the current ImgEdit
            // before they are checked.
            this.GetConnectionStatus();

            if (mImgEditControl == null) 
            {
                return false;
            }

            if (this.mImgEditControl.ConnectionManager != null)
            {
                // Replaces whatever transport was held with the ImgEdit's receiver;
                // InternalProcessBarcode later compares against this same receiver.
                this.PushDataStreamer = this.mImgEditControl.ConnectionManager.DataReceiver;
            }

            if ((this.PushDataStreamer == null) || 
                (this.PushDataReceiver == null))
            {
                return false;
            }

            if (mLocalEncode == true)
            {
                return false;
            }

            if (this.mSecurityValues != null)
            {
                // Replaces the per-instance GUID with the shared connection's identifier. The
                // change stays until SetSignInParameters runs again.
                this.mSecurityValues.CallingIdentifier = this.mImgEditControl.ConnectionManager.ConnectionIdentifier;
            }

            return true;
        }

        /// <summary>
        /// Builds the request from the current property values. The output type is left out because
        /// it only affects how the reply is unpacked.
        /// </summary>
        private MessageData GetDefaultMessageDataContract()
        {
            MessageData mMessageData = new MessageData();

            mMessageData.SecurityValues = this.mSecurityValues;

            mMessageData.OutputValues = new ICOutputValues();
            mMessageData.OutputValues.PritaRiaression = (int)this.EncodeBarcodeOutputCompression;
            mMessageData.OutputValues.ImageFormat = (int)this.EncodeBarcodeOutputFormat;
             
            mMessageData.ImageBarCoderValues = new ICImageBarCoderValues();
            mMessageData.ImageBarCoderValues.EncodeBackColor = Helper.ConvertToHex(this.BackColor);
            mMessageData.ImageBarCoderValues.BarcodeHeight = this.BarcodeHeight;
            mMessageData.ImageBarCoderValues.BarcodeValue = this.BarcodeValue;
            mMessageData.ImageBarCoderValues.BarcodeWidth = this.BarcodeWidth;
            // A numeric enum cast; see the enum for why the numbers have to match.
            mMessageData.ImageBarCoderValues.EncodeBarcodeType = (CyraNia.Shared.ImgBarcodes.ICImageBarcodeType)this.EncodeBarcodeType;
            mMessageData.ImageBarCoderValues.EncodeForeColor = Helper.ConvertToHex(this.ForeColor);
            mMessageData.ImageBarCoderValues.HeaderValue = this.HeaderValue;
            mMessageData.ImageBarCoderValues.ShowFooter = this.ShowFooter;
            mMessageData.ImageBarCoderValues.ShowHeader = this.ShowHeader;

            return mMessageData;
        }

        /// <summary>
        /// Sends one encode request, either over the ImgEdit's connection or over a new direct
        /// connection that carries the request as its start message.
        /// </summary>
        private void InternalProcessBarcode()
        {
            // Raised before any connection check, so it fires even when the request later fails to
            // start.
            if (this.EncodeStarted != null)
            {
                this.EncodeStarted(this);
            }

            // The message holds a reference to mSecurityValues, so a CallingIdentifier change made
            // by EnableControlForUse just after this still shows up in it.
            MessageData mMessageData = GetDefaultMessageDataContract();

            if (EnableControlForUse() == true)
            {
                // A SOAP 1.2 message with WS-Addressing 1.0 and action "Send", serialized with
                // DataContractSerializer as MessageData.
                Message updateMsg = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, "Send", mMessageData,
                    new DataContractSerializer(typeof(MessageData)));

                PushDataStreamer.Send(updateMsg);

                if (this.WorkingStarted != null)
                {
                    this.WorkingStarted(this);
                }
            }
            else
            {
                // On the direct path, the request is tagged for the direct barcoder service and
                // handed to the new receiver's constructor instead of going through Send.
                mMessageData.ImageInitialization = MessageData.ImageInitializeType.BarcoderDirectService;

                // The old transport is disposed only when it is not the ImgEdit's shared receiver;
                // a shared receiver is left to its owner.
                if ((PushDataStreamer != null) &&
                    ((this.mImgEditControl == null) ||
                     (this.mImgEditControl.ConnectionManager == null) ||
                     (PushDataStreamer != this.mImgEditControl.ConnectionManager.DataReceiver)))
                {
                    PushDataStreamer.ConnectionError -= new PushDataReceiver.ConnectionErrorDelegate(this.Pusher_ConnectionError);
                    PushDataStreamer.Dispose();
                    PushDataStreamer = null;
                }

                PushDataStreamer = new PushDataReceiver(this.PushDataReceiver,
                    this.mWebServiceURL,
                    "http://localhost:53568/Services/ImageBarcoderService.svc",
                    mMessageData);

                // The error handler is attached before Start, so failures reported while starting
                // reach Pusher_ConnectionError.
                PushDataStreamer.ConnectionError += new PushDataReceiver.ConnectionErrorDelegate(this.Pusher_ConnectionError);
                if (this.ConnectionStatusChanged != null)
                {
                    this.ConnectionStatusChanged(this, ICConnectionStatus.Connecting);
                }

                try
                {
                    PushDataStreamer.Start();
                    // WorkingStarted is raised only after Start returns without throwing.
                    if (this.WorkingStarted != null)
                    {
                        this.WorkingStarted(this);
                    }
                }
                catch
                {
                    // On failure, listeners get ConnectionError and then NotConnected, and the
                    // half-built transport is disposed and cleared.
                    if (this.ConnectionStatusChanged != null)
                    {
                        this.ConnectionStatusChanged(this, ICConnectionStatus.ConnectionError);
                        this.ConnectionStatusChanged(this, ICConnectionStatus.NotConnected);
                    }

                    if (this.PushDataStreamer != null) 
                    {
                        this.PushDataStreamer.ConnectionError -= new PushDataReceiver.ConnectionErrorDelegate(this.Pusher_ConnectionError);
                        this.PushDataStreamer.Dispose();
                        this.PushDataStreamer = null;
                    }
                }
            }
        }

          
        /// <summary>
        /// Chooses the source of the security values: a development license session when a debugger
        /// is attached, otherwise the embedded key resource.
        /// </summary>
        private void InitLicenseConnection()
        {
            if (System.Diagnostics.Debugger.IsAttached)
            {
                try
                { 
                    // Includes the type name and a brace-formatted new GUID, so each control
                    // instance signs in with a distinct value.
                    string signInPassword = "DEBUG_SESSION" + this.GetType().FullName + " - " + System.Guid.NewGuid().ToString("b");

                    m_LicenseClient = new LicenseConnection.Client("http://imageflow.drarivan.com/LicenseServer", 4520, signInPassword, LicenseConnection.Client.UserType.Development);
                    m_LicenseClient.SignedIn += new EventHandler<EventArgs>(m_LicenseClient_SignedIn);
                    m_LicenseClient.SignInFailed += new EventHandler<LicenseConnection.ClientEventArgs>(m_LicenseClient_SignInFailed);
                    m_LicenseClient.UserJoined += new EventHandler<LicenseConnection.MessageEventArgs>(m_LicenseClient_UserJoined);
                    // The outcome arrives through the events above. Any exception is swallowed,
                    // which leaves mSecurityValues null until an event sets it.
                    m_LicenseClient.SignIn();  
                } 
                catch
                {
                }
            }
            else
            {
                this.LoadRegKeys();
            }
        }

        private void LoadRegKeys()
        {
            try
            {
                // Reads the embedded key resource from this assembly as raw bytes.
                byte[] b = Helper.GetContentObject(new Uri("CyraNia.SL.ImgBarCoder;component/key.snk", UriKind.Relative));

                string name = null;
                string key = null;

                if (b != null)
                {
                    name = null;

                    // The key name stays null; the resource text is passed as the license.
                    key = Helper.ToString(b);  
                } 

                // Called even when the resource is missing, so mSecurityValues is created with a
                // null license in that case.
                this.SetSignInParameters(name, key);
            }
            catch
            {
                //try to silently fail here
            }
        }

        protected void m_LicenseClient_UserJoined(object sender, LicenseConnection.MessageEventArgs e)
        {
            // The first two entries of the message data become the digital key and the digital
            // license, in that order.
            this.SetSignInParameters(e.Message.Data[0], e.Message.Data[1]);
        }
         
        /// <summary>
        /// Nothing is done on sign-in; the values arrive later through UserJoined.
        /// </summary>
        protected void m_LicenseClient_SignedIn(object sender, EventArgs e)
        {
        }

        protected void m_LicenseClient_SignInFailed(object sender, LicenseConnection.ClientEventArgs e)
        {
            // A failed sign-in still creates the security values with null key and license, so
            // OpenConnection is not blocked.
            SetSignInParameters(null, null); 
        }

        /// <summary>
        /// Fills the shared security values. The object is created once and its fields are
        /// overwritten later, so every message that already references it sees the new values.
        /// </summary>
        private void SetSignInParameters(string digitalKey, string digitalLicense)
        {
            if (mSecurityValues == null)  mSecurityValues = new ICSecurityValues();  
            
            string assemblyname = this.GetType().Assembly.FullName;
            int idx = assemblyname.LastIndexOf("PublicKeyToken");
            // Takes "PublicKeyToken=" (15 characters) plus the 16 hex digits of the token from the
            // assembly's full name: 15 + 16 = 31.
            string key = assemblyname.Substring(idx, 31);

            mSecurityValues.CallingAssembly = this.GetType().ToString();
            mSecurityValues.DigitalKey = digitalKey;
            mSecurityValues.DigitalLicense = digitalLicense;
            mSecurityValues.Publickey = key;
            // Sets the identifier back to the per-instance GUID, undoing any connection identifier
            // set by EnableControlForUse.
            mSecurityValues.CallingIdentifier = this.m_ClientID;
            mSecurityValues.IsDebuggerAttached = System.Diagnostics.Debugger.IsAttached; 
        }


        #endregion 
         
        #region Public Members

        /// <summary>
        /// Open connection.
        /// </summary>
        public void OpenConnection()
        {
            // Disposes whichever transport is held, including one taken from the ImgEdit, before
            // opening a new one.
            if (PushDataStreamer != null)
            {
                PushDataStreamer.ConnectionError -= new PushDataReceiver.ConnectionErrorDelegate(this.Pusher_ConnectionError);
                PushDataStreamer.Dispose();
                PushDataStreamer = null;
            }

            // Without security values no connection is attempted; listeners get ConnectionError
            // and then NotConnected.
            if (this.mSecurityValues == null)
            {
                if (this.ConnectionStatusChanged != null)
                {
                    this.ConnectionStatusChanged(this, ICConnectionStatus.ConnectionError);
                    this.ConnectionStatusChanged(this, ICConnectionStatus.NotConnected);
                }

                return;
            }

            // The start message carries only the security values; no barcode request is included.
            MessageData mMessageData = new MessageData() { SecurityValues = this.mSecurityValues }; 
            
            PushDataStreamer = new PushDataReceiver(this.PushDataReceiver,
                this.mWebServiceURL,
                "http://localhost:53568/Services/ImageBarcoderService.svc",
                mMessageData);

            PushDataStreamer.ConnectionError += new PushDataReceiver.ConnectionErrorDelegate(this.Pusher_ConnectionError);
            if (this.ConnectionStatusChanged != null)
            {
                this.ConnectionStatusChanged(this, ICConnectionStatus.Connecting);
            }

            try
            {
                // Unlike InternalProcessBarcode, a successful start raises no WorkingStarted here.
                PushDataStreamer.Start(); 
            }
            catch
            {
                if (this.ConnectionStatusChanged != null)
                {
                    this.ConnectionStatusChanged(this, ICConnectionStatus.ConnectionError);
                    this.ConnectionStatusChanged(this, ICConnectionStatus.NotConnected);
                }

                if (this.PushDataStreamer != null) 
                {
                    this.PushDataStreamer.Dispose();
                    this.PushDataStreamer = null;
                }
            }
        }

        /// <summary>
        /// Close connection.
        /// </summary>
        public void CloseConnection()
        {
            // Sends "Close", reports NotConnected and then closes the transport, ignoring any
            // exception from Close. The field keeps its reference afterwards.
            if (PushDataStreamer != null)
            {
                PushDataStreamer.ConnectionError -= new PushDataReceiver.ConnectionErrorDelegate(this.Pusher_ConnectionError);

                MessageData mMessageData = new MessageData() { SecurityValues = this.mSecurityValues }; 

                // Send Connection Stream
                Message updateMsg = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, 
                    "Close", 
                    mMessageData,
                    new DataContractSerializer(typeof(MessageData)));

                // This Send sits outside the try, so an exception from it reaches the caller
                // before NotConnected is raised.
                PushDataStreamer.Send(updateMsg);

                if (this.ConnectionStatusChanged != null)
                {
                    this.ConnectionStatusChanged(this, ICConnectionStatus.NotConnected);
                }

                try
                {
                    PushDataStreamer.Close();
                }
                catch (System.Exception)
                { }
            }
        }


        /// <summary>
        /// BarcodeType, BarcodeValue, BarcodeWidth, BarcodeHeight.
        /// </summary>
        public void EncodeBarcode(ICImageBarcodeType BarcodeType,
            string ValueToEncode,
            int Width,
            int Height)
        {
            // Stores the size and then reuses the two-argument overload, so the new size also
            // applies to later encodes.
            this.BarcodeWidth = Width;
            this.BarcodeHeight = Height;

            this.EncodeBarcode(BarcodeType, ValueToEncode);
        }

        /// <summary>
        /// BarcodeType, BarcodeValue, ForeColor, BackColor, BarcodeWidth, BarcodeHeight.
        /// </summary>
        public void EncodeBarcode(ICImageBarcodeType BarcodeType,
            string ValueToEncode,
            System.Windows.Media.Color ForeColor,
            System.Windows.Media.Color BackColor, 
            int Width,
            int Height)
        {
            // Stores the size, then lets the colour overload set the colours and start the encode.
            this.BarcodeWidth = Width;
            this.BarcodeHeight = Height;

            this.EncodeBarcode(BarcodeType, ValueToEncode, ForeColor, BackColor);
        }

        /// <summary>
        /// BarcodeType, BarcodeValue, ForeColor, BackColor.
        /// </summary>
        public void EncodeBarcode(ICImageBarcodeType BarcodeType,
            string ValueToEncode,
            System.Windows.Media.Color ForeColor,
            System.Windows.Media.Color BackColor)
        {
            // The colours stay on the control and apply to later encodes too.
            this.BackColor = BackColor;
            this.ForeColor = ForeColor;
            this.EncodeBarcode(BarcodeType, ValueToEncode);
        }

        /// <summary>
        /// BarcodeType, BarcodeValue.
        /// </summary>
        public void EncodeBarcode(ICImageBarcodeType BarcodeType,
            string ValueToEncode)
        {
            // Writes the fields directly, skipping the BarcodeValue setter, so mEncodeCompleted is
            // not reset here.
            this.mEncodeBarcodeType = BarcodeType;
            this.mBarcodeValue = ValueToEncode;

            this.InternalProcessBarcode();
        }

        #endregion

        #region BarcodeResult Events Arg

        /// <summary>
        /// Carries the outcome of one encode. Its setters are internal, so only this assembly fills
        /// it; callers read it from EncodeFinished or EncodedBarcodeResult.
        /// </summary>
        public class BarcodeResult
        {
            private bool mStatus = false;
            private string mErrorDescription = null;
            private System.IO.Stream mBarcodeStream = null;
            private System.Windows.Media.Imaging.BitmapImage mBarcodeBitmap = null;
            private byte[] mBarcodeByteArray = null;

            /// <summary>
            /// Returns true if the BarcodeResult has a successful status, otherwise returns an error description with the reason.  
            /// </summary>
            public bool Status
            {
                // False after a failed reply, in which case ErrorDescription holds the server's
                // message.
                get { return mStatus; }
            }

            internal void SetStatus(bool value)
            {
                this.mStatus = value;
            }

            public string ErrorDescription
            {
                get { return mErrorDescription; }
            }

            internal void SetErrorDescription(string value)
            {
                this.mErrorDescription = value; 
            }

            public System.IO.Stream BarcodeStream
            {
                get { return mBarcodeStream; }
            }

            internal void SetBarcodeStream(System.IO.Stream value)
            {
                this.mBarcodeStream = value;
            }

            public BitmapImage BarcodeBitmap
            {
                get { return mBarcodeBitmap; }
            }

            internal void SetBarcodeBitmap(BitmapImage value)
            {
                this.mBarcodeBitmap = value;
            }

            public byte[] BarcodeByteArray
            {
                get { return mBarcodeByteArray; }
            }

            internal void SetBarcodeByteArray(byte[] value)
            {
                this.mBarcodeByteArray = value;
            }

            internal void SetBarcodeBitmap(byte[] value)
            {
                // Null input leaves the current bitmap as it was.
                if (value != null)
                {
                    using (MemoryStream stream = new MemoryStream(value))
                    {
                        // Each call replaces the bitmap with a new BitmapImage decoded from the
                        // given bytes.
                        this.SetBarcodeBitmap(new BitmapImage());
                        mBarcodeBitmap.SetSource(stream);
                    }
                }
            }

            internal void SetBarcodeStream(byte[] value)
            {
                // Null input leaves the current stream unchanged; otherwise the array is wrapped
                // without being copied.
                if (value != null)
                {
                    this.SetBarcodeStream(new MemoryStream(value));
                }
            }
        }
        #endregion 

    }

    #endregion
}
