using System;
using System.Management;
using System.Security.Cryptography;
using System.Text;

namespace CyraNia.Environment
{
    /// <summary>
    /// Machine key: a digest over the processor, network adapter and volume ids that WMI gives
    /// (where WMI is missing, as under Mono, each id reads as empty).
    /// </summary>
    internal static class AlvoraSecurity
    {
        /// <summary>
        /// Digest of a value, as groups of four hex digits.
        /// </summary>
        internal static string Abstract(string Value)
        {
            byte[] hash = new MD5CryptoServiceProvider().ComputeHash(Encoding.ASCII.GetBytes(Value));
            StringBuilder text = new StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                if (i > 0 && i % 2 == 0) text.Append('-');
                text.Append(hash[i].ToString("X2"));
            }
            return text.ToString();
        }

        internal static string GetProcessor()
        {
            return ReadWmi("Win32_Processor", "ProcessorId");
        }

        internal static string GetMacAddress()
        {
            return ReadWmi("Win32_NetworkAdapterConfiguration", "MACAddress");
        }

        internal static string GetVolume()
        {
            return ReadWmi("Win32_LogicalDisk", "VolumeSerialNumber");
        }

        /// <summary>
        /// Registration code of this machine.
        /// </summary>
        internal static string RegisterCode()
        {
            return Abstract("CPU" + GetProcessor() + "MAC" + GetMacAddress() + "VOLUME" + GetVolume());
        }

        /// <summary>
        /// First value of a property over the instances of a WMI class; empty when there is none.
        /// </summary>
        static string ReadWmi(string ClassName, string PropertyName)
        {
            try
            {
                foreach (ManagementObject instance in new ManagementClass(ClassName).GetInstances())
                {
                    object value = instance[PropertyName];
                    if (value != null)
                        return value.ToString();
                }
            }
            catch
            {
            }
            return string.Empty;
        }
    }
}
