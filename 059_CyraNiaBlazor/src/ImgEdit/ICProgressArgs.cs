/*
 * Serializable progress report with a current value, a maximum and a message; nothing checks that
 * Value stays within 0..MaxValue.
 */
using System.Runtime.Serialization;
using CyraNia.Blazor.Common;
using CyraNia.Blazor.Models;

namespace CyraNia.Blazor.ImgEdit
{
    [DataContract]
    public class ICProgressArgs : EventArgs
    {
        int progressValue;
        [DataMember]
        public int Value
        {
            get { return progressValue; }
            set { progressValue = value; }
        }

        int maxValue;
        [DataMember]
        public int MaxValue
        {
            get { return maxValue; }
            set { maxValue = value; }
        }

        string message;
        [DataMember]
        public string Message
        {
            get { return message; }
            set { message = value; }
        }

        /// <summary>
        /// Message starts empty rather than null. DataContractSerializer skips this constructor, so
        /// a deserialized Message comes only from the data.
        /// </summary>
        public ICProgressArgs()
        {
            Message = "";
        }
    }
}
