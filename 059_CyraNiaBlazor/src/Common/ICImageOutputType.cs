namespace CyraNia.Blazor.Common
{
    /// <summary>
    /// Defines the output destination for the Image component.
    /// </summary>
    public enum ICImageOutputType
    {
        /// <summary>
        /// Use the File property as the output file name. 
        /// </summary>
        File = 0,

        /// <summary>
        /// Use the Data property as the output data.
        /// </summary>
        ByteArray = 1,

        /// <summary>
        /// Use the MemoryStream property as the output stream.
        /// </summary>
        MemoryStream = 2,

        /// <summary>
        /// Use the BASE64StringFile property as the output file name.
        /// </summary>
        Base64 = 3,

        /// <summary>
        /// Use the Bitmap property as the output bitmap.
        /// </summary>
        Bitmap = 4,

        /// <summary>
        /// Output to an FTP location.
        /// </summary>
        FTP = 5,

        /// <summary>
        /// Output to a database.
        /// </summary>
        Database = 6,
    }
}
