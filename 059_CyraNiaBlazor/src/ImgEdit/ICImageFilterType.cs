using System;
using System.Linq;

namespace CyraNia.Blazor.ImgEdit
{
    /// <summary>
    /// Image filter type
    /// </summary>
    public enum ICImageFilterType
    {

        /// <summary>
        /// Taking the reverse of a color image is similar to the reverse of a photo negative. 
        /// The shade of color is equal to the shade of the opponent's colors. 
        /// White and black will be deversed. The Invert formula is to reduce each element of the R, G, B color space with corresponding 255.
        /// </summary>
        Invert,
        /// <summary>
        /// Greyscale
        /// </summary>
        GrayScale,
        /// <summary>
        /// The brightness of the image. The extreme value in mode is 255.
        /// </summary>
        Brightness,
        /// <summary>
        /// Image contract. It's a proportion to change the image.
        /// </summary>
        Contrast,
        /// <summary>
        /// the gamma value of the image. It means to adjust the brightness of the image appropriately, which is more suitable for the human eye.
        /// </summary>
        Gamma,
        /// <summary>
        /// Color fill. Gets the red, green, blue value of think colors in RGB
        /// The colors change depending on the RGB value.
        /// </summary>
        Color,
        /// <summary>
        /// Grayscale Smooth (Covolution, 3x3). The image appears blurred.
        /// </summary>
        Smooth,
        /// <summary>
        ///  GaussianBlur (Covolution, 3x3). Image blur processing
        /// </summary>
        GaussianBlur,
        /// <summary>
        /// Grayscale mean removal image enhancement.
        /// </summary>
        MeanRemoval,
        /// <summary>
        /// Grayscale Sharpen (Covolution, 3x3). Image sharpen.
        /// </summary>
        Sharpen,
        /// <summary>
        ///  embossment. The grayscale diffusion alone cannot enable the image to display point0.
        /// </summary>
        EmbossLaplacian,
        /// <summary>
        /// Grayscale - quick image edge detection.
        /// </summary>
        EdgeDetectQuick,
        /// <summary>
        ///  grayscale - convolution edge detection.
        /// </summary>
        EdgeDetectConvolution,
        /// <summary>
        /// Horizontal direction edge detection
        /// </summary>
        EdgeDetectHorizontal,
        /// <summary>
        /// vertical direction edge detection
        /// </summary>
        EdgeDetectVertical,
        /// <summary>
        /// unity edge detection
        /// </summary>
        EdgeDetectHomogeneity,
        /// <summary>
        ///  variance edge detection
        /// </summary>
        EdgeDetectDifference,
        /// <summary>
        /// Border enhancement - image border color is always darker than other areas
        /// </summary>
        EdgeEnhance,
        /// <summary>
        ///  translate the entire image
        /// </summary>
        OffsetFilterAbs,
        /// <summary>
        /// translation processing without filling the gap
        /// </summary>
        OffsetFilter,
        /// <summary>
        ///  translation processing without filling the gap, interpolation modification antialiasing
        /// </summary>
        OffsetFilterAntiAlias,
        /// <summary>
        /// Mirror image
        /// </summary>
        Flip,
        /// <summary>
        /// Random jitter 
        /// </summary>
        RandomJitter,
        /// <summary>
        /// Twist map compression
        /// </summary>
        Swirl,
        /// <summary>
        /// spherical deformation map
        /// </summary>
        Sphere,
        /// <summary>
        /// time deformation map
        /// </summary>
        TimeWarp,
        /// <summary>
        /// Mohr distortion graph
        /// </summary>
        Moire,
        /// <summary>
        /// wave graph
        /// </summary>
        Water,
        /// <summary>
        /// Mosaic effect
        /// </summary>
        Pixelate,
        /// <summary>
        /// Image Median 
        /// </summary>
        Median,
        /// <summary>
        /// Inverting grayscale images to black or white
        /// </summary>
        BlackAndWhite,
        /// <summary>
        /// Border removal
        /// </summary>
        BorderRemoval,
        /// <summary>
        /// AutoCrop
        /// </summary>
        AutoCrop,
        /// <summary>
        /// Image deskew
        /// </summary>
        Deskew,
        /// <summary>
        /// Character improvement / Save character clarity
        /// </summary>
        CharImprovement,
        /// <summary>
        /// Floyd-Steinberg Dithering
        /// </summary>
        FloydSteinbergDithering,
        /// <summary>
        /// Ordered image dithering
        /// </summary>
        OrderedDithering,
        /// <summary>
        ///  viscous image dithering 
        /// (Bayer ordered dithering)
        /// </summary>
        BayerDithering,
        /// <summary>
        /// Image Despeckle where Despeckling removes noise from an image.
        /// </summary>
        Despeckle,
        /// <summary>
        /// Auto threshold
        /// </summary>
        AutoThreshold,
        /// <summary>
        /// CartoonEffect filter (convert an image to cartoon like)
        /// </summary>
        Cartoon,
        /// <summary>
        /// CropImage filter
        /// </summary>
        Crop,
        /// <summary>
        /// Open Morphology
        /// </summary>
        OpenMorphology,
        /// <summary>
        /// Close Morphology
        /// </summary>
        CloseMorphology,
        /// <summary>
        /// Dilate and Erode
        /// </summary>
        DilateAndErode,
        /// <summary>
        /// HolePunchRemoval image filter, which removes hole punch marks from document images. 
        /// </summary>
        HolePunchRemoval,
        /// <summary>
        ///  OilPaint image filter allow to convert an image to oil paint look
        /// </summary>
        OilPaint,
        /// <summary>
        /// Image Rotation
        /// </summary>
        Rotation,
    }
}
