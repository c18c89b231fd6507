using System.Windows.Media;

namespace CyraNia.SL.Utilities
{
	/// <summary>
	/// The named colours the controls pick by name.
	/// </summary>
	public enum ColorsList
	{
		White
	}

	public static class ColorHelper
	{
		/// <summary>
		/// The "#AARRGGBB" code of a named colour, e.g. White gives "#FFFFFFFF".
		/// </summary>
		public static string GetHexCodeFromColorEnum(ColorsList color)
		{
			return Helper.ConvertToHex((Color)typeof(Colors).GetProperty(color.ToString()).GetValue(null, null));
		}
	}
}
