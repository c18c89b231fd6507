/*
 * Holds two static WIAValues slots, Values and CurrentValues, that are shared across the process
 * and hidden from designers and IntelliSense. Neither is initialized here, so both start as null.
 * ReadOnly on CurrentValues affects only property grids, so code can still assign it.
 */
using System.ComponentModel;
using CyraNia.WPF.ImgScan;
using CyraNia.WPF.ImgScan.DirectShow;
using CyraNia.WPF.ImgScan.WIA;
namespace CyraNia.WPF.ImgScan.WIA;

[EditorBrowsable(EditorBrowsableState.Never)]
[Browsable(false)]
public class Settings
{
	[Browsable(false)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public static WIAValues Values { get; set; }

	[Browsable(false)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	[ReadOnly(true)]
	public static WIAValues CurrentValues { get; set; }
}
