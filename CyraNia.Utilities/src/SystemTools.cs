using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace CyraNia.Utilities
{
    /// <summary>
    /// Where the parts find their run-time assemblies and native libraries.
    /// </summary>
    public class SystemTools
    {
        /// <summary>
        /// Returns the full path of a file named AssemblyName (".dll" added when it has no
        /// extension) in the application folder, the folder of this assembly or, for a native
        /// library, the system folder; the path in the application folder when it is nowhere, so
        /// callers that test File.Exists see it missing.
        /// </summary>
        public static string FindAssemblyPath(string AssemblyName, bool NativeLibrary)
        {
            string fileName = AssemblyName.EndsWith(".dll", StringComparison.OrdinalIgnoreCase) ? AssemblyName : AssemblyName + ".dll";
            List<string> folders = new List<string>();
            folders.Add(AppDomain.CurrentDomain.BaseDirectory);
            folders.Add(Path.GetDirectoryName(typeof(SystemTools).Assembly.Location));
            if (NativeLibrary)
                folders.Add(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Windows));
            foreach (string folder in folders)
            {
                if (string.IsNullOrEmpty(folder))
                    continue;
                string path = Path.Combine(folder, fileName);
                if (File.Exists(path))
                    return path;
            }
            return Path.Combine(folders[0], fileName);
        }

        public static bool IsRunningInX64BitMode
        {
            get { return IntPtr.Size == 8; }
        }

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool Wow64EnableWow64FsRedirection(bool enable);

        /// <summary>
        /// Turns the WOW64 file system redirection of a 32-bit process on or off; false where the
        /// system has none.
        /// </summary>
        public static bool Wow64FsRedirection(bool enable)
        {
            try
            {
                return Wow64EnableWow64FsRedirection(enable);
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static List<EnumNameValue> EnumToList<T>()
        {
            List<EnumNameValue> list = new List<EnumNameValue>();
            foreach (object value in Enum.GetValues(typeof(T)))
                list.Add(new EnumNameValue { Name = Enum.GetName(typeof(T), value), Value = Convert.ToInt32(value) });
            return list;
        }
    }

    public class EnumNameValue
    {
        public string Name { get; set; }
        public int Value { get; set; }
    }
}
