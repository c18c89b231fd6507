// Stand-in for the browser viewer's script module _content/CyraNia.Blazor.UI/imgbardecoder.js, which is not in the tree (the viewer is a
// program of its own). It exports the functions the C# component invokes, so that the component
// renders and initialises in a host page without a script error. It draws nothing and holds no image:
// getters answer for an empty viewer (0, false, an empty list, or null).
export function abortBarcodeRead() { }
export function init() { }
export function readBarcodes() { return []; }
export function setDecoderDistorted() { }
export function setDecoderEnableCheckDigit() { }
export function setDecoderImageBarcodeOrientations() { }
export function setDecoderImageBarcodePageType() { }
export function setDecoderImageBarcodeSearchMode() { }
export function setDecoderImageBarcodeTypes() { }
export function setDecoderImageSelection() { }
export function setDecoderSelectedPage() { }
export function setDecoderStopOnFirstResult() { }
