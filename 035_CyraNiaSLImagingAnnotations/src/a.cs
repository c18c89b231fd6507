/// <summary>
/// Reads and writes an annotation data object's value by its name (the note's values); a colour
/// goes to the data object as an ICColor and comes back as a screen colour.
/// </summary>
internal static class a
{
	internal static object af(object target, string name)
	{
		return target.GetType().GetProperty(name).GetValue(target, null);
	}

	internal static void af(object target, string name, object value)
	{
		System.Reflection.PropertyInfo property = target.GetType().GetProperty(name);
		if (value is System.Windows.Media.Color)
			value = CyraNia.SL.Imaging.Annotations.ICAnnotationObject.ToICColor((System.Windows.Media.Color)value);
		property.SetValue(target, value, null);
	}

	internal static System.Windows.Media.Color ko(object target, string name)
	{
		return CyraNia.SL.Imaging.Annotations.ICAnnotationObject.ToColor((CyraNia.Imaging.Annotations.ICColor)af(target, name));
	}
}
