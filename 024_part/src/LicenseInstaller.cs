/*
 * Reads a license file, hands its text to a registration component and, on success, stores a
 * hidden read-only copy under the System folder and restarts a Windows service. Console text,
 * paths and the service name all come from ResourceStrings.LookupString, which decodes entries
 * from an embedded resource through Cipher.Decrypt and an optional decompression step.
 * Registration reports back through an event: RegisterLicense spins until OnStatus clears the
 * shared waiting flag, then reads succeeded.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using System.Windows.Forms;

internal static class ResourceStrings
{
	static BinaryReader reader;

	static byte[] keyBytes;

	static short keyLength;

	static int state;

	static byte[] publicKeyToken;

	/// <summary>
	/// Decoded strings keyed by the index they were stored under; the capacity matches the count at
	/// which the reader is released.
	/// </summary>
	static readonly Dictionary<int, string> cache = new Dictionary<int, string>(22);

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static string LookupString(int index)
	{
		lock (cache)
		{
			while (true)
			{
				string value;
				if (cache.TryGetValue(index, out value))
				{
					return value;
				}
				// The reader is opened again after a release at 22 entries, and the header is
				// re-read to rebuild the key material.
				if (reader == null)
				{
					Assembly assembly = Assembly.GetExecutingAssembly();
					state = 1610370;
					Stream manifestResourceStream = assembly.GetManifestResourceStream("\u2004\u200a\u2008\u200a\u2006\u2008\u2009\u2007\u2000");
					int depth = 1;
					StackTrace stackTrace = new StackTrace(depth, fNeedFileInfo: false);
					// state collects the results of the caller checks below; decoding only yields
					// text when it ends at 1607814.
					state ^= 6470 | depth;
					depth--;
					StackFrame frame = stackTrace.GetFrame(depth);
					MethodBase methodBase = frame == null ? null : frame.GetMethod();
					state ^= depth + 128;
					Type type = methodBase == null ? null : methodBase.DeclaringType;
					if (frame == null)
					{
						state ^= 219315;
					}
					bool unexpectedCaller = type == typeof(RuntimeMethodHandle);
					state ^= 160;
					if (!unexpectedCaller)
					{
						unexpectedCaller = type == null;
						if (unexpectedCaller)
						{
							state ^= 219283;
						}
					}
					if (unexpectedCaller == (stackTrace != null))
					{
						state ^= 32;
					}
					state ^= 6502 | depth + 1;
					reader = new BinaryReader(manifestResourceStream);
					// A zero header means each entry carries its own key of keyLength bytes, or
					// reads that length per entry when keyLength is -1; a non-zero header gives
					// one key shared by all entries.
					short num = (short)(reader.ReadInt16() ^ 22127);
					if (num == 0)
					{
						keyLength = (short)(reader.ReadInt16() ^ 5536);
					}
					else
					{
						keyBytes = reader.ReadBytes(num);
					}
					Assembly value2 = assembly;
					AssemblyName assemblyName;
					try
					{
						assemblyName = value2.GetName();
					}
					catch
					{
						assemblyName = new AssemblyName(value2.FullName);
					}
					publicKeyToken = assemblyName.GetPublicKeyToken();
					// An empty token is treated like no token, so no extra XOR pass is applied.
					if (publicKeyToken != null)
					{
						if (publicKeyToken.Length == 0)
						{
							publicKeyToken = null;
						}
					}
					state = (state & 268435314) ^ 6788;
				}
				// The index is XORed into the stream offset of its entry and reused below to
				// unmask the per-entry length and header.
				int num2 = index ^ -2066090751;
				reader.BaseStream.Position = num2;
				byte[] array;
				if (keyBytes != null)
				{
					array = keyBytes;
				}
				else
				{
					short num3 = ((keyLength == -1) ? ((short)(reader.ReadInt16() ^ -14183 ^ num2)) : keyLength);
					if (num3 == 0)
					{
						array = null;
					}
					else
					{
						array = reader.ReadBytes(num3);
					}
				}
				int num4 = reader.ReadInt32() ^ num2 ^ -1111946998;
				// A header of -2 redirects to another entry: four bytes give a new index and the
				// loop starts over at that offset.
				if (num4 == -2)
				{
					byte[] array2 = reader.ReadBytes(4);
					index = -1111946998;
					index = (array2[2] | (array2[3] << 16) | (array2[0] << 8) | (array2[1] << 24)) ^ -index;
					continue;
				}
				// Bit 31 marks one byte per character, bit 30 marks compressed data, and the low
				// 30 bits give the stored byte count.
				bool num5 = (num4 & int.MinValue) != 0;
				bool flag = (num4 & 0x40000000) != 0;
				num4 &= 0x3FFFFFFF;
				byte[] array3 = Cipher.Decrypt(array, reader.ReadBytes(num4));
				if (publicKeyToken != null != (state != 1607814))
				{
					// Each token byte is rotated left by three bits and the token repeats every 8
					// bytes.
					for (int i = 0; i < num4; i++)
					{
						byte b = publicKeyToken[i & 7];
						b = (byte)((b << 3) | (b >> 5));
						array3[i] ^= b;
					}
				}
				int num7 = state - 12;
				byte[] array4;
				int num6;
				if (!flag)
				{
					array4 = array3;
					num6 = num4;
				}
				else
				{
					// Compressed data starts with its unpacked length, with the bytes ordered 1,
					// 0, 3, 2 from high to low.
					num6 = (array3[2] | (array3[0] << 16) | (array3[3] << 8) | (array3[1] << 24));
					array4 = new byte[num6];
					Decompress(array3, 4, array4);
				}
				if (num5 && num7 == 1607802)
				{
					char[] array5 = new char[num6];
					for (int j = 0; j < num6; j++)
					{
						array5[j] = (char)array4[j];
					}
					value = new string(array5);
				}
				else
				{
					value = Encoding.Unicode.GetString(array4, 0, array4.Length);
				}
				// With num7 at 1607802, num7 & 3 is 2, so 129 << 5 = 4128 is added to give 1611930
				// and the decoded text is kept; any other state returns a hex number instead.
				num7 += (127 + (num7 & 3)) << 5;
				if (num7 != 1611930)
				{
					value = ((index + num4) ^ 936568 ^ (num7 & 1293)).ToString("X");
				}
				value = string.Intern(value);
				cache.Add(index, value);
				// After 22 entries, the stream, the key and the token are dropped to free them.
				if (cache.Count == 22)
				{
					reader.Close();
					reader = null;
					publicKeyToken = null;
					keyBytes = null;
				}
				return value;
			}
		}
	}

	/// <summary>
	/// Rebuilds target from source: each flag byte governs the next eight items, read from bit 0
	/// upward, and a set bit means a two-byte back-reference while a clear bit means a literal
	/// byte. Returns -1 if a reference points before the start of the output.
	/// </summary>
	private static int Decompress(byte[] source, int offset, byte[] target)
	{
		int num = 0;
		int num2 = 0;
		int num3 = 128;
		int num4 = target.Length;
		while (num < num4)
		{
			if ((num3 <<= 1) == 256)
			{
				num3 = 1;
				num2 = source[offset++];
			}
			if ((num2 & num3) != 0)
			{
				// For bytes 0x08 0x05, the length is (8 >> 2) + 3 = 5 and the distance is 0x805 &
				// 0x3FF = 5.
				int num5 = (source[offset] >> 2) + 3;
				int num6 = ((source[offset] << 8) | source[offset + 1]) & 0x3FF;
				offset += 2;
				int num7 = num - num6;
				if (num7 < 0)
				{
					return -1;
				}
				while ((num5 = num5 - 1) >= 0 && num < num4)
				{
					target[num++] = target[num7++];
				}
			}
			else
			{
				target[num++] = source[offset++];
			}
		}
		return 0;
	}
}

internal sealed class LicenseInstaller
{
	private static volatile bool waiting = true;

	private static bool succeeded = false;

	private static void Main(string[] args)
	{
		Run(args);
	}

	private static void Run(string[] args)
	{
		// Two arguments whose first matches the looked-up switch register the named file, two
		// other arguments show usage, and any other count uses a file next to the executable.
		if (args.Length == 2)
		{
			if (args[0] == ResourceStrings.LookupString(-2066090747))
			{
				RegisterLicense(args[1]);
				return;
			}
			ShowUsage();
			return;
		}
		RegisterLicense(Application.StartupPath + ResourceStrings.LookupString(-2066090740));
	}

	private static void ShowUsage()
	{
		Console.WriteLine(ResourceStrings.LookupString(-2066090721));
		Console.WriteLine(ResourceStrings.LookupString(-2066090684));
		Console.WriteLine();
		Console.WriteLine();
		Console.WriteLine(ResourceStrings.LookupString(-2066090642));
		Console.WriteLine();
		Console.WriteLine(ResourceStrings.LookupString(-2066090947));
		Console.WriteLine();
		Console.WriteLine(ResourceStrings.LookupString(-2066090924));
		Console.WriteLine();
		Console.WriteLine(ResourceStrings.LookupString(-2066090867));
		Console.WriteLine();
		Console.WriteLine(ResourceStrings.LookupString(-2066090828));
		Console.WriteLine();
		Console.WriteLine(ResourceStrings.LookupString(-2066090192));
		Console.WriteLine();
		Console.WriteLine(ResourceStrings.LookupString(-2066090175));
		Console.WriteLine();
		Console.WriteLine(ResourceStrings.LookupString(-2066090111));
		Console.ReadLine();
	}

	private static void RegisterLicense(string licenseFile)
	{
		Console.WriteLine();
		Console.WriteLine(ResourceStrings.LookupString(-2066090078));
		if (File.Exists(licenseFile))
		{
			CyraNia.LicenseDeployment.Core core = new CyraNia.LicenseDeployment.Core();
			core.Status += OnStatus;
			core.RegisterServer(File.ReadAllText(licenseFile));
			// Blocks until Status is raised, because waiting is only cleared in OnStatus; volatile
			// makes sure the loop sees the change.
			do
			{
			}
			while (waiting);
			if (succeeded)
			{
				string path = Environment.GetFolderPath(Environment.SpecialFolder.System) + ResourceStrings.LookupString(-2066090042);
				try
				{
					string text = File.ReadAllText(licenseFile);
					// Attributes are reset first so an existing read-only hidden copy can be
					// overwritten.
					if (File.Exists(path + ResourceStrings.LookupString(-2066090034)))
					{
						File.SetAttributes(path + ResourceStrings.LookupString(-2066090034), FileAttributes.Normal);
					}
					File.WriteAllText(path + ResourceStrings.LookupString(-2066090034), text);
					if (File.Exists(path + ResourceStrings.LookupString(-2066090034)))
					{
						File.SetAttributes(path + ResourceStrings.LookupString(-2066090034), FileAttributes.ReadOnly | FileAttributes.Hidden);
					}
					Console.WriteLine(ResourceStrings.LookupString(-2066090016));
					Thread.Sleep(500);
					// Reached only if the copy was written, since any exception above jumps to
					// ShowFailure.
					RestartService();
				}
				catch
				{
					ShowFailure();
				}
				Console.WriteLine();
				Console.WriteLine(ResourceStrings.LookupString(-2066090483));
			}
			else
			{
				ShowFailure();
			}
		}
		else
		{
			Console.WriteLine();
			Console.WriteLine(ResourceStrings.LookupString(-2066090440));
			Console.WriteLine();
			Console.WriteLine();
			ShowUsage();
			Console.ReadLine();
		}
	}

	private static void RestartService()
	{
		try
		{
			Console.WriteLine(ResourceStrings.LookupString(-2066090408));
			ServiceController serviceController = new ServiceController(ResourceStrings.LookupString(-2066090372));
			// The service is only restarted if it was running; a stopped service is left alone,
			// and any error is swallowed.
			if (serviceController.Status == ServiceControllerStatus.Running)
			{
				serviceController.Stop();
				Thread.Sleep(2000);
				serviceController.WaitForStatus(ServiceControllerStatus.Stopped);
				serviceController.Start();
				Console.WriteLine(ResourceStrings.LookupString(-2066090350));
			}
		}
		catch
		{
		}
	}

	private static void ShowFailure()
	{
		Console.WriteLine();
		Console.WriteLine(ResourceStrings.LookupString(-2066090313));
		Console.ReadLine();
	}

	private static void OnStatus(bool success)
	{
		succeeded = success;
		waiting = false;
	}
}

internal static class Cipher
{
	/// <summary>
	/// Decrypts input in place and returns the same array, so the key needs at least three bytes.
	/// </summary>
	public static byte[] Decrypt(byte[] key, byte[] input)
	{
		byte b = key[1];
		int num = input.Length;
		byte b2 = (byte)(num + 11 ^ (b + 7));
		// The seed mixes key bytes 0 and 2 with a value derived from the length and key byte 1,
		// which is why the same key gives different streams for different lengths.
		uint num2 = (uint)(key[0] | (key[2] << 8)) + (uint)(b2 << 3);
		ushort num3 = 0;
		for (int i = 0; i < num; i++)
		{
			if ((i & 1) == 0)
			{
				// One linear congruential step yields 16 bits that serve two bytes, the low byte
				// first and then the high byte.
				num2 = num2 * 214013 + 2531011;
				num3 = (ushort)(num2 >> 16);
			}
			byte b3 = (byte)num3;
			num3 = (ushort)(num3 >> 8);
			byte b4 = input[i];
			input[i] = (byte)(b4 ^ b ^ (b2 + 3) ^ b3);
			// Chaining on the previous encrypted byte makes each output depend on the input before
			// it.
			b2 = b4;
		}
		return input;
	}
}
