/// <summary>
/// Pairs a non-null base BuildOptions with a round count of at least one, and the constructor
/// rejects either invalid value. This class never reassigns them afterwards and only exposes them
/// through getters.
/// </summary>
internal class KeyHolder
{
    private BuildOptions baseKey;

    private int rounds;

    public KeyHolder(BuildOptions baseKey, int rounds)
    {
        if (baseKey == null)
        {
            throw new System.ArgumentNullException(StringTable.fvc(-1510159306));
        }

        if (rounds < 1)
        {
            throw new System.ArgumentException(StringTable.fvc(-1510015359), StringTable.fvc(
                -1510022127));
        }

        this.baseKey = baseKey;
        this.rounds = rounds;
    }

    public BuildOptions GetBaseKey()
    {
        return baseKey;
    }

    public int GetRounds()
    {
        return rounds;
    }
}
