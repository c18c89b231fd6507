/// <summary>
/// Wraps one boolean as a ByteStream, with equality and hash code based only on that flag, so two
/// requests with the same flag compare equal.
/// </summary>
class BuildRequest : ByteStream
{
    private readonly bool flag;

    public BuildRequest(bool flag)
    {
        this.flag = flag;
    }

    public bool GetFlag()
    {
        return this.flag;
    }

    public override bool Equals(object obj)
    {
        BuildRequest other = obj as BuildRequest;
        // The "as" cast yields null for null or non-BuildRequest arguments, which then compare
        // unequal.
        return other != null && this.FlagEquals(other);
    }

    protected bool FlagEquals(BuildRequest other)
    {
        return this.flag == other.flag;
    }

    public override int GetHashCode()
    {
        return this.flag.GetHashCode();
    }
}
