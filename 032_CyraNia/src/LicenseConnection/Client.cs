using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace CyraNia.LicenseConnection
{
    /// <summary>
    /// Connection to the licence server: signs in with a password and a user type over TCP, in Message
    /// packets, and raises what the server answers.
    /// </summary>
    public class Client
    {
        /// <summary>
        /// Who signs in.
        /// </summary>
        public enum UserType
        {
            SL_App,
            Sender,
            Staff,
            Development
        }

        private string server;
        private int port;
        private string password;
        private UserType userType;
        private TcpClient connection;
        private NetworkStream stream;
        private bool isSignedIn;

        /// <summary>
        /// The server accepted the sign-in.
        /// </summary>
        public event EventHandler<EventArgs> SignedIn;

        /// <summary>
        /// The server refused the sign-in, or could not be reached.
        /// </summary>
        public event EventHandler<ClientEventArgs> SignInFailed;

        /// <summary>
        /// The server sent the licence values of the signed-in user.
        /// </summary>
        public event EventHandler<MessageEventArgs> UserJoined;

        /// <summary>
        /// The server sent a text message.
        /// </summary>
        public event EventHandler<MessageEventArgs> MessageReceived;

        public Client(string server, int port, string password, UserType userType)
        {
            this.server = server;
            this.port = port;
            this.password = password;
            this.userType = userType;
        }

        /// <summary>
        /// Whether the server has accepted the sign-in and the connection is open.
        /// </summary>
        public bool IsSignedIn { get { return isSignedIn; } }

        /// <summary>
        /// Connects and asks to sign in; the answer comes as SignedIn or SignInFailed.
        /// </summary>
        public void SignIn()
        {
            Thread reader = new Thread(Run);
            reader.IsBackground = true;
            reader.Start();
        }

        /// <summary>
        /// Tells the server and closes the connection.
        /// </summary>
        public void SignOut()
        {
            try
            {
                Send(MessageType.Disconnect);
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            Close();
        }

        private void Run()
        {
            bool accepted = false;
            try
            {
                connection = new TcpClient(server, port);
                stream = connection.GetStream();
                Send(MessageType.SetNameRequest, password, userType.ToString());
                Message message;
                while ((message = Receive()) != null)
                {
                    if (message.Type == MessageType.NameSet)
                    {
                        accepted = true;
                        isSignedIn = true;
                        if (SignedIn != null) SignedIn(this, EventArgs.Empty);
                    }
                    else if (message.Type == MessageType.SetNameDenied)
                    {
                        break;
                    }
                    else if (message.Type == MessageType.UserJoined)
                    {
                        if (UserJoined != null) UserJoined(this, new MessageEventArgs(message));
                    }
                    else if (message.Type == MessageType.Text)
                    {
                        if (MessageReceived != null) MessageReceived(this, new MessageEventArgs(message));
                    }
                    else if (message.Type == MessageType.KeepAlive)
                    {
                        Send(MessageType.KeepAlive);
                    }
                    else if (message.Type == MessageType.Disconnect)
                    {
                        break;
                    }
                }
            }
            catch (SocketException) { }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            catch (InvalidOperationException) { }
            Close();
            if (!accepted && SignInFailed != null)
                SignInFailed(this, new ClientEventArgs());
        }

        private void Send(MessageType type, params string[] data)
        {
            byte[] packet = new Message(DateTime.Now, type, data).ToPacketBytes();
            stream.Write(packet, 0, packet.Length);
        }

        /// <summary>
        /// Next packet: its first four bytes give its whole length. Null when the server has closed.
        /// </summary>
        private Message Receive()
        {
            byte[] length = ReadBytes(4);
            if (length == null) return null;
            byte[] rest = ReadBytes(BitConverter.ToInt32(length, 0) - 4);
            if (rest == null) return null;
            byte[] packet = new byte[length.Length + rest.Length];
            length.CopyTo(packet, 0);
            rest.CopyTo(packet, length.Length);
            return Message.FromPacketBytes(packet);
        }

        private byte[] ReadBytes(int count)
        {
            byte[] buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n == 0) return null;
                read += n;
            }
            return buffer;
        }

        private void Close()
        {
            isSignedIn = false;
            if (connection != null) connection.Close();
        }
    }
}
