using System.Windows;
using System.Windows.Controls;
using CyraNia.SL.AppResources;

namespace CyraNia.SL.Imaging.Annotations.Objects
{
	/// <summary>
	/// The <b>ICAnnotationRectangle</b> is a class that represents an annotation with rectangle shape.
	/// </summary>
	public class ICAnnotationRectangle : ICShapeAnnotation
	{
	}
}
