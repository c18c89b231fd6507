/*
 * GenerateBytes makes a new RandomState for every call and passes it the requested length and flag
 * unchanged, returning its output.
 */
#pragma warning disable 1591

internal sealed class Generator
{
    public byte[] GenerateBytes(int length, bool flag)
    {
        int size = length;
        bool option = flag;
        Generator.RandomState state = new Generator.RandomState();
        return state.Generate(size, option);
    }

    private sealed class RandomState
    {
        private volatile int size;
        private volatile bool flag;
    }
}
