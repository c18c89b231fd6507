namespace CyraNia.Blazor.ImgScan.Twain
{
    /// <summary>
    /// Represents the base store class for recieve the data return by Capability operation.
    /// </summary>
    public abstract class CapabilityResult
    {
        /// <summary>
        /// Represents the message that return by Twain data source.
        /// </summary>
        public TWCC ConditionCode
        {
            // Plain storage. Nothing here links these to a source object.
            get
            {
                return conditionCode;
            }
            set
            {
                conditionCode = value;
            }
        }

        /// <summary>
        /// Represents the error code of return operator code.
        /// </summary>
		public TWRC ErrorCode 
        {
            get
            {
                return errorCode;
            }
            set
            {
                errorCode = value;
            }
        }
        
        private TWCC conditionCode;

        private TWRC errorCode;
    }

    /// <summary>
    /// Determines a container class to achieve data returned by the CAP_ICAP capability operation.
    /// </summary>
    public class CapabilityValues : CapabilityResult
    {
        /// <summary>
        /// Represents the capability request result of support capability.
        /// </summary>

		public CAPABILITIES Capability 
        {
            get
            {
                return capability;
            }
            set
            {
                capability = value;
            }
        }

        /// <summary>
        /// Represents the capability request result of the custommer support capability.
        /// </summary>

		public ushort CustomCapability 
        {
            get
            {
                return customCapability;
            }
            set
            {
                customCapability = value;
            }
        }

        /// <summary>
        /// Represents the capability value.
        /// </summary>

		public object Value 
        {
            // This is untyped. RawType and Type describe how it is laid out and are not enforced
            // against it.
            get
            {
                return capabilityValue;
            }
            set
            {
                capabilityValue = value;
            }
        }
                
        /// <summary>
        /// Represents the capability result bag type.
        /// </summary>
		public TWON RawType 
        {
            get
            {
                return rawType;
            }
            set
            {
                rawType = value;
            }
        }
                
        /// <summary>
        /// Represents the capability result data type.
        /// </summary>
		public TWTY Type 
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }
                
        /// <summary>
        /// Represents the message returned by the Triplet and the request result of the TWCC.
        /// </summary>
		public CAPMSG Message 
        {
            get
            {
                return message;
            }
            set
            {
                message = value;
            }
        }

        /// <summary>
        /// The backing fields default to the zero member of each enum and to null for Value.
        /// </summary>
        private CAPABILITIES capability;

        private ushort customCapability;

        private object capabilityValue;

        private TWON rawType;

        private TWTY type;

        private CAPMSG message;
    }
}
