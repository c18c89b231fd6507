/*
 * Holds scan options for a WIA scanning path, plus a process-wide record of the current device.
 * The instance options are plain fields with defaults: the UI is shown and the output directory is
 * empty. The device ID and active flag are static, so every instance shares them. Constructing an
 * instance fills the shared WIA settings holders only where they are still empty.
 */
using System.Drawing.Printing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using CyraNia.Shared;
using CyraNia.Shared.BaseControls;
using CyraNia.Shared.ImgScan.WIA;
using WIA;

namespace CyraNia.ScanEngine
{
	public class WIAScanSettings : IScanSettings
	{
		private bool blocking;

		private bool showProgressIndicator;

		private bool raiseFeederEmptyError;

		private bool showUi = true;

		private string outputDirectory = string.Empty;

		/// <summary>
		/// Static, so shared by all instances; only SetCurrentDeviceID changes it.
		/// </summary>
		private static string currentDeviceID = string.Empty;

		internal static bool deviceActive = false;

		public static string CurrentDeviceID
		{
			get
			{
				return currentDeviceID;
			}
		}

		public bool Blocking
		{
			get
			{
				return blocking;
			}
			set
			{
				blocking = value;
			}
		}

		public bool ShowUi
		{
			get
			{
				return showUi;
			}
			set
			{
				showUi = value;
			}
		}

		public bool ShowProgressIndicator
		{
			get
			{
				return showProgressIndicator;
			}
			set
			{
				showProgressIndicator = value;
			}
		}

		public bool RaiseFeederEmptyError
		{
			get
			{
				return raiseFeederEmptyError;
			}
			set
			{
				raiseFeederEmptyError = value;
			}
		}

		public string OutputDirectory
		{
			get
			{
				return outputDirectory;
			}
			set
			{
				outputDirectory = value;
			}
		}

		public WIAScanSettings()
		{
			// Only null holders are created, so values set earlier survive later constructions.
			// CurrentValues starts as a blank device; Values does not.
			if (CyraNia.Shared.ImgScan.WIA.Settings.CurrentValues == null)
			{
				CyraNia.Shared.ImgScan.WIA.Settings.CurrentValues = new WIAValues(blankDevice: true);
			}
			if (CyraNia.Shared.ImgScan.WIA.Settings.Values == null)
			{
				CyraNia.Shared.ImgScan.WIA.Settings.Values = new WIAValues(blankDevice: false);
			}
		}

		internal static void SetCurrentDeviceID(string deviceID)
		{
			currentDeviceID = deviceID;
		}

		internal void ResetDevice()
		{
			// Clears both static markers, which affects every instance, not just this one.
			SetCurrentDeviceID(string.Empty);
			deviceActive = false;
		}
	}
}
