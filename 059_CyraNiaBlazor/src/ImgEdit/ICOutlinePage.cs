/*
 * Holds one outline entry as a page number, a label and X, Y and Z integers, serialized through
 * its DataContract properties, and can be built from a pipe-separated string.
 */
using System;

namespace CyraNia.Blazor.ImgEdit
{
    using System.Runtime.Serialization;
    [DataContract]
    public class ICOutlinePage
    {
        #region Constructors.

        public ICOutlinePage() { }
         
        /// <summary>
        /// Reads fields by position: field 0 is the page number and fields 2 to 4 are X, Y and Z.
        /// Field 1 is not read, so PageLabel stays null. For "3|Intro|10|20|1" this gives page 3, X
        /// 10, Y 20, Z 1.
        /// </summary>
        public ICOutlinePage(string value)
        {
            if (!String.IsNullOrEmpty(value))
            {
                var values = value.Split(Convert.ToChar('|'));
                // A null or empty string, a missing trailing field, or a field that fails to parse
                // leaves that value at 0.
                if (values.Length > 0)
                    int.TryParse(values[0], out this.pageNumber);
                if (values.Length > 2)
                    int.TryParse(values[2], out this.x);
                if (values.Length > 3)
                    int.TryParse(values[3], out this.y);
                if (values.Length > 4)
                    int.TryParse(values[4], out this.z);
            }
        }
        #endregion

        #region Private Member Variables.

        private int pageNumber;
        private int x;
        private int y;
        private int z;
        private string pageLabel;
          
        #endregion

        #region Public Member Variables.

        [DataMember]
        public int PageNumber
        {
            get { return this.pageNumber; }
            set { this.pageNumber = value; }
        }
        [DataMember]
        public string PageLabel
        {
            get { return this.pageLabel; }
            set { this.pageLabel = value; }
        }
        [DataMember]
        public int X
        {
            get { return this.x; }
            set { this.x = value; }
        }
        [DataMember]
        public int Y
        {
            get { return this.y; }
            set { this.y = value; }
        }
        [DataMember]
        public int Z
        {
            get { return this.z; }
            set { this.z = value; }
        }
        #endregion
    }
}
