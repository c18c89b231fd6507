using System;

namespace CyraNia.LicenseConnection
{
    /// <summary>
    /// Event data of a licence-server event that carries no message (SignInFailed).
    /// </summary>
    public class ClientEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Event data of a message the licence server sent (UserJoined).
    /// </summary>
    public class MessageEventArgs : EventArgs
    {
        private Message message;

        public MessageEventArgs(Message message) { this.message = message; }

        /// <summary>
        /// The message as received.
        /// </summary>
        public Message Message { get { return message; } }
    }
}
