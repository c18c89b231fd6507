/*
 * Serializable result for one OCR zone: its result text, the word list behind it, its page index
 * and its zone ID. The text and the word list are separate members that nothing keeps in step, and
 * either may be null until set.
 */
using System.Runtime.Serialization;

namespace CyraNia.Blazor.ImgEdit
{
    [DataContract]
    public class OCRZoneItem
    {
        string ocrZoneResult;
        [DataMember]
        public string OCRZoneResult
        {
            get { return ocrZoneResult; }
            set { ocrZoneResult = value; }
        }

        ICImageWordList ocrZoneWordList;
        [DataMember]
        public ICImageWordList OCRZoneWordList
        {
            get { return ocrZoneWordList; }
            set { ocrZoneWordList = value; }
        }

        int pageIndex;
        [DataMember]
        public int PageIndex
        {
            get { return pageIndex; }
            set { pageIndex = value; }
        }

        int zoneID;
        [DataMember]
        public int ZoneID
        {
            get { return zoneID; }
            set { zoneID = value; }
        }
    }
}
