/*
 * Encrypts and decrypts bytes and strings with Rijndael, using a key derived from a passphrase and
 * salt through PasswordDeriveBytes. Before encryption, a prefix of random nonzero bytes is added,
 * and its length is encoded in two bits of each of the first four bytes. Decryption reads those
 * bits back and strips the prefix. The constructor builds both transforms once, and they are
 * reused under lock(this). Text goes through UTF-8 and Base64.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

internal sealed partial class RijndaelCipher {
    private System.Security.Cryptography.ICryptoTransform encryptor = null;
    private System.Security.Cryptography.ICryptoTransform decryptor = null;
    private int paddedSaltSize = -1;
    private int paddedSaltRange = -1;

    /// <summary>
    /// Sanitizes its inputs: a padding size below 4 becomes 4, a range outside 0 to 255 becomes 8,
    /// a non-positive key size becomes 256 bits, and a hash name is uppercased with its dashes
    /// removed, so "sha-1" becomes "SHA1".
    /// </summary>
    public RijndaelCipher(string passPhrase, string initVector, int paddedSaltSize, int paddedSaltRange, int keySize, string hashFunction, string saltValue, int passwordIterations) {
        //sanitize the padding
        if (paddedSaltSize < minPaddedSaltSize) {
            this.paddedSaltSize = defaultPaddedSaltSize;
        }
        else {
            this.paddedSaltSize = paddedSaltSize;
        }

        if (paddedSaltRange < 0 || paddedSaltRange > maxPaddedSaltRange) {
            this.paddedSaltRange = defaultPaddedSaltRange;
        }
        else {
            this.paddedSaltRange = paddedSaltRange;
        }

        if (keySize <= 0) {
            keySize = defaultKeySize;
        }

        if (hashFunction == null) {
            hashFunction = defaultHashFunction;
        }
        else {
            hashFunction = hashFunction.ToUpper().Replace("-", string.Empty);
        }

        byte[] initVectorBytes = null;
        byte[] saltValueBytes = null;

        if (initVector == null) {
            initVectorBytes = new byte[0];
        }
        else {
            initVectorBytes = System.Text.Encoding.ASCII.GetBytes(initVector);
        }

        if (saltValue == null) {
            saltValueBytes = new byte[0];
        }
        else {
            saltValueBytes = System.Text.Encoding.ASCII.GetBytes(saltValue);
        }

        System.Security.Cryptography.PasswordDeriveBytes pdb = new System.Security.Cryptography.PasswordDeriveBytes(passPhrase, saltValueBytes, hashFunction, passwordIterations);

        // The key size is in bits; the default of 256 gives 32 key bytes.
        byte[] keyBytes = pdb.GetBytes(keySize / 8);

        System.Security.Cryptography.RijndaelManaged symmetricKey = new System.Security.Cryptography.RijndaelManaged();

        //an empty initialization vector selects ECB mode, otherwise CBC is used
        if (initVectorBytes.Length == 0) {
            symmetricKey.Mode = System.Security.Cryptography.CipherMode.ECB;
        }
        else {
            symmetricKey.Mode = System.Security.Cryptography.CipherMode.CBC;
        }

        // Create the encryption object and store it for later use.
        this.encryptor = symmetricKey.CreateEncryptor(keyBytes, initVectorBytes);

        // Create the decryption object and store it for later use.
        this.decryptor = symmetricKey.CreateDecryptor(keyBytes, initVectorBytes);
    }

    /// <summary>
    /// Static fields initialize in textual order, so defaultPaddedSaltSize reads the 4 already
    /// stored in minPaddedSaltSize.
    /// </summary>
    private static string defaultHashFunction = "HASH_FUNCTION_PLACEHOLDER";
    private static int defaultKeySize = 256;
    private static int maxPaddedSaltRange = 255;
    private static int minPaddedSaltSize = 4;
    private static int defaultPaddedSaltSize = minPaddedSaltSize;
    private static int defaultPaddedSaltRange = 8;

    public string EncryptText(string inText) {
        return EncryptToBase64(System.Text.Encoding.UTF8.GetBytes(inText));
    }

    public string EncryptToBase64(byte[] inBytes) {
        return System.Convert.ToBase64String(EncryptBytes(inBytes));
    }

    public byte[] EncryptToBytes(string inText) {
        return EncryptBytes(System.Text.Encoding.UTF8.GetBytes(inText));
    }

    /// <summary>
    /// Adds the random prefix and then encrypts; FlushFinalBlock writes the last padded block, and
    /// without it ms.ToArray would miss the tail.
    /// </summary>
    public byte[] EncryptBytes(byte[] inBytes) {
        byte[] paddedArray = this.AddPadding(inBytes);

        System.IO.MemoryStream ms = new System.IO.MemoryStream();

        // The lock serializes use of the single encryptor shared across calls.
        lock (this) {
            // Create the stream. 
            System.Security.Cryptography.CryptoStream cryptoStream;

            cryptoStream = new System.Security.Cryptography.CryptoStream(ms, this.encryptor, System.Security.Cryptography.CryptoStreamMode.Write);

            // Write the bytes into the memory stream.
            cryptoStream.Write(paddedArray, 0, paddedArray.Length);
            cryptoStream.FlushFinalBlock();

            byte[] encrypted = ms.ToArray();

            ms.Close();
            cryptoStream.Close();

            return encrypted;
        }
    }

    public string DecryptText(string inText) {
        return DecryptToText(System.Convert.FromBase64String(inText));
    }

    public string DecryptToText(byte[] inBytes) {
        return System.Text.Encoding.UTF8.GetString(DecryptBytes(inBytes));
    }

    public byte[] DecryptToBytes(string inText) {
        return DecryptBytes(System.Convert.FromBase64String(inText));
    }

    /// <summary>
    /// Decrypts into a buffer as long as the ciphertext, which the plaintext never exceeds, then
    /// strips the random prefix whose length is recovered from the first four bytes.
    /// </summary>
    public byte[] DecryptBytes(byte[] inBytes) {
        byte[] buff = null;
        byte[] retArr = null;
        int retLen = 0;
        int sPad = 0;

        System.IO.MemoryStream ms = new System.IO.MemoryStream(inBytes);

        buff = new byte[inBytes.Length];

        lock (this) {
            System.Security.Cryptography.CryptoStream cryptoStream;

            cryptoStream = new System.Security.Cryptography.CryptoStream(ms, this.decryptor, System.Security.Cryptography.CryptoStreamMode.Read);

            // The length actually read is used, so cipher padding does not reach the result.
            retLen = cryptoStream.Read(buff, 0, buff.Length);

            ms.Close();
            cryptoStream.Close();
        }

        // Mirrors the condition in AddPadding, so a prefix is removed only when one would have
        // been added.
        if (paddedSaltRange > 0 && paddedSaltRange >= paddedSaltSize) {
            // Each byte carries two bits in a separate position; a prefix length of 6 stores 2 in
            // bits 0 and 1 of byte 0 and 4 in bits 2 and 3 of byte 1, and the OR gives 6 again.
            sPad = (buff[0] & 0x03) | (buff[1] & 0x0c) | (buff[2] & 0x30) | (buff[3] & 0xc0);
        }

        retArr = new byte[retLen - sPad];
        Array.Copy(buff, sPad, retArr, 0, retLen - sPad);

        return retArr;
    }

    private byte[] AddPadding(byte[] inBytes) {
        // With a range of 0, or a range below the size, the data is encrypted without a prefix.
        if (paddedSaltRange == 0 || paddedSaltRange < paddedSaltSize) {
            return inBytes;
        }

        byte[] randBytes = CreatePadding();
        byte[] arr = new byte[inBytes.Length + randBytes.Length];

        //copy the random padding to the beginning of the encrypted content.
        Array.Copy(randBytes, arr, randBytes.Length);
        Array.Copy(inBytes, 0, arr, randBytes.Length, inBytes.Length);

        return arr;
    }

    /// <summary>
    /// The prefix length is the fixed size when size equals range, otherwise a random value from
    /// size to range inclusive. The minimum size of 4 guarantees the four length-carrying bytes,
    /// and a range of at most 255 fits in their eight bits.
    /// </summary>
    private byte[] CreatePadding() {
        int padding = 0;

        if (paddedSaltSize == paddedSaltRange) {
            padding = paddedSaltSize;
        }
        else {
            padding = NextRandom(paddedSaltSize, paddedSaltRange);
        }

        byte[] padBuffer = new byte[padding];
        System.Security.Cryptography.RNGCryptoServiceProvider rng = new System.Security.Cryptography.RNGCryptoServiceProvider();

        // Generate a random number for salting
        rng.GetNonZeroBytes(padBuffer);

        // Store the padding length in the low bits of the first 4 bytes
        padBuffer[0] = (byte)((padBuffer[0] & 0xFC) | (padding & 0x03));
        padBuffer[1] = (byte)((padBuffer[1] & 0xF3) | (padding & 0x0C));
        padBuffer[2] = (byte)((padBuffer[2] & 0xCF) | (padding & 0x30));
        padBuffer[3] = (byte)((padBuffer[3] & 0x3F) | (padding & 0xC0));

        return padBuffer;
    }

    /// <summary>
    /// Seeds System.Random from 31 cryptographically random bits, with the top bit masked so the
    /// seed is non-negative; passing finish + 1 makes the upper bound inclusive, so (4, 8) yields 4
    /// to 8.
    /// </summary>
    private int NextRandom(int start, int finish) {
        byte[] rnd = new byte[4];
        System.Security.Cryptography.RNGCryptoServiceProvider rng = new System.Security.Cryptography.RNGCryptoServiceProvider();

        rng.GetBytes(rnd);

        int seed = ((rnd[0] & 0x7f) << 24 |
                     rnd[1] << 16 |
                     rnd[2] << 8 |
                     rnd[3]);

        System.Random rand = new Random(seed);

        return rand.Next(start, finish + 1);
    }
}
