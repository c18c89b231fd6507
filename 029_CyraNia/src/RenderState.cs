/// <summary>
/// Holds mutable state for one rendering scope: a text buffer, a scope stack, a style filter,
/// options, two flags and two masks.
/// </summary>
internal sealed class RenderState
{
    public object Tag;

    public System.Text.StringBuilder buffer;

    public System.Collections.Stack scopes;

    public object current;

    public FilterBase style;

    public bool isBold;

    public bool isEnabled;

    public SettingsStore options;

    public int foreMask = -1879048193;

    public int backMask = -16777216;

    public RenderState()
    {
        buffer = new System.Text.StringBuilder();
        scopes = new System.Collections.Stack();
        options = new SettingsStore();
        style = NullHandler.GetInstance();
        isEnabled = false;
    }

    /// <summary>
    /// Takes the source's options, masks and style but starts with its own empty buffer and scope
    /// stack, a null Tag and isEnabled false. isBold and current keep their defaults.
    /// </summary>
    public RenderState(RenderState source)
    {
        options = source.options;
        foreMask = source.foreMask;
        backMask = source.backMask;
        Tag = null;
        style = source.style;
        buffer = new System.Text.StringBuilder();
        scopes = new System.Collections.Stack();
        style = source.style;
        isEnabled = false;
    }
}
