/*
 * Wraps a jagged row array built by a caller-supplied allocator and returns row ranges, signalling
 * an overrun to the owner if one is set, else throwing.
 */
using System;

internal sealed class TileBuffer<T>
{
	internal delegate T[][] RowAllocator(int length, int width);
	private DispatchBase owner;
	private T[][] array;
	internal TileBuffer(int length, int width, TileBuffer<T>.RowAllocator arrayGenerator)
	{
		this.owner = null;
		this.array = arrayGenerator(length, width);
	}
	public DispatchBase GetOwner()
	{
		return this.owner;
	}
	public void SetOwner(DispatchBase owner)
	{
		this.owner = owner;
	}
	public T[][] GetRows(int rowStart, int height)
	{
		if (rowStart + height > this.array.Length)
		{
			if (this.owner != null)
			{
				this.owner.Start(ErrorCode.OutOfRange);
			}
			else
			{
				throw new InvalidOperationException(StringTable.Lookup(-1510122358));
			}
		}
		T[][] array = new T[height][];
		for (int i = 0; i < height; i++)
		{
			// The outer array is new, but each entry is this buffer's own row, so writes through
			// the result change the buffer.
			array[i] = this.array[rowStart + i];
		}
		return array;
	}
}
