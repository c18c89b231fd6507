/*
 * A set of objects stored as the keys of a Hashtable whose values are all null. Adding a member
 * that is already present overwrites the same key, so Count does not change.
 */
using System;
using System.Collections;

internal sealed class ObjectSet : IEnumerable, ICollection, IChannelCollection
{
    private readonly Hashtable table = new Hashtable();

    public ObjectSet()
    {
    }

    public ObjectSet(IChannelCollection h)
    {
        this.table = new Hashtable();
        foreach (object obj in h)
        {
            this.Add(obj);
        }
    }

    public void Add(object h)
    {
    // Indexer assignment is used instead of Hashtable.Add, so a repeated object does not throw. A
    // null h throws from the Hashtable.
    this.table[h] = null;
    }

    public void Add(IEnumerable h)
    {
        foreach (object obj in h)
        {
            this.Add(obj);
        }
    }

    public void Clear()
    {
    this.table.Clear();
    }

    public bool Contains(object h)
    {
    return this.table.ContainsKey(h);
    }

    public void CopyTo(Array h, int w)
    {
    this.table.Keys.CopyTo(h, w);
    }

    public int Count
    {
        get { return this.table.Count; }
    }

    public IEnumerator GetEnumerator()
    {
    // Enumerates the keys, so the order follows the hash buckets rather than the order of adding.
    return this.table.Keys.GetEnumerator();
    }

    public bool IsEmpty()
    {
    return this.table.Count == 0;
    }

    public bool IsSynchronized
    {
        get { return this.table.IsSynchronized; }
    }

    public void Remove(object h)
    {
    this.table.Remove(h);
    }

    public void Remove(IEnumerable h)
    {
        foreach (object obj in h)
        {
            this.Remove(obj);
        }
    }

    public object SyncRoot
    {
        get { return this.table.SyncRoot; }
    }
}
