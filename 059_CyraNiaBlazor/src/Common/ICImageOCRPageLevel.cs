namespace CyraNia.Blazor.Common
{
    /// <summary>
    /// Values are implicit from 0: RIL_BLOCK is 0 and RIL_NOTSUPPORTED is 5.
    /// </summary>
    public enum ICImageOCRPageLevel
    {
        RIL_BLOCK,          // Block of text/image/separator line.
        RIL_PARA,           // Paragraph within a block.
        RIL_TEXTLINE,       // Line within a paragraph.
        RIL_WORD,           // Word within a text line.
        RIL_SYMBOL,         // Symbol/character within a word.
        RIL_NOTSUPPORTED
    }
}
