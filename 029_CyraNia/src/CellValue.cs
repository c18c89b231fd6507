/*
 * Base for a rectangular region of sample data: position, size, the Offset and Stride used to
 * index its backing array, and an alpha flag; subclasses attach the array through BufferData.
 */
using System;

internal abstract partial class CellValue
{
	public int X;

	public int Y;

	public int Width;

	public int Height;

	public int Offset;

	public int Stride;

	public bool HasAlpha;

	public abstract void BufferData(object data);

	/// <summary>
	/// Format codes 0, 1, 3 and 4 map to 8, 16, 32 and 32 bits; every other code throws.
	/// </summary>
	public static int BitsForFormat(int format)
	{
		switch (format)
		{
		case 0:
			return 8;
		case 1:
			return 16;
		case 3:
		case 4:
			return 32;
		case 2:
			throw new ArgumentException();
		default:
			throw new ArgumentException();
		}
	}

	public override string ToString()
	{
		string text = string.Empty;
		switch (GetDataType())
		{
		case 0:
			text = "UncompressedImage.BYTE";
			break;
		case 1:
			text = "UncompressedImage.SHORT";
			break;
		case 3:
			text = "UncompressedImage.FLOAT";
			break;
		case 4:
			text = "UncompressedImage.DOUBLE";
			break;
		case 2:
		case 5:
			text = "UncompressedImage.INT";
			break;
		}
		return "(" + X + ", " + Y + ", " + Width + ", " + Height + ", " + HasAlpha + ", " + Offset + ", " + Stride + ", " + text + ")";
	}
}
