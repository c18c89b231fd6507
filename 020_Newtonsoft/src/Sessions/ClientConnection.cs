/*
 * Connection exposing settable open, close, message, binary, ping, pong and error callbacks,
 * methods to send text, bytes, pings and pongs or to close, and its request info.
 */
using System;
using Requests;

namespace Sessions
{
	internal interface ClientConnection
	{
		Action OnOpen { get; set; }

		Action OnClose { get; set; }

		Action<string> OnMessage { get; set; }

		Action<byte[]> OnBinary { get; set; }

		Action<byte[]> OnPing { get; set; }

		Action<byte[]> OnPong { get; set; }

		Action<Exception> OnError { get; set; }

		void Send(string message);

		void Send(byte[] message);

		void SendPing(byte[] message);

		void SendPong(byte[] message);

		void Close();

		IRequestInfo RequestInfo { get; }

		bool IsOpen { get; }
	}
}
