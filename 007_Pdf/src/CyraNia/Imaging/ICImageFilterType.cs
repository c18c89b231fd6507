/*
 * Names the image filters that can be chosen, from tone adjustments and edge detection to
 * distortion effects and page clean-up such as Deskew.
 */
namespace CyraNia.Imaging
{
	public enum ICImageFilterType
	{
		/// <summary>
		/// Invert is the zero value, so a default field selects it.
		/// </summary>
		Invert,
		GrayScale,
		Brightness,
		Contrast,
		Gamma,
		Color,
		Smooth,
		GaussianBlur,
		MeanRemoval,
		Sharpen,
		EmbossLaplacian,
		EdgeDetectQuick,
		EdgeDetectConvolution,
		EdgeDetectHorizontal,
		EdgeDetectVertical,
		EdgeDetectHomogenity,
		EdgeDetectDifference,
		EdgeEnhance,
		OffsetFilterAbs,
		OffsetFilter,
		OffsetFilterAntiAlias,
		Flip,
		RandomJitter,
		Swirl,
		Sphere,
		TimeWarp,
		Moire,
		Water,
		Pixelate,
		Median,
		BlackWhite,
		BorderRemoval,
		AutoCrop,
		Deskew,
		CharImprovement
	}
}
