/*
 * Keeps a tree of layout nodes in which each ItemBase is itself the list of its children and
 * reports kind 13. Adding a kind 13 child, directly or inside a NodeWrapper2, gives it the
 * parent's next SequenceNumber and a Path of that number followed by the parent's Path. The first
 * Path entry is therefore the item's own number and the last is the outermost one. BuildContent
 * turns that Path, cut to Level entries, into a text prefix in front of the content. Every
 * AddChild overload ends in AddChecked, which decides which nodes may enter.
 */
using System;
using System.Text;
using System.Collections;
using System.Globalization;
using CyraNia.Utilities;
#pragma warning disable 1434, 1435, 1718, 1720, 1721, 1722, 1723, 1724, 1734, 1735, 1720, 1721, 1722, 1723, 1724, 1793, 1794

internal class ItemBase : ArrayList, IContainer, LayoutNode, IPositioned
{
	protected Brush Content;

	protected int Level;

	protected int Order;

	protected float Width;

	protected float Height;

	protected float Spacing;

	protected int SequenceNumber;

	/// <summary>
	/// Holds the item's own number first, then each ancestor's; SetPath builds it as a new list
	/// when a parent adds this item.
	/// </summary>
	protected internal ArrayList Path;

	protected bool Expanded = true;

	protected bool ReadOnly;

	protected bool Selectable = true;

	protected bool Enabled = true;

	protected bool Marked;

	protected string Text;

	protected internal ItemBase()
	{
		Content = new Brush();
		Level = 1;
	}

	protected internal ItemBase(Brush h, int w)
	{
		Level = w;
		Content = h;
	}

	private void SetPath(int h, ArrayList w)
	{
		Path = new ArrayList();
		Path.Add(h);
		Path.AddRange(w);
	}

	public bool VisitChildren(INodeVisitor h)
	{
		try
		{
			foreach (LayoutNode node in this)
			{
				h.__n29c4c860c7e9a99097279dd6(node);
			}
			return true;
		}
		catch (EncodingException)
		{
			return false;
		}
	}

	public virtual int GetKind()
	{
		return 13;
	}

	public ArrayList FlattenChildren()
	{
		ArrayList list = new ArrayList();
		foreach (LayoutNode node in this)
		{
			list.AddRange(node.FlattenChildren());
		}
		return list;
	}

	public bool IsContainer()
	{
		return true;
	}

	public virtual bool CanHaveChildren()
	{
		return false;
	}

	public void InsertAt(int h, object w)
	{
		if (IsReadOnly())
		{
			throw new System.InvalidOperationException(StringTable.Lookup(-1510206107));
		}
		try
		{
			LayoutNode node = (LayoutNode)w;
			// Only nodes that report CanHaveChildren are inserted here; the base ItemBase reports
			// false, so unless a subclass overrides that, an ItemBase child has to come in through
			// AddChecked.
			if (!node.CanHaveChildren())
			{
				int num = node.GetKind();
				throw new Exception(num.ToString());
			}
			base.Insert(h, node);
		}
		catch (Exception ex)
		{
			// Any failure, including a bad cast, is rethrown as a plain Exception whose message is
			// a fixed prefix plus the inner message, such as the rejected kind number.
			throw new Exception(StringTable.Lookup(-1509995619) + ex.Message);
		}
	}

	public bool AddChecked(object h)
	{
		// The read-only flag is not checked here; AddChild checks it before calling.
		try
		{
			LayoutNode node = (LayoutNode)h;
			if (node.GetKind() == 13)
			{
				ItemBase item = (ItemBase)h;
				int number = ++SequenceNumber;
				item.SetPath(number, Path);
				base.Add(item);
				return true;
			}
			if (h is NodeWrapper2 && ((IWrapper)h).jmj.GetKind() == 13)
			{
				NodeWrapper2 wrapper = (NodeWrapper2)h;
				ItemBase inner = (ItemBase)wrapper.jmj;
				int number = ++SequenceNumber;
				inner.SetPath(number, Path);
				base.Add(wrapper);
				return true;
			}
			if (node.CanHaveChildren())
			{
				base.Add(h);
				return true;
			}
			int kind = node.GetKind();
			throw new Exception(kind.ToString());
		}
		catch (Exception ex)
		{
			throw new Exception(StringTable.Lookup(-1509995619) + ex.Message);
		}
	}

	public bool AddAll(System.Collections.ICollection h)
	{
		foreach (object current in h)
		{
			// The first rejected item throws out of the loop and leaves the earlier items added,
			// so the result is true whenever the method returns.
			AddChecked(current);
		}
		return true;
	}

	public virtual ItemBase AddChild(float h, Brush w, int @as)
	{
		if (IsReadOnly())
		{
			throw new System.InvalidOperationException(StringTable.Lookup(-1510206107));
		}
		ItemBase item = new ItemBase(w, @as);
		item.SetSpacing(h);
		AddChecked(item);
		return item;
	}

	public virtual ItemBase AddChild(float h, Brush w)
	{
		return AddChild(h, w, Level + 1);
	}

	public virtual ItemBase AddChild(Brush h, int w)
	{
		return AddChild(0f, h, w);
	}

	public NodeWrapper2 CreateWrapper()
	{
		NodeWrapper2 wrapper = new NodeWrapper2(new ItemBase(null, Level + 1));
		AddChecked(wrapper);
		return wrapper;
	}

	public virtual ItemBase AddChild(Brush h)
	{
		return AddChild(0f, h, Level + 1);
	}

	public virtual ItemBase AddChild(float h, string w, int @as)
	{
		return AddChild(h, new Brush(w), @as);
	}

	public virtual ItemBase AddChild(string h, int w)
	{
		return AddChild(new Brush(h), w);
	}

	public virtual ItemBase AddChild(float h, string w)
	{
		return AddChild(h, new Brush(w));
	}

	public virtual ItemBase AddChild(string h)
	{
		return AddChild(new Brush(h));
	}

	public void LoadAttributes(AttributeMap h)
	{
		string text = h.mon(StringTable.Lookup(-1510207535));
		if (text != null)
		{
			// Level is parsed with the current culture, while the three float values use the
			// invariant culture; a missing attribute leaves its field unchanged.
			SetLevel(int.Parse(text));
		}
		text = h.mon(StringTable.Lookup(-1510207545));
		if (text != null)
		{
			SetSpacing(float.Parse(text, NumberFormatInfo.InvariantInfo));
		}
		text = h.mon(StringTable.Lookup(-1510206852));
		if (text != null)
		{
			SetWidth(float.Parse(text, NumberFormatInfo.InvariantInfo));
		}
		text = h.mon(StringTable.Lookup(-1510206874));
		if (text != null)
		{
			SetHeight(float.Parse(text, NumberFormatInfo.InvariantInfo));
		}
	}

	public Brush BuildContent()
	{
		return BuildPrefixedContent(Content, Path, Level, Order);
	}

	public void SetContent(Brush h)
	{
		Content = h;
	}

	public void SetOrder(int h)
	{
		Order = h;
	}

	public int GetOrder()
	{
		return Order;
	}

	public static Brush BuildPrefixedContent(Brush h, ArrayList w, int @as, int by)
	{
		if (h == null)
		{
			return null;
		}
		// Depth is capped at Level: an item with three Path numbers and Level 2 shows only its own
		// number and its parent's.
		int num = global::System.Math.Min(w.Count, @as);
		if (num < 1)
		{
			return h;
		}
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(StringTable.Lookup(-1510126724));
		for (int i = 0; i < num; i++)
		{
			// Each number goes in front with a separator, so ancestors come first: for Path [3, 2]
			// the text reads 2, separator, 3, separator, then the starting text.
			stringBuilder.Insert(0, StringTable.Lookup(-1510121590));
			stringBuilder.Insert(0, (int)w[i]);
		}
		if (by == 1)
		{
			// With Order 1 the character just before the last one is removed.
			stringBuilder.Remove(stringBuilder.Length - 2, 1);
		}
		// The result is a new Brush built from h, with the prefix section at index 0.
		Brush brush = new Brush((ItemList)h);
		brush.Insert(0, new SectionDefinition(stringBuilder.ToString(), h.xvf()));
		return brush;
	}

	public bool IsMarkerKind()
	{
		return GetKind() == 16;
	}

	public bool IsGroupKind()
	{
		return GetKind() == 13;
	}

	public int GetLevel()
	{
		return Level;
	}

	public void SetLevel(int h)
	{
		Level = h;
	}

	public float GetWidth()
	{
		return Width;
	}

	public void SetWidth(float h)
	{
		Width = h;
	}

	public float GetHeight()
	{
		return Height;
	}

	public void SetHeight(float h)
	{
		Height = h;
	}

	public float GetSpacing()
	{
		return Spacing;
	}

	public void SetSpacing(float h)
	{
		Spacing = h;
	}

	public int GetPathCount()
	{
		return Path.Count;
	}

	public static bool IsNamedAttribute(string h)
	{
		return StringTable.Lookup(-1510205813).Equals(h);
	}

	public static bool IsNamedElement(string h)
	{
		return StringTable.Lookup(-1510202901).Equals(h);
	}

	public bool IsEnabled()
	{
		return Enabled;
	}

	public void SetEnabled(bool h)
	{
		Enabled = h;
	}

	public Brush GetText()
	{
		// A text set by SetText replaces the numbered content entirely.
		if (Text != null)
		{
			return new Brush(Text);
		}
		return BuildContent();
	}

	public void SetText(string h)
	{
		Text = h;
	}

	public override string ToString()
	{
		return base.ToString();
	}

	public virtual bool CanSelect()
	{
		if (Marked)
		{
			return Selectable;
		}
		return false;
	}

	public virtual void SetMarked(bool h)
	{
		Marked = h;
	}

	public void UpdatePathValue(int h)
	{
		// The last entry is the outermost number, so this renumbers the top level for this item
		// and for each ItemBase child below it; children reached only through wrappers keep their
		// old value.
		Path[Path.Count - 1] = h;
		foreach (object current in this)
		{
			if (current is ItemBase)
			{
				((ItemBase)current).UpdatePathValue(h);
			}
		}
	}

	public bool IsSelectable()
	{
		return Selectable;
	}

	public void SetSelectable(bool h)
	{
		Selectable = h;
	}

	protected new bool IsReadOnly()
	{
		return ReadOnly;
	}

	protected void SetReadOnly(bool h)
	{
		ReadOnly = h;
	}

	public void ReleaseItems()
	{
		SetSelectable(false);
		Content = null;
		// Children are always taken from index 0, since i-- undoes the increment after each
		// RemoveAt.
		for (int i = 0; i < Count; i++)
		{
			LayoutNode node = (LayoutNode)this[i];
			if (node is ItemBase)
			{
				ItemBase item = (ItemBase)node;
				// A collapsed ItemBase that is the only child left is released in turn and kept in
				// the list, and the loop then stops.
				if (!item.IsExpanded() && Count == 1)
				{
					item.ReleaseItems();
					break;
				}
				// ItemBase children removed here are made read-only, so a later AddChild or
				// InsertAt call on them throws.
				item.SetReadOnly(true);
			}
			RemoveAt(i);
			i--;
		}
	}

	public bool IsExpanded()
	{
		return Expanded;
	}

	public void SetExpanded(bool h)
	{
		Expanded = h;
	}

	public void AddDefaultItem()
	{
		AddChecked(SectionDefinition.qpp);
	}
}
