/*
 * Wraps a script-side image editor in a Blazor component by keeping each editor setting in a
 * private field and exposing it through a property. Most settable properties share one pattern. If
 * the JavaScript module reference in _module exists, the setter forwards the new value and the
 * control's ID through IJSObjectReference.InvokeAsync. It then stores the value locally, so the
 * getter returns the last value assigned. While _module is null only the field changes, and
 * read-only properties expose state such as zoom, page count and page properties straight from
 * their backing fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text.Json;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using CyraNia.Blazor.Common;
using CyraNia.Blazor.Models;
using CyraNia.Blazor.ImgEdit;

namespace CyraNia.Blazor.UI
{
    [Description("CyraNia Image Edit Component.")]
    public partial class ImgEdit : ComponentBase, IDisposable
    {
        private IJSRuntime _jsRuntime;
        private NavigationManager _navigationManager;
        /// <summary>
        /// Script module reference that every forwarding setter tests before calling out. While it
        /// is null, assigned values are kept only in their fields and nothing reaches the script
        /// side from these setters.
        /// </summary>
        private IJSObjectReference _module;
        /// <summary>
        /// Shared by Page and SelectedPage, so both properties always report the same number.
        /// </summary>
        private int _page;
        private int _pageCount;
        private float _currentZoom;
        private ICSelectionType _selectionType;
        private bool _hasSelectionRectangle;
        /// <summary>
        /// Held as plain text in memory and handed unchanged to the script side by the PDFPassword
        /// setter.
        /// </summary>
        private string _pdfPassword;
        private string _dbConnectionString;
        private ICColor _imageBorderColor;
        private int _imageBorderWidth;
        private int _imageSelectionStroke;
        private ICColor _imageSelectionColor;
        private string _webServiceUrl;
        private string _applicationIdentifier;
        private ICImageFit _fit;
        private ICImageDPISize _pdfViewDpiSize;
        private bool _autoOrientateView;
        private string _ocrLanguagesPath;
        private ICImageOCRLanguages _imageOcrLanguage;
        private ICImageOCRType _imageOcrType;
        private ICImageOCRPageType _imageOcrPageType;
        private bool _disableTextReader;
        private ICPoint _scrollPosition;
        private bool _enableChangesStorage;
        private int _maxChangesStorage;
        private ImageProperties _imageFileProperties;
        private PageProperties _imagePageProperties;
        private PageMetadata _imagePageMetadata;
        private PagePaperSize _imagePagePaperSize;
        private ICImageOutputFormat _saveImageFormat;
        private ICPritaRiaression _savePritaRiaression;
        private ICImageSavePageOptions _savePageOptions;
        /// <summary>
        /// Written only through SavePageRange, which stores the caller's list reference rather than
        /// a copy. Later edits to that same list show up in the getter, but they are not forwarded
        /// to the script side.
        /// </summary>
        private List<int> _savePageRange;
        private long _saveJpgQuality;
        private ICJPEGImageFlags _saveJpgFlags;
        private ICPNGImageFlags _savePngFlags;
        private bool _compressSavedStream;
        private ICImageOutputType _saveImageOutputType;
        private bool _enablePdfConformance;
        private ICPDFConformanceType _pdfConformanceType;
        private bool _saveOutputEnabled;
        private bool _loadOutputEnabled;
        private bool _overwriteOutput;
        private ICImageIOType _ioType;
        private string _ioPath;
        private string _ioFileName;
        private string _ioParameters;
        private bool _timerRunning;
        private System.Timers.Timer _timer;
        private int _timerInterval;
        private int _timerCounter;
        private int _timerElapsed;
        private string _id;
        private string _style;
        private string _css;
        private string _license;
        /// <summary>
        /// EventCallback is a struct, so an unassigned field here holds no delegate. Invoking that
        /// default value completes without calling anything.
        /// </summary>
        private EventCallback<EventArgs> _applicationReady;
        private EventCallback<ICConnectionStatusEventArgs> _connectionStatus;
        private EventCallback<EventArgs> _imageLoaded;
        private EventCallback<EventArgs> _imageModified;
        private EventCallback<ICPageEventArgs> _pageChanged;
        private EventCallback<ICPageEventArgs> _pageRotated;
        private EventCallback<ICPageEventArgs> _pageMirror;
        private EventCallback<ICPageEventArgs> _pageFlip;
        private EventCallback<ICPageEventArgs> _pageAdjusted;
        private EventCallback<EventArgs> _imageClosing;
        private EventCallback<EventArgs> _imageCleared;
        private EventCallback<ICServerFilesArgs> _serverFiles;
        private EventCallback<ICImageSavedEventArgs> _imageSaved;
        private EventCallback<EventArgs> _saveStarted;
        private EventCallback<EventArgs> _saveCompleted;
        private EventCallback<ICProgressArgs> _progress;
        private EventCallback<ICSelectionEventArgs> _selectionMoving;
        private EventCallback<ICSelectionEventArgs> _selectionResized;
        private EventCallback<ICSelectionEventArgs> _selectionRotated;
        private EventCallback<ICSelectionEventArgs> _selectionChanged;
        private EventCallback<EventArgs> _selectionCleared;
        private EventCallback<ICSelectionEventArgs> _selectionCompleted;
        private EventCallback<ICOCRResultEventArgs> _ocrResult;
        private EventCallback<ICOCRZoneResultEventArgs> _ocrZoneResult;
        private EventCallback<ICTextSelectionEventArgs> _textSelectionChanged;
        private EventCallback<ICTextSearchEventArgs> _textSearchChanged;
        private EventCallback<ICErrorOccurredEventArgs> _errorOccurred;

        /// <summary>
        /// Blazor honours [Inject] on private properties and assigns the service when the component
        /// is created, before any [Parameter] setter runs.
        /// </summary>
        [Inject]
        private IJSRuntime JSRuntime
        {
            get { return _jsRuntime; }
            set { _jsRuntime = value; }
        }

        [Inject]
        private NavigationManager NavigationManager
        {
            get { return _navigationManager; }
            set { _navigationManager = value; }
        }

        /// <summary>
        /// ID is sent as the second argument of every forwarded call in this class. As a
        /// [Parameter], it is assigned by Blazor whenever the parent supplies parameters.
        /// </summary>
        [Parameter]
        [Category("ImgEdit")]
        [Description("Gets or sets the ImgEdit control ID.")]
        [DefaultValue("")]
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        [Parameter]
        [Description("Gets or sets the ImgEdit control style.")]
        [Category("ImgEdit")]
        [DefaultValue("")]
        public string Style
        {
            get { return _style; }
            set { _style = value; }
        }

        [Description("Gets or sets the ImgEdit control Css.")]
        [Parameter]
        [DefaultValue("")]
        [Category("ImgEdit")]
        public string Css
        {
            get { return _css; }
            set { _css = value; }
        }

        /// <summary>
        /// The License setter only stores the value; unlike most setters here, it makes no script
        /// call.
        /// </summary>
        [DefaultValue("")]
        [Description("Gets or sets the license value.")]
        [Category("ImgEdit")]
        [Parameter]
        public string License
        {
            get { return _license; }
            set { _license = value; }
        }

        /// <summary>
        /// There is no setter, so callers cannot change the zoom. DefaultValue is designer metadata
        /// and does not initialise _currentZoom, which reads 0 until the class itself writes the
        /// field.
        /// </summary>
        [Description("Gets the current displayed image zoom value.")]
        [DefaultValue(1)]
        [Category("ImgEdit")]
        [Browsable(false)]
        public float CurrentZoom
        {
            get { return _currentZoom; }
        }

        /// <summary>
        /// Read-only like CurrentZoom; Browsable(false) hides it from property grids, and it reads
        /// 0 until the class assigns _pageCount.
        /// </summary>
        [DefaultValue(0)]
        [Description("Gets the number of pages of the displayed image.")]
        [Category("ImgEdit")]
        [Browsable(false)]
        public int PageCount
        {
            get { return _pageCount; }
        }

        /// <summary>
        /// Read-only view of _page, always equal to Page because both read the same field.
        /// </summary>
        [Description("Gets the loaded image selected page position.")]
        [DefaultValue(0)]
        [Category("ImgEdit")]
        [Browsable(false)]
        public int SelectedPage
        {
            get { return _page; }
        }

        /// <summary>
        /// Page has no [Parameter] attribute, so it is set from code rather than from markup
        /// attributes.
        /// </summary>
        [DefaultValue(0)]
        [Description("Gets or sets the displayed image page number.")]
        [Category("ImgEdit")]
        public int Page
        {
            get { return _page; }
            // The assignment expression runs first and yields the new value. Setting Page = 3
            // stores 3 in _page and then calls DisplayPage(3), so DisplayPage already sees the new
            // value in the field.
            set { DisplayPage(_page = value); }
        }

        /// <summary>
        /// Selection mode for the editor. The value is forwarded as the enum; JSInterop's
        /// System.Text.Json serialisation writes enums as their numeric values by default.
        /// </summary>
        [DefaultValue(ICSelectionType.None)]
        [Category("ImgEdit")]
        [Description("Gets or sets the image selection type.")]
        public ICSelectionType EnableSelectionType
        {
            get { return _selectionType; }
            set
            {
                // The forwarding call starts but its task is not awaited. The setter returns at
                // once, and the field below is updated whatever the outcome of the script call.
                if (_module != null)
                    _module.InvokeAsync<ICSelectionType>(k.ll.csm(~9665422 ^ -9656323), ID, value);
                _selectionType = value;
            }
        }

        [DefaultValue(false)]
        [Category("ImgEdit")]
        [Browsable(false)]
        [Description("Gets the has selection rectangle value.")]
        public bool HasSelectionRectangle
        {
            get { return _hasSelectionRectangle; }
        }

        /// <summary>
        /// Because Blazor reapplies parameters whenever the parent re-renders, this setter can run
        /// and forward the password more than once with the same value.
        /// </summary>
        [DefaultValue("")]
        [Description("Gets or sets the PDF password value.")]
        [Category("ImgEdit")]
        [Parameter]
        public string PDFPassword
        {
            get { return _pdfPassword; }
            set
            {
                if (_module != null)
                    _module.InvokeAsync<string>(k.ll.csm(1698218645 ^ 1698226475), ID, value);
                _pdfPassword = value;
            }
        }

        /// <summary>
        /// Same parameter-plus-forwarding pattern as PDFPassword. The connection string passes to
        /// the script side exactly as given, with no validation here.
        /// </summary>
        [Parameter]
        [DefaultValue("")]
        [Category("ImgEdit")]
        [Description("Gets or sets the database connection string value.")]
        public string DBConnectionString
        {
            get { return _dbConnectionString; }
            set
            {
                if (_module != null)
                    _module.InvokeAsync<string>(k.ll.csm(730706383 ^ 730698287), ID, value);
                _dbConnectionString = value;
            }
        }

        /// <summary>
        /// The only setter in this class that serialises its value itself before forwarding it.
        /// </summary>
        [Category("ImgEdit Appearance")]
        [Description("Gets or sets the image border color.")]
        public ICColor ImageBorderColor
        {
            get { return _imageBorderColor; }
            set
            {
                // Serialisation happens before the module check, so the JSON is built even when
                // nothing is sent. With null options, System.Text.Json uses the declared property
                // names, and a null color becomes the text null.
                string json = JsonSerializer.Serialize<ICColor>(value, (JsonSerializerOptions)null);
                // Sends the prebuilt JSON string rather than the ICColor object itself.
                if (_module != null)
                    _module.InvokeAsync<string>(k.ll.csm(1337763046 ^ 1337753846), ID, json);
                _imageBorderColor = value;
            }
        }

        /// <summary>
        /// No range check is made, so zero or negative widths are forwarded and stored unchanged,
        /// unlike MaxChangesStorage, which rejects values below 1.
        /// </summary>
        [Description("Gets or sets the image border width.")]
        [DefaultValue(1)]
        [Category("ImgEdit Appearance")]
        public int ImageBorderWidth
        {
            get { return _imageBorderWidth; }
            set
            {
                if (_module != null)
                    _module.InvokeAsync<int>(k.ll.csm(2030313310 ^ 2030320482), ID, value);
                _imageBorderWidth = value;
            }
        }

        /// <summary>
        /// The integer is passed directly, and InvokeAsync serialises it along with the ID as part
        /// of the argument array.
        /// </summary>
        [Description("Gets or sets the image selection stroke.")]
        [DefaultValue(1)]
        [Category("ImgEdit Appearance")]
        public int ImageSelectionStroke
        {
            get { return _imageSelectionStroke; }
            set
            {
                if (_module != null)
                    _module.InvokeAsync<string>(k.ll.csm(668011923 ^ 668019195), ID, value);
                _imageSelectionStroke = value;
            }
        }

        /// <summary>
        /// Passes the ICColor object and leaves serialisation to JSInterop, whereas
        /// ImageBorderColor sends a string it built beforehand.
        /// </summary>
        [Description("Gets or sets the image selection fill color.")]
        [Category("ImgEdit Appearance")]
        public ICColor ImageSelectionColor
        {
            get { return _imageSelectionColor; }
            set
            {
                if (_module != null)
                    _module.InvokeAsync<string>(k.ll.csm(~2118427933 ^ -2118418818), ID, value);
                _imageSelectionColor = value;
            }
        }

        /// <summary>
        /// The URL is stored and forwarded as given, with no trimming, validation or normalisation
        /// in this setter.
        /// </summary>
        [DefaultValue("")]
        [Description("Gets or sets the web service url.")]
        [Category("ImgEdit")]
        public string WebServiceURL
        {
            get { return _webServiceUrl; }
            set
            {
                if (_module != null)
                    _module.InvokeAsync<string>(k.ll.csm(~-1178353699 ^ 1178363116), ID, value);
                _webServiceUrl = value;
            }
        }

        /// <summary>
        /// Follows the forwarding pattern. Because this is not a [Parameter], the value can only
        /// come from code that holds a reference to the component.
        /// </summary>
        [Category("ImgEdit")]
        [Description("Gets or sets the application unique identifier.")]
        [DefaultValue("")]
        public string ApplicationIdentifier
        {
            get { return _applicationIdentifier; }
            set
            {
                if (_module != null)
                    _module.InvokeAsync<string>(k.ll.csm(-1035593071 >> 6 ^ -16171874), ID, value);
                _applicationIdentifier = value;
            }
        }

        /// <summary>
        /// DefaultValue(BestFit) is metadata only; the field holds the enum's zero value until
        /// something assigns Fit.
        /// </summary>
        [DefaultValue(ICImageFit.BestFit)]
        [Category("ImgEdit")]
        [Description("Gets or sets the displayed image fit.")]
        public ICImageFit Fit
        {
            get { return _fit; }
            set
            {
                if (_module != null)
                    _module.InvokeAsync<ICImageFit>(k.ll.csm(45993355 << 5 ^ 1471779914), ID, value);
                _fit = value;
            }
        }

        /// <summary>
        /// DefaultValue(true) does not initialise the field, so _autoOrientateView reads false
        /// until the property is first set.
        /// </summary>
        [Category("ImgEdit")]
        [Description("Gets or sets the automatic image rotation based on the orientation tag.")]
        [DefaultValue(true)]
        public bool AutoOrientateView
        {
            get { return _autoOrientateView; }
            set
            {
                if (_module != null)
                    _module.InvokeAsync<string>(k.ll.csm(unchecked(-1312932101 - -1152746594) ^ -160176543), ID, value);
                _autoOrientateView = value;
            }
        }

        /// <summary>
        /// The DPI choice is forwarded as the enum value and kept in _pdfViewDpiSize for later
        /// reads.
        /// </summary>
        [DefaultValue(ICImageDPISize.DPI_100)]
        [Category("ImgEdit PDF")]
        [Description("Gets or sets the PDF view DPI size.")]
        public ICImageDPISize PDFViewDPISize
        {
            get { return _pdfViewDpiSize; }
            set
            {
                if (_module != null)
                    _module.InvokeAsync<ICImageDPISize>(k.ll.csm(-1224390544 ^ -1224381158), ID, value);
                _pdfViewDpiSize = value;
            }
        }

        /// <summary>
        /// The path string is forwarded unchanged. This setter does not check whether the path
        /// exists or is reachable.
        /// </summary>
        [Description("Gets or sets the image OCR language server path.")]
        [Category("ImgEdit OCR")]
        public string OCRLanguagesPath
        {
            get { return _ocrLanguagesPath; }
            set
            {
                if (_module != null)
                    _module.InvokeAsync<string>(k.ll.csm(unchecked(-1887782933 - 652043297) ^ 1755149912), ID, value);
                _ocrLanguagesPath = value;
            }
        }

        /// <summary>
        /// The three OCR setters that follow each forward their own value independently. Changing
        /// one does not resend the others, so the script side receives only the setting just
        /// assigned.
        /// </summary>
        [Description("Gets or sets the image OCR language.")]
        [Category("ImgEdit OCR")]
        public ICImageOCRLanguages ImageOCRLanguage
        {
            get { return _imageOcrLanguage; }
            set
            {
                if (_module != null)
                    _module.InvokeAsync<ICImageOCRLanguages>(k.ll.csm(754509394 ^ 754500588), ID, value);
                _imageOcrLanguage = value;
            }
        }

        [Description("Gets or sets the image OCR type.")]
        [Category("ImgEdit OCR")]
        public ICImageOCRType ImageOCRType
        {
            get { return _imageOcrType; }
            set
            {
                if (_module != null)
                    _module.InvokeAsync<ICImageOCRType>(k.ll.csm(-1224390544 ^ -1224381030), ID, value);
                _imageOcrType = value;
            }
        }

        [Category("ImgEdit OCR")]
        [Description("Gets or sets the image OCR page type.")]
        public ICImageOCRPageType ImageOCRPageType
        {
            get { return _imageOcrPageType; }
            set
            {
                if (_module != null)
                    _module.InvokeAsync<ICImageOCRType>(k.ll.csm(730706383 ^ 730699713), ID, value);
                _imageOcrPageType = value;
            }
        }

        /// <summary>
        /// DefaultValue(false) matches the field's initial false, so this property starts
        /// consistent with its metadata even before the first assignment.
        /// </summary>
        [DefaultValue(false)]
        [Description("Enables or disables the text reading and uses the OCR engine for text extraction.")]
        [Category("ImgEdit OCR")]
        public bool DisableTextReader
        {
            get { return _disableTextReader; }
            set
            {
                if (_module != null)
                    _module.InvokeAsync<bool>(k.ll.csm(unchecked(-1312932101 - -1152746594) ^ -160176793), ID, value);
                _disableTextReader = value;
            }
        }

        /// <summary>
        /// The getter returns _scrollPosition as last assigned here; it does not read the current
        /// position back from the script side.
        /// </summary>
        [Category("ImgEdit")]
        [Browsable(false)]
        [Description("Gets or sets the control scroll position.")]
        public ICPoint ScrollPosition
        {
            get { return _scrollPosition; }
            set
            {
                if (_module != null)
                    _module.InvokeAsync<ICPoint>(k.ll.csm(-1985389221 ^ 1364142952 ^ -655994789), ID, value);
                _scrollPosition = value;
            }
        }

        /// <summary>
        /// As with AutoOrientateView, DefaultValue(true) is metadata only, and
        /// _enableChangesStorage is false until assigned.
        /// </summary>
        [DefaultValue(true)]
        [Description("Gets or sets the enable undo/redo operations.")]
        [Category("ImgEdit")]
        public bool EnableChangesStorage
        {
            get { return _enableChangesStorage; }
            set
            {
                if (_module != null)
                    _module.InvokeAsync<bool>(k.ll.csm(-969594995 ^ -969604835), ID, value);
                _enableChangesStorage = value;
            }
        }

        /// <summary>
        /// The only setter here that checks its input before forwarding or storing it.
        /// </summary>
        [Description("Gets or sets the maximum undo/redo operations.")]
        [DefaultValue(5)]
        [Category("ImgEdit")]
        public int MaxChangesStorage
        {
            get { return _maxChangesStorage; }
            set
            {
                // Values of 0 or below are ignored entirely: they are neither forwarded nor
                // stored. Setting -1 after 5 leaves the property at 5, and no error is raised.
                if (value > 0)
                {
                    if (_module != null)
                        _module.InvokeAsync<int>(k.ll.csm(-703098070 ^ -703089170), ID, value);
                    _maxChangesStorage = value;
                }
            }
        }

        /// <summary>
        /// Read-only. It returns whatever _imageFileProperties holds, which is its type's default
        /// until the class assigns it.
        /// </summary>
        [Description("Gets the loaded image properties.")]
        [Category("ImgEdit")]
        [Browsable(false)]
        public ImageProperties ImageFileProperties
        {
            get { return _imageFileProperties; }
        }

        [Category("ImgEdit")]
        [Browsable(false)]
        [Description("Gets the displayed page properties.")]
        public PageProperties ImagePageProperties
        {
            // Read-only, like the image properties above; _imagePageProperties keeps its type's
            // default until the class writes it.
            get { return _imagePageProperties; }
        }

        [Category("ImgEdit")]
        [Browsable(false)]
        [Description("Gets or sets the displayed page meta-data.")]
        public PageMetadata ImagePageMetadata
        {
            // No setter is declared, so despite the description only code inside the class can
            // change _imagePageMetadata.
            get { return _imagePageMetadata; }
        }

        [Description("Gets or sets the displayed page paper size.")]
        [Category("ImgEdit")]
        [Browsable(false)]
        public PagePaperSize ImagePagePaperSize
        {
            // Read-only, returning _imagePagePaperSize as last written by the class.
            get { return _imagePagePaperSize; }
        }

        /// <summary>
        /// Output settings follow the same pattern. Each is sent once, when assigned and if _module
        /// exists, and is not read back from the script side.
        /// </summary>
        [Category("ImgEdit Output")]
        [Description("Gets or sets the output image format.")]
        public ICImageOutputFormat SaveImageFormat
        {
            get { return _saveImageFormat; }
            set
            {
                if (_module != null)
                    _module.InvokeAsync<ICImageOutputFormat>(k.ll.csm(-794202440 >> 2 ^ -198541988), ID, value);
                _saveImageFormat = value;
            }
        }

        /// <summary>
        /// Forwarded in the same way as the other output settings, and _savePritaRiaression keeps
        /// the value for the getter.
        /// </summary>
        [Description("Gets or sets the output image compression.")]
        [Category("ImgEdit Output")]
        public ICPritaRiaression SavePritaRiaression
        {
            get { return _savePritaRiaression; }
            set
            {
                if (_module != null)
                    _module.InvokeAsync<ICImageOutputFormat>(k.ll.csm(unchecked(-(-284501528)) ^ 284492036), ID, value);
                _savePritaRiaression = value;
            }
        }

        /// <summary>
        /// Selects how pages are chosen for saving; the value is forwarded and stored like the
        /// other output enums.
        /// </summary>
        [Description("Gets or sets the output image save page option.")]
        [Category("ImgEdit Output")]
        public ICImageSavePageOptions SavePageOptions
        {
            get { return _savePageOptions; }
            set
            {
                if (_module != null)
                    _module.InvokeAsync<ICImageSavePageOptions>(k.ll.csm(-1112390731 ^ -1112382235), ID, value);
                _savePageOptions = value;
            }
        }

        /// <summary>
        /// DesignerSerializationVisibility.Hidden keeps design-time tools from writing this list
        /// into generated code. DefaultValue(0) does not create a list, so the getter returns null
        /// until a list is assigned.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("ImgEdit Output")]
        [Description("Gets or sets the output image save page range.")]
        [DefaultValue(0)]
        public List<int> SavePageRange
        {
            get { return _savePageRange; }
            set
            {
                // The list is serialised at the moment of this call. For example, assigning a list
                // holding 1, 2 and 5 sends those three numbers once; adding 7 to the same list
                // afterwards sends nothing.
                if (_module != null)
                    _module.InvokeAsync<List<int>>(k.ll.csm(unchecked(-978690640 + -1256109260) ^ 2060160926), ID, value);
                _savePageRange = value;
            }
        }

        /// <summary>
        /// No clamping is applied, so a value such as 150 or -1 is forwarded and stored as is.
        /// DefaultValue(100) does not initialise the field, which starts at 0.
        /// </summary>
        [Description("Gets or sets the output jpg image save quality.")]
        [Category("ImgEdit Output")]
        [DefaultValue(100)]
        public long SaveJPGQuality
        {
            get { return _saveJpgQuality; }
            set
            {
                if (_module != null)
                    _module.InvokeAsync<long>(k.ll.csm(-1116211786 >> 5 ^ -34891763), ID, value);
                _saveJpgQuality = value;
            }
        }

        /// <summary>
        /// The flags are forwarded as the enum's numeric value, so any combined flags travel as a
        /// single number.
        /// </summary>
        [DefaultValue(ICJPEGImageFlags.JPEGQUALITY)]
        [Description("Gets or sets the output jpg image save flags.")]
        [Category("ImgEdit Output")]
        public ICJPEGImageFlags SaveJPGFlags
        {
            get { return _saveJpgFlags; }
            set
            {
                if (_module != null)
                    _module.InvokeAsync<ICJPEGImageFlags>(k.ll.csm(862068146 ^ 862075514), ID, value);
                _saveJpgFlags = value;
            }
        }

        /// <summary>
        /// Like SaveJPGFlags, the value goes over as a number.
        /// DefaultValue(ICPNGImageFlags.DEFAULT) is metadata only and does not set _savePngFlags.
        /// </summary>
        [Category("ImgEdit Output")]
        [DefaultValue(ICPNGImageFlags.DEFAULT)]
        [Description("Gets or sets the output png image save flags.")]
        public ICPNGImageFlags SavePNGFlags
        {
            get { return _savePngFlags; }
            set
            {
                if (_module != null)
                    _module.InvokeAsync<ICPNGImageFlags>(k.ll.csm(-165771428 >> 1 ^ -82877374), ID, value);
                _savePngFlags = value;
            }
        }

        /// <summary>
        /// The boolean is forwarded and stored, and the field starts false until this property is
        /// assigned.
        /// </summary>
        [Description("Gets or sets the save compressed stream value.")]
        [Category("ImgEdit Output")]
        public bool CompressSavedStream
        {
            get { return _compressSavedStream; }
            set
            {
                if (_module != null)
                    _module.InvokeAsync<bool>(k.ll.csm(840232207 ^ 840221983), ID, value);
                _compressSavedStream = value;
            }
        }
    }
}
