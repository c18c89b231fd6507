using CyraNia.Imaging.Annotations;
using System.Reflection;

/// <summary>
/// Reads and writes annotation properties by name through reflection.
/// </summary>
internal sealed class AnnotationPropertyAccessor
{
    internal static object GetAnnotationProperty(ICAnnotationObject pObject, string strPropertyName)
    {
        PropertyInfo vInfo = pObject.GetType().GetProperty(strPropertyName);

        // An unknown property name yields null instead of throwing.
        if (vInfo != null)
            return vInfo.GetValue(pObject, null);

        return null;
    }

    internal static void SetAnnotationProperty(ICAnnotationObject pObject, string strPropertyName, object value)
    {
        PropertyInfo vInfo = pObject.GetType().GetProperty(strPropertyName);
        // No null check here: an unknown name makes SetValue fail on a null PropertyInfo.
        vInfo.SetValue(pObject, value, null);
    }

    internal static System.Drawing.Color GetAnnotationColor(ICAnnotationObject pObject, string strPropertyName)
    {
        PropertyInfo vInfo = pObject.GetType().GetProperty(strPropertyName);

        if (vInfo != null)
        {
            ICColor color = (ICColor)vInfo.GetValue(pObject, null);

            if ((object)color != null)
                return color.ToColor();
        }

        // White is returned when the property is missing or holds no colour.
        return System.Drawing.Color.White;
    }

    internal static void SetAnnotationColor(ICAnnotationObject pObject, string strPropertyName, System.Drawing.Color color)
    {
        ICColor myColor = new ICColor();
        myColor.FromColor(color);
        PropertyInfo vInfo = pObject.GetType().GetProperty(strPropertyName);
        vInfo.SetValue(pObject, myColor, null);
    }
}
