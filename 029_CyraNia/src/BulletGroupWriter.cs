/*
 * Turns the items of a Brush into child stream sinks and writes them out framed by header bytes
 * and the layout's properties. The constructor sets Layout in one of two ways. If the brush
 * already carries a StyleSpec, its igk() value is passed to the section writer's jyj. Otherwise a
 * QueryTemplate and a new StyleSpec are built from the brush's values. Each item is then prepared
 * and converted through writer.GetHelper().frj, and its sinks are collected in entries.
 */
using System.IO;

internal class BulletGroupWriter : EntryBlock
{
	protected StyleSpec Layout;

	public BulletGroupWriter(TextWriter2 writer, Brush brush) : base(writer)
	{
		QueryTemplate esp = null;

		if (brush.xvf() is StyleSpec)
		{
			this.Layout = icc.GetSectionWriter().jyj(((StyleSpec)(brush.xvf())).igk());
			esp = Layout;
		}
		else
		{				
			esp = new QueryTemplate(icc, brush.xvf());

			// The brush's floating values are scaled by 20 and truncated by the int cast, e.g.
			// 12.5 becomes 250 and 0.07 becomes 1.
			this.Layout = new StyleSpec(icc, icc.GetSectionWriter().jyj(StringTable.fvc(-1510153258)));
			Layout.igk(brush.xcy());			
			Layout.igl((int)(brush.jmh() * 20d));			
			Layout.igm((int)(brush.jmc() * 20d));			
			Layout.ign((int)(brush.jmd() * 20d));			
			Layout.igo((int)(brush.jme() * 20d));			
			Layout.igp((int)(brush.jmf() * 20d));
			
			// igq is only set when nnf() reports a value; otherwise it keeps whatever the new
			// StyleSpec started with.
			if (brush.nnf())
			{
				Layout.igq((int)(brush.__ndd36e438daa1f174e8007e12() * 20d));
			}

			Layout.igk(brush.xcz());				
		}		
		
		for (int i = 0; i < brush.Count; i++)
		{		
			LayoutNode aob = (LayoutNode)brush[i];

			// Section definitions get their style through esp, and images get Layout.wxm(), before
			// conversion.
			if (aob is SectionDefinition)
			{
				((SectionDefinition)aob).__nca94e78917b932cab1ce88de(esp.__n5907da28d4f91c944a44caac(((SectionDefinition)aob).__n144e46cef4d4a02e33c7fa08()));
			}
			else if (aob is ImageItem)
			{					
				((ImageItem)aob).ogu(this.Layout.wxm());
			}

			// Handles the contents of the item
			try
			{	
				IStreamSink[] his = writer.GetHelper().frj(aob);

				// Store the results
				for (int j = 0; j < his.Length; j++)
					entries.Add(his[j]);						
			}
			catch (EncodingException) { } // Thrown if the object can't be formatted - nothing to do
		}		
	}

	/// <summary>
	/// Written only when icd is false, as the counterpart of OptionalTag.
	/// </summary>
	public static byte[] TrailerBytes = ByteConverter.sel(StringTable.fvc(-1509963328));    

	public void SetLeftFlag(bool flag)
	{
		Layout.igl(flag);		
	}

	public override void __n7cc244e3b3abbbba90dbc2a8(Stream stream)
	{
		stream.Write(Header1, 0, Header1.Length);
		stream.Write(Header2, 0, Header2.Length);

		// icd selects framing: OptionalTag at the start, or TrailerBytes at the end.
		if (icd)
			stream.Write(OptionalTag, 0, OptionalTag.Length);
					
		// Write the symbol properties
		if (Layout != null)
			Layout.__n04c02677da6ec545d5a0814d(stream);
			
		// Header2 appears twice, before and after the opening layout properties.
		stream.Write(Header2, 0, Header2.Length);
			
		// Dump the child tags
		for (int i = 0; i < entries.Count; i++)
			((IStreamSink)entries[i]).__n7cc244e3b3abbbba90dbc2a8(stream);
		
		// Write the symbol properties
		if (Layout != null)
			Layout.__nec5dc9e9b586023fc35d99b4(stream);
	
		if (!icd)
			stream.Write(TrailerBytes, 0, TrailerBytes.Length);
	
		icc.WriteTrailer(stream);
	}

	public int GetBottomMargin()
	{
		return Layout.igm();
	}

	public void SetBottomMargin(int value)
	{
		Layout.igm(value);
	}

	public int GetRightMargin()
	{
		return Layout.ign();
	}

	public void SetRightMargin(int value)
	{
		Layout.ign(value);
	}
}
