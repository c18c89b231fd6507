using System.IO;

internal sealed partial class HeaderWriter : ContentWriter, IStreamSink, ISection, IStreamInput {
	private static readonly byte[] openingBytes = ByteConverter.sel(StringTable.fvc(-1509996128));
	private static readonly byte[] charsetBytes = ByteConverter.sel(StringTable.fvc(-1509996068));
	public override void __n7cc244e3b3abbbba90dbc2a8(Stream stream) {
	}

	public void AttachInput(Stream stream) {
		stream.Write(openingBytes, 0, openingBytes.Length);
		stream.Write(charsetBytes, 0, charsetBytes.Length);
		// Code page 1252 is written after the opening and charset bytes, so these three writes
		// must stay in this order.
		byte[] codePage = icf(1252);
		stream.Write(codePage, 0, codePage.Length);
		// The trailer is written through icc, which makes its output depend on the options of the
		// owning writer.
		icc.WriteTrailer(stream);
	}
}
