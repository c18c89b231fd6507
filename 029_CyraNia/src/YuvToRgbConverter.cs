/*
 * Converts 8-bit luma and two chroma samples to RGB through lookup tables. BuildTables must run
 * first: it fills a saturating range table and, from three color weights and six range bounds,
 * per-sample fixed-point contributions. ConvertYuv then clamps its inputs, adds table entries and
 * saturates each sum through rangeLimit.
 */
using System;

internal sealed class YuvToRgbConverter
{
	private byte[] rangeLimit;

	private int[] crToRed;

	private int[] cbToBlue;

	private int[] crToGreen;

	private int[] cbToGreen;

	private int[] lumaTable;

	public YuvToRgbConverter()
	{
		rangeLimit = new byte[1024];
		crToRed = new int[256];
		cbToBlue = new int[256];
		crToGreen = new int[256];
		cbToGreen = new int[256];
		lumaTable = new int[256];
	}

	public void BuildTables(float[] coefficients, float[] ranges)
	{
		// rangeLimit holds 0 below index 256, i - 256 up to index 511 and 255 above that, so a
		// lookup at 256 plus a sum from -256 to 767 saturates into 0..255.
		Array.Clear(rangeLimit, 0, 256);
		for (int i = 0; i < 256; i++)
		{
			rangeLimit[256 + i] = (byte)i;
		}
		for (int i = 512; i < 1024; i++)
		{
			rangeLimit[i] = byte.MaxValue;
		}
		float redWeight = coefficients[0];
		float greenWeight = coefficients[1];
		float blueWeight = coefficients[2];
		// The factors are 16.16 fixed point: a red weight of 0.299 gives 1.402, stored as 91881.
		float redScale = 2f - 2f * redWeight;
		int redFactor = ToFixed(redScale);
		int redGreenFactor = -ToFixed(redWeight * redScale / greenWeight);
		float blueScale = 2f - 2f * blueWeight;
		int blueFactor = ToFixed(blueScale);
		int blueGreenFactor = -ToFixed(blueWeight * blueScale / greenWeight);
		int index = 0;
		int value = -128;
		while (index < 256)
		{
			int cr = Normalize(value, ranges[4] - 128f, ranges[5] - 128f, 127f);
			int cb = Normalize(value, ranges[2] - 128f, ranges[3] - 128f, 127f);
			crToRed[index] = (redFactor * cr + 32768) >> 16;
			cbToBlue[index] = (blueFactor * cb + 32768) >> 16;
			crToGreen[index] = redGreenFactor * cr;
			cbToGreen[index] = blueGreenFactor * cb + 32768;
			// Luma is rescaled from ranges[0]..ranges[1] to 0..255; with bounds 16 and 235, input
			// 126 gives 110 * 255 / 219 = 128.
			lumaTable[index] = Normalize(value + 128, ranges[0], ranges[1], 255f);
			index++;
			value++;
		}
	}

	public void ConvertYuv(int y, int u, int v, out int red, out int green, out int blue)
	{
		y = ClampUpper(y, 255);
		u = Clamp(u, 0, 255);
		v = Clamp(v, 0, 255);
		red = rangeLimit[256 + lumaTable[y] + crToRed[v]];
		// Both chroma contributions are summed before a single shift, and the rounding constant is
		// carried only in cbToGreen.
		green = rangeLimit[256 + lumaTable[y] + ((cbToGreen[u] + crToGreen[v]) >> 16)];
		blue = rangeLimit[256 + lumaTable[y] + cbToBlue[u]];
	}

	private static int ToFixed(float value)
	{
		return (int)(value * 65536f + 0.5);
	}

	private static int Normalize(int value, float low, float high, float scale)
	{
		float scaled = (float)(value - (int)low) * scale;
		float range = ((int)(high - low) != 0) ? (high - low) : 1f;
		return (int)(scaled / range);
	}

	private static int Clamp(int value, int min, int max)
	{
		if (value < min)
		{
			return min;
		}
		if (value > max)
		{
			return max;
		}
		return value;
	}

	private static int ClampUpper(int value, int max)
	{
		if (value > max)
		{
			return max;
		}
		return value;
	}
}
