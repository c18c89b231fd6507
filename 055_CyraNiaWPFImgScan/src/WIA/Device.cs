namespace CyraNia.WPF.ImgScan.WIA
{
    /// <summary>
    /// Types of discoverable WIA devices.
    /// </summary>
    [WiaPropertyId(5)]
    public enum WiaDeviceType
    {
        /// <summary>
        /// Values count up from zero implicitly, so reordering members changes the numbers stored
        /// for the device property.
        /// </summary>
        UnspecifiedDeviceType = 0,
        ScannerDeviceType,
        CameraDeviceType,
        VideoDeviceType
    };

    /// <summary>
    /// Types of WIA devices.
    /// </summary>
    public enum DeviceTypes
    {
        /// <summary>
        /// Kept numerically equal to WiaDeviceType, so the two convert by a plain cast.
        /// </summary>
        UnspecifiedDeviceType = 0,
        ScannerDeviceType,
        CameraDeviceType,
        VideoDeviceType
    };

    /// <summary>
    /// Hardware configuration of device.
    /// </summary>
    [WiaPropertyId(11)]
    public enum HardwareConfiguration
    {
        GenericWdmDevice = 1,
        ScsiDevice = 2,
        UsbDevice = 4,
        SerialDevice = 8,
        ParallelDevice = 16
    };


    /// <summary>
    /// Connection status of WIA device.
    /// </summary>
    [WiaPropertyId(1027)]
    public enum ConnectionStatus {NotConnected=0,Connected=1 };
}
