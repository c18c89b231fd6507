/*
 * Creates a scope attached under a parent scope or a root, appending itself to that owner's
 * Entries vector and taking the parent's data block as its Data attribute. Each scope also draws a
 * fresh block of its own from the root's store, which Apply later stores into the root.
 */
using System;

internal sealed class ScopeContext : AttributeBase
{
	private ScopeContext parent;

	private RootScope root;

	private DataBlock data;

	public ScopeContext(ScopeContext parentScope, MessageKind kind)
	{
		// root must be set before Register, which reads it to create the block.
		root = parentScope.root;
		Register(parentScope, kind);
		parent = parentScope;
		SetAttribute(MessageKind.Data, parentScope.data);
	}

	public ScopeContext(RootScope rootScope, MessageKind kind)
	{
		root = rootScope;
		Register(rootScope, kind);
		SetAttribute(MessageKind.Data, rootScope.GetData());
	}

	private void Register(AttributeBase owner, MessageKind kind)
	{
		GlyphReference existing = owner.GetAttribute(MessageKind.Entries);
		EncodableVector entries = null;
		if (existing != null)
		{
			// A non-vector Entries attribute is rejected rather than overwritten.
			if (!existing.IsVector())
			{
				throw new ArgumentException(StringTable.GetString(-1510169549));
			}
		}
		if (existing == null)
		{
			entries = new EncodableVector();
			owner.SetAttribute(MessageKind.Entries, entries);
		}
		else
		{
			entries = (EncodableVector)existing;
		}
		entries.Add(this);
		SetAttribute(MessageKind.Kind, kind);
		data = root.GetStore().CreateBlock();
	}

	public AttributeBase GetParent()
	{
		return parent;
	}

	internal void Apply(int index, int code)
	{
		// A negative code skips setting the message, but the block is still stored.
		if (code >= 0)
		{
			SetAttribute(MessageKind.Entries, new CodeMessage(code));
		}
		root.Store(index, data);
	}

	public DataBlock GetSettings()
	{
		return data;
	}
}
