/// <summary>
/// Puts '-' and '_' in the last two fln slots, '.' in flo, then calls flq.
/// </summary>
internal sealed class UrlSafeAlphabet : AlphabetBase
{
    public UrlSafeAlphabet()
    {
        this.fln[this.fln.Length - 2] = 45;
        this.fln[this.fln.Length - 1] = 95;
        this.flo = 46;
        this.flq();
    }
}
