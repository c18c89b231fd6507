namespace CyraNia.Blazor.ImgScan
{
    /// <summary>
    /// The device settings the scanner agent keeps for the active source (sent and read as JSON).
    /// </summary>
    public class ICDeviceSettings
    {
        ICDeviceDriverType deviceDriverType = ICDeviceDriverType.Twain;
        public ICDeviceDriverType DeviceDriverType { get => deviceDriverType; set => deviceDriverType = value; }
    }
}
