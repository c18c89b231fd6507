/*
 * Holds one scanned row: its Bar list, text built from those bars, and validity and position
 * values that callers set independently of each other. Only AddBar keeps the list and Text in
 * step.
 */
namespace App.Barcodes.Scanning
{
	internal class ScanRow
	{
		#region Variable

        System.Collections.Generic.List<Bar> bars = new System.Collections.Generic.List<Bar>();
		string text;
		bool isValid;
		int startIndex;
		int endIndex;
		int length;
		#endregion

		#region Constructor

		public ScanRow()
		{
		}

		#endregion

		#region Property

        public System.Collections.Generic.List<Bar> GetBars()
		{
			return bars;
		}

        /// <summary>
        /// Replaces the list without rebuilding Text, so Text can stop matching the bars.
        /// </summary>
        public void SetBars(System.Collections.Generic.List<Bar> value)
		{
			bars = value;
		}

		public string Text
		{
			get
			{
				return text;
			}
			set
			{
				text = value;
			}
		}

		public bool GetIsValid()
		{
			return isValid;
		}

		public void SetIsValid(bool value)
		{
			isValid = value;
		}

		public int GetStartIndex()
		{
			return startIndex;
		}

		public void SetStartIndex(int value)
		{
			startIndex = value;
		}

		public int GetEndIndex()
		{
			return endIndex;
		}

		public void SetEndIndex(int value)
		{
			endIndex = value;
		}

		public int GetLength()
		{
			return length;
		}

		public void SetLength(int value)
		{
			length = value;
		}

		#endregion

		#region Function

		/// <summary>
		/// A null bar is ignored. Otherwise the bar's BarcodeValue is appended to Text, which
		/// starts null and so becomes just that value on the first add.
		/// </summary>
		public void AddBar(Bar Data)
		{
			if (Data != null)
			{
				bars.Add(Data);
				text += Data.BarcodeValue;
			}
		}

		#endregion
	}
}
