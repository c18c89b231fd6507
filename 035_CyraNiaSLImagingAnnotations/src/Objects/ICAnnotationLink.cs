using System.Windows;
using System.Windows.Controls;
using CyraNia.SL.AppResources;

namespace CyraNia.SL.Imaging.Annotations.Objects
{
	/// <summary>
	/// The <b>ICAnnotationLink</b> is a class that represents an annotation with link shape.
	/// </summary>
	public class ICAnnotationLink : ICAnnotationObject
	{
	}
}
