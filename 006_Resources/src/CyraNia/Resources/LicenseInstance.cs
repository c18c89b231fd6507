/*
 * Holds one process-wide set of license details in static fields, with public getters for reading
 * and internal setters so that only this assembly writes them. Until a setter runs, the strings
 * and Products are null, RegDate is DateTime.MinValue and the flags are false.
 */
namespace CyraNia.Environment {
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    public static class LicenseInstance {
        private static string CPUKey;
        private static List<string> products;
        private static string company;
        private static string email;
        private static DateTime regDate;
        private static bool bLicensePresent;
        private static bool bRegDialogVisibility;
        private static bool bExDialogVisibility;

        public static string CPUKeyCode {
            get {
                return CPUKey;
            }
        }

        internal static void SetCPUKey(string a) {
            CPUKey = a;
        }

        /// <summary>
        /// Returns the stored list itself rather than a copy, so callers can change its contents.
        /// </summary>
        public static List<string> Products {
            get {
                return products;
            }
        }

        internal static void SetProducts(List<string> a) {
            products = a;
        }

        public static string Company {
            get {
                return company;
            }
        }

        internal static void SetCompany(string a) {
            company = a;
        }

        public static string EMail {
            get {
                return email;
            }
        }

        internal static void SetEMail(string a) {
            email = a;
        }

        [DataMember]
        public static DateTime RegDate {
            get {
                return regDate;
            }
        }

        internal static void SetRegDate(DateTime a) {
            regDate = a;
        }

        public static bool LicensePresent {
            get {
                return bLicensePresent;
            }
        }

        internal static void SetPresent(bool a) {
            bLicensePresent = a;
        }

        /// <summary>
        /// Publicly writable; the registration dialog sets it to true in its Load handler.
        /// </summary>
        public static bool RegDialogVisibility {
            get {
                return bRegDialogVisibility;
            }
            set {
                bRegDialogVisibility = value;
            }
        }

        public static bool ExDialogVisibility {
            get {
                return bExDialogVisibility;
            }
            set {
                bExDialogVisibility = value;
            }
        }
    }
}
