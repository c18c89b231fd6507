/*
 * Plain data holder for one decoded barcode: its text, a count, a barcode type, an orientation and
 * a bounding rectangle, each stored as given with no checks.
 */
using System.Drawing;


namespace App.Barcodes.Symbols
{
	internal class BarcodeSymbol
	{
		#region Variable

		string text;
		int count;
		Barcode barcodeType;
		BarcodeOrientation barcodeOrientation;
		Rectangle rectangle;
		#endregion

		#region Property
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

		public int Count
		{
			get
			{
				return count;
			}
			set
			{
				count = value;
			}
		}

		public Barcode BarcodeType
		{
			get
			{
				return barcodeType;
			}
			set
			{
				barcodeType = value;
			}
		}

		public BarcodeOrientation BarcodeOrientation
		{
			get
			{
				return barcodeOrientation;
			}
			set
			{
				barcodeOrientation = value;
			}
		}

		/// <summary>
		/// Rectangle is a struct, so this returns a copy; changing the copy has no effect until it
		/// is passed to SetBounds.
		/// </summary>
		public Rectangle GetBounds()
		{
			return rectangle;
		}

		public void SetBounds(Rectangle Rectangle)
		{
			rectangle = Rectangle;
		}

		#endregion

		#region Constructor

		public BarcodeSymbol()
		{
		}

		#endregion
    }
}
