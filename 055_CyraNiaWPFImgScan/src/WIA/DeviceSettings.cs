/*
 * Holds one scanner device's settings as typed properties. Each scalar getter reads the named
 * property from the object in the device field through WiaProperties when that field is non-null,
 * and otherwise returns a private backing field. Each scalar setter writes to the device or to the
 * field on the same condition. Every setter first asks IsReadOnly, which reflects over this
 * class's own ReadOnly attributes. So properties marked read-only ignore writes on an instance
 * built as default, unless IsInitializeSetting(true) has been called first. The three list-valued
 * properties differ: their getters return only the cached list, and their setters push the list
 * through WiaProperties.SetPropertyValues before caching it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace CyraNia.WPF.ImgScan.WIA
{
    /// <summary>
    /// Each property identifies itself to WiaProperties and to IsReadOnly with a PropertyId
    /// member's ToString() text, which is the enum member's name. Renaming an enum member therefore
    /// changes both the device property addressed and the text the reflection lookup searches for.
    /// </summary>
    public class DeviceSettings
    {
        /// <summary>
        /// This property has no ReadOnly attribute, so IsReadOnly finds an empty attribute array
        /// and returns false, and the setter is open on every instance. With no device, the getter
        /// yields true until something is assigned, because myAbortWhenNoPaperDetected is
        /// initialized to true.
        /// </summary>
        public bool AbortWhenNoPaperDetected
        {
            get
            {
                if (device != null)
                {
                    // The cast unboxes, so the object returned must be a boxed bool exactly. Any
                    // other runtime type throws InvalidCastException, and a null result throws
                    // NullReferenceException.
                    return (bool)WiaProperties.GetPropertyValue(
                        device,
                        PropertyId.AbortWhenNoPaperDetected.ToString(),
                        null);
                }

                return myAbortWhenNoPaperDetected;
            }

            set
            {
                // When IsReadOnly returns true the assignment is dropped silently, with no
                // exception. A caller can only detect the rejection by reading the property back.
                if (!IsReadOnly(
                        PropertyId.AbortWhenNoPaperDetected.ToString()))
                {
                    if (device != null)
                    {
                        // With a device held, only the device receives the value and
                        // myAbortWhenNoPaperDetected keeps whatever it had. The getter reads from
                        // the device in the same case, so callers see the new value anyway.
                        WiaProperties.SetPropertyValue(
                            device,
                            PropertyId.AbortWhenNoPaperDetected.ToString(),
                            value);
                    }
                    else
                    {
                        myAbortWhenNoPaperDetected = value;
                    }
                }
            }
        }

        /// <summary>
        /// Like AbortWhenNoPaperDetected, this has no ReadOnly attribute and is writable in every
        /// mode. Its backing field has no initializer, so with no device it reads false until set.
        /// </summary>
        public bool ShowProgressIndicator
        {
            get
            {
                if (device != null)
                {
                    return (bool)WiaProperties.GetPropertyValue(
                        device,
                        PropertyId.ShowProgressIndicator.ToString(),
                        null);
                }

                return myShowProgressIndicator;
            }

            set
            {
                if (!IsReadOnly(
                        PropertyId.ShowProgressIndicator.ToString()))
                {
                    if (device != null)
                    {
                        WiaProperties.SetPropertyValue(
                            device,
                            PropertyId.ShowProgressIndicator.ToString(),
                            value);
                    }
                    else
                    {
                        myShowProgressIndicator = value;
                    }
                }
            }
        }

        /// <summary>
        /// Marked read-only. On an instance from DeviceSettings(true) with the initialize flag off,
        /// IsReadOnly("DeviceType") finds this attribute and returns true, so assigning DeviceType
        /// leaves _DeviceType unchanged. After IsInitializeSetting(true), the same assignment is
        /// stored.
        /// </summary>
        [ReadOnly(true)]
        public WiaDeviceType DeviceType
        {
            get 
            {
                if (device != null)
                {
                    // Passes typeof(WiaDeviceType) as the third argument, and the cast then
                    // unboxes the result to that enum.
                    return (WiaDeviceType)WiaProperties.GetPropertyValue(
                        device,
                        PropertyId.DeviceType.ToString(),
                        typeof(WiaDeviceType)); 
                }

                // _DeviceType has no initializer, so with no device and nothing assigned this
                // returns the enum's zero value.
                return _DeviceType; 
            }

            set 
            {
                if (!IsReadOnly(
                        PropertyId.DeviceType.ToString()))
                {
                    if (device != null)
                    {
                        WiaProperties.SetPropertyValue(
                            device,
                            PropertyId.DeviceType.ToString(),
                            value);
                    }
                    else
                    {
                       _DeviceType = value; 
                    }
                }
            }
        }

        /// <summary>
        /// String read-only properties keep their fallback in a field initialized to string.Empty.
        /// An instance with no device therefore reports empty text here, not null.
        /// </summary>
        [ReadOnly(true)]
        public string DeviceID
        {
            get
            {
                if (device != null)
                {
                    // A reference cast to string accepts null. A null result from GetPropertyValue
                    // comes back as null here, unlike the bool, int and enum getters, where
                    // unboxing null throws.
                    return (string)WiaProperties.GetPropertyValue(
                        device,
                        PropertyId.DeviceID.ToString(),
                        null);
                }

                return myDeviceID;
            }

            set
            {
                if (!IsReadOnly(
                        PropertyId.DeviceID.ToString()))
                {
                    if (device != null)
                    {
                        WiaProperties.SetPropertyValue(
                            device,
                            PropertyId.DeviceID.ToString(),
                            value);
                    }
                    else
                    {
                        myDeviceID = value;
                    }
                }
            }
        }

        /// <summary>
        /// Same read-through pattern, with myVendorDescription as the fallback. The ReadOnly
        /// attribute only blocks the setter while isDefault is true and the initialize flag is off.
        /// </summary>
        [ReadOnly(true)]
        public string VendorDescription
        {
            get
            {
                if (device != null)
                {
                    return (string)WiaProperties.GetPropertyValue(
                        device,
                        PropertyId.VendorDescription.ToString(),
                        null);
                }

                return myVendorDescription;
            }

            set
            {
                if (!IsReadOnly(
                        PropertyId.VendorDescription.ToString()))
                {
                    if (device != null)
                    {
                        WiaProperties.SetPropertyValue(
                            device,
                            PropertyId.VendorDescription.ToString(),
                            value);
                    }
                    else
                    {
                        myVendorDescription = value;
                    }
                }
            }
        }

        /// <summary>
        /// On an instance built with DeviceSettings(false), setting this is accepted, because
        /// IsReadOnly returns false before it looks at any attribute.
        /// </summary>
        [ReadOnly(true)]
        public string DeviceDescription
        {
            get
            {
                if (device != null)
                {
                    return (string)WiaProperties.GetPropertyValue(
                        device,
                        PropertyId.DeviceDescription.ToString(),
                        null);
                }

                return myDeviceDescription;
            }

            set
            {
                if (!IsReadOnly(
                        PropertyId.DeviceDescription.ToString()))
                {
                    if (device != null)
                    {
                        WiaProperties.SetPropertyValue(
                            device,
                            PropertyId.DeviceDescription.ToString(),
                            value);
                    }
                    else
                    {
                        myDeviceDescription = value;
                    }
                }
            }
        }

        /// <summary>
        /// With a device held, the string goes to WiaProperties.SetPropertyValue under the name
        /// PortName and myPortName stays untouched. Without one, only myPortName changes.
        /// </summary>
        [ReadOnly(true)]
        public string PortName
        {
            get
            {
                if (device != null)
                {
                    return (string)WiaProperties.GetPropertyValue(
                        device,
                        PropertyId.PortName.ToString(),
                        null);
                }

                return myPortName;
            }

            set
            {
                if (!IsReadOnly(
                        PropertyId.PortName.ToString()))
                {
                    if (device != null)
                    {
                        WiaProperties.SetPropertyValue(
                            device,
                            PropertyId.PortName.ToString(),
                            value);
                    }
                    else
                    {
                        myPortName = value;
                    }
                }
            }
        }

        /// <summary>
        /// Both the device key and the IsReadOnly lookup use the text DeviceName, which is also
        /// this property's own name. The reflection step therefore finds this declaration and its
        /// ReadOnly(true) attribute.
        /// </summary>
        [ReadOnly(true)]
        public string DeviceName
        {
            get
            {
                if (device != null)
                {
                    return (string)WiaProperties.GetPropertyValue(
                        device,
                        PropertyId.DeviceName.ToString(),
                        null);
                }

                return myDeviceName;
            }

            set
            {
                if (!IsReadOnly(
                        PropertyId.DeviceName.ToString()))
                {
                    if (device != null)
                    {
                        WiaProperties.SetPropertyValue(
                            device,
                            PropertyId.DeviceName.ToString(),
                            value);
                    }
                    else
                    {
                        myDeviceName = value;
                    }
                }
            }
        }

        /// <summary>
        /// Read-only on default instances outside initialization. Otherwise it behaves as a plain
        /// string stored either on the device or in myServerName.
        /// </summary>
        [ReadOnly(true)]
        public string ServerName
        {
            get
            {
                if (device != null)
                {
                    return (string)WiaProperties.GetPropertyValue(
                        device,
                        PropertyId.ServerName.ToString(),
                        null);
                }

                return myServerName;
            }

            set
            {
                if (!IsReadOnly(
                        PropertyId.ServerName.ToString()))
                {
                    if (device != null)
                    {
                        WiaProperties.SetPropertyValue(
                            device,
                            PropertyId.ServerName.ToString(),
                            value);
                    }
                    else
                    {
                        myServerName = value;
                    }
                }
            }
        }

        /// <summary>
        /// Falls back to myRemoteDeviceID, which starts as string.Empty. Writes are accepted under
        /// the same two conditions as the other attributed properties: a non-default instance, or
        /// the initialize flag set.
        /// </summary>
        [ReadOnly(true)]
        public string RemoteDeviceID
        {
            get
            {
                if (device != null)
                {
                    return (string)WiaProperties.GetPropertyValue(
                        device,
                        PropertyId.RemoteDeviceID.ToString(),
                        null);
                }

                return myRemoteDeviceID;
            }

            set
            {
                if (!IsReadOnly(
                        PropertyId.RemoteDeviceID.ToString()))
                {
                    if (device != null)
                    {
                        WiaProperties.SetPropertyValue(
                            device,
                            PropertyId.RemoteDeviceID.ToString(),
                            value);
                    }
                    else
                    {
                        myRemoteDeviceID = value;
                    }
                }
            }
        }

        /// <summary>
        /// The device key is the text of PropertyId.UIClassID, and the same text is handed to
        /// IsReadOnly. With no device, the value lives in myUiClassID.
        /// </summary>
        [ReadOnly(true)]
        public string UiClassID
        {
            get
            {
                if (device != null)
                {
                    return (string)WiaProperties.GetPropertyValue(
                        device,
                        PropertyId.UIClassID.ToString(),
                        null);
                }

                return myUiClassID;
            }

            set
            {
                if (!IsReadOnly(
                        PropertyId.UIClassID.ToString()))
                {
                    if (device != null)
                    {
                        WiaProperties.SetPropertyValue(
                            device,
                            PropertyId.UIClassID.ToString(),
                            value);
                    }
                    else
                    {
                        myUiClassID = value;
                    }
                }
            }
        }

        /// <summary>
        /// Unboxed to HardwareConfiguration, with that type passed to GetPropertyValue. The
        /// fallback myHardwareConfiguration is initialized to 0, the enum's zero value.
        /// </summary>
        [ReadOnly(true)]
        public HardwareConfiguration HardwareConfiguration
        {
            get
            {
                if (device != null)
                {
                    return (HardwareConfiguration)WiaProperties.GetPropertyValue(
                        device,
                        PropertyId.HardwareConfiguration.ToString(),
                        typeof(HardwareConfiguration));
                }

                return myHardwareConfiguration;
            }

            set
            {
                if (!IsReadOnly(
                        PropertyId.HardwareConfiguration.ToString()))
                {
                    if (device != null)
                    {
                        WiaProperties.SetPropertyValue(
                            device,
                            PropertyId.HardwareConfiguration.ToString(),
                            value);
                    }
                    else
                    {
                        myHardwareConfiguration = value;
                    }
                }
            }
        }

        /// <summary>
        /// Held as a string rather than a number. The fallback myBaudrate starts as String.Empty,
        /// and any text assigned is stored or forwarded unchanged, without parsing.
        /// </summary>
        [ReadOnly(true)]
        public string Baudrate
        {
            get
            {
                if (device != null)
                {
                    return (string)WiaProperties.GetPropertyValue(
                        device,
                        PropertyId.Baudrate.ToString(),
                        null);
                }

                return myBaudrate;
            }

            set
            {
                if (!IsReadOnly(
                        PropertyId.Baudrate.ToString()))
                {
                    if (device != null)
                    {
                        WiaProperties.SetPropertyValue(
                            device,
                            PropertyId.Baudrate.ToString(),
                            value);
                    }
                    else
                    {
                        myBaudrate = value;
                    }
                }
            }
        }

        /// <summary>
        /// String read-through of the WiaVersion device property. With no device, it returns
        /// myWiaVersion, empty until assigned during initialization or on a non-default instance.
        /// </summary>
        [ReadOnly(true)]
        public string WiaVersion
        {
            get
            {
                if (device != null)
                {
                    return (string)WiaProperties.GetPropertyValue(
                        device,
                        PropertyId.WiaVersion.ToString(),
                        null);
                }

                return myWiaVersion;
            }

            set
            {
                if (!IsReadOnly(
                        PropertyId.WiaVersion.ToString()))
                {
                    if (device != null)
                    {
                        WiaProperties.SetPropertyValue(
                            device,
                            PropertyId.WiaVersion.ToString(),
                            value);
                    }
                    else
                    {
                        myWiaVersion = value;
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern for the driver version string. A cast to string lets a null device value
        /// pass through as null.
        /// </summary>
        [ReadOnly(true)]
        public string DriverVersion
        {
            get
            {
                if (device != null)
                {
                    return (string)WiaProperties.GetPropertyValue(
                        device,
                        PropertyId.DriverVersion.ToString(),
                        null);
                }

                return myDriverVersion;
            }

            set
            {
                if (!IsReadOnly(
                        PropertyId.DriverVersion.ToString()))
                {
                    if (device != null)
                    {
                        WiaProperties.SetPropertyValue(
                            device,
                            PropertyId.DriverVersion.ToString(),
                            value);
                    }
                    else
                    {
                        myDriverVersion = value;
                    }
                }
            }
        }

        /// <summary>
        /// Fallback field myPnpID starts as string.Empty. The setter forwards to the device under
        /// the name PnpID whenever a device is held and the write is allowed.
        /// </summary>
        [ReadOnly(true)]
        public string PnpID
        {
            get
            {
                if (device != null)
                {
                    return (string)WiaProperties.GetPropertyValue(
                        device,
                        PropertyId.PnpID.ToString(),
                        null);
                }

                return myPnpID;
            }

            set
            {
                if (!IsReadOnly(
                        PropertyId.PnpID.ToString()))
                {
                    if (device != null)
                    {
                        WiaProperties.SetPropertyValue(
                            device,
                            PropertyId.PnpID.ToString(),
                            value);
                    }
                    else
                    {
                        myPnpID = value;
                    }
                }
            }
        }

        /// <summary>
        /// Read-only string. With a device held, the getter never consults myFirmwareVersion, so
        /// values written to the field earlier are ignored while the device is present.
        /// </summary>
        [ReadOnly(true)]
        public string FirmwareVersion
        {
            get
            {
                if (device != null)
                {
                    return (string)WiaProperties.GetPropertyValue(
                        device,
                        PropertyId.FirmwareVersion.ToString(),
                        null);
                }

                return myFirmwareVersion;
            }

            set
            {
                if (!IsReadOnly(
                        PropertyId.FirmwareVersion.ToString()))
                {
                    if (device != null)
                    {
                        WiaProperties.SetPropertyValue(
                            device,
                            PropertyId.FirmwareVersion.ToString(),
                            value);
                    }
                    else
                    {
                        myFirmwareVersion = value;
                    }
                }
            }
        }

        /// <summary>
        /// Unboxed to ConnectionStatus with the type passed through. myConnectionStatus has no
        /// initializer, so with no device it reports the enum's zero value.
        /// </summary>
        [ReadOnly(true)]
        public ConnectionStatus ConnectionStatus
        {
            get
            {
                if (device != null)
                {
                    return (ConnectionStatus)WiaProperties.GetPropertyValue(
                        device,
                        PropertyId.ConnectionStatus.ToString(),
                        typeof(ConnectionStatus));
                }

                return myConnectionStatus;
            }

            set
            {
                if (!IsReadOnly(
                        PropertyId.ConnectionStatus.ToString()))
                {
                    if (device != null)
                    {
                        WiaProperties.SetPropertyValue(
                            device,
                            PropertyId.ConnectionStatus.ToString(),
                            value);
                    }
                    else
                    {
                        myConnectionStatus = value;
                    }
                }
            }
        }

        /// <summary>
        /// The cast unboxes to int, so the device value must be a boxed Int32. A boxed short or
        /// long throws InvalidCastException here even when the number would fit.
        /// </summary>
        [ReadOnly(true)]
        public int HorizontalBedSize
        {
            get 
            {
                if (device != null)
                {
                    return (int)WiaProperties.GetPropertyValue(
                        device,
                        PropertyId.HorizontalBedSize.ToString(),
                        null);
                }

                return myHorizontalBedSize; 
            }

            set 
            {
                if (!IsReadOnly(
                        PropertyId.HorizontalBedSize.ToString()))
                {
                    if (device != null)
                    {
                        WiaProperties.SetPropertyValue(
                            device,
                            PropertyId.HorizontalBedSize.ToString(),
                            value);
                    }
                    else
                    {
                        myHorizontalBedSize = value;
                    }
                }
            }
        }

        /// <summary>
        /// Falls back to myVerticalBedSize, which has no initializer and so is 0, matching the
        /// explicit 0 on myHorizontalBedSize.
        /// </summary>
        [ReadOnly(true)]
        public int VerticalBedSize
        {
            get
            {
                if (device != null)
                {
                    return (int)WiaProperties.GetPropertyValue(
                        device,
                        PropertyId.VerticalBedSize.ToString(),
                        null);
                }

                return myVerticalBedSize;
            }

            set
            {
                if (!IsReadOnly(
                        PropertyId.VerticalBedSize.ToString()))
                {
                    if (device != null)
                    {
                        WiaProperties.SetPropertyValue(
                            device,
                            PropertyId.VerticalBedSize.ToString(),
                            value);
                    }
                    else
                    {
                        myVerticalBedSize = value;
                    }
                }
            }
        }

        /// <summary>
        /// Int read-through with myHorizontalSheetFeedSize as fallback, initialized to 0.
        /// </summary>
        [ReadOnly(true)]
        public int HorizontalSheetFeedSize
        {
            get
            {
                if (device != null)
                {
                    return (int)WiaProperties.GetPropertyValue(
                        device,
                        PropertyId.HorizontalSheetFeedSize.ToString(),
                        null);
                }

                return myHorizontalSheetFeedSize;
            }

            set
            {
                if (!IsReadOnly(
                        PropertyId.HorizontalSheetFeedSize.ToString()))
                {
                    if (device != null)
                    {
                        WiaProperties.SetPropertyValue(
                            device,
                            PropertyId.HorizontalSheetFeedSize.ToString(),
                            value);
                    }
                    else
                    {
                        myHorizontalSheetFeedSize = value;
                    }
                }
            }
        }

        /// <summary>
        /// Counterpart of HorizontalSheetFeedSize. Its fallback field has no initializer and so
        /// also starts at 0.
        /// </summary>
        [ReadOnly(true)]
        public int VerticalSheetFeedSize
        {
            get
            {
                if (device != null)
                {
                    return (int)WiaProperties.GetPropertyValue(
                        device,
                        PropertyId.VerticalSheetFeedSize.ToString(),
                        null);
                }

                return myVerticalSheetFeedSize;
            }

            set
            {
                if (!IsReadOnly(
                        PropertyId.VerticalSheetFeedSize.ToString()))
                {
                    if (device != null)
                    {
                        WiaProperties.SetPropertyValue(
                            device,
                            PropertyId.VerticalSheetFeedSize.ToString(),
                            value);
                    }
                    else
                    {
                        myVerticalSheetFeedSize = value;
                    }
                }
            }
        }

        /// <summary>
        /// Typed as HorizontalRegistration, the same enum HorizontalBedRegistration uses.
        /// mySheetFeederRegistration starts at 0, and the type is passed to GetPropertyValue before
        /// unboxing.
        /// </summary>
        [ReadOnly(true)]
        public HorizontalRegistration SheetFeederRegistration
        {
            get
            {
                if (device != null)
                {
                    return (HorizontalRegistration)WiaProperties.GetPropertyValue(
                        device,
                        PropertyId.SheetFeederRegistration.ToString(),
                        typeof(HorizontalRegistration));
                }

                return mySheetFeederRegistration;
            }

            set
            {
                if (!IsReadOnly(
                        PropertyId.SheetFeederRegistration.ToString()))
                {
                    if (device != null)
                    {
                        WiaProperties.SetPropertyValue(
                            device,
                            PropertyId.SheetFeederRegistration.ToString(),
                            value);
                    }
                    else
                    {
                        mySheetFeederRegistration = value;
                    }
                }
            }
        }

        /// <summary>
        /// HorizontalRegistration value read from the device, or from myHorizontalBedRegistration,
        /// initialized to 0, when no device is held.
        /// </summary>
        [ReadOnly(true)]
        public HorizontalRegistration HorizontalBedRegistration
        {
            get
            {
                if (device != null)
                {
                    return (HorizontalRegistration)WiaProperties.GetPropertyValue(
                        device,
                        PropertyId.HorizontalBedRegistration.ToString(),
                        typeof(HorizontalRegistration));
                }

                return myHorizontalBedRegistration;
            }

            set
            {
                if (!IsReadOnly(
                        PropertyId.HorizontalBedRegistration.ToString()))
                {
                    if (device != null)
                    {
                        WiaProperties.SetPropertyValue(
                            device,
                            PropertyId.HorizontalBedRegistration.ToString(),
                            value);
                    }
                    else
                    {
                        myHorizontalBedRegistration = value;
                    }
                }
            }
        }

        /// <summary>
        /// Uses the separate VerticalRegistration enum. myVerticalBedRegistration has no
        /// initializer, so the no-device default is that enum's zero value.
        /// </summary>
        [ReadOnly(true)]
        public VerticalRegistration VerticalBedRegistration
        {
            get
            {
                if (device != null)
                {
                    return (VerticalRegistration)WiaProperties.GetPropertyValue(
                        device,
                        PropertyId.VerticalBedRegistration.ToString(),
                        typeof(VerticalRegistration));
                }

                return myVerticalBedRegistration;
            }

            set
            {
                if (!IsReadOnly(
                        PropertyId.VerticalBedRegistration.ToString()))
                {
                    if (device != null)
                    {
                        WiaProperties.SetPropertyValue(
                            device,
                            PropertyId.VerticalBedRegistration.ToString(),
                            value);
                    }
                    else
                    {
                        myVerticalBedRegistration = value;
                    }
                }
            }
        }

        /// <summary>
        /// Int read-through. myPlatenColor has no initializer and reads 0 until set.
        /// </summary>
        [ReadOnly(true)]
        public int PlatenColor
        {
            get 
            {
                if (device != null)
                {
                    return (int)WiaProperties.GetPropertyValue(
                        device,
                        PropertyId.PlatenColor.ToString(),
                        null);
                }

                return myPlatenColor; 
            }

            set 
            {
                if (!IsReadOnly(
                        PropertyId.PlatenColor.ToString()))
                {
                    if (device != null)
                    {
                        WiaProperties.SetPropertyValue(
                            device,
                            PropertyId.PlatenColor.ToString(),
                            value);
                    }
                    else
                    {
                        myPlatenColor = value;
                    }
                }
            }
        }

        /// <summary>
        /// Int read-through with myFilterSelect, explicitly 0, as the fallback. Writes need a
        /// non-default instance or the initialize flag.
        /// </summary>
        [ReadOnly(true)]
        public int FilterSelect
        {
            get 
            {
                if (device != null)
                {
                    return (int)WiaProperties.GetPropertyValue(
                        device,
                        PropertyId.FilterSelect.ToString(),
                        null);
                }

                return myFilterSelect; 
            }

            set 
            {
                if (!IsReadOnly(
                        PropertyId.FilterSelect.ToString()))
                {
                    if (device != null)
                    {
                        WiaProperties.SetPropertyValue(
                            device,
                            PropertyId.FilterSelect.ToString(),
                            value);
                    }
                    else
                    {
                        myFilterSelect = value;
                    }
                }
            }
        }

        /// <summary>
        /// Same int pattern, with myDitherSelect, initialized to 0, as the no-device value.
        /// </summary>
        [ReadOnly(true)]
        public int DitherSelect
        {
            get 
            {
                if (device != null)
                {
                    return (int)WiaProperties.GetPropertyValue(
                        device,
                        PropertyId.DitherSelect.ToString(),
                        null);
                }

                return myDitherSelect; 
            }

            set 
            {
                if (!IsReadOnly(
                        PropertyId.DitherSelect.ToString()))
                {
                    if (device != null)
                    {
                        WiaProperties.SetPropertyValue(
                            device,
                            PropertyId.DitherSelect.ToString(),
                            value);
                    }
                    else
                    {
                        myDitherSelect = value;
                    }
                }
            }
        }

        /// <summary>
        /// Held as a single int and unboxed from the device value. The fallback myDitherPatternData
        /// starts at 0.
        /// </summary>
        [ReadOnly(true)]
        public int DitherPatternData
        {
            get 
            {
                if (device != null)
                {
                    return (int)WiaProperties.GetPropertyValue(
                        device,
                        PropertyId.DitherPatternData.ToString(),
                        null);
                }

                return myDitherPatternData; 
            }

            set 
            {
                if (!IsReadOnly(
                        PropertyId.DitherPatternData.ToString()))
                {
                    if (device != null)
                    {
                        WiaProperties.SetPropertyValue(
                            device,
                            PropertyId.DitherPatternData.ToString(),
                            value);
                    }
                    else
                    {
                        myDitherPatternData = value;
                    }
                }
            }
        }

        /// <summary>
        /// Int read-through. myMaxScanTime is 0 until written, and the value is stored or forwarded
        /// exactly as given, with no range check.
        /// </summary>
        [ReadOnly(true)]
        public int MaxScanTime
        {
            get 
            {
                if (device != null)
                {
                    return (int)WiaProperties.GetPropertyValue(
                        device,
                        PropertyId.MaxScanTime.ToString(),
                        null);
                }

                return myMaxScanTime; 
            }

            set 
            {
                if (!IsReadOnly(
                        PropertyId.MaxScanTime.ToString()))
                {
                    if (device != null)
                    {
                        WiaProperties.SetPropertyValue(
                            device,
                            PropertyId.MaxScanTime.ToString(),
                            value);
                    }
                    else
                    {
                        myMaxScanTime = value;
                    }
                }
            }
        }

        /// <summary>
        /// Unboxed to ShowPreviewControl, with the type passed through. The fallback has no
        /// initializer, so it is the enum's zero value until set.
        /// </summary>
        [ReadOnly(true)]
        public ShowPreviewControl ShowPreviewControl
        {
            get 
            {
                if (device != null)
                {
                    return (ShowPreviewControl)WiaProperties.GetPropertyValue(
                        device,
                        PropertyId.ShowPreviewControl.ToString(),
                        typeof(ShowPreviewControl));
                }

                return myShowPreviewControl; 
            }

            set 
            {
                if (!IsReadOnly(
                        PropertyId.ShowPreviewControl.ToString()))
                {
                    if (device != null)
                    {
                        WiaProperties.SetPropertyValue(
                            device,
                            PropertyId.ShowPreviewControl.ToString(),
                            value);
                    }
                    else
                    {
                        myShowPreviewControl = value;
                    }
                }
            }
        }

        /// <summary>
        /// Int read-through. The fallback myMinHorizontalSheetFeedSize has no initializer and is 0
        /// by default.
        /// </summary>
        [ReadOnly(true)]
        public int MinHorizontalSheetFeedSize
        {
            get 
            {
                if (device != null)
                {
                    return (int)WiaProperties.GetPropertyValue(
                        device,
                        PropertyId.MinHorizontalSheetFeedSize.ToString(),
                        null);
                }

                return myMinHorizontalSheetFeedSize; 
            }

            set 
            {
                if (!IsReadOnly(
                        PropertyId.MinHorizontalSheetFeedSize.ToString()))
                {
                    if (device != null)
                    {
                        WiaProperties.SetPropertyValue(
                            device,
                            PropertyId.MinHorizontalSheetFeedSize.ToString(),
                            value);
                    }
                    else
                    {
                        myMinHorizontalSheetFeedSize = value;
                    }
                }
            }
        }

        /// <summary>
        /// Counterpart for the vertical minimum, with myMinVerticalSheetFeedSize, also 0 by
        /// default, as the fallback.
        /// </summary>
        [ReadOnly(true)]
        public int MinVerticalSheetFeedSize
        {
            get 
            {
                if (device != null)
                {
                    return (int)WiaProperties.GetPropertyValue(
                        device,
                        PropertyId.MinVerticalSheetFeedSize.ToString(),
                        null);
                }

                return myMinVerticalSheetFeedSize; 
            }

            set 
            {
                if (!IsReadOnly(
                        PropertyId.MinVerticalSheetFeedSize.ToString()))
                {
                    if (device != null)
                    {
                        WiaProperties.SetPropertyValue(
                            device,
                            PropertyId.MinVerticalSheetFeedSize.ToString(),
                            value);
                    }
                    else
                    {
                        myMinVerticalSheetFeedSize = value;
                    }
                }
            }
        }

        /// <summary>
        /// String read-through with myUserName, initialized to string.Empty, as fallback. Blocked
        /// for writes under the same rule as the other ReadOnly(true) members.
        /// </summary>
        [ReadOnly(true)]
        public string UserName
        {
            get
            {
                if (device != null)
                {
                    return (string)WiaProperties.GetPropertyValue(
                        device,
                        PropertyId.UserName.ToString(),
                        null);
                }

                return myUserName;
            }

            set
            {
                if (!IsReadOnly(
                        PropertyId.UserName.ToString()))
                {
                    if (device != null)
                    {
                        WiaProperties.SetPropertyValue(
                            device,
                            PropertyId.UserName.ToString(),
                            value);
                    }
                    else
                    {
                        myUserName = value;
                    }
                }
            }
        }

        /// <summary>
        /// String read-through of the ServiceID device property. With no device, it returns
        /// myServiceID.
        /// </summary>
        [ReadOnly(true)]
        public string ServiceID
        {
            get
            {
                if (device != null)
                {
                    return (string)WiaProperties.GetPropertyValue(
                        device,
                        PropertyId.ServiceID.ToString(),
                        null);
                }

                return myServiceID;
            }

            set
            {
                if (!IsReadOnly(
                        PropertyId.ServiceID.ToString()))
                {
                    if (device != null)
                    {
                        WiaProperties.SetPropertyValue(
                            device,
                            PropertyId.ServiceID.ToString(),
                            value);
                    }
                    else
                    {
                        myServiceID = value;
                    }
                }
            }
        }

        /// <summary>
        /// Fallback myScannerDeviceID starts as String.Empty. Writes follow the read-only rule
        /// described on IsReadOnly.
        /// </summary>
        [ReadOnly(true)]
        public string ScannerDeviceID
        {
            get
            {
                if (device != null)
                {
                    return (string)WiaProperties.GetPropertyValue(
                        device,
                        PropertyId.ScannerDeviceID.ToString(),
                        null);
                }

                return myScannerDeviceID;
            }

            set
            {
                if (!IsReadOnly(
                        PropertyId.ScannerDeviceID.ToString()))
                {
                    if (device != null)
                    {
                        WiaProperties.SetPropertyValue(
                            device,
                            PropertyId.ScannerDeviceID.ToString(),
                            value);
                    }
                    else
                    {
                        myScannerDeviceID = value;
                    }
                }
            }
        }

        /// <summary>
        /// String read-through with myGlobalIdentity as fallback. A null value assigned on the
        /// no-device path replaces the initial empty string with null.
        /// </summary>
        [ReadOnly(true)]
        public string GlobalIdentity
        {
            get
            {
                if (device != null)
                {
                    return (string)WiaProperties.GetPropertyValue(
                        device,
                        PropertyId.GlobalIdentity.ToString(),
                        null);
                }

                return myGlobalIdentity;
            }

            set
            {
                if (!IsReadOnly(
                        PropertyId.GlobalIdentity.ToString()))
                {
                    if (device != null)
                    {
                        WiaProperties.SetPropertyValue(
                            device,
                            PropertyId.GlobalIdentity.ToString(),
                            value);
                    }
                    else
                    {
                        myGlobalIdentity = value;
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the scalar properties, this getter ignores the device entirely and only returns
        /// the cached list.
        /// </summary>
        [ReadOnly(true)]
        public List<DocumentHandlingSelect> DocumentHandlingCapabilities
        {
            get
            {
                // Returns null until a list has been assigned, because
                // myDocumentHandlingCapabilities is initialized to null.
                return myDocumentHandlingCapabilities;
            }

            set
            {
                if (!IsReadOnly(
                        PropertyId.DocumentHandlingCapabilities.ToString()))
                {
                    // Called before caching and regardless of whether device is null, so
                    // WiaProperties.SetPropertyValues receives the device field as it stands. If
                    // that call throws, the cache keeps its previous list.
                    WiaProperties.SetPropertyValues(
                        value,
                        PropertyId.DocumentHandlingCapabilities.ToString(),
                        device);

                    // Stores the caller's list reference, not a copy. Later changes the caller
                    // makes through that reference show up in the getter without another
                    // assignment.
                    myDocumentHandlingCapabilities = value;
                }
            }
        }

        /// <summary>
        /// No ReadOnly attribute, so writable in every mode. The getter unboxes with
        /// typeof(DocumentHandlingSelect) passed through, and falls back to a field with no
        /// initializer.
        /// </summary>
        public DocumentHandlingSelect DocumentHandlingSelect
        {
            get 
            {
                if (device != null)
                {
                    return (DocumentHandlingSelect)WiaProperties.GetPropertyValue(
                        device,
                        PropertyId.DocumentHandlingSelect.ToString(),
                        typeof(DocumentHandlingSelect));
                }

                return myDocumentHandlingSelect; 
            }

            set 
            {
                if (!IsReadOnly(
                        PropertyId.DocumentHandlingSelect.ToString()))
                {
                    if (device != null)
                    {
                        WiaProperties.SetPropertyValue(
                            device,
                            PropertyId.DocumentHandlingSelect.ToString(),
                            value);
                    }
                    else
                    {
                        myDocumentHandlingSelect = value;
                    }
                }
            }
        }

        /// <summary>
        /// The cast unboxes to ushort, so the device must return a boxed UInt16. The fallback
        /// myDeviceTime starts at 0.
        /// </summary>
        public ushort DeviceTime
        {
            get 
            {
                if (device != null)
                {
                    return (ushort)WiaProperties.GetPropertyValue(
                        device,
                        PropertyId.DeviceTime.ToString(),
                        null);
                }

                return myDeviceTime; 
            }

            set 
            {
                if (!IsReadOnly(
                        PropertyId.DeviceTime.ToString()))
                {
                    if (device != null)
                    {
                        WiaProperties.SetPropertyValue(
                            device,
                            PropertyId.DeviceTime.ToString(),
                            value);
                    }
                    else
                    {
                        myDeviceTime = value;
                    }
                }
            }
        }

        /// <summary>
        /// Writable ushort. With no device it reads myPadColor, initialized to 0, and assigned
        /// values are stored there directly.
        /// </summary>
        public ushort PadColor
        {
            get 
            {
                if (device != null)
                {
                    return (ushort)WiaProperties.GetPropertyValue(
                        device,
                        PropertyId.PadColor.ToString(),
                        null);
                }

                return myPadColor; 
            }

            set 
            {
                if (!IsReadOnly(
                        PropertyId.PadColor.ToString()))
                {
                    if (device != null)
                    {
                        WiaProperties.SetPropertyValue(
                            device,
                            PropertyId.PadColor.ToString(),
                            value);
                    }
                    else
                    {
                        myPadColor = value;
                    }
                }
            }
        }

        /// <summary>
        /// Writable int with no ReadOnly attribute. myScanAheadPages has no initializer, so it
        /// reads 0 until set.
        /// </summary>
        public int ScanAheadPages
        {
            get 
            {
                if (device != null)
                {
                    return (int)WiaProperties.GetPropertyValue(
                        device,
                        PropertyId.ScanAheadPages.ToString(),
                        null);
                }

                return myScanAheadPages; 
            }

            set 
            {
                if (!IsReadOnly(
                        PropertyId.ScanAheadPages.ToString()))
                {
                    if (device != null)
                    {
                        WiaProperties.SetPropertyValue(
                            device,
                            PropertyId.ScanAheadPages.ToString(),
                            value);
                    }
                    else
                    {
                        myScanAheadPages = value;
                    }
                }
            }
        }

        /// <summary>
        /// Read-only int whose fallback myEndorserCharacters is initialized to 0.
        /// </summary>
        [ReadOnly(true)]
        public int EndorserCharacters
        {
            get
            {
                if (device != null)
                {
                    return (int)WiaProperties.GetPropertyValue(
                        device,
                        PropertyId.EndorserCharacters.ToString(),
                        null);
                }

                return myEndorserCharacters;
            }

            set
            {
                if (!IsReadOnly(
                        PropertyId.EndorserCharacters.ToString()))
                {
                    if (device != null)
                    {
                        WiaProperties.SetPropertyValue(
                            device,
                            PropertyId.EndorserCharacters.ToString(),
                            value);
                    }
                    else
                    {
                        myEndorserCharacters = value;
                    }
                }
            }
        }

        /// <summary>
        /// Cached list like DocumentHandlingCapabilities. The name passed to both IsReadOnly and
        /// SetPropertyValues is the text of PropertyId.HorizontalResolution, and the getter returns
        /// null until a list is assigned.
        /// </summary>
        [ReadOnly(true)]
        public List<int> HorizontalResolutions
        {
            get
            {
                return myHorizontalResolutions;
            }

            // The device call precedes the cache update, so a throwing SetPropertyValues leaves
            // myHorizontalResolutions unchanged.
            set
            {
                if (!IsReadOnly(
                        PropertyId.HorizontalResolution.ToString()))
                {
                    WiaProperties.SetPropertyValues(
                        value,
                        PropertyId.HorizontalResolution.ToString(),
                        device);

                    myHorizontalResolutions = value;
                }
            }
        }

        /// <summary>
        /// Same cached-list shape, keyed by PropertyId.VerticalResolution. myVerticalResolutions
        /// starts null and holds the caller's reference once assigned.
        /// </summary>
        [ReadOnly(true)]
        public List<int> VerticalResolutions
        {
            get
            {
                return myVerticalResolutions;
            }

            set
            {
                if (!IsReadOnly(
                        PropertyId.VerticalResolution.ToString()))
                {
                    WiaProperties.SetPropertyValues(
                        value,
                        PropertyId.VerticalResolution.ToString(),
                        device);

                    myVerticalResolutions = value;
                }
            }
        }

        /// <summary>
        /// Writable string with no ReadOnly attribute. myEndorserString starts as string.Empty.
        /// </summary>
        public string EndorserString
        {
            get
            {
                if (device != null)
                {
                    return (string)WiaProperties.GetPropertyValue(
                        device,
                        PropertyId.EndorserString.ToString(),
                        null);
                }

                return myEndorserString;
            }

            set
            {
                if (!IsReadOnly(
                        PropertyId.EndorserString.ToString()))
                {
                    if (device != null)
                    {
                        WiaProperties.SetPropertyValue(
                            device,
                            PropertyId.EndorserString.ToString(),
                            value);
                    }
                    else
                    {
                        myEndorserString = value;
                    }
                }
            }
        }

        /// <summary>
        /// Writable int. Passes null as the third GetPropertyValue argument and unboxes to int, so
        /// the device value must be a boxed Int32.
        /// </summary>
        public int Pages
        {
            get
            {
                if (device != null)
                {
                    return (int)WiaProperties.GetPropertyValue(
                        device,
                        PropertyId.Pages.ToString(),
                        null);
                }

                return myPages;
            }

            set
            {
                if (!IsReadOnly(
                        PropertyId.Pages.ToString()))
                {
                    if (device != null)
                    {
                        WiaProperties.SetPropertyValue(
                            device,
                            PropertyId.Pages.ToString(),
                            value);
                    }
                    else
                    {
                        myPages = value;
                    }
                }
            }
        }

        /// <summary>
        /// Passes null rather than a type as the third argument before casting to PageSize. With no
        /// device, it returns myPageSize, which has no initializer.
        /// </summary>
        public PageSize PageSize
        {
            get
            {
                if (device != null)
                {
                    return (PageSize)WiaProperties.GetPropertyValue(
                        device,
                        PropertyId.PageSize.ToString(),
                        null);
                }

                return myPageSize;
            }

            set
            {
                if (!IsReadOnly(
                        PropertyId.PageSize.ToString()))
                {
                    if (device != null)
                    {
                        WiaProperties.SetPropertyValue(
                            device,
                            PropertyId.PageSize.ToString(),
                            value);
                    }
                    else
                    {
                        myPageSize = value;
                    }
                }
            }
        }

        /// <summary>
        /// Same shape as PageSize: null third argument, cast to Preview, and a fallback field with
        /// no initializer.
        /// </summary>
        public Preview Preview
        {
            get
            {
                if (device != null)
                {
                    return (Preview)WiaProperties.GetPropertyValue(
                        device,
                        PropertyId.Preview.ToString(),
                        null);
                }

                return myPreview;
            }

            set
            {
                if (!IsReadOnly(
                        PropertyId.Preview.ToString()))
                {
                    if (device != null)
                    {
                        WiaProperties.SetPropertyValue(
                            device,
                            PropertyId.Preview.ToString(),
                            value);
                    }
                    else
                    {
                        myPreview = value;
                    }
                }
            }
        }

        /// <summary>
        /// IsDefault decides whether the ReadOnly attributes are enforced. True enforces them,
        /// unless the initialize flag is on; false makes every setter accept values.
        /// </summary>
        internal DeviceSettings(bool IsDefault)
        {
            isDefault = IsDefault;
        }

        /// <summary>
        /// Reads the initialize flag. IsReadOnly consults it first, so it overrides both isDefault
        /// and the attributes.
        /// </summary>
        internal bool IsInitializeSetting()
        {
            return IsInitializeSetting_;
        }

        /// <summary>
        /// Turning the flag on makes every property writable until it is turned off again.
        /// Read-only values on a default instance can only be filled while it is on.
        /// </summary>
        internal void IsInitializeSetting(bool value)
        {
            IsInitializeSetting_ = value;
        }

        /// <summary>
        /// Returns true only for a default instance, outside initialization, when the name matches
        /// a property of this class that carries ReadOnly(true). Example: on DeviceSettings(true)
        /// with the flag off, IsReadOnly("PortName") returns true, while IsReadOnly("Pages")
        /// returns false because Pages has no attribute.
        /// </summary>
        private bool IsReadOnly(string PropertyName)
        {
            // The initialize flag is checked before isDefault, so it unlocks setters on any
            // instance.
            if (IsInitializeSetting())
            {
                return false;
            }

            // Non-default instances treat every property as writable and skip the reflection cost
            // entirely.
            if (!isDefault)
            {
                return false;
            }

            // A null or empty name skips the lookup and falls through to false.
            if (!string.IsNullOrEmpty(PropertyName))
            {
                // Type.GetProperty(string) matches only a public property whose name equals the
                // text exactly, case included. A name with no match yields null, and the method
                // then reports the property as writable.
                PropertyInfo p =
                    GetType().GetProperty(PropertyName);

                if (p != null)
                {
                    // With inherit set to false, only attributes declared directly on this
                    // property count. ReadOnlyAttribute cannot be applied twice, so the first
                    // element is the only one.
                    object[] attributes = p.GetCustomAttributes(
                        typeof(ReadOnlyAttribute), false);

                    if (attributes != null)
                    {
                        if (attributes.Length > 0)
                        {
                            return (attributes[0] as 
                                ReadOnlyAttribute).IsReadOnly;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Object-typed handle passed to every WiaProperties call. Every scalar getter and setter
        /// branches on whether it is null, which picks the device path or the backing-field path.
        /// </summary>
        private object device = null;
        /// <summary>
        /// The only bool fallback with a non-default initial value. A fresh instance with no device
        /// reports true here.
        /// </summary>
        private bool myAbortWhenNoPaperDetected = true;
        /// <summary>
        /// Null until assigned, so DocumentHandlingCapabilities can return null.
        /// </summary>
        private List<DocumentHandlingSelect> myDocumentHandlingCapabilities = 
            null;
        private DocumentHandlingSelect myDocumentHandlingSelect;
        private string myBaudrate = String.Empty;
        private HardwareConfiguration myHardwareConfiguration = 0;
        private HorizontalRegistration myHorizontalBedRegistration = 0;
        private int myHorizontalBedSize = 0;
        private int myEndorserCharacters = 0;

        /// <summary>
        /// Null until HorizontalResolutions is set, and then the caller's list reference.
        /// </summary>
        private List<int> myHorizontalResolutions = null;

        private int myHorizontalSheetFeedSize = 0;

        private bool myShowProgressIndicator;
        /// <summary>
        /// The initializer is overwritten by the constructor's IsDefault argument before any setter
        /// can run.
        /// </summary>
        private bool isDefault = true;
        private string myDeviceDescription = string.Empty;
        /// <summary>
        /// No initializer, so the enum's zero value until DeviceType is assigned on the no-device
        /// path.
        /// </summary>
        private WiaDeviceType _DeviceType;
        private string myDeviceID = string.Empty;
        private string myPortName = string.Empty;
        private int myFilterSelect = 0;
        private int myDitherSelect = 0;
        private int myDitherPatternData = 0;
        private int myMaxScanTime = 0;
        private string myDeviceName = string.Empty;

        private int myMinHorizontalSheetFeedSize;
        private int myMinVerticalSheetFeedSize;
        private string myUserName = string.Empty;
        private string myServiceID = string.Empty;
        private string myScannerDeviceID = String.Empty;
        private string myGlobalIdentity = String.Empty;

        private int myPages;
        private PageSize myPageSize;
        private Preview myPreview;

        private string myRemoteDeviceID = string.Empty;
        private int myPlatenColor;
        private ShowPreviewControl myShowPreviewControl;

        private string myServerName = string.Empty;
        private int myScanAheadPages;

        private string myUiClassID = string.Empty;
        private int myVerticalBedSize;
        private int myVerticalSheetFeedSize;
        private VerticalRegistration myVerticalBedRegistration;

        /// <summary>
        /// Null until VerticalResolutions is set, like its horizontal counterpart.
        /// </summary>
        private List<int> myVerticalResolutions = null;

        private string myFirmwareVersion = string.Empty;
        private string myWiaVersion = string.Empty;
        private string myPnpID = string.Empty;
        private string myDriverVersion = string.Empty;
        private ConnectionStatus myConnectionStatus;
        private ushort myDeviceTime = 0;
        private ushort myPadColor = 0;
        private HorizontalRegistration mySheetFeederRegistration = 0;
        private string myVendorDescription = string.Empty;
        private string myEndorserString = string.Empty;
        /// <summary>
        /// Off by default, so attributed setters on a default instance reject writes until
        /// IsInitializeSetting(true) is called.
        /// </summary>
        private bool IsInitializeSetting_ = false;
    }
}
