using System;
using System.Globalization;

internal sealed class ColumnLabel
{
    #region Static Methods

    /// <summary>
    /// <para>Returns an alphabetic (base-26) representation of a number, using the format of MS Excel column header letters.</para>
    /// </summary>
    /// <param name="count">A positive number.</param>
    public static string ToBase26Letters(int count)
    {
        if (count < 1)
        {
            throw new FormatException(StringTable.fvc(-1510207825));
        }

        // Shift to zero-based so that 1 maps to "a" and 26 to "z" in the digit loop below.
        count--;
        int digits = 1;
        int nrOfLettersPow = 0;
        int exp = 26;

        // Finds the label width. nrOfLettersPow counts every label shorter than digits letters and
        // exp is 26^digits, so for 27: 26 >= 26 + 0 gives two letters and an offset of 26.
        while (count >= exp + nrOfLettersPow)
        {
            digits++;
            nrOfLettersPow += exp;
            exp *= 26;
        }

        // Index within labels of this width, read as plain base 26 with 'a' as zero. For 27 this
        // is 0, which gives "aa".
        int baseLetter = count - nrOfLettersPow;
        char[] chars = new char[digits];

        while (digits > 0)
        {
            // Fills from the right so that leading 'a' digits are kept.
            chars[--digits] = (char)('a' + baseLetter % 26);
            baseLetter /= 26;
        }

        return new string(chars);
    }

    /// <summary>
    /// <para>Returns an alphabetic lower case (base-26) representation of a number, using the format of MS Excel column header letters.</para>
    /// </summary>
    /// <param name="count">A positive number.</param>
    public static string ToLowerColumn(int count)
    {
        return ToBase26Letters(count);
    }

    /// <summary>
    /// <para>Returns an alphabetic upper case (base-26) representation of a number, using the format of MS Excel column header letters.</para>
    /// </summary>
    /// <param name="count">A positive number.</param>
    public static string ToUpperColumn(int count)
    {
        return ToBase26Letters(count).ToUpper(CultureInfo.InvariantCulture);
    }

    public static string ToColumnLabel(int count, bool isLower)
    {
        if (isLower)
        {
            return ToLowerColumn(count);
        }
        else
        {
            return ToUpperColumn(count);
        }
    }
    #endregion
}
