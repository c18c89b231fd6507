/*
 * Serializable tree node for an image outline. Each node holds a title, a count and a destination
 * page, and its Items list holds child nodes of the same type, so outlines nest to any depth.
 */
using System.Runtime.Serialization;
using CyraNia.Blazor.Common;

namespace CyraNia.Blazor.ImgEdit
{
    [DataContract]
    public class ICImageOutline
    {
        string title;
        [DataMember]
        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        int count;
        [DataMember]
        public int Count
        {
            get { return count; }
            set { count = value; }
        }

        ICOutlinePage destinationPage;
        [DataMember]
        public ICOutlinePage DestinationPage
        {
            get { return destinationPage; }
            set { destinationPage = value; }
        }

        List<ICImageOutline> items;
        [DataMember]
        public List<ICImageOutline> Items
        {
            get { return items; }
            set { items = value; }
        }

        /// <summary>
        /// DataContractSerializer skips constructors, so after deserialization Items is whatever
        /// the data held.
        /// </summary>
        public ICImageOutline()
        {
            Items = new List<ICImageOutline>();
        }
    }
}
