namespace CyraNia.WPF.ImageEditor.InfoManager {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class ActivateFreeLicenseRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Order=0, Name="ActivateFreeLicense", Namespace="http://www.vendor.example/webservices/")]
        public CyraNia.WPF.ImageEditor.InfoManager.ActivateFreeLicenseRequestBody Body;
        
        public ActivateFreeLicenseRequest(
                    CyraNia.WPF.ImageEditor.InfoManager.ActivateFreeLicenseRequestBody Body) {
            this.Body = Body;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.vendor.example/webservices/")]
    public partial class ActivateFreeLicenseResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string ActivateFreeLicenseResult;
        
        public ActivateFreeLicenseResponseBody(string ActivateFreeLicenseResult) {
            this.ActivateFreeLicenseResult = ActivateFreeLicenseResult;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.vendor.example/webservices/", ConfigurationName="InfoManager.galriRenSoap")]
    public interface galriRenSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/webservices/ActivateFreeLicense", ReplyAction="*")]
        ActivateFreeLicenseResponse ActivateFreeLicense(ActivateFreeLicenseRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/webservices/ActivateFreeLicense", ReplyAction="*")]
        System.IAsyncResult BeginActivateFreeLicense(ActivateFreeLicenseRequest request, System.AsyncCallback callback, object asyncState);
        
        ActivateFreeLicenseResponse EndActivateFreeLicense(System.IAsyncResult result);
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class galriRenSoapClient : System.ServiceModel.ClientBase<CyraNia.WPF.ImageEditor.InfoManager.galriRenSoap>, CyraNia.WPF.ImageEditor.InfoManager.galriRenSoap {
        
        private System.ServiceModel.ClientBase<galriRenSoap>.BeginOperationDelegate onBeginActivateFreeLicenseDelegate;
        
        private System.ServiceModel.ClientBase<galriRenSoap>.EndOperationDelegate onEndActivateFreeLicenseDelegate;
        
        private System.Threading.SendOrPostCallback onActivateFreeLicenseCompletedDelegate;
        
        public event System.EventHandler<CyraNia.WPF.ImageEditor.InfoManager.ActivateFreeLicenseCompletedEventArgs> ActivateFreeLicenseCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CyraNia.WPF.ImageEditor.InfoManager.ActivateFreeLicenseResponse CyraNia.WPF.ImageEditor.InfoManager.galriRenSoap.ActivateFreeLicense(CyraNia.WPF.ImageEditor.InfoManager.ActivateFreeLicenseRequest request) {
            return base.Channel.ActivateFreeLicense(request);
        }
        
        public string ActivateFreeLicense(string License) {
            CyraNia.WPF.ImageEditor.InfoManager.ActivateFreeLicenseRequest inValue = new CyraNia.WPF.ImageEditor.InfoManager.ActivateFreeLicenseRequest();
            inValue.Body = new CyraNia.WPF.ImageEditor.InfoManager.ActivateFreeLicenseRequestBody();
            inValue.Body.License = License;
            CyraNia.WPF.ImageEditor.InfoManager.ActivateFreeLicenseResponse retVal = ((CyraNia.WPF.ImageEditor.InfoManager.galriRenSoap)(this)).ActivateFreeLicense(inValue);
            return retVal.Body.ActivateFreeLicenseResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult CyraNia.WPF.ImageEditor.InfoManager.galriRenSoap.BeginActivateFreeLicense(CyraNia.WPF.ImageEditor.InfoManager.ActivateFreeLicenseRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginActivateFreeLicense(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginActivateFreeLicense(string License, System.AsyncCallback callback, object asyncState) {
            CyraNia.WPF.ImageEditor.InfoManager.ActivateFreeLicenseRequest inValue = new CyraNia.WPF.ImageEditor.InfoManager.ActivateFreeLicenseRequest();
            inValue.Body = new CyraNia.WPF.ImageEditor.InfoManager.ActivateFreeLicenseRequestBody();
            inValue.Body.License = License;
            return ((CyraNia.WPF.ImageEditor.InfoManager.galriRenSoap)(this)).BeginActivateFreeLicense(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CyraNia.WPF.ImageEditor.InfoManager.ActivateFreeLicenseResponse CyraNia.WPF.ImageEditor.InfoManager.galriRenSoap.EndActivateFreeLicense(System.IAsyncResult result) {
            return base.Channel.EndActivateFreeLicense(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndActivateFreeLicense(System.IAsyncResult result) {
            CyraNia.WPF.ImageEditor.InfoManager.ActivateFreeLicenseResponse retVal = ((CyraNia.WPF.ImageEditor.InfoManager.galriRenSoap)(this)).EndActivateFreeLicense(result);
            return retVal.Body.ActivateFreeLicenseResult;
        }
        
        private System.IAsyncResult OnBeginActivateFreeLicense(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string License = ((string)(inValues[0]));
            return this.BeginActivateFreeLicense(License, callback, asyncState);
        }
        
        private object[] OnEndActivateFreeLicense(System.IAsyncResult result) {
            string retVal = this.EndActivateFreeLicense(result);
            return new object[] {
                    retVal};
        }
        
        private void OnActivateFreeLicenseCompleted(object state) {
            if ((this.ActivateFreeLicenseCompleted != null)) {
                System.ServiceModel.ClientBase<galriRenSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<galriRenSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.ActivateFreeLicenseCompleted(this, new CyraNia.WPF.ImageEditor.InfoManager.ActivateFreeLicenseCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ActivateFreeLicenseAsync(string License) {
            this.ActivateFreeLicenseAsync(License, null);
        }
        
        public void ActivateFreeLicenseAsync(string License, object userState) {
            if ((this.onBeginActivateFreeLicenseDelegate == null)) {
                this.onBeginActivateFreeLicenseDelegate = new System.ServiceModel.ClientBase<galriRenSoap>.BeginOperationDelegate(this.OnBeginActivateFreeLicense);
            }
            if ((this.onEndActivateFreeLicenseDelegate == null)) {
                this.onEndActivateFreeLicenseDelegate = new System.ServiceModel.ClientBase<galriRenSoap>.EndOperationDelegate(this.OnEndActivateFreeLicense);
            }
            if ((this.onActivateFreeLicenseCompletedDelegate == null)) {
                this.onActivateFreeLicenseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnActivateFreeLicenseCompleted);
            }
            base.InvokeAsync(this.onBeginActivateFreeLicenseDelegate, new object[] {
                        License}, this.onEndActivateFreeLicenseDelegate, this.onActivateFreeLicenseCompletedDelegate, userState);
        }
    }
}
