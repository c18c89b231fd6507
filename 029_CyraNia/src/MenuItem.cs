/*
 * Writes one list item's body with its nested groups, and passes ids and propagation down to those
 * groups. The owning BindingRunner gives it a shared style through SetStyle before the item is
 * written, and that style's Spacing decides what closes each nested group. BindingRunner uses
 * WriteChildren during its definition pass and the Stream overload during its item pass.
 */
using System.IO;

internal sealed class MenuItem:BulletGroupWriter
{
    ///////////////////////////////////////////
    #region Members and Properties
    ElementBlock itemStyle;
    /// <summary>
    /// Set once a nested group has been written; nothing in this class clears it.
    /// </summary>
    bool expanded;
    int sortKey;
    #endregion //members and properties
    /////////////////////////////////////////
    #region Serialization/Property Handling/Constructors
    public override void __n7cc244e3b3abbbba90dbc2a8(Stream h)
    {
        // Each of the three Layout values is written with its tag only when positive; a zero or
        // negative value leaves the tag out.
        if(Layout.igo()>0)
        {
            h.Write(StyleSpec.ifr,0,StyleSpec.ifr.Length);
            h.Write(icf(Layout.igo()),0,icf(Layout.igo()).Length);
        }
        if(Layout.igp()>0)
        {
            h.Write(StyleSpec.ifq,0,StyleSpec.ifq.Length);
            h.Write(icf(Layout.igp()),0,icf(Layout.igp()).Length);
        }
        if(Layout.igq()>0)
        {
            h.Write(EntryBlock.LengthTag,0,EntryBlock.LengthTag.Length);
            h.Write(icf(Layout.igq()),0,icf(Layout.igq()).Length);
        }
        // SignedSection entries are switched to compressed before they write themselves. Nested
        // groups get TrailerBytes before them and a closing chosen by itemStyle.Spacing() after
        // them.
        for(int j=0; j < entries.Count; j++)
        {
            IStreamSink thing=(IStreamSink)entries[j];
            if(thing is SignedSection)
            {
                ((SignedSection)thing).SetCompressed(true);
            }
            else if(thing is BindingRunner)
            {
                h.Write(BulletGroupWriter.TrailerBytes,0,BulletGroupWriter.TrailerBytes.Length);
                expanded=true;
            }
            thing.__n7cc244e3b3abbbba90dbc2a8(h);
            if(thing is BindingRunner)
            {
                // Spacing 0 closes with GroupEndTag and 1 with a string table sequence, each after
                // the style trailer. Any other value writes neither the trailer nor a closing.
                switch(itemStyle.Spacing())
                {
                    case 0:
                        itemStyle.WriteTrailer(h);
                        h.Write(BindingRunner.GroupEndTag,0,BindingRunner.GroupEndTag.Length);
                        break;
                    case 1:
                    {
                        itemStyle.WriteTrailer(h);
                        byte[] closing=ByteConverter.sel(StringTable.Lookup(-1510126724));
                        h.Write(closing,0,closing.Length);
                        break;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Writes the definition of the first nested group only and returns true, which makes
    /// BindingRunner.AttachInput stop; false means no entry is a group.
    /// </summary>
    public bool WriteChildren(Stream h)
    {
        for(int i=0; i < entries.Count; i++)
        {
            IStreamSink obj=(IStreamSink)entries[i];
            if(obj is BindingRunner)
            {
                ((BindingRunner)obj).AttachInput(h);
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Every nested group gets the id cid, and sortKey becomes pid once any group is found; with no
    /// group the sort key is unchanged.
    /// </summary>
    public void SetIdAndDepth(int cid,int pid)
    {
        for(int i=0; i<entries.Count; i++)
        {
            IStreamSink j=(IStreamSink)entries[i];
            if(j is BindingRunner)
            {
                ((BindingRunner)j).SetId(cid);
                SetSortKey(pid);
            }
        }
    }
    /// <summary>
    /// Other half of the recursion started by BindingRunner.PropagateState; entries that are not
    /// groups are skipped.
    /// </summary>
    protected internal void PropagateFlags()
    {
        foreach(IStreamSink h in entries)
        {
            if(h is BindingRunner)
            {
                ((BindingRunner)h).PropagateState();
            }
        }
    }
    public void SetStyle(ElementBlock itemStyle)
    {
        this.itemStyle=itemStyle;
    }
    public ElementBlock GetStyle()
    {
        return itemStyle;
    }
    public bool IsExpanded()
    {
        return expanded;
    }
    public int GetSortKey()
    {
        return sortKey;
    }
    public void SetSortKey(int sortKey)
    {
        this.sortKey=sortKey;
    }
    #endregion
}//end of class
