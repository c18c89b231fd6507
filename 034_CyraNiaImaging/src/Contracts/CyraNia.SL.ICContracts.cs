#pragma warning disable 1591

namespace CyraNia.Imaging.Contracts {
    
    
    /// <summary>
    /// The explicit Name and Namespace fix this type's wire identity, so renaming the C# class
    /// keeps the contract intact, but changing either string breaks the match with any peer that
    /// still uses the old values.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:ic.cyrania.net", Name="ICRectangle")]
    public class ICRectangle {
        
        /// <summary>
        /// The backing fields themselves are not serialized; the serializer reads and writes them
        /// through the properties, because only the properties carry DataMember.
        /// </summary>
        private double XField;
        
        private double YField;
        
        private double WidthField;
        
        private double HeightField;
        
        /// <summary>
        /// With no Name or Order given, the element name is the property name, and members without
        /// Order are written in alphabetical order, so the sequence is Height, Width, X, Y rather
        /// than declaration order.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double X {
            get {
                return this.XField;
            }
            set {
                this.XField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double Y {
            get {
                return this.YField;
            }
            set {
                this.YField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double Width {
            get {
                return this.WidthField;
            }
            set {
                this.WidthField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double Height {
            get {
                return this.HeightField;
            }
            set {
                this.HeightField = value;
            }
        }
    }

    /// <summary>
    /// Width and Height here are int, while ICRectangle uses double, so code that moves sizes
    /// between the two contracts has to convert, and fractional sizes are truncated or rounded on
    /// the way.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:ic.cyrania.net", Name="ICRequestValues")]
    public class ICRequestValues {
        
        private int WidthField;
        
        private int HeightField;
        
        private double RedField;
        
        private double GreenField;
        
        private double BlueField;
        
        private float FloatValueField;
        
        private int Int32ValueField;
        
        /// <summary>
        /// sbyte holds only -128 to 127, so a caller that casts an int in an unchecked context
        /// wraps it: (sbyte)200 becomes -56.
        /// </summary>
        private sbyte sbyteValueField;
        
        /// <summary>
        /// short holds -32768 to 32767, and the same wrapping applies when it is filled from a
        /// wider integer.
        /// </summary>
        private short shortValueField;
        
        private double DoubleValueField;
        
        private byte ByteValueField;
        
        private bool BooleanValueField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Width {
            get {
                return this.WidthField;
            }
            set {
                this.WidthField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Height {
            get {
                return this.HeightField;
            }
            set {
                this.HeightField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public double Red {
            get {
                return this.RedField;
            }
            set {
                this.RedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double Green {
            get {
                return this.GreenField;
            }
            set {
                this.GreenField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public double Blue {
            get {
                return this.BlueField;
            }
            set {
                this.BlueField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public float FloatValue {
            get {
                return this.FloatValueField;
            }
            set {
                this.FloatValueField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Int32Value {
            get {
                return this.Int32ValueField;
            }
            set {
                this.Int32ValueField = value;
            }
        }

        /// <summary>
        /// The lowercase property name becomes the element name as written, so peers must use
        /// "sbyteValue" and "shortValue" with that exact casing.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public sbyte sbyteValue {
            get {
                return this.sbyteValueField;
            }
            set {
                this.sbyteValueField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public short shortValue {
            get {
                return this.shortValueField;
            }
            set {
                this.shortValueField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public double DoubleValue {
            get {
                return this.DoubleValueField;
            }
            set {
                this.DoubleValueField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte ByteValue {
            get {
                return this.ByteValueField;
            }
            set {
                this.ByteValueField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool BooleanValue {
            get {
                return this.BooleanValueField;
            }
            set {
                this.BooleanValueField = value;
            }
        }
    }
    
    /// <summary>
    /// Unset strings stay null and the bool stays false; since DataMember defaults to emitting
    /// default values, those members are still written to the output, the strings as nil elements.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="urn:ic.cyrania.net", Name="ICSecurityValues")]
    public class ICSecurityValues {
        
        private string CallingAssemblyField;
        
        private string CallingIdentifierField;

        private string PublickeyField;

        private string DigitalLicenseField;

        private string DigitalKeyField;

        private bool IsDebuggerAttachedField;

        /// <summary>
        /// This member's type is defined outside these contracts, and it must itself be
        /// serializable by the same serializer, or serializing an ICSecurityValues fails.
        /// </summary>
        private CyraNia.Environment.ClientSecurity ClientLicenseField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CallingAssembly {
            get {
                return this.CallingAssemblyField;
            }
            set {
                this.CallingAssemblyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CallingIdentifier {
            get {
                return this.CallingIdentifierField;
            }
            set {
                this.CallingIdentifierField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Publickey {
            get {
                return this.PublickeyField;
            }
            set {
                this.PublickeyField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DigitalLicense {
            get {
                return this.DigitalLicenseField;
            }
            set {
                this.DigitalLicenseField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DigitalKey {
            get {
                return this.DigitalKeyField;
            }
            set {
                this.DigitalKeyField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsDebuggerAttached {
            get {
                return this.IsDebuggerAttachedField;
            }
            set {
                this.IsDebuggerAttachedField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public CyraNia.Environment.ClientSecurity ClientLicense {
            get {
                return this.ClientLicenseField;
            }
            set {
                this.ClientLicenseField = value;
            }
        }

        /// <summary>
        /// This field has no DataMember, so it never travels with the contract. Its initializer
        /// runs when code creates the object with new, but DataContractSerializer builds instances
        /// without running constructors or field initializers, so on a deserialized object the
        /// field is null.
        /// </summary>
        private CyraNia.Environment.ClientSecurity m_ClientSecurity = new CyraNia.Environment.ClientSecurity();
    }
}
#pragma warning restore 1591
