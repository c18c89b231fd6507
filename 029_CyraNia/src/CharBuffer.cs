/*
 * Keeps a growable char array and a write position. Advance reserves room and returns the offset
 * where the caller writes, using the indexer or GetBuffer. The array grows by the step size, or by
 * the amount requested if that is larger. TrimToSize cuts the array down to the written length.
 * The sized constructor starts empty, but the array constructors count the whole given array as
 * already written.
 */
using System;

/// <summary>A somewhat more efficient character writer, supporting release of reference to output</summary>
internal sealed class CharBuffer
	: ICloneable
{
    private static int DefaultSize = 2048;

    private char[] mData;
    private int mCurrentOffset;
    private int mLength;

    public CharBuffer(int aLength)
    {
        if (aLength > 0)
        {
            mLength = aLength;
        }
        else
        {
            mLength = DefaultSize;
        }

        mData = new char[mLength];
        mCurrentOffset = 0;
    }

    public CharBuffer(char[] aBuffer)
    {
        mLength = DefaultSize;
        mData = aBuffer;
        // Because the offset equals the array size, Length() reports the full array and the first
        // Advance grows it.
        mCurrentOffset = aBuffer.Length;
    }

    public CharBuffer(char[] aBuffer, int aLength)
    {
        if (aLength > 0)
        {
            mLength = aLength;
        }
        else
        {
            mLength = DefaultSize;
        }

        mData = aBuffer;
        mCurrentOffset = aBuffer.Length;
    }

    public void Clear()
    {
        mCurrentOffset = 0;
    }

	public object Clone()
	{
		// The array is copied, so writes to the clone don't reach this buffer; the write offset is
		// carried over.
		CharBuffer obj = new CharBuffer((char[])mData.Clone(), mLength);
		obj.mCurrentOffset = mCurrentOffset;
		return obj;
	}

    public char[] GetBuffer()
    {
        return mData;
    }

	public int Length()
	{
		return mCurrentOffset;
	}

    public int Capacity()
    {
        return mData.Length;
    }

	public char this[int aIndex]
	{
		get { return mData[aIndex]; }
		set { mData[aIndex] = value; }
	}

	public int Advance(int aCharsToAdd)
    {
        int start = mCurrentOffset;
        int capacity = mData.Length;

        // Growth also happens when the request exactly reaches capacity: with capacity 2048,
        // offset 2040 and 8 chars added, 2048 >= 2048, so a new 4096-char array (2048 plus step
        // 2048) is made.
        if (mCurrentOffset + aCharsToAdd >= capacity)
        {
            char[] dataNew = new char[Math.Max(capacity + mLength, mCurrentOffset + aCharsToAdd)];
            System.Array.Copy(mData, 0, dataNew, 0, capacity);
            mData = dataNew;
        }

        mCurrentOffset += aCharsToAdd;
        return start;
    }

	public void TrimToSize()
	{
		if (mCurrentOffset < mData.Length)
		{
			char[] dataNew = new char[mCurrentOffset];
			System.Array.Copy(mData, 0, dataNew, 0, mCurrentOffset);
			mData = dataNew;
		}
	}
}
