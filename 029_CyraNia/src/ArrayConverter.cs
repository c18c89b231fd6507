using System;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Threading;
using System.Xml.Serialization;
using System.IO;
using System.Diagnostics;

/// <summary>
/// Class to provide code conversions between java and C#
/// </summary>
internal sealed partial class ArrayConverter
{
	/* BYTE CONVERTION */
	/// <summary>
	/// Convert sbyte from C# to byte java.
	/// </summary>
	/// <param name="sbyteArray">sbyte array</param>
	/// <returns> byte array</returns>
	static public byte[] ToByteArray(sbyte[] sbyteArray)
	{
		byte[] byteArray=null;
		if (sbyteArray!=null) 
		{
			byteArray = new byte[sbyteArray.Length];
			for(int index=0; index<sbyteArray.Length; index++)
				byteArray[index]=(byte) sbyteArray[index];
		}		
		return byteArray;
	}
	/// <summary>
	/// Converts a string into its UTF-8 bytes.
	/// </summary>
	/// <param name="sourceString">string to convert</param>
	/// <returns> byte array</returns>
	static public byte[] GetUtf8Bytes(string sourceString)
	{
		return (System.Text.Encoding.UTF8.GetBytes(sourceString));
	}
	/// <summary>
	/// Converts an array of boxed values into a byte array.
	/// </summary>
	/// <param name="objectArray">object array</param>
	/// <returns> byte array</returns>
	static public byte[] ToByteArrayFromObjects(object[] objectArray)
	{
		byte[] byteArray=null;
		if (objectArray!=null) 
		{
			byteArray = new byte[objectArray.Length];
			for(int index=0; index<objectArray.Length; index++)
				byteArray[index] = (byte) objectArray[index];
		}		
		return byteArray;
	}
	/// <summary>
	/// Outputs to the quiet stream the exception passed, for debugging purposes.
	/// </summary>
	/// <param name="throwable"> The exception to print out.
	/// </param>
	/// <param name="quietly">The quiet stream to output the exception to.
	/// </param>
	public static void WriteStackTrace(System.Exception throwable, System.IO.TextWriter quietly)
	{

		quietly.Write(throwable.StackTrace);
		quietly.Flush();
	}
	/* SBYTE CONVERTION */
	/// <summary>
	/// Converts a byte array into an sbyte array.
	/// </summary>
	/// <param name="byteArray">byte array</param>
	/// <returns>sbyte array</returns>
	static public sbyte[] ToSByteArray(byte[] byteArray)
	{
		sbyte[] sbyteArray=null;
		if (byteArray != null) 
		{
			sbyteArray = new sbyte[byteArray.Length];
			for(int index = 0; index< byteArray.Length; index++)
				sbyteArray[index]=(sbyte) byteArray[index];
		}
		return sbyteArray;
	}
	/* SYSTEM.Text CONVERTION */
	/// <summary>
	/// Converts sbyte array into char array.
	/// </summary>
	/// <param name="sbyteArray">sbyte array</param>
	/// <returns>char array</returns>
	static public char[] DecodeUtf8Chars(sbyte[] sbyteArray)
	{
		return(System.Text.Encoding.UTF8.GetChars(ToByteArray(sbyteArray)));
	}
	/// <summary>
	/// Converts byte array into char array.
	/// </summary>
	/// <param name="byteArray">byte array</param>
	/// <returns>Char array</returns>
	static public char[] DecodeUtf8CharsFromBytes(byte[] byteArray)
	{
		return(System.Text.Encoding.UTF8.GetChars(byteArray));
	}
	static public long ToLong(long literal)
	{
		return literal;
	}
	static public ulong ToULong(ulong literal)
	{
		return literal;
	}
	static public float ToFloat(float literal)
	{
		return literal;
	}
	static public double ToDouble(double literal)
	{
		return literal;
	}
	static public int ArithmeticShift(int number, int bits)
	{
		// For negative input the sign-extended result gets 2 << ~bits added, which sets the bits
		// the shift filled with ones back to zero, giving a logical (unsigned) shift. Example:
		// ~bits equals 31 - bits modulo 32, so for bits = 28, 2 << 3 = 16, and -16 >> 28 gives -1,
		// plus 16 gives 15.
		return (number >= 0)? number >> bits:(number >> bits) + (2 << ~bits);
	}
	static public int ArithmeticShiftByLong(int number, long bits)
	{
		return ArithmeticShift(number, (int) bits);
	}
	static public long ArithmeticShiftLong(long number, int bits)
	{
		// Same correction as the int version, with 64-bit operands: the mask is 2L << ~bits, and
		// the shift count is taken modulo 64.
		return (number >= 0)? number >> bits: (number >> bits) + (2L << ~bits);
	}
	static public long ArithmeticShiftLongByLong(long number, long bits)
	{
		return ArithmeticShiftLong(number, (int) bits);
	}

	/// <summary>
	/// Reads bytes from a stream into an sbyte array.
	/// </summary>
	/// <param name="sourceStream">stream to read from</param>
	/// <param name="target">array receiving the data</param>
	/// <param name="start">first index to fill</param>
	/// <param name="count">maximum number of bytes to read</param>
	/// <returns>number of bytes read, or -1 at the end of the stream</returns>
	public static int ReadStreamInto(System.IO.Stream sourceStream, sbyte[] target, int start, int count)
	{
		if (target.Length == 0)
			return 0;
		// The receiver is sized to the whole target so that start and count index it the same way
		// as target. Bytes are then copied only from start to start + bytesRead.
		byte[] receiver = new byte[target.Length];
		int bytesRead = sourceStream.Read(receiver, start, count);
		// Stream.Read returns 0 at end of stream, and that is reported as -1 to match the Java
		// convention. A count of 0 therefore also yields -1.
		if (bytesRead == 0)
			return -1;
		for(int index = start; index < start + bytesRead; index++)
			target[index] = (sbyte) receiver[index];
		return bytesRead;
	}

	/// <summary>
	/// Reads characters from a text reader into an sbyte array.
	/// </summary>
	/// <param name="sourceTextReader">reader to read from</param>
	/// <param name="target">array receiving the data</param>
	/// <param name="start">first index to fill</param>
	/// <param name="count">maximum number of characters to read</param>
	/// <returns>number of characters read, or -1 at the end of the text</returns>
	public static int ReadTextInto(System.IO.TextReader sourceTextReader, sbyte[] target, int start, int count)
	{
		if (target.Length == 0)
			return 0;
		char[] charArray = new char[target.Length];
		int bytesRead = sourceTextReader.Read(charArray, start, count);
		if (bytesRead == 0)
			return -1;
		for(int index = start; index < start + bytesRead; index++)
			target[index] = (sbyte) charArray[index];
		return bytesRead;
	}
	
	/// <summary>
	/// The class for emulating java.lang.Runnable objects in C#.
	/// A Runnable initializes a Thread to fork or execute a function.
	/// </summary>
	public partial class WorkerThread : IThreadRunnable
	{
		public WorkerThread()
		{
			thread = new System.Threading.Thread(new System.Threading.ThreadStart(Run));
		}
		public WorkerThread(string name)
		{
			thread = new System.Threading.Thread(new System.Threading.ThreadStart(Run));
			vmi(name);
		}
		public WorkerThread(System.Threading.ThreadStart function)
		{
			thread = new System.Threading.Thread(function);
		}
		public WorkerThread(System.Threading.ThreadStart function, string name)
		{
			thread = new System.Threading.Thread(function);
			vmi(name);
		}
		/// <summary>
		/// This is the entry point for thread.
		/// </summary>
		public virtual void Run()
		{
		}
		public override string ToString()
		{
			return StringTable.fvc(-1510402575) + zqo() +			
				StringTable.fvc(-1510139488) + zqp() +StringTable.fvc(-1510402589);
		}
		private System.Threading.Thread thread;
	}
	
	public sealed class BufferedBinaryReader: System.IO.BinaryReader
	{
		private byte[] buffer;
		/// <summary>
		/// A position equal to the buffer length means the look-ahead buffer is empty, so Read
		/// falls through to the base reader. The parameterless constructor relies on this starting
		/// value of 1 to make a one-slot buffer that starts empty.
		/// </summary>
		private int position = 1;

		public BufferedBinaryReader(System.IO.Stream stream, int bufferSize):base(stream)
		{
			buffer = new byte[bufferSize];
			// Starting at bufferSize leaves the buffer empty. Slots become readable only once
			// position is lowered below buffer.Length.
			position = bufferSize;
		}
		
		public BufferedBinaryReader(System.IO.Stream stream):base(stream)
		{
			buffer = new byte[position];
		}

		public override int Read()
		{
			// Buffered bytes are served first. Once position reaches the end, every call goes to
			// the underlying stream.
			if ( (position >= 0) && (position < buffer.Length))
				return buffer[position++];
			else
				return base.Read();
		}

	}
	public sealed class BufferedStreamReader:System.IO.StreamReader
	{
		private char[] buffer;
		private int position = 1;

		public BufferedStreamReader(System.IO.Stream stream, int bufferSize, System.Text.Encoding encoding):base(stream, encoding)
		{
			buffer = new char[bufferSize];
			position = bufferSize;
		}
		
		public BufferedStreamReader(System.IO.Stream stream, System.Text.Encoding encoding):base(stream, encoding)
		{
			buffer = new char[position];
		}

		public override int Read()
		{
			if ((position >= 0) && (position < buffer.Length))
				return buffer[position++];
			else
				return base.Read();
		}

		public override int Read(char[] b, int off, int len)
		{
			// The number of buffered chars not yet consumed. It is zero when position equals
			// buffer.Length.
			int cop = buffer.Length - position;
			if (len <= 0) return 0;
			if (cop > 0) 
			{
				if (len < cop)
					cop = len;
				// Buffered chars are copied ahead of anything read from the base reader, keeping
				// their order.
				Array.Copy(buffer, position, b, off, cop);
				len -= cop;
				off += cop;
				position += cop;
			}
			if (len > 0) 
			{
				len = base.Read(b, off, len);
				// A result of -1 is treated as end of data. If some buffered chars were already
				// delivered, their count is returned instead, so the caller still sees them.
				if (len == -1) 
				{
					if (cop == 0) 
					{
						return -1;
					}
					else 
					{
						return cop;
					}
				}
				// The total is the buffered chars plus those from the base reader. With a base
				// result of 0 this is just cop.
				return cop + len;
			} 
			else
				return cop;
		}
	}
	private sealed class BufferedStringReader: System.IO.StringReader
	{
		private char[] buffer;
		private int position = 1;
		
		public BufferedStringReader(System.String toRead):base(toRead)
		{
			buffer = new char[position];
		}

		public override int Read()
		{
			if ((position >= 0) && (position < buffer.Length))
				return buffer[position++];
			else
				return base.Read();
		}

		public override int Read(char[] b, int off, int len)
		{
			// Mirrors BufferedStreamReader.Read: buffered chars first, then the underlying string.
			int cop = buffer.Length - position;
			if (len <= 0) return 0;
			if (cop > 0) 
			{
				if (len < cop)
					cop = len;
				Array.Copy(buffer, position, b, off, cop);
				len -= cop;
				off += cop;
				position += cop;
			}
			if (len > 0) 
			{
				len = base.Read(b, off, len);
				if (len == -1) 
				{
					if (cop == 0) 
					{
						return -1;
					}
					else 
					{
						return cop;
					}
				}
				return cop + len;
			} 
			else
				return cop;
		}
		
	}
		
	/// <summary>
	/// Summary description for StreamTokenizer.
	/// </summary>
	public sealed partial class Lexer
	{
		private const int TokenNothing = -4;
		private const int TokenWord = -3;
		private const int TokenNumber = -2;
		private const int TokenEndOfFile = -1;
		private const int TokenEndOfLine = 10;
		private const int QuoteCharacterType = 8;

		private bool endOfLineSignificant = false;
		private bool slashStarComments = false;
		private bool slashSlashComments = false;
		private bool lowerCaseMode = false;
		private bool pushedBack = false;
		private ArrayConverter.BufferedStreamReader streamReader;
		private ArrayConverter.BufferedStringReader stringReader;
		private ArrayConverter.BufferedBinaryReader binaryReader;
		private sbyte[] characterTypes = new sbyte[256];
		private System.Text.StringBuilder buffer;
		private int lineNumber =1;
		public double number;
		public string text;
		public int tokenKind;

		public Lexer(System.IO.StringReader r)
		{
			string texto = string.Empty;			
			// The whole remaining input is read char by char before the reader is closed, so the
			// tokenizer works on a private copy.
			for(int t=r.Read(); t!=-1; t = r.Read())
			{
				texto += ((char) t).ToString();
			}
			r.Close();
			stringReader = new ArrayConverter.BufferedStringReader(texto);
			zqs();
		}
		public Lexer(System.IO.StreamReader r)
		{
			// Only the base stream and encoding of r are kept. The buffer of 2 starts empty, and
			// anything r had already buffered is not seen.
			streamReader = new ArrayConverter.BufferedStreamReader(new System.IO.StreamReader(r.BaseStream, r.CurrentEncoding).BaseStream, 2, r.CurrentEncoding);
			zqs();
		}
		public Lexer(System.IO.Stream r)
		{
			binaryReader = new ArrayConverter.BufferedBinaryReader(new System.IO.BufferedStream(r), 2);
			zqs();
		}

		/// <summary>
		/// A java-like ToString.
		/// </summary>
		/// <returns>A string representation of the current tokenizer state.</returns>
		public override string ToString()
		{		
			System.Text.StringBuilder result =	new	System.Text.StringBuilder(StringTable.fvc(-1510402672));

			switch (tokenKind) 
			{
				case TokenNothing:
					result.Append(StringTable.fvc(-1510402675));
					break;
				case TokenWord:
					result.Append(text);
					break;
				case TokenNumber:
					result.Append(StringTable.fvc(-1510402625));
					result.Append(number);
					break;
				case TokenEndOfFile:
					result.Append(StringTable.fvc(-1510402647));
					break;
				default:
					if (tokenKind == TokenEndOfLine) 
					{
						result.Append(StringTable.fvc(-1510402649));
					}
					break;
			}
			// Positive token kinds are single characters. They index characterTypes, which has 256
			// entries, so a kind of 256 or above would be out of range.
			if (tokenKind > (int)0)
			{
				if (characterTypes[tokenKind] == QuoteCharacterType) 
				{
					result.Append(StringTable.fvc(-1510402595));
					result.Append(text);
				}
				else 
				{
					result.Append('\'');
					result.Append((char)tokenKind);
					result.Append('\'');
				}
			}
			result.Append(StringTable.fvc(-1510402618));
			result.Append(lineNumber);

			return result.ToString();
		}
	}

	public sealed partial class CharScanner : System.Collections.IEnumerator
	{
		char[] chars;
		long position = (long) 0;
		bool includeDelimiters = false;
		string delimiters = StringTable.fvc(-1510402792);

		public CharScanner(string toTokenize)
		{
			chars = toTokenize.ToCharArray();
		}
	
		public CharScanner(string toTokenize, string delimiters):this(toTokenize)
		{
			this.delimiters = delimiters;
		}
	
		public CharScanner(string toTokenize, string delimiters,bool wantDelimitersReturned):this(toTokenize, delimiters)
		{
			includeDelimiters = wantDelimitersReturned;
		}
		
		/// <summary>
		/// returns the next token from the token list
		/// </summary>
		/// <returns>string value of the next token</returns>
		public string NextToken(){ return NextToken(delimiters);}

		/// <summary>
		/// If called with a new delimiter list, retokenizes
		/// the current string.
		/// </summary>
		/// <param name="delimiters">new delimiter list</param>
		/// <returns>string value of next token</returns>
		public string NextToken(string delimiters)
		{
			this.delimiters = delimiters;
			// When every char has been consumed, ArgumentOutOfRangeException signals that no
			// tokens remain. CountTokens depends on this.
			if(position == chars.Length)
				throw new ArgumentOutOfRangeException();
			// When delimiters are returned as tokens, a delimiter at the current position is
			// returned alone as a one-char string.
			if(System.Array.IndexOf(delimiters.ToCharArray(), chars[position]) != -1 && includeDelimiters)
				return (((long)position++) < (long)chars.Length) ? chars[((long)position)-1].ToString() : null;
			else
				return NextToken(delimiters.ToCharArray());
		}
		private string NextToken(char[] delimiters)
		{
			long curpos; 
			string result=string.Empty;

			long temp;
			long originalStart = position;
			// Leading delimiters are skipped. If only delimiters remain, position is restored and
			// the call throws, so no token is consumed.
			while(System.Array.IndexOf(delimiters, chars[position]) != -1)
				if((temp = ++position) == chars.Length)
				{
					position = originalStart;
					throw new ArgumentOutOfRangeException();
				}


			// Token characters are gathered up to the next delimiter or the end of the chars. The
			// delimiter itself is left unconsumed.
			while (System.Array.IndexOf(delimiters, chars[position]) == -1)
			{
				result += chars[position];
				if((curpos = ++position) == chars.Length) break;
			}

			return result;
		}

		/// <summary>
		/// Returns the count of the remaining tokens
		/// </summary>
		/// <returns>remaining tokens in current string</returns>
		public int CountTokens()
		{
			long startpos = position;
			int tokenCount = 0;
			try 
			{
				// Tokens are counted by consuming them until the end-of-tokens exception, and then
				// position is restored. The delimiter list in force stays as the last NextToken
				// set it.
				while(true)
				{
					this.NextToken();
					tokenCount++;
				}
			}
			catch (ArgumentOutOfRangeException) 
			{
				position = startpos;
				return tokenCount;
			}
		}

		#region IEnumerator Members

		public object Current
		{
			get 
			{
				// Reading Current advances the scanner, so each access returns a different token.
				return this.NextToken();
			}
		}

		public bool MoveNext()
		{
			return zqu();
		}

		public void Reset()
		{
		}

		#endregion
	}
}
