// Stand-in for the server side of Silverlight's polling-duplex binding (the SDK's server
// System.ServiceModel.PollingDuplex assembly, which no registry serves): the binding settings that
// 058's ImageManagerServiceHost gives it. They are kept and handed to the HTTP transport of the
// binding elements; it does not poll, so Mono cannot host a polling-duplex endpoint with it.
using System.ServiceModel.Channels;
using System.Xml;

namespace System.ServiceModel
{
    public partial class PollingDuplexHttpBinding
    {
        public TransferMode TransferMode { get; set; } = TransferMode.Buffered;

        public XmlDictionaryReaderQuotas ReaderQuotas { get; set; } = new XmlDictionaryReaderQuotas();

        public HostNameComparisonMode HostNameComparisonMode { get; set; } = HostNameComparisonMode.StrongWildcard;

        public long MaxBufferPoolSize { get; set; } = 524288;
    }
}
