/*
 * A sealed BarcodeDecoder variant whose Decode returns the symbol text unchanged, with Initialize
 * and ResetState doing nothing. Its pattern helpers give fixed results whatever their input:
 * CheckPattern and MatchRow return true, and ExtractPattern returns null, so callers must handle a
 * null list.
 */
using App.Barcodes.Base;
using App.Barcodes.Sequences;
using App.Barcodes.Scanning;
namespace App.Barcodes.Decoders
{
	internal sealed class PatternDecoder : BarcodeDecoder
	{
		#region Variable

		ScanRowList columns;

		#endregion

		#region Constructor

		internal PatternDecoder()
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

        internal bool CheckPattern(System.Collections.Generic.List<int> BitDataArray)
		{
			return true;
		}

		internal bool MatchRow(ScanRow Word, int DecideIndex)
		{
            return true;
		}

        internal System.Collections.Generic.List<int> ExtractPattern(ScanRowList Columns)
		{
			return null;
		}

        internal override void ResetState()
        {
        }
        #endregion
    }
}
