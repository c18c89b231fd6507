/*
 * A data contract that holds one barcode-read request's settings (type, orientation, page choice,
 * area, zone, whether to stop on the first hit) alongside its result text and progress counters.
 * Each public property is a DataMember, so all of them are serialized; the backing fields
 * themselves are not. The setters store values as given, with no checks.
 */
using System.Runtime.Serialization;
using CyraNia.Imaging;

namespace CyraNia.Imaging.Contracts
{
	/// <summary>
	/// Namespace and Name fix the serialized XML names, so changing them breaks exchange with peers
	/// that use the current names.
	/// </summary>
	[DataContract(Namespace="urn:ic.cyrania.net", Name="ICImageBarcodeValues")]   
    public class ICImageBarcodeValues
    {
        ICImageBarcodeType m_ImageBarcodeType;
		[DataMember] 
		public ICImageBarcodeType ImageBarcodeType
		{
		    get
		    {
		         return this.m_ImageBarcodeType;
		    }
		    set
		    {
				this.m_ImageBarcodeType = value;
			}
		}
        ICImageBarcodeOrientation m_ImageBarcodeOrientation;
		[DataMember]
		public ICImageBarcodeOrientation ImageBarcodeOrientation
		{
		    get
		    {
		         return this.m_ImageBarcodeOrientation;
		    }
		    set
		    {
				this.m_ImageBarcodeOrientation = value;
			}
		}	
        /// <summary>
        /// DataContractSerializer does not run field initializers when deserializing, so if this
        /// member is absent from the incoming data the field stays at the enum's default value, not
        /// SelectedPage.
        /// </summary>
        ICImageBarcodePageType m_ImageBarcodePageType = ICImageBarcodePageType.SelectedPage;
		[DataMember]
		public ICImageBarcodePageType ImageBarcodePageType
		{
		    get
		    {
		         return this.m_ImageBarcodePageType;
		    }
		    set
		    {
				this.m_ImageBarcodePageType = value;
			}
		}
		
		int selectedPage;
        [DataMember]
		public int SelectedPage
		{
			get
			{
				return selectedPage;
			}
			set
			{
				selectedPage = value;
			}
		}
		
		ICRectangle selectionRectangle;
        [DataMember]
		public ICRectangle SelectionRectangle
		{
			get
			{
				return selectionRectangle;
			}
			set
			{
				selectionRectangle = value;
			}
		}
		
		int zoneID;
        [DataMember]
		public int ZoneID
		{
			get
			{
				return zoneID;
			}
			set
			{
				zoneID = value;
			}
		}
		
		string barcodeResult;
        [DataMember]
		public string BarcodeResult
		{
			get
			{
				return barcodeResult;
			}
			set
			{
				barcodeResult = value;
			}
		}
		
		bool stopOnFirstResult;   
		[DataMember]
		public bool StopOnFirstResult
		{
			get
			{
				return stopOnFirstResult;
			}
			set
			{
				stopOnFirstResult = value;
			}			
		}
		
		/// <summary>
		/// ProcessedItem and ProcessedTotal are separate counters; nothing here keeps ProcessedItem
		/// at or below ProcessedTotal.
		/// </summary>
		int processedItem;
		[DataMember]
		public int ProcessedItem
		{
			get
			{
				return processedItem;
			}
			set
			{
				processedItem = value;
			}			
		}
		
		int processedTotal;
		[DataMember]
		public int ProcessedTotal
		{
			get
			{
				return processedTotal;
			}
			set
			{
				processedTotal = value;
			}			
		}
		
		/// <summary>
		/// BarcodeFinished is set independently and is not derived from the counters above.
		/// </summary>
		bool barcodeFinished;
		[DataMember]
		public bool BarcodeFinished
		{
			get
			{
				return barcodeFinished;
			}
			set
			{
				barcodeFinished = value;
			}			
		}
    }	
}
