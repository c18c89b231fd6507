/// <summary>
/// Derives key and IV bytes from a password and salt by repeated hashing, always with a single
/// iteration. GenerateBytes hashes the inherited ese and esf values each round, copies what is
/// still needed, and chains that block into the next round. The public methods convert bit sizes to
/// byte counts and wrap the bytes.
/// </summary>
internal sealed class KeyGenerator : KeyGeneratorBase2
{
    private readonly HashAlgorithm digest = new SecureRandom();

    public KeyGenerator()
    {
    }

    /// <summary>
    /// iterationCount is ignored, and the base is always initialized with one iteration.
    /// </summary>
    public override void Initialize(byte[] password, byte[] salt, int iterationCount)
    {
        base.Initialize(password, salt, 1);
    }

    public void SetKeyAndIv(byte[] password, byte[] salt)
    {
        base.Initialize(password, salt, 1);
    }

    private byte[] GenerateBytes(int length)
    {
        byte[] buffer = new byte[digest.__nae6f3c71e1044c8bdfc47536()];
        byte[] result = new byte[length];
        int offset = 0;
        do
        {
            digest.__nae6f3c71e1044c8bdfc47536(ese, 0, ese.Length);
            digest.__nae6f3c71e1044c8bdfc47536(esf, 0, esf.Length);
            digest.__nae6f3c71e1044c8bdfc47536(buffer, 0);
            // Copies a full block or only the remainder. For example, with 20-byte blocks and
            // length 40, two rounds copy 20 bytes each. With length 0, one round copies nothing
            // and an empty array is returned.
            int count = length > buffer.Length ? buffer.Length : length;
            System.Array.Copy(buffer, 0, result, offset, count);
            offset += count;
            length -= count;
            if (length == 0)
            {
                break;
            }

            digest.__nae6f3c71e1044c8bdfc47536();
            // The previous block becomes part of the next round's hash input.
            digest.__nae6f3c71e1044c8bdfc47536(buffer, 0, buffer.Length);
        }
        while (true);

        return result;
    }

    [System.Obsolete("Use version with 'algorithm' parameter")]
    public override ByteStream CreateKey(int keySize)
    {
        return CreateRandomKey(keySize);
    }

    public override ByteStream DeriveKey(string algorithm, int keySize)
    {
        // Integer division turns bits into bytes, so 130 bits yields 16 bytes.
        keySize /= 8;
        byte[] keyBytes = GenerateBytes(keySize);
        return PasswordKeyDerivation.suw(algorithm, keyBytes, 0, keySize);
    }

    [System.Obsolete("Use version with 'algorithm' parameter")]
    public override ByteStream CreateKeyAndIv(int keySize, int ivSize)
    {
        keySize /= 8;
        ivSize /= 8;
        // The key fills the first keySize bytes and the IV follows it. For example, 256 and 128
        // bits give 48 bytes, with the IV at 32..47.
        byte[] keyBytes = GenerateBytes(keySize + ivSize);
        return new BufferedSource(new ByteSource(keyBytes, 0, keySize), keyBytes, keySize, ivSize);
    }

    public override ByteStream DeriveKeyAndIv(string algorithm, int keySize, int ivSize)
    {
        keySize /= 8;
        ivSize /= 8;
        byte[] keyBytes = GenerateBytes(keySize + ivSize);
        return new BufferedSource(PasswordKeyDerivation.suw(algorithm, keyBytes, 0, keySize), keyBytes, keySize, ivSize);
    }

    public override ByteStream CreateRandomKey(int keySize)
    {
        keySize /= 8;
        return new ByteSource(GenerateBytes(keySize), 0, keySize);
    }
}
