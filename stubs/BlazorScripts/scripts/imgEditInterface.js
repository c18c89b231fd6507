// Stand-in for the browser viewer's script module _content/CyraNia.Blazor.UI/scripts/imgEditInterface.js, which is not in the tree (the viewer is a
// program of its own). It exports the functions the C# component invokes, so that the component
// renders and initialises in a host page without a script error. It draws nothing and holds no image:
// getters answer for an empty viewer (0, false, an empty list, or null), and a save hands back an empty
// chunk item (no chunks, no value), as the C# reads one.
const viewers = {};

// The component hands over its callback reference, its ID, the image service url and the licence value.
export function initImage(dotNetObject, id, serviceUrl, license) {
    viewers[id] = { dotNetObject: dotNetObject, serviceUrl: serviceUrl };
}

export function GetImagePagesInfo() { return { Pages: 0, PageNumber: 0, ImageZoom: 100 }; }
export function SetAutoCloseImage() { return false; }
export function SetDownloadSaveFile() { return false; }
export function SetImageOutputType() { return 0; }
export function SetImageSaveIoMethod() { return 0; }
export function SetPdfConfType() { return false; }
export function SetPdfPA_pdfSearchable() { return false; }
export function SetSaveBurnAnnotations() { return false; }
export function afterRequestService() { }
export function appendPageFile() { }
export function appendPageRemote() { }
export function autoCropImage() { }
export function clearTextSearch() { }
export function close() { }
export function closeImage() { }
export function deletePage() { }
export function deskewImage() { }
export function filterAutoThreshold() { }
export function filterBayerDithering() { }
export function filterBlackAndWhite() { }
export function filterBrightness() { }
export function filterCartoon() { }
export function filterCharImprovement() { }
export function filterCloseMorphology() { }
export function filterColor() { }
export function filterContrast() { }
export function filterDespeckle() { }
export function filterDilate() { }
export function filterEdgeDetectQuick() { }
export function filterEdgeDifference() { }
export function filterEdgeEnhance() { }
export function filterEdgeHomogeneity() { }
export function filterEdgeHorizontal() { }
export function filterEdgeKirsh() { }
export function filterEdgePrewitt() { }
export function filterEdgeSobell() { }
export function filterEdgeVertical() { }
export function filterErode() { }
export function filterFloydSteinbergDithering() { }
export function filterGamma() { }
export function filterGaussianBlur() { }
export function filterGrayScale() { }
export function filterInvert() { }
export function filterMeanRemoval() { }
export function filterMedian() { }
export function filterMoire() { }
export function filterOilPaint() { }
export function filterOpenMorphology() { }
export function filterOrderedDithering() { }
export function filterPixelate() { }
export function filterRandomJitter() { }
export function filterSharpen() { }
export function filterSmooth() { }
export function filterSphere() { }
export function filterSwirl() { }
export function filterTimeWarp() { }
export function filterWater() { }
export function getChunkItem() { return ""; }
export function getChunkItemsCount() { return 0; }
export function getCurrentPageAnnotations() { }
export function getImageProperties() { }
export function getInnerProcess() { return 0; }
export function getOperation() { }
export function getPageCount() { return 0; }
export function getPageMetadata() { }
export function getPagePaper() { }
export function getPageProperties() { }
export function getPaperArea() { }
export function getRotationAngle() { return 0; }
export function holePunchRemoval() { }
export function insertPageFile() { }
export function insertPageRemote() { }
export function insertPageUrl() { }
export function lineRemoval() { }
export function movePage() { }
export function nextTextSearch() { }
export function ocrImage() { }
export function ocrImageAbort() { }
export function print() { }
export function redo() { }
export function removeBorders() { }
export function saveImage() { return { ID: "", Value: "", State: 0, Offset: 0, TotalChunks: 0 }; }
export function saveImageAs() { }
export function searchText() { }
export function setInnerProcess() { }
export function setPage() { }
export function undo() { }
