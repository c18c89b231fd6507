/*
 * Wraps a component source and converts its first three components back from a decorrelated form
 * before handing them out. ReadByte reads through to the source, stores Position() in CachedResult
 * and picks the mode: 0 passes buffers through, 1 runs the integer inverse and 2 runs the
 * floating-point inverse. Each conversion fetches all three source components for the requested
 * rectangle at once and returns one of them. It keeps the other two in components, keyed by
 * bounds, for the requests that follow.
 */
using System;
using CyraNia.Utilities;

internal sealed class PredictionStage : ReaderWrapper, IReadableSource, IMutable
{
	private readonly static string[][] modeLabels;

	private IMutable source;

	private DirtyTracker dirtyTracker;

	private PrecinctGrid precincts;

	/// <summary>
	/// Set only by ReadByte; values other than 0, 1 and 2 make the mode-dependent methods throw.
	/// </summary>
	private int mode;

	private CellValue firstBuffer;

	private CellValue secondBuffer;

	private CellValue thirdBuffer;

	private int[] levels;

	/// <summary>
	/// True when the switch query for Image.AutoSelectColorModel returns false; every buffer then
	/// goes straight to the source.
	/// </summary>
	private bool bypass;

	/// <summary>
	/// Output arrays from the last conversion; an entry is nulled once handed out, so each cached
	/// component is served at most once.
	/// </summary>
	private int[][] components = new int[3][];

	private IntBuffer bounds = new IntBuffer();

	public PredictionStage(IMutable source, Layout layout, int[] levels, FeatureSwitches switches)
		: base(source)
	{
		dirtyTracker = layout.qqq;
		precincts = layout.qql;
		this.source = source;
		this.levels = levels;
		bypass = !switches.__n724c1a7248b862491dba3a13("Image.AutoSelectColorModel");
	}

	public static string[][] GetModeLabels()
	{
		return modeLabels;
	}

	public bool IsLosslessMode()
	{
		switch (mode)
		{
		case 0:
		case 1:
			return true;
		case 2:
			return false;
		default:
			throw new ArgumentException("ColorModelConverter.UNSUPPORTED");
		}
	}

	public override string ToString()
	{
		switch (mode)
		{
		case 0:
			return "SourceFormatFilter.UNDEFINED";
		case 1:
			return "ColorSpaceConverter.RGB_TO_YCC";
		case 2:
			return "ColorSpaceConverter.RGB_TO_RGBPRE";
		default:
			throw new ArgumentException("ColorModelConverter.UNSUPPORTED");
		}
	}

	public int MapIndex(int index)
	{
		return source.MapIndex(index);
	}

	/// <summary>
	/// Derives output bit depths: transform 0 copies the input, while 1 and 2 compute the first
	/// three depths and copy any later ones unchanged. Fewer than three inputs throw unless the
	/// transform is 0, and a null output is allocated with the input length. For transform 1 with
	/// depths 8, 8, 8, the first argument passed to BitMath.ryb is 256 + 512 + 256 - 1 = 1023.
	/// </summary>
	public static int[] ConvertLevels(int[] input, int transform, int[] output)
	{
		if (input.Length < 3 && transform != 0)
		{
			throw new ArgumentException();
		}
		if (output == null)
		{
			output = new int[input.Length];
		}
		switch (transform)
		{
		case 0:
			Array.Copy(input, 0, output, 0, input.Length);
			break;
		case 1:
			if (input.Length > 3)
			{
				Array.Copy(input, 3, output, 3, input.Length - 3);
			}
			output[0] = BitMath.ryb((1 << input[0]) + (2 << input[1]) + (1 << input[2]) - 1) - 2 + 1;
			output[1] = BitMath.ryb((1 << input[2]) + (1 << input[1]) - 1) + 1;
			output[2] = BitMath.ryb((1 << input[0]) + (1 << input[1]) - 1) + 1;
			break;
		case 2:
			if (input.Length > 3)
			{
				Array.Copy(input, 3, output, 3, input.Length - 3);
			}
			output[0] = BitMath.ryb((int)Math.Floor((double)(1 << input[0]) * 0.299072265625 + (double)(1 << input[1]) * 0.5869140625 + (double)(1 << input[2]) * 0.11401367187500001) - 1) + 1;
			output[1] = BitMath.ryb((int)Math.Floor((double)(1 << input[0]) * 0.168701171875 + (double)(1 << input[1]) * 0.33129882812499994 + (double)(1 << input[2]) * 0.5) - 1) + 1;
			output[2] = BitMath.ryb((int)Math.Floor((double)(1 << input[0]) * 0.5 + (double)(1 << input[1]) * 0.418701171875 + (double)(1 << input[2]) * 0.08129882812499999) - 1) + 1;
			break;
		}
		return output;
	}

	public override int Tell(int index)
	{
		return levels[index];
	}

	/// <summary>
	/// Components from index 3 up, mode 0 and bypass fall back to the source's own ResolveBuffer.
	/// </summary>
	public CellValue ResolveBuffer(CellValue buffer, int component)
	{
		if (component >= 3 || mode == 0 || bypass)
		{
			return source.ResolveBuffer(buffer, component);
		}
		return MapBuffer(buffer, component);
	}

	public CellValue MapBuffer(CellValue buffer, int component)
	{
		if (bypass)
		{
			return source.MapBuffer(buffer, component);
		}
		switch (mode)
		{
		case 0:
			return source.MapBuffer(buffer, component);
		case 1:
			return ConvertReversible(buffer, component);
		case 2:
			return ConvertIrreversible(buffer, component);
		default:
			throw new ArgumentException("ColorModelConverter.UNSUPPORTED");
		}
	}

	/// <summary>
	/// Components from 3 up to Length() pass to the source unchanged. A request that is not covered
	/// by the cached bounds recomputes all three components, and a covered request is served from
	/// the cache.
	/// </summary>
	private CellValue ConvertReversible(CellValue buffer, int component)
	{
		if (component >= 3 && component < Length())
		{
			return source.MapBuffer(buffer, component);
		}
		// Cache miss: nothing is cached for this component, or the requested rectangle reaches
		// outside bounds on any side.
		if (components[component] == null || bounds.X > buffer.X || bounds.Y > buffer.Y || bounds.X + bounds.Width < buffer.X + buffer.Width || bounds.Y + bounds.Height < buffer.Y + buffer.Height)
		{
			int width = buffer.Width;
			int height = buffer.Height;
			// The caller's data is reused only when it is an int array of exactly width * height
			// entries; otherwise a new array is attached.
			components[component] = (int[])buffer.GetData();
			if (components[component] == null || components[component].Length != height * width)
			{
				components[component] = new int[height * width];
				buffer.BufferData(components[component]);
			}
			components[(component + 1) % 3] = new int[components[component].Length];
			components[(component + 2) % 3] = new int[components[component].Length];
			// Scratch buffers persist between calls and are replaced only when GetDataType does
			// not report 3.
			if (firstBuffer == null || firstBuffer.GetDataType() != 3)
			{
				firstBuffer = new IntBuffer();
			}
			if (secondBuffer == null || secondBuffer.GetDataType() != 3)
			{
				secondBuffer = new IntBuffer();
			}
			if (thirdBuffer == null || thirdBuffer.GetDataType() != 3)
			{
				thirdBuffer = new IntBuffer();
			}
			firstBuffer.Width = secondBuffer.Width = thirdBuffer.Width = buffer.Width;
			firstBuffer.Height = secondBuffer.Height = thirdBuffer.Height = buffer.Height;
			firstBuffer.X = secondBuffer.X = thirdBuffer.X = buffer.X;
			firstBuffer.Y = secondBuffer.Y = thirdBuffer.Y = buffer.Y;
			firstBuffer = (IntBuffer)source.MapBuffer(firstBuffer, 0);
			int[] firstData = (int[])firstBuffer.GetData();
			secondBuffer = (IntBuffer)source.MapBuffer(secondBuffer, 1);
			int[] secondData = (int[])secondBuffer.GetData();
			thirdBuffer = (IntBuffer)source.MapBuffer(thirdBuffer, 2);
			int[] thirdData = (int[])thirdBuffer.GetData();
			buffer.HasAlpha = firstBuffer.HasAlpha || secondBuffer.HasAlpha || thirdBuffer.HasAlpha;
			buffer.Offset = 0;
			buffer.Stride = width;
			bounds.HasAlpha = buffer.HasAlpha;
			bounds.X = buffer.X;
			bounds.Y = buffer.Y;
			bounds.Width = buffer.Width;
			bounds.Height = buffer.Height;
			int k = width * height - 1;
			int firstIndex = firstBuffer.Offset + (height - 1) * firstBuffer.Stride + width - 1;
			int secondIndex = secondBuffer.Offset + (height - 1) * secondBuffer.Stride + width - 1;
			int thirdIndex = thirdBuffer.Offset + (height - 1) * thirdBuffer.Stride + width - 1;
			// Walks rows backwards from the last pixel. At each row end, the source indices step
			// back by their stride minus the width to skip padding. k stays packed, matching
			// Offset 0 and Stride width.
			for (int row = height - 1; row >= 0; row--)
			{
				int rowEnd = k - width;
				while (k > rowEnd)
				{
					// With source values 100, 8 and -4, the shift gives (8 - 4) >> 2 = 1, so
					// output 1 is 99, output 0 is 95 and output 2 is 107. The arithmetic shift
					// floors negative sums.
					components[1][k] = firstData[firstIndex] - ((secondData[secondIndex] + thirdData[thirdIndex]) >> 2);
					components[0][k] = thirdData[thirdIndex] + components[1][k];
					components[2][k] = secondData[secondIndex] + components[1][k];
					k--;
					firstIndex--;
					secondIndex--;
					thirdIndex--;
				}
				firstIndex -= firstBuffer.Stride - width;
				secondIndex -= secondBuffer.Stride - width;
				thirdIndex -= thirdBuffer.Stride - width;
			}
			// The requested array already belongs to the caller's buffer, so only the other two
			// stay cached.
			components[component] = null;
		}
		else if (component >= 0 && component < 3)
		{
			// Cache hit: the cached array is attached with an offset into the cached rectangle.
			// For bounds at (0, 0) with width 64 and a request at (8, 2), Offset is 2 * 64 + 8 =
			// 136 and Stride is 64.
			buffer.BufferData(components[component]);
			buffer.HasAlpha = bounds.HasAlpha;
			buffer.Offset = (buffer.Y - bounds.Y) * bounds.Width + buffer.X - bounds.X;
			buffer.Stride = bounds.Width;
			components[component] = null;
		}
		else
		{
			throw new ArgumentException();
		}
		return buffer;
	}

	/// <summary>
	/// Components from 3 up to Length() are fetched as float matrices and cast to int, which
	/// truncates toward zero. The first three follow the reversible path's caching, with scratch
	/// buffers kept only while GetDataType reports 4.
	/// </summary>
	private CellValue ConvertIrreversible(CellValue buffer, int component)
	{
		if (component >= 3 && component < Length())
		{
			int width = buffer.Width;
			int height = buffer.Height;
			int[] data = (int[])buffer.GetData();
			if (data == null)
			{
				data = new int[height * width];
				buffer.BufferData(data);
			}
			DenseMatrix matrix = new DenseMatrix(buffer.X, buffer.Y, width, height);
			source.MapBuffer(matrix, component);
			float[] values = (float[])((CellValue)matrix).GetData();
			int k = width * height - 1;
			int index = matrix.Offset + (height - 1) * matrix.Stride + width - 1;
			for (int row = height - 1; row >= 0; row--)
			{
				int rowEnd = k - width;
				while (k > rowEnd)
				{
					data[k] = (int)values[index];
					k--;
					index--;
				}
				index -= matrix.Stride - width;
			}
			buffer.HasAlpha = matrix.HasAlpha;
			buffer.Offset = 0;
			buffer.Stride = width;
		}
		else if (components[component] == null || bounds.X > buffer.X || bounds.Y > buffer.Y || bounds.X + bounds.Width < buffer.X + buffer.Width || bounds.Y + bounds.Height < buffer.Y + buffer.Height)
		{
			int width = buffer.Width;
			int height = buffer.Height;
			components[component] = (int[])buffer.GetData();
			if (components[component] == null || components[component].Length != width * height)
			{
				components[component] = new int[height * width];
				buffer.BufferData(components[component]);
			}
			components[(component + 1) % 3] = new int[components[component].Length];
			components[(component + 2) % 3] = new int[components[component].Length];
			if (firstBuffer == null || firstBuffer.GetDataType() != 4)
			{
				firstBuffer = new DenseMatrix();
			}
			if (thirdBuffer == null || thirdBuffer.GetDataType() != 4)
			{
				thirdBuffer = new DenseMatrix();
			}
			if (secondBuffer == null || secondBuffer.GetDataType() != 4)
			{
				secondBuffer = new DenseMatrix();
			}
			firstBuffer.Width = thirdBuffer.Width = secondBuffer.Width = buffer.Width;
			firstBuffer.Height = thirdBuffer.Height = secondBuffer.Height = buffer.Height;
			firstBuffer.X = thirdBuffer.X = secondBuffer.X = buffer.X;
			firstBuffer.Y = thirdBuffer.Y = secondBuffer.Y = buffer.Y;
			firstBuffer = (DenseMatrix)source.MapBuffer(firstBuffer, 0);
			float[] luma = (float[])firstBuffer.GetData();
			thirdBuffer = (DenseMatrix)source.MapBuffer(thirdBuffer, 1);
			float[] blueChroma = (float[])thirdBuffer.GetData();
			secondBuffer = (DenseMatrix)source.MapBuffer(secondBuffer, 2);
			float[] redChroma = (float[])secondBuffer.GetData();
			buffer.HasAlpha = firstBuffer.HasAlpha || secondBuffer.HasAlpha || thirdBuffer.HasAlpha;
			buffer.Offset = 0;
			buffer.Stride = width;
			bounds.HasAlpha = buffer.HasAlpha;
			bounds.X = buffer.X;
			bounds.Y = buffer.Y;
			bounds.Width = buffer.Width;
			bounds.Height = buffer.Height;
			int k = width * height - 1;
			int lumaIndex = firstBuffer.Offset + (height - 1) * firstBuffer.Stride + width - 1;
			int blueIndex = thirdBuffer.Offset + (height - 1) * thirdBuffer.Stride + width - 1;
			int redIndex = secondBuffer.Offset + (height - 1) * secondBuffer.Stride + width - 1;
			for (int row = height - 1; row >= 0; row--)
			{
				int rowEnd = k - width;
				while (k > rowEnd)
				{
					// Source 0 is luma, 1 is blue chroma and 2 is red chroma, and adding 0.5
					// before the cast rounds non-negative results. With luma 100, blue chroma 0
					// and red chroma 10, red 114.52 becomes 114, green 93.36 becomes 93 and blue
					// 100.5 becomes 100.
					components[0][k] = (int)(luma[lumaIndex] + 1.402f * redChroma[redIndex] + 0.5f);
					components[1][k] = (int)(luma[lumaIndex] - 0.34413f * blueChroma[blueIndex] - 0.71414f * redChroma[redIndex] + 0.5f);
					components[2][k] = (int)(luma[lumaIndex] + 1.772f * blueChroma[blueIndex] + 0.5f);
					k--;
					lumaIndex--;
					blueIndex--;
					redIndex--;
				}
				lumaIndex -= firstBuffer.Stride - width;
				blueIndex -= thirdBuffer.Stride - width;
				redIndex -= secondBuffer.Stride - width;
			}
			components[component] = null;
		}
		else if (component >= 0 && component <= 3)
		{
			buffer.BufferData(components[component]);
			buffer.HasAlpha = bounds.HasAlpha;
			buffer.Offset = (buffer.Y - bounds.Y) * bounds.Width + buffer.X - bounds.X;
			buffer.Stride = bounds.Width;
			components[component] = null;
		}
		else
		{
			throw new ArgumentException();
		}
		return buffer;
	}

	/// <summary>
	/// A zero result from dirtyTracker's check selects pass-through. Otherwise precincts reports,
	/// for at most the first three components, whether each is all zero: three such components
	/// select mode 1, none selects mode 2, and a mix throws. With fewer than three source
	/// components, mode 1 cannot be reached.
	/// </summary>
	public override void ReadByte(int index, int length)
	{
		((IReadableSource)source).ReadByte(index, length);
		CachedResult = Position();
		if (dirtyTracker.__nab1de1f479aaa679de304780(CachedResult) == 0)
		{
			mode = 0;
			return;
		}
		int count = ((((IReadableSource)source).Length() <= 3) ? ((IReadableSource)source).Length() : 3);
		int zeroCount = 0;
		for (int i = 0; i < count; i++)
		{
			zeroCount += (precincts.AreAllZero(CachedResult, i) ? 1 : 0);
		}
		if (zeroCount == 3)
		{
			mode = 1;
		}
		else if (zeroCount == 0)
		{
			mode = 2;
		}
		else
		{
			throw new ArgumentException("ColorModelConverter.UNKNOWN_TYPE_SPECIFIED " + CachedResult);
		}
	}

	/// <summary>
	/// Same mode selection as the indexed overload, run after the source's parameterless ReadByte.
	/// </summary>
	public override void ReadByte()
	{
		((IReadableSource)source).ReadByte();
		CachedResult = Position();
		if (dirtyTracker.__nab1de1f479aaa679de304780(CachedResult) == 0)
		{
			mode = 0;
			return;
		}
		int count = ((((IReadableSource)source).Length() <= 3) ? ((IReadableSource)source).Length() : 3);
		int zeroCount = 0;
		for (int i = 0; i < count; i++)
		{
			zeroCount += (precincts.AreAllZero(CachedResult, i) ? 1 : 0);
		}
		if (zeroCount == 3)
		{
			mode = 1;
		}
		else if (zeroCount == 0)
		{
			mode = 2;
		}
		else
		{
			throw new ArgumentException("ColorModelConverter.UNKNOWN_TYPE_SPECIFIED " + CachedResult);
		}
	}
}
