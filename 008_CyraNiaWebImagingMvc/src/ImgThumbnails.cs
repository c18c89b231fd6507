/*
 * Supplies the licence for ImgThumbnails: a LicenseProvider that LicenseManager reaches through
 * the LicenseProvider attribute on ImgThumbnails, and the ThumbnailLicense object it hands back.
 * GetLicense makes a fresh ApplicationSecurity, takes its Licensed value as the key, marks the
 * licence valid only when the usage mode is allowed and the application is valid, and records
 * trial mode. ThumbnailLicense then holds the key, text, validity and trial flags, and GetKey
 * releases the key only while the licence is valid.
 */
using CyraNia.Environment;
using System;
using System.ComponentModel;

namespace CyraNia.Web.Imaging.Mvc
{
    public partial class ImgThumbnails
    {
        internal class ThumbnailLicenseProvider : LicenseProvider
        {
            private LicenseContext context;

            private Type licensedType;

            private ApplicationSecurity security;

            private ThumbnailLicense license;

            /// <summary>
            /// Each call overwrites all four fields, so they describe only the most recent request.
            /// </summary>
            public override License GetLicense(LicenseContext licenseContext, Type type, object instance, bool allowExceptions)
            {
                // As the other controls: the licence the licence server granted, else one that
                // holds no valid key.
                this.context = licenseContext;
                this.licensedType = type;
                this.security = new ApplicationSecurity();
                this.license = new ThumbnailLicense(security.Licensed);
                // Both tests must pass. With HasValidApplication false the licence is still
                // returned, and the failure shows later when GetKey throws.
                this.license.SetValid(IsUsageAllowed(licenseContext.UsageMode) && security.HasValidApplication);
                this.license.SetTrialMode(security.IsDemoProduct);
                return this.license;
            }

            /// <summary>
            /// Returns true for every mode, so validity rests on HasValidApplication alone.
            /// </summary>
            private bool IsUsageAllowed(LicenseUsageMode mode)
            {
                return true;
            }
        }

        /// <summary>
        /// Plain holder filled by the provider. Nothing here checks the values it is given.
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
                this.key = key;
            }

            /// <summary>
            /// The key of a valid licence; without one, reading it is the licence error.
            /// </summary>
            internal string GetKey()
            {
                if (!valid)
                    throw new LicenseException(typeof(ImgThumbnails));
                return key;
            }

            internal void SetKey(string value)
            {
                key = value;
            }

            internal string GetText()
            {
                return text;
            }

            internal void SetText(string value)
            {
                text = value;
            }

            internal bool GetValid()
            {
                return valid;
            }

            internal void SetValid(bool value)
            {
                valid = value;
            }

            internal bool GetTrialMode()
            {
                return trialMode;
            }

            internal void SetTrialMode(bool value)
            {
                trialMode = value;
            }

            /// <summary>
            /// Unlike GetKey, this returns the key whether or not the licence is valid.
            /// </summary>
            public override string LicenseKey
            {
                get
                {
                    return key;
                }
            }

            /// <summary>
            /// Holds no resources, so there is nothing to release.
            /// </summary>
            public override void Dispose()
            {
            }
        }
    }
}
