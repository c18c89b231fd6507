/*
 * Message kinds stored in one byte, numbered from 1, so zero matches no member.
 */
using System;

namespace CyraNia.Environment
{
	public enum MessageType : byte
	{
		UserJoined = 1,
		UserLeft = 2,
		Text = 3,
		SetNameRequest = 4,
		SetNameDenied = 5,
		NameSet = 6,
		UserListRequest = 7,
		UserList = 8,
		Disconnect = 9,
		KeepAlive = 10
	}
}
