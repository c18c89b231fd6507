/*
 * Reads and writes annotation properties by name through reflection. Each accessor first strips
 * any "…Property" prefix from the key, then looks up a public property of that name on the
 * object's runtime type and gets or sets it. The color variants convert between
 * System.Drawing.Color and ICColor.
 */
using CyraNia.Imaging.Annotations;
using System.Reflection;

internal sealed class AnnotationPropertyAccessor
{
    /// <summary>
    /// The keys are written "&lt;class&gt;Property&lt;name&gt;" (ICShapeAnnotationPropertyLineWidth) or
    /// "&lt;name&gt;"; the stored annotation names the property &lt;name&gt;.
    /// </summary>
    private static PropertyInfo GetPropertyInfo(ICAnnotationObject pObject, string strPropertyName)
    {
        // Only the first "Property" counts. For "ICShapeAnnotationPropertyLineWidth" the index is
        // 17, so the lookup name is "LineWidth". A key without "Property" is looked up unchanged.
        int index = strPropertyName.IndexOf("Property");
        return pObject.GetType().GetProperty(index < 0 ? strPropertyName : strPropertyName.Substring(index + "Property".Length));
    }

    internal static object GetAnnotationProperty(ICAnnotationObject pObject, string strPropertyName)
    {
        PropertyInfo vInfo = GetPropertyInfo(pObject, strPropertyName);

        // A missing property yields null rather than an exception, so a caller cannot tell it
        // apart from a property whose value is null.
        if (vInfo != null)
            return vInfo.GetValue(pObject, null);

        return null;
    }

    internal static void SetAnnotationProperty(ICAnnotationObject pObject, string strPropertyName, object value)
    {
        PropertyInfo vInfo = GetPropertyInfo(pObject, strPropertyName);
        vInfo.SetValue(pObject, value, null);
    }

    internal static System.Drawing.Color GetAnnotationColor(ICAnnotationObject pObject, string strPropertyName)
    {
        PropertyInfo vInfo = GetPropertyInfo(pObject, strPropertyName);

        if (vInfo != null)
        {
            ICColor color = (ICColor)vInfo.GetValue(pObject, null);

            // The cast to object makes this a plain reference check that bypasses any equality
            // operator ICColor defines. A missing property and a null value both fall back to
            // white.
            if ((object)color != null)
                return color.ToColor();
        }

        return System.Drawing.Color.White;
    }

    internal static void SetAnnotationColor(ICAnnotationObject pObject, string strPropertyName, System.Drawing.Color color)
    {
        ICColor myColor = new ICColor();
        myColor.FromColor(color);
        PropertyInfo vInfo = GetPropertyInfo(pObject, strPropertyName);
        vInfo.SetValue(pObject, myColor, null);
    }
}
