namespace CyraNia.Resources.LicenseManager {
    using System.Diagnostics;
    using System.ServiceModel;
    using System;
    using System.ComponentModel;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class wsLicenseManagerSoapClient : System.ServiceModel.ClientBase<wsLicenseManagerSoap>, wsLicenseManagerSoap {
        
        private BeginOperationDelegate onBeginTestServiceDelegate;
        
        private EndOperationDelegate onEndTestServiceDelegate;
        
        private System.Threading.SendOrPostCallback onTestServiceCompletedDelegate;
        
        private BeginOperationDelegate onBeginVELDelegate;
        
        private EndOperationDelegate onEndVELDelegate;
        
        private System.Threading.SendOrPostCallback onVELCompletedDelegate;
        
        private BeginOperationDelegate onBeginVALDelegate;
        
        private EndOperationDelegate onEndVALDelegate;
        
        private System.Threading.SendOrPostCallback onVALCompletedDelegate;
        
        private BeginOperationDelegate onBeginIRDelegate;
        
        private EndOperationDelegate onEndIRDelegate;
        
        private System.Threading.SendOrPostCallback onIRCompletedDelegate;
        
        private BeginOperationDelegate onBeginISRDelegate;
        
        private EndOperationDelegate onEndISRDelegate;
        
        private System.Threading.SendOrPostCallback onISRCompletedDelegate;
        
        public event System.EventHandler<TestServiceCompletedEventArgs> TestServiceCompleted;

        public event System.EventHandler<VELCompletedEventArgs> VELCompleted;

        public event System.EventHandler<VALCompletedEventArgs> VALCompleted;

        public event System.EventHandler<IRCompletedEventArgs> IRCompleted;

        public event System.EventHandler<ISRCompletedEventArgs> ISRCompleted;

        public wsLicenseManagerSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        public bool TestService() {
        return base.Channel.TestService();
}

[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTestService(System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginTestService(callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndTestService(System.IAsyncResult result)
        {
            return base.Channel.EndTestService(result);
        }
        
        private System.IAsyncResult OnBeginTestService(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginTestService(callback, asyncState);
        }
        
        private object[] OnEndTestService(System.IAsyncResult result)
        {
            bool retVal = this.EndTestService(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTestServiceCompleted(object state)
        {
            if ((this.TestServiceCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.TestServiceCompleted(this, new TestServiceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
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

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CyraNia.Resources.LicenseManager.VELResponse CyraNia.Resources.LicenseManager.wsLicenseManagerSoap.VEL(CyraNia.Resources.LicenseManager.VELRequest request) {
            return base.Channel.VEL(request);
        }
        
        public int VEL(string P, string C, string M, string CK, string RK, string RL) {
            CyraNia.Resources.LicenseManager.VELRequest inValue = new CyraNia.Resources.LicenseManager.VELRequest();
            inValue.Body = new CyraNia.Resources.LicenseManager.VELRequestBody();
            inValue.Body.P = P;
            inValue.Body.C = C;
            inValue.Body.M = M;
            inValue.Body.CK = CK;
            inValue.Body.RK = RK;
            inValue.Body.RL = RL;
            CyraNia.Resources.LicenseManager.VELResponse retVal = ((CyraNia.Resources.LicenseManager.wsLicenseManagerSoap)(this)).VEL(inValue);
            return retVal.Body.VELResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult CyraNia.Resources.LicenseManager.wsLicenseManagerSoap.BeginVEL(CyraNia.Resources.LicenseManager.VELRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginVEL(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginVEL(string P, string C, string M, string CK, string RK, string RL, System.AsyncCallback callback, object asyncState) {
            CyraNia.Resources.LicenseManager.VELRequest inValue = new CyraNia.Resources.LicenseManager.VELRequest();
            inValue.Body = new CyraNia.Resources.LicenseManager.VELRequestBody();
            inValue.Body.P = P;
            inValue.Body.C = C;
            inValue.Body.M = M;
            inValue.Body.CK = CK;
            inValue.Body.RK = RK;
            inValue.Body.RL = RL;
            return ((CyraNia.Resources.LicenseManager.wsLicenseManagerSoap)(this)).BeginVEL(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CyraNia.Resources.LicenseManager.VELResponse CyraNia.Resources.LicenseManager.wsLicenseManagerSoap.EndVEL(System.IAsyncResult result) {
            return base.Channel.EndVEL(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndVEL(System.IAsyncResult result) {
            CyraNia.Resources.LicenseManager.VELResponse retVal = ((CyraNia.Resources.LicenseManager.wsLicenseManagerSoap)(this)).EndVEL(result);
            return retVal.Body.VELResult;
        }
        
        private System.IAsyncResult OnBeginVEL(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string P = ((string)(inValues[0]));
            string C = ((string)(inValues[1]));
            string M = ((string)(inValues[2]));
            string CK = ((string)(inValues[3]));
            string RK = ((string)(inValues[4]));
            string RL = ((string)(inValues[5]));
            return this.BeginVEL(P, C, M, CK, RK, RL, callback, asyncState);
        }
        
        private object[] OnEndVEL(System.IAsyncResult result) {
            int retVal = this.EndVEL(result);
            return new object[] {
                    retVal};
        }
        
        private void OnVELCompleted(object state) {
            if ((this.VELCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.VELCompleted(this, new VELCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void VELAsync(string P, string C, string M, string CK, string RK, string RL) {
            this.VELAsync(P, C, M, CK, RK, RL, null);
        }
        
        public void VELAsync(string P, string C, string M, string CK, string RK, string RL, object userState) {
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
                        P,
                        C,
                        M,
                        CK,
                        RK,
                        RL}, this.onEndVELDelegate, this.onVELCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CyraNia.Resources.LicenseManager.VALResponse CyraNia.Resources.LicenseManager.wsLicenseManagerSoap.VAL(CyraNia.Resources.LicenseManager.VALRequest request) {
            return base.Channel.VAL(request);
        }
        
        public string VAL(string CK) {
            CyraNia.Resources.LicenseManager.VALRequest inValue = new CyraNia.Resources.LicenseManager.VALRequest();
            inValue.Body = new CyraNia.Resources.LicenseManager.VALRequestBody();
            inValue.Body.CK = CK;
            CyraNia.Resources.LicenseManager.VALResponse retVal = ((CyraNia.Resources.LicenseManager.wsLicenseManagerSoap)(this)).VAL(inValue);
            return retVal.Body.VALResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult CyraNia.Resources.LicenseManager.wsLicenseManagerSoap.BeginVAL(CyraNia.Resources.LicenseManager.VALRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginVAL(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginVAL(string CK, System.AsyncCallback callback, object asyncState) {
            CyraNia.Resources.LicenseManager.VALRequest inValue = new CyraNia.Resources.LicenseManager.VALRequest();
            inValue.Body = new CyraNia.Resources.LicenseManager.VALRequestBody();
            inValue.Body.CK = CK;
            return ((CyraNia.Resources.LicenseManager.wsLicenseManagerSoap)(this)).BeginVAL(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CyraNia.Resources.LicenseManager.VALResponse CyraNia.Resources.LicenseManager.wsLicenseManagerSoap.EndVAL(System.IAsyncResult result) {
            return base.Channel.EndVAL(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndVAL(System.IAsyncResult result) {
            CyraNia.Resources.LicenseManager.VALResponse retVal = ((CyraNia.Resources.LicenseManager.wsLicenseManagerSoap)(this)).EndVAL(result);
            return retVal.Body.VALResult;
        }
        
        private System.IAsyncResult OnBeginVAL(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string CK = ((string)(inValues[0]));
            return this.BeginVAL(CK, callback, asyncState);
        }
        
        private object[] OnEndVAL(System.IAsyncResult result) {
            string retVal = this.EndVAL(result);
            return new object[] {
                    retVal};
        }
        
        private void OnVALCompleted(object state) {
            if ((this.VALCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.VALCompleted(this, new VALCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void VALAsync(string CK) {
            this.VALAsync(CK, null);
        }
        
        public void VALAsync(string CK, object userState) {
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
                        CK}, this.onEndVALDelegate, this.onVALCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CyraNia.Resources.LicenseManager.IRResponse CyraNia.Resources.LicenseManager.wsLicenseManagerSoap.IR(CyraNia.Resources.LicenseManager.IRRequest request) {
            return base.Channel.IR(request);
        }
        
        public bool IR(string P, string C, string M, System.DateTime ED, string RK, string RL) {
            CyraNia.Resources.LicenseManager.IRRequest inValue = new CyraNia.Resources.LicenseManager.IRRequest();
            inValue.Body = new CyraNia.Resources.LicenseManager.IRRequestBody();
            inValue.Body.P = P;
            inValue.Body.C = C;
            inValue.Body.M = M;
            inValue.Body.ED = ED;
            inValue.Body.RK = RK;
            inValue.Body.RL = RL;
            CyraNia.Resources.LicenseManager.IRResponse retVal = ((CyraNia.Resources.LicenseManager.wsLicenseManagerSoap)(this)).IR(inValue);
            return retVal.Body.IRResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult CyraNia.Resources.LicenseManager.wsLicenseManagerSoap.BeginIR(CyraNia.Resources.LicenseManager.IRRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginIR(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginIR(string P, string C, string M, System.DateTime ED, string RK, string RL, System.AsyncCallback callback, object asyncState) {
            CyraNia.Resources.LicenseManager.IRRequest inValue = new CyraNia.Resources.LicenseManager.IRRequest();
            inValue.Body = new CyraNia.Resources.LicenseManager.IRRequestBody();
            inValue.Body.P = P;
            inValue.Body.C = C;
            inValue.Body.M = M;
            inValue.Body.ED = ED;
            inValue.Body.RK = RK;
            inValue.Body.RL = RL;
            return ((CyraNia.Resources.LicenseManager.wsLicenseManagerSoap)(this)).BeginIR(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CyraNia.Resources.LicenseManager.IRResponse CyraNia.Resources.LicenseManager.wsLicenseManagerSoap.EndIR(System.IAsyncResult result) {
            return base.Channel.EndIR(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndIR(System.IAsyncResult result) {
            CyraNia.Resources.LicenseManager.IRResponse retVal = ((CyraNia.Resources.LicenseManager.wsLicenseManagerSoap)(this)).EndIR(result);
            return retVal.Body.IRResult;
        }
        
        private System.IAsyncResult OnBeginIR(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string P = ((string)(inValues[0]));
            string C = ((string)(inValues[1]));
            string M = ((string)(inValues[2]));
            System.DateTime ED = ((System.DateTime)(inValues[3]));
            string RK = ((string)(inValues[4]));
            string RL = ((string)(inValues[5]));
            return this.BeginIR(P, C, M, ED, RK, RL, callback, asyncState);
        }
        
        private object[] OnEndIR(System.IAsyncResult result) {
            bool retVal = this.EndIR(result);
            return new object[] {
                    retVal};
        }
        
        private void OnIRCompleted(object state) {
            if ((this.IRCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.IRCompleted(this, new IRCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void IRAsync(string P, string C, string M, System.DateTime ED, string RK, string RL) {
            this.IRAsync(P, C, M, ED, RK, RL, null);
        }
        
        public void IRAsync(string P, string C, string M, System.DateTime ED, string RK, string RL, object userState) {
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
                        P,
                        C,
                        M,
                        ED,
                        RK,
                        RL}, this.onEndIRDelegate, this.onIRCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CyraNia.Resources.LicenseManager.ISRResponse CyraNia.Resources.LicenseManager.wsLicenseManagerSoap.ISR(CyraNia.Resources.LicenseManager.ISRRequest request) {
            return base.Channel.ISR(request);
        }
        
        public bool ISR(string CK, string RK) {
            CyraNia.Resources.LicenseManager.ISRRequest inValue = new CyraNia.Resources.LicenseManager.ISRRequest();
            inValue.Body = new CyraNia.Resources.LicenseManager.ISRRequestBody();
            inValue.Body.CK = CK;
            inValue.Body.RK = RK;
            CyraNia.Resources.LicenseManager.ISRResponse retVal = ((CyraNia.Resources.LicenseManager.wsLicenseManagerSoap)(this)).ISR(inValue);
            return retVal.Body.ISRResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult CyraNia.Resources.LicenseManager.wsLicenseManagerSoap.BeginISR(CyraNia.Resources.LicenseManager.ISRRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginISR(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginISR(string CK, string RK, System.AsyncCallback callback, object asyncState) {
            CyraNia.Resources.LicenseManager.ISRRequest inValue = new CyraNia.Resources.LicenseManager.ISRRequest();
            inValue.Body = new CyraNia.Resources.LicenseManager.ISRRequestBody();
            inValue.Body.CK = CK;
            inValue.Body.RK = RK;
            return ((CyraNia.Resources.LicenseManager.wsLicenseManagerSoap)(this)).BeginISR(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CyraNia.Resources.LicenseManager.ISRResponse CyraNia.Resources.LicenseManager.wsLicenseManagerSoap.EndISR(System.IAsyncResult result) {
            return base.Channel.EndISR(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndISR(System.IAsyncResult result) {
            CyraNia.Resources.LicenseManager.ISRResponse retVal = ((CyraNia.Resources.LicenseManager.wsLicenseManagerSoap)(this)).EndISR(result);
            return retVal.Body.ISRResult;
        }
        
        private System.IAsyncResult OnBeginISR(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string CK = ((string)(inValues[0]));
            string RK = ((string)(inValues[1]));
            return this.BeginISR(CK, RK, callback, asyncState);
        }
        
        private object[] OnEndISR(System.IAsyncResult result) {
            bool retVal = this.EndISR(result);
            return new object[] {
                    retVal};
        }
        
        private void OnISRCompleted(object state) {
            if ((this.ISRCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ISRCompleted(this, new ISRCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ISRAsync(string CK, string RK) {
            this.ISRAsync(CK, RK, null);
        }
        
        public void ISRAsync(string CK, string RK, object userState) {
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
                        CK,
                        RK}, this.onEndISRDelegate, this.onISRCompletedDelegate, userState);
        }
    }
}
