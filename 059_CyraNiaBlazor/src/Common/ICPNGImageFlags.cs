namespace CyraNia.Blazor.Common
{
    /// <summary>
    /// DEFAULT, BESTSPEED and BESTCOMPRESSION are the levels 6, 1 and 9. NOCOMPRESSION and
    /// INTERLACED are bits above them, so BESTCOMPRESSION | INTERLACED is 521.
    /// </summary>
    public enum ICPNGImageFlags
    {
        DEFAULT = 6,

        /// <summary>
        /// Save using ZLib level 1 compression flag (default value is 6).
        /// Load. 
        /// </summary>
        BESTSPEED = 1,

        /// <summary>
        /// Save using ZLib level 9 compression flag (default value is 6). 
        /// </summary>
        BESTCOMPRESSION = 9,

        /// <summary>
        /// Save without ZLib compression. 
        /// </summary>
        NOCOMPRESSION = 256,

        /// <summary>
        /// Save using Adam7 interlacing (use | with other flags). 
        /// </summary>
        INTERLACED = 512,
    }
}
