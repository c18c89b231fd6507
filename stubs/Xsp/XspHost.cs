// Stand-in for xsp4's start-up part: Debian's xsp4 (mono-xsp4 4.2) stops at once on Mono 6.8, as
// its Server, ConfigurationManager and XSPWebSource classes and its worker's request step name
// the TLS types that Mono 6 removed from Mono.Security. This program takes xsp4's options
// (--address, --port, --root, --applications, --nonstop) and serves plain HTTP with the rest of
// xsp itself: its ApplicationServer, application host, request broker, worker and worker
// request (Mono.WebServer2.dll and xsp4.exe from mono-xsp4, in the GAC); only the listening
// socket and the step that hands a read request to the application host are its own.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using Mono.WebServer;

namespace XspHost
{
    static class Program
    {
        static int Main(string[] args)
        {
            IPAddress address = IPAddress.Any;
            int port = 8080;
            string root = Directory.GetCurrentDirectory(), applications = "/:.";
            bool nonstop = false;
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--address": address = IPAddress.Parse(args[++i]); break;
                    case "--port": port = int.Parse(args[++i]); break;
                    case "--root": root = Path.GetFullPath(args[++i]); break;
                    case "--applications": applications = args[++i]; break;
                    case "--nonstop": nonstop = true; break;
                    default: Console.Error.WriteLine("Unknown option: " + args[i]); return 1;
                }
            }
            // As xsp4: the applications' paths are taken from the root directory.
            Directory.SetCurrentDirectory(root);
            ApplicationServer server = new ApplicationServer(new PlainWebSource(new IPEndPoint(address, port)), root);
            server.AddApplicationsFromCommandLine(applications);
            if (!server.Start(true, 500))
                return 2;
            Console.WriteLine("Listening on address: {0}", address);
            Console.WriteLine("Root directory: {0}", root);
            Console.WriteLine("Listening on port: {0}", port);
            if (nonstop)
                Thread.Sleep(Timeout.Infinite);
            Console.WriteLine("Hit Return to stop the server.");
            Console.ReadLine();
            server.Stop();
            return 0;
        }
    }

    /// <summary>
    /// xsp's web source without TLS: a plain listening socket, xsp's application host and broker.
    /// </summary>
    class PlainWebSource : WebSource
    {
        readonly IPEndPoint m_EndPoint;

        public PlainWebSource(IPEndPoint EndPoint)
        {
            m_EndPoint = EndPoint;
        }

        public override Socket CreateSocket()
        {
            Socket socket = new Socket(m_EndPoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            socket.Bind(m_EndPoint);
            return socket;
        }

        public override Worker CreateWorker(Socket client, ApplicationServer server)
        {
            return new PlainWorker(client, server);
        }

        public override Type GetApplicationHostType()
        {
            return typeof(XSPApplicationHost);
        }

        public override IRequestBroker CreateRequestBroker()
        {
            return new XSPRequestBroker();
        }
    }

    /// <summary>
    /// Reads a request and hands it to the application's host. Reading, writing and closing go to
    /// an xsp worker (the type xsp's request broker expects), set up without its TLS constructor.
    /// </summary>
    class PlainWorker : Worker
    {
        static readonly Type s_XspWorker = typeof(XSPApplicationHost).Assembly.GetType("Mono.WebServer.XSP.XSPWorker");
        readonly Worker m_Worker;
        readonly Socket m_Socket;
        readonly ApplicationServer m_Server;
        readonly Stream m_Stream;

        public PlainWorker(Socket client, ApplicationServer server)
        {
            m_Socket = client;
            m_Server = server;
            m_Stream = new LingeringNetworkStream(client, false);
            m_Worker = (Worker)FormatterServices.GetUninitializedObject(s_XspWorker);
            Set("server", server);
            Set("netStream", m_Stream);
            Set("stream", m_Stream);
            Set("sock", client);
            Set("remoteEP", client.RemoteEndPoint);
            Set("localEP", client.LocalEndPoint);
            Set("requestId", -1);
        }

        void Set(string field, object value)
        {
            s_XspWorker.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(m_Worker, value);
        }

        public override bool IsAsync
        {
            get { return false; }
        }

        public override void SetReuseCount(int reuses)
        {
            m_Worker.SetReuseCount(reuses);
        }

        public override int GetRemainingReuses()
        {
            return m_Worker.GetRemainingReuses();
        }

        public override void Run(object state)
        {
            InitialWorkerRequest initial = new InitialWorkerRequest(m_Stream);
            try
            {
                byte[] buffer = InitialWorkerRequest.AllocateBuffer();
                initial.SetBuffer(buffer, m_Stream.Read(buffer, 0, buffer.Length));
                initial.ReadRequestData();
                RequestData request = initial.RequestData;
                initial.FreeBuffer();

                IPEndPoint local = (IPEndPoint)m_Socket.LocalEndPoint;
                VPathToHost application = m_Server.GetApplicationForPath(null, local.Port, request.Path, true);
                XSPApplicationHost host = application != null ? (XSPApplicationHost)application.AppHost : null;
                if (host == null)
                {
                    byte[] notFound = HttpErrors.NotFound(request.Path);
                    Write(notFound, 0, notFound.Length);
                    Close();
                    return;
                }
                XSPRequestBroker broker = (XSPRequestBroker)application.RequestBroker;
                int requestId = broker.RegisterRequest(m_Worker);
                Set("broker", broker);
                Set("requestId", requestId);
                string redirect;
                application.Redirect(request.Path, out redirect);
                host.ProcessRequest(requestId, local, (IPEndPoint)m_Socket.RemoteEndPoint, request.Verb, request.Path,
                    request.QueryString, request.Protocol, request.InputBuffer, redirect, m_Socket.Handle, null);
            }
            catch (Exception ex)
            {
                if (!(ex is IOException) && initial.GotSomeInput)
                    Console.Error.WriteLine(ex);
                try { Close(); } catch { }
            }
        }

        public override int Read(byte[] buffer, int position, int size)
        {
            return m_Worker.Read(buffer, position, size);
        }

        public override void Write(byte[] buffer, int position, int size)
        {
            m_Worker.Write(buffer, position, size);
        }

        public override void Close()
        {
            m_Worker.Close();
        }

        public override void Flush()
        {
            m_Worker.Flush();
        }

        public override bool IsConnected()
        {
            return m_Worker.IsConnected();
        }
    }
}
