/*
 * Packs bit fields, most significant bit first, into a byte array that grows by 16 bytes when it
 * fills. Position indexes the byte being filled and BitsLeft counts its free low bits; the write
 * methods advance both, GetByteCount and GetBytes read them, and Reset clears them. When a
 * finished byte equals the marker value from ArrayConverter, the next byte takes only 7 bits, so
 * its top bit stays zero.
 */
using System;
using CyraNia.Utilities;
#pragma warning disable 1434, 1435, 1718, 1720, 1721, 1722, 1723, 1724, 1734, 1735, 1720, 1721, 1722, 1723, 1724, 1793, 1794

internal sealed class BitWriter
{
	internal byte[] Buffer;

	internal int Position;

	internal int BitsLeft = 8;

	public BitWriter()
	{
		Buffer = new byte[32u];
	}

	public int GetByteCount()
	{
		int result;
		// A partly filled byte counts as one more: Position 2 with BitsLeft 5 gives 3.
		if (BitsLeft != 8)
		{
			result = Position + 1;
		}
		else
		{
			result = Position;
		}
		return result;
	}

	public byte[] GetBuffer()
	{
		return Buffer;
	}

	public void Reset()
	{
		Position = 0;
		BitsLeft = 8;
		ArrayHelpers.rvu(Buffer, (byte)0);
	}

	public void WriteCurrentByte(int h)
	{
		BitsLeft--;
		// Uses the low bit of h: with BitsLeft 8 and h 1, BitsLeft drops to 7 and the byte gets
		// 0x80.
		Buffer[Position] |= (byte)(h << BitsLeft);
		if (BitsLeft > 0)
		{
			return;
		}
		if (Buffer[Position] != (byte)ArrayConverter.ToLong(255L))
		{
			BitsLeft = 8;
		}
		else
		{
			BitsLeft = 7;
		}
		Position++;
		if (Position == Buffer.Length)
		{
			byte[] array = Buffer;
			Buffer = new byte[array.Length + 16];
			Array.Copy(array, 0, Buffer, 0, array.Length);
		}
	}

	public void WriteBits(int h, int w)
	{
		// Grows before writing whenever w bits plus a margin of 2 might not fit in the free bits
		// of the current and later bytes.
		if (w + 2 >= (Buffer.Length - Position) * 8 - 8 + BitsLeft)
		{
			byte[] array = Buffer;
			Buffer = new byte[array.Length + 16];
			Array.Copy(array, 0, Buffer, 0, array.Length);
		}
		if (w >= BitsLeft)
		{
			w -= BitsLeft;
			Buffer[Position] |= (byte)(h >> w);
			if (Buffer[Position] != (byte)ArrayConverter.ToLong(255L))
			{
				BitsLeft = 8;
			}
			else
			{
				BitsLeft = 7;
			}
			Position++;
			while (w >= BitsLeft)
			{
				w -= BitsLeft;
				Buffer[Position] |= (byte)(h >> w & ~(1 << BitsLeft));
				if (Buffer[Position] != (byte)ArrayConverter.ToLong(255L))
				{
					BitsLeft = 8;
				}
				else
				{
					BitsLeft = 7;
				}
				Position++;
			}
		}
		if (w > 0)
		{
			BitsLeft -= w;
			// The remaining low w bits go just below the used ones: with BitsLeft 8, w 3 and h 5,
			// BitsLeft becomes 5 and the byte gets 0xA0.
			Buffer[Position] |= (byte)((h & ((1 << w) - 1)) << BitsLeft);
		}
		if (BitsLeft == 0)
		{
			if (Buffer[Position] != (byte)ArrayConverter.ToLong(255L))
			{
				BitsLeft = 8;
			}
			else
			{
				BitsLeft = 7;
			}
			Position++;
		}
	}

	public byte[] GetBytes(byte[] h)
	{
		if (h == null)
		{
			h = new byte[(BitsLeft != 8) ? (Position + 1) : Position];
		}
		Array.Copy(Buffer, 0, h, 0, (BitsLeft != 8) ? (Position + 1) : Position);
		return h;
	}

	public override string ToString()
	{
		return StringTable.Lookup(-1510105499) + (Position * 8 + (8 - BitsLeft)) + StringTable.Lookup(-1510105713) + Position + StringTable.Lookup(-1510105678) + BitsLeft;
	}
}
