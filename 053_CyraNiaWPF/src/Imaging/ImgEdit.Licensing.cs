using System;
using System.ComponentModel;
using System.Windows;
using CyraNia.Environment;
using CyraNia.WPF.Utilities;

namespace CyraNia.WPF.Imaging
{
    /// <summary>
    /// The product and error names ImgEdit passes on (written from its callers): the product its
    /// licence must list, and the key of an internal failure in ErrorOccurred.
    /// </summary>
    internal static class ProductConstants
    {
        public const string ImageEdit = "ImgEdit";
    }

    internal static class ErrorConstants
    {
        public const string ErrorInternal20 = "ErrorInternal20";
    }

    public partial class ImgEdit
    {
        /// <summary>
        /// Licence that only holds a key (as ImgBarCoder's, 051).
        /// </summary>
        internal sealed class ImgEditLicense : License
        {
            private string pLicenseKey = string.Empty;

            internal ImgEditLicense(String Key)
            {
                pLicenseKey = Key;
            }

            public override String LicenseKey
            {
                get { return this.pLicenseKey; }
            }

            public override void Dispose()
            {
            }
        }

        /// <summary>
        /// ImgEdit's licence provider, on the pattern of ImgBarCoder's (051): at run time the saved
        /// key is checked through ApplicationSecurity, and without a valid one the demo key is
        /// used and the licence error dialog shown; the product the licence must list is
        /// ProductConstants.ImageEdit. Outside run time the control is in design mode.
        /// </summary>
        internal sealed class ImgEditLicenseProvider : LicenseProvider
        {
            private ApplicationSecurity pASCalc;

            public override License GetLicense(LicenseContext ctx, Type type, object instance, bool allowExceptions)
            {
                ImgEdit.isDesignTime = ctx.UsageMode != LicenseUsageMode.Runtime;
                String licensedToKey = ctx.UsageMode == LicenseUsageMode.Runtime && !Helper.IsInDesignMode ? ctx.GetSavedLicenseKey(type, null) : null;
                this.pASCalc = new ApplicationSecurity(this, licensedToKey);
                if (!this.pASCalc.StartStatus || this.pASCalc.LockedByFile || this.pASCalc.LockedBySub || this.pASCalc.IsDemoProduct
                    || this.pASCalc.Products == null || Array.IndexOf(this.pASCalc.Products, ProductConstants.ImageEdit) == -1)
                {
                    if (!LicenseInstance.ExDialogVisibility && !ImgEdit.isDesignTime)
                    {
                        Window errDialog = new AppResources.Dialogs.LicenseErrorDialog(this) { ErrorDescription = "Missing License Exception, please check your License Status, using the Visual Studio Desing Mode or the LicenseWizard WPF application" };
                        errDialog.ShowDialog();
                    }
                    return new ImgEditLicense(this.pASCalc.GetDemoLicense());
                }
                licensedToKey = this.pASCalc.ReadedLicense;
                this.pASCalc.VerifyLicense();
                ctx.SetSavedLicenseKey(type, licensedToKey);
                return new ImgEditLicense(licensedToKey);
            }
        }

        /// <summary>
        /// The statistics of a page area, as the engine computes them.
        /// </summary>
        public CyraNia.Imaging.ICImageStatistics GetImagePageStatistics(Int32 PageNumber, System.Drawing.Rectangle Selection)
        {
            return this.imageManager.GetImagePageStatistics(PageNumber, Selection);
        }
    }
}
