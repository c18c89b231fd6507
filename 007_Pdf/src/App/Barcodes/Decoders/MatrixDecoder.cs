/*
 * A sealed BarcodeDecoder variant whose Decode returns the symbol text unchanged and whose
 * Initialize gives it a fresh, empty row list.
 */
using App.Barcodes.Base;
using App.Barcodes.Sequences;
namespace App.Barcodes.Decoders
{
	internal sealed class MatrixDecoder : BarcodeDecoder
	{
		#region Variable

		ScanRowList columns;

		#endregion

		#region Constructor

		internal MatrixDecoder()
		{
		}

		#endregion

		#region Function
		private void PrepareRows()
		{
		}

		internal override void Initialize()
		{
			// Each call replaces the list, dropping any rows gathered before.
			columns = new ScanRowList();
		}

		internal override string Decode(string Symbol, int[] BitSymbol, int XOffset, int YOffset)
		{
			return Symbol;
		}
		#endregion

    }
}
