// Stand-in for Silverlight's System.ServiceModel.PollingDuplex assembly (PollingDuplexHttpBinding),
// which no registry serves. It holds only what CyraNia.Imaging's PushDataReceiver calls: the
// security mode, the message size caps and the binding elements, which are a plain HTTP(S)
// transport carrying those caps. It does not poll, so no duplex session channel can be built
// over it: the Silverlight push client is compiled here, not run (shared/BUILD.md).
using System.ServiceModel.Channels;

namespace System.ServiceModel
{
    public enum PollingDuplexHttpSecurityMode
    {
        None,
        Transport
    }

    public sealed class PollingDuplexHttpSecurity
    {
        public PollingDuplexHttpSecurityMode Mode { get; set; }
    }

    public partial class PollingDuplexHttpBinding : Binding
    {
        private readonly PollingDuplexHttpSecurity security = new PollingDuplexHttpSecurity();

        public PollingDuplexHttpSecurity Security
        {
            get { return this.security; }
        }

        public long MaxReceivedMessageSize { get; set; } = 65536;

        public int MaxBufferSize { get; set; } = 65536;

        public override string Scheme
        {
            get { return this.security.Mode == PollingDuplexHttpSecurityMode.Transport ? "https" : "http"; }
        }

        public override BindingElementCollection CreateBindingElements()
        {
            HttpTransportBindingElement transport = this.security.Mode == PollingDuplexHttpSecurityMode.Transport
                ? new HttpsTransportBindingElement()
                : new HttpTransportBindingElement();
            transport.MaxReceivedMessageSize = this.MaxReceivedMessageSize;
            transport.MaxBufferSize = this.MaxBufferSize;
            return new BindingElementCollection(new BindingElement[] { transport });
        }
    }
}
