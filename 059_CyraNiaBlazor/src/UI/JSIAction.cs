namespace CyraNia.Blazor.UI
{
    /// <summary>
    /// Loader functions of the page's CyraNia core script (ToString() is the global function name):
    /// ImportModule loads the viewer library, Import a script module, whose reference it returns.
    /// </summary>
    internal enum JSIAction
    {
        ImportModule,
        Import
    }
}
