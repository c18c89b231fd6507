using CyraNia.Win32.Imaging.Annotations;
using CyraNia.Win32.Imaging.Annotations.Objects;
using System.Windows.Forms;

namespace CyraNia.Win32.Imaging.Annotations.Objects
{
	/// <summary>
	/// Class containing the Annotation Objects to be added to a ICImage object
	/// </summary>
	public abstract class ICImageAnnotation : ICAnnotationObject
	{
		/// <summary>
		/// Each concrete annotation supplies its raw data as bytes; internal, so only this assembly
		/// can request it.
		/// </summary>
		internal abstract byte[] GetPayload();
	}
}
