using System;

/// <summary>
/// Float sample buffer whose rows begin Stride elements apart.
/// </summary>
internal sealed class DenseMatrix: CellValue
{
	private float[] values;

	public DenseMatrix(int x, int y, int width, int height)
	{
		X=x;
		Y=y;
		Width=width;
		Height=height;
		Offset=0;
		Stride=width;
		this.values=new float[width*height];
	}

	public DenseMatrix(DenseMatrix source)
	{
		X=source.X;
		Y=source.Y;
		Width=source.Width;
		Height=source.Height;
		Offset=0;
		Stride=Width;
		values=new float[Width*Height];
		// Copying row by row packs the copy so its Stride equals Width. For example, width 3 from
		// a stride-8 source reads from Offset, Offset+8, Offset+16 and writes to 0, 3, 6.
		for(int i=0; i<Height; ++i)
		{
			System.Array.Copy(source.values, source.Offset+i*source.Stride, values, i*Stride, Width);
		}
	}

	public override int SampleType
	{
		get
		{
			return 4;
		}
	}

	public override object BufferData
	{
		set
		{
			// Any value other than a float array throws InvalidCastException.
			values=(float[]) value;
		}
		get
		{
			return values;
		}
	}

	public override string ToString()
	{
		string s = base.ToString();
		if(values != null) 
		{
			string sep = StringTable.Lookup(-1510101044);
			int len = values.Length;
			s= s+sep+len+StringTable.Lookup(-1510100999);
		}
		return s;
	}

	public float[] GetValues()
	{
		return values;
	}

	public void SetValues(float[] values)
	{
		this.values=values;
	}
}
