/*
 * Wraps an archive as a list of entry readers plus header and catalog access. The constructor
 * reads every entry record, then builds one part per record from its content, the package header
 * and a data stream shared by all parts. Plain, encrypted, signed and linked content each get
 * their own part type. Header, title and first entry come from the package info read once in the
 * constructor, while the catalog is read on the first GetCatalog call.
 */
using System;
using System.Collections;
using System.IO;

internal sealed class ArchiveDocument: StreamBase2
{
	internal EntryCollection Entries;
	internal ArchiveFile Archive;
	private PackageInfo header;
	private OptionSet catalog;
	private bool catalogPending;

	public ArchiveDocument(Stream stream): base(stream)
	{
		// Starting true lets the first GetCatalog call try to read the catalog.
		catalogPending=true;
		Archive=new ArchiveFile((EntryValue)EntryFactory.Create(16));
		EntryReader reader=Archive.GetEntryReader();
		IList records=new ArrayList();
		RawEntry entry;
		while((entry=reader.ReadNext())!=null)
		{
			records.Add(EntryRecord.FromObject(entry.ToTuple()));
		}
		HeaderBlock block=Archive.GetHeaderBlock();
		header=block.ReadPackageInfo();
		IList parts=new ArrayList();
		// Item 4 of the header block is the data stream handed to every part along with the same
		// header.
		Stream data=((StreamItem)block.GetItem(4)).GetStream();
		// A record whose content is none of the four kinds adds no part, so Entries can hold fewer
		// parts than there are records.
		foreach(EntryRecord record in records)
		{
			ContentItem content=record.GetContent();
			if(content is PlainContent)
			{
				parts.Add(new PlainPart((PlainContent)content, header, data));
			}
			else if(content is EncryptedContent)
			{
				parts.Add(new DecryptingStreamReader((EncryptedContent)content, header, data));
			}
			else if(content is SignedContent)
			{
				parts.Add(new SignedPayloadReader((SignedContent)content, header, data));
			}
			else if(content is LinkedContent)
			{
				parts.Add(new LinkedPart((LinkedContent)content, header, data));
			}
		}
		Entries=new EntryCollection(parts);
	}

	public PackageInfo GetHeader()
	{
		return header;
	}

	public string GetTitle()
	{
		return header.GetTitleEntry().AsString();
	}

	public HashUtil GetFirstEntry()
	{
		ContentItem item=header.GetFirstItem();
		if(item!=null)
			return item.ToTuple();
		// Null when the header has no first item.
		return null;
	}

	public EntryCollection GetEntries()
	{
		return Entries;
	}

	public OptionSet GetCatalog()
	{
		if(catalog==null && catalogPending)
		{
			EntryReader reader=Archive.GetCatalogReader();
			// Cleared before the null check, so a missing catalog reader is not asked for again
			// and later calls keep returning null.
			catalogPending=false;
			if(reader!=null)
			{
				ItemCollection items=new ItemCollection(new ContentItem[0]);
				RawEntry entry;
				while((entry=reader.ReadNext())!=null)
				{
					EntryValue value=(EntryValue)entry;
					items.AddRange(new ContentItem[] {value.ToTuple()});
				}
				catalog=new OptionSet(new PartWrapper(items));
			}
		}
		return catalog;
	}
}
