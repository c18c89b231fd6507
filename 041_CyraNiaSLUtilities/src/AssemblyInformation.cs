namespace CyraNia.SL.Utilities
{
	/// <summary>
	/// Assembly Public Information
	/// </summary>
	public static class AssemblyInformation
	{
		/// <summary>
		/// The company
		/// </summary>
		public const string AssemblyCompany = "CyraNia";
		/// <summary>
		/// The copyright
		/// </summary>
		public const string AssemblyCopyright = "Copyright © CyraNia 2018";
		/// <summary>
		/// Assembly Version
		/// </summary>
		public const string AssemblyVersion = "3.5.4.0";
		/// <summary>
		/// Assembly File Version
		/// </summary>
		public const string AssemblyFileVersion = "3.5.4.0";
	}
}
