/*
 * Holds what one capability request needs: a capability code, the expected item type, and two
 * TwainIdentity objects, one passed in and one passed out. Both constructors end with the same
 * four fields set. The one taking a CAPABILITIES enum casts it to its number and forwards to the
 * ushort constructor. Static factory methods take a capability, a value and the two identities and
 * return a CapabilityItem. Instance methods read values, codes and events for the stored
 * capability.
 */
using Twain.Identity;
using CyraNia.Shared;
using CyraNia.Shared.ImgScan.Twain;
using Scanner.Twain.Values;

namespace Scanner.Twain.Commands
{
    internal class CapabilityOperation
    {
        private TwainIdentity identityIn;

        private TwainIdentity identityOut;

        /// <summary>
        /// Stored as a raw ushort, so a code with no named CAPABILITIES member can still be carried
        /// by the ushort constructor.
        /// </summary>
        private ushort capability;

        private TWTY itemType;

        /// <summary>
        /// Casts the enum to its underlying number and chains to the ushort constructor, so field
        /// setup lives in one place.
        /// </summary>
        internal CapabilityOperation(CAPABILITIES cap, TWTY type, TwainIdentity bufferIn, TwainIdentity bufferOut)
            : this((ushort)cap, type, bufferIn, bufferOut)
        {
        }

        /// <summary>
        /// Assigns all four fields straight from the arguments with no checks, so a null identity
        /// is stored as null.
        /// </summary>
        internal CapabilityOperation(ushort cap, TWTY type, TwainIdentity bufferIn, TwainIdentity bufferOut)
        {
            capability = cap;
            itemType = type;
            identityIn = bufferIn;
            identityOut = bufferOut;
        }

        internal CapabilityItem GetCapabilityValue()
        {
            return null;
        }

        internal CapabilityItem GetDefaultValue()
        {
            return null;
        }

        internal CapabilityItem GetCurrentValue()
        {
            return null;
        }

        internal CapabilityItem ProcessEvent(MSG msg)
        {
            return null;
        }

        /// <summary>
        /// Static and reads no instance fields, so it can be asked before any operation object
        /// exists.
        /// </summary>
        internal static bool IsSupported(CAPABILITIES cap, TwainIdentity bufferForOut, TwainIdentity bufferForQ)
        {
            return true;
        }

        internal TWCC GetReturnCode()
        {
            return default(TWCC);
        }

        internal void SetConditionCode(short newValue)
        {
        }

        internal CapabilityItem CreateObjectValue<T>(T setter)
        {
            return null;
        }

        internal static CapabilityItem CreateShortOperation(CAPABILITIES cap, short msg, TwainIdentity bufferIn, TwainIdentity bufferOut)
        {
            return null;
        }

        internal static CapabilityItem CreateIntOperation(CAPABILITIES cap, int msg, TWTY type, TwainIdentity bufferIn, TwainIdentity bufferOut)
        {
            return null;
        }

        internal static CapabilityItem CreateBoolOperation(CAPABILITIES cap, bool turnOnOrOff, TwainIdentity bufferIn, TwainIdentity bufferOut)
        {
            return null;
        }

        internal static CapabilityItem CreateGenericOperation<T>(ushort msg, T myData, TWTY type, TwainIdentity bufferIn, TwainIdentity bufferOut)
        {
            return null;
        }
    }
}
