/*
 * Produces a 64-bit token from this assembly's identity and from metadata tokens of its own nested
 * types, and guards each step against callers outside the assembly. ComputeAssemblyToken reads a
 * value held in TeaCipher. When that value reads as zero, it hashes the public key token, the
 * simple name and two mixed type tokens, then hands the result back to TeaCipher for storage. The
 * nested calculators call one another in a fixed chain through TokenMixer. Every guarded method
 * returns a fixed constant instead when its caller check fails.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

internal static class IntegrityChecker
{
    /// <summary>
    /// Holds the stored token between calls. It doubles as the lock object, so concurrent callers
    /// run the read, compute and store steps one at a time.
    /// </summary>
    private static TeaCipher tokenCipher = new TeaCipher();

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static long ComputeAssemblyToken()
    {
        // GetCallingAssembly reports the immediate caller's assembly, and checkCallers inspects
        // the caller one frame further up. NoInlining keeps both of these frame positions stable.
        if (Assembly.GetCallingAssembly() != typeof(IntegrityChecker).Assembly || !checkCallers())
            return 5038234971328056794L;

        lock (tokenCipher)
        {
            long token = tokenCipher.Encrypt();

            if (token == 0L)
            {
                var ass = Assembly.GetExecutingAssembly();

                var data = new List<byte>();

                AssemblyName assemblyName;
                try
                {
                    assemblyName = ass.GetName();
                }
                catch
                {
                    assemblyName = new AssemblyName(ass.FullName);
                }

                // An empty public key token, as an unsigned assembly has, is treated like a
                // missing one and contributes no bytes.
                var an = assemblyName.GetPublicKeyToken();
                if (an != null && an.Length == 0)
                    an = null;

                if (an != null)
                    data.AddRange(an);

                data.AddRange(Encoding.Unicode.GetBytes(assemblyName.Name));

                // The two 32-bit tokens are interleaved byte by byte, starting with the type
                // token's top byte and the helper token's third byte, so eight bytes follow the
                // name.
                int typeToken = GetMetadataToken(typeof(IntegrityChecker));
                int helperToken = HelperTokenCalculator.GetHelperToken();

                data.Add((byte)(typeToken >> 24));
                data.Add((byte)(helperToken >> 16));
                data.Add((byte)(typeToken >> 8));
                data.Add((byte)helperToken);
                data.Add((byte)(typeToken >> 16));
                data.Add((byte)(helperToken >> 8));
                data.Add((byte)typeToken);
                data.Add((byte)(helperToken >> 24));

                var tokenBytesN = data.Count;
                ulong hashValue = 0;
                var index = 0;

                // Each byte is added into a 64-bit accumulator, which is then stirred by a
                // shift-add and a shift-xor. Each byte is zeroed in the list once consumed. Three
                // final shifts spread the last bytes across the whole value.
                while (index != tokenBytesN)
                {
                    hashValue += data[index];
                    hashValue += (hashValue << 20);
                    hashValue ^= (hashValue >> 12);
                    data[index] = 0;

                    index++;
                }
                hashValue += (hashValue << 6);
                hashValue ^= (hashValue >> 22);
                hashValue += (hashValue << 30);

                token = (long)hashValue;

                // The hash is xored with a fixed constant, then passed to Decrypt, which writes
                // the transformed halves into the cipher's fields.
                token ^= -8791581350037831343L;

                tokenCipher.Decrypt(token);
            }

            return token;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    static bool checkCallers()
    {
        if (!methodCheck())
            return false;

        return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    static bool methodCheck()
    {
        // Frame 0 is methodCheck, frame 1 is checkCallers, frame 2 is the guarded method and frame
        // 3 is its caller, so the check applies to whoever called the guarded method. The check
        // fails for a missing frame, a frame declared on RuntimeMethodHandle, or a type from
        // another assembly.
        var t = new StackTrace();

        var stackFrame = t.GetFrame(3);
        var method = stackFrame == null ? null : stackFrame.GetMethod();
        var declaringType = method == null ? null : method.DeclaringType;

        if (declaringType == typeof(RuntimeMethodHandle))
            return false;

        if (declaringType == null)
            return false;

        if (declaringType.Assembly != typeof(IntegrityChecker).Assembly)
            return false;

        return true;
    }

    static int GetMetadataToken(Type type)
    {
        return type.MetadataToken;
    }

    private sealed class TypeTokenCalculator
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetTypeToken()
        {
            if (Assembly.GetCallingAssembly() != typeof(TypeTokenCalculator).Assembly || !checkCallers())
                return 402344241;

            // Folds six nested-type metadata tokens through the mixers and calls no other
            // calculator, so it ends every chain of calculator calls.
            return TokenMixer.MixThird(GetMetadataToken(typeof(TypeTokenCalculator)),
                TokenMixer.MixFirst(GetMetadataToken(typeof(HelperTokenCalculator)),
                TokenMixer.MixSecond(GetMetadataToken(typeof(GroupTokenCalculator)),
                TokenMixer.MixThird(GetMetadataToken(typeof(IndexTokenCalculator)),
                TokenMixer.MixFirst(GetMetadataToken(typeof(KeyTokenCalculator)), GetMetadataToken(typeof(FrameTokenCalculator)))))));
        }
    }

    private sealed class FrameTokenCalculator
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetFrameToken()
        {
            if (Assembly.GetCallingAssembly() != typeof(FrameTokenCalculator).Assembly || !checkCallers())
                return 1106695601;

            // Calls KeyTokenCalculator, which calls IndexTokenCalculator and GroupTokenCalculator.
            // The chain Helper, Frame, Key, Index, Group, Type has no cycle, so the recursion
            // always ends.
            return TokenMixer.MixFirst(GetMetadataToken(typeof(FrameTokenCalculator)),
                TokenMixer.MixThird(
                    TokenMixer.MixSecond(GetMetadataToken(typeof(KeyTokenCalculator)), GetMetadataToken(typeof(HelperTokenCalculator))),
                    TokenMixer.MixThird(GetMetadataToken(typeof(IndexTokenCalculator)) ^ -671177899, KeyTokenCalculator.GetKeyToken())));
        }
    }

    private sealed class GroupTokenCalculator
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetGroupToken()
        {
            if (Assembly.GetCallingAssembly() != typeof(GroupTokenCalculator).Assembly || !checkCallers())
                return -82806859;

            return TokenMixer.MixFirst(GetMetadataToken(typeof(IndexTokenCalculator)),
                GetMetadataToken(typeof(TypeTokenCalculator)) ^ TokenMixer.MixSecond(GetMetadataToken(typeof(GroupTokenCalculator)),
                TokenMixer.MixThird(GetMetadataToken(typeof(FrameTokenCalculator)), TypeTokenCalculator.GetTypeToken())));
        }
    }

    private sealed class HelperTokenCalculator
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetHelperToken()
        {
            if (Assembly.GetCallingAssembly() != typeof(HelperTokenCalculator).Assembly || !checkCallers())
                return -1509110933;

            return TokenMixer.MixThird(
                TokenMixer.MixSecond(GetMetadataToken(typeof(GroupTokenCalculator)),
                    TokenMixer.MixThird(GetMetadataToken(typeof(HelperTokenCalculator)), GetMetadataToken(typeof(KeyTokenCalculator)))),
                FrameTokenCalculator.GetFrameToken());
        }
    }

    private sealed class IndexTokenCalculator
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetIndexToken()
        {
            if (Assembly.GetCallingAssembly() != typeof(IndexTokenCalculator).Assembly || !checkCallers())
                return 1294352278;

            return TokenMixer.MixThird(
                TokenMixer.MixFirst(GroupTokenCalculator.GetGroupToken() ^ 527758446, GetMetadataToken(typeof(TypeTokenCalculator))),
                TokenMixer.MixSecond(GetMetadataToken(typeof(HelperTokenCalculator)) ^ GetMetadataToken(typeof(FrameTokenCalculator)), -723109557));
        }
    }

    /// <summary>
    /// Because + and - bind tighter than ^, MixFirst is x ^ (y + c) and MixThird is x ^ ((y - c) ^
    /// (x - y)). All three wrap on overflow.
    /// </summary>
    private static class TokenMixer
    {
        internal static int MixFirst(int x, int y)
        {
            return unchecked(x ^ y + 517289698);
        }

        internal static int MixSecond(int x, int y)
        {
            return unchecked((x - 1335416984) ^ (y - 1345900554));
        }

        internal static int MixThird(int x, int y)
        {
            return unchecked(x ^ (y - 37934335 ^ x - y));
        }
    }

    private sealed class KeyTokenCalculator
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetKeyToken()
        {
            if (Assembly.GetCallingAssembly() != typeof(KeyTokenCalculator).Assembly || !checkCallers())
                return -56237163;

            return TokenMixer.MixSecond(
                TokenMixer.MixSecond(IndexTokenCalculator.GetIndexToken(),
                    TokenMixer.MixFirst(GetMetadataToken(typeof(KeyTokenCalculator)), GroupTokenCalculator.GetGroupToken())),
                GetMetadataToken(typeof(FrameTokenCalculator)));
        }
    }

    /// <summary>
    /// Keeps the stored token as two 32-bit halves. Both methods run 32 rounds of a shift-xor-add
    /// round function with four fixed key words, which are cleared after use. Decrypt transforms a
    /// given value and stores it in low and high; Encrypt transforms low and high and returns the
    /// combined result.
    /// </summary>
    private sealed class TeaCipher
    {
        private int low;
        private int high;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal long Encrypt()
        {
            if (Assembly.GetCallingAssembly() != typeof(TeaCipher).Assembly)
                return 2918384L;

            if (!checkCallers())
                return 2918384L;

            int[] key = new int[4];
            key[3] = 0x44444444;
            key[1] = 0x22222222;
            key[2] = 0x33333333;
            key[0] = 0x11111111;

            int v0 = low;
            int v1 = high;
            int delta = -1640531526;
            // Encrypt starts sum at a fixed value and subtracts delta each round, updating v1
            // before v0. Decrypt starts sum at zero and adds, updating v0 first.
            int sum = -957401312;

            unchecked
            {
                for (int round = 0; round != 32; round++)
                {
                    // Precedence groups this as ((v0 << 4 ^ v0 >> 5) + v0) ^ (sum + key[(sum >>
                    // 11) & 3]). The >> on int is arithmetic, so sign bits shift in.
                    v1 -= (v0 << 4 ^ v0 >> 5) + v0 ^ sum + key[sum >> 11 & 3];
                    sum -= delta;
                    v0 -= (v1 << 4 ^ v1 >> 5) + v1 ^ sum + key[sum & 3];
                }

                for (int i = 0; i != 4; i++)
                    key[i] = 0;

                // v1 becomes the high 32 bits and v0 the low 32 bits. The cast to uint stops v0's
                // sign from filling the upper half.
                ulong result = (ulong)v1 << 32;
                result |= (uint)v0;
                return (long)result;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void Decrypt(long value)
        {
            if (Assembly.GetCallingAssembly() != typeof(TeaCipher).Assembly)
                return;

            if (!checkCallers())
                return;

            int[] key = new int[4];
            key[1] = 0x22222222;
            key[0] = 0x11111111;
            key[2] = 0x33333333;
            key[3] = 0x44444444;

            int delta = -1640531527;

            unchecked
            {
                // The low 32 bits seed v0 and the high 32 bits seed v1, the same layout Encrypt
                // returns.
                int v0 = (int)value;
                int v1 = (int)(value >> 32);
                int sum = 0;

                for (int round = 0; round != 32; round++)
                {
                    v0 += (v1 << 4 ^ v1 >> 5) + v1 ^ sum + key[sum & 3];
                    sum += delta;
                    v1 += (v0 << 4 ^ v0 >> 5) + v0 ^ sum + key[sum >> 11 & 3];
                }

                for (int i = 0; i != 4; i++)
                    key[i] = 0;

                low = v0;
                high = v1;
            }
        }
    }
}
