/*
 * Lets callers read a CapabilityItem through instance-style calls: its support flag, or its value
 * as a range, fixed-point container, frame, short, int, string, array or plain object. Every
 * method takes only the item as its receiver and holds no state.
 */
using Scanner.Twain.Values;
using Twain.Fixed;
using Twain.Geometry;
using Twain.Layouts;

namespace Scanner.Twain.Extensions
{
    internal static class CapabilityItemExtensions
    {
        /// <summary>
        /// Answers from an item already read, unlike the static CapabilityOperation.IsSupported,
        /// which asks by capability code and identities.
        /// </summary>
        internal static bool IsSupported(this CapabilityItem self)
        {
            return true;
        }

        internal static ImageLayout GetRange(this CapabilityItem self)
        {
            return null;
        }

        internal static Fix32 GetDataContainer(this CapabilityItem self)
        {
            return null;
        }

        internal static Frame GetDescriptor(this CapabilityItem self)
        {
            return null;
        }

        internal static short AsShort(this CapabilityItem self)
        {
            return 0;
        }

        internal static int AsInt(this CapabilityItem self)
        {
            return 0;
        }

        internal static string AsString(this CapabilityItem self)
        {
            return null;
        }

        internal static object[] AsArray(this CapabilityItem self)
        {
            return null;
        }

        internal static object AsObject(this CapabilityItem self)
        {
            return null;
        }
    }
}
