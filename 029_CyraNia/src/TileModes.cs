/// <summary>
/// Three static readonly integer codes, First, Second and Third, numbered zero to two.
/// </summary>
internal struct TileModes {
    public static readonly int First = 0;
    public static readonly int Second = 1;
    public static readonly int Third = 2;
}
