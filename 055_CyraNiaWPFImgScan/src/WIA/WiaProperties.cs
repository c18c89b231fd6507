using System;
using System.Collections.Generic;
using Helper = CyraNia.Utilities.Reflection.Helper;

namespace CyraNia.WPF.ImgScan.WIA
{
    /// <summary>
    /// Reads and writes a named property of the attached device object for DeviceSettings (written
    /// from its callers); the type, when given, is the enum the value is read back as.
    /// </summary>
    internal static class WiaProperties
    {
        public static object GetPropertyValue(object device, string name, Type type)
        {
            return Helper.GetProperty(device, name, type);
        }

        public static void SetPropertyValue(object device, string name, object value)
        {
            Helper.SetProperty(device, name, value);
        }

        /// <summary>
        /// Hands a list setting on to the device object, when there is one.
        /// </summary>
        public static void SetPropertyValues<T>(List<T> value, string name, object device)
        {
            if (device != null)
                Helper.SetProperty(device, name, value);
        }
    }

    /// <summary>
    /// The device properties DeviceSettings passes on by name; each name is that of its property
    /// (IsReadOnly looks the property up by it).
    /// </summary>
    internal enum PropertyId
    {
        AbortWhenNoPaperDetected, Baudrate, ConnectionStatus, DeviceDescription, DeviceID, DeviceName,
        DeviceTime, DeviceType, DitherPatternData, DitherSelect, DocumentHandlingCapabilities,
        DocumentHandlingSelect, DriverVersion, EndorserCharacters, EndorserString, FilterSelect,
        FirmwareVersion, GlobalIdentity, HardwareConfiguration, HorizontalBedRegistration,
        HorizontalBedSize, HorizontalResolution, HorizontalSheetFeedSize, MaxScanTime,
        MinHorizontalSheetFeedSize, MinVerticalSheetFeedSize, PadColor, PageSize, Pages, PlatenColor,
        PnpID, PortName, Preview, RemoteDeviceID, ScanAheadPages, ScannerDeviceID, ServerName,
        ServiceID, SheetFeederRegistration, ShowPreviewControl, ShowProgressIndicator, UIClassID,
        UserName, VendorDescription, VerticalBedRegistration, VerticalBedSize, VerticalResolution,
        VerticalSheetFeedSize, WiaVersion
    }
}
