/*
 * Holds, for the whole process, the licence values that ClientSecurity.GetInformation copies out
 * of a decrypted licence object; the licence values and flag have internal setters, so only code
 * in this assembly writes them, while the two dialog flags can be set from anywhere.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CyraNia.Resources
{
    /// <summary>
    /// Class to store the license information of the running application
    /// </summary>
    public static class LicenseInstance
    {
        static string cpuKeyCode;
        /// <summary>
        /// Stays null until a licence with a non-empty product list has been read; GetInformation
        /// replaces it with a new list each time.
        /// </summary>
        static List<string> products;
        static string company;
        static string eMail;
        static DateTime regDate;
        static bool licensePresent = false;
        static bool showRegDialog = false;
        static bool showExDialog = false;

        public static string CPUKeyCode
        {
            get { return cpuKeyCode; }
            internal set { cpuKeyCode = value; }
        }
        public static List<string> Products
        {
            get { return products; }
            internal set { products = value; }
        }
        public static string Company
        {
            get { return company; }
            internal set { company = value; }
        }
        public static string EMail
        {
            get { return eMail; }
            internal set { eMail = value; }
        }
        [DataMember]
        public static DateTime RegDate
        {
            get { return regDate; }
            internal set { regDate = value; }
        }
        public static bool LicensePresent
        {
            get { return licensePresent; }
            internal set { licensePresent = value; }
        }
        /// <summary>
        /// Plain switches with no link to the licence values; nothing in this class sets them.
        /// </summary>
        public static bool RegDialogVisibility
        {
            get { return showRegDialog; }
            set { showRegDialog = value; }
        }
        public static bool ExDialogVisibility
        {
            get { return showExDialog; }
            set { showExDialog = value; }
        }
    }
}
