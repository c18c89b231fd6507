/*
 * Writes the headerKey bytes and the bytes of Arguments.yxb(), framed by the shared ContentWriter
 * sequences in the order iby, key, ica, value, ibz, and then hands the stream to icc.WriteTrailer.
 */
using System.IO;

internal sealed class FooterWriter:ContentWriter
{
	private static byte[] headerKey=ByteConverter.sel(StringTable.fvc(-1509996180));
	
	public override void  __n7cc244e3b3abbbba90dbc2a8(System.IO.Stream h)
	{
		h.Write(ContentWriter.iby, 0, ContentWriter.iby.Length);
		h.Write(headerKey, 0, headerKey.Length);
		h.Write(ContentWriter.ica, 0, ContentWriter.ica.Length);
		byte[] w = ByteConverter.sel(Arguments.yxb());
		h.Write(w, 0, w.Length);
		h.Write(ContentWriter.ibz, 0, ContentWriter.ibz.Length);
		
		icc.WriteTrailer(h);
	}
}
