/// <summary>
/// Abstract adapter that passes an IIndexedMapper to the base constructor and forwards GetMin,
/// GetMax and Resolve to it; subclasses supply BuildFrame and BuildLayout.
/// </summary>
abstract class HandleWrapper : WrapperBase, IIndexedCounter, IIndexedAccessor, IContainer2 {
    protected internal IIndexedMapper Inner;

    public abstract CellValue BuildFrame(int x, int y, int z, CellSlice slice, CellValue value);
    public abstract CellValue BuildLayout(int x, int y, int z, CellSlice slice, CellValue value);

    public HandleWrapper(IIndexedMapper mapper) : base(mapper) {
        this.Inner = mapper;
    }

    /// <summary>
    /// Two rows of four strings, fetched once; both rows share their second and fourth entries.
    /// </summary>
    private static readonly string[][] lookupTable = new string[][] { new string[] { StringTable.Lookup(-1510105263), StringTable.Lookup(-1510108163), StringTable.Lookup(-1510108180), StringTable.Lookup(-1510089929) }, new string[] { StringTable.Lookup(-1510105253), StringTable.Lookup(-1510108163), StringTable.Lookup(-1510108520), StringTable.Lookup(-1510089929) } };

    virtual public int GetMin() {
        return this.Inner.GetMin();
    }

    virtual public int GetMax() {
        return this.Inner.GetMax();
    }

    /// <summary>
    /// Hides any base member of this name and returns the shared array itself, so changes made by
    /// one caller are seen by all.
    /// </summary>
    new public static string[][] GetLookupTable() {
        return lookupTable;
    }

    /// <summary>
    /// The cast throws InvalidCastException if the wrapped mapper does not also implement
    /// IIndexedCounter.
    /// </summary>
    public override CellSlice Resolve(int x, int y) {
        return ((IIndexedCounter)this.Inner).Resolve(x, y);
    }
}
