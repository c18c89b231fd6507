using System;
using System.ComponentModel;

namespace CyraNia.WPF.Imaging
{
	public partial class ImgBarCoder
	{
		internal sealed partial class ImgBarCoderLicenseProvider
		{
			/// <summary>
			/// True when the licence that pASCalc read is a valid application licence listing the
			/// BARCODE8 package, the product ImgBarCoder checks; the usage mode only says which
			/// path of GetLicense asks.
			/// </summary>
			private bool ValidatePackages(LicenseUsageMode mode)
			{
				if (this.pASCalc == null || !this.pASCalc.HasValidApplication || this.pASCalc.Products == null)
					return false;
				return Array.IndexOf(this.pASCalc.Products, "BARCODE8") != -1;
			}
		}
	}
}
