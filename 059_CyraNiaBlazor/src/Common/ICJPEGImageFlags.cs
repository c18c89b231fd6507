namespace CyraNia.Blazor.Common
{
    /// <summary>
    /// JPEGQUALITY is 0 and adds nothing when combined. The others are single bits, so
    /// JPEGPROGRESSIVE | JPEGSUBSAMPLING420 is 8192 + 16384 = 24576.
    /// </summary>
    public enum ICJPEGImageFlags
    {
        JPEGQUALITY = 0, /* save using Quality Locator */
        JPEGPROGRESSIVE = 8192, /* save as a progressive-JPEG (use | with other flags) */
        JPEGSUBSAMPLING411 = 4096, /* save using 411 subsampling (LOSSY, use | with #Quality values) */
        JPEGSUBSAMPLING420 = 16384, /* save using 420 subsampling (LOSSY, use | with #Quality values) */
        JPEGSUBSAMPLING422 = 32768, /* save using 422 subsampling (LOSSY, use | with #Quality values) */
        JPEGSUBSAMPLING444 = 65536, /* save using 444 subsampling (LOSSY, use | with #Quality values) */
        JPEGOPTIMIZE = 131072, /* on saving, do not to compute optimal Huffman coding tables (can reduce file size) */
        JPEGBASELINE = 262144, /* save basic JPEG, without metadata or any markers */
    }
}
