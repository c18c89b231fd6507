/*
 * Writes one kind-tagged value read from a TextSourceBase, framed as iby, kind name, ica, value,
 * ibz. Kind 6 values are rewritten as dates, and all other kinds go through icc.WriteText.
 */
using System;
using System.IO;

internal sealed class LinkItem:ContentWriter
{
	private int kind;
	private System.String value;
	private static byte[] defaultKindName=ByteConverter.sel(StringTable.fvc(-1509996397));
	private static byte[] kind2Name=ByteConverter.sel(StringTable.fvc(-1509996403));
	private static byte[] kind3Name=ByteConverter.sel(StringTable.fvc(-1509996356));
	private static byte[] kind1Name=ByteConverter.sel(StringTable.fvc(-1509996372));
	private static byte[] kind5Name=ByteConverter.sel(StringTable.fvc(-1509996327));
	private static byte[] dateKindName=ByteConverter.sel(StringTable.fvc(-1509996343));
	
	public LinkItem(TextWriter2 writer, TextSourceBase source):base(writer)
	{
		// The -1 default is replaced by the source's kind on the next lines.
		kind = - 1;
		value = System.String.Empty;
		kind = source.__n2c90e589ef132309acc44467();
		value = source.uwa();
	}
	
	public override void  __n7cc244e3b3abbbba90dbc2a8(System.IO.Stream h)
	{
		h.Write(ContentWriter.iby, 0, ContentWriter.iby.Length);
		switch (kind)
		{
			
			// Kind 4 and any kind outside 1 to 6 share defaultKindName.
			case 4: 
				h.Write(defaultKindName, 0, defaultKindName.Length);
				break;
			
			case 2: 
				h.Write(kind2Name, 0, kind2Name.Length);
				break;
			
			case 3: 
				h.Write(kind3Name, 0, kind3Name.Length);
				break;
			
			case 1: 
				h.Write(kind1Name, 0, kind1Name.Length);
				break;
			
			case 5: 
				h.Write(kind5Name, 0, kind5Name.Length);
				break;
			
			case 6: 
				h.Write(dateKindName, 0, dateKindName.Length);
				break;
			
			default: 
				h.Write(defaultKindName, 0, defaultKindName.Length);
				break;
			
		}
		h.Write(ContentWriter.ica, 0, ContentWriter.ica.Length);
		// The kind 6 branch writes the formatted date directly and does not call WriteText.
		if (kind == 6)
		{
			byte[] w = ByteConverter.sel(FormatDate(value));
			h.Write(w, 0, w.Length);
		}
		else
		{
			icc.WriteText(h, value, false, false);
		}
		h.Write(ContentWriter.ibz, 0, ContentWriter.ibz.Length);
	}
	
	private System.String FormatDate(System.String h)
	{
		try
		{
			// DateTime.Parse follows the current culture, and any exception, including from null
			// input, falls back to the current local time, so kind 6 always writes some date.
			return System.DateTime.Parse(h).ToString(StringTable.fvc(-1509996291));
		}
		catch
		{
			return System.DateTime.Now.ToString(StringTable.fvc(-1509996291));
		}
	}
}
