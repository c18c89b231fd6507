using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Threading;
using CyraNia.Imaging;
using CyraNia.Imaging.Contracts;
using CyraNia.WS.Imaging;
using Xunit;

namespace CyraNia.Tests.Service
{
    /// <summary>
    /// The imaging service (058) as its host drives it: the host calls an operation with the client's
    /// message and the calling client's callback channel in the operation context, and the service answers
    /// through that channel. The service starts ASP.NET's hosting environment (it reads the application
    /// path), which under Mono, outside an ASP.NET host, takes over the process's configuration; so it runs
    /// in an application domain of its own, as in its host, whose site is the test folder: its web.config
    /// points the licence client at the licence server stand-in of stubs/LicenseServer, run here, which
    /// refuses. ApplicationSecurity then grants nothing: InitiateDuplex starts no session, and the service's
    /// other operations are reached only through such a session.
    /// </summary>
    public class ImageManagerServiceTests : IClassFixture<ImageManagerServiceTests.Site>
    {
        public sealed class Site : IDisposable
        {
            readonly LicenseServer.LicenseServer server = new LicenseServer.LicenseServer(LicenseServer.LicenseServer.ServiceAddress, LicenseServer.LicenseServer.ConnectionPort);
            public readonly ServiceSteps Steps;

            public Site()
            {
                AppDomain domain = AppDomain.CreateDomain("ImageManagerService", null, AppDomain.CurrentDomain.SetupInformation);
                // As Mono's ASP.NET host marks its application domains: System.Web's configuration then reads the site's web.config.
                domain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
                domain.SetData(".appVPath", "/");
                domain.SetData(".:!MonoAspNetHostedApp!:.", "yes");
                Steps = (ServiceSteps)domain.CreateInstanceAndUnwrap(typeof(ServiceSteps).Assembly.FullName, typeof(ServiceSteps).FullName);
            }

            public void Dispose()
            {
                server.Dispose();
            }
        }

        readonly Site site;

        public ImageManagerServiceTests(Site site)
        {
            this.site = site;
        }

        [Fact]
        public void InitiateDuplex_RefusesTheClientWhenTheLicenceServerRefusesTheServer_AndStartsNoSession()
        {
            Assert.Null(site.Steps.Run(nameof(ServiceSteps.Refusal)));
        }

        [Fact]
        public void InitiateDuplex_AnswersEachOfTwoClientsInitiatingAtOnceOnItsOwnChannel()
        {
            Assert.Null(site.Steps.Run(nameof(ServiceSteps.TwoClients)));
        }

    }

    /// <summary>
    /// The tests' steps, in the service's application domain; Run gives back a failure's text.
    /// </summary>
    public sealed class ServiceSteps : MarshalByRefObject
    {
        public string Run(string step)
        {
            try
            {
                GetType().GetMethod(step).Invoke(this, null);
                return null;
            }
            catch (TargetInvocationException e)
            {
                return e.InnerException.ToString();
            }
        }

        /// <summary>
        /// The calling client's callback channel: keeps the body of each message the service sends.
        /// </summary>
        sealed class ClientChannel : RealProxy, IRemotingTypeInfo
        {
            public readonly List<MessageData> Replies = new List<MessageData>();
            public int Acknowledgements;

            public ClientChannel() : base(typeof(IImageManagerClient)) { }

            public string TypeName { get; set; }

            public bool CanCastTo(Type fromType, object o)
            {
                return fromType == typeof(IImageManagerClient) || fromType == typeof(IContextChannel);
            }

            public override IMessage Invoke(IMessage msg)
            {
                IMethodCallMessage call = (IMethodCallMessage)msg;
                if (call.MethodName == "BeginReceive")
                {
                    Message message = (Message)call.Args[0];
                    lock (Replies)
                    {
                        if (message.Headers.FindHeader("TimeStamp", string.Empty) >= 0) Acknowledgements++;
                        else Replies.Add(message.GetBody<MessageData>());
                        Monitor.PulseAll(Replies);
                    }
                }
                return new ReturnMessage(null, null, 0, call.LogicalCallContext, call);
            }

            public IImageManagerClient Client
            {
                get { return (IImageManagerClient)GetTransparentProxy(); }
            }

            public MessageData WaitFor(Func<MessageData, bool> match)
            {
                lock (Replies)
                {
                    DateTime end = DateTime.Now.AddSeconds(20);
                    MessageData found;
                    while ((found = Replies.FirstOrDefault(match)) == null && DateTime.Now < end) Monitor.Wait(Replies, 200);
                    Assert.True(found != null, "no such reply; replies: " + string.Join(" | ", Replies.Select(r => r.ImageEvent + "/" + r.ResponseInformationType + "/" + r.ErrorMessage)));
                    return found;
                }
            }
        }

        static Message Request(MessageData data)
        {
            return Message.CreateMessage(MessageVersion.Soap12WSAddressing10, "Request", data, new DataContractSerializer(typeof(MessageData)));
        }

        static MessageData Data(string id, int page = 0)
        {
            return new MessageData { SecurityValues = new ICSecurityValues { CallingIdentifier = id, DigitalLicense = "licence" }, SelectedPage = page };
        }

        static Dictionary<string, object> Sessions
        {
            get { return (Dictionary<string, object>)typeof(ImageManagerService).GetField("activeClients", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null); }
        }

        public void Refusal()
        {
            ClientChannel channel = new ClientChannel();
            OperationContext.Current = new OperationContext((IContextChannel)channel.GetTransparentProxy());
            try
            {
                MessageData data = Data("refused");
                data.ImageInitialization = MessageData.ImageInitializeType.CreateImage;
                new ImageManagerService().InitiateDuplex(Request(data));
            }
            finally
            {
                OperationContext.Current = null;
            }

            MessageData refusal = channel.WaitFor(r => r.ResponseInformationType == MessageData.InformationType.ErrorInformation);
            Assert.Equal("Service Has License issues.", refusal.ErrorMessage);
            Assert.False(refusal.ErrorStatus);
            Assert.Equal(1, channel.Acknowledgements);
            Assert.Single(channel.Replies);
            Assert.False(Sessions.ContainsKey("refused"));
            // The refusal is the licence server's: it answered each of the service's licence checks.
            Assert.NotEmpty(LicenceAnswers.Received);
            Assert.All(LicenceAnswers.Received, answer => Assert.Contains("Not licensed: the licence server grants no licence", answer));
        }

        public void TwoClients()
        {
            ClientChannel first = new ClientChannel(), second = new ClientChannel();
            ImageManagerService firstService = new ImageManagerService(), secondService = new ImageManagerService();
            // The second client, with no licence, initiates its session while the first client's licence is checked.
            LicenceAnswers.Answered = () =>
            {
                OperationContext current = OperationContext.Current;
                OperationContext.Current = new OperationContext((IContextChannel)second.GetTransparentProxy());
                try
                {
                    secondService.InitiateDuplex(Request(new MessageData { SecurityValues = new ICSecurityValues { CallingIdentifier = "second" } }));
                }
                finally
                {
                    OperationContext.Current = current;
                }
            };
            OperationContext.Current = new OperationContext((IContextChannel)first.GetTransparentProxy());
            try
            {
                firstService.InitiateDuplex(Request(Data("first")));
            }
            finally
            {
                OperationContext.Current = null;
                LicenceAnswers.Answered = null;
            }

            foreach (ClientChannel channel in new[] { first, second })
            {
                Assert.Equal("Service Has License issues.", channel.WaitFor(r => r.ResponseInformationType == MessageData.InformationType.ErrorInformation).ErrorMessage);
                Assert.Single(channel.Replies);
                Assert.Equal(1, channel.Acknowledgements);
            }
        }

    }

    /// <summary>
    /// Keeps each answer the service's licence client receives (web.config adds it to the licence endpoint).
    /// </summary>
    public sealed class LicenceAnswers : BehaviorExtensionElement, IEndpointBehavior, IClientMessageInspector
    {
        public static readonly List<string> Received = new List<string>();
        /// <summary>Run once, at the next answer.</summary>
        public static Action Answered;

        public override Type BehaviorType
        {
            get { return typeof(LicenceAnswers); }
        }

        protected override object CreateBehavior()
        {
            return new LicenceAnswers();
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            clientRuntime.MessageInspectors.Add(this);
        }

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
            MessageBuffer buffer = reply.CreateBufferedCopy(int.MaxValue);
            reply = buffer.CreateMessage();
            lock (Received) Received.Add(buffer.CreateMessage().ToString());
            Action answered = Answered;
            Answered = null;
            if (answered != null) answered();
        }

        public object BeforeSendRequest(ref Message request, IClientChannel channel) { return null; }
        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }
        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher) { }
        public void Validate(ServiceEndpoint endpoint) { }
    }
}
