namespace CyraNia.Blazor.UI
{
    /// <summary>
    /// Names of the functions scripts/imgEditInterface.js exports.
    /// </summary>
    internal static class ImgEditJSModule
    {
        internal const string AppendPageFile = "appendPageFile";
        internal const string AppendPageRemote = "appendPageRemote";
        internal const string AutoCropImage = "autoCropImage";
        internal const string ClearTextSearch = "clearTextSearch";
        internal const string Close = "close";
        internal const string CloseImage = "closeImage";
        internal const string DeletePage = "deletePage";
        internal const string DeskewImage = "deskewImage";
        internal const string FilterAutoThreshold = "filterAutoThreshold";
        internal const string FilterBayerDithering = "filterBayerDithering";
        internal const string FilterBlackAndWhite = "filterBlackAndWhite";
        internal const string FilterBrightness = "filterBrightness";
        internal const string FilterCartoon = "filterCartoon";
        internal const string FilterCharImprovement = "filterCharImprovement";
        internal const string FilterCloseMorphology = "filterCloseMorphology";
        internal const string FilterColor = "filterColor";
        internal const string FilterContrast = "filterContrast";
        internal const string FilterDespeckle = "filterDespeckle";
        internal const string FilterDilate = "filterDilate";
        internal const string FilterEdgeDetectQuick = "filterEdgeDetectQuick";
        internal const string FilterEdgeDifference = "filterEdgeDifference";
        internal const string FilterEdgeEnhance = "filterEdgeEnhance";
        internal const string FilterEdgeHomogeneity = "filterEdgeHomogeneity";
        internal const string FilterEdgeHorizontal = "filterEdgeHorizontal";
        internal const string FilterEdgeKirsh = "filterEdgeKirsh";
        internal const string FilterEdgePrewitt = "filterEdgePrewitt";
        internal const string FilterEdgeSobell = "filterEdgeSobell";
        internal const string FilterEdgeVertical = "filterEdgeVertical";
        internal const string FilterErode = "filterErode";
        internal const string FilterFloydSteinbergDithering = "filterFloydSteinbergDithering";
        internal const string FilterGamma = "filterGamma";
        internal const string FilterGaussianBlur = "filterGaussianBlur";
        internal const string FilterGrayScale = "filterGrayScale";
        internal const string FilterInvert = "filterInvert";
        internal const string FilterMeanRemoval = "filterMeanRemoval";
        internal const string FilterMedian = "filterMedian";
        internal const string FilterMoire = "filterMoire";
        internal const string FilterOilPaint = "filterOilPaint";
        internal const string FilterOpenMorphology = "filterOpenMorphology";
        internal const string FilterOrderedDithering = "filterOrderedDithering";
        internal const string FilterPixelate = "filterPixelate";
        internal const string FilterRandomJitter = "filterRandomJitter";
        internal const string FilterSharpen = "filterSharpen";
        internal const string FilterSmooth = "filterSmooth";
        internal const string FilterSphere = "filterSphere";
        internal const string FilterSwirl = "filterSwirl";
        internal const string FilterTimeWarp = "filterTimeWarp";
        internal const string FilterWater = "filterWater";
        internal const string HolePunchRemoval = "holePunchRemoval";
        internal const string InsertPageFile = "insertPageFile";
        internal const string InsertPageRemote = "insertPageRemote";
        internal const string InsertPageUrl = "insertPageUrl";
        internal const string LineRemoval = "lineRemoval";
        internal const string MovePage = "movePage";
        internal const string NextTextSearch = "nextTextSearch";
        internal const string OCRImage = "ocrImage";
        internal const string OCRImageAbort = "ocrImageAbort";
        internal const string Print = "print";
        internal const string Redo = "redo";
        internal const string RemoveBorders = "removeBorders";
        internal const string SaveImage = "saveImage";
        internal const string SaveImageAs = "saveImageAs";
        internal const string SearchText = "searchText";
        internal const string Undo = "undo";
        internal const string InitImage = "initImage";
        internal const string GetChunkItem = "getChunkItem";
        internal const string GetChunkItemsCount = "getChunkItemsCount";
        internal const string GetCurrentPageAnnotations = "getCurrentPageAnnotations";
        internal const string GetOperation = "getOperation";
        internal const string SetPage = "setPage";
    }
}
