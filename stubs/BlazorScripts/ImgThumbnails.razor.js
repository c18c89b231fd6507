// Stand-in for the browser viewer's script module _content/CyraNia.Blazor.UI/ImgThumbnails.razor.js, which is not in the tree (the viewer is a
// program of its own). It exports the functions the C# component invokes, so that the component
// renders and initialises in a host page without a script error. It draws nothing and holds no image:
// getters answer for an empty viewer (0, false, an empty list, or null); the thumbnail objects come, as
// the C# reads them, as a chunk item of one chunk whose value is the empty list.
export function ic_It_GetChunkItemData() { }
export function ic_It_PageRefresh() { }
export function ic_It_Refresh() { }
export function ic_It_applyObjectValues() { }
export function ic_It_captionColor() { }
export function ic_It_captionFont() { }
export function ic_It_captionStartNumber() { }
export function ic_It_defaultThumbnailCaption() { }
export function ic_It_drawAnnotations() { }
export function ic_It_drawDropShadow() { }
export function ic_It_enableControlDrag() { }
export function ic_It_getObjects() { return { ID: "", Value: "[]", State: 0, Offset: 0, TotalChunks: 1 }; }
export function ic_It_highlightColor() { }
export function ic_It_rearangeThumbnails() { }
export function ic_It_scrollPos() { }
export function ic_It_selectThumbnail() { }
export function ic_It_selectionBorderColor() { }
export function ic_It_selectionBorderThickness() { }
export function ic_It_selections() { return []; }
export function ic_It_setDotnetObject() { }
export function ic_It_showCaptionNumbers() { }
export function ic_It_thumbnailBackground() { }
export function ic_It_thumbnailBorderColor() { }
export function ic_It_thumbnailSize() { }
export function ic_It_thumbnailsMaxRows() { }
export function ic_It_thumbnailsOrientation() { }
export function ic_It_uiChanges() { }
