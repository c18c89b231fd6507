/*
 * Keeps an ordered list of ContentItem2 objects and writes them to a stream one after another, in
 * the order they were added, by calling each item's __n7cc244e3b3abbbba90dbc2a8.
 */
using System.Collections;
using System.IO;

internal sealed class ContentCollection : ContainerBase
{
    private ArrayList items;

    public ContentCollection()
    {
        this.items = new ArrayList();
    }

    public ContentCollection(ArrayList h)
    {
        this.items = new ArrayList();
        // Elements of h that are not ContentItem2, nulls included, are dropped, and the rest keep
        // their order.
        for (int i = 0; i < h.Count; i++)
        {
            if (h[i] is ContentItem2)
            {
                this.items.Add(h[i]);
            }
        }
    }

    public void Add(ContentItem2 h)
    {
        int i = this.items.Add(h);
    }

    public override void __n7cc244e3b3abbbba90dbc2a8(Stream h)
    {
        foreach (ContentItem2 item in this.items)
        {
            item.__n7cc244e3b3abbbba90dbc2a8(h);
        }
    }
}
