using System.Windows;
using System.Windows.Controls;
using CyraNia.SL.AppResources;

namespace CyraNia.SL.Imaging.Annotations.Objects
{
	/// <summary>
	/// The <b>ICAnnotationEllipse</b> is a class that represents an annotation with ellipse shape.
	/// </summary>
	public class ICAnnotationEllipse : ICShapeAnnotation
	{
	}
}
