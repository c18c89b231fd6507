namespace CyraNia.Environment.LicenseManager {
    using System;
    using System.Windows.Forms;
    using System.Management;
    using System.ServiceProcess;
    using Microsoft.Win32;
    using System.Security.Principal;
    using System.Security.AccessControl;
    using System.ServiceModel;
    using System.ServiceModel.Configuration;
    using global::LicenseManager;

    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class LicenseManagerClient : System.ServiceModel.ClientBase<ILicenseManager>, ILicenseManager {
        
        private BeginOperationDelegate onBeginTestServiceDelegate;
        
        private EndOperationDelegate onEndTestServiceDelegate;
        
        private System.Threading.SendOrPostCallback onTestServiceCompletedDelegate;
        
        private BeginOperationDelegate onBeginVELDelegate;
        
        private EndOperationDelegate onEndVELDelegate;
        
        private System.Threading.SendOrPostCallback onVELCompletedDelegate;
        
        private BeginOperationDelegate onBeginVALDelegate;
        
        private EndOperationDelegate onEndVALDelegate;
        
        private System.Threading.SendOrPostCallback onVALCompletedDelegate;
        
        private BeginOperationDelegate onBeginUVALDelegate;
        
        private EndOperationDelegate onEndUVALDelegate;
        
        private System.Threading.SendOrPostCallback onUVALCompletedDelegate;
        
        private BeginOperationDelegate onBeginIRDelegate;
        
        private EndOperationDelegate onEndIRDelegate;
        
        private System.Threading.SendOrPostCallback onIRCompletedDelegate;
        
        private BeginOperationDelegate onBeginISRDelegate;
        
        private EndOperationDelegate onEndISRDelegate;
        
        private System.Threading.SendOrPostCallback onISRCompletedDelegate;
        
        private BeginOperationDelegate onBeginIELDelegate;
        
        private EndOperationDelegate onEndIELDelegate;
        
        private System.Threading.SendOrPostCallback onIELCompletedDelegate;
        
        private BeginOperationDelegate onBeginGUSRDelegate;
        
        private EndOperationDelegate onEndGUSRDelegate;
        
        private System.Threading.SendOrPostCallback onGUSRCompletedDelegate;
        
        private BeginOperationDelegate onBeginGUPDelegate;
        
        private EndOperationDelegate onEndGUPDelegate;
        
        private System.Threading.SendOrPostCallback onGUPCompletedDelegate;
        
        private BeginOperationDelegate onBeginUUPDelegate;
        
        private EndOperationDelegate onEndUUPDelegate;
        
        private System.Threading.SendOrPostCallback onUUPCompletedDelegate;
        
        private BeginOperationDelegate onBeginGUGRDPDelegate;
        
        private EndOperationDelegate onEndGUGRDPDelegate;
        
        private System.Threading.SendOrPostCallback onGUGRDPCompletedDelegate;
        
        private BeginOperationDelegate onBeginUUGRDPDelegate;
        
        private EndOperationDelegate onEndUUGRDPDelegate;
        
        private System.Threading.SendOrPostCallback onUUGRDPCompletedDelegate;
        
        private System.EventHandler<TestServiceCompletedEventArgs> testServiceCompletedHandler;
        
        private System.EventHandler<VELCompletedEventArgs> velCompletedHandler;
        
        private System.EventHandler<VALCompletedEventArgs> valCompletedHandler;
        
        private System.EventHandler<UVALCompletedEventArgs> uvalCompletedHandler;
        
        private System.EventHandler<IRCompletedEventArgs> irCompletedHandler;
        
        private System.EventHandler<ISRCompletedEventArgs> isrCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ielCompletedHandler;
        
        private System.EventHandler<GUSRCompletedEventArgs> gusrCompletedHandler;
        
        private System.EventHandler<GUPCompletedEventArgs> gupCompletedHandler;
        
        private System.EventHandler<UUPCompletedEventArgs> uupCompletedHandler;
        
        private System.EventHandler<GUGRDPCompletedEventArgs> gugrdpCompletedHandler;
        
        private System.EventHandler<UUGRDPCompletedEventArgs> uugrdpCompletedHandler;
        
        public LicenseManagerClient() {
        }
        
        public LicenseManagerClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public LicenseManagerClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public LicenseManagerClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public LicenseManagerClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public event System.EventHandler<TestServiceCompletedEventArgs> TestServiceCompleted {
            add {
                this.testServiceCompletedHandler = (System.EventHandler<TestServiceCompletedEventArgs>)System.Delegate.Combine(this.testServiceCompletedHandler, value);
            }
            remove {
                this.testServiceCompletedHandler = (System.EventHandler<TestServiceCompletedEventArgs>)System.Delegate.Remove(this.testServiceCompletedHandler, value);
            }
        }
        
        public event System.EventHandler<VELCompletedEventArgs> VELCompleted {
            add {
                this.velCompletedHandler = (System.EventHandler<VELCompletedEventArgs>)System.Delegate.Combine(this.velCompletedHandler, value);
            }
            remove {
                this.velCompletedHandler = (System.EventHandler<VELCompletedEventArgs>)System.Delegate.Remove(this.velCompletedHandler, value);
            }
        }
        
        public event System.EventHandler<VALCompletedEventArgs> VALCompleted {
            add {
                this.valCompletedHandler = (System.EventHandler<VALCompletedEventArgs>)System.Delegate.Combine(this.valCompletedHandler, value);
            }
            remove {
                this.valCompletedHandler = (System.EventHandler<VALCompletedEventArgs>)System.Delegate.Remove(this.valCompletedHandler, value);
            }
        }
        
        public event System.EventHandler<UVALCompletedEventArgs> UVALCompleted {
            add {
                this.uvalCompletedHandler = (System.EventHandler<UVALCompletedEventArgs>)System.Delegate.Combine(this.uvalCompletedHandler, value);
            }
            remove {
                this.uvalCompletedHandler = (System.EventHandler<UVALCompletedEventArgs>)System.Delegate.Remove(this.uvalCompletedHandler, value);
            }
        }
        
        public event System.EventHandler<IRCompletedEventArgs> IRCompleted {
            add {
                this.irCompletedHandler = (System.EventHandler<IRCompletedEventArgs>)System.Delegate.Combine(this.irCompletedHandler, value);
            }
            remove {
                this.irCompletedHandler = (System.EventHandler<IRCompletedEventArgs>)System.Delegate.Remove(this.irCompletedHandler, value);
            }
        }
        
        public event System.EventHandler<ISRCompletedEventArgs> ISRCompleted {
            add {
                this.isrCompletedHandler = (System.EventHandler<ISRCompletedEventArgs>)System.Delegate.Combine(this.isrCompletedHandler, value);
            }
            remove {
                this.isrCompletedHandler = (System.EventHandler<ISRCompletedEventArgs>)System.Delegate.Remove(this.isrCompletedHandler, value);
            }
        }
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> IELCompleted {
            add {
                this.ielCompletedHandler = (System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)System.Delegate.Combine(this.ielCompletedHandler, value);
            }
            remove {
                this.ielCompletedHandler = (System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)System.Delegate.Remove(this.ielCompletedHandler, value);
            }
        }
        
        public event System.EventHandler<GUSRCompletedEventArgs> GUSRCompleted {
            add {
                this.gusrCompletedHandler = (System.EventHandler<GUSRCompletedEventArgs>)System.Delegate.Combine(this.gusrCompletedHandler, value);
            }
            remove {
                this.gusrCompletedHandler = (System.EventHandler<GUSRCompletedEventArgs>)System.Delegate.Remove(this.gusrCompletedHandler, value);
            }
        }
        
        public event System.EventHandler<GUPCompletedEventArgs> GUPCompleted {
            add {
                this.gupCompletedHandler = (System.EventHandler<GUPCompletedEventArgs>)System.Delegate.Combine(this.gupCompletedHandler, value);
            }
            remove {
                this.gupCompletedHandler = (System.EventHandler<GUPCompletedEventArgs>)System.Delegate.Remove(this.gupCompletedHandler, value);
            }
        }
        
        public event System.EventHandler<UUPCompletedEventArgs> UUPCompleted {
            add {
                this.uupCompletedHandler = (System.EventHandler<UUPCompletedEventArgs>)System.Delegate.Combine(this.uupCompletedHandler, value);
            }
            remove {
                this.uupCompletedHandler = (System.EventHandler<UUPCompletedEventArgs>)System.Delegate.Remove(this.uupCompletedHandler, value);
            }
        }
        
        public event System.EventHandler<GUGRDPCompletedEventArgs> GUGRDPCompleted {
            add {
                this.gugrdpCompletedHandler = (System.EventHandler<GUGRDPCompletedEventArgs>)System.Delegate.Combine(this.gugrdpCompletedHandler, value);
            }
            remove {
                this.gugrdpCompletedHandler = (System.EventHandler<GUGRDPCompletedEventArgs>)System.Delegate.Remove(this.gugrdpCompletedHandler, value);
            }
        }
        
        public event System.EventHandler<UUGRDPCompletedEventArgs> UUGRDPCompleted {
            add {
                this.uugrdpCompletedHandler = (System.EventHandler<UUGRDPCompletedEventArgs>)System.Delegate.Combine(this.uugrdpCompletedHandler, value);
            }
            remove {
                this.uugrdpCompletedHandler = (System.EventHandler<UUGRDPCompletedEventArgs>)System.Delegate.Remove(this.uugrdpCompletedHandler, value);
            }
        }
        
        public bool TestService() {
            return base.Channel.TestService();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTestService(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTestService(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndTestService(System.IAsyncResult result) {
            return base.Channel.EndTestService(result);
        }
        
        private System.IAsyncResult OnBeginTestService(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTestService(callback, asyncState);
        }
        
        private object[] OnEndTestService(System.IAsyncResult result) {
            bool retVal = base.Channel.EndTestService(result);
            return new object[] {
                    (object)retVal};
        }
        
        private void OnTestServiceCompleted(object state) {
            if ((this.testServiceCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.testServiceCompletedHandler(this, new TestServiceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TestServiceAsync() {
            this.TestServiceAsync(null);
        }
        
        public void TestServiceAsync(object userState) {
            if ((this.onBeginTestServiceDelegate == null)) {
                this.onBeginTestServiceDelegate = new BeginOperationDelegate(this.OnBeginTestService);
            }
            if ((this.onEndTestServiceDelegate == null)) {
                this.onEndTestServiceDelegate = new EndOperationDelegate(this.OnEndTestService);
            }
            if ((this.onTestServiceCompletedDelegate == null)) {
                this.onTestServiceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTestServiceCompleted);
            }
            base.InvokeAsync(this.onBeginTestServiceDelegate, null, this.onEndTestServiceDelegate, this.onTestServiceCompletedDelegate, userState);
        }
        
        public LicenseMessage VEL(LicenseMessage LM) {
            return base.Channel.VEL(LM);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginVEL(LicenseMessage LM, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginVEL(LM, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public LicenseMessage EndVEL(System.IAsyncResult result) {
            return base.Channel.EndVEL(result);
        }
        
        private System.IAsyncResult OnBeginVEL(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginVEL(((LicenseMessage)(inValues[0])), callback, asyncState);
        }
        
        private object[] OnEndVEL(System.IAsyncResult result) {
            LicenseMessage retVal = base.Channel.EndVEL(result);
            return new object[] {
                    retVal};
        }
        
        private void OnVELCompleted(object state) {
            if ((this.velCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.velCompletedHandler(this, new VELCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void VELAsync(LicenseMessage LM) {
            this.VELAsync(LM, null);
        }
        
        public void VELAsync(LicenseMessage LM, object userState) {
            if ((this.onBeginVELDelegate == null)) {
                this.onBeginVELDelegate = new BeginOperationDelegate(this.OnBeginVEL);
            }
            if ((this.onEndVELDelegate == null)) {
                this.onEndVELDelegate = new EndOperationDelegate(this.OnEndVEL);
            }
            if ((this.onVELCompletedDelegate == null)) {
                this.onVELCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnVELCompleted);
            }
            base.InvokeAsync(this.onBeginVELDelegate, new object[] {
                        LM}, this.onEndVELDelegate, this.onVELCompletedDelegate, userState);
        }
        
        public LicenseMessage VAL(LicenseMessage LM) {
            return base.Channel.VAL(LM);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginVAL(LicenseMessage LM, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginVAL(LM, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public LicenseMessage EndVAL(System.IAsyncResult result) {
            return base.Channel.EndVAL(result);
        }
        
        private System.IAsyncResult OnBeginVAL(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginVAL(((LicenseMessage)(inValues[0])), callback, asyncState);
        }
        
        private object[] OnEndVAL(System.IAsyncResult result) {
            LicenseMessage retVal = base.Channel.EndVAL(result);
            return new object[] {
                    retVal};
        }
        
        private void OnVALCompleted(object state) {
            if ((this.valCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.valCompletedHandler(this, new VALCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void VALAsync(LicenseMessage LM) {
            this.VALAsync(LM, null);
        }
        
        public void VALAsync(LicenseMessage LM, object userState) {
            if ((this.onBeginVALDelegate == null)) {
                this.onBeginVALDelegate = new BeginOperationDelegate(this.OnBeginVAL);
            }
            if ((this.onEndVALDelegate == null)) {
                this.onEndVALDelegate = new EndOperationDelegate(this.OnEndVAL);
            }
            if ((this.onVALCompletedDelegate == null)) {
                this.onVALCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnVALCompleted);
            }
            base.InvokeAsync(this.onBeginVALDelegate, new object[] {
                        LM}, this.onEndVALDelegate, this.onVALCompletedDelegate, userState);
        }
        
        public LicenseMessage UVAL(LicenseMessage LM) {
            return base.Channel.UVAL(LM);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUVAL(LicenseMessage LM, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUVAL(LM, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public LicenseMessage EndUVAL(System.IAsyncResult result) {
            return base.Channel.EndUVAL(result);
        }
        
        private System.IAsyncResult OnBeginUVAL(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUVAL(((LicenseMessage)(inValues[0])), callback, asyncState);
        }
        
        private object[] OnEndUVAL(System.IAsyncResult result) {
            LicenseMessage retVal = base.Channel.EndUVAL(result);
            return new object[] {
                    retVal};
        }
        
        private void OnUVALCompleted(object state) {
            if ((this.uvalCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.uvalCompletedHandler(this, new UVALCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UVALAsync(LicenseMessage LM) {
            this.UVALAsync(LM, null);
        }
        
        public void UVALAsync(LicenseMessage LM, object userState) {
            if ((this.onBeginUVALDelegate == null)) {
                this.onBeginUVALDelegate = new BeginOperationDelegate(this.OnBeginUVAL);
            }
            if ((this.onEndUVALDelegate == null)) {
                this.onEndUVALDelegate = new EndOperationDelegate(this.OnEndUVAL);
            }
            if ((this.onUVALCompletedDelegate == null)) {
                this.onUVALCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUVALCompleted);
            }
            base.InvokeAsync(this.onBeginUVALDelegate, new object[] {
                        LM}, this.onEndUVALDelegate, this.onUVALCompletedDelegate, userState);
        }
        
        public LicenseMessage IR(LicenseMessage LM) {
            return base.Channel.IR(LM);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginIR(LicenseMessage LM, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginIR(LM, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public LicenseMessage EndIR(System.IAsyncResult result) {
            return base.Channel.EndIR(result);
        }
        
        private System.IAsyncResult OnBeginIR(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginIR(((LicenseMessage)(inValues[0])), callback, asyncState);
        }
        
        private object[] OnEndIR(System.IAsyncResult result) {
            LicenseMessage retVal = base.Channel.EndIR(result);
            return new object[] {
                    retVal};
        }
        
        private void OnIRCompleted(object state) {
            if ((this.irCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.irCompletedHandler(this, new IRCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void IRAsync(LicenseMessage LM) {
            this.IRAsync(LM, null);
        }
        
        public void IRAsync(LicenseMessage LM, object userState) {
            if ((this.onBeginIRDelegate == null)) {
                this.onBeginIRDelegate = new BeginOperationDelegate(this.OnBeginIR);
            }
            if ((this.onEndIRDelegate == null)) {
                this.onEndIRDelegate = new EndOperationDelegate(this.OnEndIR);
            }
            if ((this.onIRCompletedDelegate == null)) {
                this.onIRCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnIRCompleted);
            }
            base.InvokeAsync(this.onBeginIRDelegate, new object[] {
                        LM}, this.onEndIRDelegate, this.onIRCompletedDelegate, userState);
        }
        
        public LicenseMessage ISR(LicenseMessage LM) {
            return base.Channel.ISR(LM);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginISR(LicenseMessage LM, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginISR(LM, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public LicenseMessage EndISR(System.IAsyncResult result) {
            return base.Channel.EndISR(result);
        }
        
        private System.IAsyncResult OnBeginISR(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginISR(((LicenseMessage)(inValues[0])), callback, asyncState);
        }
        
        private object[] OnEndISR(System.IAsyncResult result) {
            LicenseMessage retVal = base.Channel.EndISR(result);
            return new object[] {
                    retVal};
        }
        
        private void OnISRCompleted(object state) {
            if ((this.isrCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.isrCompletedHandler(this, new ISRCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ISRAsync(LicenseMessage LM) {
            this.ISRAsync(LM, null);
        }
        
        public void ISRAsync(LicenseMessage LM, object userState) {
            if ((this.onBeginISRDelegate == null)) {
                this.onBeginISRDelegate = new BeginOperationDelegate(this.OnBeginISR);
            }
            if ((this.onEndISRDelegate == null)) {
                this.onEndISRDelegate = new EndOperationDelegate(this.OnEndISR);
            }
            if ((this.onISRCompletedDelegate == null)) {
                this.onISRCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnISRCompleted);
            }
            base.InvokeAsync(this.onBeginISRDelegate, new object[] {
                        LM}, this.onEndISRDelegate, this.onISRCompletedDelegate, userState);
        }
        
        public void IEL(TraceItems TI) {
            base.Channel.IEL(TI);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginIEL(TraceItems TI, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginIEL(TI, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndIEL(System.IAsyncResult result) {
            base.Channel.EndIEL(result);
        }
        
        private System.IAsyncResult OnBeginIEL(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginIEL(((TraceItems)(inValues[0])), callback, asyncState);
        }
        
        private object[] OnEndIEL(System.IAsyncResult result) {
            base.Channel.EndIEL(result);
            return null;
        }
        
        private void OnIELCompleted(object state) {
            if ((this.ielCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ielCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void IELAsync(TraceItems TI) {
            this.IELAsync(TI, null);
        }
        
        public void IELAsync(TraceItems TI, object userState) {
            if ((this.onBeginIELDelegate == null)) {
                this.onBeginIELDelegate = new BeginOperationDelegate(this.OnBeginIEL);
            }
            if ((this.onEndIELDelegate == null)) {
                this.onEndIELDelegate = new EndOperationDelegate(this.OnEndIEL);
            }
            if ((this.onIELCompletedDelegate == null)) {
                this.onIELCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnIELCompleted);
            }
            base.InvokeAsync(this.onBeginIELDelegate, new object[] {
                        TI}, this.onEndIELDelegate, this.onIELCompletedDelegate, userState);
        }
        
        public Users[] GUSR(string tk, string v) {
            return base.Channel.GUSR(tk, v);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGUSR(string tk, string v, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGUSR(tk, v, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Users[] EndGUSR(System.IAsyncResult result) {
            return base.Channel.EndGUSR(result);
        }
        
        private System.IAsyncResult OnBeginGUSR(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGUSR(((string)(inValues[0])), ((string)(inValues[1])), callback, asyncState);
        }
        
        private object[] OnEndGUSR(System.IAsyncResult result) {
            Users[] retVal = base.Channel.EndGUSR(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGUSRCompleted(object state) {
            if ((this.gusrCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.gusrCompletedHandler(this, new GUSRCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GUSRAsync(string tk, string v) {
            this.GUSRAsync(tk, v, null);
        }
        
        public void GUSRAsync(string tk, string v, object userState) {
            if ((this.onBeginGUSRDelegate == null)) {
                this.onBeginGUSRDelegate = new BeginOperationDelegate(this.OnBeginGUSR);
            }
            if ((this.onEndGUSRDelegate == null)) {
                this.onEndGUSRDelegate = new EndOperationDelegate(this.OnEndGUSR);
            }
            if ((this.onGUSRCompletedDelegate == null)) {
                this.onGUSRCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGUSRCompleted);
            }
            base.InvokeAsync(this.onBeginGUSRDelegate, new object[] {
                        tk,
                        v}, this.onEndGUSRDelegate, this.onGUSRCompletedDelegate, userState);
        }
        
        public UserLicenses[] GUP(string tk) {
            return base.Channel.GUP(tk);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGUP(string tk, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGUP(tk, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public UserLicenses[] EndGUP(System.IAsyncResult result) {
            return base.Channel.EndGUP(result);
        }
        
        private System.IAsyncResult OnBeginGUP(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGUP(((string)(inValues[0])), callback, asyncState);
        }
        
        private object[] OnEndGUP(System.IAsyncResult result) {
            UserLicenses[] retVal = base.Channel.EndGUP(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGUPCompleted(object state) {
            if ((this.gupCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.gupCompletedHandler(this, new GUPCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GUPAsync(string tk) {
            this.GUPAsync(tk, null);
        }
        
        public void GUPAsync(string tk, object userState) {
            if ((this.onBeginGUPDelegate == null)) {
                this.onBeginGUPDelegate = new BeginOperationDelegate(this.OnBeginGUP);
            }
            if ((this.onEndGUPDelegate == null)) {
                this.onEndGUPDelegate = new EndOperationDelegate(this.OnEndGUP);
            }
            if ((this.onGUPCompletedDelegate == null)) {
                this.onGUPCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGUPCompleted);
            }
            base.InvokeAsync(this.onBeginGUPDelegate, new object[] {
                        tk}, this.onEndGUPDelegate, this.onGUPCompletedDelegate, userState);
        }
        
        public bool UUP(string tk, UserLicenses[] up) {
            return base.Channel.UUP(tk, up);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUUP(string tk, UserLicenses[] up, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUUP(tk, up, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndUUP(System.IAsyncResult result) {
            return base.Channel.EndUUP(result);
        }
        
        private System.IAsyncResult OnBeginUUP(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUUP(((string)(inValues[0])), ((UserLicenses[])(inValues[1])), callback, asyncState);
        }
        
        private object[] OnEndUUP(System.IAsyncResult result) {
            bool retVal = base.Channel.EndUUP(result);
            return new object[] {
                    retVal};
        }
        
        private void OnUUPCompleted(object state) {
            if ((this.uupCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.uupCompletedHandler(this, new UUPCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UUPAsync(string tk, UserLicenses[] up) {
            this.UUPAsync(tk, up, null);
        }
        
        public void UUPAsync(string tk, UserLicenses[] up, object userState) {
            if ((this.onBeginUUPDelegate == null)) {
                this.onBeginUUPDelegate = new BeginOperationDelegate(this.OnBeginUUP);
            }
            if ((this.onEndUUPDelegate == null)) {
                this.onEndUUPDelegate = new EndOperationDelegate(this.OnEndUUP);
            }
            if ((this.onUUPCompletedDelegate == null)) {
                this.onUUPCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUUPCompleted);
            }
            base.InvokeAsync(this.onBeginUUPDelegate, new object[] {
                        tk,
                        up}, this.onEndUUPDelegate, this.onUUPCompletedDelegate, userState);
        }
        
        public imgcmpgrdpvaluesTableimgcmpgrdpvaluesRow[] GUGRDP(string tk) {
            return base.Channel.GUGRDP(tk);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGUGRDP(string tk, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGUGRDP(tk, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public imgcmpgrdpvaluesTableimgcmpgrdpvaluesRow[] EndGUGRDP(System.IAsyncResult result) {
            return base.Channel.EndGUGRDP(result);
        }
        
        private System.IAsyncResult OnBeginGUGRDP(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGUGRDP(((string)(inValues[0])), callback, asyncState);
        }
        
        private object[] OnEndGUGRDP(System.IAsyncResult result) {
            imgcmpgrdpvaluesTableimgcmpgrdpvaluesRow[] retVal = base.Channel.EndGUGRDP(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGUGRDPCompleted(object state) {
            if ((this.gugrdpCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.gugrdpCompletedHandler(this, new GUGRDPCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GUGRDPAsync(string tk) {
            this.GUGRDPAsync(tk, null);
        }
        
        public void GUGRDPAsync(string tk, object userState) {
            if ((this.onBeginGUGRDPDelegate == null)) {
                this.onBeginGUGRDPDelegate = new BeginOperationDelegate(this.OnBeginGUGRDP);
            }
            if ((this.onEndGUGRDPDelegate == null)) {
                this.onEndGUGRDPDelegate = new EndOperationDelegate(this.OnEndGUGRDP);
            }
            if ((this.onGUGRDPCompletedDelegate == null)) {
                this.onGUGRDPCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGUGRDPCompleted);
            }
            base.InvokeAsync(this.onBeginGUGRDPDelegate, new object[] {
                        tk}, this.onEndGUGRDPDelegate, this.onGUGRDPCompletedDelegate, userState);
        }
        
        public bool UUGRDP(string tk, int id) {
            return base.Channel.UUGRDP(tk, id);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUUGRDP(string tk, int id, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUUGRDP(tk, id, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndUUGRDP(System.IAsyncResult result) {
            return base.Channel.EndUUGRDP(result);
        }
        
        private System.IAsyncResult OnBeginUUGRDP(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUUGRDP(((string)(inValues[0])), ((int)(inValues[1])), callback, asyncState);
        }
        
        private object[] OnEndUUGRDP(System.IAsyncResult result) {
            bool retVal = base.Channel.EndUUGRDP(result);
            return new object[] {
                    retVal};
        }
        
        private void OnUUGRDPCompleted(object state) {
            if ((this.uugrdpCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.uugrdpCompletedHandler(this, new UUGRDPCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UUGRDPAsync(string tk, int id) {
            this.UUGRDPAsync(tk, id, null);
        }
        
        public void UUGRDPAsync(string tk, int id, object userState) {
            if ((this.onBeginUUGRDPDelegate == null)) {
                this.onBeginUUGRDPDelegate = new BeginOperationDelegate(this.OnBeginUUGRDP);
            }
            if ((this.onEndUUGRDPDelegate == null)) {
                this.onEndUUGRDPDelegate = new EndOperationDelegate(this.OnEndUUGRDP);
            }
            if ((this.onUUGRDPCompletedDelegate == null)) {
                this.onUUGRDPCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUUGRDPCompleted);
            }
            base.InvokeAsync(this.onBeginUUGRDPDelegate, new object[] {
                        tk,
                        id}, this.onEndUUGRDPDelegate, this.onUUGRDPCompletedDelegate, userState);
        }
    }
}
