/*
 * Event payload carrying a list of OCRZoneItem results; the list stays null until a caller assigns
 * one.
 */
namespace CyraNia.Blazor.ImgEdit
{
    public class ICOCRZoneResultEventArgs : System.EventArgs
    {
        List<OCRZoneItem> ocrZoneItems;
        public List<OCRZoneItem> OCRZoneItems
        {
            get { return ocrZoneItems; }
            set { ocrZoneItems = value; }
        }
    }
}
