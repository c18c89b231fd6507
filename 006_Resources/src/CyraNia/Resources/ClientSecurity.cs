using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ServiceModel;
using CyraNia.Resources.LicenseManager;

namespace CyraNia.Environment
{
    /// <summary>
    /// Client security data.
    /// </summary>
    [DataContract]
    public class ClientSecurity
    {
        /// <summary>
        /// Registration completed delegate for client security.
        /// </summary>        
        public delegate void RegistrationCompletedDelegate(bool Status, string Message);

        /// <summary>
        /// Registration completed event for client security.
        /// </summary>        
        public event RegistrationCompletedDelegate RegistrationCompleted;

        /// <summary>
        /// Whether this class should be executable or not.
        /// </summary>
        bool m_ExecuteMethods = true;        

        /// <summary>
        /// Producion path.
        /// </summary>        
        string m_Path = string.Empty;

        /// <summary>
        /// Client security object.
        /// </summary>
        public ClientSecurity()
        {
            // Client class for exchange informations.
            m_ExecuteMethods = false;
        }        

        /// <summary>
        /// Client security object.
        /// </summary>
        /// <param name="Request">Request object.</param>
        public ClientSecurity(object Request)
        {
            // Checking requested dialog is from this namespace
            try
            {                
                // Retrieve calling assembly
                System.Reflection.Assembly lcCallingAssembly = System.Reflection.Assembly.GetAssembly(Request.GetType());

                // Match assemblies
                if (!IsAllowed(lcCallingAssembly))
                {
                    // Thrown inside the try, so the catch below re-wraps it and callers see
                    // "NETIMGLIS-0003: Unauthorized object request attempt !". A null Request
                    // fails here the same way, as a wrapped NullReferenceException.
                    throw new Exception("Unauthorized object request attempt !");
                }               
            }
            catch (Exception ex)
            {
                // Aborting whole objects properties because invalid assemblies will occur error when object is called creating new instances.
                throw new Exception("NETIMGLIS-0003: " + ex.Message);
            }
        }

        /// <summary>
        /// Check whether requested object into assembly property is from this namespace.
        /// </summary>
        /// <param name="CallingAssembly">Calling assembly.</param>
        /// <returns>Boolean value means Allowed or not</returns>
        private bool IsAllowed(System.Reflection.Assembly CallingAssembly)
        {
            // Compares the signing token of the assembly that called this method with the token of
            // the assembly that defines Request's type. Only an exact match allows the instance.
            string lcCallerPublicKey;
            string lcPublicKey;
                
            // An assembly name has the form "PublicKeyToken=" followed by 16 hex digits, which is
            // 15 + 16 = 31 characters. An unsigned assembly ends in "PublicKeyToken=null", which
            // is 19 characters, so Substring throws. A missing token gives LastIndexOf -1, which
            // also throws. Both cases land in the catch and return false.
            try
            {
                // Public key for requested assembly that we based on this namespace
                lcCallerPublicKey = System.Reflection.Assembly.GetCallingAssembly().FullName;

                // Retrieve streamed assembly file
                lcPublicKey = CallingAssembly.FullName;                

                // Retrieve last index of the public key token
                int CallerLenghtDeduction = lcCallerPublicKey.LastIndexOf("PublicKeyToken=");

                // Retrieve last index of the public key token
                int InputLenghtDeduction = lcPublicKey.LastIndexOf("PublicKeyToken=");

                // Get substring of signature section of caller assembly
                string Caller = lcCallerPublicKey.Substring(CallerLenghtDeduction, 31);

                // Get substring of signature section of requested assembly
                string Incoming = lcPublicKey.Substring(InputLenghtDeduction, 31);

                // Do match
                return Caller.Equals(Incoming);
            }
            catch
            {
                return false;
            }                
        }               

        /// <summary>
        /// Server register license.
        /// </summary>
        void RegisterServerLicense_ISRCompleted(object sender, ISRCompletedEventArgs e)
        {
            // Update registration information
            if (e.Result)
            {
                // Only the outcome is reported. A success sends an empty message.
                if (RegistrationCompleted != null)
                    RegistrationCompleted(true, string.Empty);
            }
            else
            {
                if (RegistrationCompleted != null)
                    RegistrationCompleted(false, "Invalid license key for this CPU !");
            }
        }        

        /// <summary>
        /// CPU key
        /// </summary>
        [DataMember]
        public string CPUKeyCode
        {
            // Marked DataMember. Along with LicensedProducts, Company, EMail and RegDate, it is
            // the only state a serialized copy carries. The second GetInformation overload reads
            // exactly these five.
            get { return m_CPUKeyCode; }
            set { m_CPUKeyCode = value; }
        }
        string m_CPUKeyCode;

        /// <summary>
        /// Readed license.
        /// </summary>
        public string ReadedLicense
        {
            get { return m_ReadedLicense; }
            set { m_ReadedLicense = value; }
        }
        string m_ReadedLicense;

        /// <summary>
        /// List of granted products.
        /// </summary>
        public List<string> Products
        {
            get { return m_Products; }
            set { m_Products = value; }
        }
        List<string> m_Products;

        /// <summary>
        /// Allowed products based on license.
        /// </summary>
        [DataMember]
        public string LicensedProducts
        {
            get { return m_LicensedProducts; }
            set { m_LicensedProducts = value; }
        }
        string m_LicensedProducts;

        /// <summary>
        /// Company info. owns this license.
        /// </summary>
        [DataMember]
        public string Company
        {
            get { return m_Company; }
            set { m_Company = value; }
        }
        string m_Company;

        /// <summary>
        /// EMail info. owns this license.
        /// </summary>
        [DataMember]
        public string EMail
        {
            get { return m_EMail; }
            set { m_EMail = value; }
        }
        string m_EMail;

        /// <summary>
        /// Registration key.
        /// </summary>
        public string RegKey
        {
            get { return m_RegKey; }
            set { m_RegKey = value; }
        }
        string m_RegKey;

        /// <summary>
        /// Registration date.
        /// </summary>
        [DataMember]
        public DateTime RegDate
        {
            get { return m_RegDate; }
            set { m_RegDate = value; }
        }
        DateTime m_RegDate;
        
        /// <summary>
        /// Expiration date.
        /// </summary>
        public DateTime ExpDate { get; set; }
        
        /// <summary>
        /// Count of runtimes.
        /// </summary>
        public int ServerRuntimes
        {
            get { return m_ServerRuntimes; }
            set { m_ServerRuntimes = value; }
        }
        int m_ServerRuntimes;

        /// <summary>
        /// Whether license is present.
        /// </summary>
        public bool LicensePresent { get; set; }
        
        /// <summary>
        /// Whether demonstration mode is used.
        /// </summary>
        public bool IsDemoProduct { get; set; }

        /// <summary>
        /// Read license information and populate the state informations.
        /// </summary>
        public void GetInformation(string Value)
        {
            // Option to not execute this method.
            if (!m_ExecuteMethods) return;
            
            try
            {
                // Passed to RegionManager with the error text it uses when the head region cannot
                // be cut.
                string AnyPattern = @"(?=.*[a-zA-Z0-9!~@#$%^&*()_+<>?:`\[\]\{\}\;\'\.\|\-/\=\\\s]).*$";

                string InvalidLicense = "NETIMGLIS-0004: Invalid or corrupted NetImageLicensing.xml file !";

                char[] ValSeparator = { ',' };

                RegionManager rm = new RegionManager(AnyPattern, InvalidLicense);

                // Keeps the raw input, before the head region is removed.
                ReadedLicense = Value;

                Value = rm.CutHeadRegion(Value);

                // Every "}" is removed before splitting. No field value can keep that character.
                Value = Value.Replace("}", string.Empty);

                string[] LineSeparator = { "\r\n" };

                // Splits on CRLF only. A file with bare LF endings becomes one line, so the index
                // 1 read fails and LicensePresent ends false.
                Array LineParts = Value.Split(LineSeparator, StringSplitOptions.None);

                string LicProducts = LineParts.GetValue(0).ToString().Substring(9, LineParts.GetValue(0).ToString().Length - 9);

                Array SubLic = LicProducts.Split(ValSeparator);

                LicensedProducts = LineParts.GetValue(0).ToString().Substring(9, LineParts.GetValue(0).ToString().Length - 9);
                
                Products = new List<string>();

                // Empty entries are kept. "A,,B" gives three products, one of them empty.
                foreach (string item in SubLic)
                {
                    Products.Add(item);
                }                

                Company = LineParts.GetValue(1).ToString().Substring(8, LineParts.GetValue(1).ToString().Length - 8);

                EMail = LineParts.GetValue(2).ToString().Substring(6, LineParts.GetValue(2).ToString().Length - 6);

                RegKey = LineParts.GetValue(3).ToString().Substring(4, LineParts.GetValue(3).ToString().Length - 4);

                // Holds the stored registration key until UpdateKeyCode replaces it with the
                // machine-derived value.
                CPUKeyCode = RegKey;

                // Convert.ToDateTime parses with the current culture. The file's date format must
                // match the machine's.
                RegDate = Convert.ToDateTime(LineParts.GetValue(4).ToString().Substring(13, LineParts.GetValue(4).ToString().Length - 13));

                ExpDate = Convert.ToDateTime(LineParts.GetValue(5).ToString().Substring(11, LineParts.GetValue(5).ToString().Length - 11));

                // Endpoint address later used by RegisterServer.
                m_Path = LineParts.GetValue(6).ToString().Substring(11, LineParts.GetValue(6).ToString().Length - 11);

                ServerRuntimes = Convert.ToInt32(LineParts.GetValue(7).ToString().Substring(15, LineParts.GetValue(7).ToString().Length - 15));

                LicensePresent = true;
                
                // Check for demonstration mode
                if(Products.Count == 1 && Products[0] == ".NETIMAGELIS_DEMO")
                {
                    IsDemoProduct = true;
                }
                else
                {
                    IsDemoProduct = false;
                }                
            }
            catch
            {
                // Properties assigned before the failing line keep their new values, and
                // IsDemoProduct keeps its previous value. Check LicensePresent before trusting any
                // of them.
                LicensePresent = false;
            }
        }

        /// <summary>
        /// Update CPU key code.
        /// </summary>
        public void UpdateKeyCode()
        {
            // Get information from machine
            CPUKeyCode = AlvoraSecurity.Abstract(string.Concat(new string[] { 
                                "CPU",
                                AlvoraSecurity.GetProcessor(),
                                "MAC",
                                AlvoraSecurity.GetMacAddress(),
                                "VOLUME",
                                AlvoraSecurity.GetVolume()}));              
        }

        /// <summary>
        /// Register server instance.
        /// </summary>
        public void RegisterServer()
        {
            // Option to not execute this method.
            if (!m_ExecuteMethods) return;

            try
            {
                // Each call builds a new client and handler. The verdict comes later through the
                // ISRCompleted handler.
                BasicHttpBinding basic = new BasicHttpBinding();
                // Sends that take longer than 60 seconds fail.
                basic.SendTimeout = new TimeSpan(0, 0, 60);
                // m_Path is empty unless GetInformation succeeded. The Uri constructor then throws
                // and the catch reports it through RegistrationCompleted.
                EndpointAddress ep = new EndpointAddress(new Uri(string.Format(m_Path)));

                wsLicenseManagerSoapClient service = new wsLicenseManagerSoapClient(basic, ep);
                
                // Check license current CPU
                service.ISRCompleted += new EventHandler<ISRCompletedEventArgs>(RegisterServerLicense_ISRCompleted);

                // Only failures thrown while starting the call are caught here. The server's
                // answer arrives asynchronously.
                service.ISRAsync(CPUKeyCode, RegKey);                
            }
            catch (Exception ex)
            {
                if (RegistrationCompleted != null)
                    RegistrationCompleted(false, ex.Message);
            }
        }

        /// <summary>
        /// Get license value for demonstration mode.
        /// </summary>
        public string GetDemoLicenseValue()
        {
            // Unlike GetInformation and RegisterServer, this and UpdateKeyCode ignore
            // m_ExecuteMethods and also run on a parameterless instance.
            return AlvoraSecurity.RegisterCode();
        }       

        /// <summary>
        /// Read license information and populate the state informations.
        /// </summary>
        public void GetInformation(ClientSecurity Value)
        {                    
            // Option to not execute this method.
            if (!m_ExecuteMethods) return;

            // Value is replaced by the decrypted copy. The caller's object is never read directly.
            SLSecurityReader dr = new SLSecurityReader();
            Value = (ClientSecurity)dr.DecryptObject(Value);

            // Apply values
            LicenseInstance.SetCPUKey(Value.CPUKeyCode);
            // These four fields are applied even when LicensedProducts is empty and the license is
            // then marked not present.
            LicenseInstance.SetEMail(Value.EMail);
            LicenseInstance.SetRegDate(Value.RegDate);           
            LicenseInstance.SetCompany(Value.Company);
            if (!string.IsNullOrEmpty(Value.LicensedProducts))
            {
                char[] splitter = { Convert.ToChar(",") };
                
                Array PArray = Value.LicensedProducts.Split(splitter);

                // The product list is replaced, not appended to. Products from an earlier call do
                // not carry over.
                LicenseInstance.SetProducts(new List<string>());
                foreach (string item in PArray)
                {
                    LicenseInstance.Products.Add(item);
                }
                LicenseInstance.SetPresent(true);
            }
            else { LicenseInstance.SetPresent(false); }
        }
    }    
}
