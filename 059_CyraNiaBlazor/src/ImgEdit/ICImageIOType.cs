namespace CyraNia.Blazor.ImgEdit
{
    /// <summary>
    /// IO type
    /// </summary>
    public enum ICImageIOType
    {
        /// <summary>
        /// None
        /// </summary>
        None,
        /// <summary>
        /// Local
        /// </summary>
        Local,
        /// <summary>
        /// Remote
        /// </summary>
        Remote,
        /// <summary>
        /// URL
        /// </summary>
        Url,
        /// <summary>
        /// FTP (File Transfer Protocol)
        /// </summary>
        FTP,
        /// <summary>
        /// Database (MSSQL, ORACLE, MYSQL, etc) Access
        /// </summary>
        Database,
    }
}
