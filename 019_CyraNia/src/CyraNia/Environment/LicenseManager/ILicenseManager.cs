using System;
using System.CodeDom.Compiler;
using System.ServiceModel;
using global::LicenseManager;

namespace CyraNia.Environment.LicenseManager
{
	[ServiceContract(ConfigurationName = "LicenseManager.ILicenseManager")]
	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	public interface ILicenseManager
	{
		[OperationContract(Action = "http://tempuri.org/ILicenseManager/TestService", ReplyAction = "http://tempuri.org/ILicenseManager/TestServiceResponse")]
		bool TestService();

		[OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ILicenseManager/TestService", ReplyAction = "http://tempuri.org/ILicenseManager/TestServiceResponse")]
		IAsyncResult BeginTestService(AsyncCallback callback, object asyncState);

		bool EndTestService(IAsyncResult result);

		[OperationContract(Action = "http://tempuri.org/ILicenseManager/VEL", ReplyAction = "http://tempuri.org/ILicenseManager/VELResponse")]
		LicenseMessage VEL(LicenseMessage LM);

		[OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ILicenseManager/VEL", ReplyAction = "http://tempuri.org/ILicenseManager/VELResponse")]
		IAsyncResult BeginVEL(LicenseMessage LM, AsyncCallback callback, object asyncState);

		LicenseMessage EndVEL(IAsyncResult result);

		[OperationContract(Action = "http://tempuri.org/ILicenseManager/VAL", ReplyAction = "http://tempuri.org/ILicenseManager/VALResponse")]
		LicenseMessage VAL(LicenseMessage LM);

		[OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ILicenseManager/VAL", ReplyAction = "http://tempuri.org/ILicenseManager/VALResponse")]
		IAsyncResult BeginVAL(LicenseMessage LM, AsyncCallback callback, object asyncState);

		LicenseMessage EndVAL(IAsyncResult result);

		[OperationContract(Action = "http://tempuri.org/ILicenseManager/UVAL", ReplyAction = "http://tempuri.org/ILicenseManager/UVALResponse")]
		LicenseMessage UVAL(LicenseMessage LM);

		[OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ILicenseManager/UVAL", ReplyAction = "http://tempuri.org/ILicenseManager/UVALResponse")]
		IAsyncResult BeginUVAL(LicenseMessage LM, AsyncCallback callback, object asyncState);

		LicenseMessage EndUVAL(IAsyncResult result);

		[OperationContract(Action = "http://tempuri.org/ILicenseManager/IR", ReplyAction = "http://tempuri.org/ILicenseManager/IRResponse")]
		LicenseMessage IR(LicenseMessage LM);

		[OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ILicenseManager/IR", ReplyAction = "http://tempuri.org/ILicenseManager/IRResponse")]
		IAsyncResult BeginIR(LicenseMessage LM, AsyncCallback callback, object asyncState);

		LicenseMessage EndIR(IAsyncResult result);

		[OperationContract(Action = "http://tempuri.org/ILicenseManager/ISR", ReplyAction = "http://tempuri.org/ILicenseManager/ISRResponse")]
		LicenseMessage ISR(LicenseMessage LM);

		[OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ILicenseManager/ISR", ReplyAction = "http://tempuri.org/ILicenseManager/ISRResponse")]
		IAsyncResult BeginISR(LicenseMessage LM, AsyncCallback callback, object asyncState);

		LicenseMessage EndISR(IAsyncResult result);

		[OperationContract(Action = "http://tempuri.org/ILicenseManager/IEL", ReplyAction = "http://tempuri.org/ILicenseManager/IELResponse")]
		void IEL(TraceItems TI);

		[OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ILicenseManager/IEL", ReplyAction = "http://tempuri.org/ILicenseManager/IELResponse")]
		IAsyncResult BeginIEL(TraceItems TI, AsyncCallback callback, object asyncState);

		void EndIEL(IAsyncResult result);

		[OperationContract(Action = "http://tempuri.org/ILicenseManager/GUSR", ReplyAction = "http://tempuri.org/ILicenseManager/GUSRResponse")]
		Users[] GUSR(string tk, string v);

		[OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ILicenseManager/GUSR", ReplyAction = "http://tempuri.org/ILicenseManager/GUSRResponse")]
		IAsyncResult BeginGUSR(string tk, string v, AsyncCallback callback, object asyncState);

		Users[] EndGUSR(IAsyncResult result);

		[OperationContract(Action = "http://tempuri.org/ILicenseManager/GUP", ReplyAction = "http://tempuri.org/ILicenseManager/GUPResponse")]
		UserLicenses[] GUP(string tk);

		[OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ILicenseManager/GUP", ReplyAction = "http://tempuri.org/ILicenseManager/GUPResponse")]
		IAsyncResult BeginGUP(string tk, AsyncCallback callback, object asyncState);

		UserLicenses[] EndGUP(IAsyncResult result);

		[OperationContract(Action = "http://tempuri.org/ILicenseManager/UUP", ReplyAction = "http://tempuri.org/ILicenseManager/UUPResponse")]
		bool UUP(string tk, UserLicenses[] up);

		[OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ILicenseManager/UUP", ReplyAction = "http://tempuri.org/ILicenseManager/UUPResponse")]
		IAsyncResult BeginUUP(string tk, UserLicenses[] up, AsyncCallback callback, object asyncState);

		bool EndUUP(IAsyncResult result);

		[OperationContract(Action = "http://tempuri.org/ILicenseManager/GUGRDP", ReplyAction = "http://tempuri.org/ILicenseManager/GUGRDPResponse")]
		imgcmpgrdpvaluesTableimgcmpgrdpvaluesRow[] GUGRDP(string tk);

		[OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ILicenseManager/GUGRDP", ReplyAction = "http://tempuri.org/ILicenseManager/GUGRDPResponse")]
		IAsyncResult BeginGUGRDP(string tk, AsyncCallback callback, object asyncState);

		imgcmpgrdpvaluesTableimgcmpgrdpvaluesRow[] EndGUGRDP(IAsyncResult result);

		[OperationContract(Action = "http://tempuri.org/ILicenseManager/UUGRDP", ReplyAction = "http://tempuri.org/ILicenseManager/UUGRDPResponse")]
		bool UUGRDP(string tk, int id);

		[OperationContract(AsyncPattern = true, Action = "http://tempuri.org/ILicenseManager/UUGRDP", ReplyAction = "http://tempuri.org/ILicenseManager/UUGRDPResponse")]
		IAsyncResult BeginUUGRDP(string tk, int id, AsyncCallback callback, object asyncState);

		bool EndUUGRDP(IAsyncResult result);
	}
}
