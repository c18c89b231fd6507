/*
 * Wraps one WIA scanner for the scan engine. SelectDevice lets the user pick a scanner in the WIA
 * dialog and builds a WIASource for it, Initialize connects and probes the device, and Configure
 * pushes requested settings to it. Probing fills the shared Settings.CurrentValues, and for copied
 * properties Settings.Values, with document handling capabilities, accepted resolutions, accepted
 * intents and the device's current property values. Applying reads the requested values from
 * Settings.Values, writes them through the WIAScannerDeviceSettings and WIAScannerImageSettings
 * wrappers, and records what was written in Settings.CurrentValues. Nearly every step catches its
 * own exceptions and reports them, like its progress, through MessageRaised instead of throwing,
 * and Dispose releases the COM device objects.
 */
namespace CyraNia.ScanEngine
{
    using CyraNia.Shared.ImgScan.WIA;
    using CyraNia.Utilities;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using WIA;

    /// <summary>
    /// Holds COM references to the device (Info, DeviceSource) and the two settings wrappers built
    /// on the connected device's property collections. The wrappers stay null until Connect
    /// succeeds, so any member that reads them needs a prior successful Connect.
    /// </summary>
    internal sealed class WIASource : IDisposable
    {
        /// <summary>
        /// Set true only at the end of a successful Connect, after both wrappers exist; while it is
        /// true, Connect returns at once without touching the device again.
        /// </summary>
        private bool isConnected;
        /// <summary>
        /// Static, so one list serves every instance. It is assigned only in Initialize and read by
        /// ApplyDeviceProperties and ApplyImageProperties to skip properties by name. Until some
        /// instance has run Initialize's probe branch it is null, and the Contains calls in those
        /// loops throw, which their per-property catches turn into messages.
        /// </summary>
        private static List<string> excludedProperties;
        /// <summary>
        /// COM object for the device as listed by the device manager; passed to the constructor and
        /// released in Dispose.
        /// </summary>
        private DeviceInfo deviceInfo;
        /// <summary>
        /// Connected COM device returned by deviceInfo.Connect in Connect; null before that, or
        /// when that call returned null.
        /// </summary>
        private Device deviceSource;
        /// <summary>
        /// The device wrapper is built over DeviceSource.Properties and the image wrapper over the
        /// properties of DeviceSource.Items[1]; every probe and apply step reads or writes the
        /// device through them.
        /// </summary>
        private WIAScannerDeviceSettings deviceSettings;
        private WIAScannerImageSettings imageSettings;
        /// <summary>
        /// These identity fields are set only by SelectDevice, through private setters; a WIASource
        /// built by the constructor alone leaves them at their defaults (0, null).
        /// </summary>
        private int id;
        private string deviceInfoID;
        private string deviceID;
        private string deviceName;
        private DeviceTypes deviceType;
        /// <summary>
        /// The last WIAScanSettings handed to Initialize, on its probe branch, or to Configure.
        /// </summary>
        private WIAScanSettings currentSettings;

        /// <summary>
        /// Carries every progress and error report; the level passed to RaiseMessage goes into
        /// ErrorMessageEventArgs unchanged.
        /// </summary>
        internal event EventHandler<ErrorMessageEventArgs> MessageRaised;

        /// <summary>
        /// Only stores the DeviceInfo; it does not connect, so the wrappers remain null until
        /// Connect, Initialize or Configure runs.
        /// </summary>
        internal WIASource(DeviceInfo info)
        {
            this.Info = info;
            // Subscribing an empty handler keeps the delegate from being null, which lets
            // RaiseMessage invoke it without a null check even when nothing else subscribes.
            this.MessageRaised += (sender, e) => { };
        }

        internal DeviceInfo Info
        {
            get
            {
                return this.deviceInfo;
            }
            private set
            {
                this.deviceInfo = value;
            }
        }

        internal Device DeviceSource
        {
            get
            {
                return this.deviceSource;
            }
            private set
            {
                this.deviceSource = value;
            }
        }

        internal WIAScannerDeviceSettings WIAScannerDeviceSettings
        {
            get
            {
                return this.deviceSettings;
            }
            private set
            {
                this.deviceSettings = value;
            }
        }

        internal WIAScannerImageSettings WIAScannerImageSettings
        {
            get
            {
                return this.imageSettings;
            }
            private set
            {
                this.imageSettings = value;
            }
        }

        internal int ID
        {
            get
            {
                return this.id;
            }
            private set
            {
                this.id = value;
            }
        }

        internal string DeviceInfoID
        {
            get
            {
                return this.deviceInfoID;
            }
            private set
            {
                this.deviceInfoID = value;
            }
        }

        /// <summary>
        /// Comes from the device info in SelectDevice. Initialize compares it with
        /// WIAScanSettings.CurrentDeviceID to decide whether to probe, and Connect puts it in its
        /// failure message.
        /// </summary>
        internal string DeviceID
        {
            get
            {
                return this.deviceID;
            }
            private set
            {
                this.deviceID = value;
            }
        }

        internal string DeviceName
        {
            get
            {
                return this.deviceName;
            }
            private set
            {
                this.deviceName = value;
            }
        }

        internal DeviceTypes DeviceType
        {
            get
            {
                return this.deviceType;
            }
            private set
            {
                this.deviceType = value;
            }
        }

        /// <summary>
        /// Its setter is internal, unlike the other properties; Initialize and Configure overwrite
        /// it with the settings they receive.
        /// </summary>
        internal WIAScanSettings currentWIASettings
        {
            get
            {
                return this.currentSettings;
            }
            set
            {
                this.currentSettings = value;
            }
        }

        /// <summary>
        /// Tests bit 1 of the device wrapper's capability flags, the same bit
        /// ReadDocumentHandlingCapabilities maps to FeederFrontFirst. It reads the wrapper, so
        /// before a successful Connect it throws a NullReferenceException.
        /// </summary>
        internal bool SupportsDocumentFeeder
        {
            get
            {
                return ((int)this.WIAScannerDeviceSettings.DocumentHandlingCapabilities & 1) != 0;
            }
        }

        /// <summary>
        /// Tests bit 4, which ReadDocumentHandlingCapabilities maps to DocumentFeeder.
        /// ApplyDocumentFeed acts only when both this and SupportsDocumentFeeder hold: capabilities
        /// of 5 (1|4) pass, while 4 alone does not.
        /// </summary>
        internal bool SupportsDocumentFeed
        {
            get
            {
                return ((int)this.WIAScannerDeviceSettings.DocumentHandlingCapabilities & 4) != 0;
            }
        }

        /// <summary>
        /// Probes the device once per device ID. It connects, records capabilities, resolutions and
        /// intents, and copies the device's current property values into Settings. Nothing is
        /// applied to the device here apart from the trial writes made while probing resolutions
        /// and intents; Configure does the applying.
        /// </summary>
        internal void Initialize(WIAScanSettings settings)
        {
            // Probing is skipped only when WIAScanSettings.CurrentDeviceID equals this DeviceID
            // and WIAScanSettings.yu is true. Either a different device or yu being false forces a
            // fresh probe.
            if ((WIAScanSettings.CurrentDeviceID != this.DeviceID) || !WIAScanSettings.yu)
            {
                this.currentWIASettings = settings;
                this.RaiseMessage(3, ca.qy(-603981691));
                // Names in this list are the properties that ApplyDeviceProperties and
                // ApplyImageProperties leave alone. The list is rebuilt on every probe and
                // replaces any list set by another instance, since the field is static.
                excludedProperties = new List<string> { ca.qy(-603981640), ca.qy(-603981603), ca.qy(-603981586), ca.qy(-603981579), ca.qy(-603981798), ca.qy(-603981787) };
                // Paired with the false call at the end of the success branch; when Connect fails,
                // that false call is not made in this method.
                Settings.CurrentValues.SetInternalValue(true);
                // Connect returns false without throwing when the device cannot be opened. In that
                // case no probe step runs and yu is left unchanged.
                if (this.Connect())
                {
                    // The capability list stored by ReadDocumentHandlingCapabilities is the one
                    // ApplyDocumentHandling checks later. Each Read step catches its own errors,
                    // so a failing step leaves its Settings list as it was and the next step still
                    // runs.
                    this.ReadDocumentHandlingCapabilities();
                    this.ReadSupportedResolutions();
                    this.ReadSupportedIntents();
                    // The copies run after the resolution and intent probes, so the values they
                    // capture include whatever those probes left in the wrappers.
                    this.CopyDeviceSettings();
                    this.CopyImageSettings();
                    Settings.CurrentValues.SetInternalValue(false);
                    this.RaiseMessage(3, ca.qy(-603981746));
                    // Passes this DeviceID to WIAScanSettings.yy and sets yu, the second half of
                    // the skip test at the top. Both happen only after a successful connect.
                    WIAScanSettings.yy(this.DeviceID);
                    WIAScanSettings.yu = true;
                }
            }
            else
            {
                // On a skipped probe only a message is raised, and currentWIASettings is not
                // updated on this path.
                this.RaiseMessage(3, ca.qy(-603991778));
            }
        }

        /// <summary>
        /// Turns the device's capability bit mask into a list of DocumentHandlingSelect values,
        /// stored in Settings.CurrentValues.WIADeviceSettings.DocumentHandlingCapabilities. Each
        /// bit is tested on its own, so several values can appear, always in the fixed order below.
        /// </summary>
        private void ReadDocumentHandlingCapabilities()
        {
            try
            {
                this.RaiseMessage(3, ca.qy(-603981720));
                List<DocumentHandlingSelect> list = new List<DocumentHandlingSelect>();
                DocumentHandlingCapabilities documentHandlingCapabilities = this.WIAScannerDeviceSettings.DocumentHandlingCapabilities;
                // Bits map as follows: 1 to FeederFrontFirst, 2 to FeederBackFirst, 4 to
                // DocumentFeeder and 8192 to Duplex; other bits are ignored. A mask of 8197
                // (8192|4|1) gives FeederFrontFirst, DocumentFeeder, Duplex, and a mask of 0 gives
                // an empty list.
                if (((int)documentHandlingCapabilities & 1) > 0)
                {
                    list.Add(DocumentHandlingSelect.FeederFrontFirst);
                }
                if (((int)documentHandlingCapabilities & 2) > 0)
                {
                    list.Add(DocumentHandlingSelect.FeederBackFirst);
                }
                if (((int)documentHandlingCapabilities & 4) > 0)
                {
                    list.Add(DocumentHandlingSelect.DocumentFeeder);
                }
                if (((int)documentHandlingCapabilities & 8192) > 0)
                {
                    list.Add(DocumentHandlingSelect.Duplex);
                }
                foreach (DocumentHandlingSelect item in list)
                {
                    this.RaiseMessage(3, ca.qy(-603981393) + item.ToString());
                }
                // Reached only if every step above succeeded; after an exception the stored list
                // keeps its earlier value.
                Settings.CurrentValues.WIADeviceSettings.DocumentHandlingCapabilities = list;
            }
            catch (Exception exception)
            {
                // Errors are reported, not rethrown, so Initialize carries on with the next probe.
                this.RaiseMessage(3, ca.qy(-603981368) + exception.Message);
            }
        }

        /// <summary>
        /// Finds which of a fixed set of resolutions the scanner takes by assigning each one to the
        /// image wrapper and keeping those that do not throw. The horizontal and vertical axes are
        /// tested separately and stored as separate lists.
        /// </summary>
        private void ReadSupportedResolutions()
        {
            try
            {
                this.RaiseMessage(3, ca.qy(-603981336));
                // Only these eight values are tried, so a resolution outside this list is never
                // discovered.
                List<int> horizontalResolutions = new List<int> { 75, 100, 150, 200, 300, 600, 1200, 2400 };
                List<int> verticalResolutions = new List<int> { 75, 100, 150, 200, 300, 600, 1200, 2400 };
                // Walking from the last index down means RemoveAt only shifts entries that were
                // already tested. If 2400 and 1200 are rejected, index 7 is removed, then index 6,
                // and the loop goes on at 5 with the list still in ascending order.
                for (int index = horizontalResolutions.Count - 1; index > -1; index--)
                {
                    try
                    {
                        // These assignments stay in effect. When the loop ends, the last value
                        // assigned without an exception is the lowest surviving one (75 if
                        // accepted), and no earlier value is restored, unlike in
                        // ReadSupportedIntents.
                        this.WIAScannerImageSettings.HorizontalResolution = horizontalResolutions[index];
                    }
                    catch
                    {
                        // Any exception from the setter counts as a rejection; its cause is not
                        // logged.
                        horizontalResolutions.RemoveAt(index);
                    }
                }
                for (int index = verticalResolutions.Count - 1; index > -1; index--)
                {
                    try
                    {
                        this.WIAScannerImageSettings.VerticalResolution = verticalResolutions[index];
                    }
                    catch
                    {
                        verticalResolutions.RemoveAt(index);
                    }
                }
                foreach (int num in horizontalResolutions)
                {
                    this.RaiseMessage(3, ca.qy(-603981507) + num.ToString());
                }
                foreach (int num4 in verticalResolutions)
                {
                    this.RaiseMessage(3, ca.qy(-603981460) + num4.ToString());
                }
                // The lists are stored only after both loops and the logging succeed; an empty
                // list means every candidate threw.
                Settings.CurrentValues.WIADeviceSettings.HorizontalResolutions = horizontalResolutions;
                Settings.CurrentValues.WIADeviceSettings.VerticalResolutions = verticalResolutions;
            }
            catch (Exception exception)
            {
                this.RaiseMessage(3, ca.qy(-603981183) + exception.Message);
            }
        }

        /// <summary>
        /// Finds which CurrentIntent values the device accepts by trying every member of the enum
        /// on the image wrapper. It then puts the original intent back so that probing does not
        /// change that setting.
        /// </summary>
        private void ReadSupportedIntents()
        {
            try
            {
                this.RaiseMessage(3, ca.qy(-603981121));
                List<CurrentIntent> list = new List<CurrentIntent>();
                // Saved before the trials so it can be restored at the end.
                CurrentIntent currentIntent = this.WIAScannerImageSettings.CurrentIntent;
                // EnumToList supplies each enum member as an EnumNameValue, and its Value is cast
                // back to CurrentIntent for the trial.
                foreach (EnumNameValue current in SystemTools.EnumToList<CurrentIntent>())
                {
                    try
                    {
                        // The Add runs only when the assignment did not throw, so the empty catch
                        // below leaves a rejected value out of the list.
                        this.WIAScannerImageSettings.CurrentIntent = (CurrentIntent)current.Value;
                        list.Add((CurrentIntent)current.Value);
                    }
                    catch
                    {
                    }
                }
                // If restoring throws, control jumps to the outer catch and the list is not
                // stored.
                this.WIAScannerImageSettings.CurrentIntent = currentIntent;
                foreach (CurrentIntent intent3 in list)
                {
                    this.RaiseMessage(3, ca.qy(-603981101) + intent3.ToString());
                }
                Settings.CurrentValues.WIAImageSettings.CurrentIntents = list;
            }
            catch (Exception exception)
            {
                this.RaiseMessage(3, ca.qy(-603981069) + exception.Message);
            }
        }

        /// <summary>
        /// Copies each property value read from the device wrapper into the same-named property of
        /// Settings.CurrentValues.WIADeviceSettings. When that succeeds it also copies it into
        /// Settings.Values.WIADeviceSettings, so both start out matching the device.
        /// </summary>
        private void CopyDeviceSettings()
        {
            try
            {
                this.RaiseMessage(3, ca.qy(-603981291));
                Type type3 = Settings.CurrentValues.WIADeviceSettings.GetType();
                Type type4 = Settings.Values.WIADeviceSettings.GetType();
                // Non-public wrapper properties are read as well. The target lookups below use
                // GetProperty(name), which finds only public properties, so a wrapper property
                // without a public counterpart is logged but not copied.
                PropertyInfo[] infoArray = this.WIAScannerDeviceSettings.GetType().GetProperties(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                for (int index = 0; index < infoArray.Length; index++)
                {
                    PropertyInfo info = infoArray[index];
                    try
                    {
                        // Each property has its own try, so a getter that fails on the device
                        // costs only that property.
                        object obj2 = info.GetValue(this.WIAScannerDeviceSettings, null);
                        this.RaiseMessage(3, ca.qy(-603981239) + info.Name + ca.qy(-603983349) + ax.me(obj2));
                        PropertyInfo property = type3.GetProperty(info.Name);
                        PropertyInfo info3 = type4.GetProperty(info.Name);
                        // Copies only a non-null value whose runtime type is exactly the target
                        // property's type. A boxed value reports its underlying type, so a target
                        // typed int? or typed as a base class never matches; for example, an int
                        // read from the wrapper is not copied into a long property.
                        if ((property != null) && ((obj2 != null) && obj2.GetType().Equals(property.PropertyType)))
                        {
                            // CurrentValues is written first; Values is written only if that write
                            // did not throw and Values has the property.
                            property.SetValue(Settings.CurrentValues.WIADeviceSettings, obj2, null);
                            if (info3 != null)
                            {
                                info3.SetValue(Settings.Values.WIADeviceSettings, obj2, null);
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        this.RaiseMessage(3, ca.qy(-603981229) + info.Name + ca.qy(-603983349) + exception.Message);
                    }
                }
            }
            catch (Exception exception2)
            {
                this.RaiseMessage(3, ca.qy(-603981213) + exception2.Message);
            }
        }

        /// <summary>
        /// Performs the same copy as CopyDeviceSettings, from the image wrapper into the
        /// WIAImageSettings objects of Settings.CurrentValues and Settings.Values.
        /// </summary>
        private void CopyImageSettings()
        {
            try
            {
                this.RaiseMessage(3, ca.qy(-603980923));
                Type type3 = Settings.CurrentValues.WIAImageSettings.GetType();
                Type type4 = Settings.CurrentValues.WIAImageSettings.GetType();
                PropertyInfo[] infoArray = this.WIAScannerImageSettings.GetType().GetProperties(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                for (int index = 0; index < infoArray.Length; index++)
                {
                    PropertyInfo info = infoArray[index];
                    try
                    {
                        object obj2 = info.GetValue(this.WIAScannerImageSettings, null);
                        this.RaiseMessage(3, ca.qy(-603980872) + info.Name + ca.qy(-603983349) + ax.me(obj2));
                        PropertyInfo info2 = type3.GetProperty(info.Name);
                        PropertyInfo info3 = type4.GetProperty(info.Name);
                        // The same exact-type rule applies: null values and values of another
                        // runtime type are logged but not copied.
                        if ((info2 != null) && ((obj2 != null) && obj2.GetType().Equals(info2.PropertyType)))
                        {
                            info2.SetValue(Settings.CurrentValues.WIAImageSettings, obj2, null);
                            if (info3 != null)
                            {
                                info3.SetValue(Settings.Values.WIAImageSettings, obj2, null);
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        this.RaiseMessage(3, ca.qy(-603980859) + info.Name + ca.qy(-603983349) + exception.Message);
                    }
                }
            }
            catch (Exception exception2)
            {
                this.RaiseMessage(3, ca.qy(-603980842) + exception2.Message);
            }
        }

        /// <summary>
        /// Pushes the requested values in Settings.Values to the device through the wrappers. Order
        /// matters: the document handling steps set the selection that the options step ORs further
        /// flags onto, and ApplyResolution runs before ApplyPageSize because extents are computed
        /// from the wrapper's resolutions. The generic property passes come last and skip
        /// properties whose requested value already matches both CurrentValues and the wrapper, as
        /// values written by the earlier steps usually do.
        /// </summary>
        private void ApplySettings()
        {
            this.RaiseMessage(3, ca.qy(-603980805));
            // The SetInternalValue(true) and SetInternalValue(false) calls bracket every write
            // made by the Apply steps.
            Settings.CurrentValues.SetInternalValue(true);
            this.ApplyDocumentHandling();
            this.ApplyDocumentFeed();
            // Runs after both selection steps because it only ORs flags onto the selection they
            // leave. Running it first would let their plain assignments wipe out its flags.
            this.ApplyDocumentHandlingOptions();
            this.ApplyImageFormat();
            this.ApplyResolution();
            this.ApplyPageSize();
            // Both generic passes skip the names in the static excludedProperties list set by
            // Initialize.
            this.ApplyDeviceProperties();
            this.ApplyImageProperties();
            Settings.CurrentValues.SetInternalValue(false);
            this.RaiseMessage(3, ca.qy(-603981039));
        }

        /// <summary>
        /// Chooses the document handling selection for the device and image wrappers from the
        /// requested selections in Settings.Values. It first decides between front-first and
        /// back-first feeding, then handles the case where the wrappers are still on FlatBed.
        /// </summary>
        private void ApplyDocumentHandling()
        {
            try
            {
                this.RaiseMessage(3, ca.qy(-603980992));
                bool flag = this.SupportsDocumentFeeder;
                this.RaiseMessage(3, ca.qy(-603985980) + flag.ToString());
                // flag2 becomes true when the device supports a feeder and the requested
                // selections contain FeederFrontFirst, DocumentFeeder or Duplex. Otherwise it
                // stays false, including when the feeder bit is not set.
                bool flag2 = false;
                if (this.SupportsDocumentFeeder)
                {
                    flag2 = (Settings.Values.WIADeviceSettings.DocumentHandlingSelect & DocumentHandlingSelect.FeederFrontFirst) > 0;
                    if (!flag2)
                    {
                        flag2 = (Settings.Values.WIAImageSettings.DocumentHandlingSelect & DocumentHandlingSelect.FeederFrontFirst) > 0;
                    }
                    if (!flag2)
                    {
                        flag2 = (Settings.Values.WIAImageSettings.DocumentHandlingSelect & DocumentHandlingSelect.DocumentFeeder) > 0;
                    }
                    if (!flag2)
                    {
                        flag2 = (Settings.Values.WIAImageSettings.DocumentHandlingSelect & DocumentHandlingSelect.DocumentFeeder) > 0;
                    }
                    if (!flag2)
                    {
                        flag2 = (Settings.Values.WIAImageSettings.DocumentHandlingSelect & DocumentHandlingSelect.Duplex) > 0;
                    }
                    if (!flag2)
                    {
                        flag2 = (Settings.Values.WIAImageSettings.DocumentHandlingSelect & DocumentHandlingSelect.Duplex) > 0;
                    }
                    // This is a plain assignment, so any other bits in the wrappers' selections
                    // are replaced by FeederFrontFirst alone. Both wrappers are driven by the
                    // image-side request.
                    if ((Settings.Values.WIAImageSettings.DocumentHandlingSelect & DocumentHandlingSelect.FeederFrontFirst) > 0)
                    {
                        this.RaiseMessage(3, ca.qy(-603980942));
                        this.WIAScannerDeviceSettings.DocumentHandlingSelect = DocumentHandlingSelect.FeederFrontFirst;
                    }
                    if ((Settings.Values.WIAImageSettings.DocumentHandlingSelect & DocumentHandlingSelect.FeederFrontFirst) > 0)
                    {
                        this.RaiseMessage(3, ca.qy(-603980616));
                        this.WIAScannerImageSettings.DocumentHandlingSelect = DocumentHandlingSelect.FeederFrontFirst;
                    }
                }
                // Back-first is considered only when front-first did not win above. For example, a
                // request of FeederBackFirst alone on a feeder device leaves flag2 false and
                // reaches this branch.
                if (!flag2)
                {
                    if ((Settings.Values.WIAImageSettings.DocumentHandlingSelect & DocumentHandlingSelect.FeederBackFirst) > 0)
                    {
                        this.RaiseMessage(3, ca.qy(-603980575));
                        this.WIAScannerDeviceSettings.DocumentHandlingSelect = DocumentHandlingSelect.FeederBackFirst;
                    }
                    if ((Settings.Values.WIAImageSettings.DocumentHandlingSelect & DocumentHandlingSelect.FeederBackFirst) > 0)
                    {
                        this.RaiseMessage(3, ca.qy(-603980764));
                        this.WIAScannerImageSettings.DocumentHandlingSelect = DocumentHandlingSelect.FeederBackFirst;
                    }
                }
                // flag3 is false only when both requested selections are exactly FlatBed, not
                // merely when they contain its bits.
                bool flag3 = true;
                if ((Settings.Values.WIADeviceSettings.DocumentHandlingSelect == DocumentHandlingSelect.FlatBed) && (Settings.Values.WIAImageSettings.DocumentHandlingSelect == DocumentHandlingSelect.FlatBed))
                {
                    this.RaiseMessage(3, ca.qy(-603980694));
                    flag3 = false;
                }
                // The selection is changed again only when both wrappers still read FlatBed after
                // the steps above.
                if ((this.WIAScannerDeviceSettings.DocumentHandlingSelect == DocumentHandlingSelect.FlatBed) && (this.WIAScannerImageSettings.DocumentHandlingSelect == DocumentHandlingSelect.FlatBed))
                {
                    if (flag3)
                    {
                        // Copies the requested selections verbatim, with every flag they contain.
                        this.WIAScannerDeviceSettings.DocumentHandlingSelect = Settings.Values.WIADeviceSettings.DocumentHandlingSelect;
                        this.WIAScannerImageSettings.DocumentHandlingSelect = Settings.Values.WIAImageSettings.DocumentHandlingSelect;
                    }
                    else if (Settings.CurrentValues.WIADeviceSettings.DocumentHandlingCapabilities.Contains(DocumentHandlingSelect.FeederBackFirst))
                    {
                        // The capability list read in this test is the one
                        // ReadDocumentHandlingCapabilities stored during Initialize.
                        this.WIAScannerDeviceSettings.DocumentHandlingSelect = DocumentHandlingSelect.FeederBackFirst;
                        this.WIAScannerImageSettings.DocumentHandlingSelect = DocumentHandlingSelect.FeederBackFirst;
                    }
                    else
                    {
                        this.WIAScannerDeviceSettings.DocumentHandlingSelect = DocumentHandlingSelect.FeederFrontFirst;
                        this.WIAScannerImageSettings.DocumentHandlingSelect = DocumentHandlingSelect.FeederFrontFirst;
                    }
                }
                this.RaiseMessage(3, ca.qy(-603980392) + this.WIAScannerDeviceSettings.DocumentHandlingSelect.ToString());
                this.RaiseMessage(3, ca.qy(-603980364) + this.WIAScannerImageSettings.DocumentHandlingSelect.ToString());
            }
            catch (Exception exception)
            {
                // The inner exception's message is preferred when there is one, so the report
                // shows the underlying error rather than the exception wrapping it.
                if (exception.InnerException != null)
                {
                    this.RaiseMessage(3, ca.qy(-603984487) + ax.me(exception.InnerException.Message));
                }
                else
                {
                    this.RaiseMessage(3, ca.qy(-603984487) + exception.Message);
                }
            }
        }

        /// <summary>
        /// Adds the DocumentFeeder flag, and Duplex where requested, to the wrappers' selections
        /// and sets Pages. It acts only when the device reports both bit 1 and bit 4 in its
        /// capabilities.
        /// </summary>
        private void ApplyDocumentFeed()
        {
            try
            {
                this.RaiseMessage(3, ca.qy(-603980333));
                bool flag = this.SupportsDocumentFeed;
                this.RaiseMessage(3, ca.qy(-603985980) + flag.ToString());
                if (this.SupportsDocumentFeeder)
                {
                    if (this.SupportsDocumentFeed)
                    {
                        // The feed is wanted if either requested selection contains
                        // DocumentFeeder.
                        bool flag2 = (Settings.Values.WIADeviceSettings.DocumentHandlingSelect & DocumentHandlingSelect.DocumentFeeder) > 0;
                        if (!flag2)
                        {
                            flag2 = (Settings.Values.WIAImageSettings.DocumentHandlingSelect & DocumentHandlingSelect.DocumentFeeder) > 0;
                        }
                        if (flag2)
                        {
                            // A back-first selection is replaced by FeederFrontFirst alone before
                            // the feed flag is ORed on. For example, FeederBackFirst becomes
                            // FeederFrontFirst and then FeederFrontFirst|DocumentFeeder.
                            if ((this.WIAScannerDeviceSettings.DocumentHandlingSelect & DocumentHandlingSelect.FeederBackFirst) > 0)
                            {
                                this.WIAScannerDeviceSettings.DocumentHandlingSelect = DocumentHandlingSelect.FeederFrontFirst;
                            }
                            if ((this.WIAScannerImageSettings.DocumentHandlingSelect & DocumentHandlingSelect.FeederBackFirst) > 0)
                            {
                                this.WIAScannerImageSettings.DocumentHandlingSelect = DocumentHandlingSelect.FeederFrontFirst;
                            }
                            // From here on, flags are ORed, so bits set earlier survive. The two
                            // Duplex branches form an else-if chain after the image-side
                            // DocumentFeeder test, so at most one of those three additions
                            // happens.
                            if ((Settings.Values.WIADeviceSettings.DocumentHandlingSelect & DocumentHandlingSelect.DocumentFeeder) > 0)
                            {
                                this.WIAScannerDeviceSettings.DocumentHandlingSelect |= DocumentHandlingSelect.DocumentFeeder;
                            }
                            if ((Settings.Values.WIAImageSettings.DocumentHandlingSelect & DocumentHandlingSelect.DocumentFeeder) > 0)
                            {
                                this.WIAScannerImageSettings.DocumentHandlingSelect |= DocumentHandlingSelect.DocumentFeeder;
                            }
                            else if ((Settings.Values.WIADeviceSettings.DocumentHandlingSelect & DocumentHandlingSelect.Duplex) > 0)
                            {
                                this.WIAScannerDeviceSettings.DocumentHandlingSelect |= DocumentHandlingSelect.Duplex;
                            }
                            else if ((Settings.Values.WIAImageSettings.DocumentHandlingSelect & DocumentHandlingSelect.Duplex) > 0)
                            {
                                this.WIAScannerImageSettings.DocumentHandlingSelect |= DocumentHandlingSelect.Duplex;
                            }
                        }
                        // Pages is set per wrapper: 2 when that wrapper's selection now contains
                        // DocumentFeeder, 1 otherwise. Outside the supported branch, Pages is not
                        // touched.
                        this.WIAScannerDeviceSettings.Pages = ((this.WIAScannerDeviceSettings.DocumentHandlingSelect & DocumentHandlingSelect.DocumentFeeder) > 0) ? 2 : 1;
                        this.WIAScannerImageSettings.Pages = ((this.WIAScannerImageSettings.DocumentHandlingSelect & DocumentHandlingSelect.DocumentFeeder) > 0) ? 2 : 1;
                    }
                }
                this.RaiseMessage(3, ca.qy(-603980539) + ax.me(this.WIAScannerDeviceSettings.DocumentHandlingSelect));
                this.RaiseMessage(3, ca.qy(-603980490) + ax.me(this.WIAScannerImageSettings.DocumentHandlingSelect));
            }
            catch (Exception exception)
            {
                if (exception.InnerException != null)
                {
                    this.RaiseMessage(3, ca.qy(-603980438) + ax.me(exception.InnerException.Message));
                }
                else
                {
                    this.RaiseMessage(3, ca.qy(-603980438) + exception.Message);
                }
            }
        }

        /// <summary>
        /// ORs seven optional flags (Overscan, AutoAdvance, Prefeed, Adf_Ahead, Adf_Available,
        /// Adf_Loaded, Adf_BackFirst) onto both wrappers' selections when the requested image
        /// selection has them. Each flag has its own try, so a device that rejects one still gets
        /// the rest.
        /// </summary>
        private void ApplyDocumentHandlingOptions()
        {
            this.RaiseMessage(3, ca.qy(-603980430));
            try
            {
                // Only the image-side request is tested; the device-side requested selection does
                // not enable these flags.
                if ((Settings.Values.WIAImageSettings.DocumentHandlingSelect & DocumentHandlingSelect.Overscan) > 0)
                {
                    // If the device write succeeds and the image write throws, the device keeps
                    // the flag, since nothing is rolled back.
                    this.WIAScannerDeviceSettings.DocumentHandlingSelect |= DocumentHandlingSelect.Overscan;
                    this.WIAScannerImageSettings.DocumentHandlingSelect |= DocumentHandlingSelect.Overscan;
                }
            }
            catch (Exception exception)
            {
                if (exception.InnerException != null)
                {
                    this.RaiseMessage(3, ca.qy(-603980103) + ax.me(exception.InnerException.Message));
                }
                else
                {
                    this.RaiseMessage(3, ca.qy(-603980103) + exception.Message);
                }
            }
            try
            {
                if ((Settings.Values.WIAImageSettings.DocumentHandlingSelect & DocumentHandlingSelect.AutoAdvance) > 0)
                {
                    this.WIAScannerDeviceSettings.DocumentHandlingSelect |= DocumentHandlingSelect.AutoAdvance;
                    this.WIAScannerImageSettings.DocumentHandlingSelect |= DocumentHandlingSelect.AutoAdvance;
                }
            }
            catch (Exception exception2)
            {
                if (exception2.InnerException != null)
                {
                    this.RaiseMessage(3, ca.qy(-603980053) + ax.me(exception2.InnerException.Message));
                }
                else
                {
                    this.RaiseMessage(3, ca.qy(-603980053) + exception2.Message);
                }
            }
            try
            {
                if ((Settings.Values.WIAImageSettings.DocumentHandlingSelect & DocumentHandlingSelect.Prefeed) > 0)
                {
                    this.WIAScannerDeviceSettings.DocumentHandlingSelect |= DocumentHandlingSelect.Prefeed;
                    this.WIAScannerImageSettings.DocumentHandlingSelect |= DocumentHandlingSelect.Prefeed;
                }
            }
            catch (Exception exception3)
            {
                if (exception3.InnerException != null)
                {
                    this.RaiseMessage(3, ca.qy(-603980260) + ax.me(exception3.InnerException.Message));
                }
                else
                {
                    this.RaiseMessage(3, ca.qy(-603980260) + exception3.Message);
                }
            }
            try
            {
                if ((Settings.Values.WIAImageSettings.DocumentHandlingSelect & DocumentHandlingSelect.Adf_Ahead) > 0)
                {
                    this.WIAScannerDeviceSettings.DocumentHandlingSelect |= DocumentHandlingSelect.Adf_Ahead;
                    this.WIAScannerImageSettings.DocumentHandlingSelect |= DocumentHandlingSelect.Adf_Ahead;
                }
            }
            catch (Exception exception4)
            {
                if (exception4.InnerException != null)
                {
                    this.RaiseMessage(3, ca.qy(-603980240) + ax.me(exception4.InnerException.Message));
                }
                else
                {
                    this.RaiseMessage(3, ca.qy(-603980240) + exception4.Message);
                }
            }
            try
            {
                if ((Settings.Values.WIAImageSettings.DocumentHandlingSelect & DocumentHandlingSelect.Adf_Available) > 0)
                {
                    this.WIAScannerDeviceSettings.DocumentHandlingSelect |= DocumentHandlingSelect.Adf_Available;
                    this.WIAScannerImageSettings.DocumentHandlingSelect |= DocumentHandlingSelect.Adf_Available;
                }
            }
            catch (Exception exception5)
            {
                if (exception5.InnerException != null)
                {
                    this.RaiseMessage(3, ca.qy(-603980188) + ax.me(exception5.InnerException.Message));
                }
                else
                {
                    this.RaiseMessage(3, ca.qy(-603980188) + exception5.Message);
                }
            }
            try
            {
                if ((Settings.Values.WIAImageSettings.DocumentHandlingSelect & DocumentHandlingSelect.Adf_Loaded) > 0)
                {
                    this.WIAScannerDeviceSettings.DocumentHandlingSelect |= DocumentHandlingSelect.Adf_Loaded;
                    this.WIAScannerImageSettings.DocumentHandlingSelect |= DocumentHandlingSelect.Adf_Loaded;
                }
            }
            catch (Exception exception6)
            {
                if (exception6.InnerException != null)
                {
                    this.RaiseMessage(3, ca.qy(-603979877) + ax.me(exception6.InnerException.Message));
                }
                else
                {
                    this.RaiseMessage(3, ca.qy(-603979877) + exception6.Message);
                }
            }
            try
            {
                if ((Settings.Values.WIAImageSettings.DocumentHandlingSelect & DocumentHandlingSelect.Adf_BackFirst) > 0)
                {
                    this.WIAScannerDeviceSettings.DocumentHandlingSelect |= DocumentHandlingSelect.Adf_BackFirst;
                    this.WIAScannerImageSettings.DocumentHandlingSelect |= DocumentHandlingSelect.Adf_BackFirst;
                }
            }
            catch (Exception exception7)
            {
                if (exception7.InnerException != null)
                {
                    this.RaiseMessage(3, ca.qy(-603979826) + ax.me(exception7.InnerException.Message));
                }
                else
                {
                    this.RaiseMessage(3, ca.qy(-603979826) + exception7.Message);
                }
            }
            // Logs the final selections, including any flags added above.
            this.RaiseMessage(3, ca.qy(-603980539) + ax.me(this.WIAScannerDeviceSettings.DocumentHandlingSelect));
            this.RaiseMessage(3, ca.qy(-603980490) + ax.me(this.WIAScannerImageSettings.DocumentHandlingSelect));
        }

        /// <summary>
        /// Translates the requested ImageFormat into the format string the image wrapper takes, and
        /// records the chosen enum value in Settings.CurrentValues.
        /// </summary>
        private void ApplyImageFormat()
        {
            try
            {
                this.RaiseMessage(3, ca.qy(-603979804));
                ImageFormat items = Settings.Values.WIAImageSettings.Format;
                this.RaiseMessage(3, ca.qy(-603985980) + items.ToString());
                ImageFormat format2 = Settings.Values.WIAImageSettings.Format;
                // Five formats are handled. Any other value writes nothing to the wrapper and
                // leaves the CurrentValues format unchanged.
                switch (format2)
                {
                    case ImageFormat.BMP:
                        this.WIAScannerImageSettings.Format = ca.qy(-603980031);
                        // Each CurrentValues update follows the wrapper write, so it is skipped
                        // when the device rejects the format.
                        Settings.CurrentValues.WIAImageSettings.Format = ImageFormat.BMP;
                        break;
                    case ImageFormat.PNG:
                        this.WIAScannerImageSettings.Format = ca.qy(-603979982);
                        Settings.CurrentValues.WIAImageSettings.Format = ImageFormat.PNG;
                        break;
                    case ImageFormat.GIF:
                        this.WIAScannerImageSettings.Format = ca.qy(-603979929);
                        Settings.CurrentValues.WIAImageSettings.Format = ImageFormat.GIF;
                        break;
                    case ImageFormat.JPEG:
                        this.WIAScannerImageSettings.Format = ca.qy(-604012392);
                        Settings.CurrentValues.WIAImageSettings.Format = ImageFormat.JPEG;
                        break;
                    case ImageFormat.TIFF:
                        this.WIAScannerImageSettings.Format = ca.qy(-604012339);
                        Settings.CurrentValues.WIAImageSettings.Format = ImageFormat.TIFF;
                        break;
                }
                this.RaiseMessage(3, ca.qy(-604012290) + Settings.CurrentValues.WIAImageSettings.Format.ToString());
            }
            catch (Exception exception)
            {
                if (exception.InnerException != null)
                {
                    this.RaiseMessage(3, ca.qy(-603985710) + ax.me(exception.InnerException.Message));
                }
                else
                {
                    this.RaiseMessage(3, ca.qy(-603985710) + exception.Message);
                }
            }
        }

        /// <summary>
        /// Writes the requested horizontal and vertical resolutions, each in its own try, and
        /// records what the wrapper reports back.
        /// </summary>
        private void ApplyResolution()
        {
            try
            {
                this.RaiseMessage(3, ca.qy(-604012541));
                int num2 = Settings.Values.WIAImageSettings.HorizontalResolution;
                // Writes when the request differs from either the recorded current value or the
                // wrapper's value, so a device value that drifted from Settings is still
                // corrected.
                if (!num2.Equals(Settings.CurrentValues.WIAImageSettings.HorizontalResolution) || !num2.Equals(this.WIAScannerImageSettings.HorizontalResolution))
                {
                    this.WIAScannerImageSettings.HorizontalResolution = Settings.Values.WIAImageSettings.HorizontalResolution;
                    // Reads back from the wrapper rather than copying the request, so
                    // CurrentValues holds whatever the wrapper reports after the write.
                    Settings.CurrentValues.WIAImageSettings.HorizontalResolution = this.WIAScannerImageSettings.HorizontalResolution;
                    // Zeroing the requested extent makes PageSizeChanged report a change whenever
                    // the recorded extent is non-zero, so ApplyPageSize recomputes the extents for
                    // the new resolution. For example, moving from 300 to 600 with a recorded
                    // extent of 2550 leads to a fresh extent computed at 600.
                    Settings.Values.WIAImageSettings.HorizontalExtent = 0;
                }
                this.RaiseMessage(3, ca.qy(-604012290) + ax.me(this.WIAScannerImageSettings.HorizontalResolution));
            }
            catch (Exception exception)
            {
                if (exception.InnerException != null)
                {
                    this.RaiseMessage(3, ca.qy(-604012465) + ax.me(exception.InnerException.Message));
                }
                else
                {
                    this.RaiseMessage(3, ca.qy(-604012465) + exception.Message);
                }
            }
            // The same steps run for the vertical axis; a failure on one axis does not stop the
            // other.
            try
            {
                this.RaiseMessage(3, ca.qy(-604012433));
                int num3 = Settings.Values.WIAImageSettings.VerticalResolution;
                if (!num3.Equals(Settings.CurrentValues.WIAImageSettings.VerticalResolution) || !num3.Equals(this.WIAScannerImageSettings.VerticalResolution))
                {
                    this.WIAScannerImageSettings.VerticalResolution = Settings.Values.WIAImageSettings.VerticalResolution;
                    Settings.CurrentValues.WIAImageSettings.VerticalResolution = this.WIAScannerImageSettings.VerticalResolution;
                    Settings.Values.WIAImageSettings.VerticalExtent = 0;
                }
                this.RaiseMessage(3, ca.qy(-604012290) + ax.me(this.WIAScannerImageSettings.VerticalResolution));
            }
            catch (Exception exception3)
            {
                if (exception3.InnerException != null)
                {
                    this.RaiseMessage(3, ca.qy(-604012131) + ax.me(exception3.InnerException.Message));
                }
                else
                {
                    this.RaiseMessage(3, ca.qy(-604012131) + exception3.Message);
                }
            }
        }

        /// <summary>
        /// Sets the scan extents and page size when PageSizeChanged reports a difference, and
        /// otherwise does nothing. Pixel extents come from the page dimensions and the wrapper's
        /// resolutions, except for PageSize.Duplex, where the requested extents and start positions
        /// are used as given.
        /// </summary>
        private void ApplyPageSize()
        {
            if (this.PageSizeChanged())
            {
                // Looked up before the Duplex case rewrites PageSize, but used only in the
                // non-Duplex branches.
                PageSizeAttrib pageSizeValue = PageSizeAttrib.GetPageSizeValue(Settings.Values.WIAImageSettings.PageSize);
                bool flag = false;
                // A Duplex request is turned into Custom in Settings.Values itself, and flag marks
                // that the requested extents must be kept.
                if (Settings.Values.WIAImageSettings.PageSize == PageSize.Duplex)
                {
                    Settings.Values.WIAImageSettings.PageSize = PageSize.Custom;
                    flag = true;
                }
                // For named sizes the requested start positions are reset to 0 in Settings.Values;
                // the wrapper's start positions are not written here.
                if (!flag)
                {
                    Settings.Values.WIAImageSettings.HorizontalStartPosition = 0;
                    Settings.Values.WIAImageSettings.VerticalStartPosition = 0;
                }
                try
                {
                    this.RaiseMessage(3, ca.qy(-604012097));
                    if (!flag)
                    {
                        // Extent is Width / 1000 times the resolution, truncated toward zero by
                        // the cast. A Width of 8500 at 300 gives 2550, and a Width of 8267 at 300
                        // gives 2480.1, stored as 2480. It uses the wrapper's resolution, which
                        // ApplyResolution has just set.
                        this.WIAScannerImageSettings.HorizontalExtent = (int)((pageSizeValue.Width / 1000f) * this.WIAScannerImageSettings.HorizontalResolution);
                        Settings.CurrentValues.WIAImageSettings.HorizontalExtent = this.WIAScannerImageSettings.HorizontalExtent;
                        // The computed extent is also written back into Settings.Values, so the
                        // next PageSizeChanged check sees no difference.
                        Settings.Values.WIAImageSettings.HorizontalExtent = this.WIAScannerImageSettings.HorizontalExtent;
                    }
                    else
                    {
                        // On the Custom path the requested extent is sent as it is and only
                        // mirrored into CurrentValues.
                        this.WIAScannerImageSettings.HorizontalExtent = Settings.Values.WIAImageSettings.HorizontalExtent;
                        Settings.CurrentValues.WIAImageSettings.HorizontalExtent = this.WIAScannerImageSettings.HorizontalExtent;
                    }
                    this.RaiseMessage(3, ca.qy(-604012290) + ax.me(this.WIAScannerImageSettings.HorizontalExtent));
                }
                catch (Exception exception2)
                {
                    if (exception2.InnerException != null)
                    {
                        this.RaiseMessage(3, ca.qy(-604012049) + ax.me(exception2.InnerException.Message));
                    }
                    else
                    {
                        this.RaiseMessage(3, ca.qy(-604012049) + exception2.Message);
                    }
                }
                try
                {
                    this.RaiseMessage(3, ca.qy(-604012277));
                    if (!flag)
                    {
                        // Uses the same formula with Height and the vertical resolution.
                        this.WIAScannerImageSettings.VerticalExtent = (int)((pageSizeValue.Height / 1000f) * this.WIAScannerImageSettings.VerticalResolution);
                        Settings.CurrentValues.WIAImageSettings.VerticalExtent = this.WIAScannerImageSettings.VerticalExtent;
                        Settings.Values.WIAImageSettings.VerticalExtent = this.WIAScannerImageSettings.VerticalExtent;
                    }
                    else
                    {
                        this.WIAScannerImageSettings.VerticalExtent = Settings.Values.WIAImageSettings.VerticalExtent;
                        Settings.CurrentValues.WIAImageSettings.VerticalExtent = this.WIAScannerImageSettings.VerticalExtent;
                    }
                    this.RaiseMessage(3, ca.qy(-604012290) + ax.me(this.WIAScannerImageSettings.VerticalExtent));
                }
                catch (Exception exception3)
                {
                    if (exception3.InnerException != null)
                    {
                        this.RaiseMessage(3, ca.qy(-604012227) + ax.me(exception3.InnerException.Message));
                    }
                    else
                    {
                        this.RaiseMessage(3, ca.qy(-604012227) + exception3.Message);
                    }
                }
                try
                {
                    this.RaiseMessage(3, ca.qy(-604012197));
                    // In the Duplex case this is already Custom, so Custom is what reaches the
                    // wrapper.
                    PageSize page = Settings.Values.WIAImageSettings.PageSize;
                    // Written when the request differs from CurrentValues or from the wrapper;
                    // CurrentValues then takes the wrapper's read-back value.
                    if (!page.Equals(Settings.CurrentValues.WIAImageSettings.PageSize) || !page.Equals(this.WIAScannerImageSettings.PageSize))
                    {
                        this.WIAScannerImageSettings.PageSize = Settings.Values.WIAImageSettings.PageSize;
                        Settings.CurrentValues.WIAImageSettings.PageSize = this.WIAScannerImageSettings.PageSize;
                    }
                    this.RaiseMessage(3, ca.qy(-604012290) + ax.me(this.WIAScannerImageSettings.PageSize));
                }
                catch (Exception exception4)
                {
                    if (exception4.InnerException != null)
                    {
                        this.RaiseMessage(3, ca.qy(-604012173) + ax.me(exception4.InnerException.Message));
                    }
                    else
                    {
                        this.RaiseMessage(3, ca.qy(-604012173) + exception4.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Generic pass over the properties of the requested device settings type. For each
        /// property not excluded by name and not marked read-only, it writes the requested value to
        /// the same-named wrapper property when that value differs from the recorded value or the
        /// wrapper's value, then records it in CurrentValues.
        /// </summary>
        private void ApplyDeviceProperties()
        {
            try
            {
                this.RaiseMessage(3, ca.qy(-604011881));
                Type type3 = Settings.Values.WIADeviceSettings.GetType();
                Type type4 = Settings.CurrentValues.WIADeviceSettings.GetType();
                // Walks both public and non-public instance properties. IsReadOnlyProperty sees
                // only public ones, so non-public properties are treated as writable.
                PropertyInfo[] infoArray = type3.GetProperties(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                for (int index = 0; index < infoArray.Length; index++)
                {
                    PropertyInfo info = infoArray[index];
                    try
                    {
                        // Names in the static list from Initialize are skipped before any
                        // reflection work.
                        if (excludedProperties.Contains(info.Name))
                        {
                            continue;
                        }
                        if (!this.IsReadOnlyProperty(type3, info.Name))
                        {
                            this.RaiseMessage(3, ca.qy(-604011825) + info.Name + ca.qy(-603993425));
                            // Public lookup on the CurrentValues type. When the property is
                            // missing, obj2 stays null and the comparison below counts the value
                            // as changed.
                            PropertyInfo property = type4.GetProperty(info.Name);
                            object obj2 = null;
                            if (property != null)
                            {
                                obj2 = property.GetValue(Settings.CurrentValues.WIADeviceSettings, null);
                            }
                            // The wrapper lookup includes non-public properties; a name with no
                            // wrapper property is skipped without a message.
                            PropertyInfo info3 = this.WIAScannerDeviceSettings.GetType().GetProperty(info.Name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                            if (info3 != null)
                            {
                                object obj3 = info3.GetValue(this.WIAScannerDeviceSettings, null);
                                object obj4 = info.GetValue(Settings.Values.WIADeviceSettings, null);
                                // Requested null values, and values whose runtime type is not
                                // exactly the wrapper property's type, are not written; they go to
                                // the message in the else branch.
                                if ((obj4 != null) && obj4.GetType().Equals(info3.PropertyType))
                                {
                                    // For strings, null and empty are made equal by turning any of
                                    // the three values into string.Empty whenever ax.me gives null
                                    // or empty for it. A null recorded value therefore does not
                                    // count as a change against an empty request.
                                    if (info3.PropertyType == typeof(string))
                                    {
                                        if (string.IsNullOrEmpty(ax.me(obj4)))
                                        {
                                            obj4 = string.Empty;
                                        }
                                        if (string.IsNullOrEmpty(ax.me(obj2)))
                                        {
                                            obj2 = string.Empty;
                                        }
                                        if (string.IsNullOrEmpty(ax.me(obj3)))
                                        {
                                            obj3 = string.Empty;
                                        }
                                    }
                                    // object.Equals compares boxed values by value, so equal ints
                                    // or enum values count as unchanged. A difference from either
                                    // the recorded value or the wrapper value triggers a write.
                                    if (!obj4.Equals(obj2) || !obj4.Equals(obj3))
                                    {
                                        try
                                        {
                                            this.RaiseMessage(3, ca.qy(-604011796) + info.Name + ca.qy(-603983349) + ax.me(obj4));
                                            // The wrapper is written first, then CurrentValues: if
                                            // the device rejects the value, the catch below runs
                                            // before CurrentValues is touched.
                                            info3.SetValue(this.WIAScannerDeviceSettings, obj4, null);
                                            property.SetValue(Settings.CurrentValues.WIADeviceSettings, obj4, null);
                                            // Re-reads the wrapper so the message shows what the
                                            // wrapper holds after the write, which may differ from
                                            // the request.
                                            obj4 = info3.GetValue(this.WIAScannerDeviceSettings, null);
                                            this.RaiseMessage(3, ca.qy(-604012017) + info.Name + ca.qy(-603983349) + ax.me(obj4));
                                        }
                                        catch (Exception exception)
                                        {
                                            if (exception.InnerException != null)
                                            {
                                                this.RaiseMessage(3, ca.qy(-604012007) + info.Name + ca.qy(-603993403) + ax.me(exception.InnerException.Message));
                                            }
                                            else
                                            {
                                                this.RaiseMessage(3, ca.qy(-604012007) + info.Name + ca.qy(-603993403) + exception.Message);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Unchanged values are logged but not written.
                                        this.RaiseMessage(3, info.Name + ca.qy(-604011974) + ax.me(obj4) + ca.qy(-603993425));
                                    }
                                }
                                else
                                {
                                    this.RaiseMessage(3, info.Name + ca.qy(-604011942));
                                }
                            }
                        }
                    }
                    catch (Exception exception3)
                    {
                        // This per-property catch lets the loop continue with the next property.
                        this.RaiseMessage(3, ca.qy(-603981229) + info.Name + ca.qy(-603983349) + exception3.Message);
                    }
                }
            }
            catch (Exception exception2)
            {
                this.RaiseMessage(3, ca.qy(-604011915) + exception2.Message);
            }
        }

        /// <summary>
        /// Image-side counterpart of ApplyDeviceProperties. It walks the requested image settings
        /// type and writes through the image wrapper, following the same exclusion, read-only,
        /// exact-type, string and change rules.
        /// </summary>
        private void ApplyImageProperties()
        {
            try
            {
                this.RaiseMessage(3, ca.qy(-604011624));
                Type type3 = Settings.Values.WIAImageSettings.GetType();
                Type type4 = Settings.CurrentValues.WIAImageSettings.GetType();
                PropertyInfo[] infoArray = type3.GetProperties(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                for (int index = 0; index < infoArray.Length; index++)
                {
                    PropertyInfo info = infoArray[index];
                    try
                    {
                        if (excludedProperties.Contains(info.Name))
                        {
                            continue;
                        }
                        if (!this.IsReadOnlyProperty(type3, info.Name))
                        {
                            this.RaiseMessage(3, ca.qy(-604011825) + info.Name + ca.qy(-603993425));
                            PropertyInfo property = type4.GetProperty(info.Name);
                            object obj2 = null;
                            if (property != null)
                            {
                                obj2 = property.GetValue(Settings.CurrentValues.WIAImageSettings, null);
                            }
                            PropertyInfo info3 = this.WIAScannerImageSettings.GetType().GetProperty(info.Name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                            if (info3 != null)
                            {
                                object obj3 = info3.GetValue(this.WIAScannerImageSettings, null);
                                object obj4 = info.GetValue(Settings.Values.WIAImageSettings, null);
                                if ((obj4 != null) && obj4.GetType().Equals(info3.PropertyType))
                                {
                                    if (info3.PropertyType == typeof(string))
                                    {
                                        if (string.IsNullOrEmpty(ax.me(obj4)))
                                        {
                                            obj4 = string.Empty;
                                        }
                                        if (string.IsNullOrEmpty(ax.me(obj2)))
                                        {
                                            obj2 = string.Empty;
                                        }
                                        if (string.IsNullOrEmpty(ax.me(obj3)))
                                        {
                                            obj3 = string.Empty;
                                        }
                                    }
                                    if (!obj4.Equals(obj2) || !obj4.Equals(obj3))
                                    {
                                        try
                                        {
                                            this.RaiseMessage(3, ca.qy(-604011597) + info.Name + ca.qy(-603983349) + ax.me(obj4));
                                            info3.SetValue(this.WIAScannerImageSettings, obj4, null);
                                            property.SetValue(Settings.CurrentValues.WIAImageSettings, obj4, null);
                                            obj4 = info3.GetValue(this.WIAScannerImageSettings, null);
                                            this.RaiseMessage(3, ca.qy(-604011563) + info.Name + ca.qy(-603983349) + ax.me(obj4));
                                        }
                                        catch (Exception exception)
                                        {
                                            if (exception.InnerException != null)
                                            {
                                                this.RaiseMessage(3, ca.qy(-604011522) + info.Name + ca.qy(-603993403) + ax.me(exception.InnerException.Message));
                                            }
                                            else
                                            {
                                                this.RaiseMessage(3, ca.qy(-604011522) + info.Name + ca.qy(-603993403) + exception.Message);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        this.RaiseMessage(3, info.Name + ca.qy(-604011974) + ax.me(obj4) + ca.qy(-603993425));
                                    }
                                }
                                else
                                {
                                    this.RaiseMessage(3, info.Name + ca.qy(-604011942));
                                }
                            }
                        }
                    }
                    catch (Exception exception3)
                    {
                        // Unlike the device pass, this catch prefers the inner exception's
                        // message.
                        this.RaiseMessage(3, ca.qy(-603981229) + info.Name + ca.qy(-603983349) + ((exception3.InnerException != null) ? exception3.InnerException.Message : exception3.Message));
                    }
                }
            }
            catch (Exception exception2)
            {
                this.RaiseMessage(3, ca.qy(-604011774) + exception2.Message);
            }
        }

        /// <summary>
        /// Returns true when the requested page size, horizontal extent or vertical extent differs
        /// from the recorded value or from the image wrapper's value, and stops checking at the
        /// first difference. ApplyPageSize does nothing when this returns false.
        /// </summary>
        private bool PageSizeChanged()
        {
            if (!Settings.Values.WIAImageSettings.PageSize.Equals(Settings.CurrentValues.WIAImageSettings.PageSize) || !Settings.Values.WIAImageSettings.PageSize.Equals(this.WIAScannerImageSettings.PageSize))
            {
                return true;
            }
            // For example, after ApplyResolution zeroes the requested HorizontalExtent while 2550
            // is recorded, this test returns true.
            if (!Settings.Values.WIAImageSettings.HorizontalExtent.Equals(Settings.CurrentValues.WIAImageSettings.HorizontalExtent) || !Settings.Values.WIAImageSettings.HorizontalExtent.Equals(this.WIAScannerImageSettings.HorizontalExtent))
            {
                return true;
            }
            if (!Settings.Values.WIAImageSettings.VerticalExtent.Equals(Settings.CurrentValues.WIAImageSettings.VerticalExtent) || !Settings.Values.WIAImageSettings.VerticalExtent.Equals(this.WIAScannerImageSettings.VerticalExtent))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the IsReadOnly value of the first ReadOnlyAttribute found on the public
        /// property. A null or empty name, a property not found by a public lookup, or no attribute
        /// all give false, so such properties are treated as writable, and [ReadOnly(false)] also
        /// counts as writable.
        /// </summary>
        private bool IsReadOnlyProperty(Type type, string propertyName)
        {
            if (!string.IsNullOrEmpty(propertyName))
            {
                PropertyInfo property = type.GetProperty(propertyName);
                if (property != null)
                {
                    object[] attributes = property.GetCustomAttributes(typeof(ReadOnlyAttribute), false);
                    if ((attributes != null) && (attributes.Length != 0))
                    {
                        return (attributes[0] as ReadOnlyAttribute).IsReadOnly;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Wraps the level and text in ErrorMessageEventArgs and raises MessageRaised
        /// synchronously, so handlers run on the caller's thread before the calling step continues.
        /// </summary>
        internal void RaiseMessage(int level, string message)
        {
            this.MessageRaised(this, new ErrorMessageEventArgs(level, message));
        }

        /// <summary>
        /// Opens the device once and builds both settings wrappers. Returns true when already
        /// connected or when the device opened, and returns false, with a message, when
        /// Info.Connect gives null.
        /// </summary>
        internal bool Connect()
        {
            if (this.isConnected)
            {
                return true;
            }
            this.isConnected = false;
            // A failure to open that throws, rather than returning null, is not caught here and
            // propagates to the caller.
            this.DeviceSource = this.Info.Connect();
            if (this.DeviceSource == null)
            {
                this.RaiseMessage(2, ca.qy(-603983456) + this.DeviceID + ca.qy(-604011736));
                return false;
            }
            this.WIAScannerDeviceSettings = new WIAScannerDeviceSettings(this.DeviceSource.Properties);
            // WIA automation collections are 1-based, so Items[1] is the device's first item, and
            // the image wrapper is built on its properties.
            this.WIAScannerImageSettings = new WIAScannerImageSettings(this.DeviceSource.Items[1].Properties);
            // Set only after both wrappers exist, so a throw while building them leaves the source
            // unconnected and the next call tries again.
            this.isConnected = true;
            return true;
        }

        /// <summary>
        /// Stores the settings, makes sure the device is connected and applies Settings.Values to
        /// it. Returns false only when Connect returns false; errors caught inside the apply steps
        /// are reported through MessageRaised and still give true. The apply steps read the
        /// exclusion list and the capability list that Initialize sets.
        /// </summary>
        internal bool Configure(WIAScanSettings settings)
        {
            this.currentWIASettings = settings;
            if (!this.Connect())
            {
                return false;
            }
            this.ApplySettings();
            return true;
        }

        /// <summary>
        /// Shows the WIA device selection dialog for scanners, finds the matching DeviceInfo
        /// through a device manager and builds a WIASource from it. Returns null when the dialog is
        /// cancelled, when the chosen device's type is not DeviceTypes.Scanner, or when any step
        /// throws.
        /// </summary>
        internal static WIASource SelectDevice()
        {
            Device device = null;
            DeviceInfo info = null;
            WIASource source = null;
            try
            {
                // The dialog object is created from a CLSID at run time. The arguments ask for
                // scanners only, always show the dialog and raise no error on cancel, so a cancel
                // comes back as a null device.
                device = ((ICommonDialog)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid(ca.qy(-603982488))))).ShowSelectDevice(WiaDeviceType.ScannerDeviceType, true, false);
                if (device == null)
                {
                    return null;
                }
                DeviceManager manager = (DeviceManager)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid(ca.qy(-604011743))));
                // Matches by the DeviceID string, and the first equal entry wins.
                foreach (DeviceInfo info3 in manager.DeviceInfos)
                {
                    if (info3.DeviceID == device.DeviceID)
                    {
                        info = info3;
                        break;
                    }
                }
                source = new WIASource(info);
                // Sources made here always get ID 0.
                source.ID = 0;
                source.DeviceInfoID = info.DeviceID;
                // DeviceID and DeviceName are the results of WIAExtensions.xq on info.Properties,
                // cast to string.
                source.DeviceID = (string)WIAExtensions.xq(info.Properties, 7);
                source.DeviceName = (string)WIAExtensions.xq(info.Properties, 3);
                // The type is the int result of WIAExtensions.xq shifted right by 16 bits, so only
                // the upper 16 bits count. For example, 0x00010005 >> 16 gives 1, and the lower 16
                // bits are dropped.
                source.DeviceType = (DeviceTypes)((int)WIAExtensions.xq(info.Properties, 5) >> 16);
                // Any type other than DeviceTypes.Scanner gives null.
                if (source.DeviceType == DeviceTypes.Scanner)
                {
                    return source;
                }
                return null;
            }
            catch
            {
            }
            // This is reached only after an exception. It returns null, since a source built
            // before the failure may be incomplete.
            return null;
        }

        /// <summary>
        /// Releases both COM references through Dispose(true); the wrapper fields keep their
        /// values.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.DeviceSource != null)
                {
                    // ReleaseComObject decrements the runtime callable wrapper's reference count,
                    // and each object is released once here.
                    Marshal.ReleaseComObject(this.DeviceSource);
                }
                if (this.Info != null)
                {
                    Marshal.ReleaseComObject(this.Info);
                }
            }
        }
    }
}
