using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;

using CyraNia.Blazor.ImgAnnotations;

namespace CyraNia.Blazor.UI
{
    /// <summary>
    /// Represents a class that provides specific functions that ImgAnnotations component Web API.
    /// </summary>
    [Description("CyraNia Image Annotations Component.")]
    public class ImgAnnotations : ComponentBase, IDisposable
    {
        [Inject]
        private IJSRuntime JSRuntime { get; set; }

        [Inject]
        private NavigationManager NavigationManager { get; set; }

        private IJSObjectReference _module;

        private bool _viewerLoaded = false;
        private bool _viewerInitiated = false;
        private AnnotationType _annotationType;
        private ICAnnotationObject _annotationObjectPreview;
        private ICAnnotationObject _selectedAnnotationObject;
        private string _icImageAnnotations = string.Empty;
        private ObjectsType _drawAnnotationsType;
        private bool _enableInlineTextEdit;
        private bool _enableSVGTooltips;
        private string _id;
        private string _imgEditComponent;

        /// <summary>
        /// Gets or sets the ImgAnnotations control ID.
        /// </summary>
        [Category("ImgAnnotations")]
        [Description("Gets or sets the ImgAnnotations control ID.")]
        [Parameter, DefaultValue("")]
        public string ID { get => _id; set => _id = value; }


        /// <summary>
        /// Gets or sets the ith edit component name.
        /// Note that this is an advanced feature, do not set it without the help of a developer.
        /// </summary>
        [Parameter]
        public string ImgEditComponent { get => _imgEditComponent; set => _imgEditComponent = value; }

        /// <summary>
        /// Enables the creation of annotation types by selection.
        /// </summary>
        [Description("Enables the creation of annotation types by selection.")]
        [Category("ImgAnnotations")]
        public AnnotationType EnableAnnotationType
        {
            get { return _annotationType; }

            set
            {
                // The call is started but not awaited, and its result is discarded. The backing
                // field is updated whether or not the module has loaded yet.
                if (_module != null)
                    _module.InvokeAsync<AnnotationType>("setAnnotationType", ID, value);

                _annotationType = value;
            }
        }

        /// <summary>
        /// Gets or sets the annotation object before an enable annotation type.
        /// </summary>
        [Description("Gets or sets the annotation object before an enable annotation type.")]
        [Category("ImgAnnotations")]
        public ICAnnotationObject AddAnnotationPreview
        {
            get { return _annotationObjectPreview; }

            set
            {
                // The value is serialized even when the module is not loaded yet, so a null value
                // is sent as the JSON text null once a module exists.
                string jsonString = JsonSerializer.Serialize(value);
                _module?.InvokeVoidAsync("setAnnotationAdd", ID, jsonString);
                _annotationObjectPreview = value;
            }
        }

        /// <summary>
        /// Gets or sets the selected annotation object.
        /// </summary>
        [Description("Gets or sets the selected annotation object.")]
        [Category("ImgAnnotations")]
        public ICAnnotationObject SelectedAnnotationObject
        {
            get { return _selectedAnnotationObject; }

            set
            {
                // Unlike the other setters, this one keeps the value only when the module is
                // loaded. Before the first render, an assignment is not stored at all.
                if (_module != null)
                {
                    string jsonString = JsonSerializer.Serialize(value);
                    // The call is started without being awaited, so the getter can return the new
                    // object before the viewer has shown the selection.
                    _module.InvokeVoidAsync("setSelectedAnnotation", ID, jsonString);
                    _selectedAnnotationObject = value;
                }
            }
        }

        /// <summary>
        ///  Gets or sets the actual image annotations definition XML value.
        /// </summary>
        [Category("ImgAnnotations")]
        [Description("Gets or sets the actual image annotations definition XML value.")]
        public string ICImageAnnotations
        {
            get { return _icImageAnnotations; }

            set
            {
                // The text is passed through as given, and the script interprets it as the
                // annotations definition XML.
                _module?.InvokeVoidAsync("setImageAnnotations", ID, value);
                _icImageAnnotations = value;
            }
        }

        /// <summary>
        /// Gets or sets the draw of annotation zones.
        /// </summary>
        [Description("Gets or sets the draw of annotation zones.")]
        [Category("ImgAnnotations")]
        public ObjectsType DrawAnnotationsType
        {
            get { return _drawAnnotationsType; }

            set
            {
                // All of these setters send the change to the script without awaiting it, then
                // store the value locally. Because of that, the getter reflects the request, not
                // confirmed viewer state.
                _module?.InvokeVoidAsync("setDrawAnnotationsType", ID, value);
                _drawAnnotationsType = value;
            }
        }

        /// <summary>
        /// Gets or sets the enable of the text annotation in line text edit.
        /// </summary>
        [Description("Gets or sets the enable of the text annotation in line text edit.")]
        [Category("ImgAnnotations")]
        public bool EnableInlineTextEdit
        {
            get => _enableInlineTextEdit;
            set
            {
                _module?.InvokeVoidAsync("setEnableInlineTextEdit", ID, value);
                _enableInlineTextEdit = value;
            }
        }

        /// <summary>
        /// Gets or sets the enable of the SVG tool tips title tag.
        /// </summary>
        [Category("ImgAnnotations")]
        [Description("Gets or sets the enable of the SVG tool tips title tag.")]
        public bool EnableSVGTooltips
        {
            get => _enableSVGTooltips;
            set
            {
                _module?.InvokeVoidAsync("setEnableSVGTooltips", ID, value);
                _enableSVGTooltips = value;
            }
        }

        /// <inheritdoc/>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The component emits no markup of its own. The viewer and its annotations are drawn
            // by the JavaScript module.
            builder.AddMarkupContent(0, "");
        }

        /// <inheritdoc/>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // The JavaScript module is imported only after the first render, because JS
                // interop is not available while the component is prerendering. Until this
                // completes, every setter and method below only stores its value or returns
                // without effect.
                _module = await JSRuntime.InvokeAsync<IJSObjectReference>("import", $"./_content/CyraNia.Blazor.UI/jsComponents/imgAnnotations.js");

                _viewerLoaded = true;
                // This is the second half of a two-way handshake with InitializeControl. If the
                // host asked for initialization before the module loaded, the request was only
                // remembered, and it is carried out here once loading has finished.
                if (_viewerInitiated)
                    await InitializeControl();
            }
        }


        #region JSInvokable functions

        /// <summary>
        /// AnnotationAdd method.
        /// </summary>
        /// <param name="e">image annotation object</param>
        [JSInvokable("AnnotationAdd")]
        public async void AnnotationAdd(ICAnnotationObject e)
        {
            // The chunks are reassembled before the selection is stored and OnAnnotationAddStarted
            // is raised. As a result, both the handlers and SelectedAnnotationObject see the
            // complete image data.
            await AttachEmbeddedImageChunk(e);

            // The object being added becomes the current selection, matching what the viewer shows
            // while the user draws it.
            _selectedAnnotationObject = e;
            await OnAnnotationAddStarted.InvokeAsync(new ICAnnotationsEventArgs() { AnnotationObject = e });
        }

        /// <summary>
        /// AnnotationAddCompleted method.
        /// </summary>
        /// <param name="e">image annotation object</param>
        [JSInvokable("AnnotationAddCompleted")]
        public async void AnnotationAddCompleted(ICAnnotationObject e)
        {
            _selectedAnnotationObject = e;
            await OnAnnotationAddCompleted.InvokeAsync(new ICAnnotationsEventArgs() { AnnotationObject = e });
        }

        /// <summary>
        /// AnnotationChanged method.
        /// </summary>
        /// <param name="e">image annotation object</param>
        [JSInvokable("AnnotationChanged")]
        public async void AnnotationChanged(ICAnnotationObject e)
        {
            _selectedAnnotationObject = e;

            await OnAnnotationChanged.InvokeAsync(new ICAnnotationsEventArgs() { AnnotationObject = e });
        }

        /// <summary>
        /// AnnotationSelected method.
        /// </summary>
        /// <param name="e">image annotation object</param>
        [JSInvokable("AnnotationSelected")]
        public async void AnnotationSelected(ICAnnotationObject e)
        {
            // A null selection from the script clears the stored selection without raising
            // OnAnnotationSelected. Handlers therefore see selections only, never deselections.
            _selectedAnnotationObject = e;
            if (e != null)
                await OnAnnotationSelected.InvokeAsync(new ICAnnotationsEventArgs() { AnnotationObject = e });
        }

        /// <summary>
        /// AnnotationDeleted method.
        /// </summary>
        /// <param name="e">image annotation object</param>
        [JSInvokable("AnnotationDeleted")]
        public async void AnnotationDeleted(ICAnnotationObject e)
        {
            // The stored selection is cleared, but the handlers still receive the deleted object
            // so they can tell which annotation was removed.
            _selectedAnnotationObject = null;
            await OnAnnotationDeleted.InvokeAsync(new ICAnnotationsEventArgs() { AnnotationObject = e });
        }

        /// <summary>
        /// AnnotationDoubleClick method.
        /// </summary>
        /// <param name="e">image annotation object</param>
        [JSInvokable("AnnotationDoubleClick")]
        public async void AnnotationDoubleClick(ICAnnotationObject e)
        {
            _selectedAnnotationObject = e;
            await OnAnnotationDoubleClick.InvokeAsync(new ICAnnotationsEventArgs() { AnnotationObject = e });
        }

        /// <summary>
        /// ErrorOccurred method.
        /// </summary>
        /// <param name="e">error event arguments</param>
        [JSInvokable("ErrorOccurred")]
        public async void ErrorOccurred(Models.ICErrorOccurredEventArgs e)
        {
            await OnErrorOccurred.InvokeAsync(e);
        }

        /// <summary>
        /// Reassembles a value that the JS side holds in numbered chunks. Chunk 0 is read first,
        /// and its TotalChunks decides how many further reads follow.
        /// </summary>
        async Task<string> ReadByChunk(string id)
        {
            StringBuilder sb = new StringBuilder();

            Models.ICChunkItem item = await _module.InvokeAsync<Models.ICChunkItem>("readByChunk", ID, id, 0);
            // If the script returns no item for chunk 0, the result is an empty string, not null.
            if (item != null)
            {
                sb.Append(item.Value);
                // The loop bound is exclusive, so chunks 1 through TotalChunks - 1 are read after
                // chunk 0. For example, TotalChunks = 3 gives three calls, for indexes 0, 1 and
                // 2, appended in that order.
                for (int i = 1; i < item.TotalChunks; i++)
                {
                    item = await _module.InvokeAsync<Models.ICChunkItem>("readByChunk", ID, id, i);
                    sb.Append(item.Value);
                }
            }
            return sb.ToString();
        }


        /// <summary>
        /// An embedded image too large for one interop message arrives as the marker prefix
        /// followed by a JSON chunk descriptor, instead of raw base64. This method replaces that
        /// descriptor with the full base64 text in place on e.
        /// </summary>
        async Task AttachEmbeddedImageChunk(ICAnnotationObject e)
        {
            if (!string.IsNullOrEmpty(e.EmbeddedImageBase64) && e.EmbeddedImageBase64.StartsWith("#%jcczk"))
            {
                // Only the marker text is removed. Everything after it must be JSON that maps onto
                // ICChunkItem.
                Models.ICChunkItem chunkItem = JsonSerializer.Deserialize<Models.ICChunkItem>(e.EmbeddedImageBase64.Replace("#%jcczk", ""));

                // With more than one chunk, the descriptor's own Value is the leading part of the
                // image. The chunks read by ID are appended after it.
                if (chunkItem != null && chunkItem.TotalChunks > 1)
                {
                    string value = await ReadByChunk(chunkItem.ID);
                    e.EmbeddedImageBase64 = chunkItem.Value + value;
                }
                else if (chunkItem != null && chunkItem.TotalChunks == 1 && chunkItem.Value != null && chunkItem.Value.Length > 0)
                    e.EmbeddedImageBase64 = chunkItem.Value;
            }
        }


        #endregion JSInvokable functions

        #region Events

        /// <summary>  The event is triggered when annotation add started. </summary>
        [Parameter] public EventCallback<ICAnnotationsEventArgs> OnAnnotationAddStarted { get; set; }
        /// <summary>  The event is triggered when annotation add completed. </summary>
        [Parameter] public EventCallback<ICAnnotationsEventArgs> OnAnnotationAddCompleted { get; set; }
        /// <summary>  The event is triggered when annotation changed. </summary>
        [Parameter] public EventCallback<ICAnnotationsEventArgs> OnAnnotationChanged { get; set; }
        /// <summary>  The event is triggered when annotation selected. </summary>
        [Parameter] public EventCallback<ICAnnotationsEventArgs> OnAnnotationSelected { get; set; }
        /// <summary>  The event is triggered when annotation deleted. </summary>
        [Parameter] public EventCallback<ICAnnotationsEventArgs> OnAnnotationDeleted { get; set; }
        /// <summary>  The event is triggered when annotation double click. </summary>
        [Parameter] public EventCallback<ICAnnotationsEventArgs> OnAnnotationDoubleClick { get; set; }
        /// <summary>  The event is triggered when error occurred. </summary>
        [Parameter] public EventCallback<Models.ICErrorOccurredEventArgs> OnErrorOccurred { get; set; }
        #endregion Events

        #region Methods

        /// <summary>
        /// Initialize the ImgAnnotations control and refresh it with the page. This method is usefull to add zones and objects within a viewerLoaded () callback.
        /// </summary>
        /// <returns>no return</returns>
        public async Task InitializeControl()
        {
            // Before the first render, the call is recorded in _viewerInitiated rather than
            // dropped. OnAfterRenderAsync then replays it, so hosts can call this method at any
            // time.
            if (!_viewerLoaded)
            {
                _viewerInitiated = true;
                return;
            }

            if (_module != null)
                await _module.InvokeVoidAsync("initializeComponent", DotNetObjectReference.Create(this), ID, ImgEditComponent);
        }

        /// <summary>
        /// Adds the image annotations text.
        /// </summary>
        /// <param name="textAnnotation">The annotation of a text object.</param>
        /// <returns>no return</returns>
        public async void AddNote(ICAnnotationObject textAnnotation)
        {
            if (_module != null)
            {
                string jsonString = JsonSerializer.Serialize(textAnnotation);
                // Each add method is async void, so callers cannot await it or observe interop
                // failures. The annotation is serialized to JSON, and the named script function
                // draws it on the current page.
                await _module.InvokeVoidAsync("addTextAnnotation", ID, jsonString);
            }
        }

        /// <summary>
        /// Adds the image annotations stamp on the current page.
        /// </summary>
        /// <param name="stampAnnotation">The annotation of a stamp object.</param>
        /// <returns>no return</returns>
        public async void AddStamp(ICAnnotationObject stampAnnotation)
        {
            if (_module != null)
            {
                string jsonString = JsonSerializer.Serialize(stampAnnotation);
                await _module.InvokeVoidAsync("addStampAnnotation", ID, jsonString);
            }
        }

        /// <summary>
        /// Adds the image annotations OCR zone on the current page.
        /// </summary>
        /// <param name="ocrZoneAnnotation">The annotation of a ocr zone object.</param>
        /// <returns>no return</returns>
        public async void AddOCRZone(ICAnnotationObject ocrZoneAnnotation)
        {
            if (_module != null)
            {
                string jsonString = JsonSerializer.Serialize(ocrZoneAnnotation);
                await _module.InvokeVoidAsync("addOCRZoneAnnotation", ID, jsonString);
            }
        }

        /// <summary>
        /// Adds the image annotations barcode zone on the current page.
        /// </summary>
        /// <param name="barcodeZoneAnnotation">The annotation of a barcode zone object.</param>
        /// <returns>no return</returns>
        public async void AddBarcodeZone(ICAnnotationObject barcodeZoneAnnotation)
        {
            if (_module != null)
            {
                string jsonString = JsonSerializer.Serialize(barcodeZoneAnnotation);
                await _module.InvokeVoidAsync("addBarcodeZoneAnnotation", ID, jsonString);
            }
        }

        /// <summary>
        /// Adds the image annotations zoom to zone on the current page.
        /// </summary>
        /// <param name="zoomToZoneAnnotation">The annotation of a zoom to zone object.</param>
        /// <returns>no return</returns>
        public async void AddZoomToZone(ICAnnotationObject zoomToZoneAnnotation)
        {
            if (_module != null)
            {
                string jsonString = JsonSerializer.Serialize(zoomToZoneAnnotation);
                await _module.InvokeVoidAsync("addZoomToZoneAnnotation", ID, jsonString);
            }
        }

        /// <summary>
        /// Adds the image annotations highlight on the current page.
        /// </summary>
        /// <param name="highlightAnnotation">The annotation of a highlight object.</param>
        /// <returns>no return</returns>
        public async void AddHighlight(ICAnnotationObject highlightAnnotation)
        {
            if (_module != null)
            {
                string jsonString = JsonSerializer.Serialize(highlightAnnotation);
                await _module.InvokeVoidAsync("addHighlightAnnotation", ID, jsonString);
            }
        }

        /// <summary>
        /// Adds the image annotations hide on the current page.
        /// </summary>
        /// <param name="hideAnnotation">The annotation of a hide object.</param>
        /// <returns>no return</returns>
        public async void AddHide(ICAnnotationObject hideAnnotation)
        {
            if (_module != null)
            {
                string jsonString = JsonSerializer.Serialize(hideAnnotation);
                await _module.InvokeVoidAsync("addHideAnnotation", ID, jsonString);
            }
        }

        /// <summary>
        /// Adds the image annotations ellipse on the current page.
        /// </summary>
        /// <param name="ellipseAnnotation">The annotation of an ellipse object.</param>
        /// <returns>no return</returns>
        public async void AddEllipse(ICAnnotationObject ellipseAnnotation)
        {
            if (_module != null)
            {
                string jsonString = JsonSerializer.Serialize(ellipseAnnotation);
                await _module.InvokeVoidAsync("addEllipseAnnotation", ID, jsonString);
            }
        }

        /// <summary>
        /// Adds the image annotations embedded image on the current page.
        /// </summary>
        /// <param name="embeddedImageAnnotation">The annotation of a embedded image object.</param>
        /// <returns>no return</returns>
        public async void AddEmbeddedImage(ICAnnotationObject embeddedImageAnnotation)
        {
            if (_module != null)
            {
                string jsonString = JsonSerializer.Serialize(embeddedImageAnnotation);
                await _module.InvokeVoidAsync("addEmbeddedImageAnnotation", ID, jsonString);
            }
        }

        /// <summary>
        /// Adds the image annotations line on the current page.
        /// </summary>
        /// <param name="lineAnnotation">The annotation of a line object.</param>
        /// <returns>no return</returns>
        public async void AddLine(ICAnnotationObject lineAnnotation)
        {
            if (_module != null)
            {
                string jsonString = JsonSerializer.Serialize(lineAnnotation);
                await _module.InvokeVoidAsync("addLineAnnotation", ID, jsonString);
            }
        }

        /// <summary>
        /// Adds the image annotations arrow on the current page.
        /// </summary>
        /// <param name="arrowAnnotation">The annotation of an arrow object.</param>
        /// <returns>no return</returns>
        public async void AddArrow(ICAnnotationObject arrowAnnotation)
        {
            if (_module != null)
            {
                string jsonString = JsonSerializer.Serialize(arrowAnnotation);
                await _module.InvokeVoidAsync("addArrowAnnotation", ID, jsonString);
            }
        }

        /// <summary>
        /// Redraw an inidividual image annotation on the current page.
        /// </summary>
        /// <param name="annotationObject">The annotation object.</param>
        /// <returns>no return</returns>
        public async void RedrawAnnotation(ICAnnotationObject annotationObject)
        {
            if (_module != null)
            {
                string jsonString = JsonSerializer.Serialize(annotationObject);
                await _module.InvokeVoidAsync("redrawAnnotation", ID, jsonString);
            }
        }

        /// <summary>
        /// Redraw the image annotations of a page.
        /// </summary>
        /// <param name="pageIndex">The page index, if zero actual is applied.</param>
        /// <returns>no return</returns>
        public async void RedrawAnnotations(int pageIndex)
        {
            // The page index is passed through unchanged, and its meaning, including zero, is
            // decided by the script.
            if (_module != null)
                await _module.InvokeVoidAsync("redrawAnnotationsPage", ID, pageIndex);
        }

        /// <summary>
        /// Removes an individual image annotation.
        /// </summary>
        /// <param name="annotationObject">The annotation object.</param>
        /// <returns>no return</returns>
        public async void RemoveAnnotation(ICAnnotationObject annotationObject)
        {
            if (_module != null)
            {
                string jsonString = JsonSerializer.Serialize(annotationObject);
                await _module.InvokeVoidAsync("removeAnnotation", ID, jsonString);
            }
        }

        /// <summary>
        /// Clear all the image annotations.
        /// </summary>
        /// <returns>no return</returns>
        public async void ClearAnnotations()
        {
            if (_module != null)
                await _module.InvokeVoidAsync("clearAnnotations", ID);
        }

        /// <summary>
        /// Clear page annotations.
        /// </summary>
        /// <param name="pageIndex">The page index, if zero actual is applied.</param>
        /// <returns>no return</returns>
        public async void ClearAnnotations(int pageIndex)
        {
            if (_module != null)
                await _module.InvokeVoidAsync("clearAnnotationsPage", ID, pageIndex);
        }

        /// <summary>
        /// Clear selected image annotations.
        /// </summary>
        /// <returns>no return</returns>
        public async void ClearAnnotationsSelection()
        {
            if (_module != null)
                await _module.InvokeVoidAsync("clearAnnotationsSelection", ID);
        }

        /// <summary>
        /// Protect all the document image annotations.
        /// </summary>
        /// <param name="isProtected">The annotations is protected.</param>
        /// <returns>no return</returns>
        public async void ProtectAnnotations(bool isProtected)
        {
            if (_module != null)
                await _module.InvokeVoidAsync("protectAnnotations", ID, isProtected);
        }

        /// <summary>
        /// Protect page annotations.
        /// </summary>
        /// <param name="pageIndex">The page index, if zero actual is applied.</param>
        /// <param name="isProtected">The annotations is protected.</param>
        /// <returns>no return</returns>
        public async void ProtectAnnotations(int pageIndex, bool isProtected)
        {
            // This overload affects a single page, while the one above affects the whole document.
            if (_module != null)
                await _module.InvokeVoidAsync("protectAnnotationsPage", ID, pageIndex, isProtected);
        }

        /// <summary>
        /// Get all the image annotations zones from a document page.
        /// </summary>
        /// <param name="pageIndex">The page index, if zero returns all.</param>
        /// <returns>List that contains the image annotations properties.</returns>
        public async Task<List<ICAnnotationObject>> GetAnnotations(int pageIndex)
        {
            // Null is returned when the module has not loaded, which callers can tell apart from
            // an empty list meaning no annotations were found.
            if (_module != null)
                return await _module.InvokeAsync<List<ICAnnotationObject>>("getAnnotations", ID, pageIndex);
            return null;
        }

        /// <summary>
        /// Get all the image annotations zones from a document page.
        /// </summary>
        /// <param name="annotationsType">Gets or sets the annotations type only.</param>
        /// <returns>List that contains the image annotations properties.</returns>
        public async Task<List<ICAnnotationObject>> GetAnnotations(AnnotationType annotationsType)
        {
            if (_module != null)
                return await _module.InvokeAsync<List<ICAnnotationObject>>("getAnnotationsType", ID, annotationsType);
            return null;
        }

        /// <summary>
        /// Get all the image annotations zones from a document page.
        /// </summary>
        /// <param name="annotationsType">Gets or sets the annotations type only.</param>
        /// <param name="pageIndex">The page index, if zero returns all.</param>
        /// <returns>List that contains the image annotations properties.</returns>
        public async Task<List<ICAnnotationObject>> GetAnnotations(AnnotationType annotationsType, int pageIndex)
        {
            if (_module != null)
                return await _module.InvokeAsync<List<ICAnnotationObject>>("getAnnotationsTypePage", ID, annotationsType, pageIndex);
            return null;
        }

        /// <summary>
        /// Get a image annotation zone from a document page.
        /// </summary>
        /// <param name="zoneID">The zone ID.</param>
        /// <returns>List that contains a image annotation properties.</returns>
        public async Task<List<ICAnnotationObject>> GetAnnotation(int zoneID)
        {
            // The script answers with a list even for a single zone ID.
            if (_module != null)
                return await _module.InvokeAsync<List<ICAnnotationObject>>("getAnnotationZoneID", ID, zoneID);
            return null;
        }

        /// <summary>
        /// Burn all the image annotations into the viewer.
        /// </summary>
        /// <returns>no return</returns>
        public async void BurnAnnotations()
        {
            if (_module != null)
                await _module.InvokeVoidAsync("burnAnnotations", ID);
        }

        /// <summary>
        /// Burn page image annotations into the viewer.
        /// </summary>
        /// <param name="pageIndex">The page index, if zero actual is applied.</param>
        /// <returns>no return</returns>
        public async void BurnAnnotations(int pageIndex)
        {
            if (_module != null)
                await _module.InvokeVoidAsync("burnAnnotationsPage", ID, pageIndex);
        }

        /// <summary>
        /// Load all the image annotations zones from an XML string.
        /// </summary>
        /// <param name="imageAnnotation">A string value as XML that contains all the image annotations.</param>
        /// <returns>no return</returns>
        public async void LoadAnnotations(string imageAnnotation)
        {
            // The list the script returns is discarded. Use GetAnnotations to read the loaded
            // objects.
            if (_module != null)
                await _module.InvokeAsync<List<ICAnnotationObject>>("loadAnnotations", ID, imageAnnotation);
        }

        /// <summary>
        /// Save and get all the image annotations zones within an XML string value.
        /// </summary>
        /// <param name="annotationsType">Gets or sets the annotations type only.</param>
        /// <param name="filename">Gets or sets the filename to reference in the XML.</param>
        /// <returns>task of string that contains the image annotations as XML.</returns>
        public async Task<string> SaveAnnotations(ObjectsType annotationsType, string filename)
        {
            // Null means the module was not loaded and nothing was saved.
            if (_module != null)
                return await _module.InvokeAsync<string>("saveAnnotations", ID, annotationsType, filename);
            return null;
        }


        /// <summary>
        /// The control close method.
        /// </summary>
        /// <returns>no return</returns>
        public void Close()
        {
            ClearComponent();
        }

        /// <summary>
        /// The backing fields are reset directly rather than through the setters. Nothing is sent
        /// to the script, so the viewer keeps its current state while the getters report the
        /// defaults.
        /// </summary>
        void ClearComponent()
        {
            _annotationType = AnnotationType.None;
            _annotationObjectPreview = null;
            _selectedAnnotationObject = null;
            _icImageAnnotations = string.Empty;
            // The default draw type is All, while the annotation type default is None.
            _drawAnnotationsType = ObjectsType.All;
            _enableInlineTextEdit = false;
            _enableSVGTooltips = false;
        }

        /// <summary>
        /// Dispose of the object.
        /// </summary>
        public async void Dispose()
        {
            // Suppressing finalization is the only action taken here.
            GC.SuppressFinalize(this);
        }
        #endregion Methods
    }
}
