/*
 * Resamples a gradient source into a fixed number of evenly spaced float samples, interpolating
 * linearly between neighbouring source values.
 */
using System;
using System.Text;

sealed class SampledGradient : SampledBase
{
    public SampledGradient(GradientSource source, int sampleCount)
		: base(source, sampleCount)
	{
		double lower, position;
		// The first sample lands on entry 0 and the last on entry Length - 1; with Length 5 and 3
		// samples, step is 2 and positions are 0, 2 and 4.
		double step = (double)(source.Length - 1) / (double)(sampleCount - 1);
		for (int i = 0; i < sampleCount; i++)
		{
			position = i * step;
			lower = Math.Floor(position);
			int low = (int)lower;
			int high = (int)Math.Ceiling(position);
			if(low == high)
			{
				Samples[i] = (float)GradientSource.ToValue(source.ValueAt(low));
			}
			else
			{
				double start = GradientSource.ToValue(source.ValueAt(low));
				double end = GradientSource.ToValue(source.ValueAt(high));
				// Blends by the fractional part: position 1.5 between values 2 and 4 gives 3.
				Samples[i] = (float)(start + (end - start) * (position - lower));
			}
		}
	}

    public override string ToString()
	{
		StringBuilder builder = new System.Text.StringBuilder(StringTable.Get(-1510092173));
		string label = StringTable.Get(-1510092481);
		int length = Samples.Length;
		return builder.Append(label + length.ToString()).Append(']').ToString();
	}
}
