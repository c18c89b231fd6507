using System;
using CyraNia.WPF.AppResources;
using CyraNia.WPF.ImgEdit;
using Color = System.Windows.Media.Color;
using Point = System.Windows.Point;

namespace CyraNia.WPF.Imaging
{
    /// <summary>
    /// The edits the WPF editor (023) calls, handed on to the engine's ICImageManager members of the same name on the
    /// selected page. A preview edit hands the edited page to PagePreviewRequested and then takes the edit back.
    /// </summary>
    public partial class ImgEdit
    {
        private void EngineEdit(string Caption, bool Preview, Action Edit)
        {
            if (isBitmapLoaded())
            {
                if (!Preview) { SetIsProcessing(true); }

                try
                {
                    Edit();
                    if (Preview)
                    {
                        imageManager.GetImagePagePreview(pageIndex);
                        imageManager.Undo(pageIndex);
                    }
                }
                catch (Exception ex)
                {
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred(this, StrRes.ImageOperationErrorCaption, Caption, ex.Message);
                        LogError(ex.Message);
                    }
                }
            }
        }

        private static System.Drawing.Color EngineColor(System.Windows.Media.Color Value)
        {
            return System.Drawing.Color.FromArgb(Value.A, Value.R, Value.G, Value.B);
        }

        // The save settings put on ImgEdit (JPEG quality and flags, PNG flags, searchable PDF, PDF/A, PDF security) go to the engine,
        // which reads them while it saves; the page option and range go with the save itself.
        private void EngineSaveSettings()
        {
            imageManager.SaveImageJPGQuality = SaveJPGQuality;
            imageManager.SaveJPGFlags = (CyraNia.Shared.Common.ICJPEGImageFlags)SaveJPGFlags;
            imageManager.SavePNGFlags = (CyraNia.Shared.Common.ICPNGImageFlags)SavePNGFlags;
            imageManager.SavePDFAsSearchable = SavePDFAsSearchable;
            imageManager.SavePDFAsPDFA = SavePDFAsPDFA;
            imageManager.PDFSecurity = new CyraNia.Shared.ImgEdit.ICPDFSecurity(pdfSecurity);
        }

        public void SaveImageAs(string FileName) { EngineEdit("SaveImageAs", false, () => { EngineSaveSettings(); imageManager.SaveImageAs(FileName, (CyraNia.Shared.Common.ICImageOutputFormat)SaveImageFormat, (CyraNia.Shared.Common.ICPritaRiaression)SavePritaRiaression, (CyraNia.Imaging.ICImageSavePageOptions)SavePageOptions, SavePageRange); }); }

        // The engine's asynchronous save takes the file, format, compression, page option and range from its own settings.
        public void SaveImageAsAsync(string FileName)
        {
            EngineEdit("SaveImageAsAsync", false, () =>
            {
                EngineSaveSettings();
                imageManager.SaveImageFilePath = FileName;
                imageManager.SaveImageFormat = (CyraNia.Shared.Common.ICImageOutputFormat)SaveImageFormat;
                imageManager.SavePritaRiaression = (CyraNia.Shared.Common.ICPritaRiaression)SavePritaRiaression;
                imageManager.SaveImagePageOptions = (CyraNia.Imaging.ICImageSavePageOptions)SavePageOptions;
                imageManager.SaveImagePageRange = SavePageRange;
                imageManager.SaveImage(true);
            });
        }
        public void OCRImageAbort() { imageManager.OCRImageAbort(); }
        public void AutoCropImage(bool Preview) { EngineEdit("AutoCropImage", Preview, () => imageManager.AutoCropImage(pageIndex, false)); }
        public void RemoveBorders(System.Windows.Media.Color BorderColor, int Tolerance, System.Windows.Media.Color FillColor, bool Preview) { EngineEdit("RemoveBorders", Preview, () => imageManager.RemoveBorders(pageIndex, EngineColor(BorderColor), Tolerance, EngineColor(FillColor), false)); }

        public void FilterInvert(bool Preview) { EngineEdit("FilterInvert", Preview, () => imageManager.FilterInvert(pageIndex, null, false)); }
        public void FilterGrayScale(bool Preview) { EngineEdit("FilterGrayScale", Preview, () => imageManager.FilterGrayScale(pageIndex, null, false)); }
        public void FilterSmooth(bool Preview) { EngineEdit("FilterSmooth", Preview, () => imageManager.FilterSmooth(pageIndex, null, false)); }
        public void FilterSharpen(bool Preview) { EngineEdit("FilterSharpen", Preview, () => imageManager.FilterSharpen(pageIndex, null, false)); }
        public void FilterEdgeDetectQuick(bool Preview) { EngineEdit("FilterEdgeDetectQuick", Preview, () => imageManager.FilterEdgeDetectQuick(pageIndex, null, false)); }
        public void FilterEdgeHorizontal(bool Preview) { EngineEdit("FilterEdgeHorizontal", Preview, () => imageManager.FilterEdgeHorizontal(pageIndex, null, false)); }
        public void FilterEdgeVertical(bool Preview) { EngineEdit("FilterEdgeVertical", Preview, () => imageManager.FilterEdgeVertical(pageIndex, null, false)); }
        public void FilterBrightness(int Value, bool Preview) { EngineEdit("FilterBrightness", Preview, () => imageManager.FilterBrightness(pageIndex, Value, null, false)); }
        public void FilterContrast(sbyte Value, bool Preview) { EngineEdit("FilterContrast", Preview, () => imageManager.FilterContrast(pageIndex, Value, null, false)); }
        public void FilterColor(int Red, int Green, int Blue, bool Preview) { EngineEdit("FilterColor", Preview, () => imageManager.FilterColor(pageIndex, Red, Green, Blue, null, false)); }
        public void FilterGamma(float Red, float Green, float Blue, bool Preview) { EngineEdit("FilterGamma", Preview, () => imageManager.FilterGamma(pageIndex, Red, Green, Blue, null, false)); }
        public void FilterGaussianBlur(int Weight, bool Preview) { EngineEdit("FilterGaussianBlur", Preview, () => imageManager.FilterGaussianBlur(pageIndex, Weight, null, false)); }
        public void FilterMeanRemoval(int Weight, bool Preview) { EngineEdit("FilterMeanRemoval", Preview, () => imageManager.FilterMeanRemoval(pageIndex, Weight, null, false)); }
        public void FilterMedian(int Size, bool Preview) { EngineEdit("FilterMedian", Preview, () => imageManager.FilterMedian(pageIndex, Size, null, false)); }
        public void FilterEdgeSobell(byte Threshold, bool Preview) { EngineEdit("FilterEdgeSobell", Preview, () => imageManager.FilterEdgeSobell(pageIndex, Threshold, null, false)); }
        public void FilterEdgePrewitt(byte Threshold, bool Preview) { EngineEdit("FilterEdgePrewitt", Preview, () => imageManager.FilterEdgePrewitt(pageIndex, Threshold, null, false)); }
        public void FilterEdgeKirsh(byte Threshold, bool Preview) { EngineEdit("FilterEdgeKirsh", Preview, () => imageManager.FilterEdgeKirsh(pageIndex, Threshold, null, false)); }
        public void FilterEdgeHomogeneity(byte Threshold, bool Preview) { EngineEdit("FilterEdgeHomogeneity", Preview, () => imageManager.FilterEdgeHomogeneity(pageIndex, Threshold, null, false)); }
        public void FilterEdgeDifference(byte Threshold, bool Preview) { EngineEdit("FilterEdgeDifference", Preview, () => imageManager.FilterEdgeDifference(pageIndex, Threshold, null, false)); }
        public void FilterEdgeEnhance(byte Threshold, bool Preview) { EngineEdit("FilterEdgeEnhance", Preview, () => imageManager.FilterEdgeEnhance(pageIndex, Threshold, null, false)); }
        public void FilterCharImprovement(byte Threshold, bool Preview) { EngineEdit("FilterCharImprovement", Preview, () => imageManager.FilterCharImprovement(pageIndex, Threshold, null, false)); }
        public void FilterRandomJitter(byte Degree, bool Preview) { EngineEdit("FilterRandomJitter", Preview, () => imageManager.FilterRandomJitter(pageIndex, Degree, null, false)); }
        public void FilterSwirl(double Degree, bool AntiAlias, bool Preview) { EngineEdit("FilterSwirl", Preview, () => imageManager.FilterSwirl(pageIndex, Degree, AntiAlias, null, false)); }
        public void FilterMoire(double Degree, bool Preview) { EngineEdit("FilterMoire", Preview, () => imageManager.FilterMoire(pageIndex, Degree, null, false)); }
        public void FilterSphere(bool AntiAlias, bool Preview) { EngineEdit("FilterSphere", Preview, () => imageManager.FilterSphere(pageIndex, AntiAlias, null, false)); }
        public void FilterTimeWarp(byte Factor, bool AntiAlias, bool Preview) { EngineEdit("FilterTimeWarp", Preview, () => imageManager.FilterTimeWarp(pageIndex, Factor, AntiAlias, null, false)); }
        public void FilterWater(short Wave, bool AntiAlias, bool Preview) { EngineEdit("FilterWater", Preview, () => imageManager.FilterWater(pageIndex, Wave, AntiAlias, null, false)); }
        public void FilterPixelate(short Size, bool Grid, bool Preview) { EngineEdit("FilterPixelate", Preview, () => imageManager.FilterPixelate(pageIndex, Size, Grid, null, false)); }
        public void FilterBlackAndWhite(float Threshold, bool Preview) { EngineEdit("FilterBlackAndWhite", Preview, () => imageManager.FilterBlackAndWhite(pageIndex, Threshold, false)); }
        public void FilterAutoThreshold(bool Preview) { EngineEdit("FilterAutoThreshold", Preview, () => imageManager.FilterAutoThreshold(pageIndex, null, false)); }
        public void FilterBayerDithering(bool Preview) { EngineEdit("FilterBayerDithering", Preview, () => imageManager.FilterBayerDithering(pageIndex, null, false)); }
        public void FilterFloydSteinbergDithering(bool Preview) { EngineEdit("FilterFloydSteinbergDithering", Preview, () => imageManager.FilterFloydSteinbergDithering(pageIndex, null, false)); }
        public void FilterOrderedDithering(bool Preview) { EngineEdit("FilterOrderedDithering", Preview, () => imageManager.FilterOrderedDithering(pageIndex, null, false)); }
        public void FilterErode(int Size, bool Red, bool Green, bool Blue, bool Preview) { EngineEdit("FilterErode", Preview, () => imageManager.FilterErode(pageIndex, Size, Red, Green, Blue, null, false)); }
        public void FilterDilate(int Size, bool Red, bool Green, bool Blue, bool Preview) { EngineEdit("FilterDilate", Preview, () => imageManager.FilterDilate(pageIndex, Size, Red, Green, Blue, null, false)); }
        public void FloodFillImage(int PageNumber, Point StartPoint, Color FillColor, Color Tolerance, bool Preview) { EngineEdit("FloodFillImage", Preview, () => imageManager.FloodFillImage(PageNumber, new System.Drawing.Point((int)StartPoint.X, (int)StartPoint.Y), EngineColor(FillColor), EngineColor(Tolerance), false)); }
        public void ImageColorReplace(int PageNumber, Color SourceColor, Color NewColor, int Tolerance, bool Preview) { EngineEdit("ImageColorReplace", Preview, () => imageManager.ImageColorReplace(PageNumber, EngineColor(SourceColor), EngineColor(NewColor), Tolerance, false)); }
        /// <summary>Closes the loaded image (the page manager counts a file's pages with a passing ImgEdit).</summary>
        public void Close() { CloseCurrentImage(); }
    }
}
