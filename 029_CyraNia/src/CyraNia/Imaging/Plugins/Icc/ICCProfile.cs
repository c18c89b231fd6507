/*
 * Parses an ICC profile from raw bytes into a header and a tag table, validates a few header
 * fields, and then serves the profile for building a colour transform, writing it back to a
 * stream, or printing it. The constructor takes the bytes from a ProfileData and passes them to
 * ReadProfile, which parses the header and tag table from the same array and throws
 * IccProfileException when the platform, device class or connection space check fails. The static
 * helpers read big-endian or optionally little-endian shorts, ints and longs, text and small
 * header records from byte arrays, write ints and longs low byte first, and format values as hex
 * strings or a hex dump. The signature constants are four-character codes turned into ints once,
 * when the type is first used.
 */
using System;
using System.Text;


using System.IO;
using System.Collections;
namespace CyraNia.Imaging.Plugins.Icc
{
	/// <summary>
	/// Abstract class that represents an ICC Profile.
	/// </summary>
	internal abstract class ICCProfile
	{
		private static readonly string NewLine = Environment.NewLine;
		/// <summary>
		/// Each signature constant is EncodeSignature applied to a looked-up string, computed once
		/// in declaration order when the type initializes. ReadProfile compares header fields
		/// against the class and space constants, and BuildTransform uses the tag constants as keys
		/// into the tag table.
		/// </summary>
		public static readonly int ProfileSignature = EncodeSignature(StringTable.Lookup(-1510091235));

		public static readonly int InputDeviceClass = EncodeSignature(StringTable.Lookup(-1510091256));
		public static readonly int DisplayDeviceClass = EncodeSignature(StringTable.Lookup(-1510091257));
		public static readonly int OutputDeviceClass = EncodeSignature(StringTable.Lookup(-1510091214));
		public static readonly int PerceptualIntent = EncodeSignature(StringTable.Lookup(-1510091223));
		public static readonly int RelativeColorimetricIntent = EncodeSignature(StringTable.Lookup(-1510091228));
		public static readonly int ColorSpaceRgb = EncodeSignature(StringTable.Lookup(-1510091181));
		public static readonly int AToB0Tag = EncodeSignature(StringTable.Lookup(-1510091186));
		public static readonly int CurveRedTag = EncodeSignature(StringTable.Lookup(-1510091195));
		public static readonly int CurveGreenTag = EncodeSignature(StringTable.Lookup(-1510091152));
		public static readonly int CurveBlueTag = EncodeSignature(StringTable.Lookup(-1510091153));

		public static readonly int BToA0Tag = EncodeSignature(StringTable.Lookup(-1510091366));
		public static readonly int LutInputTag = EncodeSignature(StringTable.Lookup(-1510091375));
		public static readonly int LutOutputTag = EncodeSignature(StringTable.Lookup(-1510091380));
		public static readonly int ColorantTag = EncodeSignature(StringTable.Lookup(-1510091333));
		public static readonly int DeviceModelTag = EncodeSignature(StringTable.Lookup(-1510091338));
		public static readonly int MediaWhiteTag = EncodeSignature(StringTable.Lookup(-1510091347));
		
		
	    /// <summary>
	    /// ReadProfile fills header and tagTable during construction, and the accessors, ToString,
	    /// BuildTransform and Write read them afterwards. rawData keeps the array they were parsed
	    /// from.
	    /// </summary>
	    private IccHeader header;		
		private IccTagTable tagTable;
		private byte[] rawData;
		private FeatureSwitches switches;

		///<summary>Erstellt eine neue Instanz der <see cref="ICCProfile"/>-Klasse.</summary>
		/// <param name="profileData">ICCProfileData</param>
		protected internal ICCProfile(ProfileData profileData)
		{			
			// rawData must be assigned before ReadProfile runs, because ReadProfile parses from
			// it. If validation throws, construction fails and no instance exists.
			this.switches = profileData.Switches;
			this.rawData = profileData.GetBytes();
			this.ReadProfile(rawData);
		}

		///<summary>Gibt die Größe des ICC-Profils in Bytes an.</summary>
		/// <returns>Größe in Bytes</returns>
		private int GetProfileSize()
		{
			return header.ProfileSize;
		}

		/// <summary>
		/// Each private Get/Set pair below reads or writes one field of header and nothing else.
		/// rawData is never updated, so a change shows up through Header() and Write but not in the
		/// stored bytes.
		/// </summary>
		private void SetProfileSize(int value)
		{		   
			header.ProfileSize = value;
		}

		private int GetCmmType()
		{
			return header.CmmType;
		}

		private void SetCmmType(int value)
		{
			header.CmmType = value;
		}

		private int GetDeviceClass()
		{
			return header.DeviceClass;
		}

		private void SetDeviceClass(int value)
		{
			header.DeviceClass = value;
		}

		private int GetColorSpace()
		{
			return header.ColorSpace;
		}

		private void SetColorSpace(int value)
		{
			header.ColorSpace = value;
		}
		
		private int GetConnectionSpace()
		{
			return header.ConnectionSpace;
		}

		private void SetConnectionSpace(int value)
		{
			header.ConnectionSpace = value;
		}
		
		private int GetPlatform()
		{
			return header.Platform;
		}

		private void SetPlatform(int value)
		{
			header.Platform = value;
		}

		private int GetFlags()
		{
			return header.Flags;
		}

		private void SetFlags(int value)
		{
			header.Flags = value;
		}
		
		private int GetManufacturer()
		{
			return header.Manufacturer;
		}

		private void SetManufacturer(int value)
		{
			header.Manufacturer = value;
		}		
		
		private int GetModel()
		{
			return header.Model;
		}
		
		private void SetModel(int value)
		{
			header.Model = value;
		}		
		
		private int GetAttributes()
		{
			return header.Attributes;
		}
		
		private void SetAttributes(int value)
		{
			header.Attributes = value;
		}		
		
		private int GetRenderingIntent()
		{
			return header.RenderingIntent;
		}
		
		private void SetRenderingIntent(int value)
		{
			header.RenderingIntent = value;
		}
		
		private int GetIlluminant()
		{
			return header.Illuminant;
		}
		
		private void SetIlluminant(int value)
		{
			header.Illuminant = value;
		}
		
		private int GetCreator()
		{
			return header.Creator;
		}
		
		private void SetCreator(int value)
		{
			header.Creator = value;
		}
		
		private int GetChecksum()
		{
			return header.Checksum;
		}
		
		private void SetChecksum(int value)
		{
			header.Checksum = value;
		}
		
		private IccHeaderVersion GetVersion()
		{
			return header.Version;
		}
		
		private void SetVersion(IccHeaderVersion value)
		{
			header.Version = value;
		}
		
		private void SetProfileId(IccProfileId value)
		{
			header.ProfileId = value;
		}
		
		private void SetDateTime(IccDateTime value)
		{
			header.DateTime = value;
		}

		/// <summary>Returns the ICC profile's header.</summary>
		/// <returns>ICCProfileHeader object</returns>
		public virtual IccHeader Header()
		{
			// Returns the stored header field, so Write emits whatever the setters last put there.
			return header;
		}
		
		public virtual IccTagTable Tags()
		{
			return tagTable;
		}
		
		/// <summary>Convert an ASCII String to an int for comparison to the
		/// ICCProfileConstants.
		/// </summary>
		/// <param name="signature">String</param>
		/// <returns>int</returns>
		public static int ParseSignature(String signature)
		{
			// Reads the first four encoded bytes as a big-endian int, with the first character in
			// the high byte. For example, "abcd" gives bytes 61 62 63 64 and the value 0x61626364.
			// Bytes past the fourth are ignored, and fewer than four make the read index past the
			// array end.
			return ReadBigEndianInt(ArrayConverter.GetUtf8Bytes(signature), 0);
		}

		// ---- Static Methods -----------------------------------------------------
		/// <summary>Reads three consecutive 32-bit big-endian values.</summary>
		/// <param name="data">byte[]</param>
		/// <param name="offset">int</param>
		/// <returns>IccProfileId</returns>
		public static IccProfileId ReadVector(byte[] data, int offset)
		{
			// Reads twelve bytes as three big-endian ints, at offset, offset+4 and offset+8.
			int i = ReadBigEndianInt(data, offset);
			int minor = ReadBigEndianInt(data, offset + 4);
			int bcd = ReadBigEndianInt(data, offset + 8);
			return(new IccProfileId(i, minor, bcd));
		}

		/// <summary>Reads four consecutive bytes.</summary>
		/// <param name="data">byte[]</param>
		/// <param name="offset">int</param>
		/// <returns>IccHeaderVersion</returns>
		public static IccHeaderVersion ReadColorant(byte[] data, int offset)
		{
			// Copies four raw bytes without any byte-order conversion, in array order.
			byte first = data[offset];
			byte second = data[offset + 1];
			byte third = data[offset + 2];
			byte fourth = data[offset + 3];
			return(new IccHeaderVersion(first, second, third, fourth));
		}

		/// <summary>Reads six consecutive 16-bit big-endian values.</summary>
		/// <param name="data">byte[]</param>
		/// <param name="offset">int</param>
		/// <returns>IccDateTime</returns>
		public static IccDateTime ReadPrimaryShorts(byte[] data, int offset)
		{
			// Reads twelve bytes as six consecutive big-endian shorts, two bytes apart.
			short i = ReadBigEndianShort(data, offset);
			short minor = ReadBigEndianShort(data, offset + 2);
			short bcd = ReadBigEndianShort(data, offset + 4);
			short hours = ReadBigEndianShort(data, offset + 6);
			short minutes = ReadBigEndianShort(data, offset + 8);
			short seconds = ReadBigEndianShort(data, offset + 10);
			return(new IccDateTime(i, minor, bcd, hours, minutes, seconds));
		}

		///<summary>Method getStringFromBytes.</summary>
		/// <param name="data">byte[]</param>
		/// <param name="offset">int</param>
		/// <param name="size">int</param>
		/// <param name="backwards">boolean</param>
		/// <returns>String</returns>
		public static String ReadAscii(byte[] data, int offset, int size, bool backwards)
		{
			// Copies size bytes into a new array and then decodes them. When backwards is true, it
			// starts at offset+size-1 and walks down. For example, offset 4 and size 3 read
			// data[6], data[5], data[4], so the text comes out reversed.
			int j = 0;
			byte[] nameBytes = new byte[size];
			int incr = backwards ? -1 : 1;
			int i = backwards ? offset + size - 1 : offset;
			while(j < size) {
				nameBytes[j] = data[i];
				i += incr;
				j++;
			}
			return(new String(ArrayConverter.DecodeUtf8CharsFromBytes(nameBytes)));
		}

		/// <summary>Method byteToShort16.</summary>
		/// <param name="data">byte[]</param>
		/// <param name="offset">int</param>
		/// <param name="force">boolean</param>
		/// <returns>short</returns>
		public static short ReadShortWithEndian(byte[] data, int offset, bool force)
		{
			// The & 0xff turns each byte into an int from 0 to 255. With force false the first
			// byte is the high one, so bytes 12 34 give 0x1234. With force true the second byte is
			// high, so the same bytes give 0x3412.
			int i = (int)data[offset] & 0xff;
			int j = (int)data[offset + 1] & 0xff;
			return(force ? (short)((j << 8) | i) : (short)((i << 8) | j));
		}

		/// <summary>Method byteToShort16.</summary>
		/// <param name="data">byte[]</param>
		/// <param name="offset">int</param>
		/// <returns>short</returns>
		public static short ReadBigEndianShort(byte[] data, int offset)
		{
			// The first byte becomes the high eight bits. The cast to short makes results of
			// 0x8000 or more negative; for example, bytes FF FE give -2.
			int low;
			int high = (int)data[offset] & 0xff;
			low = (int)data[offset + 1] & 0xff;
			return((short)((high << 8) | low));
		}

		///<summary>Simple conversion from a 32-bit integer value to 4 bytes.</summary>
		/// <param name="value">int</param>
		/// <returns>byte[]</returns>
		public static byte[] IntToBytes(int value)
		{ //  4 bytes
			// Allocates a fresh four-byte array on every call.
			return WriteInt32(value, new byte[4]);
		}

		/// <summary>Simple conversion from a 32-bit integer value to 4 bytes.  An
		/// optional array may be passed in to be reused/filled-in.  If the
		/// optional array is not passed in, a byte[4] is constructed and returned.</summary>
		/// <param name="value">int</param>
		/// <param name="reusedBytes">byte[]</param>
		/// <returns>byte[]</returns>
		public static byte[] WriteInt32(int value, byte[] reusedBytes)
		{
			// A null array is replaced by a new four-byte one. A shorter array makes the loop
			// index past its end, and a longer one keeps its bytes after index 3 untouched.
			if(reusedBytes == null) {
				reusedBytes = new byte[4];
			}
			// Writes the low byte first, the opposite order from ReadBigEndianInt. For example,
			// 0x01020304 becomes {04, 03, 02, 01}.
			for(int j = 0; j < 4; j++) {
				reusedBytes[j] = (byte)(value & 0xff);
				value >>= 8;
			}
			return(reusedBytes);
		}

		///<summary>Simple conversion from a 64-bit integer value to 8 bytes.</summary>
		/// <param name="value">long</param>
		/// <returns>byte[]</returns>
		public static byte[] LongToBytes(long value)
		{ //  8 bytes
			return WriteInt64(value, new byte[8]);
		}

		/// <summary>Simple conversion from a 64-bit integer value to 8 bytes.  An
		/// optional array may be passed in to be reused/filled-in.  If the
		/// optional array is not passed in, a byte[8] is constructed and returned.</summary>
		/// <param name="value">long</param>
		/// <param name="reusedBytes">byte[]</param>
		/// <returns>byte[]</returns>
		public static byte[] WriteInt64(long value, byte[] reusedBytes)
		{
			// A null array is replaced by a new eight-byte one. As in WriteInt32, the bytes go out
			// low byte first, and only indexes 0 to 7 are written.
			if(reusedBytes == null) {
				reusedBytes = new byte[8];
			}
			for(int j = 0; j < 8; j++) {
				reusedBytes[j] = (byte)(value & 0xffL);
				value >>= 8;
			}
			return(reusedBytes);
		}

		/// <summary>Method byteToInt32.</summary>
		/// <param name="data">byte[]</param>
		/// <param name="offset">int</param>
		/// <param name="force">boolean</param>
		/// <returns>int</returns>
		public static int ReadIntWithEndian(byte[] data, int offset, bool force)
		{
			// The & 0xffff undoes the sign extension of the short. With force true both halves are
			// little-endian and the second half goes on top, so bytes 01 02 03 04 give 0x04030201.
			// With force false the same bytes give 0x01020304.
			int val1 = ReadShortWithEndian(data, offset, force) & 0xffff;
			int val2 = ReadShortWithEndian(data, offset + 2, force) & 0xffff;
			return(force ? ((val2 << 16) | val1) : ((val1 << 16) | val2));
		}

		/// <summary>Method byteToInt32.</summary>
		/// <param name="data">byte[]</param>
		/// <param name="offset">int</param>
		/// <returns>int</returns>
		public static int ReadBigEndianInt(byte[] data, int offset)
		{
			int short2;
			// Each short is masked to 16 bits before shifting; otherwise a negative low half would
			// fill the upper bits with ones. For example, bytes 00 01 FF FE give 0x0001FFFE.
			int short1 = ReadBigEndianShort(data, offset) & 0xffff;
			short2 = ReadBigEndianShort(data, offset + 2) & 0xffff;
			return((short1 << 16) | short2);
		}

		///<summary>Reads a 64-bit big-endian value.</summary>
		/// <param name="data">byte[]</param>
		/// <param name="offset">int</param>
		/// <returns>long</returns>
		public static long ReadBigEndianLong(byte[] data, int offset)
		{
			long int2;
			// Masking with 0xffffffffL stops sign extension of the int halves, so a low half such
			// as 0xFFFFFFFF does not overwrite the high 32 bits.
			long int1 = (long)(ReadBigEndianInt(data, offset)) & 0xffffffffL;
			int2 = (long)(ReadBigEndianInt(data, offset + 4)) & 0xffffffffL;
			return((int1 << 32) | int2);
		}

		/// <summary>
		/// The header and the tag table are both parsed from the full array. An output-class
		/// profile is logged at level 2 before validation and can still pass it.
		/// </summary>
		private void ReadProfile(byte[] data)
		{
			header = new IccHeader(data);
			tagTable = IccTagTable.Parse(data);
			if(GetDeviceClass() == OutputDeviceClass) {
				string message = StringTable.Lookup(-1510091304);
				Logger.GetLogger().Log(2, message);
			}
			// Throws unless three checks hold: the platform field equals ProfileSignature, the
			// device class is the display or output constant, and the connection space equals
			// ColorSpaceRgb. An input-class profile is therefore always rejected here.
			if(GetPlatform() != ProfileSignature || ((GetDeviceClass() != DisplayDeviceClass && GetDeviceClass() != OutputDeviceClass) || GetConnectionSpace() != ColorSpaceRgb)) {
				throw new IccProfileException();
			}
		}

		/// <summary>Returns a text representation of this object.</summary>
		/// <returns>String</returns>
		public override string ToString() 
		{
			// buffer1 collects the header and the tag table, separated by newlines. It is indented
			// as one block, then placed between a looked-up opening text and a closing ']'.
			StringBuilder buffer1 = new StringBuilder(),
			returnBuffer = new StringBuilder(StringTable.Lookup(-1510091577));
			buffer1.Append(NewLine).Append(header);
			buffer1.Append(NewLine).Append(NewLine).Append(tagTable);
			
			returnBuffer.Append(ProfileData.Indent(StringTable.Lookup(-1510136381), buffer1));
			return(returnBuffer.Append(']').ToString());
		}

		/// <summary>Convert a byte to a HEX String</summary>
		/// <param name="value">byte</param>
		/// <returns>String</returns>
		public static String FormatByteHex(byte value)
		{
			// Values below 16 get a looked-up prefix in front of their hex digits. At most the
			// last two characters are kept.
			String s = ((value >= 0) && (value < 16) ? StringTable.Lookup(-1510091542) : "") + System.Convert.ToString((int)value, 16);
			if(s.Length > 2) s = s.Substring(s.Length - 2);
			return(s);
		}

		/// <summary>Convert a short to a HEX String</summary>
		/// <param name="value">short</param>
		/// <returns>String</returns>
		public static String FormatShortHex(short value)
		{
			String s;
			// The branches add a different looked-up prefix for one, two or three hex digits.
			// Negative values fall to the last branch, where Convert.ToString gives eight
			// two's-complement digits; for example, -1 gives "ffffffff", which the trim below cuts
			// to "ffff".
			if(value >= 0 && value < 16)
				s = StringTable.Lookup(-1510091550) + System.Convert.ToString((int)value, 16);
			else if(value >= 0 && value < 256)
				s = StringTable.Lookup(-1510091752) + System.Convert.ToString((int)value, 16);
			else if(value >= 0 && value < 4096)
				s = StringTable.Lookup(-1510091542) + System.Convert.ToString((int)value, 16);
			else
				s = System.Convert.ToString((int)value, 16);
			if(s.Length > 4) s = s.Substring(s.Length - 4);
			return(s);
		}

		///<summary>Convert an Int to a Hex String</summary>
		/// <param name="value">int</param>
		/// <returns>String</returns>
		public static String FormatIntHex(int value)
		{
			String s;
			// The thresholds step by one hex digit each, from 16 up to 268435456, and each picks
			// its own looked-up prefix. Negative ints and values from 0x10000000 up take no
			// prefix; a negative one prints as eight two's-complement digits, so the trim to eight
			// changes nothing.
			if(value >= 0 && value < 16)
				s = StringTable.Lookup(-1510091759) + System.Convert.ToString(value, 16);
			else if(value >= 0 && value < 256)
				s = StringTable.Lookup(-1510091773) + System.Convert.ToString(value, 16);
			else if(value >= 0 && value < 4096)
				s = StringTable.Lookup(-1510091716) + System.Convert.ToString(value, 16);
			else if(value >= 0 && value < 65536)
				s = StringTable.Lookup(-1510091736) + System.Convert.ToString(value, 16);
			else if(value >= 0 && value < 1048576)
				s = StringTable.Lookup(-1510091550) + System.Convert.ToString(value, 16);
			else if(value >= 0 && value < 16777216)
				s = StringTable.Lookup(-1510091752) + System.Convert.ToString(value, 16);
			else if(value >= 0 && value < 268435456)
				s = StringTable.Lookup(-1510091542) + System.Convert.ToString(value, 16);
			else
				s = System.Convert.ToString(value, 16);
			if(s.Length > 8) s = s.Substring(s.Length - 8);
			return(s);
		}

		///<summary>Method toStringData.</summary>
		/// <param name="data">byte[]</param>
		/// <returns>String</returns>
		public static String HexDump(byte[] data)
		{
			int i, r, cycles, left, offset;
			StringBuilder returnBuffer;
			StringBuilder asciiBuffer = null;
			StringBuilder hexBuffer = null;
			StringBuilder buffer = new StringBuilder();
			// Full 16-byte rows come first, then one last row for the remaining bytes. For
			// example, 40 bytes give cycles 2 and left 8, with row labels 0, 10 and 20 in hex.
			offset = 16;
			cycles = data.Length / offset;
			left = data.Length % offset;
			byte[] linenum = new byte[8];
			for(r = 0, i = 0; r < cycles; r++) {
				hexBuffer = new StringBuilder();
				asciiBuffer = new StringBuilder();
				for(int z = 0; z < 8; z++)
					linenum[z] = 0;
				// The row's byte offset in hex is copied right-aligned into the eight-byte label
				// buffer, and the leading positions stay zero bytes.
				byte[] ln = System.Text.Encoding.ASCII.GetBytes(System.Convert.ToString(r * 16, 16));
				for(int k = 0, l = linenum.Length - ln.Length; k < ln.Length; k++, l++)
					linenum[l] = ln[k];
				returnBuffer = new StringBuilder(new String(ArrayConverter.DecodeUtf8CharsFromBytes(linenum)));
				for(int j = 0; j < offset; j++) {
					// i counts the bytes used so far, so the separator follows every second byte
					// of the data. The text column shows letters, '$' and '_' as they are, and '.'
					// for any other byte.
					byte b = data[i++];
					hexBuffer.Append(FormatByteHex(b)).Append((i % 2 == 0 ? StringTable.Lookup(-1510126724) : ""));
					if((Char.IsLetter((char)b)) || ((char)b).CompareTo('$') == 0 || ((char)b).CompareTo('_') == 0) {
						asciiBuffer.Append((char)b);
					} else {
						asciiBuffer.Append('.');
					}
				}
				buffer.Append(returnBuffer).Append(StringTable.Lookup(-1510091737)).Append(hexBuffer).Append(StringTable.Lookup(-1510091694)).Append(asciiBuffer).Append(NewLine);
			}
			// The last row is built even when left is 0. So 32 bytes, or an empty array, end with
			// a row holding only filler entries.
			hexBuffer = new StringBuilder();
			asciiBuffer = new StringBuilder();
			for(int z = 0; z < 8; z++)
				linenum[z] = 0;
			byte[] ln3 = System.Text.Encoding.ASCII.GetBytes(System.Convert.ToString(r * 16, 16));
			for(int let = 0, k = linenum.Length - ln3.Length; let < ln3.Length; let++, k++)
				linenum[k] = ln3[let];
			returnBuffer = new StringBuilder(Encoding.ASCII.GetString(linenum));
			for(int j = 0; j < left; j++) {
				byte b = data[i++];
				hexBuffer.Append(FormatByteHex(b)).Append((i % 2 == 0 ? StringTable.Lookup(-1510126724) : ""));
				if((Char.IsLetter((char)b)) || ((char)b).CompareTo('$') == 0 || ((char)b).CompareTo('_') == 0) {
					asciiBuffer.Append((char)b);
				} else {
					asciiBuffer.Append('.');
				}
			}
			// The filler loop pads the hex column out to 16 entries, so the text column lines up
			// with the full rows.
			for(int j = left; j < 16; j++) {
				hexBuffer.Append(StringTable.Lookup(-1510136381)).Append(j % 2 == 0 ? StringTable.Lookup(-1510126724) : "");
			}
			buffer.Append(returnBuffer).Append(StringTable.Lookup(-1510091737)).Append(hexBuffer).Append(StringTable.Lookup(-1510091694)).Append(asciiBuffer).Append(NewLine);
			return(buffer.ToString());
		}

		/// <summary>Builds the colour transform from the profile's tags.</summary>
		/// <returns>IccTransform</returns>
		public virtual IccTransform BuildTransform()
		{
			// The cast throws if the entry has another type. A null result moves on to the BToA0
			// path.
			GradientSource matrix = (GradientSource)this.tagTable[AToB0Tag];
			if(matrix != null) return IccTransform.Create(matrix);
			matrix = (GradientSource)this.tagTable[BToA0Tag];
			// The BToA0 path needs the two LUT entries and the three XYZ curve entries as well.
			// Any of them may be null when passed to Create.
			if(matrix != null) {
				GradientSource white = (GradientSource)this.tagTable[LutInputTag],
				cya = (GradientSource)this.tagTable[LutOutputTag];
				XyzTag red = (XyzTag)this.tagTable[CurveRedTag],
				green = (XyzTag)this.tagTable[CurveGreenTag],
				blue = (XyzTag)this.tagTable[CurveBlueTag];
				return IccTransform.Create(matrix, white, cya, red, green, blue);
			}
			// Reached only when neither an AToB0 nor a BToA0 entry is found.
			throw new IccProfileException(StringTable.Lookup(-1510091704));
		}

		/// <summary>Write the ICC Profile to the FileStream.</summary>
		/// <param name="fileStream">FileStream</param>
		public virtual void Write(FileStream fileStream)
		{
			// Writes the header before the tag table. The stream is neither flushed nor closed
			// here.
			this.Header().WriteHeader(fileStream);
			this.Tags().Write(fileStream);
		}

		///<summary>Gibt einen Int für die vier Zeichen ASCII-Werte zurück.</summary>
		/// <param name="signature">String</param>
		/// <returns>int</returns>
		private static int EncodeSignature(string signature)
		{
			// Reversing the ASCII bytes and reading them with BitConverter gives, on a
			// little-endian host, the same value as ParseSignature: "abcd" reverses to 64 63 62 61
			// and reads as 0x61626364. Longer strings keep only their last four characters after
			// the reversal.
			byte[] data = System.Text.Encoding.ASCII.GetBytes(signature);
			System.Array.Reverse(data);
			return System.BitConverter.ToInt32(data, 0);
		}

		[Serializable]
		private sealed partial class TagNameTable:Hashtable
		{
			/// <summary>
			/// A single static table for the whole type, wrapped by Hashtable.Synchronized so that
			/// writes to it are serialized across threads.
			/// </summary>
			static Hashtable names = Hashtable.Synchronized(new Hashtable());

			/// <summary>
			/// Runs once, before the type is first used, and registers 19 pairs of an integer key
			/// and a looked-up name.
			/// </summary>
			static TagNameTable()
			{
				Register(1651532643, StringTable.Lookup(-1510088755));
				Register(1919251299, StringTable.Lookup(-1510088722));
				Register(1667523942, StringTable.Lookup(-1510088949));
				Register(1668246642, StringTable.Lookup(-1510088908));
				Register(1668112752, StringTable.Lookup(-1510088873));
				Register(1785737827, StringTable.Lookup(-1510088845));
				Register(1919251300, StringTable.Lookup(-1510089069));
				Register(1718909296, StringTable.Lookup(-1510089036));
				Register(1768449138, StringTable.Lookup(-1510089000));
				Register(1685074537, StringTable.Lookup(-1510089021));
				Register(1785737832, StringTable.Lookup(-1510088989));
				Register(1783636000, StringTable.Lookup(-1510089196));
				Register(1885564018, StringTable.Lookup(-1510089156));
				Register(1919251232, StringTable.Lookup(-1510089182));
				Register(1970433056, StringTable.Lookup(-1510089129));
				Register(1970628964, StringTable.Lookup(-1510089151));
				Register(1969843814, StringTable.Lookup(-1510089104));
				Register(1969451892, StringTable.Lookup(-1510089116));
				Register(2020437024, StringTable.Lookup(-1510089336));
			}
		}
	}
}
