using System;

namespace CyraNia.WPF.ImgScan.WIA
{
    /// <summary>
    /// Ties an enumeration to the device property ids it describes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Enum, AllowMultiple = true)]
    internal sealed class WiaPropertyIdAttribute : Attribute
    {
        /// <summary>
        /// AllowMultiple lets one enum, such as HorizontalRegistration, carry several property ids.
        /// </summary>
        public WiaPropertyIdAttribute(int propertyId)
        {
            PropertyId = propertyId;
        }

        public int PropertyId { get; private set; }
    }
}
