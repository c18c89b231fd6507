/*
 * Builds XML text from the name/value entries in the inherited map, turning each one into a
 * <name>value</name> pair in the order GetItems yields them. Values passed to Assign or SetItem
 * are escaped when stored, while SetRawValue and SetCompound store the given object's text
 * unescaped, so any markup in it stays markup. The constructor's string is kept apart, returned
 * only by GetValue and left out of ToString.
 */
using System.Text;

internal
    abstract class XmlElement : AttributeMap
{
    protected
        string Value;

    public
        XmlElement(string s0)
    {
        this.Value =
            s0;
    }

    public
    override
        string ToString()
    {
        object t2 = null;

        StringBuilder s1 = new
            StringBuilder();

        // Each item is used both as the tag name and as the key given to GetItem, and an empty map
        // yields an empty string.
        foreach (object s4 in this.GetItems())
        {
            t2 = s4;
            this.AppendElement(s1, t2);
        }

        return s1.ToString();
    }

    protected void
        AppendElement(StringBuilder s1,
        object o4)
    {
        s1.Append('<');
        s1.Append(o4);
        s1.Append('>');
        // The value is appended as stored, because any escaping was done when it was set.
        s1.Append(GetItem(o4.ToString()));
        s1.Append("</");
        s1.Append(o4);
        s1.Append('>');
    }

    public
        string GetValue()
    {
        return
            this.Value;
    }

    public void
        Assign(string k9, string g1)
    {
        this.SetItem(k9, g1);
    }

    public
        override void
        SetItem(string k9, string g1)
    {
        // Assign routes through here, so its values are escaped too.
        base.SetItem(k9, Escape(g1));
    }

    public void
        SetRawValue(string u3, TextValue o4)
    {
        // Calling base.SetItem directly skips Escape.
        base.SetItem(u3,
            o4.ToString());
    }

    public void
        SetCompound(string u3, ElementValue o4)
    {
        base.SetItem(u3,
            o4.ToString());
    }

    public 
        static string Escape(string s4)
    {
        StringBuilder s2 = new StringBuilder();

        // A null argument throws when s4.Length is read.
        for (int i7 = 0; i7 < s4.Length; i7++)
        {
            // For example "a<b" becomes "a&lt;b".
            switch (s4[i7])
            {
                case '<':s2.Append("&lt;");break;
                    case '>':s2.Append("&gt;");break;
                case '\'':s2.Append("&apos;");break;
                case '\"':s2.Append("&quot;");break;
                    case '&':s2.Append("&amp;");break;
                default:
                    s2.Append(s4[i7]);break;
            }
        }

        return s2.ToString();
    }
}
