using System.Windows;
using System.Windows.Controls;
using CyraNia.SL.AppResources;

namespace CyraNia.SL.Imaging.Annotations.Objects
{
	/// <summary>
	/// The <b>ICAnnotationLine</b> is a class that represents an annotation with line shape.
	/// </summary>
	public class ICAnnotationLine : ICAnnotationObject
	{
	}
}
