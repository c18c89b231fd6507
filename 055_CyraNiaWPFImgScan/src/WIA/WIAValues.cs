/*
 * Pairs a DeviceSettings object with an ImageSettings object, and builds both with the same
 * isForProps flag. SetInternalValue later sends one bool to both: through IsInitializeSetting on
 * the device side and through IsReadOnly on the image side.
 */
using System.ComponentModel;
using CyraNia.WPF.ImgScan;
using CyraNia.WPF.ImgScan.DirectShow;
namespace CyraNia.WPF.ImgScan.WIA;

[EditorBrowsable(EditorBrowsableState.Never)]
[Browsable(false)]
public class WIAValues
{
	private DeviceSettings deviceSettings;

	private ImageSettings imageSettings;

	private bool isForProps = true;

	public DeviceSettings WIADeviceSettings
	{
		get
		{
			return deviceSettings;
		}
		set
		{
			deviceSettings = value;
		}
	}

	public ImageSettings WIAImageSettings
	{
		get
		{
			return imageSettings;
		}
		set
		{
			imageSettings = value;
		}
	}

	public WIAValues()
	{
		// This replaces the field initializer's true, so a default-constructed instance always
		// builds both parts with false.
		isForProps = false;
		deviceSettings = new DeviceSettings(isForProps);
		imageSettings = new ImageSettings(isForProps);
	}

	public WIAValues(bool isForProps)
	{
		this.isForProps = isForProps;
		deviceSettings = new DeviceSettings(this.isForProps);
		imageSettings = new ImageSettings(this.isForProps);
	}

	[Browsable(false)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public void SetInternalValue(bool value)
	{
		// The public setters accept null, so each part is checked before use and a null part is
		// skipped.
		if (deviceSettings != null)
		{
			deviceSettings.IsInitializeSetting(value);
		}
		if (imageSettings != null)
		{
			imageSettings.IsReadOnly = value;
		}
	}
}
