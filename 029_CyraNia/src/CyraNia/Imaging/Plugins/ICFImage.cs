using System;
using CyraNia.Utilities;
using CyraNia.Utilities.Reflection;
using Helper = CyraNia.Utilities.Reflection.Helper;

namespace CyraNia.Imaging.Plugins
{
    /// <summary>
    /// Wrapper code to access the FreeImage plugin instance
    /// </summary>
    public class ICFImage
    {
        #region static fields

		private static Object wrapper;
        private static string assemblyPath;
        /// <summary>
        /// null means no load has been tried. Otherwise it holds the outcome of the first attempt.
        /// </summary>
        private static bool? initialized;

        #endregion

        /// <summary>
        /// Gets the FreeImage wrapper object, initializing the plugin on first use.
        /// </summary>
        public static object FIWrapper
        {
            get
            {
                // Reading this property may load the plugin. Loading is tried only while no
                // outcome is recorded. A wrapper that is still missing is recorded as a failure,
                // so later reads do not try again.
                if (wrapper == null && initialized == null)
                {
                    // force initialization
                    Initialize();

                    if (wrapper == null)
                    {
                        initialized = false;
                    }
                }

                return wrapper;
            }
        }

        /// <summary>
        /// Gets a value that indicates whether the library was already initialized
        /// and when it is true, wheter the libary was successfully
        /// initialized
        /// </summary>
        public static bool FIInitialized
        {
            get
            {
                // false both before any attempt and after a failed one.
                return
                    initialized.HasValue &&
                    initialized.Value;
            }
        }

        /// <summary>
        /// Gets the error that occured during the initialization or the empty string
        /// when the initialization was successfull
        /// </summary>
        public static string FIInitError
        {
            get
            {
                // Reading this property runs Initialize, so it may load the plugin.
                if (!Initialize())
                {
                    return
                        StringTable.Lookup(-1510094093);
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Explicitly initializes the FreeImage plugin. The result is cached, so
        /// later calls return the outcome of the first one.
        /// </summary>
        /// <returns>true when the plugin is available</returns>
        public static bool Initialize()
        {
            string assemblyName = StringTable.Lookup(-1510094207);

            // Once an outcome is recorded, it is returned without touching the assembly again.
            if (initialized != null)
            {
                return initialized.Value;
            }

            if (assemblyPath == null)
            {
                assemblyPath = SystemTools.FindAssemblyPath(assemblyName, false);
            }

            bool result = false;

			// get the wrapper object for this instance
			if (wrapper == null)
            {
				wrapper = Helper.LoadAssembly(assemblyPath, assemblyName, StringTable.Lookup(-1510094239));
                // The plugin counts as available only if the first member call returns a non-null
                // value. The second call runs only in that case.
                result = (Helper.InvokeMember(wrapper, StringTable.Lookup(-1510094423), null)!=null);

                if (result)
                {
                    Helper.InvokeMember(wrapper, StringTable.Lookup(-1510094377), null);
                }
                initialized = result;
                return result;
            }

            initialized = false;
            return true;

        }

        /// <summary>
        /// Explicitly releases the FreeImage plugin through the wrapper object.
        /// </summary>
        public static void DeInitialize()
        {
			// Does nothing if no wrapper was ever loaded. initialized is left as it is, so a later
			// Initialize will not load again.
			if (wrapper != null)
				Helper.InvokeMember(wrapper, StringTable.Lookup(-1510094377), null);
        }

        #region public structs

		/// <summary>
		/// A one handle wrapper for a FreeImage internal dib bitmap
		/// </summary>
		public struct FIBitmap
		{
			/// <summary>
			/// The opaque point to the internal FreeImage bitmap object
			/// </summary>
			public object data;
			/// <summary>
			/// Determines whether this bitmap is valid
			/// </summary>
			public bool IsNull
			{
				get
				{
					return
						data != null &&
						ConvertExtensions.ToSafeBoolean(
						Helper.GetPropertyValue(data, StringTable.Lookup(-1510094138)));
				}
			}
		}

		/// <summary>
		/// A one handle wrapper for a FreeImage multi bitmap
		/// </summary>
		public struct FIMultiBitmap
		{
			/// <summary>
			/// The opaque point to the internal FreeImage bitmap object
			/// </summary>
			public object data;
			/// <summary>
			/// Determines whether this bitmap is valid
			/// </summary>
			public bool IsNull
			{
				get
				{
					return
						data != null &&
						ConvertExtensions.ToSafeBoolean(
						Helper.GetPropertyValue(data, StringTable.Lookup(-1510094138)));
				}
			}
		}

        #endregion


    }
}
