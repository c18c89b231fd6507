/*
 * Splits a cipher spec into an algorithm part and a mode part, and uses them to run one encrypt or
 * decrypt pass over a byte array with a password-derived key. CreateCipher calls TrySplitSpec
 * first. It then picks the padding from the mode and the engine from the algorithm. The key comes
 * from CreateKeyStream, built from the password and a salt that may be shortened. Unless the mode
 * is the default one, that key is wrapped with the full salt. Any spec, mode or algorithm not
 * listed raises UnsupportedTransformException.
 */
using System;


internal sealed class CipherSpecParser
{
	/// <summary>
	/// Two specific specs are returned whole with the default mode. Any other spec is split at its
	/// last hyphen, so "a-b-c" gives algorithm "a-b" and mode "c". With no hyphen it returns false,
	/// and algorithm is left as the whole spec.
	/// </summary>
	internal static bool TrySplitSpec(string spec, out string algorithm, out string mode)
	{
		algorithm = spec;
		mode = StringTable.Get(-1510047016);
		if (spec == StringTable.Get(-1510047018) || spec == StringTable.Get(-1510047040))
		{
			return true;
		}
		int num = spec.LastIndexOf('-');
		if (num < 0)
		{
			return false;
		}
		algorithm = spec.Substring(0, num);
		mode = spec.Substring(num + 1);
		return true;
	}

	internal static byte[] CreateCipher(bool forEncryption, byte[] data, char[] password, string spec, byte[] salt)
	{
		string algorithm;
		string mode;
		if (!CipherSpecParser.TrySplitSpec(spec, out algorithm, out mode))
		{
			throw new UnsupportedTransformException(StringTable.Get(-1510046989) + spec);
		}
		string padding;
		// Padding depends only on the mode. Four mode values are accepted, in two pairs that each
		// share a padding, and anything else throws.
		if (mode == StringTable.Get(-1510047203) || mode == StringTable.Get(-1510047016))
		{
			padding = StringTable.Get(-1510047231);
		}
		else if (mode == StringTable.Get(-1510024381) || mode == StringTable.Get(-1510047221))
		{
			padding = StringTable.Get(-1510047180);
		}
		else
		{
			throw new UnsupportedTransformException(StringTable.Get(-1510046989) + spec);
		}

		string engine;
		byte[] iv = salt;
		// For these three algorithms the salt used for key derivation is cut to its first 8 bytes:
		// a 16-byte salt gives an 8-byte iv. The full salt still goes to BufferedSource below.
		if (algorithm == StringTable.Get(-1510047196) || algorithm == StringTable.Get(-1510047146) || algorithm == StringTable.Get(-1510047168))
		{
			engine = StringTable.Get(-1510026442);
			if (iv.Length > 8)
			{
				iv = new byte[8];
				Array.Copy(salt, 0, iv, 0, iv.Length);
			}
		}
		else if (algorithm == StringTable.Get(-1510047118))
		{
			engine = StringTable.Get(-1510047343);
		}
		else if (algorithm == StringTable.Get(-1510026440))
		{
			engine = StringTable.Get(-1510026440);
		}
		else if (algorithm == StringTable.Get(-1510047018) || algorithm == StringTable.Get(-1510047040))
		{
			engine = StringTable.Get(-1510016443);
		}
		else if (algorithm == StringTable.Get(-1510027619) || algorithm == StringTable.Get(-1510047125) || algorithm == StringTable.Get(-1510047132))
		{
			engine = StringTable.Get(-1510027619);
		}
		else
		{
			throw new UnsupportedTransformException(StringTable.Get(-1510046989) + spec);
		}

		// The transformation name joins engine, mode and padding with the same separator string
		// between each.
		RsaSigner cipher = CipherFactory2.Create(engine + StringTable.Get(-1510143151) + mode + StringTable.Get(-1510143151) + padding);
		// Every algorithm accepted above is also listed in CreateKeyStream, so its null return is
		// not reached from here.
		ByteStream keySource = CipherSpecParser.CreateKeyStream(password, algorithm, iv);
		// Only the default mode passes the derived key on its own. Every other mode gets the full
		// salt attached through BufferedSource.
		if (mode != StringTable.Get(-1510047016))
		{
			keySource = new BufferedSource(keySource, salt);
		}
		cipher.Init(forEncryption, keySource);
		return cipher.DoFinal(data);
	}

	/// <summary>
	/// Maps each algorithm to a key size in bits and a key algorithm name. Some algorithms share a
	/// name but differ in size; for example, the last three use one name with 128, 40 and 64.
	/// Unlisted algorithms return null.
	/// </summary>
	private static ByteStream CreateKeyStream(char[] password, string algorithm, byte[] salt)
	{
		int keySize;
		string keyAlgorithm;
		if (algorithm == StringTable.Get(-1510047196))
		{
			keySize = 128;
			keyAlgorithm = StringTable.Get(-1510047360);
		}
		else if (algorithm == StringTable.Get(-1510047146))
		{
			keySize = 192;
			keyAlgorithm = StringTable.Get(-1510047299);
		}
		else if (algorithm == StringTable.Get(-1510047168))
		{
			keySize = 256;
			keyAlgorithm = StringTable.Get(-1510047314);
		}
		else if (algorithm == StringTable.Get(-1510047118))
		{
			keySize = 128;
			keyAlgorithm = StringTable.Get(-1510047343);
		}
		else if (algorithm == StringTable.Get(-1510026440))
		{
			keySize = 64;
			keyAlgorithm = StringTable.Get(-1510026440);
		}
		else if (algorithm == StringTable.Get(-1510047018))
		{
			keySize = 128;
			keyAlgorithm = StringTable.Get(-1510026247);
		}
		else if (algorithm == StringTable.Get(-1510047040))
		{
			keySize = 192;
			keyAlgorithm = StringTable.Get(-1510047269);
		}
		else if (algorithm == StringTable.Get(-1510027619))
		{
			keySize = 128;
			keyAlgorithm = StringTable.Get(-1510027619);
		}
		else if (algorithm == StringTable.Get(-1510047125))
		{
			keySize = 40;
			keyAlgorithm = StringTable.Get(-1510027619);
		}
		else if (algorithm == StringTable.Get(-1510047132))
		{
			keySize = 64;
			keyAlgorithm = StringTable.Get(-1510027619);
		}
		else
		{
			return null;
		}

		// The key is derived from the password's bytes together with the salt passed in, which may
		// be the shortened iv.
		KeyGenerator generator = new KeyGenerator();
		generator.SetKeyAndIv(KeyGeneratorBase2.PasswordToBytes(password), salt);
		return generator.DeriveKey(keyAlgorithm, keySize);
	}

}
