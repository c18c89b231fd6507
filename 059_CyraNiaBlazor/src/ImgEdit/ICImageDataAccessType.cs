namespace CyraNia.Blazor.ImgEdit
{
    /// <summary>
    /// Image Data Access type
    /// </summary>
    public enum ICImageDataAccessType
    {
        /// <summary>
        /// Microsoft SQL (MSSQL)
        /// </summary>
        MSSQL,
        /// <summary>
        /// MySQL
        /// </summary>
        MySQL,
        /// <summary>
        /// SQLite. 
        /// </summary>
        SQLite,
    }
}
