using System.Linq;
using System.Reflection;
using CyraNia.Shared.ImgScan.Twain;

namespace CyraNia.Win32.ImgScan.Twain
{
    /// <summary>
    /// Wraps up the all the relevent data for sending or requesting
    /// a capability from a source.
    /// </summary>
    [Obfuscation(Feature =  "renaming" , ApplyToMembers = true)]
    public class CapabilityValues : CapabilityResult
    {
        /// <summary>
        /// Capability and CustomCapability are stored side by side; this class does not decide
        /// which one applies.
        /// </summary>
        private CAPABILITIES m_Capability;
        private ushort m_CustomCapability;
        /// <summary>
        /// Value is untyped; RawType and Type are what describe how it should be read, and nothing
        /// here checks that they agree with it.
        /// </summary>
        private object m_Value;
        private TWON m_RawType;
        private TWTY m_Type;
        private CAPMSG m_OperationRequested;

        /// <summary>
        /// The locally supported capability being requested (well defined types).
        /// </summary>
        public CAPABILITIES Capability
        {
            get { return m_Capability; }
            set { m_Capability = value; }
        }

        /// <summary>
        /// Custom capability that might be supported, depending on the source.
        /// </summary>
        public ushort CustomCapability
        {
            get { return m_CustomCapability; }
            set { m_CustomCapability = value; }
        }

        /// <summary>
        /// Holds a single item or a collection, depending on RawType.
        /// </summary>
        public object Value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }

        /// <summary>
        /// The raw type of a container if the value is a collection of values.
        /// </summary>
        public TWON RawType
        {
            get { return m_RawType; }
            set { m_RawType = value; }
        }

        /// <summary>
        /// The acutal type of the singular or collection if the types as managed
        /// as items in the source.
        /// </summary>
        public TWTY Type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }

        /// <summary>
        /// The operation performed on the capability.
        /// </summary>
        public CAPMSG Message
        {
            get { return m_OperationRequested; }
            set { m_OperationRequested = value; }
        }
    }
}
