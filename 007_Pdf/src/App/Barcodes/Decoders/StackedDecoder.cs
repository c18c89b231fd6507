/*
 * A sealed BarcodeDecoder variant whose Decode returns the symbol text unchanged, ignoring the
 * level array and both offsets, and whose Initialize does nothing.
 */
using App.Barcodes.Base;
using App.Barcodes.Sequences;
namespace App.Barcodes.Decoders
{
	internal sealed class StackedDecoder : BarcodeDecoder
	{
		#region Variable

		ScanRowList columns;

		#endregion

		#region Constructor

		internal StackedDecoder()
		{
		}

		#endregion

		#region Function

		private void PrepareRows()
		{
		}

		internal override void Initialize()
		{
		}

		internal override string Decode(string Symbol, int[] BitSymbol, int XOffset, int YOffset)
		{
			return Symbol;
		}
		#endregion
    }
}
