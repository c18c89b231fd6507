namespace PacketTypes
{
	/// <summary>
	/// Kind of a packet exchanged over a connection.
	/// </summary>
	internal enum PacketType : byte
	{
		/// <summary>
		/// Each value is its declaration index, starting at None = 0.
		/// </summary>
		None,
		ConnectionAccepted,
		ConnectionMessage,
		ConnectionRequest,
		ConnectionDenied,
		ConnectionSet,
		Acknowledge,
		Disconnect,
		KeepAlive,
	}
}
