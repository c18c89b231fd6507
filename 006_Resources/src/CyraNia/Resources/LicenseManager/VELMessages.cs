namespace CyraNia.Resources.LicenseManager {
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.Serialization;
    using System.ServiceModel;

    // The VEL request and response and the VAL response of wsLicenseManagerSoap, in the form of
    // Reference.cs beside (missing there).

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped=false)]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough()]
    public class VELRequest {
        [MessageBodyMember(Namespace="http://www.cyrania.example/webservices/", Order=0, Name="VEL")]
        public CyraNia.Resources.LicenseManager.VELRequestBody Body;

        public VELRequest() {
        }

        public VELRequest(CyraNia.Resources.LicenseManager.VELRequestBody Body) {
            this.Body = Body;
        }
    }

    [DataContract(Namespace="http://www.cyrania.example/webservices/")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough()]
    public class VELRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public string P;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string C;

        [DataMember(EmitDefaultValue=false, Order=2)]
        public string M;

        [DataMember(EmitDefaultValue=false, Order=3)]
        public string CK;

        [DataMember(EmitDefaultValue=false, Order=4)]
        public string RK;

        [DataMember(EmitDefaultValue=false, Order=5)]
        public string RL;

        public VELRequestBody() {
        }

        public VELRequestBody(string P, string C, string M, string CK, string RK, string RL) {
            this.P = P;
            this.C = C;
            this.M = M;
            this.CK = CK;
            this.RK = RK;
            this.RL = RL;
        }
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped=false)]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough()]
    public class VELResponse {
        [MessageBodyMember(Namespace="http://www.cyrania.example/webservices/", Order=0, Name="VELResponse")]
        public CyraNia.Resources.LicenseManager.VELResponseBody Body;

        public VELResponse() {
        }

        public VELResponse(CyraNia.Resources.LicenseManager.VELResponseBody Body) {
            this.Body = Body;
        }
    }

    [DataContract(Namespace="http://www.cyrania.example/webservices/")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough()]
    public class VELResponseBody {
        [DataMember(Order=0)]
        public int VELResult;

        public VELResponseBody() {
        }

        public VELResponseBody(int VELResult) {
            this.VELResult = VELResult;
        }
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped=false)]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough()]
    public class VALResponse {
        [MessageBodyMember(Namespace="http://www.cyrania.example/webservices/", Order=0, Name="VALResponse")]
        public CyraNia.Resources.LicenseManager.VALResponseBody Body;

        public VALResponse() {
        }

        public VALResponse(CyraNia.Resources.LicenseManager.VALResponseBody Body) {
            this.Body = Body;
        }
    }

    [DataContract(Namespace="http://www.cyrania.example/webservices/")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough()]
    public class VALResponseBody {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public string VALResult;

        public VALResponseBody() {
        }

        public VALResponseBody(string VALResult) {
            this.VALResult = VALResult;
        }
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough()]
    public class VELCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public VELCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }
    }
}
