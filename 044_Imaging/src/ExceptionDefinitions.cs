/// <summary>
/// The annotation property error texts (missing from the first commit; written from the calls in
/// the annotation objects).
/// </summary>
internal sealed class ExceptionDefinitions
{
    private static readonly ExceptionDefinitions instance = new ExceptionDefinitions();

    internal static ExceptionDefinitions Instance()
    {
        return instance;
    }

    internal string ValueSetValueMoreThanZero()
    {
        return "The value must be more than zero.";
    }

    internal string AngularRangeError()
    {
        return "The angle must be in the range [0;360].";
    }
}

/// <summary>
/// Colour constants of the annotation handles (missing from the first commit).
/// </summary>
internal static class StringConstants
{
    /// <summary>
    /// The border of the selection handles, as Helper.GetColorFromHex reads it (#AARRGGBB).
    /// </summary>
    internal const string SelectionBorderColor = "#FF0000FF";
}
