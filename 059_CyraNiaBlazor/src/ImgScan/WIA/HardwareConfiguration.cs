namespace CyraNia.Blazor.ImgScan.WIA
{
	/// <summary>
	/// Hardware connection type
	/// </summary>
	public enum HardwareConfiguration
	{
		/// <summary>
		/// Powers of two without [Flags]. UsbDevice | SerialDevice (12) prints as 12.
		/// </summary>
		GenericWdmDevice = 1,
		ScsiDevice = 2,
		UsbDevice = 4,
		SerialDevice = 8,
		ParallelDevice = 16,
	}
}
