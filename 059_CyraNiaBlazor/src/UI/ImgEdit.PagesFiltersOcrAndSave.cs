using System.Drawing;
using System.Text.Json;
using System.Timers;
using CyraNia.Blazor.Common;
using CyraNia.Blazor.Models;
using CyraNia.Blazor.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
namespace CyraNia.Blazor.UI;

public partial class ImgEdit : ComponentBase, IDisposable
{
    /// <summary>
    /// Append image page from Stream.
    /// </summary>
    /// <param name="imageBase64">Image Base64 string.</param>
    /// <param name="startPage">Specify the start index of source image to insert.Use -1 for all image pages.</param>
    /// <param name="endPage">Specify the end index of source image to insert.Use -1 for all image pages.</param>
    /// <returns></returns>
    public async Task AppendPageFile(string imageBase64, int startPage, int endPage)
    {
        // Every public action checks jsModule first. Until the module reference exists, or if it is
        // never set, the call quietly does nothing, with no exception and no queueing, so an early
        // call is simply lost.
        if (jsModule is not null)
        {
            // startPage and endPage are sent exactly as given, and -1 in both means every page of
            // the source. For example, (0, 2) appends the first three source pages when indexes
            // start at 0.
            await jsModule.InvokeVoidAsync(ImgEditJSModule.AppendPageFile,
                                    ID,
                                    imageBase64,
                                    startPage,
                                    endPage
                                    );
        }
    }
    /// <summary>
    /// Append image page from Server File.
    /// </summary>
    /// <param name="serverFilePath">Server file path</param>
    /// <param name="startPage">Specify the start index of source image to insert.Use -1 for all image pages.</param>
    /// <param name="endPage">Specify the end index of source image to insert.Use -1 for all image pages.</param>
    /// <returns></returns>
    public async Task AppendPageRemote(string serverFilePath, int startPage, int endPage)
    {
        if (jsModule is not null)
        {
            await jsModule.InvokeVoidAsync(ImgEditJSModule.AppendPageRemote,
                                    ID,
                                    serverFilePath,
                                    startPage,
                                    endPage
                                    );
        }
    }
    /// <summary>
    /// Insert image page from Uri.
    /// </summary>
    /// <param name="imageUri">Image URL.</param>
    /// <param name="beginPosition">Specify the index of current result image to insert source image.</param>
    /// <param name="startPage">Specify the start index of source image to insert.Use -1 for all image pages.</param>
    /// <param name="endPage">Specify the end index of source image to insert.Use -1 for all image pages.</param>
    /// <returns></returns>
    public async Task InsertPageUrl(Uri imageUri, int beginPosition, int startPage, int endPage)
    {
        if (jsModule is not null)
        {
            // OriginalString passes the URL exactly as the caller wrote it, without the escaping
            // or normalizing that ToString or AbsoluteUri may apply, so a relative URI is sent as
            // well. A null imageUri throws here before anything is sent.
            await jsModule.InvokeVoidAsync(ImgEditJSModule.InsertPageUrl,
                                    ID,
                                    imageUri.OriginalString,
                                    beginPosition,
                                    startPage,
                                    endPage
                                    );
        }
    }
/// <summary>
/// Insert image page from Stream.
/// </summary>
/// <param name="imageBase64">Image Base64 string.</param>
/// <param name="beginPosition">Specify the index of current result image to insert source image.</param>
/// <param name="startPage">Specify the start index of source image to insert.Use -1 for all image pages.</param>
/// <param name="endPage">Specify the end index of source image to insert.Use -1 for all image pages.</param>
/// <returns></returns>
public async Task InsertPageFile(string imageBase64, int beginPosition, int startPage, int endPage)
    {
        if (jsModule is not null)
        {
            await jsModule.InvokeVoidAsync(ImgEditJSModule.InsertPageFile,
                                    ID,
                                    imageBase64,
                                    beginPosition,
                                    startPage,
                                    endPage
                                    );
        }
    }
    /// <summary>
    /// Insert image page from Server file path.
    /// </summary>
    /// <param name="serverFilePath">Server file path.</param>
    /// <param name="beginPosition">Specify the index of current result image to insert source image.</param>
    /// <param name="startPage">Specify the start index of source image to insert.Use -1 for all image pages.</param>
    /// <param name="endPage">Specify the end index of source image to insert.Use -1 for all image pages.</param>
    /// <returns></returns>
    public async Task InsertPageRemote(string serverFilePath, int beginPosition, int startPage, int endPage)
    {
        if (jsModule is not null)
        {
            await jsModule.InvokeVoidAsync(ImgEditJSModule.InsertPageRemote,
                                    ID,
                                    serverFilePath,
                                    beginPosition,
                                    startPage,
                                    endPage
                                    );
        }
    }
    /// <summary>
    /// Delete current image page.
    /// </summary>
    /// <returns></returns>
    public async Task DeletePage()
    {
        // This overload deletes the page held in the Page property when the call is made; to
        // delete any other page, use DeletePage(int).
        if (jsModule is not null)
        {
            await jsModule.InvokeVoidAsync(ImgEditJSModule.DeletePage,
                                    ID,
                                    Page
                                    );
        }
    }
    /// <summary>
    /// Delete specified image page.
    /// </summary>
    /// <param name="page">Specify the page number to delete.</param>
    /// <returns></returns>
    public async Task DeletePage(int page)
    {
        // The page number is passed as given, and nothing is checked against the page count on
        // this side.
        if (jsModule is not null)
        {
            await jsModule.InvokeVoidAsync(ImgEditJSModule.DeletePage,
                                    ID,
                                    page
                                    );
        }
    }
    /// <summary>
    /// Move image page to target page.
    /// </summary>
    /// <param name="sourcePage">Specify the source page number to move.</param>
    /// <param name="targetPage">Specify the target page number to move.</param>
    /// <returns></returns>
    public async Task MovePage(int sourcePage, int targetPage)
    {
        if (jsModule is not null)
        {
            // Source and target page numbers are passed as given, with no range or equality checks
            // on this side.
            await jsModule.InvokeVoidAsync(ImgEditJSModule.MovePage,
                                    ID,
                                    sourcePage,
                                    targetPage
                                    );
        }
    }
    /// <summary>
    /// Undo the modified actions.
    /// </summary>
    /// <returns></returns>
    public async Task Undo()
    {
        if (jsModule is not null)
        {
            await jsModule.InvokeVoidAsync(ImgEditJSModule.Undo,
                                    ID
                                    );
        }
    }
    /// <summary>
    /// Redo the modified actions.
    /// </summary>
    /// <returns></returns>
    public async Task Redo()
    {
        if (jsModule is not null)
        {
            await jsModule.InvokeVoidAsync(ImgEditJSModule.Redo,
                                    ID
                                    );
        }
    }
    /// <summary>
    /// Apply median filter to image.
    /// </summary>
    /// <param name="matrixSize">Matrix size.</param>
    /// <returns></returns>
    public async Task FilterMedian(int matrixSize)
    {
        if (jsModule is not null)
        {
            await jsModule.InvokeVoidAsync(ImgEditJSModule.FilterMedian,
                                    ID,
                                    matrixSize
                                    );
        }
    }
    /// <summary>
    /// Apply Black and White filter to image.
    /// </summary>
    /// <param name="value">Threshold value.</param>
    /// <returns></returns>
    public async Task FilterBlackAndWhite(float value)
    {
        if (jsModule is not null)
        {
            await jsModule.InvokeVoidAsync(ImgEditJSModule.FilterBlackAndWhite,
                                    ID,
                                    value
                                    );
        }
    }
    /// <summary>
    /// Apply Auto Threshold filter to image.
    /// </summary>
    /// <returns></returns>
    public async Task FilterAutoThreshold()
    {
        if (jsModule is not null)
        {
            await jsModule.InvokeVoidAsync(ImgEditJSModule.FilterAutoThreshold,
                                    ID
                                    );
        }
    }
    /// <summary>
    /// Apply Invert filter to image.
    /// </summary>
    /// <returns></returns>
    public async Task FilterInvert()
    {
        if (jsModule is not null)
        {
            await jsModule.InvokeVoidAsync(ImgEditJSModule.FilterInvert,
                                    ID
                                    );
        }
    }
    /// <summary>
    /// Apply BayerDithering filter to image.
    /// </summary>
    /// <returns></returns>
    public async Task FilterBayerDithering()
    {
        if (jsModule is not null)
        {
            await jsModule.InvokeVoidAsync(ImgEditJSModule.FilterBayerDithering,
                                    ID
                                    );
        }
    }
    /// <summary>
    /// Apply FloydSteinbergDithering filter to image.
    /// </summary>
    /// <returns></returns>
    public async Task FilterFloydSteinbergDithering()
    {
        if (jsModule is not null)
        {
            await jsModule.InvokeVoidAsync(ImgEditJSModule.FilterFloydSteinbergDithering,
                                    ID
                                    );
        }
    }
    /// <summary>
    /// Apply FilterOrderedDithering filter to image.
    /// </summary>
    /// <returns></returns>
    public async Task FilterOrderedDithering()
    {
        if (jsModule is not null)
        {
            await jsModule.InvokeVoidAsync((ImgEditJSModule.FilterOrderedDithering),
                                    ID
                                    );
        }
    }
    /// <summary>
    /// Apply GrayScale filter to image.
    /// </summary>
    /// <returns></returns>
    public async Task FilterGrayScale()
    {
        if (jsModule is not null)
        {
            await jsModule.InvokeVoidAsync(ImgEditJSModule.FilterGrayScale,
                                    ID
                                    );
        }
    }
    /// <summary>
    /// Apply Smooth filter to image.
    /// </summary>
    /// <returns></returns>
    public async Task FilterSmooth()
    {
        if (jsModule is not null)
        {
            await jsModule.InvokeVoidAsync(ImgEditJSModule.FilterSmooth,
                                    ID
                                    );
        }
    }
    /// <summary>
    /// Apply Brightness filter to image.
    /// </summary>
    /// <param name="value">Increment / decrease brightness value.</param>
    /// <returns></returns>
    public async Task FilterBrightness(int value)
    {
        if (jsModule is not null)
        {
            await jsModule.InvokeVoidAsync(ImgEditJSModule.FilterBrightness,
                                    ID,
                                    value
                                    );
        }
    }
    /// <summary>
    /// Apply Contrast filter to image.
    /// </summary>
    /// <param name="value">Increment / decrease contrast value.</param>
    /// <returns></returns>
    public async Task FilterContrast(int value)
    {
        if (jsModule is not null)
        {
            await jsModule.InvokeVoidAsync(ImgEditJSModule.FilterContrast,
                                    ID,
                                    value
                                    );
        }
    }
    /// <summary>
    /// Apply Gamma filter to image.
    /// </summary>
    /// <param name="red">Red color gamma value.</param>
    /// <param name="green">Green color gamma value.</param>
    /// <param name="blue">Blue color gamma value.</param>
    /// <returns></returns>
    public async Task FilterGamma(float red, float green, float blue)
    {
        if (jsModule is not null)
        {
            await jsModule.InvokeVoidAsync(ImgEditJSModule.FilterGamma,
                                    ID,
                                    red,
                                    green,
                                    blue
                                    );
        }
    }
    /// <summary>
    /// Apply Coloring filter to image.
    /// </summary>
    /// <param name="red">Red color for applying image.</param>
    /// <param name="green">Green color for applying image.</param>
    /// <param name="blue">Blue color for applying image.</param>
    /// <returns></returns>
    public async Task FilterColor(int red, int green, int blue)
    {
        if (jsModule is not null)
        {
            await jsModule.InvokeVoidAsync(ImgEditJSModule.FilterColor,
                                    ID,
                                    red,
                                    green,
                                    blue
                                    );
        }
    }
    /// <summary>
    /// Apply Guassan blur filter to image.
    /// </summary>
    /// <param name="value">Gaussian blur amount value.</param>
    /// <returns></returns>
    public async Task FilterGaussianBlur(int value)
    {
        if (jsModule is not null)
        {
            await jsModule.InvokeVoidAsync(ImgEditJSModule.FilterGaussianBlur,
                                    ID,
                                    value
                                    );
        }
    }
    /// <summary>
    /// Apply Mean remove filter to image.
    /// </summary>
    /// <param name="value">Mean remove amount value.</param>
    /// <returns></returns>
    public async Task FilterMeanRemoval(int value)
    {
        if (jsModule is not null)
        {
            await jsModule.InvokeVoidAsync(ImgEditJSModule.FilterMeanRemoval,
                                    ID,
                                    value
                                    );
        }
    }
    /// <summary>
    /// Apply Sharpen filter to image.
    /// </summary>
    /// <returns></returns>
    public async Task FilterSharpen()
    {
        if (jsModule is not null)
        {
            await jsModule.InvokeVoidAsync(ImgEditJSModule.FilterSharpen,
                                    ID
                                    );
        }
    }
    /// <summary>
    /// Apply Quick edge detect filter to image.
    /// </summary>
    /// <returns></returns>
    public async Task FilterEdgeDetectQuick()
    {
        if (jsModule is not null)
        {
            await jsModule.InvokeVoidAsync(ImgEditJSModule.FilterEdgeDetectQuick,
                                    ID
                                    );
        }
    }
    /// <summary>
    /// Apply Random Jitter filter to image.
    /// </summary>
    /// <param name="value">Jitter radius value.</param>
    /// <returns></returns>
    public async Task FilterRandomJitter(int value)
    {
        if (jsModule is not null)
        {
            await jsModule.InvokeVoidAsync(ImgEditJSModule.FilterRandomJitter,
                                    ID,
                                    value
                                    );
        }
    }
    /// <summary>
    /// Apply Moire filter to image.
    /// </summary>
    /// <param name="value">Radius value.</param>
    /// <returns></returns>
    public async Task FilterMoire(int value)
    {
        if (jsModule is not null)
        {
            await jsModule.InvokeVoidAsync(ImgEditJSModule.FilterMoire,
                                    ID,
                                    value
                                    );
        }
    }
    /// <summary>
    /// Apply Horizontal Edge filter to image.
    /// </summary>
    /// <returns></returns>
    public async Task FilterEdgeHorizontal()
    {
        if (jsModule is not null)
        {
            await jsModule.InvokeVoidAsync(ImgEditJSModule.FilterEdgeHorizontal,
                                    ID
                                    );
        }
    }
    /// <summary>
    /// Apply Vertical Edge filter to image.
    /// </summary>
    /// <returns></returns>
    public async Task FilterEdgeVertical()
    {
        if (jsModule is not null)
        {
            await jsModule.InvokeVoidAsync(ImgEditJSModule.FilterEdgeVertical,
                                    ID
                                    );
        }
    }
    /// <summary>
    /// Apply Kirsh Edge Detect filter to image.
    /// </summary>
    /// <param name="value">Filter index.0-7</param>
    /// <returns></returns>
    public async Task FilterEdgeKirsh(byte value)
    {
        // The documented range is 0 to 7, but the byte type only keeps values between 0 and 255.
        // Values from 8 to 255 reach the browser unchecked.
        if (jsModule is not null)
        {
            await jsModule.InvokeVoidAsync(ImgEditJSModule.FilterEdgeKirsh,
                                    ID,
                                    value
                                    );
        }
    }
    /// <summary>
    /// Apply Prewitt Edge Detect filter to image.
    /// </summary>
    /// <param name="value">Filter index.0-7</param>
    /// <returns></returns>
    public async Task FilterEdgePrewitt(byte value)
    {
        if (jsModule is not null)
        {
            await jsModule.InvokeVoidAsync(ImgEditJSModule.FilterEdgePrewitt,
                                    ID,
                                    value
                                    );
        }
    }
    /// <summary>
    /// Apply Sobell Edge Detect filter to image.
    /// </summary>
    /// <param name="value">Filter index.0-7</param>
    /// <returns></returns>
    public async Task FilterEdgeSobell(byte value)
    {
        if (jsModule is not null)
        {
            await jsModule.InvokeVoidAsync(ImgEditJSModule.FilterEdgeSobell,
                                    ID,
                                    value
                                    );
        }
    }
    /// <summary>
    /// Apply Edge Homogeneity filter to image.
    /// </summary>
    /// <param name="value">Filter index.0-7</param>
    /// <returns></returns>
    public async Task FilterEdgeHomogeneity(byte value)
    {
        if (jsModule is not null)
        {
            await jsModule.InvokeVoidAsync(ImgEditJSModule.FilterEdgeHomogeneity,
                                    ID,
                                    value
                                    );
        }
    }
    /// <summary>
    /// Apply character improvement filter to image.
    /// </summary>
    /// <param name="value">Filter index.0-7</param>
    /// <returns></returns>
    public async Task FilterCharImprovement(byte value)
    {
        if (jsModule is not null)
        {
            await jsModule.InvokeVoidAsync(ImgEditJSModule.FilterCharImprovement,
                                    ID,
                                    value
                                    );
        }
    }
    /// <summary>
    /// Apply Difference filter to image.
    /// </summary>
    /// <param name="value">Filter index.0-7</param>
    /// <returns></returns>
    public async Task FilterEdgeDifference(byte value)
    {
        if (jsModule is not null)
        {
            await jsModule.InvokeVoidAsync(ImgEditJSModule.FilterEdgeDifference,
                                    ID,
                                    value
                                    );
        }
    }
    /// <summary>
    /// Apply Edge enhance filter to image.
    /// </summary>
    /// <param name="value">Filter index.0-7</param>
    /// <returns></returns>
    public async Task FilterEdgeEnhance(byte value)
    {
        if (jsModule is not null)
        {
            await jsModule.InvokeVoidAsync(ImgEditJSModule.FilterEdgeEnhance,
                                    ID,
                                    value
                                    );
        }
    }
    /// <summary>
    /// Apply Swirl filter to image.
    /// </summary>
    /// <param name="value">Swirl twist value</param>
    /// <param name="antiAlias">Anti-alias flag.</param>
    /// <returns></returns>
    public async Task FilterSwirl(float value, bool antiAlias)
    {
        if (jsModule is not null)
        {
            await jsModule.InvokeVoidAsync(ImgEditJSModule.FilterSwirl,
                                    ID,
                                    value,
                                    antiAlias
                                    );
        }
    }
    /// <summary>
    /// Apply Sphere filter to image.
    /// </summary>
    /// <param name="antiAlias">Anti-alias flag.</param>
    /// <returns></returns>
    public async Task FilterSphere(bool antiAlias)
    {
        if (jsModule is not null)
        {
            await jsModule.InvokeVoidAsync(ImgEditJSModule.FilterSphere,
                                    ID,
                                    antiAlias
                                    );
        }
    }
    /// <summary>
    /// Apply Time Warp filter to image.
    /// </summary>
    /// <param name="value">Value.</param>
    /// <param name="antiAlias">Anti-alias flag.</param>
    /// <returns></returns>
    public async Task FilterTimeWarp(byte value, bool antiAlias)
    {
        if (jsModule is not null)
        {
            await jsModule.InvokeVoidAsync(ImgEditJSModule.FilterTimeWarp,
                                    ID,
                                    value,
                                    antiAlias
                                    );
        }
    }
    /// <summary>
    /// Apply Water filter to image.
    /// </summary>
    /// <param name="value">Value.</param>
    /// <param name="antiAlias">Anti-alias flag.</param>
    /// <returns></returns>
    public async Task FilterWater(short value, bool antiAlias)
    {
        if (jsModule is not null)
        {
            await jsModule.InvokeVoidAsync(ImgEditJSModule.FilterWater,
                                    ID,
                                    value,
                                    antiAlias
                                    );
        }
    }
    /// <summary>
    /// Apply Pixelate filter to image.
    /// </summary>
    /// <param name="value">Pixelation amount.</param>
    /// <param name="grid">Flat to enhance the pixel effect.</param>
    /// <returns></returns>
    public async Task FilterPixelate(short value, bool grid)
    {
        if (jsModule is not null)
        {
            await jsModule.InvokeVoidAsync(ImgEditJSModule.FilterPixelate,
                                    ID,
                                    value,
                                    grid
                                    );
        }
    }
    /// <summary>
    /// Apply remove borders action to image.
    /// </summary>
    /// <returns></returns>
    public async Task RemoveBorders()
    {
        if (jsModule is not null)
        {
            // The no-argument overload uses fixed defaults: the border color is detected
            // automatically, tolerance is 100 and removed borders are filled with white. In this
            // order the color comes before the tolerance, and the replacement color comes last.
            await jsModule.InvokeVoidAsync(ImgEditJSModule.RemoveBorders,
                                    ID,
                                    ICColorName.Auto,
                                    100,
                                    ICColorName.White
                                    );
        }
    }
    /// <summary>
    /// Apply remove borders action to image.
    /// </summary>
    /// <param name="originalColor">Border color or auto.</param>
    /// <param name="replaceColor">Replace Color when border had removed.</param>
    /// <param name="tolerance">Border color tolerance.</param>
    /// <returns></returns>
    public async Task RemoveBorders(ICColor originalColor, ICColor replaceColor, int tolerance)
    {
        if (jsModule is not null)
        {
            // The arguments are reordered for the browser call. tolerance is passed between the
            // two colors, so a caller's (original, replace, tolerance) becomes (original,
            // tolerance, replace). Both colors go over as hex strings, and a null color throws
            // before the call.
            await jsModule.InvokeVoidAsync(ImgEditJSModule.RemoveBorders,
                                    ID,
                                    originalColor.HexColor,
                                    tolerance,
                                    replaceColor.HexColor
                                    );
        }
    }
    /// <summary>
    /// Apply automatic crop action to the image.
    /// </summary>
    /// <returns></returns>
    public async Task AutoCropImage()
    {
        if (jsModule is not null)
        {
            await jsModule.InvokeVoidAsync(ImgEditJSModule.AutoCropImage,
                                    ID
                                    );
        }
    }
    /// <summary>
    /// Apply Deskew action to image.
    /// </summary>
    /// <param name="preserveEdges">Preserve edges flag.</param>
    /// <returns></returns>
    public async Task DeskewImage(bool preserveEdges)
    {
        if (jsModule is not null)
        {
            await jsModule.InvokeVoidAsync(ImgEditJSModule.DeskewImage,
                                    ID,
                                    preserveEdges
                                    );
        }
    }
    /// <summary>
    /// Apply despeckle filter to image.
    /// </summary>
    /// <param name="extensive">Extensive flag.</param>
    /// <returns></returns>
    public async Task FilterDespeckle(bool extensive)
    {
        if (jsModule is not null)
        {
            await jsModule.InvokeVoidAsync(ImgEditJSModule.FilterDespeckle,
                                    ID,
                                    extensive
                                    );
        }
    }
    /// <summary>
    /// Apply open morphology action to image.
    /// </summary>
    /// <param name="matrix">Matrix value.</param>
    /// <param name="blue">Blue flag.</param>
    /// <param name="green">Green flag.</param>
    /// <param name="red">Red flag.</param>
    /// <returns></returns>
    public async Task FilterOpenMorphology(int matrix, bool blue = true, bool green = true, bool red = true)
    {
        if (jsModule is not null)
        {
            await jsModule.InvokeVoidAsync(ImgEditJSModule.FilterOpenMorphology,
                                    ID,
                                    matrix,
                                    blue,
                                    green,
                                    red
                                    );
        }
    }
    /// <summary>
    /// Apply close morphology action to image.
    /// </summary>
    /// <param name="matrix">Matrix value.</param>
    /// <param name="blue">Blue flag.</param>
    /// <param name="green">Green flag.</param>
    /// <param name="red">Red flag.</param>
    /// <returns></returns>
    public async Task FilterCloseMorphology(int matrix, bool blue = true, bool green = true, bool red = true)
    {
        if (jsModule is not null)
        {
            await jsModule.InvokeVoidAsync(ImgEditJSModule.FilterCloseMorphology,
                                    ID,
                                    matrix,
                                    blue,
                                    green,
                                    red
                                    );
        }
    }
    /// <summary>
    /// Apply dilate filter to image.
    /// </summary>
    /// <param name="matrix">Matrix value.</param>
    /// <param name="blue">Blue flag.</param>
    /// <param name="green">Green flag.</param>
    /// <param name="red">Red flag.</param>
    /// <returns></returns>
    public async Task FilterDilate(int matrix, bool blue = true, bool green = true, bool red = true)
    {
        if (jsModule is not null)
        {
            await jsModule.InvokeVoidAsync(ImgEditJSModule.FilterDilate,
                                    ID,
                                    matrix,
                                    blue,
                                    green,
                                    red
                                    );
        }
    }
    /// <summary>
    /// Apply erode filter to image.
    /// </summary>
    /// <param name="matrix">Matrix value.</param>
    /// <param name="blue">Blue flag.</param>
    /// <param name="green">Green flag.</param>
    /// <param name="red">Red flag.</param>
    /// <returns></returns>
    public async Task FilterErode(int matrix, bool blue = true, bool green = true, bool red = true)
    {
        if (jsModule is not null)
        {
            await jsModule.InvokeVoidAsync(ImgEditJSModule.FilterErode,
                                    ID,
                                    matrix,
                                    blue,
                                    green,
                                    red
                                    );
        }
    }
    /// <summary>
    /// Apply Cartoon filter to image.
    /// </summary>
    /// <param name="filterSize">Filter size.-1:auto.</param>
    /// <param name="threshold">Threshold.</param>
    /// <returns></returns>
    public async Task FilterCartoon(int filterSize, byte threshold)
    {
        // A filterSize of -1 asks for automatic sizing, as the parameter doc says.
        if (jsModule is not null)
        {
            await jsModule.InvokeVoidAsync(ImgEditJSModule.FilterCartoon,
                                    ID,
                                    filterSize,
                                    threshold
                                    );
        }
    }
    /// <summary>
    /// Apply oil paint filter to image.
    /// </summary>
    /// <param name="brushSize">Brush size.</param>
    /// <returns></returns>
    public async Task FilterOilPaint(int brushSize)
    {
        if (jsModule is not null)
        {
            await jsModule.InvokeVoidAsync(ImgEditJSModule.FilterOilPaint,
                                    ID,
                                    brushSize
                                    );
        }
    }
    /// <summary>
    /// Apply hole punch removal action to image.
    /// </summary>
    /// <param name="minSize">Hole punch size variability.</param>
    /// <returns></returns>
    public async Task HolePunchRemoval(int minSize)
    {
        if (jsModule is not null)
        {
            // null in place of a fill color leaves the choice of background to the browser side;
            // the other overload sends an explicit hex color in the same position.
            await jsModule.InvokeVoidAsync(ImgEditJSModule.HolePunchRemoval,
                                    ID,
                                    null,
                                    minSize
                                    );
        }
    }
    /// <summary>
    /// Apply hole punch removal action to image.
    /// </summary>
    /// <param name="fillColor">Removed hole punch background color.</param>
    /// <param name="minSize">Hole punch size variability.</param>
    /// <returns></returns>
    public async Task HolePunchRemoval(ICColor fillColor, int minSize)
    {
        if (jsModule is not null)
        {
            await jsModule.InvokeVoidAsync(ImgEditJSModule.HolePunchRemoval,
                                    ID,
                                    fillColor.HexColor,
                                    minSize
                                    );
        }
    }
    /// <summary>
    /// Apply line removal action to image.
    /// </summary>
    /// <param name="fillColor">Removed line background color.</param>
    /// <param name="minSize">Line spacing in pixels.</param>
    /// <param name="maxSize">Size relative to size of document.</param>
    /// <param name="lineSize">Line thickness in pixels.</param>
    /// <returns></returns>
    public async Task LineRemoval(ICColor fillColor, int minSize, int maxSize, int lineSize)
    {
        if (jsModule is not null)
        {
            await jsModule.InvokeVoidAsync(ImgEditJSModule.LineRemoval,
                                    ID,
                                    fillColor.HexColor,
                                    minSize,
                                    maxSize,
                                    lineSize
                                    );
        }
    }
    /// <summary>
    /// Print image.
    /// </summary>
    /// <param name="printValues">Print values.</param>
    /// <returns></returns>
    public async Task Print(CyraNia.Blazor.ImgEdit.ICImagePrintValues printValues)
    {
        if (jsModule is not null)
        {
            // Print settings are first turned into a JSON string and sent as text, not as an
            // object for the interop layer to serialize, so the browser receives the property
            // names produced by System.Text.Json defaults.
            string printJson = JsonSerializer.Serialize(printValues);
                await jsModule.InvokeVoidAsync(ImgEditJSModule.Print,
                                        ID,
                                        printJson
                                        );
        }
    }
    /// <summary>
    /// OCR image.
    /// </summary>
    /// <param name="ocrLanguage">OCR language.</param>
    /// <param name="ocrType">OCR type.</param>
    /// <param name="ocrPageType">OCR snapshot type.</param>
    /// <returns></returns>
    public async Task OCRImage(ICImageOCRLanguages ocrLanguage, ICImageOCRType ocrType, CyraNia.Blazor.ImgEdit.ICImageOCRPageType ocrPageType)
    {
        if (jsModule is not null)
        {
            // The OCR enums are handed to the interop serializer as they are, so the browser side
            // must accept whatever form that serializer gives them.
            await jsModule.InvokeVoidAsync(ImgEditJSModule.OCRImage,
                                    ID,
                                    ocrLanguage,
                                    ocrType,
                                    ocrPageType
                                    );
        }
    }
    /// <summary>
    /// OCR image abort.
    /// </summary>
    /// <returns></returns>
    public async Task OCRImageAbort()
    {
        if (jsModule is not null)
        {
            await jsModule.InvokeVoidAsync(ImgEditJSModule.OCRImageAbort,
                                    ID
                                    );
        }
    }
    /// <summary>
    /// Text search.
    /// </summary>
    /// <param name="value">Searched string.</param>
    /// <param name="matchAllWord">Flag indicating whether to match all words.</param>
    /// <param name="matchCase">Flag indicating whether case-sensitive search.</param>
    /// <param name="searchUp">Flag indicating whether to search upwards.</param>
    /// <returns></returns>
    public async Task SearchText(string value, bool matchAllWord, bool matchCase, bool searchUp)
    {
        if (jsModule is not null)
        {
            // imagePageCount is sent between the search text and the flags. Its value comes from component
            // state, not from the caller, so a search is always tied to it.
            await jsModule.InvokeVoidAsync(ImgEditJSModule.SearchText,
                                    ID,
                                    value,
                                    imagePageCount,
                                    matchAllWord,
                                    matchCase,
                                    searchUp
                                    );
        }
    }
    /// <summary>
    /// Get next grep text.
    /// </summary>
    /// <param name="matchAllWord">Flag indicating whether to match all words.</param>
    /// <param name="matchCase">Flag indicating whether case-sensitive search.</param>
    /// <param name="searchUp">Flag indicating whether to search upwards.</param>
    /// <returns></returns>
    public async Task NextTextSearch(bool matchAllWord, bool matchCase, bool searchUp)
    {
        if (jsModule is not null)
        {
            await jsModule.InvokeVoidAsync(ImgEditJSModule.NextTextSearch,
                                    ID,
                                    matchAllWord,
                                    matchCase,
                                    searchUp
                                    );
        }
    }
    /// <summary>
    /// Clear text search.
    /// </summary>
    /// <returns></returns>
    public async Task ClearTextSearch()
    {
        if (jsModule is not null)
        {
            await jsModule.InvokeVoidAsync(ImgEditJSModule.ClearTextSearch,
                                    ID
                                    );
        }
    }
    /// <summary>
    /// Save image as the specified name and fotmat.
    /// </summary>
    /// <param name="filename">File name.</param>
    /// <returns></returns>
    public async ValueTask<byte[]?> SaveImage(string filename)
    {
        if (jsModule is not null)
        {
            // The browser returns the saved image as an ICChunkItem rather than a single string. A
            // large result arrives split into several chunks that are fetched separately by the
            // item's ID, while a small one comes back whole in Value.
            ICChunkItem itemValue = await jsModule.InvokeAsync<ICChunkItem>(ImgEditJSModule.SaveImage,
                                                       ID,
                                                       filename
                                                       );
            // Bytes are handed back to the caller only when DownloadFile is set; otherwise the
            // method returns null even though the browser has already run the save.
            if (DownloadFile)
            {
                // More than one chunk means Value does not hold the whole image, so the Base64
                // text is gathered through GetSaveImageBase64Separately using the item ID and
                // decoded only once it is complete. Decoding one chunk by itself could split a
                // Base64 group and fail.
                if(itemValue.TotalChunks > 1)
                {
                    return Convert.FromBase64String(await GetSaveImageBase64Separately(itemValue.ID));
                } else
                if (itemValue.TotalChunks == 1 && itemValue.Value is not null && itemValue.Value.Length > 0)
                {
                    return Convert.FromBase64String(itemValue.Value);
                } else
                    return null;
            }
        }
        // Reached when the module is not loaded (jsModule is null) or when DownloadFile is false, so
        // callers must handle null in both cases.
        return null;
    }
    public async Task SaveImageAs(string filename, CyraNia.Blazor.Common.ICImageOutputFormat saveImageFormat, CyraNia.Blazor.Common.ICPritaRiaression savePritaRiaression, CyraNia.Blazor.ImgEdit.ICImageSavePageOptions pageOptions)
    {
        if (jsModule is not null)
        {
            // Format, compression and page options are passed as enums for the browser to write
            // out the file. Nothing comes back, unlike SaveImage, which returns bytes.
            await jsModule.InvokeVoidAsync(ImgEditJSModule.SaveImageAs,
                                    ID,
                                    filename,
                                    saveImageFormat,
                                    savePritaRiaression,
                                    pageOptions
                                    );
        }
    }
    public async Task CloseImage()
    {
        // The connect timer is cleared before the browser call, and whether or not jsModule is set, so
        // a pending timeout cannot fire onConnectTimeout while the image is closing or after the
        // module is gone.
        ClearConnectTimer();
        if (jsModule is not null)
        {
            await jsModule.InvokeVoidAsync(ImgEditJSModule.CloseImage,
                                    ID
                                    );
        }
    }
    public async Task Close()
    {
        // Same order as CloseImage: the timer is cleared first so that closing the whole control
        // does not race with a connect timeout.
        ClearConnectTimer();
        if (jsModule is not null)
        {
            await jsModule.InvokeVoidAsync(ImgEditJSModule.Close,
                                    ID
                                    );
        }
    }
    /// <summary>
    /// Runs as async void, so callers cannot await it and nothing here is awaited; it only releases
    /// the timer held in connectTimer and never calls into the browser module. Unhooking the Elapsed handler
    /// before Stop and Dispose keeps a tick already queued on another thread from calling
    /// onConnectTimeout on a component that is being torn down.
    /// </summary>
    public async void Dispose()
    {
        GC.SuppressFinalize(this);
        // connectTimer is only dealt with when set, so a component that never started the timer disposes
        // without error, and a second Dispose call finds the same field state.
        if(connectTimer is not null)
        {
            connectTimer.Elapsed -= _connectTimer_Elapsed;
            connectTimer.Stop();
            connectTimer.Dispose();
        }
    }
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        {
            // The component renders only one empty div whose id is ID. The browser calls find the
            // editor through that same ID, so ID must stay unique on the page and must not change
            // after the first render.
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "id", this.ID);
            __builder.AddAttribute(2, "class", this.Css);
            __builder.AddAttribute(3, "style", this.Style);
            __builder.CloseElement();

        }
    }
    /// <summary>
    /// The defaults are set here rather than in field initializers. axw gets a new GUID string so
    /// that two instances never start with the same value. White and black are created from hex
    /// strings, and the lists and points start empty so later code can use them without null
    /// checks.
    /// </summary>
    public ImgEdit()
    {
        axp = string.Empty;
        axq = string.Empty;
        axr = new ICColor("#ffffff");
        axs = 1;
        axt = 1;
        axu = new ICColor("#000000");
        serviceUrl = string.Empty;
        axw = Guid.NewGuid().ToString();
        axy = CyraNia.Blazor.ImgEdit.ICImageDPISize.DPI_100;
        axz = true;
        aya = string.Empty;
        ayc = ICImageOCRType.OEM_DEFAULT;
        aye = true;
        ayf = new ICPoint();
        ayg = true;
        ayh = 5;
        aym = ICImageOutputFormat.DEFAULT;
        ayo = CyraNia.Blazor.ImgEdit.ICImageSavePageOptions.All;
        ayp = new List<int>();
        ayq = 100;
        ays = ICPNGImageFlags.DEFAULT;
        azb = string.Empty;
        azc = string.Empty;
        azd = string.Empty;
        // azg and azh hold the numeric defaults 20000 and 3. azg is set next to the connect-timer
        // setup, but nothing in the code shown here reads either value.
        azg = 20000;
        azh = 3;
    }
    /// <summary>
    /// Every Elapsed handler here leads to onConnectTimeout, so the same timeout handling runs
    /// whichever of these handlers is attached to a timer.
    /// </summary>
    private void _connctTimer_Elapsed(object? sender, ElapsedEventArgs? a)
    {
        onConnectTimeout();
    }
    private void _reconnectTimer_Elapsed(object? sender, ElapsedEventArgs? a)
    {
        onConnectTimeout();
    }
    private void _retryTimer_Elapsed(object? sender, ElapsedEventArgs? a)
    {
        onConnectTimeout();
    }
    private void _timeoutTimer_Elapsed(object? sender, ElapsedEventArgs? a)
    {
        onConnectTimeout();
    }
    /// <summary>
    /// This is the handler that Dispose detaches from connectTimer. If connectTimer is attached to a different
    /// handler, the -= in Dispose will not remove it.
    /// </summary>
    private void _connectTimer_Elapsed(object? sender, ElapsedEventArgs? a)
    {
        onConnectTimeout();
    }
}
