#nullable enable
using CyraNia.Blazor.Utilities;
using CyraNia.Blazor.ImgThumbnails;
using CyraNia.Blazor.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using System.Drawing;

namespace CyraNia.Blazor.UI
{
    /// <summary>
    /// Defines the <see cref="ImgThumbnails" />
    /// </summary>
    [Description("CyraNia Image Thumbnails Component.")]
    public class ImgThumbnails : ComponentBase, IAsyncDisposable
    {
        /// <summary>
        /// Gets or sets the JavaScript
        /// </summary>
        [Inject] IJSRuntime JavaScript { get; set; } = default!;

        /// <summary>
        /// Gets or sets the NavigationManager
        /// </summary>
        [Inject] NavigationManager NavigationManager { get; set; } = default!;

        /// <summary>
        /// Gets or sets the JavaScript module.
        /// </summary>
        private IJSObjectReference? JavaScriptModule { get; set; }

        /// <summary>
        /// Defines the isInitialize
        /// </summary>
        private bool isInitialize = false;

        /// <summary>
        /// Defines the isRenderComplete
        /// </summary>
        private bool isRenderComplete = false;

        /// <summary>
        /// Defines the thumbnailIndex
        /// </summary>
        private int thumbnailIndex = 0;

        /// <summary>
        /// Defines the multyThumbs
        /// </summary>
        private bool multyThumbs = true;

        /// <summary>
        /// Defines the thumbnailIndexs
        /// </summary>
        private List<int>? thumbnailIndexs;

        /// <summary>
        /// Defines the defaultThumbnailCaption
        /// </summary>
        private string? defaultThumbnailCaption = string.Empty;

        /// <summary>
        /// Defines the showCaptionNumbers
        /// </summary>
        private bool showCaptionNumbers = true;

        /// <summary>
        /// Defines the captionStartNumber
        /// </summary>
        private int captionStartNumber = 0;

        /// <summary>
        /// Defines the thumbnailsCount
        /// </summary>
        private int thumbnailsCount = 0;

        /// <summary>
        /// Defines the thumbnailObjects
        /// </summary>
        private List<ICThumbnailObject>? thumbnailObjects;

        /// <summary>
        /// Defines the thumbnailSize
        /// </summary>
        private ICSize thumbnailSize = new ICSize(100, 150);

        /// <summary>
        /// Defines the displayLayout
        /// </summary>
        private DisplayLayout displayLayout = DisplayLayout.Auto;

        /// <summary>
        /// Defines the maxRows
        /// </summary>
        private int maxRows = 0;

        /// <summary>
        /// Defines the selectionBorderColor
        /// </summary>
        private ICColor? selectionBorderColor = new ICColor().FromColor(Color.Black);

        /// <summary>
        /// Defines the borderColor
        /// </summary>
        private ICColor? borderColor = new ICColor().FromColor(Color.Black);

        /// <summary>
        /// Defines the bgColor
        /// </summary>
        private ICColor? bgColor = new ICColor().FromColor(Color.LightGray);

        /// <summary>
        /// Defines the selectionBorderThickness
        /// </summary>
        private int selectionBorderThickness = 5;

        /// <summary>
        /// Defines the highlightColor
        /// </summary>
        private ICColor? highlightColor = new ICColor().FromColor(Color.White);

        /// <summary>
        /// Defines the captionColor
        /// </summary>
        private ICColor? captionColor = new ICColor().FromColor(Color.Black);

        /// <summary>
        /// Defines the captionFont
        /// </summary>
        private ICFont? captionFont = new ICFont();

        /// <summary>
        /// Defines the drawDropShadow
        /// </summary>
        private bool drawDropShadow = false;

        /// <summary>
        /// Defines the enableControlDrag ( To enable / disable the ImgThumbnails : API draggable functions )
        /// </summary>
        private bool enableControlDrag = true;

        /// <summary>
        /// Gets or sets the OnThumbnailLoaded
        /// </summary>
        [Parameter]
        public EventCallback<ICThumbnailsEventArgs> OnThumbnailLoaded { get; set; }

        /// <summary>
        /// Gets or sets the OnThumbnailSelected
        /// </summary>
        [Parameter]
        public EventCallback<ICThumbnailsEventArgs> OnThumbnailSelected { get; set; }

        /// <summary>
        /// Gets or sets the OnThumbnailDragStarted
        /// </summary>
        [Parameter]
        public EventCallback<ICThumbnailsEventArgs> OnThumbnailDragStarted { get; set; }

        /// <summary>
        /// Gets or sets the OnThumbnailDragFinished
        /// </summary>
        [Parameter]
        public EventCallback<ICThumbnailsEventArgs> OnThumbnailDragFinished { get; set; }

        /// <summary>
        /// Gets or sets the OnThumbnailClicked
        /// </summary>
        [Parameter]
        public EventCallback<ICThumbnailsEventArgs> OnThumbnailClicked { get; set; }

        /// <summary>
        /// Gets or sets the OnThumbnailDoubleClicked
        /// </summary>
        [Parameter]
        public EventCallback<ICThumbnailsEventArgs> OnThumbnailDoubleClicked { get; set; }

        /// <summary>
        /// Gets or sets the OnRequestStarted
        /// </summary>
        [Parameter]
        public EventCallback<EventArgs> OnRequestStarted { get; set; }

        /// <summary>
        /// Gets or sets the OnRequestFinished
        /// </summary>
        [Parameter]
        public EventCallback<EventArgs> OnRequestFinished { get; set; }

        /// <summary>
        /// Gets or sets the OnErrorOccurred
        /// </summary>
        [Parameter]
        public EventCallback<ICErrorOccurredEventArgs> OnErrorOccurred { get; set; }

        /// <summary>
        /// Gets or sets the control id
        /// </summary>
        [Description("Gets or sets the ImgThumbnails control ID.")]
        [Parameter]
        [DefaultValue("")]
        [Category("ImgThumbnails")]
        public string? ID { get; set; }

        /// <summary>
        /// Gets or sets the style
        /// </summary>
        [DefaultValue("")]
        [Parameter]
        [Description("Gets or sets the ImgThumbnails control style.")]
        [Category("ImgThumbnails")]
        public string? Style { get; set; }

        /// <summary>
        /// Gets or sets the Css
        /// </summary>
        [Parameter]
        [DefaultValue("")]
        [Description("Gets or sets the ImgThumbnails control Css.")]
        [Category("ImgThumbnails")]
        public string Css { get; set; }

        /// <summary>
        /// Gets or sets the ImgEditComponent ( To add the ImgEdit.razor to implement in the child component )
        /// </summary>
        [Parameter]
        [Description("Gets or sets the ImgEdit container component.")]
        [Category("ImgThumbnails")]
        public string? ImgEditComponent { get; set; } = null;

        /// <summary>
        /// Gets or sets the license
        /// </summary>
        [Parameter]
        [Description("Gets or sets the license value.")]
        [DefaultValue("")]
        [Category("ImgThumbnails")]
        public string? License { get; set; }

        /// <summary>
        /// Gets or sets the selected image thumbnail index position.
        /// </summary>
        [Category("ImgThumbnails")]
        [DefaultValue(0)]
        [Description("Gets or sets the selected index position of the selected image thumbnail.")]
        public int SelectedThumbnail
        {
            // This getter returns the last index that was set or reported by a ThumbnailSelected
            // callback.
            get { return thumbnailIndex; }
            set
            {
                // The value is forwarded to the script only once the module is loaded. Before
                // that, only the field is stored, and InitializeControl sends it later.
                if (JavaScriptModule != null)
                    JavaScriptModule.InvokeVoidAsync("ic_It_selectThumbnail", new object[] { ID, value });
                thumbnailIndex = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [draw annotations on thumbnail].
        /// </summary>
        /// <value><c>true</c> if [draw annotations on image thumbnail]; otherwise, <c>false</c>.</value>
        [Description("Gets or sets the draw annotations on image thumbnail value.")]
        [Category("ImgThumbnails")]
        public bool DrawAnnotations
        {
            // This value is stored in multyThumbs and sent to the script as the draw-annotations
            // flag.
            get { return multyThumbs; }
            set
            {
                if (JavaScriptModule != null)
                    JavaScriptModule.InvokeVoidAsync("ic_It_drawAnnotations", new object[] { ID, value });
                multyThumbs = value;
            }
        }

        /// <summary>
        /// Gets or sets the collection of the selected image thumbnails index positions.
        /// </summary>
        [Category("ImgThumbnails")]
        [Description("Gets the collection of the selected image thumbnails index positions.")]
        public List<int>? SelectedThumbnails
        {
            // This list is null until a thumbnail click fetches the selections from the script.
            // Close sets it back to null.
            get { return thumbnailIndexs; }
        }

        /// <summary>
        /// Gets or sets the image thumbnails default caption text.
        /// </summary>
        [DefaultValue("")]
        [Category("ImgThumbnails")]
        [Description("Gets or sets the image thumbnails default caption text.")]
        public string? DefaultThumbnailCaption
        {
            get { return defaultThumbnailCaption; }
            set
            {
                if (JavaScriptModule != null)
                    JavaScriptModule.InvokeVoidAsync("ic_It_defaultThumbnailCaption", new object[] { ID, value });
                defaultThumbnailCaption = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether show caption numbers.
        /// </summary>
        [Description("Gets or sets the display of the caption numbers.")]
        [Category("ImgThumbnails")]
        [DefaultValue(true)]
        public bool ShowCaptionNumbers
        {
            get { return showCaptionNumbers; }
            set
            {
                if (JavaScriptModule != null)
                    JavaScriptModule.InvokeVoidAsync("ic_It_showCaptionNumbers", new object[] { ID, value });
                showCaptionNumbers = value;
            }
        }

        /// <summary>
        /// Gets or sets the caption start number.
        /// </summary>
        [Category("ImgThumbnails")]
        [Description("Gets or sets the image thumbnails starting caption number.")]
        [DefaultValue(0)]
        public int CaptionStartNumber
        {
            get { return captionStartNumber; }
            set
            {
                if (JavaScriptModule != null)
                    JavaScriptModule.InvokeVoidAsync("ic_It_captionStartNumber", new object[] { ID, value });
                captionStartNumber = value;
            }
        }

        /// <summary>
        /// Gets the thumbnails count.
        /// </summary>
        [Description("Gets the number of thumbnails of the loaded image.")]
        [DefaultValue(0)]
        [Category("ImgThumbnails")]
        public int ThumbnailsCount
        {
            // ThumbnailsCount is only read here and starts at 0. Close sets it back to 0.
            get { return thumbnailsCount; }
        }

        /// <summary>
        /// Gets or sets thumbnails size.
        /// </summary>
        [Category("ImgThumbnails")]
        [Description("Gets or sets the thumbnails size.")]
        public ICSize ThumbnailSize
        {
            get { return thumbnailSize; }
            set
            {
                // The size is serialized on every set, even when the module is not loaded yet and
                // the string is not used.
                var serializedThumbnailSize = System.Text.Json.JsonSerializer.Serialize(value);
                if (JavaScriptModule != null)
                    JavaScriptModule.InvokeVoidAsync("ic_It_thumbnailSize", new object[] { ID, serializedThumbnailSize });
                thumbnailSize = value;
            }
        }

        /// <summary>
        /// Gets or sets the thumbnails display layout orientation.
        /// </summary>
        [Category("ImgThumbnails")]
        [Description("Gets or sets the thumbnails display layout orientation.")]
        [DefaultValue(DisplayLayout.Auto)]
        public DisplayLayout ThumbnailsOrientation
        {
            get { return displayLayout; }
            set
            {
                if (JavaScriptModule != null)
                    JavaScriptModule.InvokeVoidAsync("ic_It_thumbnailsOrientation", new object[] { ID, value });
                displayLayout = value;
            }
        }

        /// <summary>
        /// Gets the thumbnails objects collection.
        /// </summary>
        [Browsable(false)]
        [Description("Gets the thumbnails objects collection.")]
        [Category("ImgThumbnails")]
        public List<ICThumbnailObject>? ImageThumbnailObjects
        {
            // ImageThumbnailObjects holds a cached field, which Close resets to null.
            // GetImageThumbnailObjects fetches a fresh list from the script instead.
            get { return thumbnailObjects; }
        }

        /// <summary>
        /// Gets or sets the maximum number of thumbnails columns or rows.
        /// </summary>
        [Category("ImgThumbnails")]
        [DefaultValue(0)]
        [Description("Gets or sets the maximum number of thumbnails columns or rows.")]
        public int ThumbnailsMaxRows
        {
            get { return maxRows; }
            set
            {
                if (JavaScriptModule != null)
                    JavaScriptModule.InvokeVoidAsync("ic_It_thumbnailsMaxRows", new object[] { ID, value });
                maxRows = value;
            }
        }

        /// <summary>
        /// Defines the selectionBorderColor.
        /// </summary>
        [Category("ImgThumbnails Appearance")]
        [Description("Gets or sets the thumbnails selection border color.")]
        public ICColor? ThumbnailSelectionBorderColor
        {
            get { return selectionBorderColor; }
            set
            {
                if (JavaScriptModule != null)
                {
                    // For the colour and font properties, serialization happens only when the
                    // module exists. Before that, the object itself is kept and serialized during
                    // InitializeControl.
                    var serializedObject = System.Text.Json.JsonSerializer.Serialize(value);
                    JavaScriptModule.InvokeVoidAsync("ic_It_selectionBorderColor", new object[] { ID, serializedObject });
                }
                selectionBorderColor = value;
            }
        }

        /// <summary>
        /// Gets or sets the thumbnail border color.
        /// </summary>
        [Description("Gets or sets the thumbnails border color.")]
        [Category("ImgThumbnails Appearance")]
        public ICColor? ThumbnailBorderColor
        {
            get { return borderColor; }
            set
            {
                if (JavaScriptModule != null)
                {
                    var serializedObject = System.Text.Json.JsonSerializer.Serialize(value);
                    JavaScriptModule.InvokeVoidAsync("ic_It_thumbnailBorderColor", new object[] { ID, serializedObject });
                }
                borderColor = value;
            }
        }

        /// <summary>
        /// Gets or sets the thumbnail background color.
        /// </summary>
        [Category("ImgThumbnails Appearance")]
        [Description("Gets or sets the thumbnails background color.")]
        public ICColor? ThumbnailBackground
        {
            get { return bgColor; }
            set
            {
                if (JavaScriptModule != null)
                {
                    var serializedObject = System.Text.Json.JsonSerializer.Serialize(value);
                    JavaScriptModule.InvokeVoidAsync("ic_It_thumbnailBackground", new object[] { ID, serializedObject });
                }
                bgColor = value;
            }
        }

        /// <summary>
        /// Gets or sets the thumbnail selection border thickness.
        /// </summary>
        [Category("ImgThumbnails Appearance")]
        [Description("Gets or sets the thumbnails selection thickness..")]
        public int ThumbnailSelectionThickness
        {
            get { return selectionBorderThickness; }
            set
            {
                if (JavaScriptModule != null)
                    JavaScriptModule.InvokeVoidAsync("ic_It_selectionBorderThickness", new object[] { ID, value });
                selectionBorderThickness = value;
            }
        }

        /// <summary>
        /// Gets or sets the thumbnail highlight color.
        /// </summary>
        [Category("ImgThumbnails Appearance")]
        [Description("Gets or sets the thumbnails highlight color.")]
        public ICColor? ThumbnailHighlightColor
        {
            get { return highlightColor; }
            set
            {
                if (JavaScriptModule != null)
                {
                    var serializedObject = System.Text.Json.JsonSerializer.Serialize(value);
                    JavaScriptModule.InvokeVoidAsync("ic_It_highlightColor", new object[] { ID, serializedObject });
                }
                highlightColor = value;
            }
        }

        /// <summary>
        /// Gets or sets the thumbnail caption color.
        /// </summary>
        [Description("Gets or sets the thumbnails caption foreground.")]
        [Category("ImgThumbnails Appearance")]
        public ICColor? ThumbnailCaptionForeground
        {
            get { return captionColor; }
            set
            {
                if (JavaScriptModule != null)
                {
                    var serializedObject = System.Text.Json.JsonSerializer.Serialize(value);
                    JavaScriptModule.InvokeVoidAsync("ic_It_captionColor", new object[] { ID, serializedObject });
                }
                captionColor = value;
            }
        }

        /// <summary>
        ///Gets or sets the thumbnails caption font.
        /// </summary>
        [Description("Gets or sets the thumbnails caption font.")]
        [Category("ImgThumbnails Appearance")]
        public ICFont? ThumbnailCaptionFont
        {
            get { return captionFont; }
            set
            {
                if (JavaScriptModule != null)
                {
                    var serializedObject = System.Text.Json.JsonSerializer.Serialize(value);
                    JavaScriptModule.InvokeVoidAsync("ic_It_captionFont", new object[] { ID, serializedObject });
                }
                captionFont = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether draw drop shadow.
        /// </summary>
        [Description("Gets or sets the draw drop shadow value.")]
        [DefaultValue(false)]
        [Category("ImgThumbnails Appearance")]
        public bool DrawDropShadow
        {
            get { return drawDropShadow; }
            set
            {
                if (JavaScriptModule != null)
                    JavaScriptModule.InvokeVoidAsync("ic_It_drawDropShadow", new object[] { ID, value });
                drawDropShadow = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the thumbnails can be dragged.
        /// </summary>
        [Description("Gets or sets the image thumbnails starting caption number.")]
        [DefaultValue(0)]
        [Category("ImgThumbnails")]
        public bool EnableControlDrag
        {
            get { return enableControlDrag; }
            set
            {
                if (JavaScriptModule != null)
                    JavaScriptModule.InvokeVoidAsync("ic_It_enableControlDrag", new object[] { ID, value });
                enableControlDrag = value;
            }
        }

        /// <summary>
        /// Defines the <see cref="SessionRequest"/>
        /// </summary>
        /// <param name="id">The id of chunk item.</param>
        /// <returns>The <see cref="Task{string}"/></returns>
        private async Task<string?> SessionRequest(string? id)
        {
            StringBuilder? chunkData = new StringBuilder();
            // Data from the script side arrives in numbered chunks. Chunk 0 is always fetched
            // first, and its TotalChunks value says how many further requests follow.
            var chcunkItem = await JavaScriptModule!.InvokeAsync<ICChunkItem>("ic_It_GetChunkItemData", ID, id, 0);

            chunkData.Append(chcunkItem?.Value);

            // The loop runs from 1 to TotalChunks - 1. With TotalChunks = 3 the script is asked
            // for chunks 0, 1 and 2, which is three calls in all, appended in that order.
            // If chunk 0 comes back null, the lifted comparison with null is false and the loop
            // does not run.
            for (int i = 1; i < chcunkItem?.TotalChunks; i++)
            {
                chcunkItem = await JavaScriptModule!.InvokeAsync<ICChunkItem>("ic_It_GetChunkItemData", ID, id, i);
                chunkData.Append(chcunkItem.Value);
            }

            // The result is the plain concatenation of every chunk's Value, in index order. A null
            // Value adds nothing.
            return chunkData.ToString();
        }

        /// <summary>
        /// Process the item ThumbnailSource.
        /// </summary>
        /// <param name="e"> The ICThumbnailObject.</param>
        private async Task SessionRequestSection(ICThumbnailObject e)
        {
            // Process the ThumbnailSource
            if (!string.IsNullOrEmpty(e.ThumbnailSource) && e.ThumbnailSource!.StartsWith("[ICRequest]"))
            {
                // A source that begins with the "[ICRequest]" marker carries a serialized chunk
                // descriptor instead of image data. The marker is removed before the descriptor is
                // deserialized.
                var chunkItem = JsonSerializer.Deserialize<ICChunkItem>(e.ThumbnailSource.Replace("[ICRequest]", ""));
                if (null != chunkItem && chunkItem.TotalChunks > 1)
                {
                    // For multi-chunk sources, the descriptor's own Value is placed in front of
                    // everything SessionRequest gathers by ID.
                    var source = await SessionRequest(chunkItem.ID);
                    e.ThumbnailSource = $"{chunkItem.Value}{source}";
                }
                else if (null != chunkItem && chunkItem.TotalChunks == 1 && chunkItem.Value != null && chunkItem.Value.Length > 0)
                {
                    // A single chunk with a non-empty Value replaces the source directly. In every
                    // other case, such as zero chunks, an empty value or a null descriptor,
                    // ThumbnailSource stays exactly as it was received.
                    e.ThumbnailSource = chunkItem.Value;
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ImgThumbnails"/> class.
        /// </summary>
        public ImgThumbnails()
        {
            // The shared serializer options are registered in the constructor. They are therefore
            // in place before any setter or initialization step serializes a value.
            JsonHelpers.AddJsonSerializerOptions();
        }

        /// <summary>
        /// Sets to default values.
        /// </summary>
        private void Default()
        {
            // Default must match the field initializers above. Close depends on it to return every
            // property to its starting value.
            thumbnailIndex = 0;
            multyThumbs = true;
            thumbnailIndexs = null;
            defaultThumbnailCaption = string.Empty;
            showCaptionNumbers = true;
            captionStartNumber = 0;
            thumbnailsCount = 0;
            thumbnailObjects = null;
            thumbnailSize = new ICSize(100, 150);
            displayLayout = DisplayLayout.Auto;
            maxRows = 0;
            selectionBorderColor = new ICColor().FromColor(Color.Black);
            borderColor = new ICColor().FromColor(Color.Black);
            bgColor = new ICColor().FromColor(Color.LightGray);
            selectionBorderThickness = 5;
            highlightColor = new ICColor().FromColor(Color.White);
            captionColor = new ICColor().FromColor(Color.Black);
            captionFont = new ICFont();
            drawDropShadow = false;
            enableControlDrag = true;
        }

        #region Methods

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Load the ImgThumbnails.razor.js module
                JavaScriptModule = await JavaScript!.InvokeAsync<IJSObjectReference>(
                   "import", "./_content/CyraNia.Blazor.UI/ImgThumbnails.razor.js");

                // Sets the var check to allow the initialization of the control to avoid the double loading problem 
                isInitialize = true;

                // When the first render finishes after InitializeControl has already been called,
                // this is the point where initialization actually runs. The two flags form a
                // handshake: whichever of this method and InitializeControl comes second does the
                // work, so the control is set up exactly once and never before the module is
                // imported.
                if (isRenderComplete)
                    await InitializeControl();
            }
        }

        /// <summary>
        /// The ThumbnailLoaded
        /// </summary>
        /// <param name="e">The e<see cref="ICThumbnailObject"/></param>
        [JSInvokable]
        public async void ThumbnailLoaded(ICThumbnailObject e)
        {
            // Every thumbnail event resolves a chunked "[ICRequest]" source into the full data
            // before the host handler runs. The handler therefore always sees the assembled
            // source.
            await SessionRequestSection(e);
            await OnThumbnailLoaded.InvokeAsync(new ICThumbnailsEventArgs() { ThumbnailObject = e });
        }

        /// <summary>
        /// The ThumbnailSelected
        /// </summary>
        /// <param name="e">The e<see cref="ICThumbnailObject"/></param>
        [JSInvokable]
        public async void ThumbnailSelected(ICThumbnailObject e)
        {
            // The selected index is recorded before any await. SelectedThumbnail therefore
            // reflects the script's selection even if resolving the source later fails.
            thumbnailIndex = e.Index;
            await SessionRequestSection(e);
            await OnThumbnailSelected.InvokeAsync(new ICThumbnailsEventArgs() { ThumbnailObject = e });
        }

        /// <summary>
        /// The ThumbnailDragStarted
        /// </summary>
        /// <param name="e">The e<see cref="ICThumbnailObject"/></param>
        [JSInvokable]
        public async void ThumbnailDragStarted(ICThumbnailObject e)
        {
            await SessionRequestSection(e);
            await OnThumbnailDragStarted.InvokeAsync(new ICThumbnailsEventArgs() { ThumbnailObject = e });
        }

        /// <summary>
        /// Updates values after the thumbnail dragged and dropped.
        /// Only for thumbnails objects that added or moved by drag and drop.
        /// </summary>
        /// <param name="e">The<see cref="ICThumbnailObject"/></param>
        [JSInvokable]
        public async void ThumbnailDragFinished(ICThumbnailObject? e)
        {
            // Update the objects list after drag and drop.
            if (null != e)
            {
                await SessionRequestSection(e);
            }
            // The argument can be null here. In that case no source resolution happens, and the
            // host still receives the event with a null ThumbnailObject.
            await OnThumbnailDragFinished.InvokeAsync(new ICThumbnailsEventArgs() { ThumbnailObject = e });
        }

        /// <summary>
        /// Updates values after the thumbnail clicked.
        /// Return the selected thumbnails collection and the clicked thumbnail.
        /// </summary>
        /// <param name="e">The<see cref="ICThumbnailObject"/></param>
        [JSInvokable]
        public async void ThumbnailClicked(ICThumbnailObject e)
        {
            if (JavaScriptModule != null)
            {
                // Supply all the indexes of the selected thumbnails.
                thumbnailIndexs = await JavaScriptModule.InvokeAsync<List<int>>("ic_It_selections", new object[] { ID });
                await SessionRequestSection(e);
                await OnThumbnailClicked.InvokeAsync(new ICThumbnailsEventArgs() { ThumbnailObject = e });
            }
        }

        /// <summary>
        /// The ThumbnailDoubleClicked
        /// </summary>
        /// <param name="e">The e<see cref="ICThumbnailObject"/></param>
        [JSInvokable]
        public async void ThumbnailDoubleClicked(ICThumbnailObject e)
        {
            await SessionRequestSection(e);
            await OnThumbnailDoubleClicked.InvokeAsync(new ICThumbnailsEventArgs() { ThumbnailObject = e });
        }

        /// <summary>
        /// The RequestStarted
        /// </summary>
        [JSInvokable]
        public async void RequestStarted()
        {
            // The request notifications carry no data. The host receives an empty EventArgs.
            await OnRequestStarted.InvokeAsync();
        }

        /// <summary>
        /// The RequestFinished
        /// </summary>
        [JSInvokable]
        public async void RequestFinished()
        {
            await OnRequestFinished.InvokeAsync();
        }

        /// <summary>
        /// The ErrorOccurred
        /// </summary>
        /// <param name="e">The<see cref="ICErrorOccurredEventArgs"/></param>
        [JSInvokable]
        public async void ErrorOccurred(ICErrorOccurredEventArgs e)
        {
            // Error details from the script are passed to the host unchanged.
            await OnErrorOccurred.InvokeAsync(e);
        }

        /// <summary>
        /// Initialize before ImgThumbnails render.
        /// </summary>
        public async Task InitializeControl()
        {
            // Wait until OnAfterRenderAsync is complete.
            if (!isInitialize)
            {
                // This path is taken when InitializeControl is called before the module import has
                // finished. It records the request and returns without touching the script.
                // OnAfterRenderAsync sees this flag later and calls back in once the module is
                // loaded.
                isRenderComplete = true;
                return;
            }

            // Strip the last appended symbol from the serialized license value.
            var _license = !string.IsNullOrEmpty(License) ? License.Remove(License.Length - 1, 1) : License;

            if (JavaScriptModule != null)
            {
                // Enable the .Net object reference.
                await JavaScriptModule!.InvokeVoidAsync("ic_It_setDotnetObject", DotNetObjectReference.Create(this), ID, ImgEditComponent, _license);

                // Load properties data.
                await JavaScriptModule!.InvokeVoidAsync("ic_It_selectThumbnail", new object[] { ID, thumbnailIndex });
                // The replay below pushes every stored property value to the script. Setters used
                // before the module existed only updated their backing fields, so this is what
                // brings those values into effect. Any new property needs a line here as well as
                // in its setter.
                await JavaScriptModule!.InvokeVoidAsync("ic_It_drawAnnotations", new object[] { ID, multyThumbs });
                await JavaScriptModule!.InvokeVoidAsync("ic_It_defaultThumbnailCaption", new object[] { ID, defaultThumbnailCaption });
                await JavaScriptModule!.InvokeVoidAsync("ic_It_showCaptionNumbers", new object[] { ID, showCaptionNumbers });
                await JavaScriptModule!.InvokeVoidAsync("ic_It_captionStartNumber", new object[] { ID, captionStartNumber });
                // Size, colour and font values are sent as JSON strings, while numbers, booleans
                // and the layout enum are passed as they are. The replay uses the same encoding as
                // each setter.
                await JavaScriptModule!.InvokeVoidAsync("ic_It_thumbnailSize", new object[] { ID, System.Text.Json.JsonSerializer.Serialize(thumbnailSize) });
                await JavaScriptModule!.InvokeVoidAsync("ic_It_thumbnailsOrientation", new object[] { ID, displayLayout });
                // The maximum rows value is sent after the orientation, and the layout uses it as
                // the limit on rows or columns. A value of 0 is the default.
                await JavaScriptModule!.InvokeVoidAsync("ic_It_thumbnailsMaxRows", new object[] { ID, maxRows });
                await JavaScriptModule!.InvokeVoidAsync("ic_It_selectionBorderColor", new object[] { ID, System.Text.Json.JsonSerializer.Serialize(selectionBorderColor) });
                await JavaScriptModule!.InvokeVoidAsync("ic_It_thumbnailBorderColor", new object[] { ID, System.Text.Json.JsonSerializer.Serialize(borderColor) });
                await JavaScriptModule!.InvokeVoidAsync("ic_It_thumbnailBackground", new object[] { ID, System.Text.Json.JsonSerializer.Serialize(bgColor) });
                // The selection border thickness is an integer sent unscaled, with a default of 5.
                await JavaScriptModule!.InvokeVoidAsync("ic_It_selectionBorderThickness", new object[] { ID, selectionBorderThickness });
                await JavaScriptModule!.InvokeVoidAsync("ic_It_highlightColor", new object[] { ID, System.Text.Json.JsonSerializer.Serialize(highlightColor) });
                await JavaScriptModule!.InvokeVoidAsync("ic_It_captionColor", new object[] { ID, System.Text.Json.JsonSerializer.Serialize(captionColor) });
                await JavaScriptModule!.InvokeVoidAsync("ic_It_captionFont", new object[] { ID, System.Text.Json.JsonSerializer.Serialize(captionFont) });
                await JavaScriptModule!.InvokeVoidAsync("ic_It_drawDropShadow", new object[] { ID, drawDropShadow });
                // The drag flag is sent last. It controls only the script's own drag functions and
                // leaves the other properties unaffected.
                await JavaScriptModule!.InvokeVoidAsync("ic_It_enableControlDrag", new object[] { ID, enableControlDrag });
            }
        }

        /// <summary>
        /// Gets all the thumbnails objects.
        /// </summary>
        /// <returns> List of <see cref="ICThumbnailObject"/> </returns>
        public async Task<List<ICThumbnailObject>?> GetImageThumbnailObjects()
        {
            if (JavaScriptModule != null)
            {
                // The object list comes back as a chunk descriptor, just like a thumbnail source,
                // and is reassembled before it is parsed.
                var chcunkItem = await JavaScriptModule.InvokeAsync<ICChunkItem>("ic_It_getObjects", ID);
                var itemValue = string.Empty;
                // When TotalChunks is 0, or a single chunk has an empty Value, itemValue stays
                // empty. System.Text.Json throws a JsonException when it parses an empty string.
                if (chcunkItem.TotalChunks > 1)
                {
                    itemValue = await SessionRequest(chcunkItem.ID);
                }
                else if (chcunkItem.TotalChunks == 1 && chcunkItem.Value != null && chcunkItem.Value.Length > 0)
                {
                    itemValue = chcunkItem.Value;
                }

                // The whole list is deserialized in a single step, so the result is either the
                // complete list or an exception. A JSON literal null returns null.
                return System.Text.Json.JsonSerializer.Deserialize<List<ICThumbnailObject>>(itemValue);
            }

            // Null means the module is not loaded yet, not that there are no thumbnails.
            return null;
        }

        /// <summary>
        /// Processes the current scroll position.
        /// </summary>
        /// <param name="x">Scroll position on the X-axis</param>
        /// <param name="y">Scroll position on the Y-axis</param>
        public async Task ScrollPosition(int x, int y)
        {
            if (JavaScriptModule != null)
            {
                // The coordinates are passed through exactly as given, with x first and then y.
                await JavaScriptModule.InvokeVoidAsync("ic_It_scrollPos", new object[] { ID, x, y });
            }
        }

        /// <summary>
        /// Process the re-arrangements of the thumbnails
        /// by the current used DisplayLayout Value.
        /// </summary>
        public async Task RefreshLayout()
        {
            // Rearranging uses whatever orientation and maximum rows the script already holds. To
            // change the layout first, set those properties before calling this method.
            if (JavaScriptModule != null)
                await JavaScriptModule.InvokeVoidAsync("ic_It_rearangeThumbnails", new object[] { ID });
        }

        /// <summary>
        /// After the modification was done in the back end then apply the 
        /// new object value to the matching thumbnail.
        /// Note! the objects have to contain the same ID.
        /// </summary>
        public async Task ApplyObjectValues(ICThumbnailObject thumbnail)
        {
            if (JavaScriptModule != null)
            {
                var item = System.Text.Json.JsonSerializer.Serialize(thumbnail);
                // The script matches the thumbnail to update by the ID inside the serialized
                // object, so the object's ID must already exist on the script side.
                await JavaScriptModule.InvokeVoidAsync("ic_It_applyObjectValues", new object[] { ID, item });
            }
        }

        /// <summary>
        /// Refreshes the thumbnails.
        /// </summary>
        public async Task ImgThumbnailsRefresh()
        {
            // The refresh goes through only when the module is loaded and is silently skipped
            // otherwise, the same as the other public methods.
            if (JavaScriptModule != null)
                await JavaScriptModule.InvokeVoidAsync("ic_It_Refresh", new object[] { ID });
        }

        /// <summary>
        /// Refreshes the thumbnails for the given page index.
        /// </summary>
        public async Task ImgThumbnailsPageRefresh(int pageIndex)
        {
            // The page index is forwarded exactly as given, with no range check on this side.
            if (JavaScriptModule != null)
                await JavaScriptModule.InvokeVoidAsync("ic_It_PageRefresh", new object[] { ID, pageIndex });
        }

        /// <summary>
        /// Resets the values and removes the loaded thumbnails images.
        /// </summary>
        public async Task Close()
        {
            // The fields are reset before the script is told about the change. Only
            // ic_It_uiChanges is sent; the reset values are not pushed to the script one by one.
            Default();
            if (JavaScriptModule != null)
                await JavaScriptModule.InvokeVoidAsync("ic_It_uiChanges", new object[] { ID });
        }

        /// <summary>
        /// The Dispose
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            // Finalization is suppressed for this instance, and the script module is released.
            GC.SuppressFinalize(this);
            if (JavaScriptModule != null)
                await JavaScriptModule.DisposeAsync();
        }
        #endregion

        #region Generated Code
        /// <summary>
        /// The BuildRenderTree
        /// </summary>
        /// <param name="__builder">The __builder<see cref="RenderTreeBuilder"/></param>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // The component renders a single input element. ID, Css and Style are the only
            // attributes it carries, and the ID is the same value passed in every script call.
            __builder.OpenElement(0, "input");
            __builder.AddAttribute(1, "id", ID);
            // Css has no default, so the class attribute holds whatever the host passes, including
            // null.
            __builder.AddAttribute(2, "class", Css);
            __builder.AddAttribute(3, "style", Style);
            __builder.CloseElement();
        }
        #endregion
    }
}
