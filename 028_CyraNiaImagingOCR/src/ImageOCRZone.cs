/*
 * Pairs one OCR zone annotation with the page it belongs to. ImageOCR reads the annotation's
 * rectangle and settings for each zone, uses PageIndex to pick the page, and stores the recognised
 * text back on the annotation.
 */
namespace CyraNia.Imaging.OCR
{
        public class ImageOCRZone
        {
                /// <summary>
                /// ItemIndex starts at 0 and OCRZoneWordList at null; neither is set here.
                /// </summary>
                public ImageOCRZone(Imaging.Annotations.Objects.ICOCRZoneAnnotation ocrZoneAnnotation, int pageIndex)
                {
                        _ocrZoneAnnotation = ocrZoneAnnotation;
                        this.PageIndex = pageIndex;
                }                

                private Annotations.Objects.ICOCRZoneAnnotation _ocrZoneAnnotation;
                /// <summary>
                /// Supplies the zone's rectangle, ZoneID and optional language and type settings,
                /// and receives OCRResult when the zone has been read.
                /// </summary>
                public Annotations.Objects.ICOCRZoneAnnotation OCRZoneAnnotation
                {
                        get { return _ocrZoneAnnotation; }
                        set { _ocrZoneAnnotation = value; }
                }


                private int _itemIndex;
                /// <summary>
                /// The zone's position among the image's OCR zones (set by the WPF ImgEdit).
                /// </summary>
                public int ItemIndex
                {
                        get { return _itemIndex; }
                        set { _itemIndex = value; }
                }

                private int _pageIndex;
                /// <summary>
                /// ImageOCR uses this value as an index into the image's ImagePages, so it must be
                /// a valid page position for the image being read.
                /// </summary>
                public int PageIndex
                {
                        get { return _pageIndex; }
                        set { _pageIndex = value; }
                }

                /// <summary>
                /// The words recognised in the zone.
                /// </summary>
                public ICImageWordList OCRZoneWordList { get; set; }
        }
}
