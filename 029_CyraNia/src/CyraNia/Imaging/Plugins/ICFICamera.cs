using CyraNia.Utilities;
using CyraNia.Utilities.Reflection;
using Helper = CyraNia.Utilities.Reflection.Helper;

namespace CyraNia.Imaging.Plugins
{
	/// <summary>
	/// Wrapper that loads the camera library.
	/// </summary>
	public class ICFICamera
	{
		private object cameraMethods;
		private static string assemblyPath;

		/// <summary>
		/// Initializes a new instance of the ICFICamera class and loads
		/// the camera specific libary.
		/// </summary>
		public ICFICamera()
		{
			string assemblyName = StringTable.Lookup(-1510094207);

			// The path is static: it is found once and shared by all instances. A null result
			// makes the next construction search again.
			if (assemblyPath == null)
			{
				assemblyPath = SystemTools.FindAssemblyPath(assemblyName, false);
			}

			if (cameraMethods == null)
			{
				// IsAssemblyLoaded reports whether this call returned an object.
				cameraMethods = Helper.LoadAssembly(assemblyPath, assemblyName, StringTable.Lookup(-1510094172));
			}
		}
					
		/// <summary>
		/// Gets the CameraMethods object
		/// </summary>
		public object CameraMethods
		{
			get
			{
				return this.cameraMethods;
			}
		}

		/// <summary>
		/// Gets a value that indicates whether the camera assembly is loaded
		/// </summary>
		public bool IsAssemblyLoaded
		{
			get
			{
				return this.cameraMethods != null;
			}
		}
	}
}
