/*
 * Turns text into bytes, masks, unmasks or converts payloads, and reads or writes raw bytes.
 */
using System.Collections.Generic;

namespace Payload
{
	internal interface IPayloadCodec
	{
		byte[] EncodeText(string text = null);

		void WriteBytes(IEnumerable<byte> data);

		byte[] ToBytes(string text);

		byte[] MaskPayload(byte[] payload);

		byte[] UnmaskPayload(byte[] payload);

		byte[] ConvertPayload(byte[] payload);

		byte[] ReadBytes(int count);
	}
}
