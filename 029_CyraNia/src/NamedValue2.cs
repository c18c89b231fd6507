/*
 * Pairs a name Document with a content item, built directly, from plain text under the default
 * name, or from a two-item content info, and turns back into a two-item tuple.
 */
using System;

internal sealed class NamedValue2: ContentItem
{
	internal readonly Document Name;
	internal readonly ContentItem Value;

	public NamedValue2(Document name, ContentItem value)
	{
		Name=name;
		Value=value;
	}

	public NamedValue2(string text)
	{
		Name=DocumentNames.Default;
		Value=new TextItem(text);
	}

	private NamedValue2(ContentInfo2 info)
	{
		// Exactly two items are required: item 0 becomes the name and item 1 the value.
		if(info.GetCount()!=2)
			throw new ArgumentException(StringTable.Lookup(-1509978721)+info.GetCount(), StringTable.Lookup(-1509978747));

		Name=Document.FromObject(info.GetItem(0));
		Value=info.GetItem(1);
	}

	public static NamedValue2 FromObject(object value)
	{
		if(value is NamedValue2)
			return (NamedValue2)value;
		if(value is ContentInfo2)
			return new NamedValue2((ContentInfo2)value);

		// Input that is neither form is rejected, with its type name in the message.
		throw new ArgumentException(StringTable.Lookup(-1509971685)+value.GetType().FullName, StringTable.Lookup(-1510165537));
	}

	/// <summary>
	/// Name first, then value, the same order the ContentInfo2 constructor reads.
	/// </summary>
	public override HashUtil ToTuple()
	{
		ContentItem[] items=new ContentItem[2];
		items[0]=Name;
		items[1]=Value;
		return new ItemEnumerable(items);
	}
}
