/*
 * Rewrites a marker-based codestream file by cutting it into pieces and reassembling them into
 * tile parts. Process opens the file first, and ParseCodestream scans it to fill packetCounts and
 * positions while calling iyx with an adjusted style value after each -174 marker. ReadSegments
 * then cuts the main header, tile headers, 6-byte packet prefixes, packet headers and packet data
 * out of the file along those offsets. After the file is opened again, BuildTileParts groups
 * packets into parts and WriteCodestream emits them. The order matters because each step reads
 * only the arrays that the step before it filled.
 */
using System;

internal sealed class ChunkEncoder
{
	private bool usePpm;
	private bool usePpt;
	private bool removeSop;
	private bool removeEph;
	private int tileCount;
	private int packetsPerTilePart;
	private string fileName;
	private int maxTileParts;
	/// <summary>
	/// Holds the number of -111 markers found in each tile by ParseCodestream; ReadSegments uses
	/// these counts to size every per-tile packet array.
	/// </summary>
	private int[] packetCounts;
	/// <summary>
	/// Holds offsets in file order: one at each tile's start, then for each packet one at its -111
	/// marker and one at its -110 marker, plus a final entry. ReadSegments relies on each -111
	/// being followed by exactly one -110.
	/// </summary>
	private int[] positions;
	private byte[] mainHeader;
	/// <summary>
	/// Finished tile-part bytes indexed [tile][part]; a tile may have fewer parts than
	/// maxTileParts.
	/// </summary>
	private byte[][][] tileParts;
	private byte[][] tileHeaders;
	private byte[][][] packetHeaders;
	private byte[][][] packetData;
	/// <summary>
	/// The 6 bytes at the start of each packet, kept only when removeSop is false and copied back
	/// in front of the packet's data.
	/// </summary>
	private byte[][][] sopSegments;

	public ChunkEncoder(string fileName, int tileCount, int packetsPerTilePart, bool usePpm, bool usePpt, bool removeSop, bool removeEph)
	{
		ResetPacketCounts();

		this.fileName = fileName;

		this.tileCount = tileCount;
		this.packetsPerTilePart = packetsPerTilePart;
		this.usePpm = usePpm;
		this.usePpt = usePpt;
		this.removeSop = removeSop;
		this.removeEph = removeEph;
	}

	/// <summary>
	/// Every part after the first starts with 12 reserved zero bytes that are filled in later, and
	/// the 2-byte marker that follows brings the header to this size.
	/// </summary>
	private static int tileHeaderLength = 14;

	private void ResetPacketCounts()
	{
		packetCounts = new int[tileCount];
	}

	/// <summary>
	/// Returns the difference between what __n3d25d851ac9f2b502d77e54e reports for the file opened
	/// after rewriting and for the file opened before. If usePpm and usePpt are both false and
	/// packetsPerTilePart is 0, it returns 0 without opening the file.
	/// </summary>
	public int Process()
	{
		BigEndianWriter file;
		int addedBytes;
		addedBytes = 0;
		packetCounts = new int[tileCount];
		tileParts = new byte[tileCount][][];
		tileHeaders = new byte[tileCount][];
		packetHeaders = new byte[tileCount][][];
		packetData = new byte[tileCount][][];
		sopSegments = new byte[tileCount][][];
		if (!usePpm)
		{
			if (!usePpt && packetsPerTilePart == 0)
			{
				return 0;
			}
		}

		file = new BigEndianWriter(fileName, StringTable.Lookup(-1510100740));
		addedBytes = addedBytes - file.__n3d25d851ac9f2b502d77e54e();

		ParseCodestream(file);
		ReadSegments(file);

		((ByteSink)file).__ne652b4b5c788164ef06fa2f2();

		file = new BigEndianWriter(fileName, StringTable.Lookup(-1510103704));

		BuildTileParts();

		WriteCodestream(file);

		((ByteSink)file).__n021c873525523668bf5dc677();

		addedBytes = addedBytes + file.__n3d25d851ac9f2b502d77e54e();
		((ByteSink)file).__ne652b4b5c788164ef06fa2f2();

		return addedBytes;
	}

	/// <summary>
	/// Reads the main header up to -112, then each tile's header up to -109, then scans the tile's
	/// packet bytes for a 255 byte followed by another byte. Each value is compared as a signed
	/// 16-bit number because of the short casts.
	/// </summary>
	private void ParseCodestream(ByteSink input)
	{
		int length, position, offset, tile;
		short marker;
		int value, end;
		System.Collections.ArrayList positionList = System.Collections.ArrayList.Synchronized(new System.Collections.ArrayList(10));
		marker = (short)(input.__nd2a36475ecf6e0fcbd45648a());
		marker = (short)(input.__nd2a36475ecf6e0fcbd45648a());
		while (marker != -112)
		{
			position = input.__ne652b4b5c788164ef06fa2f2();
			length = input.__nd2a36475ecf6e0fcbd45648a();
			if (marker == -174)
			{
				int style = input.__nd2a36475ecf6e0fcbd45648a();
				// These masks keep all other bits of style: 253 clears the bit worth 2 and 251
				// clears the bit worth 4, so a style of 7 with both flags set becomes 5 and then
				// 1.
				if (removeSop)
				{
					style = style & 253;
				}
				if (removeEph)
				{
					style = style & 251;
				}

				input.__ne652b4b5c788164ef06fa2f2(position + 2);
				input.iyx(style);
			}

			input.__ne652b4b5c788164ef06fa2f2(position + length);
			marker = (short)(input.__nd2a36475ecf6e0fcbd45648a());
		}

		position = input.__ne652b4b5c788164ef06fa2f2();
		// Steps back 2 so the marker that ended the main-header loop is read again by the tile
		// loop's first, discarded read.
		input.__ne652b4b5c788164ef06fa2f2(position - 2);
		for (tile = 0; tile < tileCount; ++tile)
		{
			input.__nd2a36475ecf6e0fcbd45648a();
			position = input.__ne652b4b5c788164ef06fa2f2();

			positionList.Add((int)input.__ne652b4b5c788164ef06fa2f2());

			input.__n3d44c41c786f949196661bde();
			length = input.__n3d44c41c786f949196661bde();
			input.__nd2a36475ecf6e0fcbd45648a();
			// end bounds the packet scan: position plus the length read here, less 2.
			end = position + length - 2;

			marker = (short)(input.__nd2a36475ecf6e0fcbd45648a());
			while (marker != -109)
			{
				position = input.__ne652b4b5c788164ef06fa2f2();
				length = input.__nd2a36475ecf6e0fcbd45648a();
				if (marker == -174)
				{
					int style = input.__nd2a36475ecf6e0fcbd45648a();
					if (removeSop)
					{
						style = style & 253;
					}
					if (removeEph)
					{
						style = style & 251;
					}

					input.__ne652b4b5c788164ef06fa2f2(position + 2);
					input.iyx(style);
				}

				input.__ne652b4b5c788164ef06fa2f2(position + length);
				marker = (short)(input.__nd2a36475ecf6e0fcbd45648a());
			}

			// offset counts bytes by hand alongside the reads: 1 per loop, 1 more for the second
			// marker byte, and 4 more for the bytes passed over after a -111.
			for (offset = input.__ne652b4b5c788164ef06fa2f2(); offset < end; ++offset)
			{
				value = input.__nd2a36475ecf6e0fcbd45648a();
				if (value == 255)
				{
					// For example, bytes 255 and 145 give (255 << 8) + 145 = 65425, which cast to
					// short is -111.
					marker = (short)((value << 8) + input.__nd2a36475ecf6e0fcbd45648a());
					++offset;
					if (marker == -111)
					{
						positionList.Add((int)input.__ne652b4b5c788164ef06fa2f2());
						packetCounts[tile]++;
						input.__n96110b2eea2583a8a81cf35c(4);
						offset += 4;
					}

					// A -110 only records a position and is not counted as a packet.
					if (marker == -110)
					{
						positionList.Add((int)input.__ne652b4b5c788164ef06fa2f2());
					}
				}
			}
		}

		// ReadSegments shortens every data span by 2, so adding 2 here keeps the last tile's last
		// data span whole.
		positionList.Add((int)(input.__ne652b4b5c788164ef06fa2f2()) + 2);
		positions = new int[positionList.Count];
		positionList.CopyTo(positions);
	}

	/// <summary>
	/// Takes each length as the difference of consecutive positions entries. positionIndex advances
	/// once per tile and twice per packet, which matches the layout ParseCodestream produced.
	/// </summary>
	private void ReadSegments(ByteSink input)
	{
		int count;
		int packet;
		int length;
		int tile;
		int positionIndex;
		input.__ne652b4b5c788164ef06fa2f2(0);
		length = positions[0] - 2;
		mainHeader = new byte[length];
		input.__ne652b4b5c788164ef06fa2f2(mainHeader, 0, length);
		positionIndex = 0;
		for (tile = 0; tile < tileCount; ++tile)
		{
			count = packetCounts[tile];
			packetHeaders[tile] = new byte[count][];
			packetData[tile] = new byte[count][];
			sopSegments[tile] = new byte[count][];
			length = positions[positionIndex + 1] - positions[positionIndex];
			tileHeaders[tile] = new byte[length];
			input.__ne652b4b5c788164ef06fa2f2(tileHeaders[tile], 0, length);
			positionIndex++;
			for (packet = 0; packet < count; ++packet)
			{
				length = positions[positionIndex + 1] - positions[positionIndex];

				// Both branches take 6 bytes off the header span; with removeSop those bytes are
				// passed over, otherwise they are kept in sopSegments.
				if (removeSop)
				{
					length = length - 6;
					input.__n96110b2eea2583a8a81cf35c(6);
				}
				else
				{
					length = length - 6;
					sopSegments[tile][packet] = new byte[6];
					input.__ne652b4b5c788164ef06fa2f2(sopSegments[tile][packet], 0, 6);
				}

				if (!(removeEph))
				{
					// When removeEph is false, the 2 bytes become the end of the stored header, so
					// they go wherever packet headers are written.
					length = length + 2;
				}
				packetHeaders[tile][packet] = new byte[length];
				input.__ne652b4b5c788164ef06fa2f2(packetHeaders[tile][packet], 0, length);
				positionIndex++;
				length = positions[positionIndex + 1] - positions[positionIndex];
				// The 2 bytes dropped here are the next marker's bytes that the next positions
				// entry includes; with removeEph, 2 bytes are first passed over before the data.
				length = length - 2;
				if (removeEph)
				{
					input.__n96110b2eea2583a8a81cf35c(2);
				}
				packetData[tile][packet] = new byte[length];
				input.__ne652b4b5c788164ef06fa2f2(packetData[tile][packet], 0, length);
				positionIndex++;
			}
		}
	}

	/// <summary>
	/// Builds each part in one reused MemoryStream as: header, in-part header segments when usePpt,
	/// a 2-byte marker, then for each packet its kept prefix, its header (only when usePpm and
	/// usePpt are both false) and its data. For example, 10 packets with packetsPerTilePart 4 give
	/// Ceiling(10/4) = 3 parts of 4, 4 and 2 packets.
	/// </summary>
	private void BuildTileParts()
	{
		int index, remaining, tile, length, start, firstPacket, part, current, count, packetsInPart, partCount;
		System.IO.MemoryStream stream = new System.IO.MemoryStream();
		tileParts = new byte[tileCount][][];
		maxTileParts = 0;
		for (tile = 0; tile < tileCount; ++tile)
		{
			// When this is 0, it takes the first tile's packet count and keeps that value for the
			// later tiles and for WriteCodestream.
			if (packetsPerTilePart == 0)
			{
				packetsPerTilePart = packetCounts[tile];
			}

			remaining = packetCounts[tile];
			partCount = (int)System.Math.Ceiling((double)remaining / (double)packetsPerTilePart);
			maxTileParts = (partCount > maxTileParts) ? partCount : maxTileParts;
			tileParts[tile] = new byte[partCount][];
			firstPacket = 0;
			start = 0;
			current = 0;
			for (part = 0; part < partCount; part++)
			{
				packetsInPart = (packetsPerTilePart > remaining) ? remaining : packetsPerTilePart;
				count = packetsInPart;
				if (part == 0)
				{
					// The first part reuses the tile's own header minus its last 2 bytes; the
					// marker written after the headers takes their place.
					stream.Write(tileHeaders[tile], 0, tileHeaders[tile].Length - 2);
				}
				else
				{
					stream.Write(new byte[tileHeaderLength - 2], 0, tileHeaderLength - 2);
				}

				byte[] partBytes;

				if (usePpt)
				{
					// The starting value 3 covers the two length bytes and the one index byte that
					// each segment's length includes.
					int pptLength = 3;
					int pptIndex = 0;
					current = start;
					while (count-- > 0)
					{
						int headerLength = packetHeaders[tile][current].Length;
						// For example, headers of 40000 and then 30000 bytes: 3 + 40000 = 40003
						// fits, but 40003 + 30000 does not, so a segment of length 40003 holding
						// the first header is written and the next segment restarts at 3 + 30000.
						if (pptLength + headerLength > 65535)
						{
							stream.WriteByte((byte)ArrayConverter.ArithmeticShift(-159, 8));
							stream.WriteByte((byte)97);
							stream.WriteByte((byte)ArrayConverter.ArithmeticShift(pptLength, 8));
							stream.WriteByte((byte)(pptLength));
							stream.WriteByte((byte)(pptIndex++));
							for (index = start; index < current; ++index)
							{
								stream.Write(packetHeaders[tile][index], 0, packetHeaders[tile][index].Length);
							}

							pptLength = 3;
							start = current;
						}

						pptLength = pptLength + headerLength;
						current = current + 1;
					}

					// The final segment is always written, so a part with no packets still gets
					// one of length 3.
					stream.WriteByte((byte)ArrayConverter.ArithmeticShift(-159, 8));
					stream.WriteByte((byte)97);
					stream.WriteByte((byte)ArrayConverter.ArithmeticShift(pptLength, 8));
					stream.WriteByte((byte)(pptLength));
					stream.WriteByte((byte)(pptIndex));
					for (index = start; index < current; ++index)
					{
						stream.Write(packetHeaders[tile][index], 0, packetHeaders[tile][index].Length);
					}
				}

				start = current;
				count = packetsInPart;
				stream.WriteByte((byte)ArrayConverter.ArithmeticShift(-109, 8));
				stream.WriteByte((byte)147);
				for (current = firstPacket; current < firstPacket + count; ++current)
				{
					if (!removeSop)
					{
						stream.Write(sopSegments[tile][current], 0, 6);
					}
					if (!(usePpm) && !(usePpt))
					{
						stream.Write(packetHeaders[tile][current], 0, packetHeaders[tile][current].Length);
					}

					stream.Write(packetData[tile][current], 0, packetData[tile][current].Length);
				}

				firstPacket = firstPacket + count;
				partBytes = stream.ToArray();
				tileParts[tile][part] = partBytes;
				// This length is the whole part, header included, and is stored in bytes 6 to 9.
				length = (int)stream.Length;
				if (part == 0)
				{
					// Part 0 overwrites bytes 6 to 11 of the copied tile header, so that header
					// needs at least 12 bytes. partCount is stored as one byte, so 300 parts would
					// store 44.
					partBytes[6] = (byte)ArrayConverter.ArithmeticShift(length, 24);
					partBytes[7] = (byte)ArrayConverter.ArithmeticShift(length, 16);
					partBytes[8] = (byte)ArrayConverter.ArithmeticShift(length, 8);
					partBytes[9] = (byte)(length);
					partBytes[10] = (byte)ArrayConverter.ToLong(0L);
					partBytes[11] = (byte)(partCount);
				}
				else
				{
					// Later parts fill their 12 reserved bytes: bytes 2 to 3 hold 10, bytes 4 to 5
					// the tile, byte 10 the part index and byte 11 partCount.
					partBytes[0] = (byte)ArrayConverter.ArithmeticShift(-112, 8);
					partBytes[1] = (byte)144;
					partBytes[2] = (byte)ArrayConverter.ToLong(0L);
					partBytes[3] = (byte)ArrayConverter.ToLong(10L);
					partBytes[4] = (byte)ArrayConverter.ArithmeticShift(tile, 8);
					partBytes[5] = (byte)(tile);
					partBytes[6] = (byte)ArrayConverter.ArithmeticShift(length, 24);
					partBytes[7] = (byte)ArrayConverter.ArithmeticShift(length, 16);
					partBytes[8] = (byte)ArrayConverter.ArithmeticShift(length, 8);
					partBytes[9] = (byte)(length);
					partBytes[10] = (byte)(part);
					partBytes[11] = (byte)(partCount);
				}

				// Clearing the stream is enough because ToArray has already copied its bytes into
				// partBytes.
				stream.SetLength(0);
				remaining = remaining - count;
			}
		}

		stream.Close();
	}

	/// <summary>
	/// Writes the main header, then header-collecting segments when usePpm, then every tile part
	/// ordered by part first and tile second, then the value -39. The usePpm branch walks tiles and
	/// parts in that same order, so each header group lines up with its part.
	/// </summary>
	private void WriteCodestream(ByteSink output)
	{
		int tile, packet, part;
		int tiles = tileParts.Length;
		int[][] headerLengths = new int[tiles][];
		byte[] buffer;
		int size;
		for (int index = 0; index < tiles; ++index)
		{
			headerLengths[index] = new int[maxTileParts];
		}

		output.iyw(mainHeader, 0, mainHeader.Length);
		if (usePpm)
		{
			System.IO.MemoryStream stream = new System.IO.MemoryStream();
			int packetsInPart;
			int markerIndex = 0;
			int segmentLength;
			int end;
			int[] remaining = new int[tiles];
			for (tile = 0; tile < tiles; ++tile)
			{
				remaining[tile] = packetHeaders[tile].Length;
			}

			// The first pass sums header bytes per tile and part, so each group can be written
			// with its total in front of its headers.
			for (part = 0; part < maxTileParts; ++part)
			{
				for (tile = 0; tile < tiles; ++tile)
				{
					if (tileParts[tile].Length > part)
					{
						int total = packetHeaders[tile].Length;
						// The packet split mirrors BuildTileParts: the last part takes whatever
						// remains, and every other part takes packetsPerTilePart.
						packetsInPart = (part == (tileParts[tile].Length) - 1) ? remaining[tile] : packetsPerTilePart;
						int start = total - remaining[tile];
						end = start + packetsInPart;
						for (packet = start; packet < end; ++packet)
						{
							headerLengths[tile][part] = headerLengths[tile][part] + (packetHeaders[tile][packet].Length);
						}

						remaining[tile] = remaining[tile] - packetsInPart;
					}
				}
			}

			// Each segment opens with two marker bytes, a two-byte length placeholder and index 0;
			// segmentLength starts at 3 to count the length and index bytes.
			stream.WriteByte((byte)ArrayConverter.ArithmeticShift(-160, 8));
			stream.WriteByte((byte)96);
			stream.WriteByte((byte)0);
			stream.WriteByte((byte)0);
			stream.WriteByte((byte)0);
			segmentLength = 3;
			markerIndex++;
			for (tile = 0; tile < tiles; ++tile)
			{
				// remaining is reset because the first pass used it up.
				remaining[tile] = packetHeaders[tile].Length;
			}

			for (part = 0; part < maxTileParts; ++part)
			{
				for (tile = 0; tile < tiles; ++tile)
				{
					if (tileParts[tile].Length > part)
					{
						int total = packetHeaders[tile].Length;
						packetsInPart = (part == (tileParts[tile].Length) - 1) ? remaining[tile] : packetsPerTilePart;
						int start = total - remaining[tile];
						end = start + packetsInPart;
						// Checked before the 4-byte total so that no total is split across
						// segments, although a group's headers may continue into the next segment.
						if (segmentLength + 4 > 65535)
						{
							buffer = stream.ToArray();
							// The stored length leaves out the two marker bytes, so a 105-byte
							// buffer stores 103.
							size = buffer.Length - 2;
							buffer[2] = (byte)ArrayConverter.ArithmeticShift(size, 8);
							buffer[3] = (byte)(size);
							output.iyw(buffer, 0, size + 2);
							stream.SetLength(0);
							stream.WriteByte((byte)ArrayConverter.ArithmeticShift(-160, 8));
							stream.WriteByte((byte)96);
							stream.WriteByte((byte)0);
							stream.WriteByte((byte)0);
							// The index is markerIndex cast to byte, so the 257th segment wraps to
							// index 0.
							stream.WriteByte((byte)(markerIndex++));
							segmentLength = 3;
						}

						size = headerLengths[tile][part];
						stream.WriteByte((byte)ArrayConverter.ArithmeticShift(size, 24));
						stream.WriteByte((byte)ArrayConverter.ArithmeticShift(size, 16));
						stream.WriteByte((byte)ArrayConverter.ArithmeticShift(size, 8));
						stream.WriteByte((byte)(size));
						segmentLength = segmentLength + 4;
						for (packet = start; packet < end; ++packet)
						{
							size = packetHeaders[tile][packet].Length;
							if (segmentLength + size > 65535)
							{
								buffer = stream.ToArray();
								size = buffer.Length - 2;
								buffer[2] = (byte)ArrayConverter.ArithmeticShift(size, 8);
								buffer[3] = (byte)(size);
								output.iyw(buffer, 0, size + 2);
								stream.SetLength(0);
								stream.WriteByte((byte)ArrayConverter.ArithmeticShift(-160, 8));
								stream.WriteByte((byte)96);
								stream.WriteByte((byte)0);
								stream.WriteByte((byte)0);
								stream.WriteByte((byte)(markerIndex++));
								segmentLength = 3;
							}

							stream.Write(packetHeaders[tile][packet], 0, packetHeaders[tile][packet].Length);
							segmentLength = segmentLength + packetHeaders[tile][packet].Length;
						}

						remaining[tile] = remaining[tile] - packetsInPart;
					}
				}
			}

			buffer = stream.ToArray();
			size = buffer.Length - 2;
			buffer[2] = (byte)ArrayConverter.ArithmeticShift(size, 8);
			buffer[3] = (byte)(size);
			output.iyw(buffer, 0, size + 2);
		}
		for (part = 0; part < maxTileParts; ++part)
		{
			for (tile = 0; tile < tileCount; ++tile)
			{
				if (tileParts[tile].Length > part)
				{
					buffer = tileParts[tile][part];
					size = buffer.Length;
					output.iyw(buffer, 0, size);
				}
			}
		}

		output.__nb5790985d6903439630a42c8(-39);
	}
}
