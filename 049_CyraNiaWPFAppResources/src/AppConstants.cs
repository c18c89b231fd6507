namespace CyraNia.WPF.AppResources
{
    /// <summary>
    /// The product names RunTimeRegistrationDialog looks for in the licence's product list, and
    /// the folder and names of its product marks among this assembly's resources (written from
    /// its callers; the mark images are not in the first commit, so the marks stay empty).
    /// </summary>
    internal static class AppConstants
    {
        public const string SelladorPSvc = "SelladorPSvc";
        public const string SelladorIPSBCT = "SelladorIPSBCT";
        public const string IjToolbox = "IjToolbox";
        public const string BCCoOwnerName = "BCCoOwnerName";
        public const string oec_CoOwner = "oec_CoOwner";
        public const string IML_CoOwner = "IML_CoOwner";

        public const string AppResourceBaseUriString = "Images";
        /// <summary>The mark of a licensed product.</summary>
        public const string redflowerlocalUriString = "redflower.png";
        /// <summary>The mark of an unlicensed product.</summary>
        public const string G_rist_UriString = "G_rist.png";
    }
}
