using System;
using CyraNia.Environment;
using CyraNia.Imaging;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.Serialization;
using System.Collections.Generic;
using CyraNia.Imaging.Annotations;



namespace CyraNia.Imaging.Contracts
{
	// You can use System.Runtime.Serialization namespace to define a data contract (serializable type) that can be shared across multiple code Items.

	[DataContract(Namespace = "urn:ic.cyrania.net", Name = "ICImageThumbnailsValues")]
	public class ICImageThumbnailsValues
	{
		/// <summary>
		/// All counters and sizes in this contract start at 0 and are never validated. The
		/// TotalThumbnails example uses -1, so negative values are part of the accepted input, and
		/// their meaning is decided by the service.
		/// </summary>
		private int m_ThumbnailWidth;
		private int m_ThumbnailHeight;
		/// <summary>
		/// This array is null until assigned, and it is sent in full inside the message. Large
		/// images are limited by the binding's maximum received message size and array length
		/// quotas.
		/// </summary>
		private byte[] m_ThumbnailImage;
		private int m_ThumbnailItem;
		private int m_ThumbnailOffset;
		private int m_TotalThumbnails;
		private int m_StartPage;
		private int m_EndPage;
		private bool m_DrawAnnotations;
		private int m_ImageThumbnailsCount;

		/// <summary>
		/// The performance of Celeriti™ HDClient Thumbnail Images
		/// Sets/Gets the ThumbnailWidth property that can be set before GetThumbnailImages call
		/// Example: liHDThumbnail.ThumbnailWidth = 120;
		/// Default: no values [0]
		/// <remarks>Sets/Gets the ThumbnailWidth property that can be set before GetThumbnailImages call</remarks>
		/// </summary>
		[DataMember]
		public int ThumbnailWidth
		{
			get
			{
				return this.m_ThumbnailWidth;
			}
			set
			{
				this.m_ThumbnailWidth = value;
			}
		}

		/// <summary>
		/// The performance of Celeriti™ HDClient Thumbnail Images
		/// Sets/Gets the ThumbnailHeight that can be set before GetThumbnailImages call
		/// Example: liHDThumbnail.ThumbnailHeight = 120;
		/// Default: no values [0]
		/// <remarks>Sets/Gets the ThumbnailHeight property that can be set before GetThumbnailImages call</remarks>
		/// </summary>
		[DataMember]
		public int ThumbnailHeight
		{
			get
			{
				return this.m_ThumbnailHeight;
			}
			set
			{
				this.m_ThumbnailHeight = value;
			}
		}

		/// <summary>
		/// The performance of Celeriti™ HDClient Thumbnail Images
		/// Sets/Gets the ThumbnailImage property that can be set before GetThumbnailImages call
		/// Example: liHDThumbnail.ThumbnailImage = LRelease;
		/// Default: Nothing [0]
		/// <remarks>Sets/Gets the ThumbnailImage property that can be set before GetThumbnailImages call</remarks>
		/// </summary>
		[DataMember]
		public byte[] ThumbnailImage
		{
			get
			{
				return this.m_ThumbnailImage;
			}
			set
			{
				this.m_ThumbnailImage = value;
			}
		}

		/// <summary>
		/// The performance of Celeriti™ HDClient Thumbnail Images
		/// Sets/Gets the ThumbnailItem that can be set before GetThumbnailImages call
		/// Example: liHDThumbnail.ThumbnailItem = 7
		/// Default: no values [0]
		/// <remarks>Sets/Gets the ThumbnailItem that can be set before GetThumbnailImages call</remarks>
		/// </summary>
		[DataMember]
		public int ThumbnailItem
		{
			get
			{
				return this.m_ThumbnailItem;
			}
			set
			{
				this.m_ThumbnailItem = value;
			}
		}

		/// <summary>
		/// The performance of Celeriti™ HDClient Thumbnail Images
		/// Sets/Gets the ThumbnailOffset that can be set before GetThumbnailImages call
		/// Example: liHDThumbnail.ThumbnailOffset = 7
		/// Default: no values [0]
		/// <remarks>Sets/Gets the ThumbnailOffset that can be set before GetThumbnailImages call</remarks>
		/// </summary>
		[DataMember]
		public int ThumbnailOffset
		{
			get
			{
				return this.m_ThumbnailOffset;
			}
			set
			{
				this.m_ThumbnailOffset = value;
			}
		}

		/// <summary>
		/// The performance of Celeriti™ HDClient Thumbnail Images
		/// Sets/Gets the TotalThumbnails that can be set before GetThumbnailImages call
		/// Example: liHDThumbnail.TotalThumbnails = -1
		/// Default: no values [0]
		/// <remarks>Sets/Gets the TotalThumbnails that can be set before GetThumbnailImages call</remarks>
		/// </summary>
		[DataMember]
		public int TotalThumbnails
		{
			get
			{
				return this.m_TotalThumbnails;
			}
			set
			{
				this.m_TotalThumbnails = value;
			}
		}

		/// <summary>
		/// The performance of Celeriti™ HDClient Thumbnail Images
		/// Sets/Gets the StartPage that can be set before GetThumbnailImages call
		/// Example: liHDThumbnail.StartPage = 8;
		/// Default: no values [0]
		/// <remarks>Sets/Gets the StartPage that can be set before GetThumbnailImages call</remarks>
		/// </summary>
		[DataMember]
		public int StartPage
		{
			get
			{
				return this.m_StartPage;
			}
			set
			{
				this.m_StartPage = value;
			}
		}

		/// <summary>
		/// The performance of Celeriti™ HDClient Thumbnail Images
		/// Sets/Gets the EndPage property that can be set before GetThumbnailImages call
		/// Example: liHDThumbnail.EndPage = 2;
		/// Default: no values [0]
		/// <remarks>Sets/Gets the EndPage property that can be set before GetThumbnailImages call</remarks>
		/// </summary>
		[DataMember]
		public int EndPage
		{
			get
			{
				return this.m_EndPage;
			}
			set
			{
				this.m_EndPage = value;
			}
		}

		/// <summary>
		/// The performance of Celeriti™ HDClient Thumbnail Images
		/// Sets/Gets the DrawAnnotations property that can be set before GetThumbnailImages call
		/// Example: liHDThumbnail.DrawAnnotations = True;
		/// Default: no values [0]
		/// <remarks>Sets/Gets the DrawAnnotations property that can be set before GetThumbnailImages call</remarks>
		/// </summary>
		[DataMember]
		public bool DrawAnnotations
		{
			get
			{
				return this.m_DrawAnnotations;
			}
			set
			{
				this.m_DrawAnnotations = value;
			}
		}

		/// <summary>
		/// The performance of Celeriti™ HDClient Thumbnail Images
		/// Sets/Gets the ImageThumbnailsCount that can be set before GetThumbnailImages call
		/// Example: liHDThumbnail.ImageThumbnailsCount = 1;
		/// Default: no values [0]
		/// <remarks>Sets/Gets the ImageThumbnailsCount property that can be set before GetThumbnailImages call</remarks>
		/// </summary>
		[DataMember]
		public int ImageThumbnailsCount
		{
			get
			{
				return this.m_ImageThumbnailsCount;
			}
			set
			{
				this.m_ImageThumbnailsCount = value;
			}
		}

	}

	/// <summary>
	/// Members marked [DataMember] without an Order are serialized in alphabetical order of their
	/// names. Reordering the properties in source does not change the message layout, but renaming
	/// one does.
	/// </summary>
	[DataContract(Namespace = "urn:ic.cyrania.net", Name = "ICNewImageManagement")]
	public class ICNewImageManagement
	{
		private int m_ImageTemplate;
		private int m_DPISize;
		private int m_PixelWidth;
		private int m_PixelHeight;
		/// <summary>
		/// BackColor is a free-form string with no parsing here. Null or an unrecognised value
		/// reaches the service unchanged.
		/// </summary>
		private string m_BackColor;

		/// <summary>
		/// The performance of Celeriti™ HDClient NewImage Methods
		/// Sets/Gets the ImageTemplate that can be set before [NewImage, NewImageWithDimensions] call
		/// Example: liHDNewImage.ImageTemplate = LRelease;
		/// Default: Nothing [0]
		/// <remarks>Sets/Gets the ImageTemplate property that can be set before [NewImage, NewImageWithDimensions] call</remarks>
		/// </summary>
		[DataMember]
		public int ImageTemplate
		{
			get
			{
				return this.m_ImageTemplate;
			}
			set
			{
				this.m_ImageTemplate = value;
			}
		}

		/// <summary>
		/// The performance of Celeriti™ HDClient NewImage Methods
		/// Sets/Gets the DPISize that can be set before [NewImage, NewImageWithDimensions] call
		/// Example: liHDNewImage.DPISize = 2;
		/// Default: no values [0]
		/// <remarks>Sets/Gets the DPISize property that can be set before [NewImage, NewImageWithDimensions] call</remarks>
		/// </summary>
		[DataMember]
		public int DPISize
		{
			get
			{
				return this.m_DPISize;
			}
			set
			{
				this.m_DPISize = value;
			}
		}

		/// <summary>
		/// The performance of Celeriti™ HDClient NewImage Methods
		/// Sets/Gets the PixelWidth that can be set before [NewImage, NewImageWithDimensions] call
		/// Example: liHDNewImage.PixelWidth = 4;
		/// Default: no values [0]
		/// <remarks>Sets/Gets the PixelWidth property that can be set before [NewImage, NewImageWithDimensions] call</remarks>
		/// </summary>
		[DataMember]
		public int PixelWidth
		{
			get
			{
				return this.m_PixelWidth;
			}
			set
			{
				this.m_PixelWidth = value;
			}
		}

		/// <summary>
		/// The performance of Celeriti™ HDClient NewImage Methods
		/// Sets/Gets the PixelHeight that can be set before [NewImage, NewImageWithDimensions] call
		/// Example: liHDNewImage.PixelHeight = -1;
		/// Default: no values [0]
		/// <remarks>Sets/Gets the PixelHeight property that can be set before [NewImage, NewImageWithDimensions] call</remarks>
		/// </summary>
		[DataMember]
		public int PixelHeight
		{
			get
			{
				return this.m_PixelHeight;
			}
			set
			{
				this.m_PixelHeight = value;
			}
		}

		/// <summary>
		/// The performance of Celeriti™ HDClient NewImage Methods
		/// Sets/Gets the BackColor that can be set before [NewImage, NewImageWithDimensions] call
		/// Example: liHDNewImage.BackColor = LRelease;
		/// Default: Nothing [0]
		/// <remarks>Sets/Gets the BackColor property that can be set before [NewImage, NewImageWithDimensions] call</remarks>
		/// </summary>
		[DataMember]
		public string BackColor
		{
			get
			{
				return this.m_BackColor;
			}
			set
			{
				this.m_BackColor = value;
			}
		}
	}

	/// <summary>
	/// The Name and Namespace given here, together with each property name, form the wire contract.
	/// Renaming a property or changing the namespace breaks clients built against the current
	/// schema, even when the C# code still compiles.
	/// </summary>
	[DataContract(Namespace = "urn:ic.cyrania.net", Name = "ICOutputValues")]
	public class ICOutputValues
	{
		private string m_ImageFilename;
		private int m_ImageFormat;
		private int m_PritaRiaression;
		/// <summary>
		/// These initialisers only run when the object is built with its constructor. WCF's
		/// DataContractSerializer creates objects without calling the constructor, so a message
		/// that leaves ImageJPGQuality out arrives as 0, not 100. Code receiving this contract must
		/// not rely on this default.
		/// </summary>
		private long m_ImageJPGQuality = 100;
		private int m_PageOptions;
		/// <summary>
		/// This field has no initialiser, so PageRange is null until a caller assigns a list. The
		/// documented PageRange.Add example throws NullReferenceException on a fresh instance
		/// unless a list is set first.
		/// </summary>
		private List<int> m_PageRange;
		/// <summary>
		/// The same rule applies here: PDFViewDPISize is 100 only for objects created locally. A
		/// deserialized instance that lacks the member holds 0.
		/// </summary>
		private int m_PDFViewDPISize = 100;
		private bool m_SaveCompressedStream = false;
		/// <summary>
		/// The whole output image is carried as one byte array in the message, so its size counts
		/// against the binding's message size and reader quotas.
		/// </summary>
		private byte[] m_ImageOutput;
		/// <summary>
		/// This field is null until assigned, and so is ImageAnnotationObjects below. Readers must
		/// allow for null as well as for an empty list.
		/// </summary>
		private List<ICImageMetadata> m_ImageMetadata;
		/// <summary>
		/// SavedTotalPages and SavedPage are independent plain integers. Nothing here keeps
		/// SavedPage within 1..SavedTotalPages.
		/// </summary>
		private int m_SavedTotalPages;
		private int m_SavedPage;
		/// <summary>
		/// SaveFinished is a flag set by whoever fills in the contract and is not derived from the
		/// page counters.
		/// </summary>
		private bool m_SaveFinished;
		private bool m_IsRemoteFile;
		/// <summary>
		/// After deserialization this can be null rather than empty when the member is absent from
		/// the message. Test with string.IsNullOrEmpty, not a comparison against string.Empty.
		/// </summary>
		private string m_SavedImageAnnotations = string.Empty;
		private List<ICAnnotationObjects> m_ImageAnnotationObjects;


		/// <summary>
		/// The performance of Celeriti™ HDClient WriteImage Methods
		/// Sets/Gets the Image Filename; the WriteImage will save the image based on this Image filename. 
		/// Example: liHDOutput.ImageFilename = "NewImage.tif"
		/// Default: no values [0]
		/// Remmnants: ICHDViewer
		/// <remarks>Sets/Gets the Image Filename; the WriteImage will save the image based on this Image filename. 
		/// </remarks>
		/// </summary>
		[DataMember]
		public string ImageFilename 
        {  
			get
			{
				return this.m_ImageFilename;
			}
			
			set
			{
				this.m_ImageFilename = value;
			}
		}

		/// <summary>
		/// The performance of Celeriti™ HDClient WriteImage Methods
		/// Sets/Gets the OutputFormat; the WriteImage will save the image based on this Image filename OutputFormat. 
		/// Example: liHDOutput.OutputFormat = ICSingleInstance.TIFFType
		/// Default: no values [0]
		/// Remmnants: ICHDViewer
		/// <remarks>Sets/Gets the OutputFormat; the WriteImage will save the image based on this Image filename OutputFormat.</remarks>
		/// </summary>
		[DataMember]
		public int ImageFormat
		{
			get
			{
				return this.m_ImageFormat;
			}

			set
			{
				this.m_ImageFormat = value;
			}
		} 

		/// <summary>
		/// The performance of Celeriti™ HDClient WriteImage Methods
		/// Sets/Gets the OutputCompression; the WriteImage will save the image based on this Image filename OutputFormat OutputCompression. 
		/// Example: liHDOutput.OutputCompression = ICSingleInstance.GroupIV
		/// Default: no values [0]
		/// Remmnants: ICHDViewer
		/// <remarks>Sets/Gets the OutputCompression; the WriteImage will save the image based on this Image filename OutputFormat OutputCompression.</remarks>
		/// </summary>
		[DataMember]
		public int PritaRiaression
		{
			get
			{
				return this.m_PritaRiaression;
			}

			set
			{
				this.m_PritaRiaression = value;
			}
		} 

		///<summary>
		/// The performance of Celeriti™ HDClient WriteImage Methods
		/// Sets/Gets the pages to be saved from the image.
		/// This property will be applied to the multi-page image; it will be save the image pages based on the values you sets in this property .
		/// Example: liHDOutput.PageOptions = ICSingleInstance.FullPageRange
        /// liHDOutput.PageOptions = ICSingleInstance.PartialPageRange
		/// Default: no values [0]
		/// Remmnants: ICHDViewer
		/// <remarks>Sets/Gets the pages to be saved from the image.
		/// </remarks>
		///</summary>
		[DataMember]
		public int PageOptions
		{
			get
			{
				return this.m_PageOptions;
			}

			set
			{
				this.m_PageOptions = value;
			}
		} 

		/// <summary>
		/// The performance of Celeriti™ HDClient WriteImage Methods
		/// Sets/Gets the pages to be saved from the image.
		/// This property will be applied to the multi-page image; it will be save the image pages based on the values you sets in this property .
		/// Example: liHDOutput.PageRange.Add(1);
		/// Example: liHDOutput.PageRange.Add(6);
		/// liHDOutput.PageOptions = ICSingleInstance.PartialPageRange

		/// Default: no values [0]
		/// Remmnants: ICHDViewer
		/// <remarks>Sets/Gets the pages to be saved from the image.</remarks>
		/// </summary>
		[DataMember]
		public List<int> PageRange
		{
			get
			{
				return this.m_PageRange;
			}
			set
			{
				this.m_PageRange = value;
			}
		} 

		
		///<summary>
		/// The performance of Celeriti™ HDClient
		/// Sets/Gets the JPEG  compression Image Quality used during WriteImage method call.
		/// Example: liHDOutput.ImageJPGQuality = 50;
		/// Default: no values [0]
		/// Remmnants: ICHDViewer
		/// <remarks>Sets/Gets the JPEG  compression Image Quality used during WriteImage method call.
		///</remarks>		
		///</summary>
		[DataMember]
		public long ImageJPGQuality
		{
			get
			{
				return this.m_ImageJPGQuality;
			}  
      
			set 
			{
				this.m_ImageJPGQuality = value;
			}
		}  

		///<summary>
		/// The performance of Celeriti™ HDClient GetImageOutput Methods
		/// Sets/Get property to indicate whether to save compressed image to a Stream, or not
		/// This property will be applied to the multi-page image; it will save the image pages based on the values you have set in this property.
		/// Example: liHDOutput.SaveCompressedStream= True
		/// Default: False [0]
		/// Remmnants: ICHDViewer
		/// <remarks>
		/// Sets/Get property to indicate whether to save compressed image to a Stream, or not
		/// </remarks>
		///</summary>
		[DataMember]
		public bool SaveCompressedStream
		{
			get 	
			{
				return this.m_SaveCompressedStream;
			}

			set
			{ 
				this.m_SaveCompressedStream = value;
			}
		} 

		///<summary>
		/// The performance of Celeriti™ OCR Services, GetImageOutput Methods
		/// Sets/Gets image bytes to a byte[]
		/// ImageOutput value can be assigned to the byte[] bytes in ICImageOutput class in CyraNia.Environment.dll  
		/// Example: liOutput.ImageOutput = lBytes
		/// Default: Empty [=""]
		/// Remmnants: ICHDViewer
		/// <remarks>
		/// retain the image bytes in an ImageOutput class when the code liHDOutput.GetImageOutput() call is used.
		/// </remarks>
		///</summary>
		[DataMember]
		public byte[] ImageOutput
		{
			get
			{
				return this.m_ImageOutput;
			}

			set
			{
				this.m_ImageOutput = value;
			}
		} 

		/// <summary>
		/// The performance of Celeriti™ HD Overlay services, GetImageMetadata Methods
		/// Sets/Gets the ImageMetadata collection which can be used by the Overlay Services during processing ImageMetadata values from GetImageMetadata call.
		/// This property will allow the client to retain Metadata when processing an image see ICImageMetadata data contract
		/// Example: liHDOutput.ImageMetadata.Clear; liHDOutput.ImageMetadata = null
		/// Default: Empty [=""]
		/// Remmnants: ICHDViewer
		/// <remarks>Sets/Gets the ImageMetadata collection which can be used by the Overlay Services during processing ImageMetadata values from GetImageMetadata call.
		/// </remarks>
		/// </summary>
		[DataMember]
		public List<ICImageMetadata> ImageMetadata
		{
			get
			{
				return this.m_ImageMetadata;
			}

			set
			{ 
				this.m_ImageMetadata = value;
			}
		}


		///<summary>
		/// The performance of Celeriti™ HDClient PDFView services
		/// Sets/Gets the DPISize that can be used during PDFView save operation for an image.
		/// Example: liHDOutput.PDFViewDPISize = 250;
		/// Default: 100 [0]
		/// Remmnants: ICHDViewer
		/// <remarks>Sets/Gets the DPISize that can be used during PDFView save operation for an image.
		/// </remarks>
		///</summary>
		[DataMember]
		public int PDFViewDPISize
		{
			get
			{
				return this.m_PDFViewDPISize;
			}
   
			set
			{
				this.m_PDFViewDPISize = value;
			}
		}

		///<summary>
		/// The performance of Celeriti™ HDClient GetImageMetadata, and WriteImage Methods
		/// Sets/Gets the SavedPagesCount value for the SaveImage call.
		/// Example: liHDOutput.SavedTotalPages = 5;
		/// Default: no values [0]
		/// Remmnants: ICHDViewer
		/// <remarks>Sets/Gets the SavedPagesCount value for the SaveImage call could be used with GetImageMetadata call </remarks>
		///</summary>		 
		[DataMember]
		public int SavedPage
		{
			get
			{
				return this.m_SavedPage;
			}

			set
			{  
				this.m_SavedPage = value;
			}
		}


		/// <summary>
		/// The performance of Celeriti™ HDClient GetImageMetadata, and WriteImage Methods
		/// Sets/Gets the SavedPageCounter value for the SaveImage call.
		/// Example: liHDOutput.SavedTotalPages = 5;
		/// Default: no values [0]
		/// Remmnants: ICHDViewer
		/// <remarks>Sets/Gets the SavedPageCounter value for the SaveImage call could be used with GetImageMetadata call
		/// </remarks>
		///</summary>		 
		[DataMember]
		public int SavedTotalPages
		{
			get
			{
				return this.m_SavedTotalPages;
			}

			set
			{  
				this.m_SavedTotalPages = value;
			}
		}
   
		///<summary>
		/// The performance of Celeriti™ HDClient WriteImage Methods
		/// Gets the SaveFinished value for the WriteImage call.
		/// Example: liHDOutput.SaveFinished = True;
		/// Default: False [0]
		/// Remmnants: ICHDViewer
		/// <remarks>Sets/Gets the SaveFinished value for the SaveImage general flags call</remarks>
		///</summary>
		[DataMember]
		public bool SaveFinished
		{
			get
			{
				return this.m_SaveFinished;
			}
			set
			{
				this.m_SaveFinished = value;
			}
		}
   
		///<summary>
		/// The performance of Celeriti™ HDClient Output Methods
		/// Sets the IsRemoteFile value for the Remote File call.
		/// Example: NewSecurityValues.IsRemoteFile = True;
		/// Default: False [0]
		/// Remmnants: ICHDViewer
		/// <remarks>Sets/Gets the IsRemoteFile value for the SaveImage general flags call</remarks>
		///</summary>
		[DataMember]
		public bool IsRemoteFile
		{
			get
			{
				return this.m_IsRemoteFile;
			}
			set
			{
				this.m_IsRemoteFile = value;
			}
		}

		 
		/// <summary>
		/// The performance of Celeriti™ PDF services, SaveImage Methods
		/// Sets/Gets the SavedImageAnnotations value for the SaveImage call.
		/// Example: liHDOutput.SavedImageAnnotations = <?xml version="1.0" encoding="utf-16"?><CyraNia.Imaging.Annotations.ICPDFAnnotationObjects</CyraNia.Imaging.Annotations.ICPDFAnnotationObjects>;
		/// Default: no values [0]
		/// Remmnants: ICHDViewer
		/// <remarks>Sets/Gets the SavedImageAnnotations value for the SaveImage call could be used with GetImageAnnotations property.
		/// </remarks>
		/// </summary>
		[DataMember]
		public string SavedImageAnnotations
		{
			get
			{
				return this.m_SavedImageAnnotations;
			}

			set
			{
				this.m_SavedImageAnnotations = value;
			}
		}


		/// <summary>
		/// The performance of Celeriti™ HD Services, Annotation services
		/// Sets/Gets the ImageAnnotationObjects that retains all the annotation objects of the image.
		/// ImageAnnotationObjects data contract can be used to processing an image Annotations.
		/// This property will allow the client to retain Annotations when processing an image see ICAnnotationObjects data contract.
		/// Example: liHDAnnotationManagement.ImageAnnotationObjects.Clear; liHDAnnotationManagement.ImageAnnotationObjects = null
		/// Remmnants: ICHDViewer
		/// <remarks>Sets/Gets the ImageAnnotationObjects collection which can be used in annotation Services of an image. 
		/// </remarks>
		/// </summary>
		[DataMember]
		public List<ICAnnotationObjects> ImageAnnotationObjects
		{
			get {
				return this.m_ImageAnnotationObjects;
			}
			set {
				this.m_ImageAnnotationObjects = value;
			}
		}

	}


	/// <summary>
	/// X, Y, Width and Height are doubles and accept any value, including negative ones. The
	/// property examples use Y = -5, so negative coordinates are expected. Nothing here rejects a
	/// negative width or height.
	/// </summary>
	[DataContract(Namespace = "urn:ic.cyrania.net", Name = "ICRectangle")]
	public class ICRectangle
	{
		private double m_X;
		private double m_Y;
		private double m_Width;
		private double m_Height;

		///<summary>
		/// The performance of Celeriti™ HD Geometry overlay Services 
		/// Sets/Gets the Rectangle X property
		/// ICGeometryOverlayEvent mageEvent variable should be set before GetGeometryRectangle call
		/// Example: ICRectangle.x = 5;
		/// Default: 0 [0]
		/// Remmnants: ICHD Overlay Samples / ICGeometryOverlayEvent
		/// <remarks>
		/// Sets/Gets the Rectangle X property
		/// ICGeometryOverlayEvent mageEvent variable should be set before GetGeometryRectangle call
		/// Example: ICRectangle.x = 5;
		/// Default: 0 [0]
		/// </remarks>
		///</summary>		
		[DataMember]
		public double X
		{
			get
			{
				return this.m_X;
			}
			set
			{
				this.m_X = value;
			}
		}

		///<summary>
		/// The performance of Celeriti™ HD Geometry overlay Services 
		/// Sets/Gets the Rectangle Y property
		/// ICGeometryOverlayEvent mageEvent variable should be set before GetGeometryRectangle call
		/// Example: ICRectangle.Y = -5;
		/// Default: 0 [0]
		/// Remmnants: ICHD Overlay Samples / ICGeometryOverlayEvent
		/// <remarks>
		/// Sets/Gets the Rectangle Y property
		/// ICGeometryOverlayEvent mageEvent variable should be set before GetGeometryRectangle call
		/// Example: ICRectangle.Y = -5;
		/// Default: 0 [0]
		/// </remarks>
		///</summary>		
		[DataMember]
		public double Y
		{
			get
			{
				return this.m_Y;
			}
			set
			{
				this.m_Y = value;
			}
		}

		///<summary>
		/// The performance of Celeriti™ HD Geometry overlay Services 
		/// Sets/Gets the Rectangle Width property
		/// ICGeometryOverlayEvent mageEvent variable should be set before GetGeometryRectangle call
		/// Example: ICRectangle.Width = 100;
		/// Default: 0 [0]
		/// Remmnants: ICHD Overlay Samples / ICGeometryOverlayEvent
		/// <remarks>
		/// Sets/Gets the Rectangle Width property
		/// ICGeometryOverlayEvent mageEvent variable should be set before GetGeometryRectangle call
		/// Example: ICRectangle.Width = 100;
		/// Default: 0 [0]
		/// </remarks>
		///</summary>		
		[DataMember]
		public double Width
		{  
			get
			{
				return this.m_Width;
			}
			set
			{
				this.m_Width = value;
			}
		}

		///<summary>
		/// The performance of Celeriti™ HD Geometry overlay Services 
		/// Sets/Gets the Rectangle Height property
		/// ICGeometryOverlayEvent mageEvent variable should be set before GetGeometryRectangle call
		/// Example: ICRectangle.Height = 100;
		/// Default: 0 [0]
		/// Remmnants: ICHD Overlay Samples / ICGeometryOverlayEvent
		/// <remarks>
		/// Sets/Gets the Rectangle Height property
		/// ICGeometryOverlayEvent mageEvent variable should be set before GetGeometryRectangle call
		/// Example: ICRectangle.Height = 100;
		/// Default: 0 [0]
		/// </remarks>
		///</summary>		
		[DataMember]
		public double Height
		{  
			get
			{
				return this.m_Height;
			}
			set
			{
				this.m_Height = value;
			}
		}
	}

	/// <summary>
	/// This is a general-purpose bag: each typed member carries one value, and the receiving
	/// operation decides which members it reads. Unset members arrive as their type's default, 0 or
	/// false, so an unset value cannot be told apart from an explicit zero.
	/// </summary>
	[DataContract(Namespace = "urn:ic.cyrania.net", Name = "ICRequestValues")]
	public class ICRequestValues
	{
		private int m_Width;
		private int m_Height;
		/// <summary>
		/// Red, Green and Blue are doubles with no range check, so any scale the receiving service
		/// expects is not enforced here.
		/// </summary>
		private double m_Red;
		private double m_Green;
		private double m_Blue;
		private float m_FloatValue;
		private int m_Int32Value;
		/// <summary>
		/// The wire names sbyteValue and shortValue begin with a lower-case letter because they
		/// follow the property names exactly. Capitalising those properties would change the
		/// contract.
		/// </summary>
		private sbyte m_sbyteValue;
		private short m_shortValue;   
		/// <summary>
		/// A byte member holds 0 to 255. A value outside that range is rejected by the serializer
		/// when the message is read.
		/// </summary>
		private byte m_ByteValue;
		private bool m_BooleanValue;
		private double m_DoubleValue;

		/// <summary>
		/// The performance of Celeriti™ HD Overlay serivces Methods
		/// Gets the GeometryEvent Width value
		/// ICGeometryOverlayEvent mageEvent variable should be used
		/// Example: ICOverlayEvent.Width  LRelease = ;
		/// Default: no values [0]
		/// Remmnants: ICHD Overlay Samples / ICGeometryOverlayEvent
		/// <remarks>
		/// Gets the GeometryEvent Width value
		/// ICGeometryOverlayEvent mageEvent variable should be used
		/// Example: ICOverlayEvent.Width  LRelease = ;
		/// Default: no values [0]
		/// </remarks>
		/// </summary>
		[DataMember]
		public int Width
		{
			get
			{
				return this.m_Width;
			}
			set
			{
				this.m_Width = value;
			}
		}

		/// <summary>
		/// The performance of Celeriti™ HD Overlay serivces Methods
		/// Gets the GeometryEvent Height value
		/// ICGeometryOverlayEvent mageEvent variable should be used
		/// Example: ICOverlayEvent.Height = LRelease;
		/// Default: no values [0]
		/// Remmnants: ICHD Overlay Samples / ICGeometryOverlayEvent
		/// <remarks>
		/// Gets the GeometryEvent Height value
		/// ICGeometryOverlayEvent mageEvent variable should be used
		/// Example: ICOverlayEvent.Height = LRelease;
		/// Default: no values [0]
		/// </remarks>
		/// </summary>
		[DataMember]
		public int Height
		{
			get
			{
				return this.m_Height;
			}
			set
			{
				this.m_Height = value;
			}
		}

		/// <summary>
		/// The performance of Celeriti™ HD Overlay serivces Methods
		/// Gets the GeometryEvent Red color value
		/// ICGeometryOverlayEvent mageEvent variable should be used
		/// Example: ICOverlayEvent.Red = LRelease;
		/// Default: nullreference [=0]
		/// Remmnants: ICHD Overlay Samples / ICGeometryOverlayEvent
		/// <remarks>
		/// Gets the GeometryEvent Red color value
		/// ICGeometryOverlayEvent mageEvent variable should be used
		/// Example: ICOverlayEvent.Red = LRelease;
		/// Default: nullreference [=0]
		/// </remarks>
		/// </summary>
		[DataMember]
		public double Red
		{
			get
			{
				return this.m_Red;
			}
			set
			{
				this.m_Red = value;
			}
		}

		/// <summary>
		/// The performance of Celeriti™ HD Overlay serivces Methods
		/// Gets the GeometryEvent Green color value
		/// ICGeometryOverlayEvent mageEvent variable should be used
		/// Example: ICOverlayEvent.Green = LRelease;
		/// Default: nullreference [=0]
		/// Remmnants: ICHD Overlay Samples / ICGeometryOverlayEvent
		/// <remarks>
		/// Gets the GeometryEvent Green color value
		/// ICGeometryOverlayEvent mageEvent variable should be used
		/// Example: ICOverlayEvent.Green = LRelease;
		/// Default: nullreference [=0]
		/// </remarks>
		/// </summary>
		[DataMember]
		public double Green
		{
			get
			{
				return this.m_Green;
			}
			set
			{
				this.m_Green = value;
			}
		}

		/// <summary>
		/// The performance of Celeriti™ HD Overlay serivces Methods
		/// Gets the GeometryEvent Blue color value
		/// ICGeometryOverlayEvent mageEvent variable should be used
		/// Example: ICOverlayEvent.Blue = LRelease;
		/// Default: nullreference [=0]
		/// Remmnants: ICHD Overlay Samples / ICGeometryOverlayEvent
		/// <remarks>
		/// Gets the GeometryEvent Blue color value
		/// ICGeometryOverlayEvent mageEvent variable should be used
		/// Example: ICOverlayEvent.Blue = LRelease;
		/// Default: nullreference [=0]
		/// </remarks>
		/// </summary>
		[DataMember]
		public double Blue
		{
			get
			{
				return this.m_Blue;
			}
			set
			{
				this.m_Blue = value;
			}
		}

		[DataMember]
		public float FloatValue

		{   
			get
			{
				return this.m_FloatValue;
			}
			set
			{
				this.m_FloatValue = value;
			}
		}

		[DataMember]
		public int Int32Value
		{
			get
			{
				return this.m_Int32Value;
			}
			set
			{
				this.m_Int32Value = value;
			}
		}

		[DataMember]
		public sbyte sbyteValue
		{   
			get
			{
				return this.m_sbyteValue;
			}
			set
			{
				this.m_sbyteValue = value;
			}
		}

		[DataMember]
		public short shortValue
		{
			get
			{
				return this.m_shortValue;
			}
			set
			{
				this.m_shortValue = value;
			}
		}

		[DataMember]
		public double DoubleValue
		{
			get
			{
				return this.m_DoubleValue;
			}
			set
			{
				this.m_DoubleValue= value;
			}
		}

		[DataMember]
		public byte ByteValue
		{   
			get
			{
				return this.m_ByteValue;
			}
			set
			{
				this.m_ByteValue = value;
			}
		}

		[DataMember]
		public bool BooleanValue
		{
			get
			{
				return this.m_BooleanValue;
			}
			set
			{
				this.m_BooleanValue = value;
			}
		}

	}


	/// <summary>
	/// Every member here travels in plain form inside the message body. Any protection of these
	/// strings depends on the binding's transport or message security, not on this class.
	/// </summary>
	[DataContract(Namespace = "urn:ic.cyrania.net", Name = "ICSecurityValues")]
	public class ICSecurityValues
	{
		/// <summary>
		/// Strings in this contract default to null, both when a local instance is created and when
		/// a member is missing from the message.
		/// </summary>
		private string m_CallingAssembly;
		private string m_CallingIdentifier;
		private string m_Publickey;
		private string m_DigitalLicense;
		private string m_DigitalKey;
		/// <summary>
		/// This flag is whatever value the caller put into the message.
		/// </summary>
		private bool m_IsDebuggerAttached;
		/// <summary>
		/// The property exposing this field is called ClientLicense, and that property name is what
		/// goes on the wire. The field name and the type name ClientSecurity do not appear in the
		/// message.
		/// </summary>
		private ClientSecurity m_ClientSecurity;

		/// <summary>
		/// The performance of Celeriti™ HD Services Methods
		/// Gets the Calling stack function; which can be used by the services.
		/// Example:  NewServerValues.CallingAssembly = "WebApplication1"
		/// Default: Nothing [0]
		/// <remarks></remarks>
		/// </summary>
		[DataMember]
		public string CallingAssembly
		{
			get
			{
				return m_CallingAssembly;
			}
			set
			{
				this.m_CallingAssembly = value;
			}
		}

		/// <summary>
		/// The performance of Celeriti™ HD Services Methods
		/// Gets the Calling Stack function; which can be used by the services.
		/// Example: NewServerValues.CallingIdentifier = "NLCelerity"
		/// Default: Nothing [0]
		/// Remmnants: ICOCRBasic
		/// <remarks></remarks>
		/// </summary>
		[DataMember]
		public string CallingIdentifier
		{
			get
			{
				return m_CallingIdentifier;
			}
			set
			{
				this.m_CallingIdentifier = value;
			}
		}

		/// <summary>
		/// The performance of Celeriti™ HD Services Methods
		/// Gets the Publickey; which can be used by the services.
		/// Example: NewServerValues.Publickey = ICSingleInstance.Url
		/// Default: Nothing [0]
		/// <remarks> </remarks>
		/// </summary>
		[DataMember]
		public string Publickey
		{
			get
			{
				return m_Publickey;
			}
			set
			{
				this.m_Publickey = value;
			}
		}

		/// <summary>
		/// The performance of Celeriti™ HD Services Methods
		/// Gets the DigitalLicense; which can be used by the services.
		/// Example: NewServerValues.DigitalLicense = ICObject.Licensekey
		/// Default: Nothing [0]
		/// <remarks></remarks>
		/// </summary>
		[DataMember]
		public string DigitalLicense
		{
			get
			{
				return m_DigitalLicense;
			}
			set
			{
				this.m_DigitalLicense = value;
			}
		}

		/// <summary>
		/// The performance of Celeriti™ HD Services Methods
		/// Gets the Digital Key; which can be used by the services.
		/// Example: NewServerValues.DigitalKey = ICSingleInstance.Url
		/// Default: Nothing [0]
		/// </summary>
		[DataMember]
		public string DigitalKey
		{
			get
			{
				return m_DigitalKey;
			}
			set
			{
				this.m_DigitalKey = value;
			}
		}

		/// <summary>
		/// The performance of Celeriti™ HD Services Methods
		/// Gets the IsDebuggerAttached; which can be used by the services.
		/// Example:  NewSecurityValues.IsDebuggerAttached = ICSingleInstance.TestDebuggerAttached;
		/// Default: Nothing [0]
		/// <remarks></remarks>
		/// </summary>
		[DataMember]
		public bool IsDebuggerAttached
		{
			get
			{
				return m_IsDebuggerAttached;
			}
			set
			{
				this.m_IsDebuggerAttached = value;
			}
		}

		/// <summary>
		/// The performance of Celeriti™ HD Services Methods
		/// Gets the IC Client License; which can be used by the services.
		/// Example: NewSecurityValues.ClientLicense
		/// Default: Nothing [0]
		/// <remarks> </remarks>
		/// </summary>
		[DataMember]
		public ClientSecurity ClientLicense
		{
			get
			{
				return m_ClientSecurity;
			}
			set
			{
				this.m_ClientSecurity = value;
			}
		}
	}
}
