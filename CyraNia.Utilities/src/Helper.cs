using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;

namespace CyraNia.Utilities
{
    /// <summary>
    /// General helpers that the parts call as CyraNia.Utilities.Helper (written from their callers).
    /// </summary>
    public class Helper
    {
        /// <summary>
        /// Serializes a [Serializable] object with the BinaryFormatter and returns it as a Base64
        /// string, the form that BinaryDeserialize reads back.
        /// </summary>
        public static string BinarySerialize(object value)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, value);
                return Convert.ToBase64String(stream.ToArray());
            }
        }

        public static object BinaryDeserialize(string value)
        {
            using (MemoryStream stream = new MemoryStream(Convert.FromBase64String(value)))
                return new BinaryFormatter().Deserialize(stream);
        }

        /// <summary>
        /// The folder of the 32-bit system files: SysWOW64 on a 64-bit Windows, else System32.
        /// </summary>
        public static string GetX86SystemDirectory()
        {
            string folder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.SystemX86);
            return string.IsNullOrEmpty(folder) ? System.Environment.SystemDirectory : folder;
        }

        /// <summary>
        /// Reads an embedded resource of the calling assembly by its full manifest name; null when
        /// the assembly holds no such resource.
        /// </summary>
        public static byte[] GetResourceObject(string ResourceName)
        {
            using (Stream stream = Assembly.GetCallingAssembly().GetManifestResourceStream(ResourceName))
            {
                if (stream == null)
                    return null;
                byte[] data = new byte[stream.Length];
                stream.Read(data, 0, data.Length);
                return data;
            }
        }
    }
}
