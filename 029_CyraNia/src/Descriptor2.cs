/*
 * Holds four descriptor values and joins three of them into one display string.
 */
using System.Globalization;

internal sealed class Descriptor2
{
  public ProcessingStage Tag;

  public StyleInfo Mode;

  public int Flags;

  public uint Checksum;

  public string Describe()
  {
    // The checksum uses invariant formatting, so its digits don't change with the current culture;
    // Flags is not included in the text.
    string[] parts = new string[] { Tag.ToString(), StringTable.Lookup(-1510116422), Mode.ToString(), StringTable.Lookup(-1510126724), Checksum.ToString(CultureInfo.InvariantCulture) };
    return string.Concat(parts);
  }
}
