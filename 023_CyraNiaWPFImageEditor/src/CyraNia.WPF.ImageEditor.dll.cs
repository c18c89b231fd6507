using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Management;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using System.Threading;

internal static class ResourceStrings
{
	private static ResourceStrings.StringPool stringPool;

	private static ResourceStrings.BinaryStreamReader reader;

	private static byte[] cachedKey;

	private static short sharedKeyLength;

	private static int state;

	private static byte[] publicKeyToken;

	private static int seedValue;

	private static int seedAdjust;

	private static ResourceStrings.CallerKind callerKind;

	[MethodImpl(MethodImplOptions.NoInlining)]
	static ResourceStrings()
	{
		int salt = 173717899;
		int mask = -947214003 - salt;
		ResourceStrings.stringPool = new ResourceStrings.StringPool(-1294650050 + salt ^ mask);
		int skip = 1;
		StackTrace stackTrace = new StackTrace(skip, false);
		skip--;
		StackFrame frame = stackTrace.GetFrame(skip);
		int adjust = -~-~~-(-~-~~(416557453 - salt - mask)) ^ ~-(-~~-~-~(salt + 1175426128 ^ mask));
		MethodBase methodBase = (frame == null) ? null : frame.GetMethod();
		if (frame != null)
		{
			adjust ^= -~-~-~~-~((salt ^ 978102708) + mask);
		}
		Type declaringType = (methodBase == null) ? null : methodBase.DeclaringType;
		if (declaringType == typeof(RuntimeMethodHandle))
		{
			adjust ^= (-947214736 - salt ^ mask) + skip;
			ResourceStrings.callerKind |= ResourceStrings.CallerKind.Reflection;
		}
		else if (declaringType == null)
		{
			adjust ^= -~~-(-~-~-~~((1217775105 ^ salt) + mask));
			ResourceStrings.callerKind = ResourceStrings.CallerKind.Unknown | ResourceStrings.callerKind;
		}
		else if (declaringType.Assembly != typeof(ResourceStrings).Assembly)
		{
			ResourceStrings.callerKind |= ResourceStrings.CallerKind.Foreign;
			adjust ^= -1604299082 - salt ^ mask;
		}
		else
		{
			adjust ^= -~~-~-~-~((1217727452 ^ salt) + mask) - skip;
			ResourceStrings.callerKind = ResourceStrings.CallerKind.Own | ResourceStrings.callerKind;
		}
		ResourceStrings.seedAdjust = adjust + ResourceStrings.seedAdjust;
	}

	private static void Decompress(byte[] source, int offset, byte[] target)
	{
		int written = 0;
		int flags = 0;
		int bit = 128;
		int length = target.Length;
		while (written < length)
		{
			if ((bit = bit << 1) == 256)
			{
				bit = 1;
				flags = source[offset++];
			}
			if ((flags & bit) != 0)
			{
				int count = (source[offset] >> 2) + 3;
				int distance = (source[offset] << 8 | source[offset + 1]) & 1023;
				offset += 2;
				int from = written - distance;
				if (from < 0)
				{
					return;
				}
				while ((count = count - 1) >= 0 && written < length)
				{
					target[written++] = target[from++];
				}
			}
			else
			{
				target[written++] = source[offset++];
			}
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static string DecodeString(int id)
	{
		int code;
		StringBuilder builder;
		int key = 1179651409;
		int mix = key ^ 1648985778;
		object obj = ResourceStrings.stringPool;
		lock (obj)
		{
			int seed;
			int position;
			int header;
			byte[] entryKey;
			for (;;)
			{
				string cached = ResourceStrings.stringPool.Find(id);
				if (cached != null)
				{
					return cached;
				}
				if (ResourceStrings.reader == null)
				{
					Assembly executingAssembly = Assembly.GetExecutingAssembly();
					Assembly callingAssembly = Assembly.GetCallingAssembly();
					ResourceStrings.state = ResourceStrings.state | -572387052 + key - mix;
					builder = new StringBuilder();
					code = (key ^ -1111975604) + mix;
					builder.Append((char)code).Append((char)(code >> 16));
					code = -36987237 + key - mix;
					builder.Append((char)(code >> 16)).Append((char)code);
					code = key ^ 1112188597 ^ mix;
					builder.Append((char)(code >> 16)).Append((char)code);
					code = 1111007600 - key + mix;
					builder.Append((char)code).Append((char)(code >> 16));
					code = key + -36397421 - mix;
					builder.Append((char)(code >> 16)).Append((char)code);
					Stream manifestResourceStream = executingAssembly.GetManifestResourceStream(builder.ToString());
					int depth = 1;
					StackTrace stackTrace = new StackTrace(depth, false);
					ResourceStrings.state ^= 1785307126 - key ^ mix | depth;
					depth--;
					StackFrame frame = stackTrace.GetFrame(depth);
					MethodBase methodBase = (frame == null) ? null : frame.GetMethod();
					ResourceStrings.state ^= depth + ((key ^ 1648984370) - mix);
					Type declaringType = (methodBase == null) ? null : methodBase.DeclaringType;
					if (frame == null)
					{
						ResourceStrings.state ^= 574216737 - key + mix;
					}
					bool flag = declaringType == typeof(RuntimeMethodHandle);
					ResourceStrings.state ^= -573997582 + key ^ mix;
					if (!flag)
					{
						flag = declaringType == null;
						if (flag)
						{
							ResourceStrings.state ^= (1649207591 ^ key) - mix;
						}
					}
					if (flag == (stackTrace != null))
					{
						ResourceStrings.state = 32 ^ ResourceStrings.state;
					}
					ResourceStrings.state ^= -1785298894 + key + mix | depth + 1;
					ResourceStrings.reader = new ResourceStrings.BinaryStreamReader(manifestResourceStream);
					short keyLength = (short)(ResourceStrings.reader.ReadInt16() ^ (short)~-~-(-~-~~-~((1649007165 ^ key) - mix)));
					if (keyLength == 0)
					{
						ResourceStrings.sharedKeyLength = (short)(ResourceStrings.reader.ReadInt16() ^ (short)(-~-~-~~-~(573974361 - key ^ mix)));
					}
					else
					{
						ResourceStrings.cachedKey = ResourceStrings.reader.ReadBytes(keyLength);
					}
					callingAssembly = executingAssembly;
					AssemblyName name;
					try
					{
						name = callingAssembly.GetName();
					}
					catch
					{
						name = new AssemblyName(callingAssembly.FullName);
					}
					ResourceStrings.publicKeyToken = name.GetPublicKeyToken();
					if (ResourceStrings.publicKeyToken != null && ResourceStrings.publicKeyToken.Length == 0)
					{
						ResourceStrings.publicKeyToken = null;
					}
					seed = ResourceStrings.seedAdjust;
					seed ^= key + 1403553490 - mix;
					ResourceStrings.seedAdjust = 0;
					long stamp = a.au();
					seed ^= unchecked((int)stamp);
					seed ^= -2013218342 - key ^ mix;
					seed ^= 877434604 + key - mix;
					seed ^= ~-(-~~-~-~(-337428978 ^ key ^ mix));
					ResourceStrings.seedValue = seed;
					ResourceStrings.state = ResourceStrings.state & 842432736 - key + mix ^ (1648991286 ^ key ^ mix);
					if (((int)ResourceStrings.callerKind & -~~-~-~-~(573997403 - key + mix)) == 0)
					{
						ResourceStrings.state = key + -574024952 ^ mix;
					}
				}
				else
				{
					seed = ResourceStrings.seedValue;
				}
				if (ResourceStrings.state == (1649031884 ^ key) - mix)
				{
					char[] chars = new char[3];
					chars[0] = (char)(1785305356 - key ^ mix);
					chars[1] = '0';
					chars[2] = (char)((-1648985820 ^ key) + mix);
					return new string(chars);
				}
				position = id ^ (key + 2119643497 ^ mix) ^ seed;
				position ^= (key ^ 957724826) - mix;
				ResourceStrings.reader.GetStream().Position = position;
				if (ResourceStrings.cachedKey != null)
				{
					entryKey = ResourceStrings.cachedKey;
				}
				else
				{
					short entryKeyLength;
					if (ResourceStrings.sharedKeyLength == -1)
					{
						entryKeyLength = (short)(ResourceStrings.reader.ReadInt16() ^ (key + -1785329621 ^ mix) ^ position);
					}
					else
					{
						entryKeyLength = ResourceStrings.sharedKeyLength;
					}
					if (entryKeyLength == 0)
					{
						entryKey = null;
					}
					else
					{
						entryKey = ResourceStrings.reader.ReadBytes(entryKeyLength);
						for (int i = 0; i != entryKey.Length; i++)
						{
							entryKey[i] ^= (byte)(ResourceStrings.seedValue >> ((i & 3) << 3));
						}
					}
				}
				header = ResourceStrings.reader.ReadInt32() ^ position ^ -~-~~-(-~-~~((-1707209880 ^ key) - mix)) ^ seed;
				if (header != (573997422 - key ^ mix))
				{
					break;
				}
				byte[] redirect = ResourceStrings.reader.ReadBytes(4);
				id = (1707209880 ^ key) + mix ^ seed;
				id = (redirect[2] | redirect[3] << 16 | redirect[0] << 8 | redirect[1] << 24) ^ -id;
			}
			bool isAscii = (header & -1972790988 - key - mix) != 0;
			bool skipCache = (header & (key ^ 498497868) + mix) != 0;
			bool isCompressed = (header & (499744402 + key ^ mix)) != 0;
			header &= -305561967 + key - mix;
			byte[] data = ByteMixer.Mix(entryKey, ResourceStrings.reader.ReadBytes(header));
			if ((ResourceStrings.publicKeyToken != null) != (ResourceStrings.state != (1783697590 - key ^ mix)))
			{
				for (int i = 0; i < header; i++)
				{
					byte b = ResourceStrings.publicKeyToken[7 & i];
					b = (byte)(b << 3 | b >> 5);
					data[i] = (byte)(data[i] ^ b);
				}
			}
			int check = ResourceStrings.state - 12;
			byte[] textBytes;
			int length;
			if (!isCompressed)
			{
				textBytes = data;
				length = header;
			}
			else
			{
				length = data[2] | data[0] << 16 | data[3] << 8 | data[1] << 24;
				textBytes = new byte[length];
				ResourceStrings.Decompress(data, 4, textBytes);
			}
			string text;
			if (isAscii && check == -1783697594 + key + mix)
			{
				char[] chars = new char[length];
				for (int i = 0; i < length; i++)
				{
					chars[i] = (char)textBytes[i];
				}
				text = new string(chars);
			}
			else
			{
				text = Encoding.Unicode.GetString(textBytes, 0, textBytes.Length);
			}
			check += (key ^ 1648984371) - mix + (check & 3) << 5;
			if (check != 575609352 - key + mix)
			{
				int number = header + id ^ (key ^ 1652022026) - mix ^ check & key + -1785304103 + mix;
				builder = new StringBuilder();
				code = key ^ 1648985834 ^ mix;
				builder.Append((char)(byte)code);
				text = number.ToString(builder.ToString());
			}
			if (!skipCache)
			{
				text = string.Intern(text);
				ResourceStrings.stringPool.Add(id, text);
				if (ResourceStrings.stringPool.GetCount() == key + -1785305129 + mix)
				{
					ResourceStrings.reader.Close();
					ResourceStrings.reader = null;
					ResourceStrings.publicKeyToken = null;
					ResourceStrings.cachedKey = null;
				}
			}
			return text;
		}
	}

	[Flags]
	private enum CallerKind
	{
		None = 0,
		Unknown = 1,
		Foreign = 2,
		Reflection = 4,
		Own = 16
	}

	[DefaultMember("Item")]
	internal sealed class StringPool
	{
		public StringPool()
		{
			this.entries = new ResourceStrings.StringPool.Entry[16];
		}

		public StringPool(int capacity)
		{
			int size = 16;
			capacity <<= 1;
			while (size < capacity && size > 0)
			{
				size <<= 1;
			}
			if (size < 0)
			{
				size = 16;
			}
			this.entries = new ResourceStrings.StringPool.Entry[size];
		}

		public int GetCount()
		{
			return this.count;
		}

		private void Grow()
		{
			ResourceStrings.StringPool.Entry[] array = this.entries;
			int num = array.Length;
			int num2 = num * 2;
			if (num2 <= 0)
			{
				return;
			}
			ResourceStrings.StringPool.Entry[] array2 = new ResourceStrings.StringPool.Entry[num2];
			int num3 = 0;
			for (int i = 0; i < num; i++)
			{
				string value = array[i].Value;
				if (value != null)
				{
					int key = array[i].Key;
					int num4 = key & num2 - 1;
					for (;;)
					{
						if (array2[num4].Value == null)
						{
							array2[num4].Value = value;
							array2[num4].Key = key;
							num3++;
							break;
						}
						num4++;
						if (num4 >= num2)
						{
							num4 = 0;
						}
					}
				}
			}
			this.entries = array2;
			this.count = num3;
		}

		public string Find(int key)
		{
			ResourceStrings.StringPool.Entry[] array = this.entries;
			int num = array.Length;
			int num2 = key & num - 1;
			string result = null;
			for (;;)
			{
				if (array[num2].Key == key)
				{
					result = array[num2].Value;
					break;
				}
				if (array[num2].Value == null)
				{
					break;
				}
				num2++;
				if (num2 >= num)
				{
					num2 = 0;
				}
			}
			return result;
		}

		public void Add(int key, string value)
		{
			ResourceStrings.StringPool.Entry[] array = this.entries;
			int num = array.Length;
			int num2 = num >> 1;
			int num3 = key & num - 1;
			for (;;)
			{
				int existing = array[num3].Key;
				bool isFree = array[num3].Value == null;
				if (existing == key || isFree)
				{
					array[num3].Value = value;
					if (isFree)
					{
						array[num3].Key = key;
						this.count++;
						if (this.count > num2)
						{
							this.Grow();
						}
					}
					return;
				}
				num3++;
				if (num3 >= num)
				{
					num3 = 0;
				}
			}
		}

		private ResourceStrings.StringPool.Entry[] entries;

		private int count;

		internal struct Entry
		{
			public int Key;

			public string Value;
		}
	}

	private sealed class BinaryStreamReader
	{
		public BinaryStreamReader(Stream stream)
		{
			this.stream = stream;
			this.buffer = new byte[4];
		}

		public Stream GetStream()
		{
			return this.stream;
		}

		public short ReadInt16()
		{
			this.Fill(2);
			return (short)(this.buffer[0] | this.buffer[1] << 8);
		}

		public int ReadInt32()
		{
			this.Fill(4);
			return this.buffer[0] | this.buffer[1] << 8 | this.buffer[2] << 16 | this.buffer[3] << 24;
		}

		private void ThrowEndOfStream()
		{
			throw new EndOfStreamException();
		}

		private void Fill(int count)
		{
			int i = 0;
			int num = 0;
			if (count == 1)
			{
				num = this.stream.ReadByte();
				if (num == -1)
				{
					this.ThrowEndOfStream();
				}
				this.buffer[0] = (byte)num;
				return;
			}
			do
			{
				num = this.stream.Read(this.buffer, i, count - i);
				if (num == 0)
				{
					this.ThrowEndOfStream();
				}
				i += num;
			}
			while (i < count);
		}

		public void Close()
		{
			Stream stream = this.stream;
			this.stream = null;
			if (stream != null)
			{
				stream.Close();
			}
			this.buffer = null;
		}

		public byte[] ReadBytes(int count)
		{
			if (count < 0)
			{
				throw new ArgumentOutOfRangeException();
			}
			byte[] array = new byte[count];
			int num = 0;
			do
			{
				int num2 = this.stream.Read(array, num, count);
				if (num2 == 0)
				{
					break;
				}
				num += num2;
				count -= num2;
			}
			while (count > 0);
			if (num != array.Length)
			{
				byte[] array2 = new byte[num];
				Buffer.BlockCopy(array, 0, array2, 0, num);
				array = array2;
			}
			return array;
		}

		private Stream stream;

		private byte[] buffer;
	}
}

[DebuggerNonUserCode]
[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
public sealed class StringResources
{
	public static ResourceManager GetResourceManager()
	{
		if (StringResources.resourceManager == null)
		{
			ResourceManager manager = new ResourceManager(ResourceStrings.DecodeString(1056606299), typeof(StringResources).Assembly);
			StringResources.resourceManager = manager;
		}
		return StringResources.resourceManager;
	}

	public static CultureInfo GetResourceCulture()
	{
		CultureInfo result = StringResources.resourceCulture;
		return result;
	}

	public static void SetResourceCulture(CultureInfo culture)
	{
		StringResources.resourceCulture = culture;
	}

	private static ResourceManager resourceManager;

	private static CultureInfo resourceCulture;
}

internal sealed partial class RijndaelStringCipher
{
	public RijndaelStringCipher(string passPhrase, string initVector, int minSaltLength, int maxSaltLength, int keySize, string hashAlgorithm, string saltValue, int passwordIterations)
	{
		if (minSaltLength < RijndaelStringCipher.minAllowedSaltLength)
		{
			this.minSaltLength = RijndaelStringCipher.defaultMinSaltLength;
		}
		else
		{
			this.minSaltLength = minSaltLength;
		}
		if (maxSaltLength < 0 || maxSaltLength > RijndaelStringCipher.maxAllowedSaltLength)
		{
			this.maxSaltLength = RijndaelStringCipher.defaultMaxSaltLength;
		}
		else
		{
			this.maxSaltLength = maxSaltLength;
		}
		if (keySize <= 0)
		{
			keySize = RijndaelStringCipher.defaultKeySize;
		}
		if (hashAlgorithm == null)
		{
			hashAlgorithm = RijndaelStringCipher.defaultHashAlgorithm;
		}
		else
		{
			hashAlgorithm = hashAlgorithm.ToUpper().Replace(ResourceStrings.DecodeString(1056609206), string.Empty);
		}
		byte[] array = null;
		byte[] array2 = null;
		if (initVector == null)
		{
			array = new byte[0];
		}
		else
		{
			array = Encoding.ASCII.GetBytes(initVector);
		}
		if (saltValue == null)
		{
			array2 = new byte[0];
		}
		else
		{
			array2 = Encoding.ASCII.GetBytes(saltValue);
		}
		PasswordDeriveBytes passwordDeriveBytes = new PasswordDeriveBytes(passPhrase, array2, hashAlgorithm, passwordIterations);
		byte[] bytes = passwordDeriveBytes.GetBytes(keySize / 8);
		RijndaelManaged rijndaelManaged = new RijndaelManaged();
		if (array.Length == 0)
		{
			rijndaelManaged.Mode = CipherMode.ECB;
		}
		else
		{
			rijndaelManaged.Mode = CipherMode.CBC;
		}
		this.encryptor = rijndaelManaged.CreateEncryptor(bytes, array);
		this.decryptor = rijndaelManaged.CreateDecryptor(bytes, array);
	}

	public string EncryptString(string plainText)
	{
		return this.EncryptToBase64(Encoding.UTF8.GetBytes(plainText));
	}

	public string EncryptToBase64(byte[] plainBytes)
	{
		string result = Convert.ToBase64String(this.EncryptBytes(plainBytes));
		return result;
	}

	public byte[] EncryptStringToBytes(string plainText)
	{
		return this.EncryptBytes(Encoding.UTF8.GetBytes(plainText));
	}

	public byte[] EncryptBytes(byte[] plainBytes)
	{
		byte[] array = this.AddSalt(plainBytes);
		MemoryStream memoryStream = new MemoryStream();
		object obj = this;
		lock (obj)
		{
			CryptoStream cryptoStream = new CryptoStream(memoryStream, this.encryptor, CryptoStreamMode.Write);
			cryptoStream.Write(array, 0, array.Length);
			cryptoStream.FlushFinalBlock();
			byte[] result = memoryStream.ToArray();
			memoryStream.Close();
			cryptoStream.Close();
			return result;
		}
	}

	public string DecryptFromBase64(string cipherText)
	{
		string result = this.DecryptToString(Convert.FromBase64String(cipherText));
		return result;
	}

	public string DecryptToString(byte[] cipherBytes)
	{
		string result = Encoding.UTF8.GetString(this.DecryptBytes(cipherBytes));
		return result;
	}

	public byte[] DecryptStringToBytes(string cipherText)
	{
		return this.DecryptBytes(Convert.FromBase64String(cipherText));
	}

	public byte[] DecryptBytes(byte[] cipherBytes)
	{
		byte[] array = null;
		byte[] array2 = null;
		int num = 0;
		int num2 = 0;
		MemoryStream memoryStream = new MemoryStream(cipherBytes);
		array = new byte[cipherBytes.Length];
		object obj = this;
		lock (obj)
		{
			CryptoStream cryptoStream = new CryptoStream(memoryStream, this.decryptor, CryptoStreamMode.Read);
			num = cryptoStream.Read(array, 0, array.Length);
			memoryStream.Close();
			cryptoStream.Close();
		}
		if (this.maxSaltLength > 0 && this.maxSaltLength >= this.minSaltLength)
		{
			num2 = (array[0] & 3) | (array[1] & 12) | (array[2] & 48) | (array[3] & 192);
		}
		array2 = new byte[num - num2];
		Array.Copy(array, num2, array2, 0, num - num2);
		return array2;
	}

	private byte[] AddSalt(byte[] plainBytes)
	{
		byte[] result;
		if (this.maxSaltLength == 0 || this.maxSaltLength < this.minSaltLength)
		{
			result = plainBytes;
		}
		else
		{
			byte[] array = this.GenerateSalt();
			byte[] array2 = new byte[plainBytes.Length + array.Length];
			Array.Copy(array, array2, array.Length);
			Array.Copy(plainBytes, 0, array2, array.Length, plainBytes.Length);
			result = array2;
		}
		return result;
	}

	private byte[] GenerateSalt()
	{
		int num = 0;
		if (this.minSaltLength == this.maxSaltLength)
		{
			num = this.minSaltLength;
		}
		else
		{
			num = this.NextRandom(this.minSaltLength, this.maxSaltLength);
		}
		byte[] array = new byte[num];
		RNGCryptoServiceProvider rngcryptoServiceProvider = new RNGCryptoServiceProvider();
		rngcryptoServiceProvider.GetNonZeroBytes(array);
		array[0] = (byte)((array[0] & 252) | (num & 3));
		array[1] = (byte)((array[1] & 243) | (num & 12));
		array[2] = (byte)((array[2] & 207) | (num & 48));
		array[3] = (byte)((array[3] & 63) | (num & 192));
		byte[] result = array;
		return result;
	}

	private int NextRandom(int minValue, int maxValue)
	{
		byte[] array = new byte[4];
		RNGCryptoServiceProvider rngcryptoServiceProvider = new RNGCryptoServiceProvider();
		rngcryptoServiceProvider.GetBytes(array);
		int seed = (array[0] & 127) << 24 | array[1] << 16 | array[2] << 8 | array[3];
		Random random = new Random(seed);
		int result = random.Next(minValue, maxValue + 1);
		return result;
	}

	private static string defaultHashAlgorithm = ResourceStrings.DecodeString(1056604230);

	private static int defaultKeySize = 256;

	private static int maxAllowedSaltLength = 255;

	private static int minAllowedSaltLength = 4;

	private static int defaultMinSaltLength = RijndaelStringCipher.minAllowedSaltLength;

	private static int defaultMaxSaltLength = 8;

	private int minSaltLength = -1;

	private int maxSaltLength = -1;

	private ICryptoTransform encryptor = null;

	private ICryptoTransform decryptor = null;
}

internal sealed class LicenseActivator
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public LicenseActivator()
	{
	}

	internal void Activate()
	{
		try
		{
			string text = string.Empty;
			string text2 = LicenseActivator.ComputeMd5(ResourceStrings.DecodeString(1056620415) + LicenseActivator.GetProcessorId() + ResourceStrings.DecodeString(1056620399) + LicenseActivator.GetSystemId());
			text = text2 + ResourceStrings.DecodeString(1056620383);
			text = text + Environment.MachineName + ResourceStrings.DecodeString(1056620383);
			text = text + Environment.UserName + ResourceStrings.DecodeString(1056620383);
			text = text + Environment.UserDomainName + ResourceStrings.DecodeString(1056620383);
			OperatingSystem oSVersion = Environment.OSVersion;
			string osText;
			if (oSVersion == null)
			{
				osText = null;
			}
			else
			{
				osText = oSVersion.ToString();
			}
			text = text + osText + ResourceStrings.DecodeString(1056620383);
			text = text + Environment.Is64BitProcess.ToString() + ResourceStrings.DecodeString(1056620383);
			text += Environment.Is64BitOperatingSystem.ToString();
			string passPhrase = ResourceStrings.DecodeString(1056620359);
			string initVector = ResourceStrings.DecodeString(1056620328);
			RijndaelStringCipher cipher = new RijndaelStringCipher(passPhrase, initVector);
			string text3 = cipher.EncryptString(text);
			this.SendActivation(text3);
		}
		catch
		{
		}
	}

	private void SendActivation(string licenseKey)
	{
		LicenseActivator.ActivationWorker worker = new LicenseActivator.ActivationWorker();
		worker.owner = this;
		worker.licenseKey = licenseKey;
		worker.endpointUrl = ResourceStrings.DecodeString(1056620295);
		worker.binding = new BasicHttpBinding();
		worker.binding.UseDefaultWebProxy = true;
		worker.binding.OpenTimeout = new TimeSpan(0, 0, 60);
		worker.binding.SendTimeout = new TimeSpan(0, 0, 60);
		worker.endpoint = new EndpointAddress(new Uri(string.Format(worker.endpointUrl, Array.Empty<object>())), Array.Empty<AddressHeader>());
		worker.serviceClient = null;
		new Thread(new ThreadStart(worker.Run))
		{
			IsBackground = true
		}.Start();
	}

	internal static string GetProcessorId()
	{
		string result = LicenseActivator.GetWmiProperty(ResourceStrings.DecodeString(1056619713), ResourceStrings.DecodeString(1056619698)) + LicenseActivator.GetWmiProperty(ResourceStrings.DecodeString(1056619713), ResourceStrings.DecodeString(1056619693)) + LicenseActivator.GetWmiProperty(ResourceStrings.DecodeString(1056619713), ResourceStrings.DecodeString(1056619653)) + LicenseActivator.GetWmiProperty(ResourceStrings.DecodeString(1056619713), ResourceStrings.DecodeString(1056619646)) + LicenseActivator.GetWmiProperty(ResourceStrings.DecodeString(1056619713), ResourceStrings.DecodeString(1056619625)) + LicenseActivator.GetWmiProperty(ResourceStrings.DecodeString(1056619713), ResourceStrings.DecodeString(1056619611));
		return result;
	}

	internal static string GetSystemId()
	{
		string result = LicenseActivator.GetWmiProperty(ResourceStrings.DecodeString(1056619593), ResourceStrings.DecodeString(1056619559)) + LicenseActivator.GetWmiProperty(ResourceStrings.DecodeString(1056619593), ResourceStrings.DecodeString(1056619698)) + LicenseActivator.GetWmiProperty(ResourceStrings.DecodeString(1056619593), ResourceStrings.DecodeString(1056619563)) + LicenseActivator.GetWmiProperty(ResourceStrings.DecodeString(1056619593), ResourceStrings.DecodeString(1056619646));
		return result;
	}

	private static string GetWmiProperty(string className, string propertyName)
	{
		string text = string.Empty;
		ManagementClass managementClass = new ManagementClass(className);
		ManagementObjectCollection instances = managementClass.GetInstances();
		foreach (ManagementObject instance in instances)
		{
			if (text == string.Empty)
			{
				try
				{
					text = instance[propertyName].ToString();
					break;
				}
				catch
				{
				}
			}
		}
		return text;
	}

	internal static string ComputeMd5(string value)
	{
		MD5 mD = new MD5CryptoServiceProvider();
		ASCIIEncoding aSCIIEncoding = new ASCIIEncoding();
		byte[] bytes = aSCIIEncoding.GetBytes(value);
		string result = LicenseActivator.ToHexString(mD.ComputeHash(bytes));
		return result;
	}

	internal static string ToHexString(byte[] bytes)
	{
		string text = string.Empty;
		for (int i = 0; i < bytes.Length; i++)
		{
			int value = bytes[i];
			int low = value & 15;
			int high = value >> 4 & 15;
			if (high > 9)
			{
				text += ((char)(high - 10 + 65)).ToString();
			}
			else
			{
				text += high.ToString();
			}
			if (low > 9)
			{
				text += ((char)(low - 10 + 65)).ToString();
			}
			else
			{
				text += low.ToString();
			}
			if (i + 1 != bytes.Length && (i + 1) % 2 == 0)
			{
				text += ResourceStrings.DecodeString(1056609206);
			}
		}
		return text;
	}

	private m tracker = null;

	private static readonly object syncRoot = new object();

	private sealed class ActivationWorker
	{
		internal void Run()
		{
			try
			{
				lock (LicenseActivator.syncRoot)
				{
					LicenseActivator activator = this.owner;
					m newTracker = new m();
					activator.tracker = newTracker;
					this.owner.tracker.cl(this.endpointUrl);
					this.serviceClient = new CyraNia.WPF.ImageEditor.InfoManager.galriRenSoapClient(this.binding, this.endpoint);
					this.serviceClient.ActivateFreeLicenseAsync(this.licenseKey);
				}
			}
			catch
			{
			}
		}

		public LicenseActivator owner;

		public string endpointUrl;

		public CyraNia.WPF.ImageEditor.InfoManager.galriRenSoapClient serviceClient;

		public BasicHttpBinding binding;

		public EndpointAddress endpoint;

		public string licenseKey;
	}
}

public sealed class ValueHolder
{
	public string GetText()
	{
		string result = this.text;
		return result;
	}

	public void SetText(string value)
	{
		this.text = value;
	}

	public int GetNumber()
	{
		int result = this.number;
		return result;
	}

	public void SetNumber(int value)
	{
		this.number = value;
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string text;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int number;
}

internal sealed class ProcessRestarter
{
	internal void RestartWithArguments()
	{
		try
		{
			Process process = Process.GetCurrentProcess();
			string text = Assembly.GetExecutingAssembly().ManifestModule.Name;
			Process process3 = new Process();
			process3.StartInfo.Arguments = process.Id.ToString() + ResourceStrings.DecodeString(1056604522) + text;
			process3.StartInfo.FileName = ResourceStrings.DecodeString(1056604498);
			process3.Start();
		}
		catch
		{
		}
	}
}
