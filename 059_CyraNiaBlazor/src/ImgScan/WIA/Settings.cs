using System.ComponentModel;

namespace CyraNia.Blazor.ImgScan.WIA
{
    /// <summary>
    /// Static holders for scanner settings. One holds the values shown during a scan, the other the
    /// values applied to the next scan. Both are shared process-wide and start as null.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public class Settings
    {
        #region --Fields--
        /// <summary>
        /// Static, so every Settings instance shares these values.
        /// </summary>
        private static WIAValues _CurrentValues;
        private static WIAValues _Values;
        #endregion

        #region --Constructors--
        public Settings()
        {
        }
        #endregion

        #region --Proeprties--
        /// <summary>  
        /// <b>Do Not Use, Only For Internal Use</b>
        /// A Properties That Contains The Current Settings While
        /// Scanning, So It Useful For Showing The Current Settings
        /// In The Propergrid
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ReadOnly(true)]
        public static WIAValues CurrentValues
        {
            get
            {
                return _CurrentValues;
            }
            set
            {
                _CurrentValues = value;   
            }
        }

        /// <summary>
        /// <b>Do Not Use, Only For Internal Use</b>
        /// Any Changes In This Propert Will Be Refleceted On The
        /// Next Scan, So It For Setting The Scanning Settings
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public static WIAValues Values
        {
            get
            {
                return _Values;
            }
            set
            {
                _Values = value;
            }
        }
        #endregion
    }


    /// <summary>
    /// Groups the device settings and image settings of one scan. The internal flag is passed down
    /// to both when they are created.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]

    public class WIAValues
    {
        #region --Fields--
        private bool _IsInternalSetting;
        private DeviceSettings _WIADeviceSettings;
        private ImageSettings _WIAImageSettings;
        #endregion

        public WIAValues()
        {
            // The second assignment overrides the first, so the parameterless constructor always
            // builds non-internal settings.
            this._IsInternalSetting = true;
            this._IsInternalSetting = false;
            // Each settings object receives a copy of the flag at construction. Later changes must
            // go through SetInternalValue.
            this._WIADeviceSettings = new DeviceSettings(this._IsInternalSetting);
            this._WIAImageSettings = new ImageSettings(this._IsInternalSetting);
        }

        public WIAValues(bool IsInternalSetting)
        {
            this._IsInternalSetting = IsInternalSetting;
            this._WIADeviceSettings = new DeviceSettings(this._IsInternalSetting);
            this._WIAImageSettings = new ImageSettings(this._IsInternalSetting);
        }

        #region --Properties--
        /// <summary>
        /// A Properties That Represents The Device Settings (Just how do it Scan!)
        /// </summary>
        public DeviceSettings WIADeviceSettings
        {
            get
            {
                return this._WIADeviceSettings;
            }
            set
            {
                this._WIADeviceSettings = value;
            }
        }

        /// <summary>
        /// A Properties That Represents The Image Settings (How the Image Must Be Shown)
        /// </summary>
        public ImageSettings WIAImageSettings
        {
            get
            {
                return this._WIAImageSettings;
            }
            set
            {
                this._WIAImageSettings = value;
            }
        }
        #endregion

        #region --Methods--
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void SetInternalValue(bool value)
        {
            // A null check is needed because the property setters accept null.
            if (this._WIADeviceSettings != null)
            {
                this._WIADeviceSettings.SetInternal(value);
            }
            if (this._WIAImageSettings != null)
            {
                this._WIAImageSettings.SetInternal(value);
            }
        }
        #endregion
    }
}
