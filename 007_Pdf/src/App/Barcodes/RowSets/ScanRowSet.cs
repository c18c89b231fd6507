/*
 * An enumerable, append-only sequence of ScanRowList objects kept in insertion order. AddRowList
 * appends without checks, so null entries and duplicates are kept.
 */
using System;
using System.Collections;
using App.Barcodes.Sequences;
namespace App.Barcodes.RowSets
{
	internal class ScanRowSet : IEnumerable
	{
		#region Variable

        System.Collections.Generic.List<ScanRowList> rowLists = new System.Collections.Generic.List<ScanRowList>();
		#endregion

		#region Constructor

		public ScanRowSet()
		{
		}

		#endregion

		#region Property

		public int Count
		{
			get
			{
				return rowLists.Count;
			}
		}

		/// <summary>
		/// An Index outside 0 to Count - 1 throws ArgumentOutOfRangeException from the underlying
		/// List.
		/// </summary>
		public ScanRowList this[int Index]
		{
			get
			{
				return rowLists[Index];
			}
		}
		#endregion

		#region Function

		public void AddRowList(ScanRowList Value)
		{
			rowLists.Add(Value);
		}

		public IEnumerator GetEnumerator()
		{
			return rowLists.GetEnumerator();
		}

		#endregion
	}
}
