namespace CyraNia.Web.Imaging.Mvc
{
    /// <summary>
    /// Byte array helpers of the MVC helpers.
    /// </summary>
    internal static class ByteArrayExtensions
    {
        /// <summary>
        /// The bytes as lower-case hexadecimal text (a public key token as it is written).
        /// </summary>
        internal static string BytesToString(this byte[] bytes)
        {
            System.Text.StringBuilder text = new System.Text.StringBuilder(bytes.Length * 2);
            foreach (byte b in bytes)
                text.Append(b.ToString("x2"));
            return text.ToString();
        }
    }
}
