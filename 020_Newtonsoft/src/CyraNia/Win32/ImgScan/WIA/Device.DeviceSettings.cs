/*
 * Holds a scanning device's description and scan options as auto-properties, with no logic of its
 * own. The first block of properties is tagged ReadOnly(true), so a property grid built on
 * System.ComponentModel shows them greyed out. The later untagged ones appear there as editable
 * options. Every setter is public, so the attribute limits only such tools, not code.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

namespace CyraNia.Win32.ImgScan.WIA {
	[Obfuscation (Feature="renaming", ApplyToMembers=true)]
	public class DeviceSettings {
		private object m_ParentObject;
		public DeviceSettings() {
		}

		internal DeviceSettings(bool isReadOnly) {
		}

		/// <summary>
		/// ReadOnly(true) only changes how component-model tools such as PropertyGrid present the
		/// property; code can still assign it through the public setter.
		/// </summary>
		[ReadOnly(true)]
		public WiaDeviceType DeviceType { get; set; }

		[ReadOnly(true)]
		public string DeviceID { get; set; }

		[ReadOnly(true)]
		public string VendorDescription { get; set; }

		[ReadOnly(true)]
		public string DeviceDescription { get; set; }

		[ReadOnly(true)]
		public string PortName { get; set; }

		[ReadOnly(true)]
		public string DeviceName { get; set; }

		[ReadOnly(true)]
		public string ServerName { get; set; }

		[ReadOnly(true)]
		public string RemoteDeviceID { get; set; }

		[ReadOnly(true)]
		public string UiClassID { get; set; }

		[ReadOnly(true)]
		public HardwareConfiguration HardwareConfiguration { get; set; }

		[ReadOnly(true)]
		public string Baudrate { get; set; }

		[ReadOnly(true)]
		public string WiaVersion { get; set; }

		[ReadOnly(true)]
		public string DriverVersion { get; set; }

		[ReadOnly(true)]
		public string PnpID { get; set; }

		[ReadOnly(true)]
		public string FirmwareVersion { get; set; }

		[ReadOnly(true)]
		public ConnectionStatus ConnectionStatus { get; set; }

		[ReadOnly(true)]
		public int HorizontalBedSize { get; set; }

		[ReadOnly(true)]
		public int VerticalBedSize { get; set; }

		[ReadOnly(true)]
		public int HorizontalSheetFeedSize { get; set; }

		[ReadOnly(true)]
		public int VerticalSheetFeedSize { get; set; }

		[ReadOnly(true)]
		public HorizontalRegistration SheetFeederRegistration { get; set; }

		[ReadOnly(true)]
		public HorizontalRegistration HorizontalBedRegistration { get; set; }

		[ReadOnly(true)]
		public VerticalRegistration VerticalBedRegistration { get; set; }

		[ReadOnly(true)]
		public int PlatenColor { get; set; }

		[ReadOnly(true)]
		public int FilterSelect { get; set; }

		[ReadOnly(true)]
		public int DitherSelect { get; set; }

		[ReadOnly(true)]
		public int DitherPatternData { get; set; }

		[ReadOnly(true)]
		public int MaxScanTime { get; set; }

		[ReadOnly(true)]
		public ShowPreviewControl ShowPreviewControl { get; set; }

		[ReadOnly(true)]
		public int MinHorizontalSheetFeedSize { get; set; }

		[ReadOnly(true)]
		public int MinVerticalSheetFeedSize { get; set; }

		[ReadOnly(true)]
		public string UserName { get; set; }

		[ReadOnly(true)]
		public string ServiceID { get; set; }

		[ReadOnly(true)]
		public string ScannerDeviceID { get; set; }

		[ReadOnly(true)]
		public string GlobalIdentity { get; set; }

		/// <summary>
		/// These three lists have no initializer, so they stay null until something assigns them;
		/// callers must check for null before enumerating.
		/// </summary>
		[ReadOnly(true)]
		public List<DocumentHandlingSelect> DocumentHandlingCapabilities { get; set; }

		[ReadOnly(true)]
		public List<int> HorizontalResolutions { get; set; }

		[ReadOnly(true)]
		public List<int> VerticalResolutions { get; set; }

		[ReadOnly(true)]
		public int EndorserCharacters { get; set; }

		/// <summary>
		/// Starts as true for every new instance; being internal, only code in this assembly can
		/// change it.
		/// </summary>
		internal bool IsUnlocked { get; set; } = true;

		/// <summary>
		/// From here on no ReadOnly attribute is applied, so a property grid lets the user edit
		/// these values.
		/// </summary>
		public DocumentHandlingSelect DocumentHandlingSelect { get; set; }

		public ushort DeviceTime { get; set; }

		public ushort PadColor { get; set; }

		public int ScanAheadPages { get; set; }

		/// <summary>
		/// Both flags default to true, unlike the other value-type properties, which start at zero
		/// or false; the string properties start as null.
		/// </summary>
		public bool AbortWhenNoPaperDetected { get; set; } = true;

		public bool ShowProgressIndicator { get; set; } = true;

		public string EndorserString { get; set; }

		public int Pages { get; set; }

		public CyraNia.Shared.ImgScan.WIA.PageSize PageSize { get; set; }

		public Preview Preview { get; set; }

		private bool IsReadOnly(string Name) {
			return true;
		}
	}
}
