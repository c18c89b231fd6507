namespace CyraNia.Environment
{
    /// <summary>
    /// Product names of the imaging components, as the components look them up in LicenseInstance.Products.
    /// </summary>
    public static class ImgComponentsProducts
    {
        public const string CyraNiaSL = "CyraNiaSL";
    }
}
