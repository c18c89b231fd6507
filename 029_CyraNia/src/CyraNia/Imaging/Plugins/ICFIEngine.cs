/*
 * Wraps an image library that is loaded at run time by reflection. CheckFreeImage stores the
 * loaded assembly in a shared static field, and the other members reach its members by name
 * through Helper. Initialisation and the version query do nothing until that load has run, so
 * CheckFreeImage must be called first.
 */
using CyraNia.Utilities.Reflection;
using Helper = CyraNia.Utilities.Reflection.Helper;
using CyraNia.Utilities;
using System.Drawing.Imaging;

namespace CyraNia.Imaging.Plugins {
    public class ICFIEngine {

        private static object freeImageLib = null;

        private static bool bFreeImageLibFound;

        static ICFIEngine() { }

        private static bool CheckFreeImage() {
            // The load is tried only while the field is null, so any later call returns false even
            // when the library is loaded.
            if (freeImageLib == null)
            {
                freeImageLib = Helper.LoadAssembly(null, xo.iqn(-551323808), xo.iqn(-551323901));
                // A non-null version string is taken as proof that the load worked.
                return (GetFreeImageVersion() != null);
            }
            return false;
        }

        /// <summary>
        /// Initialise the C library
        /// </summary>
        public static void FreeImageInitialize()
        {
            if (freeImageLib != null) {
                Helper.InvokeMember(freeImageLib, xo.iqn(-551323701), null);
            }
        }

        public static string GetFreeImageVersion()
        {
            if (freeImageLib != null)
            {
                return Helper.InvokeMember(freeImageLib, xo.iqn(-551323691), null).ToSafeString();
            }
            return null;
        }

        public struct FIBitmap
        {
            public object data;

            /// <summary>
            /// Tests if a FIBitmap  is NULL
            /// </summary>
            public bool IsNull
            {
                get
                {
                    // A null data field yields false, so an unset handle does not count as null
                    // here.
                    return data != null && Helper.GetPropertyValue(data, xo.iqn(-551323821)).ToSafeBoolean();
                }
            }
        }

        public struct FIMultiBitmap
        {
            public object data;

            /// <summary>
            /// Tests if a FIMultiBitmap  is NULL
            /// </summary>
            public bool IsNull
            {
                get
                {
                    // Same rule as FIBitmap: null data yields false.
                    return data != null && Helper.GetPropertyValue(data, xo.iqn(-551323821)).ToSafeBoolean();
                }
            }
        }
    }
}
