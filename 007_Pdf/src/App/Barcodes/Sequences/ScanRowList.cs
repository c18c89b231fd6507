/*
 * An enumerable, append-only list of ScanRow objects in insertion order, plus a completion flag
 * and a last-row reference that only their setters change.
 */
using System;
using System.Collections;
using App.Barcodes.Scanning;
namespace App.Barcodes.Sequences
{
	internal class ScanRowList : IEnumerable
	{
		#region Private Variable

        System.Collections.Generic.List<ScanRow> rows = new System.Collections.Generic.List<ScanRow>();
		bool isComplete;
		ScanRow lastRow;
		#endregion

		#region Property

		public bool GetIsComplete()
		{
			return isComplete;
		}

		public void SetIsComplete(bool value)
		{
			isComplete = value;
		}

		public ScanRow GetLastRow()
		{
			return lastRow;
		}

		public void SetLastRow(ScanRow value)
		{
			lastRow = value;
		}

		public int Count
		{
			get
			{
				return rows.Count;
			}
		}

		/// <summary>
		/// An out-of-range Index throws ArgumentOutOfRangeException.
		/// </summary>
		public ScanRow this[int Index]
		{
			get
			{
				return rows[Index];
			}
		}

		#endregion

		#region Function

		/// <summary>
		/// Appending does not update the last-row reference or the completion flag; callers set
		/// those themselves.
		/// </summary>
		public void AddRow(ScanRow Value)
		{
			rows.Add(Value);
		}

		#endregion
		#region Constructor

		public ScanRowList()
		{
		}

		#endregion

		public IEnumerator GetEnumerator()
		{
			return rows.GetEnumerator();
		}
    }
}
