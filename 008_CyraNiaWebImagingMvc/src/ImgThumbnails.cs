using CyraNia.Environment;
using System;
using System.ComponentModel;

namespace CyraNia.Web.Imaging.Mvc
{
    public partial class ImgThumbnails
    {
        /// <summary>
        /// LicenseManager.Validate reaches this provider through the LicenseProvider attribute on
        /// ImgThumbnails.
        /// </summary>
        internal class ThumbnailLicenseProvider : LicenseProvider
        {
            private LicenseContext context;

            private Type licensedType;

            private ApplicationSecurity security;

            private ThumbnailLicense license;

            /// <summary>
            /// When allowExceptions is true the provider may throw a LicenseException. Otherwise a
            /// null return signals that no license is granted.
            /// </summary>
            public override License GetLicense(LicenseContext licenseContext, Type type, object instance, bool allowExceptions)
            {
                return null;
            }

            /// <summary>
            /// LicenseUsageMode distinguishes design time from runtime use.
            /// </summary>
            private bool IsUsageAllowed(LicenseUsageMode mode)
            {
                return true;
            }
        }

        /// <summary>
        /// This is the object that the ImgThumbnails constructors cast the Validate result to, so
        /// the provider must return this type.
        /// </summary>
        internal class ThumbnailLicense : License
        {
            private string key;

            private string text;

            private bool valid;

            private bool trialMode;

            internal ThumbnailLicense()
            {
            }

            internal ThumbnailLicense(string key)
            {
            }

            internal string GetKey()
            {
                return "";
            }

            internal void SetKey(string value)
            {
            }

            internal string GetText()
            {
                return "";
            }

            internal void SetText(string value)
            {
            }

            internal bool GetValid()
            {
                return true;
            }

            internal void SetValid(bool value)
            {
            }

            internal bool GetTrialMode()
            {
                return true;
            }

            internal void SetTrialMode(bool value)
            {
            }

            public override string LicenseKey
            {
                get
                {
                    return "";
                }
            }

            /// <summary>
            /// License declares Dispose as abstract, so an override is required even when there is
            /// nothing to release.
            /// </summary>
            public override void Dispose()
            {
            }
        }
    }
}
