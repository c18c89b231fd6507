/// <summary>
/// Adds Update and Merge operations to CellStore2, and its Create factory builds a CellStore from a
/// provider and layout.
/// </summary>
abstract class ResourceBase2 : CellStore2, IReadableSource, IMutable
{
    protected internal ResourceBase2(IIndexedAccessor cells, Layout source)
		: base(cells, source)
    {
    }

    public static ResourceBase2 Create(IIndexedProvider provider, Layout source)
	{
		return new CellStore(provider, source);
	}

    public abstract int Update(int index);

    public abstract CellValue Update(CellValue value, int index);

    public abstract CellValue Merge(CellValue value, int index);
}
