using System;
using System.Collections.Generic;
using Helper = CyraNia.Utilities.Reflection.Helper;

namespace CyraNia.Shared.ImgScan.WIA
{
  /// <summary>
  /// Reads and writes a named property of the scanner's item object for ImageSettings; the type,
  /// when given, is the enum the value is read back as.
  /// </summary>
  internal static class WiaPropHelper
  {
    public static object GetProperty(object item, string name, Type type)
    {
      return Helper.GetProperty(item, name, type);
    }

    public static void SetProperty(object item, string name, object value)
    {
      Helper.SetProperty(item, name, value);
    }
  }

  /// <summary>
  /// Hands a list setting of DeviceSettings on to the device object, when there is one.
  /// </summary>
  internal static class ComPropertyHelper
  {
    public static void InitializeListType<T>(List<T> value, string name, object device)
    {
      if (device != null)
        Helper.SetProperty(device, name, value);
    }
  }

  /// <summary>
  /// The parent lookups of WIAValues.
  /// </summary>
  internal static class ReflectionHelper
  {
    public static object GetPropertyValue(object obj, string name, Type type)
    {
      return Helper.GetProperty(obj, name, type);
    }

    public static Type GetPropertyType(object obj, string name)
    {
      return Helper.GetType(obj, name);
    }
  }
}
