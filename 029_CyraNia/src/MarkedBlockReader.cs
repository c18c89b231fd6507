/*
 * Reads one labelled block from a byte stream. The text must sit between a begin marker line and
 * an end marker line, and each marker has two accepted forms. The lines in between are joined
 * without separators and decoded through jb.fkx and HashUtil.rnk. The decoded result must be a
 * ContentInfo2.
 */
using System;
using System.IO;
using System.Text;

internal sealed class MarkedBlockReader
{
	private readonly string beginMarker;
	private readonly string beginMarkerAlt;
	private readonly string endMarker;
	private readonly string endMarkerAlt;

	internal MarkedBlockReader(string label)
	{
		this.beginMarker = StringTable.fvc(-1510046263) + label + StringTable.fvc(-1510072153);
		this.beginMarkerAlt = StringTable.fvc(-1510400207) + label + StringTable.fvc(-1510072153);
		this.endMarker = StringTable.fvc(-1510046209) + label + StringTable.fvc(-1510072153);
		this.endMarkerAlt = StringTable.fvc(-1510400168) + label + StringTable.fvc(-1510072153);
	}

	private string ReadLine(Stream stream)
	{
		int current;
	
		StringBuilder sb = new StringBuilder();

		do
		{
			// Each byte becomes one char, and CR or LF ends a line. Empty lines are skipped, and
			// hitting end of stream returns null even if characters were read.
			while ((current = stream.ReadByte()) != 13 && current != 10 && current >= 0) 
			{ 
				if (current != 13)
					sb.Append((char)current); 
			}
		} while (current >= 0 && sb.Length == 0);

		if (current < 0)
			return null;

		return sb.ToString();
	}

	internal ContentInfo2 ReadBlock(Stream stream)
	{
		string line;
	
		StringBuilder sb = new StringBuilder();

		while ((line = ReadLine(stream)) != null)
		{
			if (line.StartsWith(this.beginMarker) || line.StartsWith(this.beginMarkerAlt))
				break;
		}

		while ((line = ReadLine(stream)) != null)
		{				
			if (line.StartsWith(this.endMarker) || line.StartsWith(this.endMarkerAlt))
				break;
			else
				sb.Append(line);
		}

		// No content, or a missing begin marker, yields null.
		if (sb.Length > 0)
		{				
			HashUtil ase = HashUtil.rnk(jb.fkx(sb.ToString()));
 
			if (!(ase is ContentInfo2))
				throw new IOException(StringTable.fvc(-1510400179));
			else
				return (ContentInfo2)ase;
		}

		return null;
	}
}
