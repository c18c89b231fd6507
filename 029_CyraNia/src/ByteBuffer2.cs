using System;

/// <summary>A somewhat more efficient byte stream supporting exposure of buffer, and release of reference</summary>
internal sealed class ByteBuffer2
{
    private static int DefaultSize = 2048;

    private byte[] mData;
    private int mCurrentOffset;
    /// <summary>
    /// mLength is the growth step, not the content length. Length() reports mCurrentOffset.
    /// </summary>
    private int mLength;

    public ByteBuffer2(
        int aLength)
    {
        if (aLength > 0)
        {
            mLength = aLength;
        }
        else
        {
            mLength = DefaultSize;
        }

        mData = new byte[mLength];
        mCurrentOffset = 0;
    }

    public ByteBuffer2(
        byte[] aBuffer)
    {
        // A supplied array starts empty, so writing begins at offset zero.
        mLength = DefaultSize;
        mData = aBuffer;
        mCurrentOffset = 0;
    }

    public ByteBuffer2(
        byte[]	aBuffer,
		int		aLength)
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
        mCurrentOffset = 0;
    }

    public byte[] GetBuffer()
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

	public byte this[
        int aIndex]
    {
        get { return mData[aIndex]; }
        set { mData[aIndex] = value; }
    }

    /// <summary>
    /// Reserves aBytesToAdd bytes and returns the offset where the caller writes them. Growth adds
    /// mLength once, or enough for the request if that is larger. For example, capacity 2048 with step 2048 becomes 4096.
    /// </summary>
    public int Advance(
        int aBytesToAdd)
    {
        int start = mCurrentOffset;
        int capacity = mData.Length;

        // Uses >=, so reaching the capacity exactly already grows the array.
        if (mCurrentOffset + aBytesToAdd >= capacity)
        {
            byte[] dataNew = new byte[Math.Max(capacity + mLength, mCurrentOffset + aBytesToAdd)];
            System.Array.Copy(mData, 0, dataNew, 0, capacity);
            mData = dataNew;
        }

        mCurrentOffset += aBytesToAdd;
        return start;
    }

	public void TrimToSize()
	{
		if (mCurrentOffset < mData.Length)
		{
			// Afterwards offset equals capacity, so the next Advance of any size grows the array.
			byte[] dataNew = new byte[mCurrentOffset];
			System.Array.Copy(mData, 0, dataNew, 0, mCurrentOffset);
			mData = dataNew;
		}
	}
}
