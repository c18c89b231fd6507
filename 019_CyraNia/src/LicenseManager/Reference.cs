namespace LicenseManager {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.KnownType(typeof(TraceItems))]
    [System.Runtime.Serialization.KnownType(typeof(imgcmpgrdpvaluesTableimgcmpgrdpvaluesRow))]
    [System.Runtime.Serialization.KnownType(typeof(UserLicenses))]
    [System.Runtime.Serialization.KnownType(typeof(imgcmpgrdpvaluesTableimgcmpgrdpvaluesRow[]))]
    [System.Runtime.Serialization.KnownType(typeof(TraceItem))]
    [System.Runtime.Serialization.KnownType(typeof(Users))]
    [System.Runtime.Serialization.KnownType(typeof(TraceItem[]))]
    [System.Runtime.Serialization.KnownType(typeof(Users[]))]
    [System.Runtime.Serialization.KnownType(typeof(UserLicenses[]))]
    [System.Runtime.Serialization.DataContractAttribute(Name="LicenseMessage", Namespace="http://schemas.datacontract.org/2004/07/IC.WS")]
    public class LicenseMessage {
        
        private string cField;
        
        private string cKField;
        
        private string eField;
        
        private string eDField;
        
        private string iDField;
        
        private string mField;
        
        private string mUVField;
        
        private string pField;
        
        private object rField;
        
        private string rKField;
        
        private string rLField;
        
        private string uSRField;
        
        private string vDField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string C {
            get {
                return this.cField;
            }
            set {
                this.cField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CK {
            get {
                return this.cKField;
            }
            set {
                this.cKField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string E {
            get {
                return this.eField;
            }
            set {
                this.eField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ED {
            get {
                return this.eDField;
            }
            set {
                this.eDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ID {
            get {
                return this.iDField;
            }
            set {
                this.iDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string M {
            get {
                return this.mField;
            }
            set {
                this.mField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MUV {
            get {
                return this.mUVField;
            }
            set {
                this.mUVField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string P {
            get {
                return this.pField;
            }
            set {
                this.pField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public object R {
            get {
                return this.rField;
            }
            set {
                this.rField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RK {
            get {
                return this.rKField;
            }
            set {
                this.rKField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RL {
            get {
                return this.rLField;
            }
            set {
                this.rLField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string USR {
            get {
                return this.uSRField;
            }
            set {
                this.uSRField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VD {
            get {
                return this.vDField;
            }
            set {
                this.vDField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="imgcmpgrdpvaluesTable.imgcmpgrdpvaluesRow", Namespace="http://schemas.datacontract.org/2004/07/IC.WebSite.ObjectAccessLayer" +
        "")]
    public class imgcmpgrdpvaluesTableimgcmpgrdpvaluesRow {
        
        private System.Nullable<bool> acceptedField;
        
        private System.Nullable<System.DateTime> acceptedDateField;
        
        private string eMailField;
        
        private int iDGRDPValuesField;
        
        private int iDUserField;
        
        private string nameField;
        
        private bool sentField;
        
        private System.DateTime sentDateField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> Accepted {
            get {
                return this.acceptedField;
            }
            set {
                this.acceptedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> AcceptedDate {
            get {
                return this.acceptedDateField;
            }
            set {
                this.acceptedDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EMail {
            get {
                return this.eMailField;
            }
            set {
                this.eMailField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int IDGRDPValues {
            get {
                return this.iDGRDPValuesField;
            }
            set {
                this.iDGRDPValuesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int IDUser {
            get {
                return this.iDUserField;
            }
            set {
                this.iDUserField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Sent {
            get {
                return this.sentField;
            }
            set {
                this.sentField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime SentDate {
            get {
                return this.sentDateField;
            }
            set {
                this.sentDateField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="TraceItems", Namespace="http://schemas.datacontract.org/2004/07/IC.WS")]
    public class TraceItems {
        
        private bool is64BitOSField;
        
        private bool is64BitProcField;
        
        private TraceItem[] itemsField;
        
        private string keyField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Is64BitOS {
            get {
                return this.is64BitOSField;
            }
            set {
                this.is64BitOSField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Is64BitProc {
            get {
                return this.is64BitProcField;
            }
            set {
                this.is64BitProcField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TraceItem[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="TraceItem", Namespace="http://schemas.datacontract.org/2004/07/IC.WS")]
    public class TraceItem {
        
        private string itemClassField;
        
        private string itemMethodField;
        
        private int itemTypeField;
        
        private string itemValueField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemClass {
            get {
                return this.itemClassField;
            }
            set {
                this.itemClassField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemMethod {
            get {
                return this.itemMethodField;
            }
            set {
                this.itemMethodField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ItemType {
            get {
                return this.itemTypeField;
            }
            set {
                this.itemTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemValue {
            get {
                return this.itemValueField;
            }
            set {
                this.itemValueField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Users", Namespace="http://schemas.datacontract.org/2004/07/IC.WS")]
    public class Users {
        
        private string cNField;
        
        private string iDField;
        
        private string uMField;
        
        private string uNField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CN {
            get {
                return this.cNField;
            }
            set {
                this.cNField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ID {
            get {
                return this.iDField;
            }
            set {
                this.iDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UM {
            get {
                return this.uMField;
            }
            set {
                this.uMField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UN {
            get {
                return this.uNField;
            }
            set {
                this.uNField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="UserLicenses", Namespace="http://schemas.datacontract.org/2004/07/IC.WS")]
    public class UserLicenses {
        
        private string cNField;
        
        private string iDField;
        
        private string mMField;
        
        private bool nVField;
        
        private string pRField;
        
        private System.DateTime rDField;
        
        private string rKField;
        
        private string rMField;
        
        private string rNField;
        
        private bool sField;
        
        private System.DateTime sDField;
        
        private bool sUBField;
        
        private bool wSField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CN {
            get {
                return this.cNField;
            }
            set {
                this.cNField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ID {
            get {
                return this.iDField;
            }
            set {
                this.iDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MM {
            get {
                return this.mMField;
            }
            set {
                this.mMField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool NV {
            get {
                return this.nVField;
            }
            set {
                this.nVField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string P {
            get {
                return this.pRField;
            }
            set {
                this.pRField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime RD {
            get {
                return this.rDField;
            }
            set {
                this.rDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RK {
            get {
                return this.rKField;
            }
            set {
                this.rKField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RM {
            get {
                return this.rMField;
            }
            set {
                this.rMField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RN {
            get {
                return this.rNField;
            }
            set {
                this.rNField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool S {
            get {
                return this.sField;
            }
            set {
                this.sField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime SD {
            get {
                return this.sDField;
            }
            set {
                this.sDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool SUB {
            get {
                return this.sUBField;
            }
            set {
                this.sUBField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool WS {
            get {
                return this.wSField;
            }
            set {
                this.wSField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="LicenseManager.ILicenseManager")]
    public interface ILicenseManager {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicenseManager/TestService", ReplyAction="http://tempuri.org/ILicenseManager/TestServiceResponse")]
        bool TestService();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicenseManager/TestService", ReplyAction="http://tempuri.org/ILicenseManager/TestServiceResponse")]
        System.Threading.Tasks.Task<bool> TestServiceAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicenseManager/VEL", ReplyAction="http://tempuri.org/ILicenseManager/VELResponse")]
        LicenseMessage VEL(LicenseMessage LM);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicenseManager/VEL", ReplyAction="http://tempuri.org/ILicenseManager/VELResponse")]
        System.Threading.Tasks.Task<LicenseMessage> VELAsync(LicenseMessage LM);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicenseManager/VAL", ReplyAction="http://tempuri.org/ILicenseManager/VALResponse")]
        LicenseMessage VAL(LicenseMessage LM);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicenseManager/VAL", ReplyAction="http://tempuri.org/ILicenseManager/VALResponse")]
        System.Threading.Tasks.Task<LicenseMessage> VALAsync(LicenseMessage LM);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicenseManager/UVAL", ReplyAction="http://tempuri.org/ILicenseManager/UVALResponse")]
        LicenseMessage UVAL(LicenseMessage LM);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicenseManager/UVAL", ReplyAction="http://tempuri.org/ILicenseManager/UVALResponse")]
        System.Threading.Tasks.Task<LicenseMessage> UVALAsync(LicenseMessage LM);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicenseManager/IR", ReplyAction="http://tempuri.org/ILicenseManager/IRResponse")]
        LicenseMessage IR(LicenseMessage LM);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicenseManager/IR", ReplyAction="http://tempuri.org/ILicenseManager/IRResponse")]
        System.Threading.Tasks.Task<LicenseMessage> IRAsync(LicenseMessage LM);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicenseManager/ISR", ReplyAction="http://tempuri.org/ILicenseManager/ISRResponse")]
        LicenseMessage ISR(LicenseMessage LM);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicenseManager/ISR", ReplyAction="http://tempuri.org/ILicenseManager/ISRResponse")]
        System.Threading.Tasks.Task<LicenseMessage> ISRAsync(LicenseMessage LM);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicenseManager/IEL", ReplyAction="http://tempuri.org/ILicenseManager/IELResponse")]
        void IEL(TraceItems TI);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicenseManager/IEL", ReplyAction="http://tempuri.org/ILicenseManager/IELResponse")]
        System.Threading.Tasks.Task IELAsync(TraceItems TI);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicenseManager/GUSR", ReplyAction="http://tempuri.org/ILicenseManager/GUSRResponse")]
        Users[] GUSR(string tk, string v);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicenseManager/GUSR", ReplyAction="http://tempuri.org/ILicenseManager/GUSRResponse")]
        System.Threading.Tasks.Task<Users[]> GUSRAsync(string tk, string v);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicenseManager/GUP", ReplyAction="http://tempuri.org/ILicenseManager/GUPResponse")]
        UserLicenses[] GUP(string tk);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicenseManager/GUP", ReplyAction="http://tempuri.org/ILicenseManager/GUPResponse")]
        System.Threading.Tasks.Task<UserLicenses[]> GUPAsync(string tk);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicenseManager/UUP", ReplyAction="http://tempuri.org/ILicenseManager/UUPResponse")]
        bool UUP(string tk, UserLicenses[] up);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicenseManager/UUP", ReplyAction="http://tempuri.org/ILicenseManager/UUPResponse")]
        System.Threading.Tasks.Task<bool> UUPAsync(string tk, UserLicenses[] up);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicenseManager/GUGRDP", ReplyAction="http://tempuri.org/ILicenseManager/GUGRDPResponse")]
        imgcmpgrdpvaluesTableimgcmpgrdpvaluesRow[] GUGRDP(string tk);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicenseManager/GUGRDP", ReplyAction="http://tempuri.org/ILicenseManager/GUGRDPResponse")]
        System.Threading.Tasks.Task<imgcmpgrdpvaluesTableimgcmpgrdpvaluesRow[]> GUGRDPAsync(string tk);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicenseManager/UUGRDP", ReplyAction="http://tempuri.org/ILicenseManager/UUGRDPResponse")]
        bool UUGRDP(string tk, int id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicenseManager/UUGRDP", ReplyAction="http://tempuri.org/ILicenseManager/UUGRDPResponse")]
        System.Threading.Tasks.Task<bool> UUGRDPAsync(string tk, int id);
    }
}
