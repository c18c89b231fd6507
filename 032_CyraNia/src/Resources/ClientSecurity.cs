using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Reflection;
using System.Linq;

namespace CyraNia.Resources
{
    /// <summary>
    /// HINT: This copy is for Silverlight
    /// </summary>
    [DataContract]
    public class ClientSecurity
    {
        #region Class Variables
        /// <summary>
        /// Only members marked DataMember are read from or written to the XML: CPUKeyCode,
        /// LicensedProducts, Company, EMail and RegDate.
        /// </summary>
        bool readKeyCode = true;
        string CPUID = string.Empty;
        string cpuKeyCode;
        string eMail;
        List<string> products;
        string licensedProducts;
        string company;
        string regKey;
        DateTime regDate;
        DateTime expDate;
        int serverRuntimes;
        string readedLicense;
        bool licensePresent;
        bool isDemoProduct;

        #endregion

        #region Constructors

        /// <summary>
        /// Construktor for stopping readkeys in properties
        /// is used by decryptor
        /// </summary>
        public ClientSecurity()
        {
            // With readKeyCode false, GetInformation returns at once, so objects built this way
            // never write into LicenseInstance.
            readKeyCode = false;
        }

        /// <summary>
        /// Server: Constructor tor building license object
        /// </summary>
        /// <param name="Request">Request object</param>
        public ClientSecurity(object Request)
        {
            // Requires the caller's assembly to pass VerifyLayer. A failure thrown inside the try
            // is caught below, so every failure reaches the caller as one exception: the
            // assembly-error text followed by the inner message.
            Assembly callingAsm = null;
            try
            {
                var _callingAsm = Assembly.GetCallingAssembly();
                callingAsm = _callingAsm;
                if (!VerifyLayer(callingAsm))
                    throw new Exception(Translate.Language.T("CyraNia_Cr_Lic_LicServProd_Struct_SecErrorNeedTranslate") /*Server security error!*/);
            }
            catch (Exception ex)
            {
                throw new Exception(Translate.Language.T("CyraNia_Cr_Lic_LicServProd_Struct_secAssErrorNeedTranslate") + ex.Message/*Application security assembly error: */);
            }
        }

        /// <summary>
        /// Check if server assembly is same as calling assembly
        /// </summary>
        /// <param name="asm"></param>
        /// <returns></returns>
        bool VerifyLayer(Assembly asm)
        {
            // Called from the constructor, GetCallingAssembly here gives the assembly holding this
            // class, while asm is the constructor's caller. Both names are cut to 31 characters
            // from the last occurrence of the search text; a missing text or a shorter tail throws
            // and yields false.
            try
            {
                string _serverAssemblyName = asm.FullName;
                string _callingAssemblyName = Assembly.GetCallingAssembly().FullName;
                int x = _callingAssemblyName.LastIndexOf(Translate.Language.T("CyraNia_Cr_Lic_LicServProd_Struct_Ver_Layer_SearchText_NoNeedTranslate") /*Version=*/);
                int y = _serverAssemblyName.LastIndexOf(Translate.Language.T("CyraNia_Cr_Lic_LicServProd_Struct_Ver_Layer_SearchText_NoNeedTranslate") /*Version=*/);
                string orginalAssemblyBase = _callingAssemblyName.Substring(x, 31);
                string assemblyBase = _serverAssemblyName.Substring(y, 31);
                
                return orginalAssemblyBase.Equals(assemblyBase);
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Client: Gets or Sets CPU KeyCode
        /// </summary>
        [DataMember]
        public string CPUKeyCode
        {
            get { return cpuKeyCode; }
            set { cpuKeyCode = value; }
        }

        /// <summary>
        /// Client: Gets or Sets the read license
        /// </summary>
        public string ReadedLicense
        {
            get { return readedLicense; }
            set { readedLicense = value; }
        }

        /// <summary>
        /// Product Licensed modules
        /// </summary>
        public List<string> Products
        {
            get { return products; }
            set { products = value; }
        }

        /// <summary>
        /// Licensed products in string[] format
        /// </summary>
        [DataMember]
        public string LicensedProducts
        {
            get { return licensedProducts; }
            set { licensedProducts = value; }
        }

        /// <summary>
        /// Product is licensed to Company
        /// </summary>
        [DataMember]
        public string Company
        {
            get { return company; }
            set { company = value; }
        }

        /// <summary>
        /// Client EMail
        /// </summary>
        [DataMember]
        public string EMail
        {
            get { return eMail; }
            set { eMail = value; }
        }

        /// <summary>
        /// Registration key
        /// </summary>
        public string RegKey
        {
            get { return regKey; }
            set { regKey = value; }
        }

        /// <summary>
        /// Registration date
        /// </summary>
        [DataMember]
        public DateTime RegDate
        {
            get { return regDate; }
            set { regDate = value; }
        }

        /// <summary>
        /// Expiration Date
        /// </summary>
        public DateTime ExpDate
        {
            get { return expDate; }
            set { expDate = value; }
        }

        /// <summary>
        /// How many times is the server runtimes divided by Hardwarekey is licensed to.        
        /// </summary>
        public int ServerRuntimes
        {
            get { return serverRuntimes; }
            set { serverRuntimes = value; }
        }

        /// <summary>
        /// Is There a license present?
        /// </summary>
        public bool LicensePresent
        {
            get { return licensePresent; }
            set { licensePresent = value; }
        }

        /// <summary>
        /// Is this product a DemoVersion?
        /// </summary>
        public bool IsDemoProduct
        {
            get { return isDemoProduct; }
            set { isDemoProduct = value; }
        }

        #endregion
        
        #region Methodes

        /// <summary>
        /// Get the license info from the decrypted license code
        /// </summary>
        /// <param name="Value">License code object</param>
        public void GetInformation(ClientSecurity Value)
        {
            // Runs only for instances made with the Request constructor.
            if (!readKeyCode) return;

            // The reader's constructor checks its caller, which here is this assembly. The values
            // read go into the static LicenseInstance, not into this object.
            SLSecurityReader dsr = new SLSecurityReader();
            // Decryption replaces the string properties of Value in place, so each object must be
            // decrypted only once.
            Value = (ClientSecurity)dsr.DecryptObject(Value);

            //Set the new values into this object
            LicenseInstance.CPUKeyCode = Value.CPUKeyCode;
            LicenseInstance.EMail = Value.EMail;
            LicenseInstance.RegDate = Value.RegDate;
            LicenseInstance.Company = Value.Company;

            // Only a non-empty product list marks a license present; otherwise Products keeps
            // whatever it held before.
            if (!string.IsNullOrEmpty(Value.LicensedProducts))
            {
                string LicProd = Value.LicensedProducts;
                // Convert.ToChar throws unless the resource text is exactly one character.
                char[] _charArray = new char[1] { Convert.ToChar(Translate.Language.T("CyraNia_Cr_Lic_LicServProd_Struct_VLP_Separator_NoNeedTranslate") /*;*/) };
                // Empty segments are kept: two adjacent separators add an empty entry, and a
                // trailing separator adds an empty last entry.
                var _LicProductsList = LicProd.Split(_charArray);
                LicenseInstance.Products = new List<string>();
                foreach (string prod in _LicProductsList)
                    LicenseInstance.Products.Add(prod);
                LicenseInstance.LicensePresent = true;
            }
            else
                LicenseInstance.LicensePresent = false;
        }

        #endregion
    }
}
