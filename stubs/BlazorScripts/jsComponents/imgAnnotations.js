// Stand-in for the browser viewer's script module _content/CyraNia.Blazor.UI/jsComponents/imgAnnotations.js, which is not in the tree (the viewer is a
// program of its own). It exports the functions the C# component invokes, so that the component
// renders and initialises in a host page without a script error. It draws nothing and holds no image:
// getters answer for an empty viewer (0, false, an empty list, or null).
export function addArrowAnnotation() { }
export function addBarcodeZoneAnnotation() { }
export function addEllipseAnnotation() { }
export function addEmbeddedImageAnnotation() { }
export function addHideAnnotation() { }
export function addHighlightAnnotation() { }
export function addLineAnnotation() { }
export function addOCRZoneAnnotation() { }
export function addStampAnnotation() { }
export function addTextAnnotation() { }
export function addZoomToZoneAnnotation() { }
export function burnAnnotations() { }
export function burnAnnotationsPage() { }
export function clearAnnotations() { }
export function clearAnnotationsPage() { }
export function clearAnnotationsSelection() { }
export function getAnnotationZoneID() { return []; }
export function getAnnotations() { return []; }
export function getAnnotationsType() { return []; }
export function getAnnotationsTypePage() { return []; }
export function initializeComponent() { }
export function loadAnnotations() { return []; }
export function protectAnnotations() { }
export function protectAnnotationsPage() { }
export function readByChunk() { }
export function redrawAnnotation() { }
export function redrawAnnotationsPage() { }
export function removeAnnotation() { }
export function saveAnnotations() { }
export function setAnnotationAdd() { }
export function setAnnotationType() { return 0; }
export function setDrawAnnotationsType() { }
export function setEnableInlineTextEdit() { }
export function setEnableSVGTooltips() { }
export function setImageAnnotations() { }
export function setSelectedAnnotation() { }
