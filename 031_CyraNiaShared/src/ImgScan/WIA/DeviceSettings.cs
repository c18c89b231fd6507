/*
 * Holds the settings of one scanner device as typed properties, and each property works in one of
 * two modes. When a device object was passed to the constructor, every scalar getter and setter
 * reaches that object's member by name through Type.InvokeMember, and the private backing fields
 * stay unused. Otherwise the backing fields hold the values. Before any write, a setter asks
 * InternalReadOnlyProperty, which blocks the write only when the cache flag is off, the changeable
 * flag is on and the property carries ReadOnly(true); a blocked write is dropped without any
 * error. The three list properties always keep their value in this object, and pass it with the
 * device object to ComPropertyHelper.InitializeListType before storing it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace CyraNia.Shared.ImgScan.WIA
{
    /// <summary>
    /// This class is used to simulate COM object 'WIA.Device' in .Net
    /// </summary>
    public class DeviceSettings
    {
        /// <summary>
        /// The late-bound device object. When it is non-null, it replaces the backing fields for
        /// every scalar property, and the list setters also hand it to ComPropertyHelper. Only the
        /// second constructor assigns it, so it does not change for the life of the instance.
        /// </summary>
        private object _deviceInterface;
        /// <summary>
        /// Backs DocumentHandlingCapabilities. It is used even when a device object exists, because
        /// that property's getter never reads the device. It stays null until the setter stores a
        /// list.
        /// </summary>
        private List<DocumentHandlingSelect> _documentHandlingCapabilities;
        /// <summary>
        /// Backs DocumentHandlingSelect in detached mode. The field's spelling differs from the
        /// property name, so searching for the property name will not find this field.
        /// </summary>
        private DocumentHandlingSelect _documentHandelingSelect;
        private bool _showProgressIndicator;
        private HardwareConfiguration _hardwareConfiguration;
        private ConnectionStatus _connectionStatus;
        private int _horizontalBedSize;
        private int _verticalBedSize;
        private int _horizontalSheetFeedSize;
        private int _verticalSheetFeedSize;
        private HorizontalRegistration _sheetFeederRegistration;
        private HorizontalRegistration _horizontalBedRegistration;
        private VerticalRegistration _verticalBedRegistration;
        private int _platenColor;
        private int _filterSelect;
        private int _ditherSelect;
        private int _ditherPatternData;
        private int _maxScanTime;
        private ShowPreviewControl _showPreviewControl;
        private int _minHorizontalSheetFeedSize;
        private int _minVerticalSheetFeedSize;
        /// <summary>
        /// The two resolution lists work like the capabilities list: they are always local, start
        /// as null and hold whatever reference the setter stored.
        /// </summary>
        private List<int> _horizontalResolutions;
        private List<int> _verticalResolutions;
        private int _endorserCharacters;
        private WiaDeviceType _type;
        /// <summary>
        /// DeviceTime and PadColor are ushort fields. In device mode their getters unbox the
        /// returned value as ushort, so the device must return exactly that type.
        /// </summary>
        private ushort _deviceTime;
        private ushort _padColor;
        private int _scanAheadPages;
        private int _pages;
        private PageSize _pageSize;
        private Preview _preview;
        /// <summary>
        /// Backing store for the internal _isUsingCacheSetting property. While it is true, the
        /// read-only check is skipped for every setter.
        /// </summary>
        private bool m__isUsingCacheSetting;
        /// <summary>
        /// Defaults to true, but only in detached mode. With a device object, the getter returns
        /// the device's value and this field is never consulted.
        /// </summary>
        private bool _abortWhenNoPaperDetected = true;
        /// <summary>
        /// The initializer is always overwritten, because both constructors assign this flag from
        /// their isChangeable argument.
        /// </summary>
        private bool _isChangeable = true;
        /// <summary>
        /// The string fields start as string.Empty, so detached getters return an empty string
        /// rather than null until something is set. A setter can still store null, because no
        /// setter checks its value.
        /// </summary>
        private string _deviceID = string.Empty;
        private string _vendorDescription = string.Empty;
        private string _deviceDescription = string.Empty;
        private string _portName = string.Empty;
        private string _deviceName = string.Empty;
        private string _serverName = string.Empty;
        private string _remoteDeviceID = string.Empty;
        private string _uiClassID = string.Empty;
        private string _baudrate = string.Empty;
        private string _wiaVersion = string.Empty;
        private string _driverVersion = string.Empty;
        private string _pnpID = string.Empty;
        private string _firmwareVersion = string.Empty;
        private string _userName = string.Empty;
        private string _serviceID = string.Empty;
        private string _scannerDeviceID = string.Empty;
        private string _globalIdentity = string.Empty;
        private string _endorserString = string.Empty;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="isChangeable">Initialize _isChangeable</param>
        internal DeviceSettings(bool isChangeable)
        {
            // Detached mode: _deviceInterface stays null, so every property reads and writes its
            // own field. If isChangeable is true, properties marked ReadOnly(true) cannot be set
            // afterwards until SetDesignMode(false) is called or _isUsingCacheSetting is turned
            // on.
            _isChangeable = isChangeable;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="deviceInterface">Initialize _deviceInterface</param>
        /// <param name="isChangeable">Initialize _isChangeable</param>
        internal DeviceSettings(object deviceInterface, bool isChangeable)
        {
            // Device-backed mode: the object is stored as given, with no null check, so passing
            // null behaves exactly like the detached constructor.
            _deviceInterface = deviceInterface;
            _isChangeable = isChangeable;
        }

        #region Properties from device information
        /// <summary>
        /// InternalReadOnlyProperty reads this ReadOnly(true) attribute at run time, so it does
        /// more than guide a designer. Removing it makes the setter write even when the object is
        /// changeable.
        /// </summary>
        [ReadOnly(true)]
        public CyraNia.Shared.ImgScan.WIA.WiaDeviceType DeviceType
        {
            // Reads the device member named "Type", not "DeviceType". The boxed result must be a
            // WiaDeviceType or a value of its underlying type; otherwise the cast throws
            // InvalidCastException.
            get
            {
                if (_deviceInterface != null)
                {
                    return (WiaDeviceType)_deviceInterface.GetType().InvokeMember("Type", BindingFlags.GetProperty, null, _deviceInterface, null);
                }
                else
                {
                    return _type;
                }
            }
            set
            {
                // This passes "DeviceType", the property name. InternalReadOnlyProperty looks names
                // up on this class, so the check uses that exact string.
                if (!InternalReadOnlyProperty("DeviceType"))
                {
                    // The write goes to the same device member, "Type". With a device object
                    // present, the local _type field is neither written nor read, so it keeps
                    // whatever it held before.
                    if (_deviceInterface != null)
                    {
                        _deviceInterface.GetType().InvokeMember("Type", BindingFlags.SetProperty, null, _deviceInterface, new object[] { value });
                    }
                    else
                    {
                        _type = value;
                    }

                }
            }
        }

        [ReadOnly(true)]
        public string DeviceID
        {
            // InvokeMember with BindingFlags.GetProperty finds the member by name at run time. A
            // missing member, or a failure inside it, surfaces as an exception that this getter
            // does not catch.
            get
            {
                if (_deviceInterface != null)
                {
                    // A (string) cast accepts null. A device that returns null therefore yields
                    // null here, even though the detached default is string.Empty.
                    return (string)_deviceInterface.GetType().InvokeMember("DeviceID", BindingFlags.GetProperty, null, _deviceInterface, null);
                }
                else
                {
                    return _deviceID;
                }
            }
            set
            {
                // Trace for an object built as changeable with the cache flag off: DeviceID has
                // ReadOnly(true), so the check returns true and the assignment is skipped without
                // error. After SetDesignMode(false), the same call returns false and the value is
                // written.
                if (!InternalReadOnlyProperty("DeviceID"))
                {
                    if (_deviceInterface != null)
                    {
                        // The new value travels as the single element of the argument array that
                        // SetProperty passes to the device member.
                        _deviceInterface.GetType().InvokeMember("DeviceID", BindingFlags.SetProperty, null, _deviceInterface, new object[] { value });
                    }
                    else
                    {
                        _deviceID = value;
                    }

                }
            }
        }

        [ReadOnly(true)]
        public string VendorDescription
        {
            // Each read goes to the device again and nothing is cached, so two reads can differ if
            // the device's value changes between them.
            get
            {
                if (_deviceInterface != null)
                {
                    return (string)_deviceInterface.GetType().InvokeMember("VendorDescription", BindingFlags.GetProperty, null, _deviceInterface, null);
                }
                else
                {
                    return _vendorDescription;
                }
            }
            set
            {
                // As in every setter, a skipped write gives the caller no signal. To find out
                // whether the value took effect, read the property back.
                if (!InternalReadOnlyProperty("VendorDescription"))
                {
                    if (_deviceInterface != null)
                    {
                        _deviceInterface.GetType().InvokeMember("VendorDescription", BindingFlags.SetProperty, null, _deviceInterface, new object[] { value });
                    }
                    else
                    {
                        _vendorDescription = value;
                    }

                }
            }
        }

        [ReadOnly(true)]
        public string DeviceDescription
        {
            // The getter and setter each pass their own string literal to InvokeMember, so
            // renaming the device member means changing both places.
            get
            {
                if (_deviceInterface != null)
                {
                    return (string)_deviceInterface.GetType().InvokeMember("DeviceDescription", BindingFlags.GetProperty, null, _deviceInterface, null);
                }
                else
                {
                    return _deviceDescription;
                }
            }
            set
            {
                if (!InternalReadOnlyProperty("DeviceDescription"))
                {
                    if (_deviceInterface != null)
                    {
                        _deviceInterface.GetType().InvokeMember("DeviceDescription", BindingFlags.SetProperty, null, _deviceInterface, new object[] { value });
                    }
                    else
                    {
                        _deviceDescription = value;
                    }

                }
            }
        }

        [ReadOnly(true)]
        public string PortName
        {
            // The name passed to InvokeMember and the name passed to InternalReadOnlyProperty are
            // separate literals. Renaming the C# property requires updating the check's literal
            // too, or the check stops finding the property.
            get
            {
                if (_deviceInterface != null)
                {
                    return (string)_deviceInterface.GetType().InvokeMember("PortName", BindingFlags.GetProperty, null, _deviceInterface, null);
                }
                else
                {
                    return _portName;
                }
            }
            set
            {
                // This literal must match the C# property name exactly, because GetProperty
                // matches case-sensitively by default. With a mismatch the lookup returns null and
                // the write is always allowed.
                if (!InternalReadOnlyProperty("PortName"))
                {
                    if (_deviceInterface != null)
                    {
                        _deviceInterface.GetType().InvokeMember("PortName", BindingFlags.SetProperty, null, _deviceInterface, new object[] { value });
                    }
                    else
                    {
                        _portName = value;
                    }

                }
            }
        }

        [ReadOnly(true)]
        public string DeviceName
        {
            get
            {
                if (_deviceInterface != null)
                {
                    // The result is cast directly to string. A device member that returns any
                    // other type throws InvalidCastException at this point.
                    return (string)_deviceInterface.GetType().InvokeMember("DeviceName", BindingFlags.GetProperty, null, _deviceInterface, null);
                }
                else
                {
                    return _deviceName;
                }
            }
            set
            {
                if (!InternalReadOnlyProperty("DeviceName"))
                {
                    if (_deviceInterface != null)
                    {
                        _deviceInterface.GetType().InvokeMember("DeviceName", BindingFlags.SetProperty, null, _deviceInterface, new object[] { value });
                    }
                    else
                    {
                        _deviceName = value;
                    }

                }
            }
        }

        [ReadOnly(true)]
        public string ServerName
        {
            get
            {
                if (_deviceInterface != null)
                {
                    // In device mode the value comes from the device object; in detached mode it
                    // is whatever was last stored, or string.Empty.
                    return (string)_deviceInterface.GetType().InvokeMember("ServerName", BindingFlags.GetProperty, null, _deviceInterface, null);
                }
                else
                {
                    return _serverName;
                }
            }
            set
            {
                if (!InternalReadOnlyProperty("ServerName"))
                {
                    if (_deviceInterface != null)
                    {
                        _deviceInterface.GetType().InvokeMember("ServerName", BindingFlags.SetProperty, null, _deviceInterface, new object[] { value });
                    }
                    else
                    {
                        _serverName = value;
                    }

                }
            }
        }

        [ReadOnly(true)]
        public string RemoteDeviceID
        {
            get
            {
                if (_deviceInterface != null)
                {
                    // The device member is spelled "RemoteDeviceId", which differs in case from
                    // this property's name. The read-only lookup uses this property's name.
                    return (string)_deviceInterface.GetType().InvokeMember("RemoteDeviceId", BindingFlags.GetProperty, null, _deviceInterface, null);
                }
                else
                {
                    return _remoteDeviceID;
                }
            }
            set
            {
                // The check uses the property's own spelling, while the device write below uses
                // "RemoteDeviceId". Using the device spelling in the check would make GetProperty
                // return null and would always allow the write.
                if (!InternalReadOnlyProperty("RemoteDeviceID"))
                {
                    if (_deviceInterface != null)
                    {
                        // The device-side spelling must match the getter's, so that both reach the
                        // same device member.
                        _deviceInterface.GetType().InvokeMember("RemoteDeviceId", BindingFlags.SetProperty, null, _deviceInterface, new object[] { value });
                    }
                    else
                    {
                        _remoteDeviceID = value;
                    }

                }
            }
        }

        [ReadOnly(true)]
        public string UiClassID
        {
            get
            {
                if (_deviceInterface != null)
                {
                    // The device member is spelled "UiClassId", which differs in case from this
                    // property's name. The read-only lookup uses this property's name.
                    return (string)_deviceInterface.GetType().InvokeMember("UiClassId", BindingFlags.GetProperty, null, _deviceInterface, null);
                }
                else
                {
                    return _uiClassID;
                }
            }
            set
            {
                // As with RemoteDeviceID, the check takes the C# spelling "UiClassID", and the
                // device calls take "UiClassId".
                if (!InternalReadOnlyProperty("UiClassID"))
                {
                    if (_deviceInterface != null)
                    {
                        _deviceInterface.GetType().InvokeMember("UiClassId", BindingFlags.SetProperty, null, _deviceInterface, new object[] { value });
                    }
                    else
                    {
                        _uiClassID = value;
                    }

                }
            }
        }

        [ReadOnly(true)]
        public CyraNia.Shared.ImgScan.WIA.HardwareConfiguration HardwareConfiguration
        {
            get
            {
                if (_deviceInterface != null)
                {
                    // Cast to HardwareConfiguration. The device member has the same name as this
                    // property, unlike the properties spelled with "Id".
                    return (HardwareConfiguration)_deviceInterface.GetType().InvokeMember("HardwareConfiguration", BindingFlags.GetProperty, null, _deviceInterface, null);
                }
                else
                {
                    return _hardwareConfiguration;
                }
            }
            set
            {
                if (!InternalReadOnlyProperty("HardwareConfiguration"))
                {
                    if (_deviceInterface != null)
                    {
                        _deviceInterface.GetType().InvokeMember("HardwareConfiguration", BindingFlags.SetProperty, null, _deviceInterface, new object[] { value });
                    }
                    else
                    {
                        _hardwareConfiguration = value;
                    }

                }
            }
        }

        [ReadOnly(true)]
        public string Baudrate
        {
            get
            {
                if (_deviceInterface != null)
                {
                    // Baudrate is typed as string here, so a device that returns a boxed number
                    // makes this cast throw InvalidCastException instead of converting the number
                    // to text.
                    return (string)_deviceInterface.GetType().InvokeMember("Baudrate", BindingFlags.GetProperty, null, _deviceInterface, null);
                }
                else
                {
                    return _baudrate;
                }
            }
            set
            {
                if (!InternalReadOnlyProperty("Baudrate"))
                {
                    if (_deviceInterface != null)
                    {
                        _deviceInterface.GetType().InvokeMember("Baudrate", BindingFlags.SetProperty, null, _deviceInterface, new object[] { value });
                    }
                    else
                    {
                        _baudrate = value;
                    }

                }
            }
        }

        [ReadOnly(true)]
        public string WiaVersion
        {
            get
            {
                if (_deviceInterface != null)
                {
                    // Device mode returns the device's string; detached mode returns _wiaVersion,
                    // which is string.Empty until it is set.
                    return (string)_deviceInterface.GetType().InvokeMember("WiaVersion", BindingFlags.GetProperty, null, _deviceInterface, null);
                }
                else
                {
                    return _wiaVersion;
                }
            }
            set
            {
                if (!InternalReadOnlyProperty("WiaVersion"))
                {
                    if (_deviceInterface != null)
                    {
                        _deviceInterface.GetType().InvokeMember("WiaVersion", BindingFlags.SetProperty, null, _deviceInterface, new object[] { value });
                    }
                    else
                    {
                        _wiaVersion = value;
                    }

                }
            }
        }

        [ReadOnly(true)]
        public string DriverVersion
        {
            get
            {
                if (_deviceInterface != null)
                {
                    // Same string pattern as WiaVersion, backed by _driverVersion in detached
                    // mode.
                    return (string)_deviceInterface.GetType().InvokeMember("DriverVersion", BindingFlags.GetProperty, null, _deviceInterface, null);
                }
                else
                {
                    return _driverVersion;
                }
            }
            set
            {
                if (!InternalReadOnlyProperty("DriverVersion"))
                {
                    if (_deviceInterface != null)
                    {
                        _deviceInterface.GetType().InvokeMember("DriverVersion", BindingFlags.SetProperty, null, _deviceInterface, new object[] { value });
                    }
                    else
                    {
                        _driverVersion = value;
                    }

                }
            }
        }

        [ReadOnly(true)]
        public string PnpID
        {
            get
            {
                if (_deviceInterface != null)
                {
                    // The device member name "PnpID" is spelled the same as this property, so the
                    // one literal works for both the device call and the read-only check.
                    return (string)_deviceInterface.GetType().InvokeMember("PnpID", BindingFlags.GetProperty, null, _deviceInterface, null);
                }
                else
                {
                    return _pnpID;
                }
            }
            set
            {
                if (!InternalReadOnlyProperty("PnpID"))
                {
                    if (_deviceInterface != null)
                    {
                        _deviceInterface.GetType().InvokeMember("PnpID", BindingFlags.SetProperty, null, _deviceInterface, new object[] { value });
                    }
                    else
                    {
                        _pnpID = value;
                    }

                }
            }
        }

        [ReadOnly(true)]
        public string FirmwareVersion
        {
            get
            {
                if (_deviceInterface != null)
                {
                    // Each read is a late-bound call to the device object while it is present.
                    return (string)_deviceInterface.GetType().InvokeMember("FirmwareVersion", BindingFlags.GetProperty, null, _deviceInterface, null);
                }
                else
                {
                    return _firmwareVersion;
                }
            }
            set
            {
                if (!InternalReadOnlyProperty("FirmwareVersion"))
                {
                    if (_deviceInterface != null)
                    {
                        _deviceInterface.GetType().InvokeMember("FirmwareVersion", BindingFlags.SetProperty, null, _deviceInterface, new object[] { value });
                    }
                    else
                    {
                        _firmwareVersion = value;
                    }

                }
            }
        }

        [ReadOnly(true)]
        public CyraNia.Shared.ImgScan.WIA.ConnectionStatus ConnectionStatus
        {
            get
            {
                if (_deviceInterface != null)
                {
                    // Cast to ConnectionStatus. In detached mode the value is the enum's default
                    // until it is set, because the field has no initializer.
                    return (ConnectionStatus)_deviceInterface.GetType().InvokeMember("ConnectionStatus", BindingFlags.GetProperty, null, _deviceInterface, null);
                }
                else
                {
                    return _connectionStatus;
                }
            }
            set
            {
                if (!InternalReadOnlyProperty("ConnectionStatus"))
                {
                    if (_deviceInterface != null)
                    {
                        _deviceInterface.GetType().InvokeMember("ConnectionStatus", BindingFlags.SetProperty, null, _deviceInterface, new object[] { value });
                    }
                    else
                    {
                        _connectionStatus = value;
                    }
                }
            }
        }


        [ReadOnly(true)]
        public int HorizontalBedSize
        {
            get
            {
                if (_deviceInterface != null)
                {
                    // The (int) cast unboxes, so it requires a boxed Int32. A boxed short or long
                    // from the device throws InvalidCastException rather than converting.
                    return (int)_deviceInterface.GetType().InvokeMember("HorizontalBedSize", BindingFlags.GetProperty, null, _deviceInterface, null);
                }
                else
                {
                    // Detached default is 0, because _horizontalBedSize has no initializer.
                    return _horizontalBedSize;
                }
            }
            set
            {
                if (!InternalReadOnlyProperty("HorizontalBedSize"))
                {
                    if (_deviceInterface != null)
                    {
                        _deviceInterface.GetType().InvokeMember("HorizontalBedSize", BindingFlags.SetProperty, null, _deviceInterface, new object[] { value });
                    }
                    else
                    {
                        _horizontalBedSize = value;
                    }

                }
            }
        }

        [ReadOnly(true)]
        public int VerticalBedSize
        {
            get
            {
                if (_deviceInterface != null)
                {
                    // Same int unboxing rule as HorizontalBedSize applies to the vertical size.
                    return (int)_deviceInterface.GetType().InvokeMember("VerticalBedSize", BindingFlags.GetProperty, null, _deviceInterface, null);
                }
                else
                {
                    return _verticalBedSize;
                }
            }
            set
            {
                if (!InternalReadOnlyProperty("VerticalBedSize"))
                {
                    if (_deviceInterface != null)
                    {
                        _deviceInterface.GetType().InvokeMember("VerticalBedSize", BindingFlags.SetProperty, null, _deviceInterface, new object[] { value });
                    }
                    else
                    {
                        _verticalBedSize = value;
                    }

                }
            }
        }

        [ReadOnly(true)]
        public int HorizontalSheetFeedSize
        {
            get
            {
                if (_deviceInterface != null)
                {
                    // The sheet-feed sizes follow the same int pattern, with 0 as the detached
                    // default.
                    return (int)_deviceInterface.GetType().InvokeMember("HorizontalSheetFeedSize", BindingFlags.GetProperty, null, _deviceInterface, null);
                }
                else
                {
                    return _horizontalSheetFeedSize;
                }
            }
            set
            {
                if (!InternalReadOnlyProperty("HorizontalSheetFeedSize"))
                {
                    if (_deviceInterface != null)
                    {
                        _deviceInterface.GetType().InvokeMember("HorizontalSheetFeedSize", BindingFlags.SetProperty, null, _deviceInterface, new object[] { value });
                    }
                    else
                    {
                        _horizontalSheetFeedSize = value;
                    }

                }
            }
        }

        [ReadOnly(true)]
        public int VerticalSheetFeedSize
        {
            get
            {
                if (_deviceInterface != null)
                {
                    // The vertical sheet-feed size reads the device member
                    // "VerticalSheetFeedSize", and the read-only check uses the same literal.
                    return (int)_deviceInterface.GetType().InvokeMember("VerticalSheetFeedSize", BindingFlags.GetProperty, null, _deviceInterface, null);
                }
                else
                {
                    return _verticalSheetFeedSize;
                }
            }
            set
            {
                if (!InternalReadOnlyProperty("VerticalSheetFeedSize"))
                {
                    if (_deviceInterface != null)
                    {
                        _deviceInterface.GetType().InvokeMember("VerticalSheetFeedSize", BindingFlags.SetProperty, null, _deviceInterface, new object[] { value });
                    }
                    else
                    {
                        _verticalSheetFeedSize = value;
                    }

                }
            }
        }

        [ReadOnly(true)]
        public CyraNia.Shared.ImgScan.WIA.HorizontalRegistration SheetFeederRegistration
        {
            get
            {
                if (_deviceInterface != null)
                {
                    // Uses the HorizontalRegistration type, as HorizontalBedRegistration does. The
                    // result must unbox to that enum or to its underlying type.
                    return (HorizontalRegistration)_deviceInterface.GetType().InvokeMember("SheetFeederRegistration", BindingFlags.GetProperty, null, _deviceInterface, null);
                }
                else
                {
                    return _sheetFeederRegistration;
                }
            }
            set
            {
                if (!InternalReadOnlyProperty("SheetFeederRegistration"))
                {
                    if (_deviceInterface != null)
                    {
                        _deviceInterface.GetType().InvokeMember("SheetFeederRegistration", BindingFlags.SetProperty, null, _deviceInterface, new object[] { value });
                    }
                    else
                    {
                        _sheetFeederRegistration = value;
                    }

                }
            }
        }

        [ReadOnly(true)]
        public CyraNia.Shared.ImgScan.WIA.HorizontalRegistration HorizontalBedRegistration
        {
            get
            {
                if (_deviceInterface != null)
                {
                    // Shares its type with SheetFeederRegistration but reads its own device
                    // member.
                    return (HorizontalRegistration)_deviceInterface.GetType().InvokeMember("HorizontalBedRegistration", BindingFlags.GetProperty, null, _deviceInterface, null);
                }
                else
                {
                    return _horizontalBedRegistration;
                }
            }
            set
            {
                if (!InternalReadOnlyProperty("HorizontalBedRegistration"))
                {
                    if (_deviceInterface != null)
                    {
                        _deviceInterface.GetType().InvokeMember("HorizontalBedRegistration", BindingFlags.SetProperty, null, _deviceInterface, new object[] { value });
                    }
                    else
                    {
                        _horizontalBedRegistration = value;
                    }

                }
            }
        }

        [ReadOnly(true)]
        public CyraNia.Shared.ImgScan.WIA.VerticalRegistration VerticalBedRegistration
        {
            get
            {
                if (_deviceInterface != null)
                {
                    // This is the only registration property typed as VerticalRegistration.
                    return (VerticalRegistration)_deviceInterface.GetType().InvokeMember("VerticalBedRegistration", BindingFlags.GetProperty, null, _deviceInterface, null);
                }
                else
                {
                    return _verticalBedRegistration;
                }
            }
            set
            {
                if (!InternalReadOnlyProperty("VerticalBedRegistration"))
                {
                    if (_deviceInterface != null)
                    {
                        _deviceInterface.GetType().InvokeMember("VerticalBedRegistration", BindingFlags.SetProperty, null, _deviceInterface, new object[] { value });
                    }
                    else
                    {
                        _verticalBedRegistration = value;
                    }

                }
            }
        }

        [ReadOnly(true)]
        public int PlatenColor
        {
            get
            {
                if (_deviceInterface != null)
                {
                    // Returned as a plain int. This class does not interpret the value.
                    return (int)_deviceInterface.GetType().InvokeMember("PlatenColor", BindingFlags.GetProperty, null, _deviceInterface, null);
                }
                else
                {
                    return _platenColor;
                }
            }
            set
            {
                if (!InternalReadOnlyProperty("PlatenColor"))
                {
                    if (_deviceInterface != null)
                    {
                        _deviceInterface.GetType().InvokeMember("PlatenColor", BindingFlags.SetProperty, null, _deviceInterface, new object[] { value });
                    }
                    else
                    {
                        _platenColor = value;
                    }

                }
            }
        }

        [ReadOnly(true)]
        public int FilterSelect
        {
            get
            {
                if (_deviceInterface != null)
                {
                    // FilterSelect, DitherSelect and DitherPatternData are each returned as a
                    // plain int, with the same unboxing rule as the size properties.
                    return (int)_deviceInterface.GetType().InvokeMember("FilterSelect", BindingFlags.GetProperty, null, _deviceInterface, null);
                }
                else
                {
                    return _filterSelect;
                }
            }
            set
            {
                if (!InternalReadOnlyProperty("FilterSelect"))
                {
                    if (_deviceInterface != null)
                    {
                        _deviceInterface.GetType().InvokeMember("FilterSelect", BindingFlags.SetProperty, null, _deviceInterface, new object[] { value });
                    }
                    else
                    {
                        _filterSelect = value;
                    }

                }
            }
        }

        [ReadOnly(true)]
        public int DitherSelect
        {
            get
            {
                if (_deviceInterface != null)
                {
                    // Device mode needs a boxed Int32 back; detached mode returns 0 until it is
                    // set.
                    return (int)_deviceInterface.GetType().InvokeMember("DitherSelect", BindingFlags.GetProperty, null, _deviceInterface, null);
                }
                else
                {
                    return _ditherSelect;
                }
            }
            set
            {
                if (!InternalReadOnlyProperty("DitherSelect"))
                {
                    if (_deviceInterface != null)
                    {
                        _deviceInterface.GetType().InvokeMember("DitherSelect", BindingFlags.SetProperty, null, _deviceInterface, new object[] { value });
                    }
                    else
                    {
                        _ditherSelect = value;
                    }

                }
            }
        }

        [ReadOnly(true)]
        public int DitherPatternData
        {
            get
            {
                if (_deviceInterface != null)
                {
                    // Same int pattern, backed by _ditherPatternData in detached mode.
                    return (int)_deviceInterface.GetType().InvokeMember("DitherPatternData", BindingFlags.GetProperty, null, _deviceInterface, null);
                }
                else
                {
                    return _ditherPatternData;
                }
            }
            set
            {
                if (!InternalReadOnlyProperty("DitherPatternData"))
                {
                    if (_deviceInterface != null)
                    {
                        _deviceInterface.GetType().InvokeMember("DitherPatternData", BindingFlags.SetProperty, null, _deviceInterface, new object[] { value });
                    }
                    else
                    {
                        _ditherPatternData = value;
                    }

                }
            }
        }

        [ReadOnly(true)]
        public int MaxScanTime
        {
            get
            {
                if (_deviceInterface != null)
                {
                    // Returned unchanged. This class applies no unit or range check to the value
                    // in either mode.
                    return (int)_deviceInterface.GetType().InvokeMember("MaxScanTime", BindingFlags.GetProperty, null, _deviceInterface, null);
                }
                else
                {
                    return _maxScanTime;
                }
            }
            set
            {
                if (!InternalReadOnlyProperty("MaxScanTime"))
                {
                    if (_deviceInterface != null)
                    {
                        _deviceInterface.GetType().InvokeMember("MaxScanTime", BindingFlags.SetProperty, null, _deviceInterface, new object[] { value });
                    }
                    else
                    {
                        _maxScanTime = value;
                    }

                }
            }
        }

        [ReadOnly(true)]
        public CyraNia.Shared.ImgScan.WIA.ShowPreviewControl ShowPreviewControl
        {
            get
            {
                if (_deviceInterface != null)
                {
                    // Cast to ShowPreviewControl. In detached mode the enum's default value
                    // applies until it is set.
                    return (ShowPreviewControl)_deviceInterface.GetType().InvokeMember("ShowPreviewControl", BindingFlags.GetProperty, null, _deviceInterface, null);
                }
                else
                {
                    return _showPreviewControl;
                }
            }
            set
            {
                if (!InternalReadOnlyProperty("ShowPreviewControl"))
                {
                    if (_deviceInterface != null)
                    {
                        _deviceInterface.GetType().InvokeMember("ShowPreviewControl", BindingFlags.SetProperty, null, _deviceInterface, new object[] { value });
                    }
                    else
                    {
                        _showPreviewControl = value;
                    }

                }
            }
        }

        [ReadOnly(true)]
        public int MinHorizontalSheetFeedSize
        {
            get
            {
                if (_deviceInterface != null)
                {
                    // The minimum sheet-feed sizes are plain ints, and no check ties them to the
                    // maximum sizes above.
                    return (int)_deviceInterface.GetType().InvokeMember("MinHorizontalSheetFeedSize", BindingFlags.GetProperty, null, _deviceInterface, null);
                }
                else
                {
                    return _minHorizontalSheetFeedSize;
                }
            }
            set
            {
                if (!InternalReadOnlyProperty("MinHorizontalSheetFeedSize"))
                {
                    if (_deviceInterface != null)
                    {
                        _deviceInterface.GetType().InvokeMember("MinHorizontalSheetFeedSize", BindingFlags.SetProperty, null, _deviceInterface, new object[] { value });
                    }
                    else
                    {
                        _minHorizontalSheetFeedSize = value;
                    }

                }
            }
        }

        [ReadOnly(true)]
        public int MinVerticalSheetFeedSize
        {
            get
            {
                if (_deviceInterface != null)
                {
                    // Same pattern as MinHorizontalSheetFeedSize, for the vertical dimension.
                    return (int)_deviceInterface.GetType().InvokeMember("MinVerticalSheetFeedSize", BindingFlags.GetProperty, null, _deviceInterface, null);
                }
                else
                {
                    return _minVerticalSheetFeedSize;
                }
            }
            set
            {
                if (!InternalReadOnlyProperty("MinVerticalSheetFeedSize"))
                {
                    if (_deviceInterface != null)
                    {
                        _deviceInterface.GetType().InvokeMember("MinVerticalSheetFeedSize", BindingFlags.SetProperty, null, _deviceInterface, new object[] { value });
                    }
                    else
                    {
                        _minVerticalSheetFeedSize = value;
                    }

                }
            }
        }

        [ReadOnly(true)]
        public string UserName
        {
            get
            {
                if (_deviceInterface != null)
                {
                    // Reads the device member "UserName" as a string; detached mode returns
                    // _userName.
                    return (string)_deviceInterface.GetType().InvokeMember("UserName", BindingFlags.GetProperty, null, _deviceInterface, null);
                }
                else
                {
                    return _userName;
                }
            }
            set
            {
                if (!InternalReadOnlyProperty("UserName"))
                {
                    if (_deviceInterface != null)
                    {
                        _deviceInterface.GetType().InvokeMember("UserName", BindingFlags.SetProperty, null, _deviceInterface, new object[] { value });
                    }
                    else
                    {
                        _userName = value;
                    }

                }
            }
        }

        [ReadOnly(true)]
        public string ServiceID
        {
            get
            {
                if (_deviceInterface != null)
                {
                    // Device member "ServiceID", with the same spelling as the property.
                    return (string)_deviceInterface.GetType().InvokeMember("ServiceID", BindingFlags.GetProperty, null, _deviceInterface, null);
                }
                else
                {
                    return _serviceID;
                }
            }
            set
            {
                if (!InternalReadOnlyProperty("ServiceID"))
                {
                    if (_deviceInterface != null)
                    {
                        _deviceInterface.GetType().InvokeMember("ServiceID", BindingFlags.SetProperty, null, _deviceInterface, new object[] { value });
                    }
                    else
                    {
                        _serviceID = value;
                    }

                }
            }
        }

        [ReadOnly(true)]
        public string ScannerDeviceID
        {
            get
            {
                if (_deviceInterface != null)
                {
                    // Device member "ScannerDeviceID", string pattern, with string.Empty as the
                    // detached default.
                    return (string)_deviceInterface.GetType().InvokeMember("ScannerDeviceID", BindingFlags.GetProperty, null, _deviceInterface, null);
                }
                else
                {
                    return _scannerDeviceID;
                }
            }
            set
            {
                if (!InternalReadOnlyProperty("ScannerDeviceID"))
                {
                    if (_deviceInterface != null)
                    {
                        _deviceInterface.GetType().InvokeMember("ScannerDeviceID", BindingFlags.SetProperty, null, _deviceInterface, new object[] { value });
                    }
                    else
                    {
                        _scannerDeviceID = value;
                    }

                }
            }
        }

        [ReadOnly(true)]
        public string GlobalIdentity
        {
            get
            {
                if (_deviceInterface != null)
                {
                    // The last of the string members read from the device by name.
                    return (string)_deviceInterface.GetType().InvokeMember("GlobalIdentity", BindingFlags.GetProperty, null, _deviceInterface, null);
                }
                else
                {
                    return _globalIdentity;
                }
            }
            set
            {
                if (!InternalReadOnlyProperty("GlobalIdentity"))
                {
                    if (_deviceInterface != null)
                    {
                        _deviceInterface.GetType().InvokeMember("GlobalIdentity", BindingFlags.SetProperty, null, _deviceInterface, new object[] { value });
                    }
                    else
                    {
                        _globalIdentity = value;
                    }

                }
            }
        }

        [ReadOnly(true)]
        public List<DocumentHandlingSelect> DocumentHandlingCapabilities
        {
            // Returns the stored list reference itself and never queries the device. Changes a
            // caller makes to the list change this object's list, and the result is null until the
            // setter has run.
            get
            {
                return _documentHandlingCapabilities;
            }
            set
            {
                if (!InternalReadOnlyProperty("DocumentHandlingCapabilities"))
                {
                    // The list, the property name and the device object (which may be null) go to
                    // ComPropertyHelper.InitializeListType before the list is stored. If that call
                    // throws, the previous list stays in place.
                    ComPropertyHelper.InitializeListType(value, "DocumentHandlingCapabilities", _deviceInterface);
                    // Stores the caller's list reference, not a copy.
                    _documentHandlingCapabilities = value;
                }
            }
        }

        [ReadOnly(true)]
        public List<int> HorizontalResolutions
        {
            get
            {
                // Local list only. In device mode, too, this returns what the setter stored.
                return _horizontalResolutions;
            }
            set
            {
                if (!InternalReadOnlyProperty("HorizontalResolutions"))
                {
                    // Same order as the capabilities setter: the helper runs first, and the list
                    // is stored only if the helper returns normally.
                    ComPropertyHelper.InitializeListType(value, "HorizontalResolutions", _deviceInterface);
                    _horizontalResolutions = value;
                }
            }
        }

        [ReadOnly(true)]
        public  List<int> VerticalResolutions
        {
            get
            {
                return _verticalResolutions;
            }
            set
            {
                if (!InternalReadOnlyProperty("VerticalResolutions"))
                {
                    // The vertical resolutions are passed under their own property name, so the
                    // helper can tell the two resolution lists apart.
                    ComPropertyHelper.InitializeListType(value, "VerticalResolutions", _deviceInterface);
                    _verticalResolutions = value;
                }
            }
        }


        [ReadOnly(true)]
        public int EndorserCharacters
        {
            get
            {
                if (_deviceInterface != null)
                {
                    // EndorserCharacters is an int, unlike EndorserString further down, so the
                    // device must return a boxed Int32 here.
                    return (int)_deviceInterface.GetType().InvokeMember("EndorserCharacters", BindingFlags.GetProperty, null, _deviceInterface, null);
                }
                else
                {
                    return _endorserCharacters;
                }
            }
            set
            {
                if (!InternalReadOnlyProperty("EndorserCharacters"))
                {
                    if (_deviceInterface != null)
                    {
                        _deviceInterface.GetType().InvokeMember("EndorserCharacters", BindingFlags.SetProperty, null, _deviceInterface, new object[] { value });
                    }
                    else
                    {
                        _endorserCharacters = value;
                    }

                }
            }
        }
        #endregion

        /// <summary>
        /// An internal switch. While it is true, InternalReadOnlyProperty returns false before any
        /// other test, so every setter writes regardless of the ReadOnly attributes and the
        /// changeable flag. It has no effect on getters.
        /// </summary>
        internal bool _isUsingCacheSetting
        {
            get
            {
                return m__isUsingCacheSetting;
            }
            set
            {
                m__isUsingCacheSetting = value;
            }
        }

        /// <summary>
        /// This property has no ReadOnly attribute, so the check finds none and returns false, and
        /// the setter always writes. The reflection lookup still runs on every set.
        /// </summary>
        public CyraNia.Shared.ImgScan.WIA.DocumentHandlingSelect DocumentHandlingSelect
        {
            get
            {
                if (_deviceInterface != null)
                {
                    // The device member name matches the property name. Only the detached backing
                    // field is spelled differently.
                    return (DocumentHandlingSelect)_deviceInterface.GetType().InvokeMember("DocumentHandlingSelect", BindingFlags.GetProperty, null, _deviceInterface, null);
                }
                else
                {
                    return _documentHandelingSelect;
                }
            }
            set
            {
                if (!InternalReadOnlyProperty("DocumentHandlingSelect"))
                {
                    if (_deviceInterface != null)
                    {
                        _deviceInterface.GetType().InvokeMember("DocumentHandlingSelect", BindingFlags.SetProperty, null, _deviceInterface, new object[] { value });
                    }
                    else
                    {
                        _documentHandelingSelect = value;
                    }

                }
            }
        }



        /// <summary>
        /// DeviceTime has no ReadOnly attribute, so it is writable in every mode.
        /// </summary>
        public ushort DeviceTime
        {
            get
            {
                if (_deviceInterface != null)
                {
                    // The cast unboxes as ushort, so a device that returns a boxed int throws
                    // InvalidCastException here.
                    return (ushort)_deviceInterface.GetType().InvokeMember("DeviceTime", BindingFlags.GetProperty, null, _deviceInterface, null);
                }
                else
                {
                    return _deviceTime;
                }
            }
            set
            {
                if (!InternalReadOnlyProperty("DeviceTime"))
                {
                    if (_deviceInterface != null)
                    {
                        _deviceInterface.GetType().InvokeMember("DeviceTime", BindingFlags.SetProperty, null, _deviceInterface, new object[] { value });
                    }
                    else
                    {
                        _deviceTime = value;
                    }

                }
            }
        }

        /// <summary>
        /// PadColor has the same ushort rule as DeviceTime and no ReadOnly attribute.
        /// </summary>
        public ushort PadColor
        {
            get
            {
                if (_deviceInterface != null)
                {
                    return (ushort)_deviceInterface.GetType().InvokeMember("PadColor", BindingFlags.GetProperty, null, _deviceInterface, null);
                }
                else
                {
                    return _padColor;
                }
            }
            set
            {
                if (!InternalReadOnlyProperty("PadColor"))
                {
                    if (_deviceInterface != null)
                    {
                        _deviceInterface.GetType().InvokeMember("PadColor", BindingFlags.SetProperty, null, _deviceInterface, new object[] { value });
                    }
                    else
                    {
                        _padColor = value;
                    }

                }
            }
        }

        /// <summary>
        /// ScanAheadPages has no ReadOnly attribute, so the check always passes and the value is
        /// written to the device or to the field.
        /// </summary>
        public int ScanAheadPages
        {
            get
            {
                if (_deviceInterface != null)
                {
                    return (int)_deviceInterface.GetType().InvokeMember("ScanAheadPages", BindingFlags.GetProperty, null, _deviceInterface, null);
                }
                else
                {
                    return _scanAheadPages;
                }
            }
            set
            {
                if (!InternalReadOnlyProperty("ScanAheadPages"))
                {
                    if (_deviceInterface != null)
                    {
                        _deviceInterface.GetType().InvokeMember("ScanAheadPages", BindingFlags.SetProperty, null, _deviceInterface, new object[] { value });
                    }
                    else
                    {
                        _scanAheadPages = value;
                    }
                }
            }
        }

        /// <summary>
        /// Detached reads start at true because of the field initializer; with a device object the
        /// device's value is used instead.
        /// </summary>
        public bool AbortWhenNoPaperDetected
        {
            get
            {
                if (_deviceInterface != null)
                {
                    // The result must be a boxed bool for this cast to succeed.
                    return (bool)_deviceInterface.GetType().InvokeMember("AbortWhenNoPaperDetected", BindingFlags.GetProperty, null, _deviceInterface, null);
                }
                else
                {
                    return _abortWhenNoPaperDetected;
                }
            }
            set
            {
                if (!InternalReadOnlyProperty("AbortWhenNoPaperDetected"))
                {
                    if (_deviceInterface != null)
                    {
                        _deviceInterface.GetType().InvokeMember("AbortWhenNoPaperDetected", BindingFlags.SetProperty, null, _deviceInterface, new object[] { value });
                    }
                    else
                    {
                        _abortWhenNoPaperDetected = value;
                    }

                }
            }
        }

        /// <summary>
        /// Detached default is false, because _showProgressIndicator has no initializer.
        /// </summary>
        public bool ShowProgressIndicator
        {
            get
            {
                if (_deviceInterface != null)
                {
                    return (bool)_deviceInterface.GetType().InvokeMember("ShowProgressIndicator", BindingFlags.GetProperty, null, _deviceInterface, null);
                }
                else
                {
                    return _showProgressIndicator;
                }
            }
            set
            {
                if (!InternalReadOnlyProperty("ShowProgressIndicator"))
                {
                    if (_deviceInterface != null)
                    {
                        _deviceInterface.GetType().InvokeMember("ShowProgressIndicator", BindingFlags.SetProperty, null, _deviceInterface, new object[] { value });
                    }
                    else
                    {
                        _showProgressIndicator = value;
                    }

                }
            }
        }

        /// <summary>
        /// EndorserString is a writable string property. Its detached default is string.Empty.
        /// </summary>
        public string EndorserString
        {
            get
            {
                if (_deviceInterface != null)
                {
                    return (string)_deviceInterface.GetType().InvokeMember("EndorserString", BindingFlags.GetProperty, null, _deviceInterface, null);
                }
                else
                {
                    return _endorserString;
                }
            }
            set
            {
                if (!InternalReadOnlyProperty("EndorserString"))
                {
                    if (_deviceInterface != null)
                    {
                        _deviceInterface.GetType().InvokeMember("EndorserString", BindingFlags.SetProperty, null, _deviceInterface, new object[] { value });
                    }
                    else
                    {
                        _endorserString = value;
                    }

                }
            }
        }

        /// <summary>
        /// Pages is an int with no ReadOnly attribute; its detached default is 0.
        /// </summary>
        public int Pages
        {
            get
            {
                if (_deviceInterface != null)
                {
                    return (int)_deviceInterface.GetType().InvokeMember("Pages", BindingFlags.GetProperty, null, _deviceInterface, null);
                }
                else
                {
                    return _pages;
                }
            }
            set
            {
                if (!InternalReadOnlyProperty("Pages"))
                {
                    if (_deviceInterface != null)
                    {
                        _deviceInterface.GetType().InvokeMember("Pages", BindingFlags.SetProperty, null, _deviceInterface, new object[] { value });
                    }
                    else
                    {
                        _pages = value;
                    }

                }
            }
        }

        /// <summary>
        /// Cast to PageSize. The enum's default applies in detached mode until it is set.
        /// </summary>
        public CyraNia.Shared.ImgScan.WIA.PageSize PageSize
        {
            get
            {
                if (_deviceInterface != null)
                {
                    return (PageSize)_deviceInterface.GetType().InvokeMember("PageSize", BindingFlags.GetProperty, null, _deviceInterface, null);
                }
                else
                {
                    return _pageSize;
                }
            }
            set
            {
                if (!InternalReadOnlyProperty("PageSize"))
                {
                    if (_deviceInterface != null)
                    {
                        _deviceInterface.GetType().InvokeMember("PageSize", BindingFlags.SetProperty, null, _deviceInterface, new object[] { value });
                    }
                    else
                    {
                        _pageSize = value;
                    }

                }
            }
        }

        /// <summary>
        /// Preview has no ReadOnly attribute, so it is settable in every mode like the other
        /// properties in this group.
        /// </summary>
        public CyraNia.Shared.ImgScan.WIA.Preview Preview
        {
            get
            {
                if (_deviceInterface != null)
                {
                    return (Preview)_deviceInterface.GetType().InvokeMember("Preview", BindingFlags.GetProperty, null, _deviceInterface, null);
                }
                else
                {
                    return _preview;
                }
            }
            set
            {
                if (!InternalReadOnlyProperty("Preview"))
                {
                    if (_deviceInterface != null)
                    {
                        _deviceInterface.GetType().InvokeMember("Preview", BindingFlags.SetProperty, null, _deviceInterface, new object[] { value });
                    }
                    else
                    {
                        _preview = value;
                    }

                }
            }
        }


        /// <summary>
        /// The design-mode flag that the constructors take as isChangeable.
        /// </summary>
        internal void SetDesignMode(bool value)
        {
            // Changes only the flag. With false, InternalReadOnlyProperty returns false for every
            // name, so setters of ReadOnly(true) properties start writing; true makes them skip
            // again. No stored value is changed.
            _isChangeable = value;
        }

        /// <summary>
        /// Returns true only when a setter must skip its write. Example: with the cache flag off,
        /// _isChangeable true and propertyName "DeviceID", the lookup finds ReadOnly(true) and
        /// returns true. With "PageSize", which has no attribute, the result is false.
        /// </summary>
        private bool InternalReadOnlyProperty(string propertyName)
        {
            // The cache flag takes priority over everything else, so no reflection happens while
            // it is on.
            if (_isUsingCacheSetting)
            {
                return false;
            }

            // A non-changeable object never blocks a write. The attribute blocks writes only while
            // the object is changeable.
            if (_isChangeable == false)
            {
                return false;
            }

            // A null or empty name skips the lookup and falls through to false, which allows the
            // write.
            if (string.IsNullOrEmpty(propertyName) == false)
            {
                // GetType() returns the runtime type, and GetProperty with no binding flags
                // searches public members by exact, case-sensitive name. An unknown name gives
                // null.
                PropertyInfo pInfo = GetType().GetProperty(propertyName);
                if (pInfo != null)
                {
                    // Only ReadOnlyAttribute instances are requested, so other attributes on the
                    // property do not affect the result.
                    object[] attributes = pInfo.GetCustomAttributes(typeof(ReadOnlyAttribute), false);
                    if (attributes != null)
                    {
                        if (attributes.Length > 0)
                        {
                            // Takes the first attribute's IsReadOnly. A property marked
                            // ReadOnly(false) would therefore return false and stay writable.
                            return ((ReadOnlyAttribute)attributes[0]).IsReadOnly;
                        }
                    }
                }
            }

            // Reached when the name is empty, the property is not found or it has no ReadOnly
            // attribute; in all three cases the write proceeds.
            return false;
        }
    }

}
