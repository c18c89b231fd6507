using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

namespace CyraNia.LicenseConnection
{
    /// <summary>
    /// Message class with time, message type, and data to be sent to server
    /// </summary>
    public partial class Message
    {
        private DateTime time;
        private MessageType type;
        private string[] data;

        /// <summary>
        /// Gets the message time as stored in the packet
        /// </summary>
        public DateTime Time { get { return time; } }

        /// <summary>
        /// Sets the message time
        /// </summary>
        /// <param name="time">Correct date and time for this message</param>
        private void SetTime(DateTime time) { this.time = time; }

        /// <summary>
        /// Gets the message type as stored in the packet
        /// </summary>
        public MessageType Type { get { return type; } }

        /// <summary>
        /// Sets the message type
        /// </summary>
        /// <param name="type">Correct message type</param>
        private void SetType(MessageType type) { this.type = type; }

        /// <summary>
        /// Gets the list of string parameters in the message packet
        /// </summary>
        public string[] Data { get { return data; } }

        /// <summary>
        /// Sets the list of string parameters
        /// </summary>
        /// <param name="data">Correct message string parameters</param>
        private void SetData(string[] data) { this.data = data; }

        /// <summary>
        /// Converts the Message values to network packet bytes
        /// </summary>
        /// <returns>Byte array representation of message to be sent</returns>
        public byte[] ToPacketBytes()
        {
            // Packet layout, in BitConverter's machine byte order: 4-byte total length, 8-byte
            // file time, 1-byte type, 4-byte argument count, then per argument a 4-byte UTF-8
            // length and its bytes. Times before 1601 make ToFileTime throw.
            byte[] dateB = BitConverter.GetBytes(Time.ToFileTime());
            byte[] typeB = new byte[1] { (byte)Type };
            // A null Data throws here, and a null argument throws in the loop below.
            byte[] len = BitConverter.GetBytes(Data.Length);
            var mem = new MemoryStream();
            int size = 0;
            foreach (string arg in Data)
            {
                byte[] sizeB = BitConverter.GetBytes(System.Text.Encoding.UTF8.GetByteCount(arg));
                byte[] dataB = System.Text.Encoding.UTF8.GetBytes(arg);
                mem.Write(sizeB, 0, sizeB.Length);
                mem.Write(dataB, 0, dataB.Length);
                size += sizeB.Length;
                size += dataB.Length;
            }
            var args = mem.GetBuffer();
            // The trailing 4 counts the length prefix itself. Example: one argument "ab" gives
            // size 4+2=6 and totalLen 8+1+4+6+4=23.
            var totalLen = dateB.Length + typeB.Length + len.Length + size + 4;
            var lenB = BitConverter.GetBytes(totalLen);

            MemoryStream stream = new MemoryStream();
            stream.Write(lenB, 0, lenB.Length);
            stream.Write(dateB, 0, dateB.Length);
            stream.Write(typeB, 0, typeB.Length);
            stream.Write(len, 0, len.Length);
            // GetBuffer can return more bytes than were written, so only size bytes are taken from
            // it.
            stream.Write(args, 0, size);
            byte[] retVal = new byte[totalLen];
            // Likewise only totalLen bytes are taken from the stream's buffer.
            Array.Copy(stream.GetBuffer(), retVal, retVal.Length);
            
            if (totalLen != retVal.Length) throw new InvalidOperationException(Translate.Language.T("CyraNia_Cr_Lic_Message_ToByte_ChecksizeNeedTranslate"));//("Byte size check failed.");

            return retVal;
        }

        /// <summary>
        /// Converts the network packet bytes to Message values
        /// </summary>
        /// <param name="bytes">Received packet bytes</param>
        /// <returns>Message read from the packet</returns>
        public static Message FromPacketBytes(byte[] bytes)
        {
            MemoryStream mem = new MemoryStream(bytes);

            byte[] len = new byte[4];
            byte[] date = new byte[8];
            byte[] type = new byte[1];
            byte[] rlen = new byte[4];
            // Body length after the 17 header bytes; an array shorter than 17 bytes makes this
            // negative and the allocation below throws.
            int plen = bytes.Length - (len.Length + date.Length + type.Length + rlen.Length);
            byte[] data = new byte[plen];

            mem.Read(len, 0, len.Length);
            mem.Read(date, 0, date.Length);
            mem.Read(type, 0, type.Length);
            mem.Read(rlen, 0, rlen.Length);
            mem.Read(data, 0, data.Length);

            var lenn = BitConverter.ToInt32(len, 0);
            // The length prefix must equal the array length, so a packet must be passed in whole
            // and alone.
            if (lenn != bytes.Length) throw new InvalidOperationException(Translate.Language.T("CyraNia_Cr_Lic_Message_ToByte_ChecksizeNeedTranslate"));// ("Byte size check failed.");
            var dat = BitConverter.ToInt64(date, 0);
            byte _type = type[0];
            int arglen = BitConverter.ToInt32(rlen, 0);
            int pos = 0;
            var args = new List<string>();
            // An argument length that runs past the end of the body makes ToInt32 or GetString
            // throw.
            for (int i = 0; i < arglen; i++)
            {
                int size = BitConverter.ToInt32(data, pos);
                pos += sizeof(int);
                string arg = System.Text.Encoding.UTF8.GetString(data, pos, size);
                pos += size;
                args.Add(arg);
            }
            var time = DateTime.FromFileTime(dat);
            // The byte is cast unchecked, so values outside the defined types pass through as they
            // are.
            var t = (MessageType)_type;
            return new Message(time, t, args.ToArray());
        }
    }
}
