/*
 * Disposable listener; Accept takes a callback that receives a ClientConnection.
 */
using System;
using Sessions;

namespace Listening
{
	internal interface IConnectionListener : IDisposable
	{
		void Accept(Action<ClientConnection> config);
	}
}
