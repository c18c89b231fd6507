using System.Collections.Generic;
using System.Windows.Forms;

using CyraNia.Imaging;
using CyraNia.Win32.ImgScan;
using CyraNia.Win32.ImgScan.Twain;
using CyraNia.Win32.ImgScan.WIA;
using CyraNia.Shared.Common;
using CyraNia.Shared.ImgBarcodes;
using CyraNia.Shared.ImgScan;
using CyraNia.Shared.ImgScan.WIA;

namespace CyraNia.ScanService
{
    /// <summary>
    /// Params For scan image
    /// </summary>
    [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true)]
    public class ScanValues
    {
        /// <summary>
        /// Unique guid created to Identify scanned images
        /// Required
        /// </summary>
        public string ImageGuid { get; set; }

        /// <summary>
        /// Scanned filename
        /// File can be accessed from LoadedFiles folder
        /// Required
        /// </summary>
        public string Filename { get; set; }

        /// <summary>
        /// Check scan ended or not
        /// Not used
        /// </summary>
        public bool ScanEnded { get; set; }

        /// <summary>
        /// Output Scanned image
        /// </summary>
        public string ScannedImage { get; set; }

        /// <summary>
        /// Get/Set scan page progress
        /// </summary>
        public int PagePosition { get; set; }

        /// <summary>
        /// Get/Set current page number
        /// </summary>
        public int SelectedPage { get; set; }

        /// <summary>
        /// Get/Set No of pages in scanned image
        /// </summary>
        public int PageCount { get; set; }

        /// <summary>
        /// Get/Set current stream offset
        /// </summary>
        public long StreamOffset { get; set; }

        /// <summary>
        /// Get/Set current stream length
        /// </summary>
        public long StreamLength { get; set; }

        /// <summary>
        /// Currently loaded stream
        /// Required
        /// </summary>
        public byte[] Stream { get; set; }

        /// <summary>
        /// Get/Set value to check stream end
        /// </summary>
        public bool StreamEnd { get; set; }

        /// <summary>
        /// Get/Set total length of file
        /// </summary>
        public long StreamTotalLength { get; set; }

        /// <summary>
        /// Get/Set total no of chunks
        /// </summary>
        public long TotalChunks { get; set; }

        /// <summary>
        /// Get/Set output ICImage result
        /// </summary>
        public ICImage ICImageObject { get; set; }

        /// <summary>
        /// Status of process.
        /// 0: running
        /// 1: complete
        /// -1: error
        /// </summary>
        public int Status { get; set; }

        /// <summary>
        /// Description of error if any error ocurred.
        /// </summary>
        public string ErrorDescription { get; set; }
    }

    /// <summary>
    /// Class to handle scan settings
    /// </summary>
    [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true)]
    public class DeviceSetting
    {
        /// <summary>
        /// Acquire mode of scanned device
        /// </summary>
        public int ImageAcquireMode { get; set; }

        /// <summary>
        /// Device type of scanned device
        /// </summary>
        public int DeviceDriverType { get; set; }

        /// <summary>
        /// File name prefix to identify scanned file
        /// </summary>
        public string FileNamePrefix { get; set; }

        /// <summary>
        /// Scanned file format
        /// </summary>
        public int OutputFormat { get; set; }

        /// <summary>
        /// Scanned file's compression rate
        /// </summary>
        public int OutputCompression { get; set; }

        /// <summary>
        /// Binarization filter
        /// </summary>
        public int BinarizationFilter { get; set; }

        /// <summary>
        /// Get/Set value to remove blank pages
        /// </summary>
        public bool RemoveBlankPages { get; set; }

        /// <summary>
        /// Get/Set value to remove blank pages border
        /// </summary>
        public bool BlankPageRemoveBorders { get; set; }

        /// <summary>
        /// Get/Set value to remove blank pages empty space
        /// </summary>
        public bool BlankPageRemoveEmptyData { get; set; }

        /// <summary>
        /// Get/Set value to rotate image
        /// </summary>
        public ICImagePageRotationType ImageRotation { get; set; }

        /// <summary>
        /// Get/Set value to remove page border
        /// </summary>
        public bool RemoveImagePageBorders { get; set; }

        /// <summary>
        /// Get/Set value to generate a pdf/a file
        /// </summary>
        public bool SavePDFAsPDFA { get; set; }

        /// <summary>
        /// Get/Set pdf conformance
        /// </summary>
        public ICPDFConformanceType SavePDFConformance { get; set; }

        /// <summary>
        /// Get/Set blank page margin
        /// </summary>
        public int BlankPageMargin { get; set; }

        /// <summary>
        /// Get/Set value to stop after first result
        /// </summary>
        public bool StopOnFirstResult { get; set; }

        /// <summary>
        /// Get/Set value to enable checkdigit barcode
        /// </summary>
        public bool EnableCheckDigit { get; set; }

        /// <summary>
        /// Barcode search mode
        /// </summary>
        public ICImageBarcodeSearchMode ImageBarcodeSearchMode { get; set; }

        /// <summary>
        /// Get/Set value to enable scanner UI
        /// </summary>
        public bool ShowScannerUI { get; set; }

        /// <summary>
        /// Folder path where the scanned file to be loaded
        /// </summary>
        public string ImageFileDirectory { get; set; }

        /// <summary>
        /// Get/Set Scanned image file path
        /// </summary>
        public string ImageFilePath { get; set; }

        /// <summary>
        /// Get/Set preview value
        /// </summary>
        public bool EnablePreview { get; set; }

        /// <summary>
        /// Get/Set blank page tolerance
        /// </summary>
        public double BlankPageTolerance { get; set; }

        /// <summary>
        /// Get/Set value to insert pages at specified postion
        /// </summary>
        public int InsertAtPosition { get; set; }

        /// <summary>
        /// Get/Set value to raise feeder empty error
        /// </summary>
        public bool RaiseFeederEmptyError { get; set; }

        /// <summary>
        /// Get/Set jpeg save quality
        /// </summary>
        public int SaveJPGQuality { get; set; }

        /// <summary>
        /// Get/Set image page separation colour
        /// </summary>
        public int ImagePageSeparation { get; set; }

        /// <summary>
        /// Get/Set barcode types to search
        /// </summary>
        public List<int> BarcodeTypes { get; set; }

        /// <summary>
        /// Get/Set barcode orientations
        /// </summary>
        public List<int> BarcodeOrientations { get; set; }

        /// <summary>
        /// Get/set barcode separation value
        /// </summary>
        public string BarcodeSeparationValue { get; set; }

        /// <summary>
        /// Get/Set no of pages to seperate images
        /// </summary>
        public int PageCountSeparationValue { get; set; }

        /// <summary>
        /// Get/Set value to seperate files at first page
        /// </summary>
        public bool IsBarcodeInFirstPage { get; set; }

        /// <summary>
        /// Get/Set value to remove barcode page
        /// </summary>
        public bool RemoveBarcodePage { get; set; }

        /// <summary>
        /// Get current twain settings
        /// </summary>
        public TwainValues GetTwainSettings { get; set; }

        /// <summary>
        /// Set current twain settings
        /// </summary>
        public TwainValues SetTwainSettings { get; set; }

        /// <summary>
        /// Get current wia settings
        /// </summary>
        public WIAValues GetWIASettings { get; set; }

        /// <summary>
        /// Set current wia settings
        /// </summary>
        public WIAValues SetWIASettings { get; set; }
    }
}
