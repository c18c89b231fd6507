/*
 * Builds and serializes a nested group of styled items as tagged byte output. The BindingSource
 * constructor turns a source description into one configured style block (styles[0]) and a list of
 * children. Each child is either a MenuItem that receives that style or a nested BindingRunner
 * that receives this object as its parent. AttachInput writes the group definition: tags, an id,
 * the style blocks chosen by alignment, the priority, then the definition of the first nested
 * group reached through the children. The Stream overload of __n7cc244e3b3abbbba90dbc2a8 then
 * writes the items themselves, numbering MenuItems in order and recursing into nested groups.
 */
using System;
using System.Collections;
using System.IO;

internal sealed class BindingRunner:ContentWriter,IStreamSink,ISection,IStreamInput
{
    ///////////////////////////////////////////
    #region Members and Properties
    public static readonly byte[] RootHeaderTag = ByteConverter.sel(StringTable.Lookup(-1509998149));
    static readonly byte[] GroupStartTag = ByteConverter.sel(StringTable.Lookup(-1509998159));
    public static readonly byte[] GroupCloseTag = ByteConverter.sel(StringTable.Lookup(-1509998163));
    static readonly byte[] GroupIdTag = ByteConverter.sel(StringTable.Lookup(-1509998113));
    static readonly byte[] CenteredTag = ByteConverter.sel(StringTable.Lookup(-1509998143));
    static readonly byte[] TopTag = ByteConverter.sel(StringTable.Lookup(-1509998089));

    static readonly byte[] SecondaryIdTag = ByteConverter.sel(StringTable.Lookup(-1509998107));
    static readonly byte[] ExtraTag1 = ByteConverter.sel(StringTable.Lookup(-1509998321));
    static readonly byte[] ExtraTag2 = ByteConverter.sel(StringTable.Lookup(-1509998273));
    static readonly byte[] ExtraTag3 = ByteConverter.sel(StringTable.Lookup(-1509998302));
    public static readonly byte[] NameTag = ByteConverter.sel(StringTable.Lookup(-1509998249));
    public static readonly byte[] ItemTag = ByteConverter.sel(StringTable.Lookup(-1509998269));
    public static readonly byte[] ItemEndTag = ByteConverter.sel(StringTable.Lookup(-1510121590));
    /// <summary>
    /// Also written by MenuItem after a nested group whose item style has Spacing 0.
    /// </summary>
    public static readonly byte[] GroupEndTag = ByteConverter.sel(StringTable.Lookup(-1509998221));

    /// <summary>
    /// Holds MenuItem and nested BindingRunner entries in source order. Only the BindingSource
    /// constructor creates it, so it stays null otherwise, and every loop over it except
    /// PropagateState checks for null.
    /// </summary>
    ArrayList children;
    /// <summary>
    /// Set by the parent's constructor on each nested group; null for a top-level group.
    /// </summary>
    BindingRunner parentGroup;
    string groupName;
    /// <summary>
    /// Nine ElementBlocks, where block i was given rkm(i) for i from 0 to 8. The BindingSource
    /// constructor configures styles[0] and hands that same object to every MenuItem child.
    /// </summary>
    ArrayList styles;
    /// <summary>
    /// Written after GroupCloseTag in AttachInput; it stays -1 unless changed with SetPriority.
    /// </summary>
    int priority=-1;
    /// <summary>
    /// Only 0, 1 or 2, enforced by SetAlignment; it decides which style blocks AttachInput writes.
    /// </summary>
    int alignment=2;
    /// <summary>
    /// Number returned by the section writer's jyj; WriteHeader writes it after RootHeaderTag.
    /// </summary>
    int id=-1;
    #endregion //members and properties
    /////////////////////////////////////////
    #region Serialization/Property Handling/Constructors
    // Constructors:
    public BindingRunner():base(null)
    {
        // No id is registered here; AttachHost can set the host and register the id later.
        CreateStyles();
    }
    public BindingRunner(TextWriter2 h):
        base(h)
    {
        CreateStyles();
        // Registers this group with the host's section writer and keeps the returned number as the
        // group id.
        id=SectionEmitter.GetSectionWriter().jyj(this);
    }
    public BindingRunner(TextWriter2 h,BindingSource w):
        base(h)
    {
        SetPriority(-1);
        SetAlignment(2);
        id=-1;
        // Styles must exist before styles[0] is taken a few lines below.
        CreateStyles();
        children=new ArrayList();
        // styles[0] is both the group's first style block and the style every MenuItem child
        // shares, so the settings below show up in both places.
        ElementBlock tmLayout=(ElementBlock)styles[0];
        
        id=SectionEmitter.GetSectionWriter().jyj(this);
        // Offsets are scaled by 20 and truncated to int. With zjf() 1.5 and ziy() 0.5 this gives
        // rkg(-30) and rkh(40), and below rkj(40). With zjf() 0 and ziy() 0.5 it gives rkg(0) and
        // rkh(10).
        if(w.zjf()>0)
        {
            if(w.ziy()>0)
            {
                tmLayout.rkg((int)(w.zjf()*20*-1));
                tmLayout.rkh((int)((w.ziy()+w.zjf())*20));
            }
            else
            {
                tmLayout.rkg((int)(w.zjf()*20*-1));
                tmLayout.rkh((int)(w.zjf()*20));
            }
        }
        else
        {
            if(w.ziy()>0)
            {
                tmLayout.rkg(0);
                tmLayout.rkh((int)(w.ziy()*20));
            }
            else
            {
                tmLayout.rkg(0);
                tmLayout.rkh(0);
            }
        }
        // rki and rkj are set from zjc() and from the sum zjf()+ziy() whichever branch ran;
        // margins are resolved only after all four values are set.
        tmLayout.rki((int)(w.zjc()*20));
        tmLayout.rkj((int)((w.zjf()+w.ziy())*20));
        tmLayout.ResolveMargins();
        // The value chosen below (5, 4, 1, 3, 2 or 1023) is one of the values WriteStyledItem
        // switches on through GetKind. A SeparatorSpec is tested first, so it never reaches the
        // ziw or uvj tests.
        tmLayout.rkc(false);
        if(w is SeparatorSpec)
        {
            if(w.uvk())
                tmLayout.rkk(5);
            else
                tmLayout.rkk(4);
        }
        else if(w.ziw())
        {
            tmLayout.rkk(1);
        }
        else if(w.uvj())
        {
            if(w.uvk())
                tmLayout.rkk(3);
            else
                tmLayout.rkk(2);
        }
        else
        {
            // The fallback 1023 carries text joined from zjg(), the zja() string and zje(). For
            // that kind WriteStyledItem writes the GetLabel text instead of a number.
            tmLayout.rkc(string.Concat(w.zjg(),w.zja().__n0afecdc660c257dd19d2fddc(),w.zje()));
            tmLayout.rkk(1023);
        }
        // Each node may yield several sinks; all of them are kept as children in the order
        // yielded.
        for(int n=0; n<w.ziz().Count; n++)
        {
            // An EncodingException drops only the rest of this node: sinks already added from it
            // stay, and the loop goes on with the next node.
            try
            {
                LayoutNode o=(LayoutNode)w.ziz()[n];
                // Nodes reporting 10 are rewrapped as a ButtonItem built from them, so the
                // ButtonItem test right after applies to them too.
                if((int)o.__n2c90e589ef132309acc44467()==10)
                    o=(LayoutNode)new ButtonItem((SectionDefinition)o);
                if(o is ButtonItem)
                {
                    tmLayout.rkd(((ButtonItem)o).xcy());
                }
                foreach(IStreamSink ep in h.GetHelper().frj(o))
                {
                    // Nested groups learn their parent here, and MenuItems get the shared
                    // styles[0] block.
                    if(ep is BindingRunner)
                    {
                        ((BindingRunner)ep).SetParentGroup(this);
                    }
                    else if(ep is MenuItem)
                    {
                        ((MenuItem)ep).SetStyle(tmLayout);
                    }

                    // These rkc calls on the shared style run once per sink, so with several sinks
                    // the same values are set again.
                    tmLayout.rkc(new QueryTemplate(SectionEmitter,new Page(2,10,0,new RgbColor(0,0,0))));
                    // The first branch needs a non-empty zja() string that does not start with the
                    // string table prefix. It then passes the __n144e46cef4d4a02e33c7fa08 value
                    // and the string's first character as a one-character string. Otherwise that
                    // value alone is used if present, and a default Page comes last.
                    if(w.zja()!=null && w.zja().__n144e46cef4d4a02e33c7fa08()!=null && !w.zja().__n0afecdc660c257dd19d2fddc().StartsWith(StringTable.Lookup(-1510099716)) && w.zja().__n0afecdc660c257dd19d2fddc().Length>0)
                    {
                        tmLayout.rkc(w.zja().__n144e46cef4d4a02e33c7fa08());
                        tmLayout.rkc(string.Concat(w.zja().__n0afecdc660c257dd19d2fddc()[0]));
                    }
                    else if(w.zja()!=null && w.zja().__n144e46cef4d4a02e33c7fa08()!=null)
                    {
                        tmLayout.rkc(w.zja().__n144e46cef4d4a02e33c7fa08());
                    }
                    else
                    {
                        tmLayout.rkc(new Page(3,10,0,new RgbColor(0,0,0)));
                    }
                    children.Add(ep);
                }
            }
            catch(EncodingException)
            {
            }
        }
    }

    /// <summary>
    /// For groups built without a host: stores it and registers the id the same way the TextWriter2
    /// constructor does.
    /// </summary>
    public void AttachHost(TextWriter2 h)
    {
        SectionEmitter=h;
        id=SectionEmitter.GetSectionWriter().jyj(this);
    }
    /// <summary>
    /// The id written in this definition comes from SectionEmitter.NextId(), not from the
    /// registered id field.
    /// </summary>
    public void AttachInput(Stream h)
    {
        h.Write(iby,0,iby.Length);
        h.Write(GroupStartTag,0,GroupStartTag.Length);
        h.Write(GroupIdTag,0,GroupIdTag.Length);
        byte[] idBytes=icf(SectionEmitter.NextId());
        h.Write(idBytes,0,idBytes.Length);
        int len=-1;

        // Alignment 1 writes CenteredTag with the value 1 and only styles[0]. Alignment 0 writes
        // no tag and 2 writes TopTag, both followed by all nine styles. len cannot stay -1 because
        // SetAlignment admits only these values.
        switch(alignment)
        {
            case 0:
                len=styles.Count;
                break;
            case 1:
                h.Write(CenteredTag,0,CenteredTag.Length);
                h.Write(icf(1),0,icf(1).Length);
                len=1;
                break;
            case 2:
                h.Write(TopTag,0,TopTag.Length);
                len=styles.Count;
                break;
        }
        SectionEmitter.WriteTrailer(h);
        for(int i=0; i<len; i++)
        {
            ElementBlock tmStd=(ElementBlock)styles[i];
            tmStd.AttachInput(h);
            SectionEmitter.WriteTrailer(h);
        }


        h.Write(GroupCloseTag,0,GroupCloseTag.Length);
        h.Write(icf(priority),0,icf(priority).Length);
        h.Write(ibz,0,ibz.Length);
        SectionEmitter.WriteTrailer(h);
        // Nothing is written after the first nested group reached in child order: a direct
        // BindingRunner child ends the method, and a MenuItem whose WriteChildren wrote one ends
        // the loop. With children [item without group, item with group, group], only the second
        // child's group is written.
        if(children!=null)
        {
            for(int i=0; i<children.Count; i++)
            {
                ContentWriter ep=(ContentWriter)children[i];
                if(ep is BindingRunner)
                {
                    ((BindingRunner)ep).AttachInput(h);
                    return ;
                }
                else if(ep is MenuItem)
                {
                    if(((MenuItem)ep).WriteChildren(h))
                        break;
                }
            }
        }
    }
    /// <summary>
    /// The icd flag suppresses the opening iby and the closing ibz and Header1 pair, and it also
    /// makes the last item's trailer depend on its kind.
    /// </summary>
    public override void __n7cc244e3b3abbbba90dbc2a8(Stream h)
    {
        if(!icd)
        {
            h.Write(iby,0,iby.Length);
        }
        // z numbers MenuItems only, from 1. Nested groups do not advance it, so children [item,
        // group, item] get the numbers 1 and 2.
        int z=0;
        if(children!=null)
        {
            for(int i=0; i<children.Count; i++)
            {
                ContentWriter ep = (ContentWriter)children[i];
                if(ep is MenuItem)
                {
                    z++;
                    MenuItem tmTxt = (MenuItem)ep;
                    ElementBlock lay = tmTxt.GetStyle();
                    // A style at depth 0 triggers PropagateState over the whole subtree, and it
                    // runs again for each such item.
                    if(lay.Depth()==0)
                    {
                        PropagateState();
                    }
                    // The style trailer and the group header come before an item only when the
                    // very first child is a MenuItem.
                    if(i==0)
                    {
                        lay.WriteTrailer(h);
                        WriteHeader(h);
                    }
                    WriteStyledItem(h,z,lay);

                    tmTxt.__n7cc244e3b3abbbba90dbc2a8(h);

                    // TrailerBytes is left out only for the last child, and only when icd is set
                    // and the style's kind is 0 or less.
                    if(i<children.Count-1 || !icd || lay.GetKind()>0)
                    {
                        h.Write(BulletGroupWriter.TrailerBytes,0,BulletGroupWriter.TrailerBytes.Length);
                    }
                    SectionEmitter.WriteTrailer(h);
                }
                else if(ep is BindingRunner)
                {
                    ((BindingRunner)ep).__n7cc244e3b3abbbba90dbc2a8(h);
                    // After a nested group's items, the header with this group's id is written
                    // again before the next child.
                    WriteHeader(h);
                    SectionEmitter.WriteTrailer(h);
                }
            }
        }
        if(!icd)
        {
            h.Write(ibz,0,ibz.Length);
            h.Write(EntryBlock.Header1,0,EntryBlock.Header1.Length);
        }
    }

    /// <summary>
    /// Writes one item's prefix: tags, then a number from the primary content's iex(), or from the
    /// secondary content's for kind 1023, then the style body, then a label chosen by kind.
    /// </summary>
    protected void WriteStyledItem(Stream h,int cid,ElementBlock l)
    {
        h.Write(iby,0,iby.Length);
        h.Write(ItemTag,0,ItemTag.Length);
        h.Write(EntryBlock.Header1,0,EntryBlock.Header1.Length);
        
        if(icd)
        {
            h.Write(EntryBlock.OptionalTag,0,EntryBlock.OptionalTag.Length);
        }
        h.Write(StringIndex.ifa,0,StringIndex.ifa.Length);
        if(l.GetKind()!=1023)
        {
            h.Write(icf(l.GetPrimaryContent().iex()),0,icf(l.GetPrimaryContent().iex()).Length);
        }
        else
        {
            h.Write(icf(l.GetSecondaryContent().iex()),0,icf(l.GetSecondaryContent().iex()).Length);
        }
        l.WriteBody(h);
        h.Write(ica,0,ica.Length);
        if(l.GetKind()!=1023)
        {
            // Kinds 1 to 5 write cid as a number, as an upper or lower column label, or through
            // one of two bpu conversions. Any other kind except 1023 writes no label but still
            // ends with ItemEndTag.
            switch(l.GetKind())
            {
                case 1:
                    h.Write(icf(cid),0,icf(cid).Length);
                    break;
                case 2:
                {
                    byte[] label=ByteConverter.sel(ColumnLabel.ToUpperColumn(cid));
                    h.Write(label,0,label.Length);
                    break;
                }
                case 3:
                {
                    byte[] label=ByteConverter.sel(ColumnLabel.ToLowerColumn(cid));
                    h.Write(label,0,label.Length);
                    break;
                }
                case 4:
                {
                    byte[] label=ByteConverter.sel(bpu.tqh(cid));
                    h.Write(label,0,label.Length);
                    break;
                }
                case 5:
                {
                    byte[] label=ByteConverter.sel(bpu.tqg(cid));
                    h.Write(label,0,label.Length);
                    break;
                }
            }
            h.Write(ItemEndTag,0,ItemEndTag.Length);
        }
        else
        {
            // Kind 1023 writes the style's own label text in place of a numbered label.
            SectionEmitter.WriteText(h,l.GetLabel(),true,false);
        }
        h.Write(GroupEndTag,0,GroupEndTag.Length);
        h.Write(ibz,0,ibz.Length);
    }
    protected void WriteHeader(Stream h)
    {
        h.Write(RootHeaderTag,0,RootHeaderTag.Length);
        h.Write(icf(id),0,icf(id).Length);
    }
    /// <summary>
    /// Replaces any existing list. Each block gets rkk(1) and zero offsets before its margins are
    /// resolved, and rkm(i) gives it its index from 0 to 8.
    /// </summary>
    protected void CreateStyles()
    {
        styles=new ArrayList();
        for(int i=0; i<=8; i++)
        {
            ElementBlock tmStd=new ElementBlock(SectionEmitter);
            tmStd.rkk(1);
            tmStd.rkg(0);
            tmStd.rkh(0);
            tmStd.rkm(i);
            tmStd.rkc(true);
            tmStd.ResolveMargins();
            styles.Add(tmStd);
        }
    }
    public int GetId()
    { 
        return id;
    }
    public void SetId(int id)
    {
        this.id=id;
    }
    /// <summary>
    /// Passes the flag to every child and every style. Children are skipped when unset, since only
    /// the BindingSource constructor sets them.
    /// </summary>
    public override void __n7cc244e3b3abbbba90dbc2a8(bool h)
    {
        base.__n7cc244e3b3abbbba90dbc2a8(h);

        for(int i=0; children!=null && i < children.Count; i++)
        {
            ((IStreamSink)children[i]).__n7cc244e3b3abbbba90dbc2a8(h);
        }
        for(int i=0; i < styles.Count; i++)
        {
            ((ElementBlock)styles[i]).__n7cc244e3b3abbbba90dbc2a8(h);
        }
    }
    /// <summary>
    /// Same handling of unset children. Styles do not receive this flag.
    /// </summary>
    public override void SetOwnsStream(bool h)
    {
        base.SetOwnsStream(h);

        for(int i=0; children!=null && i < children.Count; i++)
        {
            ((IStreamSink)children[i]).SetOwnsStream(h);
        }
    }

    /// <summary>
    /// Walks the subtree depth first, calling itself on nested groups and PropagateFlags on
    /// MenuItems, which reaches groups inside items. It needs children to be non-null; its shown
    /// caller runs it only inside a non-null check.
    /// </summary>
    protected internal void PropagateState()
    {
        foreach(object cp in children)
        {
            if(cp is BindingRunner)
            {
                ((BindingRunner)cp).PropagateState();
            }
            else if(cp is MenuItem)
            {
                ((MenuItem)cp).PropagateFlags();
            }
        }
    }
    public void SetPriority(int priority)
    {
        this.priority=priority;
    }
    public int GetPriority()
    {
        return priority;
    }
    public int GetAlignment()
    {
        return alignment;
    }
    public void SetAlignment(int alignment)
    {
        // Any other value throws and leaves the current alignment unchanged.
        if(alignment==0 || alignment==1 || alignment==2)
            this.alignment=alignment;
        else
            throw new ArgumentException(StringTable.Lookup(-1509998226));
    }

    public BindingRunner GetParentGroup()
    {
        return parentGroup;
    }
    public void SetParentGroup(BindingRunner parentGroup)
    {
        this.parentGroup=parentGroup;
    }
    public string GetGroupName()
    {
        return groupName;
    }
    public void SetGroupName(string groupName)
    {
        this.groupName=groupName;
    }
    /// <summary>
    /// i must be between 0 and 8, or ArrayList throws ArgumentOutOfRangeException.
    /// </summary>
    public ElementBlock GetStyle(int i)
    {
        if(styles!=null)
            return (ElementBlock)styles[i];
        else
            return null;
    }
    #endregion //serialization/proper...
}//end of class
