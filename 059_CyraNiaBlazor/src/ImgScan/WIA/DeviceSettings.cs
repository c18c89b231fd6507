/*
 * Holds a scanner device's settings behind typed properties that either pass through to a live
 * device object or fall back to private backing fields. Each scalar property checks the device
 * field. When it is non-null, reads go through DeviceProperty.GetValue and writes through
 * DeviceProperty.SetValue, and the backing field is left alone; when it is null, only the field is
 * read and written. Every setter first asks IsPropertyReadOnly, which blocks a write only on an
 * instance built read-only, not put into connected mode by SetInternal, whose target property
 * carries ReadOnlyAttribute(true). The three list properties always read their field, and on write
 * they hand the value to DeviceProperty.TrySetValue together with the device before storing it.
 */
using CyraNia.Blazor.ImgScan.WIA;
using System.Collections.Generic;
using System.ComponentModel;

namespace CyraNia.Blazor.ImgScan.WIA
{
    /// <summary>
    /// A new instance has both boolean options set to true, every string empty, every number and
    /// enum at zero and every list null. A blocked setter neither throws nor signals, so callers
    /// cannot tell a rejected write from an accepted one except by reading the property back.
    /// </summary>
    public class DeviceSettings
    {
        /// <summary>
        /// Decides where every scalar property reads and writes. While it is non-null the backing
        /// fields below are bypassed entirely, so a field can hold a value different from what the
        /// device reports.
        /// </summary>
        private object device;

        /// <summary>
        /// Stays null until its setter runs. Its getter returns this field even while a device is
        /// attached.
        /// </summary>
        private List<DocumentHandlingSelect> documentHandlingCapabilities;

        private DocumentHandlingSelect documentHandlingSelect;

        /// <summary>
        /// Both constructors start this at true, unlike the other value fields, which keep their
        /// zero defaults.
        /// </summary>
        private bool abortWhenNoPaperDetected;

        /// <summary>
        /// Also starts at true in both constructors.
        /// </summary>
        private bool showProgressIndicator;

        /// <summary>
        /// Set only by the constructors: always false from the public one, so those instances never
        /// block a write. It is the second gate in IsPropertyReadOnly.
        /// </summary>
        private bool isReadOnly;

        private string deviceID;

        private string vendorDescription;

        private string deviceDescription;

        private string portName;

        private string deviceName;

        private string serverName;

        private string remoteDeviceID;

        private string uiClassID;

        private HardwareConfiguration hardwareConfiguration;

        private string baudrate;

        private string wiaVersion;

        private string driverVersion;

        private string pnpID;

        private string firmwareVersion;

        private ConnectionStatus connectionStatus;

        private int horizontalBedSize;

        private int verticalBedSize;

        private int horizontalSheetFeedSize;

        private int verticalSheetFeedSize;

        private HorizontalRegistration sheetFeederRegistration;

        private HorizontalRegistration horizontalBedRegistration;

        private VerticalRegistration verticalBedRegistration;

        private int platenColor;

        private int filterSelect;

        private int ditherSelect;

        private int ditherPatternData;

        private int maxScanTime;

        private ShowPreviewControl showPreviewControl;

        private int minHorizontalSheetFeedSize;

        private int minVerticalSheetFeedSize;

        private string userName;

        private string serviceID;

        private string scannerDeviceID;

        private string globalIdentity;

        /// <summary>
        /// Stays null until assigned. Like the other list fields, it is never refreshed from the
        /// device by its getter.
        /// </summary>
        private List<int> horizontalResolutions;

        private List<int> verticalResolutions;

        private int endorserCharacters;

        private WiaDeviceType deviceType;

        /// <summary>
        /// Held as ushort, so the device getter's unboxing cast must receive a boxed ushort.
        /// </summary>
        private ushort deviceTime;

        private ushort padColor;

        private int scanAheadPages;

        /// <summary>
        /// When true, IsPropertyReadOnly returns false before looking at anything else, which
        /// reopens every setter on a read-only instance.
        /// </summary>
        private bool isConnectedSettings;

        private string endorserString;

        private int pages;

        private PageSize pageSize;

        private Preview preview;
        /// <summary>
        /// IsPropertyReadOnly reads this attribute by reflection. Removing it makes the property
        /// writable even on read-only instances. System.ComponentModel consumers such as property
        /// grids also read it and show the property as non-editable.
        /// </summary>
        [ReadOnly(true)]
        public WiaDeviceType DeviceType
        {
            get
            {
                // An attached device is the source of the value; the backing field is consulted
                // only while no device is set.
                if (this.device != null)
                {
                    // Enum-typed properties pass their own type as the third argument, while
                    // string and int properties pass null. The result is then cast straight to the
                    // property type.
                    return (WiaDeviceType)DeviceProperty.GetValue(this.device, k.ll.csm(668011923 ^ 668009123), typeof(WiaDeviceType));
                }
                return this.deviceType;
            }
            set
            {
                // When the check returns true, the write is dropped silently: nothing is thrown,
                // and both the device and the field keep their old values.
                if (!this.IsPropertyReadOnly(k.ll.csm(-794202440 >> 2 ^ -198552418)))
                {
                    if (this.device != null)
                    {
                        // The return skips the field assignment, so after a device write the
                        // backing field still holds its earlier value. Should device become null,
                        // the getter would show that older value.
                        DeviceProperty.SetValue(this.device, k.ll.csm(-277493762 ^ -277493554), value);
                        return;
                    }
                    // Reached only with no device attached; the value lives solely in this field.
                    this.deviceType = value;
                }
            }
        }
        [ReadOnly(true)]
        public string DeviceID
        {
            get
            {
                if (this.device != null)
                {
                    // Casting object to string is a reference cast: a null result passes through
                    // as null, while any non-string object raises InvalidCastException.
                    return (string)DeviceProperty.GetValue(this.device, k.ll.csm(-742449860 ^ -742452620), null);
                }
                // Starts as string.Empty from either constructor, so with no device this getter
                // returns "" rather than null until assigned.
                return this.deviceID;
            }
            set
            {
                if (!this.IsPropertyReadOnly(k.ll.csm(unchecked(711062647 - 1571713389) ^ -860648382)))
                {
                    if (this.device != null)
                    {
                        DeviceProperty.SetValue(this.device, k.ll.csm(735842676 ^ 735845948), value);
                        return;
                    }
                    // A null value is stored as given; nothing here turns it back into
                    // string.Empty.
                    this.deviceID = value;
                }
            }
        }
        [ReadOnly(true)]
        public string VendorDescription
        {
            get
            {
                if (this.device != null)
                {
                    return (string)DeviceProperty.GetValue(this.device, k.ll.csm(-1241636552 ^ -1241633180), null);
                }
                return this.vendorDescription;
            }
            set
            {
                if (!this.IsPropertyReadOnly(k.ll.csm(633160719 ^ 633162579)))
                {
                    if (this.device != null)
                    {
                        DeviceProperty.SetValue(this.device, k.ll.csm(754509394 ^ 754510094), value);
                        return;
                    }
                    this.vendorDescription = value;
                }
            }
        }
        [ReadOnly(true)]
        public string DeviceDescription
        {
            get
            {
                if (this.device != null)
                {
                    return (string)DeviceProperty.GetValue(this.device, k.ll.csm(-794202440 >> 2 ^ -198552532), null);
                }
                return this.deviceDescription;
            }
            set
            {
                if (!this.IsPropertyReadOnly(k.ll.csm(unchecked(814347033 + -1548520652) ^ -734172721)))
                {
                    if (this.device != null)
                    {
                        DeviceProperty.SetValue(this.device, k.ll.csm(unchecked(1526645848 - 117764099) ^ 1408883671), value);
                        return;
                    }
                    this.deviceDescription = value;
                }
            }
        }
        [ReadOnly(true)]
        public string PortName
        {
            get
            {
                if (this.device != null)
                {
                    return (string)DeviceProperty.GetValue(this.device, k.ll.csm(-864758654 ^ -864756950), null);
                }
                return this.portName;
            }
            set
            {
                if (!this.IsPropertyReadOnly(k.ll.csm(81015914 ^ 1841914594 ^ 1763531040)))
                {
                    if (this.device != null)
                    {
                        DeviceProperty.SetValue(this.device, k.ll.csm(unchecked(3976838 - 308291415) ^ -304314233), value);
                        return;
                    }
                    this.portName = value;
                }
            }
        }
        [ReadOnly(true)]
        public string DeviceName
        {
            get
            {
                if (this.device != null)
                {
                    return (string)DeviceProperty.GetValue(this.device, k.ll.csm(-165771428 >> 1 ^ -82883566), null);
                }
                return this.deviceName;
            }
            set
            {
                if (!this.IsPropertyReadOnly(k.ll.csm(~9665422 ^ -9663539)))
                {
                    if (this.device != null)
                    {
                        DeviceProperty.SetValue(this.device, k.ll.csm(-1053523211 ^ -1053520567), value);
                        return;
                    }
                    this.deviceName = value;
                }
            }
        }
        [ReadOnly(true)]
        public string ServerName
        {
            get
            {
                if (this.device != null)
                {
                    return (string)DeviceProperty.GetValue(this.device, k.ll.csm(2054446155 << 6 ^ -1659429612), null);
                }
                return this.serverName;
            }
            set
            {
                if (!this.IsPropertyReadOnly(k.ll.csm(-1035593071 >> 6 ^ -16181314)))
                {
                    if (this.device != null)
                    {
                        DeviceProperty.SetValue(this.device, k.ll.csm(~1774277593 ^ -1774279694), value);
                        return;
                    }
                    this.serverName = value;
                }
            }
        }
        [ReadOnly(true)]
        public string RemoteDeviceID
        {
            get
            {
                if (this.device != null)
                {
                    return (string)DeviceProperty.GetValue(this.device, k.ll.csm(-961616155 << 6 ^ -1413892436), null);
                }
                return this.remoteDeviceID;
            }
            set
            {
                if (!this.IsPropertyReadOnly(k.ll.csm(unchecked(-1379487696 + 443196947) ^ -936289873)))
                {
                    if (this.device != null)
                    {
                        DeviceProperty.SetValue(this.device, k.ll.csm(unchecked(711062647 - 1571713389) ^ -860648218), value);
                        return;
                    }
                    this.remoteDeviceID = value;
                }
            }
        }
        [ReadOnly(true)]
        public string UiClassID
        {
            get
            {
                if (this.device != null)
                {
                    return (string)DeviceProperty.GetValue(this.device, k.ll.csm(179671201 ^ 179667117), null);
                }
                return this.uiClassID;
            }
            set
            {
                if (!this.IsPropertyReadOnly(k.ll.csm(862068146 ^ 862064062)))
                {
                    if (this.device != null)
                    {
                        DeviceProperty.SetValue(this.device, k.ll.csm(244702510 ^ 244698402), value);
                        return;
                    }
                    this.uiClassID = value;
                }
            }
        }
        [ReadOnly(true)]
        public HardwareConfiguration HardwareConfiguration
        {
            get
            {
                if (this.device != null)
                {
                    // Passes the HardwareConfiguration type so the device value is returned in the
                    // shape this unboxing cast needs.
                    return (HardwareConfiguration)DeviceProperty.GetValue(this.device, k.ll.csm(1360748093 ^ 1360743967), typeof(HardwareConfiguration));
                }
                return this.hardwareConfiguration;
            }
            set
            {
                if (!this.IsPropertyReadOnly(k.ll.csm(-1985197032 ^ -88994475 ^ 1931366767)))
                {
                    if (this.device != null)
                    {
                        DeviceProperty.SetValue(this.device, k.ll.csm(796537511 << 6 ^ -561202718), value);
                        return;
                    }
                    this.hardwareConfiguration = value;
                }
            }
        }
        [ReadOnly(true)]
        public string Baudrate
        {
            get
            {
                if (this.device != null)
                {
                    // Although the field is a string, the device value is cast with (string), so a
                    // numeric boxed value from the device would throw InvalidCastException instead
                    // of being converted to text.
                    return (string)DeviceProperty.GetValue(this.device, k.ll.csm(-1985197032 ^ -88994475 ^ 1931366685), null);
                }
                return this.baudrate;
            }
            set
            {
                if (!this.IsPropertyReadOnly(k.ll.csm(2135006333 ^ 2135002157)))
                {
                    if (this.device != null)
                    {
                        DeviceProperty.SetValue(this.device, k.ll.csm(unchecked(956977574 - -242355227) ^ 1199328657), value);
                        return;
                    }
                    this.baudrate = value;
                }
            }
        }
        [ReadOnly(true)]
        public string WiaVersion
        {
            get
            {
                if (this.device != null)
                {
                    return (string)DeviceProperty.GetValue(this.device, k.ll.csm(~-474105250 ^ 474109381), null);
                }
                return this.wiaVersion;
            }
            set
            {
                if (!this.IsPropertyReadOnly(k.ll.csm(unchecked(-2084158434 + 1528859439) ^ -555294935)))
                {
                    if (this.device != null)
                    {
                        DeviceProperty.SetValue(this.device, k.ll.csm(~-479232044 ^ 479236175), value);
                        return;
                    }
                    this.wiaVersion = value;
                }
            }
        }
        [ReadOnly(true)]
        public string DriverVersion
        {
            get
            {
                if (this.device != null)
                {
                    return (string)DeviceProperty.GetValue(this.device, k.ll.csm(-1396525421 ^ -1396529425), null);
                }
                return this.driverVersion;
            }
            set
            {
                if (!this.IsPropertyReadOnly(k.ll.csm(239558315 ^ 239554263)))
                {
                    if (this.device != null)
                    {
                        DeviceProperty.SetValue(this.device, k.ll.csm(-1053523211 ^ -1053519223), value);
                        return;
                    }
                    this.driverVersion = value;
                }
            }
        }
        [ReadOnly(true)]
        public string PnpID
        {
            get
            {
                if (this.device != null)
                {
                    return (string)DeviceProperty.GetValue(this.device, k.ll.csm(unchecked(-(-1244905566)) ^ 1244909764), null);
                }
                return this.pnpID;
            }
            set
            {
                if (!this.IsPropertyReadOnly(k.ll.csm(45993355 << 5 ^ 1471783418)))
                {
                    if (this.device != null)
                    {
                        DeviceProperty.SetValue(this.device, k.ll.csm(1161945921 << 3 ^ 705628818), value);
                        return;
                    }
                    this.pnpID = value;
                }
            }
        }
        [ReadOnly(true)]
        public string FirmwareVersion
        {
            get
            {
                if (this.device != null)
                {
                    return (string)DeviceProperty.GetValue(this.device, k.ll.csm(2122760052 ^ 2122756060), null);
                }
                return this.firmwareVersion;
            }
            set
            {
                if (!this.IsPropertyReadOnly(k.ll.csm(unchecked(325964484 + 2025923528) ^ -1943083484)))
                {
                    if (this.device != null)
                    {
                        DeviceProperty.SetValue(this.device, k.ll.csm(2054446155 << 6 ^ -1659436440), value);
                        return;
                    }
                    this.firmwareVersion = value;
                }
            }
        }
        [ReadOnly(true)]
        public ConnectionStatus ConnectionStatus
        {
            get
            {
                if (this.device != null)
                {
                    // Same pattern as DeviceType: an enum type argument, then an unboxing cast to
                    // ConnectionStatus.
                    return (ConnectionStatus)DeviceProperty.GetValue(this.device, k.ll.csm(540010531 ^ 540014825), typeof(ConnectionStatus));
                }
                return this.connectionStatus;
            }
            set
            {
                if (!this.IsPropertyReadOnly(k.ll.csm(81015914 ^ 1841914594 ^ 1763526210)))
                {
                    if (this.device != null)
                    {
                        DeviceProperty.SetValue(this.device, k.ll.csm(840232207 ^ 840236485), value);
                        return;
                    }
                    this.connectionStatus = value;
                }
            }
        }
        [ReadOnly(true)]
        public int HorizontalBedSize
        {
            get
            {
                if (this.device != null)
                {
                    // Casting object to int is an unboxing conversion. A boxed int such as 2100
                    // comes back as 2100, but a boxed long or short raises InvalidCastException
                    // rather than being widened or narrowed.
                    return (int)DeviceProperty.GetValue(this.device, k.ll.csm(-1016691639 >> 3 ^ -127090585), null);
                }
                // Zero until assigned, since neither constructor sets the numeric fields.
                return this.horizontalBedSize;
            }
            set
            {
                if (!this.IsPropertyReadOnly(k.ll.csm(unchecked(-721215931 + -1354929444) ^ -2076141105)))
                {
                    if (this.device != null)
                    {
                        DeviceProperty.SetValue(this.device, k.ll.csm(unchecked(621854897 + 2081499481) ^ -1591608604), value);
                        return;
                    }
                    this.horizontalBedSize = value;
                }
            }
        }
        [ReadOnly(true)]
        public int VerticalBedSize
        {
            get
            {
                if (this.device != null)
                {
                    return (int)DeviceProperty.GetValue(this.device, k.ll.csm(-1253389777 ^ 258775861 ^ -1171897868), null);
                }
                return this.verticalBedSize;
            }
            set
            {
                if (!this.IsPropertyReadOnly(k.ll.csm(-1112390731 ^ -1112386911)))
                {
                    if (this.device != null)
                    {
                        DeviceProperty.SetValue(this.device, k.ll.csm(-1278162157 ^ -383534123 ^ 1525899730), value);
                        return;
                    }
                    this.verticalBedSize = value;
                }
            }
        }
        [ReadOnly(true)]
        public int HorizontalSheetFeedSize
        {
            get
            {
                if (this.device != null)
                {
                    // Same unboxing rule as HorizontalBedSize: the device must return a boxed int.
                    return (int)DeviceProperty.GetValue(this.device, k.ll.csm(-864758654 ^ -864762444), null);
                }
                return this.horizontalSheetFeedSize;
            }
            set
            {
                if (!this.IsPropertyReadOnly(k.ll.csm(796537511 << 6 ^ -561202954)))
                {
                    if (this.device != null)
                    {
                        DeviceProperty.SetValue(this.device, k.ll.csm(~2014981674 ^ -2014986013), value);
                        return;
                    }
                    this.horizontalSheetFeedSize = value;
                }
            }
        }
        [ReadOnly(true)]
        public int VerticalSheetFeedSize
        {
            get
            {
                if (this.device != null)
                {
                    return (int)DeviceProperty.GetValue(this.device, k.ll.csm(-1365922177 ^ -1365917929), null);
                }
                return this.verticalSheetFeedSize;
            }
            set
            {
                if (!this.IsPropertyReadOnly(k.ll.csm(244702510 ^ 244698182)))
                {
                    if (this.device != null)
                    {
                        DeviceProperty.SetValue(this.device, k.ll.csm(unchecked(-(-805073612)) ^ 805069732), value);
                        return;
                    }
                    this.verticalSheetFeedSize = value;
                }
            }
        }
        [ReadOnly(true)]
        public HorizontalRegistration SheetFeederRegistration
        {
            get
            {
                if (this.device != null)
                {
                    // Shares the HorizontalRegistration type with HorizontalBedRegistration, while
                    // VerticalBedRegistration uses VerticalRegistration.
                    return (HorizontalRegistration)DeviceProperty.GetValue(this.device, k.ll.csm(unchecked(317773829 - -1297000200) ^ 1614769819), typeof(HorizontalRegistration));
                }
                return this.sheetFeederRegistration;
            }
            set
            {
                if (!this.IsPropertyReadOnly(k.ll.csm(840232207 ^ 840236185)))
                {
                    if (this.device != null)
                    {
                        DeviceProperty.SetValue(this.device, k.ll.csm(1415376406 ^ 1415380864), value);
                        return;
                    }
                    this.sheetFeederRegistration = value;
                }
            }
        }
        [ReadOnly(true)]
        public HorizontalRegistration HorizontalBedRegistration
        {
            get
            {
                if (this.device != null)
                {
                    return (HorizontalRegistration)DeviceProperty.GetValue(this.device, k.ll.csm(unchecked(956977574 - -242355227) ^ 1199328265), typeof(HorizontalRegistration));
                }
                return this.horizontalBedRegistration;
            }
            set
            {
                if (!this.IsPropertyReadOnly(k.ll.csm(1304291837 ^ 1304295477)))
                {
                    if (this.device != null)
                    {
                        DeviceProperty.SetValue(this.device, k.ll.csm(~-479232044 ^ 479236579), value);
                        return;
                    }
                    this.horizontalBedRegistration = value;
                }
            }
        }
        [ReadOnly(true)]
        public VerticalRegistration VerticalBedRegistration
        {
            get
            {
                if (this.device != null)
                {
                    // The only property cast to VerticalRegistration; the type argument matches
                    // the cast target.
                    return (VerticalRegistration)DeviceProperty.GetValue(this.device, k.ll.csm(-601863895 ^ -601859881), typeof(VerticalRegistration));
                }
                return this.verticalBedRegistration;
            }
            set
            {
                if (!this.IsPropertyReadOnly(k.ll.csm(360516828 ^ 979135542 ^ 790720788)))
                {
                    if (this.device != null)
                    {
                        DeviceProperty.SetValue(this.device, k.ll.csm(1313271915 ^ 1313268117), value);
                        return;
                    }
                    this.verticalBedRegistration = value;
                }
            }
        }
        [ReadOnly(true)]
        public int PlatenColor
        {
            get
            {
                if (this.device != null)
                {
                    // Held as int, so the device must hand back a boxed int for this cast to
                    // succeed.
                    return (int)DeviceProperty.GetValue(this.device, k.ll.csm(unchecked(-1379676171 - -773788086) ^ -605883493), null);
                }
                return this.platenColor;
            }
            set
            {
                if (!this.IsPropertyReadOnly(k.ll.csm(668011923 ^ 668016547)))
                {
                    if (this.device != null)
                    {
                        DeviceProperty.SetValue(this.device, k.ll.csm(1977977766 ^ 1977981334), value);
                        return;
                    }
                    this.platenColor = value;
                }
            }
        }
        [ReadOnly(true)]
        public int FilterSelect
        {
            get
            {
                if (this.device != null)
                {
                    return (int)DeviceProperty.GetValue(this.device, k.ll.csm(2054446155 << 6 ^ -1659436918), null);
                }
                return this.filterSelect;
            }
            set
            {
                if (!this.IsPropertyReadOnly(k.ll.csm(1972353690 ^ 828245152 ^ 1154591856)))
                {
                    if (this.device != null)
                    {
                        DeviceProperty.SetValue(this.device, k.ll.csm(-2048417170 >> 2 ^ -512099631), value);
                        return;
                    }
                    this.filterSelect = value;
                }
            }
        }
        [ReadOnly(true)]
        public int DitherSelect
        {
            get
            {
                if (this.device != null)
                {
                    return (int)DeviceProperty.GetValue(this.device, k.ll.csm(2030313310 ^ 2030308664), null);
                }
                return this.ditherSelect;
            }
            set
            {
                if (!this.IsPropertyReadOnly(k.ll.csm(unchecked(-(695567028)) ^ -695570646)))
                {
                    if (this.device != null)
                    {
                        DeviceProperty.SetValue(this.device, k.ll.csm(1250413130 ^ 1250416684), value);
                        return;
                    }
                    this.ditherSelect = value;
                }
            }
        }
        [ReadOnly(true)]
        public int DitherPatternData
        {
            get
            {
                if (this.device != null)
                {
                    return (int)DeviceProperty.GetValue(this.device, k.ll.csm(-554709973 ^ -554705239), null);
                }
                return this.ditherPatternData;
            }
            set
            {
                if (!this.IsPropertyReadOnly(k.ll.csm(unchecked(-(1232021696)) ^ -1232026174)))
                {
                    if (this.device != null)
                    {
                        DeviceProperty.SetValue(this.device, k.ll.csm(2083483196 ^ 2083486910), value);
                        return;
                    }
                    this.ditherPatternData = value;
                }
            }
        }
        [ReadOnly(true)]
        public int MaxScanTime
        {
            get
            {
                if (this.device != null)
                {
                    // Same boxed-int requirement; with no device the value is whatever was last
                    // assigned, or zero.
                    return (int)DeviceProperty.GetValue(this.device, k.ll.csm(unchecked(-1908914457 - 1204669458) ^ 1181378685), null);
                }
                return this.maxScanTime;
            }
            set
            {
                if (!this.IsPropertyReadOnly(k.ll.csm(-742449860 ^ -742453356)))
                {
                    if (this.device != null)
                    {
                        DeviceProperty.SetValue(this.device, k.ll.csm(-1501521400 ^ -1501525856), value);
                        return;
                    }
                    this.maxScanTime = value;
                }
            }
        }
        [ReadOnly(true)]
        public ShowPreviewControl ShowPreviewControl
        {
            get
            {
                if (this.device != null)
                {
                    // Follows the enum pattern, passing ShowPreviewControl as the type argument.
                    return (ShowPreviewControl)DeviceProperty.GetValue(this.device, k.ll.csm(unchecked(-2018347049 - 455052280) ^ 1821571357), typeof(ShowPreviewControl));
                }
                return this.showPreviewControl;
            }
            set
            {
                if (!this.IsPropertyReadOnly(k.ll.csm(-108884259 << 3 ^ -871078870)))
                {
                    if (this.device != null)
                    {
                        DeviceProperty.SetValue(this.device, k.ll.csm(1159372134 ^ 1159368612), value);
                        return;
                    }
                    this.showPreviewControl = value;
                }
            }
        }
        [ReadOnly(true)]
        public int MinHorizontalSheetFeedSize
        {
            get
            {
                if (this.device != null)
                {
                    return (int)DeviceProperty.GetValue(this.device, k.ll.csm(-1396525421 ^ -1396530055), null);
                }
                return this.minHorizontalSheetFeedSize;
            }
            set
            {
                if (!this.IsPropertyReadOnly(k.ll.csm(unchecked(-1887782933 - 652043297) ^ 1755136288)))
                {
                    if (this.device != null)
                    {
                        DeviceProperty.SetValue(this.device, k.ll.csm(-1698140878 ^ -1698136104), value);
                        return;
                    }
                    this.minHorizontalSheetFeedSize = value;
                }
            }
        }
        [ReadOnly(true)]
        public int MinVerticalSheetFeedSize
        {
            get
            {
                if (this.device != null)
                {
                    return (int)DeviceProperty.GetValue(this.device, k.ll.csm(-1985389221 ^ 1364142952 ^ -655989487), null);
                }
                return this.minVerticalSheetFeedSize;
            }
            set
            {
                if (!this.IsPropertyReadOnly(k.ll.csm(unchecked(666819729 + 1767604060) ^ -1860548401)))
                {
                    if (this.device != null)
                    {
                        DeviceProperty.SetValue(this.device, k.ll.csm(-1112390731 ^ -1112387433), value);
                        return;
                    }
                    this.minVerticalSheetFeedSize = value;
                }
            }
        }
        [ReadOnly(true)]
        public string UserName
        {
            get
            {
                if (this.device != null)
                {
                    // A null from the device passes through the string cast unchanged, so this
                    // getter can return null while a device is attached even though the field
                    // itself starts as "".
                    return (string)DeviceProperty.GetValue(this.device, k.ll.csm(~-1178353699 ^ 1178358644), null);
                }
                return this.userName;
            }
            set
            {
                if (!this.IsPropertyReadOnly(k.ll.csm(unchecked(-(695567028)) ^ -695570918)))
                {
                    if (this.device != null)
                    {
                        DeviceProperty.SetValue(this.device, k.ll.csm(2083483196 ^ 2083487082), value);
                        return;
                    }
                    this.userName = value;
                }
            }
        }
        [ReadOnly(true)]
        public string ServiceID
        {
            get
            {
                if (this.device != null)
                {
                    return (string)DeviceProperty.GetValue(this.device, k.ll.csm(-601863895 ^ -601859517), null);
                }
                return this.serviceID;
            }
            set
            {
                if (!this.IsPropertyReadOnly(k.ll.csm(-1016691639 >> 3 ^ -127089693)))
                {
                    if (this.device != null)
                    {
                        DeviceProperty.SetValue(this.device, k.ll.csm(-929772638 << 1 ^ -1859550162), value);
                        return;
                    }
                    this.serviceID = value;
                }
            }
        }
        [ReadOnly(true)]
        public string ScannerDeviceID
        {
            get
            {
                if (this.device != null)
                {
                    return (string)DeviceProperty.GetValue(this.device, k.ll.csm(45993355 << 5 ^ 1471783648), null);
                }
                return this.scannerDeviceID;
            }
            set
            {
                if (!this.IsPropertyReadOnly(k.ll.csm(unchecked(-(-1057973917)) ^ 1057977629)))
                {
                    if (this.device != null)
                    {
                        DeviceProperty.SetValue(this.device, k.ll.csm(-742449860 ^ -742453572), value);
                        return;
                    }
                    this.scannerDeviceID = value;
                }
            }
        }
        [ReadOnly(true)]
        public string GlobalIdentity
        {
            get
            {
                if (this.device != null)
                {
                    // Same reference-cast rule as the other string properties.
                    return (string)DeviceProperty.GetValue(this.device, k.ll.csm(-999455641 ^ 1974462398 ^ -1312657285), null);
                }
                return this.globalIdentity;
            }
            set
            {
                if (!this.IsPropertyReadOnly(k.ll.csm(-2146002576 ^ 1650679300 ^ -495594282)))
                {
                    if (this.device != null)
                    {
                        DeviceProperty.SetValue(this.device, k.ll.csm(unchecked(-(-1244905566)) ^ 1244910588), value);
                        return;
                    }
                    this.globalIdentity = value;
                }
            }
        }
        [ReadOnly(true)]
        public List<DocumentHandlingSelect> DocumentHandlingCapabilities
        {
            get
            {
                // Unlike the scalar properties, this getter never asks the device. It returns the
                // last list assigned, or null, and hands back that same list object, so changes to
                // it also change what later reads return.
                return this.documentHandlingCapabilities;
            }
            set
            {
                if (!this.IsPropertyReadOnly(k.ll.csm(-1985197032 ^ -88994475 ^ 1931367055)))
                {
                    // The arguments run value, name, device, reversed from SetValue's order. The
                    // call is made whether or not device is null, and its outcome does not stop
                    // the field assignment that follows.
                    DeviceProperty.TrySetValue(value, k.ll.csm(-1253389777 ^ 258775861 ^ -1171897640), this.device);
                    // Stored after the device call in every unblocked case, so the getter reflects
                    // the caller's last assignment rather than anything read back from the device.
                    this.documentHandlingCapabilities = value;
                }
            }
        }
        [ReadOnly(true)]
        public List<int> HorizontalResolutions
        {
            get
            {
                // Returns the stored list as is; no device read happens here.
                return this.horizontalResolutions;
            }
            set
            {
                if (!this.IsPropertyReadOnly(k.ll.csm(unchecked(-978690640 + -1256109260) ^ 2060172058)))
                {
                    // Same order as DocumentHandlingCapabilities: the value first, the device
                    // last, then the field is overwritten.
                    DeviceProperty.TrySetValue(value, k.ll.csm(2030313310 ^ 2030308512), this.device);
                    this.horizontalResolutions = value;
                }
            }
        }
        [ReadOnly(true)]
        public List<int> VerticalResolutions
        {
            get
            {
                return this.verticalResolutions;
            }
            set
            {
                if (!this.IsPropertyReadOnly(k.ll.csm(540010531 ^ 540015631)))
                {
                    // Passes this.device even when it is null, then stores the list regardless.
                    DeviceProperty.TrySetValue(value, k.ll.csm(unchecked(814347033 + -1548520652) ^ -734170527), this.device);
                    this.verticalResolutions = value;
                }
            }
        }
        /// <summary>
        /// This is the last property marked with ReadOnlyAttribute. The public properties after
        /// IsConnectedSettings carry none.
        /// </summary>
        [ReadOnly(true)]
        public int EndorserCharacters
        {
            get
            {
                if (this.device != null)
                {
                    // The endorser count is unboxed to int, with the same exact-type requirement
                    // as the bed sizes.
                    return (int)DeviceProperty.GetValue(this.device, k.ll.csm(2135006333 ^ 2135001131), null);
                }
                return this.endorserCharacters;
            }
            set
            {
                if (!this.IsPropertyReadOnly(k.ll.csm(-1053523211 ^ -1053518173)))
                {
                    if (this.device != null)
                    {
                        DeviceProperty.SetValue(this.device, k.ll.csm(754509394 ^ 754512388), value);
                        return;
                    }
                    this.endorserCharacters = value;
                }
            }
        }
        /// <summary>
        /// Internal and without a backing device read, this flag only changes how
        /// IsPropertyReadOnly answers. SetInternal is the named way to change it.
        /// </summary>
        internal bool IsConnectedSettings
        {
            get => isConnectedSettings;
            set => isConnectedSettings = value;
        }
        /// <summary>
        /// Carries no ReadOnlyAttribute. A reflection lookup that lands on this property finds no
        /// attribute and returns false, so even a read-only instance accepts writes here.
        /// </summary>
        public DocumentHandlingSelect DocumentHandlingSelect
        {
            get
            {
                if (this.device != null)
                {
                    // Passes the DocumentHandlingSelect type, like the other enum-typed getters.
                    return (DocumentHandlingSelect)DeviceProperty.GetValue(this.device, k.ll.csm(693534356 ^ -951392244 ^ -300121370), typeof(DocumentHandlingSelect));
                }
                return this.documentHandlingSelect;
            }
            set
            {
                if (!this.IsPropertyReadOnly(k.ll.csm(unchecked(-2084158434 + 1528859439) ^ -555295949)))
                {
                    if (this.device != null)
                    {
                        DeviceProperty.SetValue(this.device, k.ll.csm(925979324 ^ 925976258), value);
                        return;
                    }
                    this.documentHandlingSelect = value;
                }
            }
        }
        public ushort DeviceTime
        {
            get
            {
                if (this.device != null)
                {
                    // Unboxing to ushort needs a boxed ushort: a boxed ushort 5 yields 5, but a
                    // boxed int 5 raises InvalidCastException.
                    return (ushort)DeviceProperty.GetValue(this.device, k.ll.csm(-945099606 << 4 ^ 2058280462), null);
                }
                return this.deviceTime;
            }
            set
            {
                if (!this.IsPropertyReadOnly(k.ll.csm(-703098070 ^ -703101052)))
                {
                    if (this.device != null)
                    {
                        DeviceProperty.SetValue(this.device, k.ll.csm(179671201 ^ 179667983), value);
                        return;
                    }
                    this.deviceTime = value;
                }
            }
        }
        public ushort PadColor
        {
            get
            {
                if (this.device != null)
                {
                    // Same ushort unboxing rule as DeviceTime.
                    return (ushort)DeviceProperty.GetValue(this.device, k.ll.csm(~9665422 ^ -9662281), null);
                }
                // Zero until assigned, because neither constructor touches this field.
                return this.padColor;
            }
            set
            {
                if (!this.IsPropertyReadOnly(k.ll.csm(unchecked(-(-805073612)) ^ 805070346)))
                {
                    if (this.device != null)
                    {
                        DeviceProperty.SetValue(this.device, k.ll.csm(unchecked(1936122671 + 1986731919) ^ -372107656), value);
                        return;
                    }
                    this.padColor = value;
                }
            }
        }
        public int ScanAheadPages
        {
            get
            {
                if (this.device != null)
                {
                    // With no device this returns the stored count, which is zero on a fresh
                    // instance.
                    return (int)DeviceProperty.GetValue(this.device, k.ll.csm(unchecked(-1887782933 - 652043297) ^ 1755137808), null);
                }
                return this.scanAheadPages;
            }
            set
            {
                if (!this.IsPropertyReadOnly(k.ll.csm(unchecked(-(1232021696)) ^ -1232026726)))
                {
                    if (this.device != null)
                    {
                        DeviceProperty.SetValue(this.device, k.ll.csm(unchecked(309641614 - 906454216) ^ -596817892), value);
                        return;
                    }
                    this.scanAheadPages = value;
                }
            }
        }
        public bool AbortWhenNoPaperDetected
        {
            get
            {
                if (this.device != null)
                {
                    // Unboxing to bool needs a boxed bool; a boxed integer such as 1 would throw
                    // rather than become true.
                    return (bool)DeviceProperty.GetValue(this.device, k.ll.csm(2054443561 ^ 2054445629), null);
                }
                // True on a fresh instance, because both constructors set it before anything else
                // can run a setter.
                return this.abortWhenNoPaperDetected;
            }
            set
            {
                if (!this.IsPropertyReadOnly(k.ll.csm(633160719 ^ 633162779)))
                {
                    if (this.device != null)
                    {
                        DeviceProperty.SetValue(this.device, k.ll.csm(175842791 ^ 175844851), value);
                        return;
                    }
                    this.abortWhenNoPaperDetected = value;
                }
            }
        }
        public bool ShowProgressIndicator
        {
            get
            {
                if (this.device != null)
                {
                    // Same bool unboxing rule; without a device the constructors' default of true
                    // is returned until changed.
                    return (bool)DeviceProperty.GetValue(this.device, k.ll.csm(-1224390544 ^ -1224392648), null);
                }
                return this.showProgressIndicator;
            }
            set
            {
                if (!this.IsPropertyReadOnly(k.ll.csm(119190391 ^ 119192383)))
                {
                    if (this.device != null)
                    {
                        DeviceProperty.SetValue(this.device, k.ll.csm(-1278162157 ^ -383534123 ^ 1525905550), value);
                        return;
                    }
                    this.showProgressIndicator = value;
                }
            }
        }
        public string EndorserString
        {
            get
            {
                if (this.device != null)
                {
                    // Reference cast as with the other strings; the field fallback starts as "".
                    return (string)DeviceProperty.GetValue(this.device, k.ll.csm(-266260370 ^ -266263404), null);
                }
                return this.endorserString;
            }
            set
            {
                if (!this.IsPropertyReadOnly(k.ll.csm(-1253389777 ^ 258775861 ^ -1171896864)))
                {
                    if (this.device != null)
                    {
                        DeviceProperty.SetValue(this.device, k.ll.csm(1337763046 ^ 1337765916), value);
                        return;
                    }
                    this.endorserString = value;
                }
            }
        }
        public int Pages
        {
            get
            {
                if (this.device != null)
                {
                    // Zero on a fresh instance with no device. A device must return a boxed int
                    // here.
                    return (int)DeviceProperty.GetValue(this.device, k.ll.csm(~-474105250 ^ 474108091), null);
                }
                return this.pages;
            }
            set
            {
                if (!this.IsPropertyReadOnly(k.ll.csm(unchecked(309641614 - 906454216) ^ -596817444)))
                {
                    if (this.device != null)
                    {
                        DeviceProperty.SetValue(this.device, k.ll.csm(unchecked(-(1232021696)) ^ -1232027046), value);
                        return;
                    }
                    this.pages = value;
                }
            }
        }
        public PageSize PageSize
        {
            get
            {
                if (this.device != null)
                {
                    // This getter passes null as the type argument, unlike HardwareConfiguration
                    // or ConnectionStatus, which pass their own type, yet still casts the result
                    // to PageSize.
                    return (PageSize)DeviceProperty.GetValue(this.device, k.ll.csm(unchecked(-1379676171 - -773788086) ^ -605883261), null);
                }
                return this.pageSize;
            }
            set
            {
                if (!this.IsPropertyReadOnly(k.ll.csm(1304291837 ^ 1304296661)))
                {
                    if (this.device != null)
                    {
                        DeviceProperty.SetValue(this.device, k.ll.csm(-1278162157 ^ -383534123 ^ 1525900782), value);
                        return;
                    }
                    this.pageSize = value;
                }
            }
        }
        public Preview Preview
        {
            get
            {
                if (this.device != null)
                {
                    // Like PageSize, this passes null for the type argument and casts the result
                    // to Preview.
                    return (Preview)DeviceProperty.GetValue(this.device, k.ll.csm(45993355 << 5 ^ 1471784028), null);
                }
                return this.preview;
            }
            set
            {
                if (!this.IsPropertyReadOnly(k.ll.csm(-794202440 >> 2 ^ -198553966)))
                {
                    if (this.device != null)
                    {
                        DeviceProperty.SetValue(this.device, k.ll.csm(1360748093 ^ 1360743169), value);
                        return;
                    }
                    this.preview = value;
                }
            }
        }
        /// <summary>
        /// Answers whether the setter for the named property must drop its write. Every setter
        /// calls it first, and only a true result stops the write.
        /// </summary>
        private bool IsPropertyReadOnly(string propertyName)
        {
            // Connected mode wins over everything: while SetInternal(true) is in effect, no write
            // is ever blocked, whatever isReadOnly or the attributes say.
            if (this.IsConnectedSettings)
            {
                return false;
            }
            // Instances from the public constructor stop here, since their isReadOnly is false.
            if (!this.isReadOnly)
            {
                return false;
            }
            // A null or empty name skips the lookup and falls through to false, so a write is
            // allowed.
            if (!string.IsNullOrEmpty(propertyName))
            {
                // Looks the name up on the runtime type with the default binding, which finds only
                // public properties and is case-sensitive. A name that matches no property leaves
                // propertyInfo null and the write allowed.
                System.Reflection.PropertyInfo propertyInfo = base.GetType().GetProperty(propertyName);
                if (propertyInfo != null)
                {
                    // The false argument asks not to search inherited attributes; only
                    // ReadOnlyAttribute instances are returned.
                    object[] customAttributes = propertyInfo.GetCustomAttributes(typeof(ReadOnlyAttribute), false);
                    if (customAttributes != null && customAttributes.Length != 0)
                    {
                        // Only the first attribute is consulted. Example: an instance built with
                        // DeviceSettings(true), not in connected mode, whose lookup finds a
                        // property marked [ReadOnly(true)], gets true here, and that setter then
                        // does nothing.
                        return (customAttributes[0] as ReadOnlyAttribute).IsReadOnly;
                    }
                }
            }
            // Every path that did not find a ReadOnlyAttribute ends here, permitting the write.
            return false;
        }
        /// <summary>
        /// Public instances are never read-only, so every setter writes.
        /// </summary>
        public DeviceSettings()
        {
			l.lp.ctj();
            this.abortWhenNoPaperDetected = true;
            this.showProgressIndicator = true;
            // Assignment is right-associative, so string.Empty is assigned to endorserString first
            // and the same value is passed outward until all eighteen string fields hold "".
            this.deviceID = (this.vendorDescription = (this.deviceDescription = (this.portName = (this.deviceName = (this.serverName = (this.remoteDeviceID = (this.uiClassID = (this.baudrate = (this.wiaVersion = (this.driverVersion = (this.pnpID = (this.firmwareVersion = (this.userName = (this.serviceID = (this.scannerDeviceID = (this.globalIdentity = this.endorserString = string.Empty))))))))))))))));
            // Explicitly false, so IsPropertyReadOnly returns false at its second check for these
            // instances.
            this.isReadOnly = false;
        }
        /// <summary>
        /// Lets internal callers create an instance whose [ReadOnly(true)] properties reject writes
        /// until SetInternal(true) is called.
        /// </summary>
        internal DeviceSettings(bool isReadOnly)
        {
			l.lp.ctj();
            this.abortWhenNoPaperDetected = true;
            this.showProgressIndicator = true;
            // Same string initialisation as the public constructor, so both construction paths
            // give identical defaults apart from isReadOnly.
            this.deviceID = (this.vendorDescription = (this.deviceDescription = (this.portName = (this.deviceName = (this.serverName = (this.remoteDeviceID = (this.uiClassID = (this.baudrate = (this.wiaVersion = (this.driverVersion = (this.pnpID = (this.firmwareVersion = (this.userName = (this.serviceID = (this.scannerDeviceID = (this.globalIdentity = this.endorserString = string.Empty))))))))))))))));
            // The only place besides the public constructor where this flag is set; it cannot
            // change afterwards.
            this.isReadOnly = isReadOnly;
        }
        /// <summary>
        /// WIAValues.SetInternalValue: while true, internal updates write every property.
        /// </summary>
        internal void SetInternal(bool value)
        {
            // Nothing in this class sets the flag back, so once it is true every setter stays open
            // until a caller passes false.
            this.IsConnectedSettings = value;
        }
    }
}
