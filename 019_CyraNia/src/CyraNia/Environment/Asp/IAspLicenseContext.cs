namespace CyraNia.Environment.Asp
{
    /// <summary>
    /// Marks an ASP.NET control that gives the licence check its own context (ApplicationSecurity(IAspLicenseContext)).
    /// </summary>
    public interface IAspLicenseContext
    {
    }
}
