using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace Connections
{
	/// <summary>
	/// A socket connection to a remote party.
	/// </summary>
	internal interface ISocketConnection
	{
		/// <summary>
		/// Gets a value indicating whether this instance is connected.
		/// </summary>
		bool IsConnected { get; }

		/// <summary>
		/// Gets the remote address.
		/// </summary>
		string RemoteAddress { get; }

		/// <summary>
		/// Gets the remote port.
		/// </summary>
		int RemotePort { get; }

		/// <summary>
		/// Gets the stream used to read and write messages.
		/// </summary>
		/// <value>The stream.</value>
		Stream DataStream { get; }

		/// <summary>
		/// Gets a value indicating whether this instance is secure.
		/// </summary>
		bool IsSecure { get; }

		void SetBuffering(bool enabled);

		/// <summary>
		/// Takes success and error callbacks, and the returned task also yields the accepted
		/// connection.
		/// </summary>
		Task<ISocketConnection> AcceptAsync(Action<ISocketConnection> accepted, Action<Exception> error);

		/// <summary>
		/// Like AcceptAsync, Send and ReceiveAsync take callbacks alongside the returned task.
		/// </summary>
		Task Send(byte[] data, Action completed, Action<Exception> error);

		/// <summary>
		/// offset defaults to 0, so received bytes start at buffer[0] unless a later offset is
		/// passed.
		/// </summary>
		Task<int> ReceiveAsync(byte[] buffer, Action<int> received, Action<Exception> error, int offset = 0);

		Task AuthenticateAsync(X509Certificate2 certificate, Action authenticated, Action<Exception> error);

		/// <summary>
		/// Releases all resources used by the connection.
		/// </summary>
		void Dispose();

		/// <summary>
		/// Closes the connection.
		/// </summary>
		void Close();

		void Connect(EndPoint endPoint);

		void SetTimeout(int timeout);
	}
}
