namespace CyraNia.Resources.LicenseManager {
    using System;
    
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.cyrania.net/webservices/", ConfigurationName="LicenseManager.wsLicenseManagerSoap")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface wsLicenseManagerSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.cyrania.net/webservices/TestService", ReplyAction="*")]
        bool TestService();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.cyrania.net/webservices/TestService", ReplyAction="*", AsyncPattern=true)]
        System.IAsyncResult BeginTestService(System.AsyncCallback callback, object asyncState);
        
        bool EndTestService(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.cyrania.net/webservices/VEL", ReplyAction="*")]
        VELResponse VEL(VELRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.cyrania.net/webservices/VEL", ReplyAction="*", AsyncPattern=true)]
        System.IAsyncResult BeginVEL(VELRequest request, System.AsyncCallback callback, object asyncState);
        
        VELResponse EndVEL(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.cyrania.net/webservices/VAL", ReplyAction="*")]
        VALResponse VAL(VALRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.cyrania.net/webservices/VAL", ReplyAction="*", AsyncPattern=true)]
        System.IAsyncResult BeginVAL(VALRequest request, System.AsyncCallback callback, object asyncState);
        
        VALResponse EndVAL(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.cyrania.net/webservices/IR", ReplyAction="*")]
        IRResponse IR(IRRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.cyrania.net/webservices/IR", ReplyAction="*", AsyncPattern=true)]
        System.IAsyncResult BeginIR(IRRequest request, System.AsyncCallback callback, object asyncState);
        
        IRResponse EndIR(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.cyrania.net/webservices/ISR", ReplyAction="*")]
        ISRResponse ISR(ISRRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.cyrania.net/webservices/ISR", ReplyAction="*", AsyncPattern=true)]
        System.IAsyncResult BeginISR(ISRRequest request, System.AsyncCallback callback, object asyncState);
        
        ISRResponse EndISR(System.IAsyncResult result);
    }
}
