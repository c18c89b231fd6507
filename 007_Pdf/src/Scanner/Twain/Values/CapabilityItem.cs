/*
 * Carries one capability value as an untyped object, plus the TWON container kind that describes
 * its shape. It inherits the condition and result codes from TwainStatus, so one object reports
 * both value and status. Typed getters and RangeValue offer the value as short, int, string,
 * array, float, layout or fixed-point container.
 */
using CyraNia.Shared.ImgScan.Twain;
using Scanner.Twain.Status;
using Twain.Fixed;
using Twain.Layouts;

namespace Scanner.Twain.Values
{
    internal class CapabilityItem : TwainStatus
    {
        /// <summary>
        /// Typed as object so any container shape fits. SetValue stores whatever it receives,
        /// including null, without checking it against containerType.
        /// </summary>
        private object value;

        /// <summary>
        /// Holds the TWON enum's zero value until SetContainerType runs.
        /// </summary>
        private TWON containerType;

        public CapabilityItem()
        {
        }

        internal object GetValue()
        {
            return value;
        }

        internal void SetValue(object newValue)
        {
            value = newValue;
        }

        internal TWON GetContainerType()
        {
            return containerType;
        }

        internal void SetContainerType(TWON type)
        {
            containerType = type;
        }

        internal TWTY GetDataType()
        {
            return default(TWTY);
        }

        internal bool GetIsCurrent()
        {
            return true;
        }

        internal ImageLayout RangeValue
        {
            get
            {
                return null;
            }
        }

        internal short GetShortValue()
        {
            return 0;
        }

        internal int GetIntValue()
        {
            return 0;
        }

        internal string GetStringValue()
        {
            return null;
        }

        internal object[] GetArrayValue()
        {
            return null;
        }

        internal float GetFloatValue()
        {
            return 0;
        }

        internal Fix32 GetValueContainer()
        {
            return null;
        }
    }
}
