using CyraNia.Shared.Common;
using CyraNia.Imaging.Annotations;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CyraNia.Imaging.Models
{
    /// <summary>
    /// Carries both the save request (image-in region) and the save result (image-out region) in
    /// one contract, so a client sends it and reads back the same type. The contract name and
    /// namespace are part of the wire format; changing either, or renaming a member, breaks clients
    /// that serialize against them. Only members marked DataMember travel over the wire, so a new
    /// property without that attribute is silently dropped.
    /// </summary>
    [DataContract(Name = "ICOutputValues", Namespace = "urn:ic.cyrania.net")]
    public class ICOutputValues
    {
        #region Image-in properties

        /// <summary>
        /// Image file to save
        /// </summary>
        [DataMember]
        public string ImageFilename { get; set; }

        /// <summary>
        /// Set output image format for image files with multiple pages
        /// </summary>
        [DataMember]
        public int ImageFormat { get; set; }

        /// <summary>
        /// TIFF output compression types
        /// </summary>
        [DataMember]
        public int PritaRiaression { get; set; }

        /// <summary>
        /// Save flags for the pages to be saved
        /// </summary>
        [DataMember]
        public int PageOptions { get; set; }

        /// <summary>
        /// Set range of pages that will be added to the output document
        /// </summary>
        [DataMember]
        public List<int> PageRange { get; set; }

        /// <summary>
        /// JPEG Quality parameter for bitmaps
        /// </summary>
        [DataMember]
        public long ImageJPGQuality { get; set; }

        /// <summary>
        /// Save flags for JPEGs
        /// </summary>
        [DataMember]
        public ICJPEGImageFlags ImageJPGFlags { get; set; }

        /// <summary>
        /// Save flags for PNGs
        /// </summary>
        [DataMember]
        public ICPNGImageFlags ImagePNGFlags { get; set; }

        /// <summary>
        /// Save the compressed stream back to the file or else decompress it
        /// </summary>
        [DataMember]
        public bool SaveCompressedStream { get; set; }

        /// <summary>
        /// Format in which the file will be saved
        /// </summary>
        [DataMember]
        public CyraNia.Shared.Common.ICImageOutputType SaveOutputType { get; set; }
        #region Annotations Output
        /// <summary>
        /// Set if the document is going to be searchable or not
        /// </summary>
        [DataMember]
        public bool SavePDFAsSearchable { get; set; }

        /// <summary>
        /// Set PDF conformance type
        /// </summary>
        [DataMember]
        public ICPDFConformanceType SavePDFConformance { get; set; }

        /// <summary>
        /// Set parameter that indicates whether to save the annotation layer with the specified view or burn it with the document
        /// </summary>
        [DataMember]
        public bool SaveBurnAnnotations { get; set; }
        #endregion Annotations Output
        #endregion Image-in properties

        #region Image-out values 
        /// <summary>
        /// Resulting filename
        /// </summary>
        [DataMember]
        public string ImageOutput { get; set; }

        /// <summary>
        /// Returns the output image's Metadata
        /// </summary>
        [DataMember]
        public List<ICImageMetadata> ImageMetadata { get; set; }

        /// <summary>
        /// Returns the output image's DPISize on PDF viewing
        /// </summary>
        [DataMember]
        public int PDFViewDPISize { get; set; }

        /// <summary>
        /// Returns the last page saved
        /// </summary>
        [DataMember]
        public int SavedPage { get; set; }

        /// <summary>
        /// Returns the total of pages saved
        /// </summary>
        [DataMember]
        public int SavedTotalPages { get; set; }

        /// <summary>
        /// Returns the Save status
        /// If false, the current request is being processed
        /// </summary>
        [DataMember]
        public bool SaveFinished { get; set; }

        /// <summary>
        /// Returns true if the image is a remote file
        /// </summary>
        [DataMember]
        public bool IsRemoteFile { get; set; }

        #region Annotations
        /// <summary>
        /// Returns a list of the current annotations per page created over the image
        /// </summary>
        [DataMember]
        public List<List<ICJsonAnnotationObject>> ImageAnnotationObjects { get; set; }

        /// <summary>
        /// Returns all image annotations as bytearray encoded on a string using base64
        /// </summary>
        [DataMember]
        public string SavedImageAnnotations { get; set; }
        #endregion Annotations
        #endregion Image-out values
    }
}
