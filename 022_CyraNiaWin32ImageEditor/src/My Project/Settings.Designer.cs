// The VB "My.Settings" of the editor (the first commit holds its callers, not the settings class):
// the user settings the dialogs read and write, kept by the .NET settings provider.
namespace CyraNia.Win32.ImageEditor.My
{
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal sealed partial class MySettings : global::System.Configuration.ApplicationSettingsBase
    {
        private static MySettings defaultInstance = ((MySettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new MySettings())));

        public static MySettings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ReadBarcodeType
        {
            get
            {
                return ((int)(this["ReadBarcodeType"]));
            }
            set
            {
                this["ReadBarcodeType"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ReadBarcodeOrientation
        {
            get
            {
                return ((int)(this["ReadBarcodeOrientation"]));
            }
            set
            {
                this["ReadBarcodeOrientation"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReadStopOnFirstResult
        {
            get
            {
                return ((bool)(this["ReadStopOnFirstResult"]));
            }
            set
            {
                this["ReadStopOnFirstResult"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int OCRLanguage
        {
            get
            {
                return ((int)(this["OCRLanguage"]));
            }
            set
            {
                this["OCRLanguage"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3")]
        public int OCRType
        {
            get
            {
                return ((int)(this["OCRType"]));
            }
            set
            {
                this["OCRType"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ActiveSourceName
        {
            get
            {
                return ((string)(this["ActiveSourceName"]));
            }
            set
            {
                this["ActiveSourceName"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int AcquireMode
        {
            get
            {
                return ((int)(this["AcquireMode"]));
            }
            set
            {
                this["AcquireMode"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("18")]
        public int ImageFormat
        {
            get
            {
                return ((int)(this["ImageFormat"]));
            }
            set
            {
                this["ImageFormat"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int PritaRiaression
        {
            get
            {
                return ((int)(this["PritaRiaression"]));
            }
            set
            {
                this["PritaRiaression"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ImageTransferMode
        {
            get
            {
                return ((int)(this["ImageTransferMode"]));
            }
            set
            {
                this["ImageTransferMode"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("IMG")]
        public string FileNamePrefix
        {
            get
            {
                return ((string)(this["FileNamePrefix"]));
            }
            set
            {
                this["FileNamePrefix"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string OutputDirectory
        {
            get
            {
                return ((string)(this["OutputDirectory"]));
            }
            set
            {
                this["OutputDirectory"] = value;
            }
        }
    }

    [global::Microsoft.VisualBasic.HideModuleNameAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal static class MySettingsProperty
    {
        [global::System.ComponentModel.Design.HelpKeywordAttribute("My.Settings")]
        internal static global::CyraNia.Win32.ImageEditor.My.MySettings Settings
        {
            get
            {
                return global::CyraNia.Win32.ImageEditor.My.MySettings.Default;
            }
        }
    }
}
