using System;

namespace CyraNia.LicenseConnection
{
    /// <summary>
    /// The constructor half of Message (FromPacketBytes and Client call it).
    /// </summary>
    public partial class Message
    {
        /// <summary>
        /// Message with time, message type and string parameters.
        /// </summary>
        public Message(DateTime time, MessageType type, string[] data)
        {
            SetTime(time);
            SetType(type);
            SetData(data);
        }
    }
}
