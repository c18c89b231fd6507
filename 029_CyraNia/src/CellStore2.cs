/*
 * Wraps an IIndexedAccessor and a Layout, and forwards most queries and updates to the accessor.
 * The Index field is a current position that SetCapacity sets and that the parameterless
 * CellCountAtIndex, CellValueAtIndex, ColumnAt and RowAt read, so until SetCapacity is called they
 * see zero. The MinimumCell and MinimumCellIndex overloads without arguments find the smallest
 * slice offset in the column from ColumnCount before handing it to the accessor. The abstract
 * reading members are left to subclasses.
 */
using System;

abstract class CellStore2 : IValueSource, IIndexedReader, IReadableSource
{
	protected internal Layout Source;
	protected internal IIndexedAccessor Cells;
	protected internal int Index;
	protected internal int Count;

	public abstract bool HasValueAt(int index, int position);

	public abstract int CellCountAtIndex(int index);

	public abstract int GetValue(int index);

	protected internal CellStore2(IIndexedAccessor cells, Layout source)
	{
		Cells = cells;
		Source = source;
		// Count is read once from the layout's channel when the store is built.
		Count = source.Channel.GetCount();
	}

	// setter
	[System.Runtime.CompilerServices.SpecialName]
	public virtual void SetCapacity(int capacity)
	{
		// Negative values are rejected and zero is allowed; the value becomes the current Index
		// rather than a size.
		if(capacity < 0)
		{
			throw new System.ArgumentException(StringTable.Get(-1510187004));
		}
		Index = capacity;
	}

	// getter
	[System.Runtime.CompilerServices.SpecialName]
	public virtual int MinimumCell()
	{
		int column = ColumnCount();
		// Starting at 10000 means any smaller offset replaces it; if the stride is zero, or every
		// offset is 10000 or more, 10000 itself goes to SetSize2. For offsets 5, 3 and 8 across a
		// stride of three, 3 is passed on.
		int minimum = 10000;
		{
			int offset;
			int stride = Cells.GetStride();
			int i = 0;
			for (; i < stride; i++)
			{
				offset = Cells.GetSlice(column, i).Offset;
				if(offset < minimum)
				{
					minimum = offset;
				}
			}
		}
		return Cells.SetSize2(minimum);
	}

	// getter
	[System.Runtime.CompilerServices.SpecialName]
	public virtual int MinimumCellIndex()
	{
		int column = ColumnCount();
		// Same scan as MinimumCell, but the smallest offset goes to SetSize instead of SetSize2.
		int minimum = 10000;
		{
			int offset;
			int stride = Cells.GetStride();
			int i = 0;
			for (; i < stride; i++)
			{
				offset = Cells.GetSlice(column, i).Offset;
				if(offset < minimum)
				{
					minimum = offset;
				}
			}
		}
		return Cells.SetSize(minimum);
	}

	// getter
	[System.Runtime.CompilerServices.SpecialName]
	public virtual int FirstCell()
	{
		return Cells.GetFirstCell();
	}

	// getter
	[System.Runtime.CompilerServices.SpecialName]
	public virtual int LastCell()
	{
		return Cells.GetSize();
	}

	// getter
	[System.Runtime.CompilerServices.SpecialName]
	public virtual int CellCountAtIndex()
	{
		return Cells.SetStride(Index);
	}

	// getter
	[System.Runtime.CompilerServices.SpecialName]
	public virtual int CellValueAtIndex()
	{
		return Cells.SetRowCount(Index);
	}

	// getter
	[System.Runtime.CompilerServices.SpecialName]
	public virtual int RowCount()
	{
		return Cells.GetStride();
	}

	// getter
	[System.Runtime.CompilerServices.SpecialName]
	public virtual int ColumnCount()
	{
		// The column used by the minimum scans and by the position-based CellValueAtIndex and
		// RowCount comes from the accessor's row count.
		return Cells.GetRowCount();
	}

	// getter
	[System.Runtime.CompilerServices.SpecialName]
	public virtual int ColumnAt()
	{
		return Cells.GetColumn(Index);
	}

	// getter
	[System.Runtime.CompilerServices.SpecialName]
	public virtual int RowAt()
	{
		return Cells.GetBlockAt(Index);
	}

	// getter
	[System.Runtime.CompilerServices.SpecialName]
	public virtual int RowStart()
	{
		return Cells.GetColumnCount();
	}

	// getter
	[System.Runtime.CompilerServices.SpecialName]
	public virtual int RowEnd()
	{
		return Cells.GetDepth();
	}

	public virtual int MinimumCell(int index)
	{
		return Cells.SetColumnCount(index);
	}

	public virtual int MinimumCellIndex(int index)
	{
		return Cells.SetDepth(index);
	}

	public virtual int MinimumCell(int index, int position)
	{
		int offset = Cells.GetSlice(index, position).Offset;
		return Cells.Resize(index, position, offset);
	}

	public virtual int MinimumCellIndex(int index, int position)
	{
		int offset = Cells.GetSlice(index, position).Offset;
		return Cells.SetSize(index, position, offset);
	}

	public virtual int FirstCell(int index)
	{
		// The position is the channel's count for this index; LastCell uses the same position but
		// calls SetSize.
		int position = Source.Channel.GetCount(index);
		return Cells.GetCellAt(index, position);
	}

	public virtual int LastCell(int index)
	{
		int position = Source.Channel.GetCount(index);
		return Cells.SetSize(index, position);
	}

	public virtual void SetCellCount(int index, int count)
	{
		Cells.SetCellAt(index, count);
	}

	public virtual void Sort()
	{
		Cells.Sort();
	}

	public virtual Cell MinimumCell(Cell cell)
	{
		return Cells.Resize(cell);
	}

	public virtual int CellValueAtIndex(int position)
	{
		int column = ColumnCount();
		// Looks up the slice offset in the ColumnCount column at this position before calling
		// SetStride; RowCount does the same but calls SetRowCount.
		int offset = Cells.GetSlice(column, position).Offset;
		return Cells.SetStride(position, offset);
	}

	public virtual int RowCount(int position)
	{
		int column = ColumnCount();
		int offset = Cells.GetSlice(column, position).Offset;
		return Cells.SetRowCount(position, offset);
	}

	public virtual Cell MinimumCellIndex(Cell cell)
	{
		return Cells.SetSize(cell);
	}

	public virtual int ColumnTotal()
	{
		return Cells.GetColumn();
	}

	public virtual CellSlice GetSlice(int index, int position)
	{
		return Cells.GetSlice(index, position);
	}
}
