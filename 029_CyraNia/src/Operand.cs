/*
 * Wraps one arbitrary object in a struct and converts it on demand to a number, a string, raw
 * bytes, or a typed numeric array. Scalar getters defer to Convert, except that same-width signed
 * and unsigned integers are reinterpreted bit for bit. Array getters return the held array itself
 * when its type already matches, convert element by element with truncating casts, or read a byte
 * array in machine byte order. Unsupported types and null give null from the array getters rather
 * than throwing, and text uses ExecutionContext.TextEncoding in both directions.
 */
using System;
using System.Text;

/// <summary>
/// Wrapper for a object used to unify types
/// </summary>
internal struct Operand
{
    /// <summary>
    /// The wrapped value; AsInt16, AsUInt16, AsInt32 and AsUInt32 call GetType on it and throw
    /// NullReferenceException when it is null, while AsByte, AsSingle and AsDouble return 0 through
    /// Convert.
    /// </summary>
    object main;

    /// <summary>
    /// Construct an Any object from an object, delivered from userland
    /// </summary>
    internal Operand(object o)
    {
        this.main = o;
    }
    /// <summary>
    /// Builds a new array of wrappers; an element that is already a boxed Operand is unwrapped one
    /// level, so {5, Operand("a")} gives wrappers of 5 and "a". A null array throws.
    /// </summary>
    internal static Operand[] WrapAll(object[] a)
    {
        Operand[] returnA = new Operand[a.Length];
        // Each element is tested separately, so a mix of raw values and wrappers is accepted; null
        // elements become wrappers of null.
        for (int i = 0; i < a.Length; i++)
            if (a[i] is Operand) returnA[i] = new Operand(((Operand)a[i]).GetValue());
            else returnA[i] = new Operand(a[i]);
        return returnA;
    }
    /// <summary>
    /// Replaces the value in place; as this is a struct, only this copy changes.
    /// </summary>
    internal void SetValue(object o)
    {
        main = o;
    }
    #region conversion functions

    /// <summary>
    /// Return the wrapped object
    /// </summary>
    /// <returns></returns>
    public object GetValue()
    {
        // Returns the stored reference itself, so a held array can be changed through it.
        return main;
    }

    /// <summary>
    /// Covnert the data in this "any" object to a byte.
    /// </summary>
    /// <returns>The converted value</returns>
    public byte AsByte()
    {
        // Convert range-checks, so 300 throws OverflowException, a double such as 2.5 rounds to
        // the even 2, and null gives 0.
        return Convert.ToByte(main);
    }

    /// <summary>
    /// Covnert the data in this "any" object to a short
    /// </summary>
    /// <returns>The converted value</returns>
    public short AsInt16()
    {
        // Int16 and UInt16 are cast without range checks, so a UInt16 of 65535 returns -1; every
        // other type goes through Convert, which throws OverflowException when out of range, for
        // example an Int32 of 40000.
        switch (Type.GetTypeCode(main.GetType()))
        {
            case TypeCode.Int16:
                return (short)main;
            case TypeCode.UInt16:
                return (short)(ushort)main;
            default:
                return Convert.ToInt16(main);
        }
    }

    /// <summary>
    /// Covnert the data in this "any" object to a unsinged short
    /// </summary>
    /// <returns>The converted value</returns>
    public ushort AsUInt16()
    {
        // Mirror of AsInt16: an Int16 of -1 returns 65535, and other types are range-checked by
        // Convert.
        switch (Type.GetTypeCode(main.GetType()))
        {
            case TypeCode.Int16:
                return (ushort)(short)main;
            case TypeCode.UInt16:
                return (ushort)main;
            default:
                return Convert.ToUInt16(main);
        }
    }

    /// <summary>
    /// Covnert the data in this "any" object into a int
    /// </summary>
    /// <returns>The converted value</returns>
    public int AsInt32()
    {
        // A UInt32 of 4294967295 returns -1 by bit reinterpretation; Int64 and other types are
        // range-checked by Convert, and strings are parsed.
        switch (Type.GetTypeCode(main.GetType()))
        {
            case TypeCode.Int32:
                return (int)main;
            case TypeCode.UInt32:
                return (int)(uint)main;
            default:
                return Convert.ToInt32(main);
        }
    }

    /// <summary>
    /// Covnert the data in this "any" object into a unsigned int
    /// </summary>
    /// <returns>The converted value</returns>
    public uint AsUInt32()
    {
        // An Int32 of -1 returns 4294967295, but a negative Int64 or Int16 throws through Convert
        // instead.
        switch (Type.GetTypeCode(main.GetType()))
        {
            case TypeCode.Int32:
                return (uint)(int)main;
            case TypeCode.UInt32:
                return (uint)main;
            default:
                return Convert.ToUInt32(main);
        }
    }

    /// <summary>
    /// Covnert the data in this "any" object into a float
    /// </summary>
    /// <returns>The converted value</returns>
    public float AsSingle()
    {
        // Convert does the work, so a double too large for float becomes infinity, and null gives
        // 0.
        return Convert.ToSingle(main);
    }

    /// <summary>
    /// Covnert the data in this "any" object into a double
    /// </summary>
    /// <returns>The converted value</returns>
    public double AsDouble()
    {
        // Convert parses strings with the current culture, gives 0 for null and 1 or 0 for a bool.
        return Convert.ToDouble(main);
    }

    /// <summary>
    /// Covnert the data in this "any" object to a string. 
    /// May contain garbage probably. You have been warned.
    /// </summary>
    /// <returns>The converted value</returns>
    public override string ToString()
    {
        // A byte array is decoded as text; anything else goes through Convert.ToString, which
        // gives an empty string for null.
        if (main is byte[])
        {
            // ExecutionContext.TextEncoding is read on each call, so the result follows whatever
            // encoding is set at that moment.
            return ExecutionContext.TextEncoding.GetString(main as byte[]);
        }
        else
        {
            return Convert.ToString(main);
        }
    }

    /// <summary>
    /// Covnert the data in this "any" object to a byte array
    /// </summary>
    /// <returns>The converted value</returns>
    public byte[] GetBytes()
    {
        // Null and unsupported types, such as long, char or bool arrays and scalars other than
        // string and int, give null.
        if (main == null) return null;
        if (main.GetType().IsArray)
        {
            if (main is byte[])
            {
                // Returns the held array itself, not a copy, so writes to the result change the
                // wrapped value.
                return main as byte[];
            }
            else if (main is short[])
            {
                short[] helper = main as short[];
                byte[] returnHelper = new byte[helper.Length * 2];
                // BlockCopy copies raw memory, so element bytes come out in machine order: on
                // little-endian hardware short {0x1234} gives {0x34, 0x12}.
                Buffer.BlockCopy(helper, 0, returnHelper, 0, returnHelper.Length);
                return returnHelper;
            }
            else if (main is ushort[])
            {
                ushort[] helper = main as ushort[];
                byte[] returnHelper = new byte[helper.Length * 2];
                Buffer.BlockCopy(helper, 0, returnHelper, 0, returnHelper.Length);
                return returnHelper;
            }
            else if (main is int[])
            {
                int[] helper = main as int[];
                byte[] returnHelper = new byte[helper.Length * 4];
                Buffer.BlockCopy(helper, 0, returnHelper, 0, returnHelper.Length);
                return returnHelper;
            }
            else if (main is uint[])
            {
                uint[] helper = main as uint[];
                byte[] returnHelper = new byte[helper.Length * 4];
                Buffer.BlockCopy(helper, 0, returnHelper, 0, returnHelper.Length);
                return returnHelper;
            }
            else if (main is double[])
            {
                double[] helper = main as double[];
                byte[] returnHelper = new byte[helper.Length * 8];
                Buffer.BlockCopy(helper, 0, returnHelper, 0, returnHelper.Length);
                return returnHelper;
            }
            else if (main is float[])
            {
                float[] helper = main as float[];
                byte[] returnHelper = new byte[helper.Length * 4];
                Buffer.BlockCopy(helper, 0, returnHelper, 0, returnHelper.Length);
                return returnHelper;
            }
        }
        else
        {
            if (main is string)
            {
                // Strings are encoded with ExecutionContext.TextEncoding, the same encoding
                // ToString decodes with.
                return ExecutionContext.TextEncoding.GetBytes(main as string);
            }
            if (main is int)
            {
                // A single int becomes its 4 bytes in machine order; other scalars such as long
                // fall through to null.
                return BitConverter.GetBytes((int)main);
            }
        }
        return null;
    }

    /// <summary>
    /// Covnert the data in this "any" object to a byte array, narrowing every
    /// element to a single byte.
    /// </summary>
    /// <returns>The converted value</returns>
    public byte[] ToNarrowBytes()
    {
        // Unlike GetBytes, each element keeps only its low 8 bits rather than all its bytes: int
        // 258 gives 2 and short -1 gives 255. Float and double arrays and an int scalar are not
        // handled and give null.
        if (main == null) return null;
        if (main.GetType().IsArray)
        {
            if (main is byte[])
            {
                // The held array itself is returned, as in GetBytes.
                return main as byte[];
            }
            else if (main is short[])
            {
                short[] x = main as short[];
                byte[] returnHelper = new byte[x.Length];
                for (int k = 0; k < x.Length; k++)
                {
                    returnHelper[k] = (byte)x[k];
                }
                return returnHelper;
            }
            else if (main is ushort[])
            {
                ushort[] x = main as ushort[];
                byte[] returnHelper = new byte[x.Length];
                for (int k = 0; k < x.Length; k++)
                {
                    returnHelper[k] = (byte)x[k];
                }
                return returnHelper;
            }
            else if (main is int[])
            {
                int[] x = main as int[];
                byte[] returnHelper = new byte[x.Length];
                for (int k = 0; k < x.Length; k++)
                {
                    returnHelper[k] = (byte)x[k];
                }
                return returnHelper;
            }
            else if (main is uint[])
            {
                uint[] x = main as uint[];
                byte[] returnHelper = new byte[x.Length];
                for (int k = 0; k < x.Length; k++)
                {
                    returnHelper[k] = (byte)x[k];
                }
                return returnHelper;
            }
        }
        else
        {
            if (main is string)
            {
                // Strings encode exactly as in GetBytes.
                return ExecutionContext.TextEncoding.GetBytes(main as string);
            }
        }
        return null;
    }

    /// <summary>
    /// Covnert the data in this "any" object to a short array
    /// </summary>
    /// <returns>The converted value</returns>
    public short[] AsInt16Array()
    {
        // Non-array values, including strings, and float or double arrays give null.
        if (main == null) return null;
        if (main.GetType().IsArray)
        {
            if (main is short[])
            {
                return main as short[];
            }
            else if (main is byte[])
            {
                byte[] helper = main as byte[];
                // An odd byte count can't form whole shorts, so null is returned instead of a
                // partial result.
                if (helper.Length % 2 != 0) return null;
                int length = helper.Length / 2;
                short[] result = new short[length];
                int offset = 0;
                for (int k = 0; k < length; k++)
                {
                    // Reads two bytes in machine order; on little-endian hardware {0x34, 0x12}
                    // becomes 0x1234.
                    short num = BitConverter.ToInt16(helper, offset);
                    result[k] = num;
                    offset += 2;
                }
                return result;
            }
            else if (main is ushort[])
            {
                ushort[] helper = main as ushort[];
                short[] returnHelper = new short[helper.Length];
                for (int k = 0; k < helper.Length; k++)
                {
                    // Bits are reinterpreted: 65535 becomes -1.
                    returnHelper[k] = (short)helper[k];
                }
                return returnHelper;
            }
            else if (main is int[])
            {
                int[] helper = main as int[];
                short[] returnHelper = new short[helper.Length];
                for (int k = 0; k < helper.Length; k++)
                {
                    // The cast keeps the low 16 bits, so 70000 becomes 4464 and 40000 becomes
                    // -25536.
                    returnHelper[k] = (short)helper[k];
                }
                return returnHelper;
            }
            else if (main is uint[])
            {
                uint[] helper = main as uint[];
                short[] returnHelper = new short[helper.Length];
                for (int k = 0; k < helper.Length; k++)
                {
                    returnHelper[k] = (short)helper[k];
                }
                return returnHelper;
            }
        }
        return null;
    }

    /// <summary>
    /// Covnert the data in this "any" object to a unsigned short array
    /// </summary>
    /// <returns>The converted value</returns>
    public ushort[] AsUInt16Array()
    {
        if (main == null) return null;
        if (main.GetType().IsArray)
        {
            if (main is ushort[])
            {
                return main as ushort[];
            }
            else if (main is byte[])
            {
                byte[] helper = main as byte[];
                // Same even-length rule as AsInt16Array.
                if (helper.Length % 2 != 0) return null;
                int length = helper.Length / 2;
                ushort[] result = new ushort[length];
                int offset = 0;
                for (int k = 0; k < length; k++)
                {
                    ushort num = BitConverter.ToUInt16(helper, offset);
                    result[k] = num;
                    offset += 2;
                }
                return result;
            }
            else if (main is short[])
            {
                short[] helper = main as short[];
                ushort[] returnHelper = new ushort[helper.Length];
                for (int k = 0; k < helper.Length; k++)
                {
                    // Bits are reinterpreted: -1 becomes 65535.
                    returnHelper[k] = (ushort)helper[k];
                }
                return returnHelper;
            }
            else if (main is int[])
            {
                int[] helper = main as int[];
                ushort[] returnHelper = new ushort[helper.Length];
                for (int k = 0; k < helper.Length; k++)
                {
                    // Keeps the low 16 bits: -1 becomes 65535 and 70000 becomes 4464.
                    returnHelper[k] = (ushort)helper[k];
                }
                return returnHelper;
            }
            else if (main is uint[])
            {
                uint[] helper = main as uint[];
                ushort[] returnHelper = new ushort[helper.Length];
                for (int k = 0; k < helper.Length; k++)
                {
                    returnHelper[k] = (ushort)helper[k];
                }
                return returnHelper;
            }
        }
        return null;
    }

    /// <summary>
    /// Covnert the data in this "any" object to a int array
    /// </summary>
    /// <returns>The converted value</returns>
    public int[] AsInt32Array()
    {
        if (main == null) return null;
        if (main.GetType().IsArray)
        {
            if (main is int[])
            {
                return main as int[];
            }
            else if (main is byte[])
            {
                byte[] helper = main as byte[];
                // Byte length must be a multiple of 4; a 6-byte array gives null.
                if (helper.Length % 4 != 0) return null;
                int length = helper.Length / 4;
                int[] result = new int[length];
                int offset = 0;
                for (int k = 0; k < length; k++)
                {
                    // Four bytes form each int in machine order; {1, 0, 0, 0} is 1 on
                    // little-endian hardware.
                    int num = BitConverter.ToInt32(helper, offset);
                    result[k] = num;
                    offset += 4;
                }
                return result;
            }
            else if (main is short[])
            {
                short[] helper = main as short[];
                int[] returnHelper = new int[helper.Length];
                for (int k = 0; k < helper.Length; k++)
                {
                    // Widening from short keeps every value exactly.
                    returnHelper[k] = (int)helper[k];
                }
                return returnHelper;
            }
            else if (main is ushort[])
            {
                ushort[] helper = main as ushort[];
                int[] returnHelper = new int[helper.Length];
                for (int k = 0; k < helper.Length; k++)
                {
                    returnHelper[k] = (int)helper[k];
                }
                return returnHelper;
            }
            else if (main is uint[])
            {
                uint[] helper = main as uint[];
                int[] returnHelper = new int[helper.Length];
                for (int k = 0; k < helper.Length; k++)
                {
                    // Values above int.MaxValue wrap, so 4294967295 becomes -1.
                    returnHelper[k] = (int)helper[k];
                }
                return returnHelper;
            }
        }
        return null;
    }

    /// <summary>
    /// Covnert the data in this "any" object to a unsigned int array
    /// </summary>
    /// <returns>The converted value</returns>
    public uint[] AsUInt32Array()
    {
        if (main == null) return null;
        if (main.GetType().IsArray)
        {
            if (main is uint[])
            {
                return main as uint[];
            }
            else if (main is byte[])
            {
                byte[] helper = main as byte[];
                if (helper.Length % 4 != 0) return null;
                int length = helper.Length / 4;
                uint[] result = new uint[length];
                int offset = 0;
                for (int k = 0; k < length; k++)
                {
                    // Same 4-byte grouping as AsInt32Array, read as unsigned, so {255, 255, 255,
                    // 255} is 4294967295.
                    uint num = BitConverter.ToUInt32(helper, offset);
                    result[k] = num;
                    offset += 4;
                }
                return result;
            }
            else if (main is short[])
            {
                short[] helper = main as short[];
                uint[] returnHelper = new uint[helper.Length];
                for (int k = 0; k < helper.Length; k++)
                {
                    // Negative shorts sign-extend, so -1 becomes 4294967295 rather than 65535.
                    returnHelper[k] = (uint)helper[k];
                }
                return returnHelper;
            }
            else if (main is ushort[])
            {
                ushort[] helper = main as ushort[];
                uint[] returnHelper = new uint[helper.Length];
                for (int k = 0; k < helper.Length; k++)
                {
                    returnHelper[k] = (uint)helper[k];
                }
                return returnHelper;
            }
            else if (main is int[])
            {
                int[] helper = main as int[];
                uint[] returnHelper = new uint[helper.Length];
                for (int k = 0; k < helper.Length; k++)
                {
                    // Negative ints are reinterpreted, so -2 becomes 4294967294.
                    returnHelper[k] = (uint)helper[k];
                }
                return returnHelper;
            }
        }
        return null;
    }

    /// <summary>
    /// Covnert the data in this "any" object to a float array
    /// </summary>
    /// <returns>The converted value</returns>
    public float[] AsSingleArray()
    {
        // Only float, double and byte arrays convert; integer arrays give null.
        if (main == null) return null;
        if (main.GetType().IsArray)
        {
            if (main is float[])
            {
                return main as float[];
            }
            else if (main is double[])
            {
                double[] helper = main as double[];
                float[] returnHelper = new float[helper.Length];
                for (int k = 0; k < helper.Length; k++)
                {
                    // Narrowing rounds to the nearest float, and values beyond float range become
                    // infinity.
                    returnHelper[k] = (float)helper[k];
                }
                return returnHelper;
            }
            else if (main is byte[])
            {
                byte[] helper = main as byte[];
                // Each group of 4 bytes is read as one float in machine order; a length not
                // divisible by 4 gives null.
                if (helper.Length % 4 != 0) return null;
                int offset = 0;
                int numFloats = helper.Length / 4;
                float[] r = new float[numFloats];
                for (int i = 0; i < numFloats; i++)
                {
                    float _f = BitConverter.ToSingle(helper, offset);
                    r[i] = _f;
                    offset += 4;
                }
                return r;
            }
        }
        return null;
    }

    /// <summary>
    /// Covnert the data in this "any" object to a double array
    /// </summary>
    /// <returns>The converted value</returns>
    public double[] AsDoubleArray()
    {
        // Only double, float and byte arrays convert; integer arrays give null.
        if (main == null) return null;
        if (main.GetType().IsArray)
        {
            if (main is double[])
            {
                return main as double[];
            }
            else if (main is float[])
            {
                float[] helper = main as float[];
                double[] returnHelper = new double[helper.Length];
                for (int k = 0; k < helper.Length; k++)
                {
                    // Widening float to double loses no precision.
                    returnHelper[k] = helper[k];
                }
                return returnHelper;
            }
            else if (main is byte[])
            {
                byte[] helper = main as byte[];
                // Bytes are read in groups of 8 in machine order; a 12-byte array gives null.
                if (helper.Length % 8 != 0) return null;
                int offset = 0;
                int numFloats = helper.Length / 8;
                double[] r = new double[numFloats];
                for (int i = 0; i < numFloats; i++)
                {
                    double _f = BitConverter.ToDouble(helper, offset);
                    r[i] = _f;
                    offset += 8;
                }
                return r;
            }
        }
        return null;
    }
    #endregion
}
