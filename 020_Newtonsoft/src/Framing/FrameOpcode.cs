using System.Security.Cryptography.X509Certificates;

namespace Framing
{
	/// <summary>
	/// Operation code of a frame.
	/// </summary>
	internal enum FrameOpcode : byte
	{
		/// <summary>A continuation frame.</summary>
		Continuation = 0,
		/// <summary>A data frame.</summary>
		Text = 1,
		/// <summary>A data frame.</summary>
		Binary = 2,
		/// <summary>The connection close frame.</summary>
		Close = 8,
		/// <summary>A control frame.</summary>
		Ping = 9,
		/// <summary>A control frame.</summary>
		Pong = 10,
	}
}
