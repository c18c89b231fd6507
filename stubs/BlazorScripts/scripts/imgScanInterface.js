// Stand-in for the browser half of the scanner agent connection, _content/CyraNia.Blazor.UI/scripts/imgScanInterface.js,
// which is not in the tree. The real script talks over a WebSocket to a scanner agent on this machine;
// neither the agent nor that script is here, so this module has no connection: imgScanOpenConnection
// answers false, there are no sources, and nothing is ever scanned. It exports the functions ImgScan
// invokes, so that the component renders and initialises in a host page without a script error.
export function imgScanCloseConnection() { }
export function imgScanForceStop() { }
export function imgScanGetCMDDeviceSettings() { }
export function imgScanGetScanChunks() { }
export function imgScanGetScanners() { return []; }
export function imgScanGetTwainSettings() { }
export function imgScanGetVersion() { }
export function imgScanGetWIASettings() { }
export function imgScanInitialize() { }
export function imgScanOpenConnection() { return false; }
export function imgScanSetActiveSource() { return false; }
export function imgScanSetCMDDeviceSettings() { }
export function imgScanSetDeviceDriver() { }
export function imgScanSetReceivImageInChunks() { }
export function imgScanSetTwainSettings() { }
export function imgScanSetWIASettings() { }
export function imgScanTriggerScanner() { }
