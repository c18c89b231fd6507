using CyraNia.Blazor.ImgScan.Twain;
using CyraNia.Blazor.Utilities;

namespace CyraNia.Blazor.ImgScan.WIA
{
    /// <summary>
    /// The reflection helper the WIA DeviceSettings reach a device object through: GetValue reads a named
    /// property (converted to the given type), SetValue writes one, TrySetValue hands a list to one.
    /// </summary>
    internal static class DeviceProperty
    {
        internal static object GetValue(object device, string name, Type type)
        {
            return TWCapabilitiesCommon.GetValue(device, name, type);
        }

        internal static void SetValue(object device, string name, object value)
        {
            TWCapabilitiesCommon.SetValue(device, name, value);
        }

        internal static bool TrySetValue(object value, string name, object device)
        {
            return DynamicReflection.PropBool(value, name, device);
        }
    }
}
