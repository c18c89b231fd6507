namespace CyraNia.Environment
{
    /// <summary>
    /// Product names a licence lists, as RegistrationDialog looks them up in ApplicationSecurity.Products.
    /// </summary>
    public static class ProductInfo
    {
        public const string REPRODUCER = "REPRODUCER";
        public const string DOCUMENT_OUTPUT = "DOCUMENT_OUTPUT";
        public const string ADVANCEDTOOLS = "ADVANCEDTOOLS";
        public const string TOOLKIT = "TOOLKIT";
    }
}
