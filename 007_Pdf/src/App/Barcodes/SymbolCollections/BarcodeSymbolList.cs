/*
 * Collects BarcodeSymbol entries in an int-keyed Hashtable, either built from text and a barcode
 * type or inserted ready-made. AddText and AddPlacedSymbol skip null text or a type not above 0
 * and store the text length as Count. AddPlacedSymbol also records a bounding rectangle.
 */
using System;
using System.Collections;
using System.Drawing;
using App.Barcodes.Symbols;
namespace App.Barcodes.SymbolCollections
{
	/// <summary>
	/// Symbols are stored in a Hashtable under 1-based int keys equal to Count + 1 at the time of
	/// insertion, or the next free key above it if that key is still in use.
	/// </summary>
	internal class BarcodeSymbolList : IEnumerable
	{
		#region Private Variable

		Hashtable barcodes = new Hashtable();
		#endregion

		#region Property

		public int Count
		{
			get
			{
				return barcodes.Count;
			}
		}

		/// <summary>
		/// Looks up by key, not by position: a missing key returns null.
		/// </summary>
		public BarcodeSymbol this[int Index]
		{
			get
			{
				return (BarcodeSymbol)barcodes[Index];
			}
		}

		#endregion

		#region Function

		/// <summary>
		/// Example: keys 1, 2 and 3 with 2 removed leave Count 2, so 3 is tried, found in use, and
		/// 4 is returned.
		/// </summary>
		private int NextKey()
		{
			int key = barcodes.Count + 1;
			while (barcodes.ContainsKey(key))
				key++;
			return key;
		}

		internal void InsertSymbol(BarcodeSymbol Barcode)
		{
			barcodes[NextKey()] = Barcode;
        }

		public void AddText(string Text, Barcode BarcodeType)
		{
			BarcodeSymbol barcode = default(BarcodeSymbol);
			if ((Text != null) & (BarcodeType > 0))
			{
				barcode = new BarcodeSymbol();
				barcode.Text = Text;
				barcode.Count = Text.Length;
				barcode.BarcodeType = BarcodeType;
				barcodes[NextKey()] = barcode;
			}
		}

		public void AddPlacedSymbol(string Text, Barcode BarcodeType, int Left, int Top, int Width, int Height)
		{
			BarcodeSymbol barcode = default(BarcodeSymbol);
			if ((Text != null) & (BarcodeType > 0))
			{
				barcode = new BarcodeSymbol();
				barcode.Text = Text;
				barcode.Count = Text.Length;
				barcode.BarcodeType = BarcodeType;
				barcode.SetBounds(new Rectangle(Left, Top, Width, Height));
				barcodes[NextKey()] = barcode;
			}
		}

		/// <summary>
		/// Removes by key; a missing key is a no-op, and other keys are not shifted.
		/// </summary>
		public void RemoveAt(int Index)
		{
			barcodes.Remove(Index);
		}

		/// <summary>
		/// Yields DictionaryEntry pairs in Hashtable order, not BarcodeSymbol values sorted by key.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return barcodes.GetEnumerator();
		}

		#endregion

		#region Constructor

		public BarcodeSymbolList()
		{
		}

		#endregion
    }
}
