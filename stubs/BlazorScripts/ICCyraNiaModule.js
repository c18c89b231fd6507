// Stand-in for the browser viewer's script module ICCyraNiaModule.js (served from the application root, as ImgBarCoder imports it), which is not in the tree (the viewer is a
// program of its own). It exports the functions the C# component invokes, so that the component
// renders and initialises in a host page without a script error. It draws nothing and holds no image:
// getters answer for an empty viewer (0, false, an empty list, or null).
export function EncodeBarcode() { }
export function EncodeBarcodeOutputCompression() { }
export function EncodeBarcodeOutputFormat() { }
export function EncodeBarcodeOutputType() { }
export function GetEncodedBarcode() { }
export function Initialize() { }
export function SetBackColor() { }
export function SetBarcodeHeight() { }
export function SetBarcodeType() { }
export function SetBarcodeValue() { }
export function SetBarcodeWidth() { }
export function SetForeColor() { }
export function SetHeaderValue() { }
export function SetShowFooter() { }
export function SetShowHeader() { }
export function getManufacturerCode() { }
