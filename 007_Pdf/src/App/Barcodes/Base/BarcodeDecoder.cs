/*
 * Base for barcode decoders: it keeps decode state that callers set and read through accessor
 * pairs (four Hashtables, nine Bar slots, a barcode kind, a row set and the current row) and
 * offers helpers over integer level arrays. ParseSymbolPattern turns text into such an array,
 * ComputeMatchScore pads one, and TryMatchBar and FindRowCandidate scan one from a start position.
 * Subclasses override Decode, Initialize and ResetState, whose base versions return the text
 * unchanged or do nothing.
 */
using System;
using System.Text;
using System.Collections;
using App.Barcodes.Scanning;
using App.Barcodes.RowSets;
namespace App.Barcodes.Base
{
	internal class BarcodeDecoder : BarcodeReaderBase
	{
		#region Constant

		private int minimumLength;
		private static readonly int levelRange = 256;
		/// <summary>
		/// With levelRange 256, lowThreshold is (int)115.2 = 115 and highThreshold is (int)179.2 =
		/// 179. FindRowCandidate uses these two cut-offs to sort levels into narrow, medium and
		/// wide.
		/// </summary>
		private static int lowThreshold = (int)(levelRange * 0.45f);
		private static int highThreshold = (int)(levelRange * 0.7f);

		#endregion

		#region Variable

		private Hashtable firstTable;
		private Hashtable secondTable;
		private Hashtable thirdTable;
		private Hashtable fourthTable;
		private Bar firstBar;
		private Bar secondBar;
		private Bar thirdBar;
		private Bar fourthBar;
		private Bar fifthBar;
		private Bar sixthBar;
		private Bar seventhBar;
		private Bar eighthBar;
		private Bar ninthBar;
		private Barcode barcodeKind;
		private ScanRowSet rowSet;
		private ScanRow currentRow;

		#endregion

		#region Constructor

		public BarcodeDecoder()
		{
		}

		#endregion

		#region Property

		internal Bar GetFirstBar()
		{
			return firstBar;
		}

		internal void SetFirstBar(Bar value)
		{
			firstBar = value;
		}

		internal Bar GetSecondBar()
		{
			return secondBar;
		}

		internal void SetSecondBar(Bar value)
		{
			secondBar = value;
		}

		internal Bar GetThirdBar()
		{
			return thirdBar;
		}

		internal void SetThirdBar(Bar value)
		{
			thirdBar = value;
		}

		internal Bar GetFourthBar()
		{
			return fourthBar;
		}

		internal void SetFourthBar(Bar value)
		{
			fourthBar = value;
		}

		internal Bar GetFifthBar()
		{
			return fifthBar;
		}

		internal void SetFifthBar(Bar value)
		{
			fifthBar = value;
		}

		internal Bar GetSixthBar()
		{
			return sixthBar;
		}

		internal void SetSixthBar(Bar value)
		{
			sixthBar = value;
		}

		internal Bar GetSeventhBar()
		{
			return seventhBar;
		}

		internal void SetSeventhBar(Bar value)
		{
			seventhBar = value;
		}

		internal Bar GetEighthBar()
		{
			return eighthBar;
		}

		internal void SetEighthBar(Bar value)
		{
			eighthBar = value;
		}

		internal Bar GetNinthBar()
		{
			return ninthBar;
		}

		internal void SetNinthBar(Bar value)
		{
			ninthBar = value;
		}

		internal Hashtable GetFirstTable()
		{
			return firstTable;
		}

		internal void SetFirstTable(Hashtable value)
		{
			firstTable = value;
		}

		internal Hashtable GetSecondTable()
		{
			return secondTable;
		}

		internal void SetSecondTable(Hashtable value)
		{
			secondTable = value;
		}

		internal Hashtable GetThirdTable()
		{
			return thirdTable;
		}

		internal void SetThirdTable(Hashtable value)
		{
			thirdTable = value;
		}

		internal Hashtable GetFourthTable()
		{
			return fourthTable;
		}

		internal void SetFourthTable(Hashtable value)
		{
			fourthTable = value;
		}

		internal override int GetMinimumScore()
		{
			return 0;
		}

		internal override void SetDecodeLevel(int level)
		{
		}

		internal Barcode GetBarcodeKind()
		{
			return barcodeKind;
		}

		internal void SetBarcodeKind(Barcode value)
		{
			barcodeKind = value;
		}

		internal ScanRowSet GetRowSet()
		{
			return rowSet;
		}

		internal void SetRowSet(ScanRowSet value)
		{
			rowSet = value;
		}

		internal ScanRow GetCurrentRow()
		{
			return currentRow;
		}

		internal void SetCurrentRow(ScanRow value)
		{
			currentRow = value;
		}

		#endregion

		#region Function

		/// <summary>
		/// Reads the UTF-16 bytes back two at a time with BitConverter.ToInt16, giving one entry
		/// per code unit. On a little-endian machine "AB" gives [65, 66], and code units above
		/// 0x7FFF come out negative.
		/// </summary>
		internal int[] ParseSymbolPattern(string Symbol)
		{
			byte[] bytes = default(byte[]);
			int num = default(int);
			int[] array = default(int[]);
			int num2 = default(int);

			// If Symbol.Length equals minimumLength, null is returned rather than an empty array;
			// a null Symbol throws.
			if (Symbol.Length != minimumLength)
			{
				bytes = Encoding.Unicode.GetBytes(Symbol);
				num = bytes.GetLength(0) / 2;
				array = new int[num];
				for (num2 = 0; num2 < num; num2++)
				{
					array[num2] = BitConverter.ToInt16(bytes, 2 * num2);
				}
			}
			return array;
		}

		/// <summary>
		/// Overwrites BitSymbol in place with PaddingChar from index Symbol.Length to its end. It
		/// returns half the symbol length, rounded with Math.Round's round-to-even default: lengths
		/// 5 and 8 set indices 5–7 and return 2.
		/// </summary>
		internal int ComputeMatchScore(int[] Symbol, int[] BitSymbol, int PaddingChar)
		{
			int num = default(int);
			int num2 = default(int);

			num = Symbol.Length;
			checked
			{
				if (num < BitSymbol.Length)
				{
					for (num2 = num; num2 < BitSymbol.Length; num2++)
					{
						BitSymbol[num2] = PaddingChar;
					}
				}
				return (int)Math.Round(Symbol.Length / 2.0);
			}
		}

		/// <summary>
		/// Returns true if any entry in [StartPos, Length - 1] is nonzero. StartPos &gt;= Length
		/// gives false, and a Length past the array end throws.
		/// </summary>
		internal bool TryMatchBar(int[] BitSymbol, int Length, int StartPos, Bar bar)
		{
			int num = default(int);
			bool result = false;
			checked
			{
				for (num = StartPos; num <= Length - 1; num++)
				{
					if (BitSymbol[num] != 0)
					{
						result = true;
					}
				}
				return result;
			}
		}

		/// <summary>
		/// From each start position, walks up to 40 levels without passing Length, keeping running
		/// narrow, wide and medium counts. After each level it looks the counts up as int keys,
		/// narrow first. The first non-null entry is cast with as, so a non-Bar value counts as a
		/// miss, and null is returned if nothing matches. Example: a first level of 50 makes narrow
		/// 1, so keys 1, 0 and 0 are tried.
		/// </summary>
		internal Bar FindRowCandidate(Hashtable Dictionary, int[] BitSymbol, int Length, int StartPos)
		{
			int num = default(int);
			Bar found = default(Bar);
			int narrow = default(int);
			int wide = default(int);
			int medium = default(int);
			int level = default(int);
			int offset = default(int);

			checked
			{
				for (num = StartPos; num <= Length - 1; num++)
				{
					narrow = 0;
					wide = 0;
					medium = 0;
					offset = 0;
					while (num + offset < Length && offset < 40)
					{
						level = BitSymbol[num + offset];
						if (level < lowThreshold)
						{
							narrow++;
						}
						else if (level >= highThreshold)
						{
							wide++;
						}
						else
						{
							medium++;
						}
						if (Dictionary[narrow] != null)
						{
							found = Dictionary[narrow] as Bar;
						}
						else if (Dictionary[wide] != null)
						{
							found = Dictionary[wide] as Bar;
						}
						else if (Dictionary[medium] != null)
						{
							found = Dictionary[medium] as Bar;
						}
						if (found != null)
						{
							return found;
						}
						offset++;
					}
				}
				return found;
			}
		}

		internal virtual string Decode(string Symbol, int[] BitSymbol, int XOffset, int YOffset)
		{
			return Symbol;
		}

		internal virtual void Initialize()
		{
		}

		internal virtual void ResetState()
		{
		}
		#endregion
	}
}
