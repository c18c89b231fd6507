namespace CyraNia.Resources.LicenseManager {
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.Serialization;
    using System.ServiceModel;

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped=false)]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough()]
    public class VALRequest {
        [MessageBodyMember(Namespace="http://www.cyrania.example/webservices/", Order=0, Name="VAL")]
        public CyraNia.Resources.LicenseManager.VALRequestBody Body;

        public VALRequest() {
        }

        public VALRequest(CyraNia.Resources.LicenseManager.VALRequestBody Body) {
            this.Body = Body;
        }
    }

    [DataContract(Namespace="http://www.cyrania.example/webservices/")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough()]
    public class VALRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public string CK;

        public VALRequestBody() {
        }

        public VALRequestBody(string CK) {
            this.CK = CK;
        }
    }

    [DebuggerStepThrough()]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped=false)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class IRRequest {
        [MessageBodyMember(Namespace="http://www.cyrania.example/webservices/", Order=0, Name="IR")]
        public CyraNia.Resources.LicenseManager.IRRequestBody Body;

        public IRRequest() {
        }

        public IRRequest(CyraNia.Resources.LicenseManager.IRRequestBody Body) {
            this.Body = Body;
        }
    }

    [DataContract(Namespace="http://www.cyrania.example/webservices/")]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [DebuggerStepThrough()]
    public class IRRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public string P;
        
        [DataMember(EmitDefaultValue=false, Order=1)]
        public string C;
        
        [DataMember(EmitDefaultValue=false, Order=2)]
        public string M;
        
        [DataMember(Order=3)]
        public System.DateTime ED;

        [DataMember(EmitDefaultValue=false, Order=4)]
        public string RK;

        [DataMember(EmitDefaultValue=false, Order=5)]
        public string RL;

        public IRRequestBody() {
        }

        public IRRequestBody(string P, string C, string M, System.DateTime ED, string RK, string RL) {
            this.P = P;
            this.C = C;
            this.M = M;
            this.ED = ED;
            this.RK = RK;
            this.RL = RL;
        }
    }

    [MessageContract(IsWrapped=false)]
    [DebuggerStepThrough()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public class ISRRequest {
        [MessageBodyMember(Namespace="http://www.cyrania.example/webservices/", Order=0, Name="ISR")]
        public CyraNia.Resources.LicenseManager.ISRRequestBody Body;
        
        public ISRRequest() {
        }
        
        public ISRRequest(CyraNia.Resources.LicenseManager.ISRRequestBody Body) {
            this.Body = Body;
        }
    }

    [DebuggerStepThrough()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [DataContract(Namespace="http://www.cyrania.example/webservices/")]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public class ISRRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public string CK;
        
        [DataMember(EmitDefaultValue=false, Order=1)]
        public string RK;
        
        public ISRRequestBody() {
        }
        
        public ISRRequestBody(string CK, string RK) {
            this.CK = CK;
            this.RK = RK;
        }
    }

    [DebuggerStepThrough()]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped=false)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class IRResponse {
        [MessageBodyMember(Namespace="http://www.cyrania.example/webservices/", Order=0, Name="IRResponse")]
        public CyraNia.Resources.LicenseManager.IRResponseBody Body;

        public IRResponse() {
        }

        public IRResponse(CyraNia.Resources.LicenseManager.IRResponseBody Body) {
            this.Body = Body;
        }
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [DataContract(Namespace="http://www.cyrania.example/webservices/")]
    [DebuggerStepThrough()]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public class IRResponseBody {
        [DataMember(Order=0)]
        public bool IRResult;

        public IRResponseBody() {
        }

        public IRResponseBody(bool IRResult) {
            this.IRResult = IRResult;
        }
    }

    [MessageContract(IsWrapped=false)]
    [DebuggerStepThrough()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public class ISRResponse {
        [MessageBodyMember(Namespace="http://www.cyrania.example/webservices/", Order=0, Name="ISRResponse")]
        public CyraNia.Resources.LicenseManager.ISRResponseBody Body;
        
        public ISRResponse() {
        }
        
        public ISRResponse(CyraNia.Resources.LicenseManager.ISRResponseBody Body) {
            this.Body = Body;
        }
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough()]
    [DataContract(Namespace="http://www.cyrania.example/webservices/")]
    public class ISRResponseBody {
        [DataMember(Order=0)]
        public bool ISRResult;
        
        public ISRResponseBody() {
        }
        
        public ISRResponseBody(bool ISRResult) {
            this.ISRResult = ISRResult;
        }
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough()]
    public class TestServiceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        public TestServiceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough()]
    public class IRCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        public IRCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough()]
    public class ISRCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        public ISRCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough()]
    public class VALCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        public VALCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
}
