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
using System.Threading;
using CyraNia.Imaging;
using CyraNia.Imaging.Contracts;
using CyraNia.WS.Imaging;
using Xunit;
using static CyraNia.Tests.Engine.ImageManagerTests;

namespace CyraNia.Tests.Service
{
    /// <summary>
    /// The imaging service (058) as its host drives it: the host calls an operation with the client's
    /// message and the calling client's callback channel in the operation context, and the service answers
    /// through that channel. The service starts ASP.NET's hosting environment (it reads the application
    /// path), which under Mono, outside an ASP.NET host, takes over the process's configuration; so it runs
    /// in an application domain of its own, as in its host, and each test runs its steps there. There the
    /// licence client finds no licence server and ApplicationSecurity grants nothing: InitiateDuplex starts
    /// no session. The other operations are called for a session as a granted InitiateDuplex registers it
    /// (its manager, identifier and callback channel).
    /// </summary>
    public class ImageManagerServiceTests : IClassFixture<ImageManagerServiceTests.Site>
    {
        public sealed class Site
        {
            public readonly ServiceSteps Steps;

            public Site()
            {
                AppDomain domain = AppDomain.CreateDomain("ImageManagerService", null, AppDomain.CurrentDomain.SetupInformation);
                Steps = (ServiceSteps)domain.CreateInstanceAndUnwrap(typeof(ServiceSteps).Assembly.FullName, typeof(ServiceSteps).FullName);
            }
        }

        readonly Site site;

        public ImageManagerServiceTests(Site site)
        {
            this.site = site;
        }

        [Fact]
        public void InitiateDuplex_RefusesTheClientWhileTheServerHasNoLicence_AndStartsNoSession()
        {
            Assert.Null(site.Steps.Run(nameof(ServiceSteps.Refusal)));
        }

        [Fact]
        public void LoadImage_SendsTheImage_AndLoadImagePage_ThePageTheClientShows()
        {
            Assert.Null(site.Steps.Run(nameof(ServiceSteps.LoadAndShow)));
        }

        [Fact]
        public void AFilterSendsTheChangedPage_AndSaveImageTheSavedImage()
        {
            Assert.Null(site.Steps.Run(nameof(ServiceSteps.FilterAndSave)));
        }

        [Fact]
        public void APageTheImageDoesNotHaveIsAnsweredWithTheServiceErrorMessage()
        {
            Assert.Null(site.Steps.Run(nameof(ServiceSteps.MissingPage)));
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

        /// <summary>
        /// The session a granted InitiateDuplex registers: the client's manager (made as InitiateDuplex
        /// makes it), its identifier and its callback channel.
        /// </summary>
        static ClientChannel Session(ImageManagerService service, string id)
        {
            ClientChannel channel = new ClientChannel();
            ICServiceClient client = new ICServiceClient(60);
            client.ImageManager = new ICImageManager(service, "licence", "DorroZaInfo", false);
            client.ImageManager.ImageManagerIdentifier = id;
            client.CallingIdentifier = id;
            client.LocalClient = channel.Client;
            lock (Sessions) Sessions[id] = client;
            return channel;
        }

        static Bitmap Picture(byte[] png)
        {
            return new Bitmap(new MemoryStream(png));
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
        }

        public void LoadAndShow()
        {
            ImageManagerService service = new ImageManagerService();
            ClientChannel channel = Session(service, "load");
            Bitmap page = Filled(40, 20, Color.White);
            page.SetPixel(3, 2, Color.Red);
            MessageData load = Data("load");
            load.LoadImage = Png(page);
            service.LoadImage(Request(load));

            MessageData loaded = channel.WaitFor(r => r.ImageEvent == MessageData.ImageEventType.ImageLoaded);
            Assert.Equal(1, loaded.PageCount);
            Assert.Equal(40, loaded.ImageObject.ImagePages[0].ImagePageProperties.Width);

            service.LoadImagePage(Request(Data("load", 0)));
            MessageData shown = channel.WaitFor(r => r.ImageEvent == MessageData.ImageEventType.PageNavigated);
            using (Bitmap picture = Picture(shown.ImagePage.PageConversionStream))
            {
                Assert.Equal(new Size(40, 20), picture.Size);
                Assert.Equal(Color.Red.ToArgb(), picture.GetPixel(3, 2).ToArgb());
            }
        }

        public void FilterAndSave()
        {
            ImageManagerService service = new ImageManagerService();
            ClientChannel channel = Session(service, "filter");
            MessageData load = Data("filter");
            load.LoadImage = Png(Filled(16, 8, Color.White));
            service.LoadImage(Request(load));
            channel.WaitFor(r => r.ImageEvent == MessageData.ImageEventType.ImageLoaded);

            MessageData invert = Data("filter", 0);
            invert.SelectionRectangle = null;
            service.FilterInvert(Request(invert));
            MessageData changed = channel.WaitFor(r => r.ImageEvent == MessageData.ImageEventType.PageChanged);
            Assert.True(changed.ErrorStatus);
            Assert.NotNull(changed.ImagePage.PageConversionStream);

            MessageData save = Data("filter");
            save.OutputValues = new ICOutputValues { ImageFilename = "saved.png", ImageFormat = (int)CyraNia.Shared.Common.ICImageOutputFormat.PNG, PageOptions = (int)ICImageSavePageOptions.All, PageRange = new List<int>() };
            service.SaveImage(Request(save));
            MessageData saved = channel.WaitFor(r => r.OutputValues != null && r.OutputValues.SaveFinished);
            Assert.True(saved.ErrorStatus);
            using (Bitmap picture = Picture(saved.OutputValues.ImageOutput))
            {
                Assert.Equal(new Size(16, 8), picture.Size);
                Assert.Equal(Color.Black.ToArgb(), picture.GetPixel(5, 5).ToArgb());
            }
        }

        public void MissingPage()
        {
            ImageManagerService service = new ImageManagerService();
            ClientChannel channel = Session(service, "nopage");
            MessageData load = Data("nopage");
            load.LoadImage = Png(Filled(8, 8, Color.White));
            service.LoadImage(Request(load));
            channel.WaitFor(r => r.ImageEvent == MessageData.ImageEventType.ImageLoaded);

            service.LoadImagePage(Request(Data("nopage", 5)));
            MessageData error = channel.WaitFor(r => r.ResponseInformationType == MessageData.InformationType.ErrorInformation);
            Assert.False(error.ErrorStatus);
            Assert.Contains("The page 5 is not in the image (1 pages).", error.ErrorMessage);
            Assert.DoesNotContain(channel.Replies, r => r.ImageEvent == MessageData.ImageEventType.PageNavigated);
        }
    }
}
