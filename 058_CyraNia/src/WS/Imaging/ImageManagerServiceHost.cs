/*
 * Service host that, during runtime initialization, adds a single polling-duplex endpoint for the
 * image manager service with message size and reader limits raised to Int32.MaxValue. The endpoint
 * uses transport security only when the first address passed in has the scheme matched against
 * Constants.ws_protocol_https.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace CyraNia.WS.Imaging
{
    sealed class ImageManagerServiceHost : ServiceHost
    {
        private Uri baseAddress;

        public ImageManagerServiceHost(params Uri[] addresses)
            : base(typeof(ImageManagerService), addresses)
        {
            // Only the first address decides the security mode; calling with no addresses throws
            // IndexOutOfRangeException here.
            this.baseAddress = addresses[0];
        }

        protected override void InitializeRuntime()
        {
            System.Xml.XmlDictionaryReaderQuotas quotas = new System.Xml.XmlDictionaryReaderQuotas();
            quotas.MaxDepth = Int32.MaxValue;
            quotas.MaxStringContentLength = Int32.MaxValue;
            quotas.MaxArrayLength = Int32.MaxValue;
            quotas.MaxBytesPerRead = Int32.MaxValue;
            quotas.MaxNameTableCharCount = Int32.MaxValue;

            PollingDuplexHttpBinding binding = new PollingDuplexHttpBinding();
            binding.MaxReceivedMessageSize = Int32.MaxValue;
            binding.MaxBufferSize = Int32.MaxValue;
            binding.TransferMode = System.ServiceModel.TransferMode.Buffered;
            binding.ReaderQuotas = quotas;
            binding.HostNameComparisonMode = System.ServiceModel.HostNameComparisonMode.StrongWildcard;
            binding.MaxBufferPoolSize = 524288;

            BinaryMessageEncodingBindingElement binElement = new BinaryMessageEncodingBindingElement();
            binElement.MaxSessionSize = Int32.MaxValue;

            binding.CreateBindingElements().Add(binElement);
            if (this.baseAddress != null)
            {
                // Lowercasing makes the scheme comparison case-insensitive; for any other scheme
                // the binding keeps its default security mode.
                if (this.baseAddress.Scheme.ToLower() == Constants.ws_protocol_https)
                {
                    binding.Security.Mode = PollingDuplexHttpSecurityMode.Transport;
                }
            }

            // The empty relative address makes the endpoint listen at the base address itself; it
            // is added before base.InitializeRuntime so the runtime built there includes it.
            this.AddServiceEndpoint(typeof(IImageManagerService), binding, string.Empty);
            base.InitializeRuntime();
        }
    }
}
