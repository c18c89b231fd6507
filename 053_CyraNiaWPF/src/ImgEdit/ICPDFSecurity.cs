/*
 * Holds PDF security settings: owner password, a document-open-password flag, permissions, a
 * 128-bit encryption flag and an enforcement flag. Each property first checks _pdfSecurityNET35X;
 * when it is non-null, reads and writes go through PrivateType.InvokeProperty with the property
 * name taken from Resources, otherwise the matching local field is used.
 */
using System;
using CyraNia.WPF.Utilities.Reflection;

namespace CyraNia.WPF.ImgEdit
{
    /// <summary>
    /// Encapsulates Functionality for PDF Permissions/Security Handling
    /// </summary>
    public class ICPDFSecurity
    {
        #region Fields

        /// <summary>
        /// Backing object; while it is null, every property works on the local fields below.
        /// </summary>
        private object _pdfSecurityNET35X = null;
        private string _pdfPassword = null;
        /// <summary>
        /// With no backing object the defaults are: no open-password flag, enforcement off and
        /// 128-bit strength on.
        /// </summary>
        private bool _documentOpenPassword = false;
        /// <summary>
        /// Holds the enum's default value of zero unless the two-argument constructor supplies one.
        /// </summary>
        private PDFPermissionType _pdfPermissions;
        private bool _enforceSecurity = false;
        private bool _use128BitStrength = true;

        #endregion

        #region Constructors

        /// <summary>
        /// Default Constructor
        /// </summary>
        public ICPDFSecurity() { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pdfPassword">PDF Password</param>
        /// <param name="pdfPermissions">PDF Permissions</param>
        public ICPDFSecurity(string pdfPassword, PDFPermissionType pdfPermissions)
        {
            //assign fields
            this._pdfPassword = pdfPassword;
            // Only the password and permissions are set here; the other settings keep their field
            // defaults.
            this._pdfPermissions = pdfPermissions;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Sets or Gets PDF Owner Password
        /// </summary>
        public string PDFPassword
        {
            get
            {
                // The password is passed through Convert.ToString, while the boolean and
                // permission getters cast the reflected value directly.
                if (this._pdfSecurityNET35X != null)
                    return (System.Convert.ToString(PrivateType.InvokeProperty(this._pdfSecurityNET35X, Resources.ICPDFSecurity_Prop_PDFPassword)));
                return (this._pdfPassword);
            }
            set
            {
                // A write lands either in the backing object or in the field, never both, so the
                // field keeps its old value while a backing object is attached.
                if (this._pdfSecurityNET35X != null)
                    PrivateType.InvokeProperty(this._pdfSecurityNET35X, Resources.ICPDFSecurity_Prop_PDFPassword, value);
                else
                    this._pdfPassword = value;
            }
        }

        /// <summary>
        /// Sets or Gets Document Open Password Flag
        /// </summary>
        public bool DocumentOpenPassword
        {
            get
            {
                if (this._pdfSecurityNET35X != null)
                    return (bool)PrivateType.InvokeProperty(this._pdfSecurityNET35X, Resources.ICPDFSecurity_Prop_DocumentOpenPassword);
                return (this._documentOpenPassword);
            }
            set
            {
                if (this._pdfSecurityNET35X != null)
                    PrivateType.InvokeProperty(this._pdfSecurityNET35X, Resources.ICPDFSecurity_Prop_DocumentOpenPassword, value);
                else
                    this._documentOpenPassword = value;
            }
        }

        /// <summary>
        /// Sets or Gets PDF Permissions
        /// </summary>
        public PDFPermissionType PDFPermissions
        {
            get
            {
                if (this._pdfSecurityNET35X != null)
                    return ((PDFPermissionType)PrivateType.InvokeProperty(this._pdfSecurityNET35X, Resources.ICPDFSecurity_Prop_PDFPermissions));
                return (this._pdfPermissions);
            }
            set
            {
                if (this._pdfSecurityNET35X != null)
                    PrivateType.InvokeProperty(this._pdfSecurityNET35X, Resources.ICPDFSecurity_Prop_PDFPermissions, value);
                else
                    this._pdfPermissions = value;
            }
        }

        /// <summary>
        /// Gets or Sets Bit Strength Level for PDF Encryption
        /// </summary>
        public bool Use128BitStrength
        {
            get
            {
                if (this._pdfSecurityNET35X != null)
                    return (bool)PrivateType.InvokeProperty(this._pdfSecurityNET35X, Resources.ICPDFSecurity_Prop_Use128BitStrength);
                // Defaults to true, so 128-bit strength applies unless turned off.
                return (this._use128BitStrength);
            }
            set
            {
                if (this._pdfSecurityNET35X != null)
                    PrivateType.InvokeProperty(this._pdfSecurityNET35X, Resources.ICPDFSecurity_Prop_Use128BitStrength, value);
                else
                    this._use128BitStrength = value;
            }
        }

        /// <summary>
        /// Gets or Sets Authenticating Documents to Enforce Pdf Security
        /// </summary>
        public bool EnforceSecurity
        {
            get
            {
                if (this._pdfSecurityNET35X != null)
                    return (bool)PrivateType.InvokeProperty(this._pdfSecurityNET35X, Resources.ICPDFSecurity_Prop_EnforceSecurity);
                return (this._enforceSecurity);
            }
            set
            {
                if (this._pdfSecurityNET35X != null)
                    PrivateType.InvokeProperty(this._pdfSecurityNET35X, Resources.ICPDFSecurity_Prop_EnforceSecurity, value);
                else
                    this._enforceSecurity = value;
            }
        }
        #endregion
    }
}
