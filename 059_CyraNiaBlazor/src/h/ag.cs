using CyraNia.Blazor.ImgScan.Twain;
using CyraNia.Blazor.Utilities;

namespace h
{
    /// <summary>
    /// The reflection helper the WIA DeviceSettings reach a device object through: abs reads a named
    /// property (converted to the given type), abv writes one, abt hands a list to one.
    /// </summary>
    internal static class ag
    {
        internal static object abs(object device, string name, Type type)
        {
            return TWCapabilitiesCommon.GetValue(device, name, type);
        }

        internal static void abv(object device, string name, object value)
        {
            TWCapabilitiesCommon.SetValue(device, name, value);
        }

        internal static bool abt(object value, string name, object device)
        {
            return DynamicReflection.PropBool(value, name, device);
        }
    }
}
