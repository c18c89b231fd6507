using System.ServiceModel;

namespace CyraNia.SL.Imaging
{
	public partial class ImgBarDecoder
	{
        /// <summary>
        /// Specifies the ImgBarDecoder page selection option types
        /// </summary>
        public enum ICImageBarcodePageType
        {
            /// <summary>
            /// Represents every document page.
            /// </summary>
            AllPages = 0,

            /// <summary>
            /// Represents the document selected page.
            /// </summary>
            SelectedPage = 1,

            /// <summary>
            /// Represents graphical image area page.
            /// </summary>
            PageSelection = 2,

            /// <summary>
            /// Represents the current image barcode zones
            /// </summary>
            ImageBarcodeZones = 3,

        }

		/// <summary>
		///  Specifies the ImgBarDecoder types
		/// </summary>
		public enum ICImageBarcodeType
		{

			/// <summary>
			/// Represents a Auto barcode type.
			/// </summary>
			AUTO = 0,

			/// <summary>
			/// Represents a CODE 11 barcode type.
			/// </summary>
			CODE11 = 3,

			/// <summary>
			/// Represents a CODE 39 extended barcode type.
			/// </summary>
			CODE39EXT = 13,

			/// <summary>
			/// Represents a CODABAR barcode type.
			/// </summary>
			CODABAR = 2,

			/// <summary>
			/// Represents a CODE 39 barcode type.
			/// </summary>
			CODE39 = 4,

			/// <summary>
			/// Represents a CODE 93 barcode type.
			/// </summary>
			CODE93 = 8,

			/// <summary>
			/// Represents a CODE 128 barcode type.
			/// </summary>
			CODE128 = 16,

			/// <summary>
			/// Represents a EAN 8 barcode type.
			/// </summary>
			EAN8 = 64,

			/// <summary>
			/// Represents a EAN 13 barcode type.
			/// </summary>
			EAN13 = 128,

			/// <summary>
			/// Represents a ILV 2 of 5 barcode type.
			/// </summary>
			ILV2OF5 = 256,

			/// <summary>
			/// Represents a PDF 417 barcode type.
			/// </summary>
			PDF417 = 1024,

			/// <summary>
			/// Represents a QR CODE barcode type.
			/// </summary>
			QRCODE = 2048,

			/// <summary>
			/// Represents a UPC A barcode type.
			/// </summary>
			UPCA = 16384,

			/// <summary>
			/// Represents a UPC E barcode type.
			/// </summary>
			UPCE = 32768,
		}

		/// <summary>
		/// Specifies the ImgBarDecoder orientation options
		/// </summary>
		public enum ICImageBarcodeOrientation
		{

			/// <summary>
			/// Represents an automatically detected barcode orientation.
			/// </summary>
			Auto = -1,

			/// <summary>
			/// Represents a barcode orientation from Left to Right.
			/// </summary>
			LeftToRight = 0, 

			/// <summary>
			/// Represents a barcode orientation from Top to Bottom.
			/// </summary>
			TopToBottom = 270,

			/// <summary>
			/// Represents a barcode orientation from Right to Left.
			/// </summary>
			RightToLeft = 180,

			/// <summary>
			/// Represents a barcode orientation from Bottom to Top.
			/// </summary>
			BottomToTop = 90
		}

        /// <summary>
        /// Service connection status
        /// </summary>
        public enum ICConnectionStatus
        {

            /// <summary>
            /// Represents not connected status
            /// </summary>
            NotConnected = 0,

            /// <summary>
            /// Represents service connecting status
            /// </summary>
            Connecting = 1,

            /// <summary>
            /// Represents service connected status
            /// </summary>
            Connected = 2,

            /// <summary>
            /// Represents service connection ping status
            /// </summary>
            ConnectionPing = 3,

            /// <summary>
            /// Represents service connection error status
            /// </summary>
            ConnectionError = 4
        }

		#region ImgBarDecoder delegates

        /// <summary>
        /// Represents the delegate that is used to handle the service connection status change events
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="ServiceStatus"></param>
        public delegate void ConnectionStatusChangedEventHandler(object sender, ImgBarDecoder.ICConnectionStatus ServiceStatus);
        
		/// <summary>
		/// Represents the delegate that is used to handle the picture scan result
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="Result"></param>
		public delegate void ScanResultHandler(object sender, ImgBarDecoder.BarcodesResult Result);

		/// <summary>
		/// Represents the delegate that is used to handle the picture scan finished result
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="Sucess"></param>
		/// <param name="Message"></param>
		public delegate void ScanFinishedHandler(object sender, bool Sucess, string Message);

		/// <summary>
		/// Represents the delegate that is used to handle the control errors
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="ControlName"></param>
		/// <param name="MethodName"></param>
		/// <param name="ErrorMessage"></param>
		public delegate void ErrorOccurredEventHandler(object sender, string ControlName, string MethodName, string ErrorMessage);

		/// <summary>
		/// Represents the delegate that is used to handle every finished long process work
		/// </summary>
		/// <param name="sender"></param>
		public delegate void WorkingFinishedEventHandler(object sender);

		/// <summary>
		/// Represents the delegate that is used to handle every processed item long process work
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="Total"></param>
		/// <param name="Value"></param>
		public delegate void WorkingProgressEventHandler(object sender, int Total, int Value);

		/// <summary>
		/// Represents the delegate that is used to handle every start process long process work
		/// </summary>
		/// <param name="sender"></param>
		public delegate void WorkingStartedEventHandler(object sender);

		#endregion

	}
}
