// Stand-in for the CyraNia licence server, which cannot be had here: the licence web service that
// CyraNia.Environment's LicenseManagerClient (contract ILicenseManager) calls, and the TCP licence
// connection that CyraNia.LicenseConnection.Client signs in to. It always refuses: every validate,
// activate or register request is answered "not licensed" (R = false), every sign-in is denied, and
// no licence is made or granted. Run it on this machine: LicenseServer.exe [service address] [port]
// (default http://127.0.0.1:47331/LicenseManager and 47332); the client's configuration points there.
using System;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
using CyraNia.LicenseConnection;
using global::LicenseManager;

namespace LicenseServer
{
    /// <summary>
    /// The licence web service and the licence connection, listening on this machine.
    /// </summary>
    public sealed class LicenseServer : IDisposable
    {
        public const string ServiceAddress = "http://127.0.0.1:47331/LicenseManager";
        public const int ConnectionPort = 47332;

        private readonly ServiceHost host;
        private readonly TcpListener listener;

        public LicenseServer(string serviceAddress, int connectionPort)
        {
            host = new ServiceHost(typeof(LicenseService), new Uri(serviceAddress));
            host.AddServiceEndpoint(typeof(ILicenseService), new BasicHttpBinding(), string.Empty);
            OnOwnThread(host.Open);

            listener = new TcpListener(IPAddress.Loopback, connectionPort);
            listener.Start();
            Thread accept = new Thread(Accept);
            accept.IsBackground = true;
            accept.Start();
        }

        public static void Main(string[] args)
        {
            using (new LicenseServer(args.Length > 0 ? args[0] : ServiceAddress, args.Length > 1 ? int.Parse(args[1]) : ConnectionPort))
            {
                Console.WriteLine("Licence server stand-in (refuses every licence); press Enter to stop.");
                Console.ReadLine();
            }
        }

        /// <summary>
        /// Each connection's sign-in request is answered SetNameDenied, then the connection is closed.
        /// </summary>
        private void Accept()
        {
            try
            {
                while (true)
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    {
                        NetworkStream stream = client.GetStream();
                        Message request = Receive(stream);
                        if (request != null && request.Type == MessageType.SetNameRequest)
                        {
                            byte[] denied = new Message(DateTime.Now, MessageType.SetNameDenied, new string[0]).ToPacketBytes();
                            stream.Write(denied, 0, denied.Length);
                        }
                    }
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        private static Message Receive(NetworkStream stream)
        {
            byte[] length = new byte[4];
            if (!Read(stream, length, 0, 4)) return null;
            byte[] packet = new byte[BitConverter.ToInt32(length, 0)];
            length.CopyTo(packet, 0);
            return Read(stream, packet, 4, packet.Length - 4) ? Message.FromPacketBytes(packet) : null;
        }

        private static bool Read(NetworkStream stream, byte[] buffer, int offset, int count)
        {
            while (count > 0)
            {
                int n = stream.Read(buffer, offset, count);
                if (n == 0) return false;
                offset += n;
                count -= n;
            }
            return true;
        }

        public void Dispose()
        {
            listener.Stop();
            OnOwnThread(host.Close);
        }

        /// <summary>
        /// Mono's ServiceHost leaves a finished ambient transaction on the thread that opens it, which
        /// then fails its next transaction-aware call: the host is opened and closed on a thread of its own.
        /// </summary>
        private static void OnOwnThread(ThreadStart action)
        {
            Exception error = null;
            Thread thread = new Thread(delegate ()
            {
                try { action(); }
                catch (Exception ex) { error = ex; }
            });
            thread.Start();
            thread.Join();
            if (error != null) throw error;
        }
    }

    /// <summary>
    /// The licence operations of ILicenseManager, as the service receives them.
    /// </summary>
    [ServiceContract(Name = "ILicenseManager", Namespace = "http://tempuri.org/")]
    public interface ILicenseService
    {
        [OperationContract(Action = "http://tempuri.org/ILicenseManager/VEL", ReplyAction = "http://tempuri.org/ILicenseManager/VELResponse")]
        LicenseMessage VEL(LicenseMessage LM);

        [OperationContract(Action = "http://tempuri.org/ILicenseManager/VAL", ReplyAction = "http://tempuri.org/ILicenseManager/VALResponse")]
        LicenseMessage VAL(LicenseMessage LM);

        [OperationContract(Action = "http://tempuri.org/ILicenseManager/UVAL", ReplyAction = "http://tempuri.org/ILicenseManager/UVALResponse")]
        LicenseMessage UVAL(LicenseMessage LM);

        [OperationContract(Action = "http://tempuri.org/ILicenseManager/IR", ReplyAction = "http://tempuri.org/ILicenseManager/IRResponse")]
        LicenseMessage IR(LicenseMessage LM);

        [OperationContract(Action = "http://tempuri.org/ILicenseManager/ISR", ReplyAction = "http://tempuri.org/ILicenseManager/ISRResponse")]
        LicenseMessage ISR(LicenseMessage LM);
    }

    /// <summary>
    /// Validate (VEL), activate (VAL), deactivate (UVAL), register (IR) and register server (ISR):
    /// each answer says not licensed.
    /// </summary>
    public class LicenseService : ILicenseService
    {
        public LicenseMessage VEL(LicenseMessage LM) { return Refuse(LM); }
        public LicenseMessage VAL(LicenseMessage LM) { return Refuse(LM); }
        public LicenseMessage UVAL(LicenseMessage LM) { return Refuse(LM); }
        public LicenseMessage IR(LicenseMessage LM) { return Refuse(LM); }
        public LicenseMessage ISR(LicenseMessage LM) { return Refuse(LM); }

        private static LicenseMessage Refuse(LicenseMessage request)
        {
            LicenseMessage answer = new LicenseMessage();
            answer.ID = request != null ? request.ID : null;
            answer.CK = request != null ? request.CK : null;
            answer.R = false;
            answer.ED = "Not licensed: the licence server grants no licence for key " + answer.CK + ".";
            return answer;
        }
    }
}
