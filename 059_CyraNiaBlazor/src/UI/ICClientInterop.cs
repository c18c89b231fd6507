namespace CyraNia.Blazor.UI
{
    /// <summary>
    /// Viewer functions called by name (ToString() is the function scripts/imgEditInterface.js exports).
    /// </summary>
    internal enum ICClientInterop
    {
        SetDownloadSaveFile,
        SetImageOutputType,
        SetPdfPA_pdfSearchable,
        SetPdfConfType,
        SetSaveBurnAnnotations,
        SetAutoCloseImage,
        SetImageSaveIoMethod,
        GetImagePagesInfo
    }
}
