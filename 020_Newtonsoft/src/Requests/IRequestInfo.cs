/*
 * Read-only request details: URL parts, port, header and query-parameter dictionaries, and a Guid
 * identifier.
 */
using System;
using System.Collections.Generic;

namespace Requests
{
	internal interface IRequestInfo
	{
		string Scheme { get; }

		string Origin { get; }

		string Host { get; }

		string Path { get; }

		string Query { get; }

		int Port { get; }

		IDictionary<string, string> Headers { get; }

		IDictionary<string, string> QueryParams { get; }

		Guid Identifier { get; }

		string Fragment { get; }
	}
}
