using System.Collections.Generic;

namespace Translate
{
    /// <summary>
    /// Texts of the licence connection by key. The texts are those the callers' comments give; a key
    /// with no text here (the Rfc passphrase and salt) reads back as the key itself.
    /// Compiled into each assembly that calls it (CyraNia.LicenseConnection, and CyraNia.Environment for
    /// SLSecurityReader).
    /// </summary>
    internal static class Language
    {
        static readonly Dictionary<string, string> texts = new Dictionary<string, string>
        {
            { "CyraNia_Cr_Lic_LicServProd_Struct_SecErrorNeedTranslate", "Server security error!" },
            { "CyraNia_Cr_Lic_LicServProd_Struct_secAssErrorNeedTranslate", "Application security assembly error: " },
            { "CyraNia_Cr_Lic_LicServProd_Struct_Ver_Layer_SearchText_NoNeedTranslate", "Version=" },
            { "CyraNia_Cr_Lic_Message_ToByte_ChecksizeNeedTranslate", "Byte size check failed." }
        };

        /// <summary>
        /// Text of the given key.
        /// </summary>
        public static string T(string key)
        {
            string text;
            return texts.TryGetValue(key, out text) ? text : key;
        }
    }
}
