// Stand-in for Silverlight's System.IO.IsolatedStorage.IsolatedStorageSettings: key/value settings
// kept in the user's isolated storage (one "key=value" line each; values read back as text).
using System.Collections.Generic;

namespace System.IO.IsolatedStorage
{
    public sealed class IsolatedStorageSettings : Dictionary<string, object>
    {
        private const string FileName = "ApplicationSettings.txt";
        private static IsolatedStorageSettings m_ApplicationSettings;

        public static IsolatedStorageSettings ApplicationSettings
        {
            get
            {
                if (m_ApplicationSettings == null)
                {
                    m_ApplicationSettings = new IsolatedStorageSettings();
                    using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForAssembly())
                    {
                        if (store.FileExists(FileName))
                        {
                            using (StreamReader reader = new StreamReader(store.OpenFile(FileName, FileMode.Open)))
                            {
                                string line;
                                while ((line = reader.ReadLine()) != null)
                                {
                                    int pos = line.IndexOf('=');
                                    if (pos > 0)
                                        m_ApplicationSettings[line.Substring(0, pos)] = line.Substring(pos + 1);
                                }
                            }
                        }
                    }
                }
                return m_ApplicationSettings;
            }
        }

        public bool Contains(string key)
        {
            return ContainsKey(key);
        }

        public void Save()
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForAssembly())
            using (StreamWriter writer = new StreamWriter(store.OpenFile(FileName, FileMode.Create)))
            {
                foreach (KeyValuePair<string, object> item in this)
                    writer.WriteLine(item.Key + "=" + item.Value);
            }
        }
    }
}
