namespace CyraNia.Win32.Imaging
{
    using CyraNia.Imaging;
    using CyraNia.Imaging.Annotations;
    using CyraNia.Imaging.Annotations.Objects;
    using CyraNia.Environment;
    using CyraNia.Environment.Dialogs.Win32;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    /// <summary>
    /// Defines a component that enables you to read barcodes from an image file, image data, image uri path and image object.
    /// </summary>
    [LicenseProvider(typeof(ImgBarDecoderLicenseProvider))]
    public class ImgBarDecoder : System.ComponentModel.Component, IDisposable
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ImgBarDecoder"/> class as a product instace.
        /// </summary>
        public ImgBarDecoder()
        {
            // InitializeComponent has an empty body, so this call does no work today; it is kept
            // first so any setup added there runs before licensing.
            InitializeComponent();
            this.licenseUniqueId = System.Guid.NewGuid().ToString();
            // LicenseManager.Validate calls ImgBarDecoderLicenseProvider.GetLicense. At design
            // time that can throw LicenseException and abort construction; at run time it returns
            // a license whose key may be null. This must run before InitializeImgEditComponent,
            // which reads license.LicenseKey.
            this.license = System.ComponentModel.LicenseManager.Validate(typeof(ImgBarDecoder), this);
            // No editor has been assigned yet at this point, so this call always creates a private
            // image manager and a decoder around it.
            InitializeImgEditComponent();
            // The Registration value becomes one fixed code when a license is present and its
            // product list contains this product's code, and otherwise the machine's CPU key code;
            // nothing in this class reads it back except the Registration property.
            if (CyraNia.Environment.LicenseInstance.LicensePresent && CyraNia.Environment.LicenseInstance.Products.Contains(a.v(-1000543724)))
            {
                SetRegistration(a.v(-1000543543));
            }
            else
            {
                SetRegistration(CyraNia.Environment.LicenseInstance.CPUKeyCode);
            }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Read only by the parameterless ReadBarcodes, and only when the image manager holds no
        /// pages at that moment.
        /// </summary>
        private string imageFilePath = string.Empty;
        /// <summary>
        /// Either a manager owned by this component or the attached editor's ImageManager; Dispose
        /// closes it only in the first case.
        /// </summary>
        private CyraNia.Imaging.ICImageManager ICMgr;
        /// <summary>
        /// Rebuilt by every InitializeImgEditComponent call, which also subscribes the two
        /// callbacks that feed results and completion into this component.
        /// </summary>
        private ICImageBarDecoder icBarDecoder;
        private ImgEdit imgEditComponent;
        /// <summary>
        /// The option fields imageBarcodeOrientation, imageBarcodeType and stopOnFirstResult are
        /// copied onto the decoder at the start of each read, so a change made while a read runs
        /// takes effect on the next read.
        /// </summary>
        private ICImageBarcodeOrientation imageBarcodeOrientation;
        private ICImageBarcodeType imageBarcodeType = ICImageBarcodeType.AUTO;
        private bool stopOnFirstResult;
        /// <summary>
        /// Stays null until the first read starts; afterwards each read replaces it with a new
        /// empty collection that ScanResultEventHandle fills.
        /// </summary>
        private BarcodesResultCollection barcodesResultCollection;
        /// <summary>
        /// Used only in PageSelection mode, and overwritten from the editor's selection whenever an
        /// editor with a selection is attached.
        /// </summary>
        private SelectionRectangle imagePageSelection;
        private ICImageBarcodePageType icBarcodePageType = ICImageBarcodePageType.SelectedPage;
        /// <summary>
        /// Set once in the constructor; its key is what a privately created image manager receives.
        /// </summary>
        private License license = null;
        private string licenseUniqueId;

        /// <summary>
        /// Occurs on every barcode scan result.
        /// </summary>
        private ScanResultHandler scanResultHandlerDelegate = null;

        /// <summary>
        /// Occurs when the barcode scan is finished.
        /// </summary>
        private ScanFinishedHandler scanFinishedHandlerDelegate = null;

        /// <summary>
        /// Occurs in every  start process long work.
        /// </summary>
        private WorkingStartedEventHandler workingStartHandlerDelegate = null;

        /// <summary>
        /// Occurs in every processed item long work.
        /// </summary>  
        private WorkingProgressEventHandler workingProgressHandlerDelegate = null;
        /// <summary>
        /// Occurs in every finished process long work.
        /// </summary>
        private WorkingFinishedEventHandler workingFinishHandlerDelegate = null;

        /// <summary>
        /// Occurs every time one error  raised.
        /// </summary>
        private ErrorOccurredEventHandler errorHandlerDelegate = null;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Page passed to the decoder in SelectedPage and PageSelection modes; those modes first
        /// overwrite it with the editor's SelectedPage when an editor is attached.
        /// </summary>
        private int selectedPage = 0;
        /// <summary>
        /// Holds the message of the most recent caught exception; it is written only when an
        /// ErrorOccurred handler is attached, so without a handler it keeps whatever value it had
        /// before.
        /// </summary>
        private string lastError;
        private string registration;

        #endregion

        #region Methods


        /// <summary>
        /// Decoder callback for the end of a read. It raises ScanFinished with the decoder's
        /// success flag and message, then WorkingFinished, so a listener on both always sees them
        /// in that order; the decoder's sender is replaced with this component.
        /// </summary>
        private void ScanFinishedEventHandle(object sender, bool Sucess, string Message)
        {
            if (scanFinishedHandlerDelegate != null)
            {
                scanFinishedHandlerDelegate(this, Sucess, Message);
            }
            if (this.workingFinishHandlerDelegate != null)
            {
                this.workingFinishHandlerDelegate(this);
            }
        }

        /// <summary>
        /// Decoder callback run once per decoded barcode. The decoder's result is copied field by
        /// field into a public BarcodesResult, and the barcode type is converted by numeric value,
        /// so the two barcode-type enums must keep matching numbers.
        /// </summary>
        private void ScanResultEventHandle(object sender, ICImageBarDecoder.BarcodesResult Result)
        {
            BarcodesResult barcodesResult = new BarcodesResult();
            barcodesResult.SetBarcodeType((ICImageBarcodeType)Result.BarcodeType);
            barcodesResult.SetCount(Result.Count);
            barcodesResult.SetText(Result.Text);
            barcodesResult.SetZoneID(Result.ZoneID);
            barcodesResult.SetPageNumber(Result.PageNumber);
            // The result is stored before any handler runs, so a ScanResult handler already finds
            // it through ReadedBarcodesResults. A text already present, compared ignoring case, is
            // not stored a second time, yet the ScanResult event below still fires with the new
            // object.
            this.barcodesResultCollection.SetBarcodesResult(barcodesResult);
            if (this.scanResultHandlerDelegate != null)
            {
                this.scanResultHandlerDelegate(this, barcodesResult);
            }
            if (this.workingProgressHandlerDelegate != null)
            {
                // Total and Value receive the decoder's ItemCount and ItemIndex unchanged; this
                // component does no counting of its own, so progress is reported once per decoded
                // barcode rather than per page.
                this.workingProgressHandlerDelegate(this, Result.ItemCount, Result.ItemIndex);
            }
        }

        /// <summary>
        /// Chooses which image manager to use and builds a decoder around it; it runs from the
        /// constructor and again on every ImgEditComponent assignment, each time creating a fresh
        /// decoder.
        /// </summary>
        private void InitializeImgEditComponent()
        {
            if (this.imgEditComponent == null)
            {
                // With no editor, a private manager is created, owned by this component and given
                // the validated license key.
                this.ICMgr = new CyraNia.Imaging.ICImageManager(this, this.license.LicenseKey, a.v(-1000543724));
            }
            else
            {
                // With an editor, its ImageManager is shared, so reads operate on the image
                // already loaded and displayed in that editor.
                this.ICMgr = this.imgEditComponent.ImageManager;
            }
            if (this.ICMgr != null)
            {
                // Load options are reset to their default value each time the manager is chosen,
                // including a shared editor manager.
                this.ICMgr.ImageLoadOptions = default(ICImageLoadPageOptions);
                this.icBarDecoder = new ICImageBarDecoder(this.ICMgr, a.v(-1000543724));
                // These two subscriptions are the only route by which decoded results and
                // completion reach this component's collection and events.
                this.icBarDecoder.ScanResult += new ICImageBarDecoder.ScanResultHandler(ScanResultEventHandle);
                this.icBarDecoder.ScanFinished += new ICImageBarDecoder.ScanFinishedHandler(ScanFinishedEventHandle);
            }
        }

        /// <summary>
        /// Raises WorkingStarted, resets the results, copies the option fields onto the decoder and
        /// dispatches on ImageBarcodePageType. An image must already be loaded into ICMgr; each
        /// public ReadBarcodes overload loads one before calling this.
        /// </summary>
        private void StartBarcodeRead()
        {
            if (this.workingStartHandlerDelegate != null)
            {
                this.workingStartHandlerDelegate(this);
            }
            this.barcodesResultCollection = new BarcodesResultCollection();
            // These casts convert by number, not by name. The nested orientation enum uses Auto =
            // -1, LeftToRight = 0, BottomToTop = 1, RightToLeft = 2 and TopToBottom = 3, so those
            // numbers, not the declaration order, must match the decoder's enum.
            this.icBarDecoder.BarcodeOrientation = (CyraNia.Imaging.ICImageBarcodeOrientation)this.imageBarcodeOrientation;
            this.icBarDecoder.BarcodeType = (CyraNia.Imaging.ICImageBarcodeType)this.imageBarcodeType;
            this.icBarDecoder.StopOnFirstResult = this.stopOnFirstResult;
            switch (this.icBarcodePageType)
            {
                case ICImageBarcodePageType.AllPages:
                    // AllPages hands the whole loaded image to the decoder without a page
                    // argument.
                    this.icBarDecoder.ReadImageBarcodes();
                    break;
                case ICImageBarcodePageType.SelectedPage:
                    // An attached editor's selected page overrides the SelectedPage property and
                    // is written back to it, so after the read the property shows the page that
                    // was actually scanned.
                    if (this.imgEditComponent != null)
                    {
                        this.SelectedPage = this.imgEditComponent.SelectedPage;
                    }
                    this.icBarDecoder.ReadImageBarcodes(this.SelectedPage);
                    break;
                case ICImageBarcodePageType.PageSelection:
                    // An editor selection takes priority over ImagePageSelection. It is copied
                    // into a new SelectionRectangle holding copies of the Point and Size values,
                    // so later edits to the editor's rectangle do not alter the stored one.
                    if (this.imgEditComponent != null && this.imgEditComponent.SelectionRectangle != null)
                    {
                        this.imagePageSelection = new SelectionRectangle(this.imgEditComponent.SelectionRectangle.StartSelectionLocation, this.imgEditComponent.SelectionRectangle.SelectionSize);
                        this.SelectedPage = this.imgEditComponent.SelectedPage;
                    }
                    // With no editor selection and no ImagePageSelection set, the read stops here;
                    // the exception is caught by the calling ReadBarcodes and reported through
                    // ErrorOccurred.
                    if (this.imagePageSelection == null)
                    {
                        throw new Exception(a.v(-1000543507));
                    }
                    // The rectangle is passed as X, Y, Width, Height. For example a selection at
                    // (10, 20) with size 100 x 50 becomes the arguments 10, 20, 100, 50 on the
                    // chosen page.
                    this.icBarDecoder.ReadImageBarcodes(this.SelectedPage, this.imagePageSelection.SelectionLocation.X, this.imagePageSelection.SelectionLocation.Y, this.imagePageSelection.SelectionSize.Width, this.imagePageSelection.SelectionSize.Height);
                    break;
                case ICImageBarcodePageType.ImageBarcodeZones:
                    {
                        // Zones come from barcode-zone annotations on the loaded pages;
                        // GetImageBarcodeZones calls into imgEditComponent, so this mode expects
                        // an editor to be attached.
                        List<ICImageBarDecoder.ImageBarcodeZone> barcodeZones = GetImageBarcodeZones(this.ICMgr.ICImage);
                        if (barcodeZones.Count > 0)
                        {
                            // The collection and the decoder options are set again here with the
                            // same values as above, just before the zone list is handed over.
                            this.barcodesResultCollection = new BarcodesResultCollection();
                            this.icBarDecoder.BarcodeOrientation = (CyraNia.Imaging.ICImageBarcodeOrientation)this.imageBarcodeOrientation;
                            this.icBarDecoder.BarcodeType = (CyraNia.Imaging.ICImageBarcodeType)this.imageBarcodeType;
                            this.icBarDecoder.StopOnFirstResult = this.stopOnFirstResult;
                            this.icBarDecoder.ReadImageBarcodeZones(barcodeZones);
                            return;
                        }
                        // When no page carries a barcode-zone annotation, no read starts and the
                        // exception is reported by the caller, as with a missing selection.
                        throw new Exception(a.v(-1000543598));
                    }
                // Any other ImageBarcodePageType value returns without starting a read, leaving
                // the fresh, empty results collection in place after WorkingStarted has fired.
                default:
                    return;
            }
        }

        /// <summary>
        /// Walks every page of the image and collects each annotation whose type is
        /// BarcodeZoneAnnotation, paired with that page's PagePosition; pages whose annotation list
        /// is null are skipped. For example two zones on the first page and one on the third give
        /// three entries, in page order and then annotation order. An image without zones yields an
        /// empty list.
        /// </summary>
        private List<ICImageBarDecoder.ImageBarcodeZone> GetImageBarcodeZones(ICImage image)
        {
            // The editor is refreshed with false before its pages' annotations are read.
            this.imgEditComponent.ImgEditRefresh(false);
            List<ICImageBarDecoder.ImageBarcodeZone> barcodeZones = new List<ICImageBarDecoder.ImageBarcodeZone>();
            foreach (ICImage.ICImagePage page in image.ImagePages)
            {
                if (page.ImageAnnotations != null)
                {
                    foreach (ICAnnotationObject annotation in page.ImageAnnotations.Items)
                    {
                        if (annotation.AnnotationObjectType == AnnotationType.BarcodeZoneAnnotation)
                        {
                            barcodeZones.Add(new ICImageBarDecoder.ImageBarcodeZone((ICBarcodeZoneAnnotation)annotation, page.PagePosition));
                        }
                    }
                }
            }
            return barcodeZones;
        }

        /// <summary>
        /// Reads the barcodes from the image file path or from the ImgEdit container component image.
        /// </summary>
        public void ReadBarcodes()
        {
            // Without an editor, any image already loaded is closed first, so the file at
            // ImageFilePath is loaded fresh on every call and edits to ImageFilePath take effect.
            // With an editor, its current image is kept and ImageFilePath is used only when the
            // editor has no pages loaded.
            try
            {
                if (this.imgEditComponent == null)
                {
                    if (this.ICMgr.ICImage != null && this.ICMgr.ICImage.ImagePagesCount > 0)
                    {
                        this.ICMgr.Close();
                    }
                }
                // For example an editor holding a three-page document skips loading and reads
                // those pages, while a private manager was just closed above and so always reloads
                // from the path.
                if (this.ICMgr.ICImage == null || this.ICMgr.ICImage.ImagePagesCount == 0)
                {
                    this.ICMgr.ImageFilePath = this.imageFilePath;
                    this.ICMgr.LoadImage();
                }
                StartBarcodeRead();
            }
            catch (Exception ex)
            {
                // Any exception from loading or starting the read lands here. It is reported with
                // fixed control and method name strings plus the message, and LastError is updated
                // only inside this check, so with no ErrorOccurred handler neither records the
                // failure.
                if (this.errorHandlerDelegate != null)
                {
                    this.errorHandlerDelegate(this, a.v(-1000543382), a.v(-1000543487), ex.Message);
                    SetLastError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Reads the barcodes from an image object.
        /// </summary>
        /// <param name="ImageBitmap">The image object.</param>
        public void ReadBarcodes(System.Drawing.Bitmap ImageBitmap)
        {
            try
            {
                // The bitmap goes into whichever manager is current, which is the editor's shared
                // manager when an editor is attached; ImageFilePath is not used on this path.
                this.ICMgr.LoadImage(ImageBitmap);
                StartBarcodeRead();
            }
            catch (Exception ex)
            {
                // Error handling matches the parameterless overload: reported through
                // ErrorOccurred with the same control and method strings, and LastError set only
                // when a handler exists.
                if (this.errorHandlerDelegate != null)
                {
                    this.errorHandlerDelegate(this, a.v(-1000543382), a.v(-1000543487), ex.Message);
                    SetLastError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Reads the barcodes from image data.
        /// </summary>
        /// <param name="ImageSource">The image data.</param>
        public void ReadBarcodes(byte[] ImageSource)
        {
            try
            {
                // The byte array is handed to the manager as image data; as with the bitmap
                // overload, no earlier image is closed here before loading.
                this.ICMgr.LoadImage(ImageSource);
                StartBarcodeRead();
            }
            catch (Exception ex)
            {
                if (this.errorHandlerDelegate != null)
                {
                    this.errorHandlerDelegate(this, a.v(-1000543382), a.v(-1000543487), ex.Message);
                    SetLastError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Reads the barcodes from an image uri path.
        /// </summary>
        /// <param name="ImageUri">The image uri path.</param>
        public void ReadBarcodes(System.Uri ImageUri)
        {
            try
            {
                // The URI is passed straight to the manager's loader; resolving and fetching it is
                // left to the manager.
                this.ICMgr.LoadImage(ImageUri);
                StartBarcodeRead();
            }
            catch (Exception ex)
            {
                if (this.errorHandlerDelegate != null)
                {
                    this.errorHandlerDelegate(this, a.v(-1000543382), a.v(-1000543487), ex.Message);
                    SetLastError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Aborts the running barcode read.
        /// </summary>
        public void AbortBarcodeRead()
        {
            // Forwards the abort to the decoder; icBarDecoder stays null only when
            // InitializeImgEditComponent found no manager, in which case this does nothing.
            try
            {
                if (this.icBarDecoder != null)
                {
                    this.icBarDecoder.AbortBarcodeRead();
                }
            }
            catch (Exception ex)
            {
                if (this.errorHandlerDelegate != null)
                {
                    // Failures here are reported with a different method-name string than the read
                    // methods, so a handler can tell an abort failure from a read failure.
                    this.errorHandlerDelegate(this, a.v(-1000543382), a.v(-1000543458), ex.Message);
                    SetLastError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Releases the resources used by the component.
        /// </summary>
        /// <param name="disposing">true to release managed resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Cleanup runs only when disposing and components is non-null. A private image manager
            // is closed here, while an editor's shared manager is left for the editor to manage.
            if (disposing && this.components != null)
            {
                if (this.imgEditComponent == null && this.ICMgr != null)
                {
                    this.ICMgr.Close();
                }
                if (this.license != null)
                {
                    // ImgBarDecoderLicense.Dispose has an empty body, so this releases nothing
                    // beyond dropping the reference.
                    this.license.Dispose();
                    this.license = null;
                }
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer initialization hook with no content; the constructor calls it first.
        /// </summary>
        private void InitializeComponent()
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the image file path.
        /// </summary>
        [DefaultValue("")]
        [Category("ImgBarDecoder")]
        [Description("Gets or sets the image file path.")]
        public string ImageFilePath
        {
            get
            {
                return this.imageFilePath;
            }
            set
            {
                // Only the parameterless ReadBarcodes reads this value; setting it does not load
                // anything by itself.
                imageFilePath = value;
            }
        }

        /// <summary>
        /// Gets or sets the image page selection rectangle.
        /// </summary>
        [Category("ImgBarDecoder")]
        [Description("Gets or sets the image page selection rectangle.")]
        public SelectionRectangle ImagePageSelection
        {
            get
            {
                return imagePageSelection;
            }
            set
            {
                // Consulted only in PageSelection mode, and replaced there by the editor's
                // selection when an attached editor has one.
                imagePageSelection = value;
            }
        }

        /// <summary>
        /// Gets or sets the image Barcode page read type.
        /// </summary>
        [DefaultValue(ICImageBarcodePageType.SelectedPage)]
        [Category("ImgBarDecoder")]
        [Description("Gets or sets the image Barcode page read type.")]
        public ICImageBarcodePageType ImageBarcodePageType
        {
            get
            {
                return icBarcodePageType;
            }
            set
            {
                // Chooses which branch StartBarcodeRead takes; values outside the four declared
                // ones make the read return without scanning.
                icBarcodePageType = value;
            }
        }

        /// <summary>
        /// Gets or sets the selected image page.
        /// </summary>
        [Category("ImgBarDecoder")]
        [Description("Gets or sets the selected image page.")]
        [DefaultValue(0)]
        public int SelectedPage
        {
            get
            {
                return selectedPage;
            }
            set
            {
                // Both SelectedPage and PageSelection modes overwrite this with the editor's
                // SelectedPage when an editor is attached, so a value set here only matters
                // without an editor.
                selectedPage = value;
            }
        }

        /// <summary>
        /// Gets the image barcode read type.
        /// </summary>
        [DefaultValue(ICImageBarcodeType.AUTO)]
        [Category("ImgBarDecoder")]
        [Description("Gets the image barcode read type.")]
        public ICImageBarcodeType ImageBarcodeType
        {
            get
            {
                return this.imageBarcodeType;
            }
            set
            {
                // Passed to the decoder by numeric value; the declared values run 0 through 9 and
                // then jump to 13 for CODE39EXT, so a new member must use the decoder's number.
                this.imageBarcodeType = value;
            }
        }

        /// <summary>
        /// Gets the image barcode read orientation.
        /// </summary>
        [Category("ImgBarDecoder")]
        [Description("Gets the image barcode read orientation.")]
        [DefaultValue(ICImageBarcodeOrientation.LeftToRight)]
        public ICImageBarcodeOrientation ImageBarcodeOrientation
        {
            get
            {
                return this.imageBarcodeOrientation;
            }
            set
            {
                // The field's default is 0, which is LeftToRight, matching the DefaultValue
                // attribute; Auto is -1 and must be set explicitly.
                this.imageBarcodeOrientation = value;
            }
        }


        /// <summary>
        /// Gets or sets the ImgEdit container component.
        /// </summary>
        [Category("ImgBarDecoder")]
        [Description("Gets or sets the ImgEdit container component.")]
        public ImgEdit ImgEditComponent
        {
            get
            {
                return this.imgEditComponent;
            }
            set
            {
                // Assigning an editor rebuilds the image manager and decoder around the editor's
                // manager; assigning null goes back to a newly created private manager, so any
                // image loaded before is no longer the one read.
                imgEditComponent = value;
                InitializeImgEditComponent();
            }
        }


        /// <summary>
        /// Gets the stop barcode read on first result.
        /// </summary>
        [Description("Gets the stop barcode read on first result.")]
        [DefaultValue(false)]
        [Category("ImgBarDecoder")]
        public bool StopOnFirstResult
        {
            get
            {
                return this.stopOnFirstResult;
            }
            set
            {
                // Copied onto the decoder at each read start; how early the decoder stops is up to
                // the decoder.
                this.stopOnFirstResult = value;
            }
        }

        /// <summary>
        /// Gets the image barcode read results.
        /// </summary>
        [Category("ImgBarDecoder")]
        [DefaultValue(null)]
        [Description("Gets the image barcode read results.")]
        public BarcodesResultCollection ReadedBarcodesResults
        {
            get
            {
                // Null until the first read; each read then substitutes a new collection rather
                // than clearing the old one, so a reference kept from an earlier read still holds
                // that read's results.
                return this.barcodesResultCollection;
            }
        }

        /// <summary>
        /// Gets the   last error message.
        /// </summary>
        [DefaultValue(null)]
        [Description("Gets the last error message.")]
        [Category("ImgBarDecoder")]
        public string LastError
        {
            get
            {
                return this.lastError;
            }
        }

        private void SetLastError(string ErrorMessage)
        {
            lastError = ErrorMessage;
        }


        /// <summary>
        /// Read-only code shown in the property grid through RegKeyStringEditor; it is assigned
        /// only once, in the constructor.
        /// </summary>
        [Category("ImgBarDecoder")]
        [Description("Gets the developer machine key code.")]
        [Editor(typeof(RegKeyStringEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [ReadOnly(true)]
        public string Registration
        {
            get
            {
                return registration;
            }
        }

        private void SetRegistration(string RegistrationCode)
        {
            registration = RegistrationCode;
        }
        #endregion

        #region Events

        /// <summary>
        /// Occurs on every barcode scan result.
        /// </summary>
        [Description("Occurs on every barcode scan result.")]
        [Category("ImgBarDecoder")]
        public event ScanResultHandler ScanResult
        {
            // Lock-free subscribe: read the current delegate, build the combined list, and let
            // CompareExchange install it only if the field still holds what was read; otherwise
            // retry with the newer value. If two threads both read null and add A and B, one wins,
            // the other sees the changed field and combines again, ending with both subscribed.
            add
            {
                ScanResultHandler handler1 = this.scanResultHandlerDelegate;
                ScanResultHandler handler2;
                do
                {
                    handler2 = handler1;
                    ScanResultHandler handler3 = (ScanResultHandler)System.Delegate.Combine(handler2, value);
                    handler1 = System.Threading.Interlocked.CompareExchange(ref scanResultHandlerDelegate, handler3, handler2);
                }
                while ((object)handler1 != (object)handler2);
            }
            // Same retry loop using Delegate.Remove; removing a handler that was never added
            // returns the same list, so CompareExchange succeeds and the loop ends after one pass
            // with nothing changed.
            remove
            {
                ScanResultHandler handler1 = this.scanResultHandlerDelegate;
                ScanResultHandler handler2;
                do
                {
                    handler2 = handler1;
                    ScanResultHandler handler3 = (ScanResultHandler)System.Delegate.Remove(handler2, value);
                    handler1 = System.Threading.Interlocked.CompareExchange(ref scanResultHandlerDelegate, handler3, handler2);
                }
                while ((object)handler1 != (object)handler2);
            }
        }

        /// <summary>
        /// Occurs when the barcode scan is finished.
        /// </summary>
        [Description("Occurs when the barcode scan is finished.")]
        [Category("ImgBarDecoder")]
        public event ScanFinishedHandler ScanFinished
        {
            // Uses the same compare-and-swap retry loop as ScanResult; ScanFinished is raised from
            // ScanFinishedEventHandle just before WorkingFinished.
            add
            {
                ScanFinishedHandler handler1 = this.scanFinishedHandlerDelegate;
                ScanFinishedHandler handler2;
                do
                {
                    handler2 = handler1;
                    ScanFinishedHandler handler3 = (ScanFinishedHandler)System.Delegate.Combine(handler2, value);
                    handler1 = System.Threading.Interlocked.CompareExchange(ref scanFinishedHandlerDelegate, handler3, handler2);
                }
                while ((object)handler1 != (object)handler2);
            }
            remove
            {
                ScanFinishedHandler handler1 = this.scanFinishedHandlerDelegate;
                ScanFinishedHandler handler2;
                do
                {
                    handler2 = handler1;
                    ScanFinishedHandler handler3 = (ScanFinishedHandler)System.Delegate.Remove(handler2, value);
                    handler1 = System.Threading.Interlocked.CompareExchange(ref scanFinishedHandlerDelegate, handler3, handler2);
                }
                while ((object)handler1 != (object)handler2);
            }
        }



        /// <summary>
        /// Occurs in every  start process long work.
        /// </summary>
        [Category("ImgBarDecoder")]
        [Description("Occurs in every start process long work.")]
        public event WorkingStartedEventHandler WorkingStarted
        {
            // Same compare-and-swap pattern; WorkingStarted fires at the top of StartBarcodeRead,
            // before the results collection is replaced and before the page mode is checked.
            add
            {
                WorkingStartedEventHandler handler1 = this.workingStartHandlerDelegate;
                WorkingStartedEventHandler handler2;
                do
                {
                    handler2 = handler1;
                    WorkingStartedEventHandler handler3 = (WorkingStartedEventHandler)System.Delegate.Combine(handler2, value);
                    handler1 = System.Threading.Interlocked.CompareExchange(ref workingStartHandlerDelegate, handler3, handler2);
                }
                while ((object)handler1 != (object)handler2);
            }
            remove
            {
                WorkingStartedEventHandler handler1 = this.workingStartHandlerDelegate;
                WorkingStartedEventHandler handler2;
                do
                {
                    handler2 = handler1;
                    WorkingStartedEventHandler handler3 = (WorkingStartedEventHandler)System.Delegate.Remove(handler2, value);
                    handler1 = System.Threading.Interlocked.CompareExchange(ref workingStartHandlerDelegate, handler3, handler2);
                }
                while ((object)handler1 != (object)handler2);
            }
        }

        /// <summary>
        /// Occurs in every processed item long work.
        /// </summary>
        [Category("ImgBarDecoder")]
        [Description("Occurs in every processed item long work.")]
        public event WorkingProgressEventHandler WorkingProgress
        {
            // Same compare-and-swap pattern; WorkingProgress fires from ScanResultEventHandle
            // right after ScanResult, once per decoded barcode.
            add
            {
                WorkingProgressEventHandler handler1 = this.workingProgressHandlerDelegate;
                WorkingProgressEventHandler handler2;
                do
                {
                    handler2 = handler1;
                    WorkingProgressEventHandler handler3 = (WorkingProgressEventHandler)System.Delegate.Combine(handler2, value);
                    handler1 = System.Threading.Interlocked.CompareExchange(ref workingProgressHandlerDelegate, handler3, handler2);
                }
                while ((object)handler1 != (object)handler2);
            }
            remove
            {
                WorkingProgressEventHandler handler1 = this.workingProgressHandlerDelegate;
                WorkingProgressEventHandler handler2;
                do
                {
                    handler2 = handler1;
                    WorkingProgressEventHandler handler3 = (WorkingProgressEventHandler)System.Delegate.Remove(handler2, value);
                    handler1 = System.Threading.Interlocked.CompareExchange(ref workingProgressHandlerDelegate, handler3, handler2);
                }
                while ((object)handler1 != (object)handler2);
            }
        }


        /// <summary>
        /// Occurs in every finished process long work.
        /// </summary>
        [Description("Occurs in every finished process long work.")]
        [Category("ImgBarDecoder")]
        public event WorkingFinishedEventHandler WorkingFinished
        {
            // Same compare-and-swap pattern; WorkingFinished fires from ScanFinishedEventHandle
            // after ScanFinished.
            add
            {
                WorkingFinishedEventHandler handler1 = this.workingFinishHandlerDelegate;
                WorkingFinishedEventHandler handler2;
                do
                {
                    handler2 = handler1;
                    WorkingFinishedEventHandler handler3 = (WorkingFinishedEventHandler)System.Delegate.Combine(handler2, value);
                    handler1 = System.Threading.Interlocked.CompareExchange(ref workingFinishHandlerDelegate, handler3, handler2);
                }
                while ((object)handler1 != (object)handler2);
            }
            remove
            {
                WorkingFinishedEventHandler handler1 = this.workingFinishHandlerDelegate;
                WorkingFinishedEventHandler handler2;
                do
                {
                    handler2 = handler1;
                    WorkingFinishedEventHandler handler3 = (WorkingFinishedEventHandler)System.Delegate.Remove(handler2, value);
                    handler1 = System.Threading.Interlocked.CompareExchange(ref workingFinishHandlerDelegate, handler3, handler2);
                }
                while ((object)handler1 != (object)handler2);
            }
        }

        /// <summary>
        /// Occurs every time one error raised.
        /// </summary>
        [Description("Occurs every time one error is raised.")]
        [Category("ImgBarDecoder")]
        public event ErrorOccurredEventHandler ErrorOccurred
        {
            // Same compare-and-swap pattern; ErrorOccurred is raised only from the catch blocks of
            // the read and abort methods, which also set LastError.
            add
            {
                ErrorOccurredEventHandler handler1 = this.errorHandlerDelegate;
                ErrorOccurredEventHandler handler2;
                do
                {
                    handler2 = handler1;
                    ErrorOccurredEventHandler handler3 = (ErrorOccurredEventHandler)System.Delegate.Combine(handler2, value);
                    handler1 = System.Threading.Interlocked.CompareExchange(ref errorHandlerDelegate, handler3, handler2);
                }
                while ((object)handler1 != (object)handler2);
            }
            remove
            {
                ErrorOccurredEventHandler handler1 = this.errorHandlerDelegate;
                ErrorOccurredEventHandler handler2;
                do
                {
                    handler2 = handler1;
                    ErrorOccurredEventHandler handler3 = (ErrorOccurredEventHandler)System.Delegate.Remove(handler2, value);
                    handler1 = System.Threading.Interlocked.CompareExchange(ref errorHandlerDelegate, handler3, handler2);
                }
                while ((object)handler1 != (object)handler2);
            }
        }

        #endregion

        #region Helper Classes

        /// <summary>
        /// Contains a barcode recognition result. Result is a text value from a decoded barcode and the barcode type value.
        /// </summary>
        public class BarcodesResult
        {
            /// <summary>
            /// All fields are filled through internal setters, so code outside this assembly sees a
            /// read-only result.
            /// </summary>
            private string text;
            /// <summary>
            /// From the decoder this is the decoder's Count; the string overloads of
            /// SetBarcodesResult set it to the text length, so "12345" gives 5.
            /// </summary>
            private int count;
            /// <summary>
            /// Stays 0 unless a decoder result or the zone overload supplies a value.
            /// </summary>
            private int zoneID;
            private int pageIndex;
            private ICImageBarcodeType barcodeType;

            /// <summary>
            /// Gets the barcode result text.
            /// </summary>
            public string Text
            {
                get
                {
                    return this.text;
                }
            }

            internal void SetText(string Text)
            {
                this.text = Text;
            }

            /// <summary>
            /// Gets the barcode length of the barcode result.
            /// </summary>
            public int Count
            {
                get
                {
                    return this.count;
                }
            }
            internal void SetCount(int Count)
            {
                this.count = Count;
            }

            /// <summary>
            /// Gets the image page selection zone identifier.
            /// </summary>
            public int ZoneID
            {
                get
                {
                    return this.zoneID;
                }
            }
            internal void SetZoneID(int ZoneID)
            {
                this.zoneID = ZoneID;
            }
            /// <summary>
            /// Gets the image barcode  page number.
            /// </summary>
            public int PageIndex
            {
                get
                {
                    return this.pageIndex;
                }
            }
            /// <summary>
            /// Stores the decoder's PageNumber unchanged into the field exposed as PageIndex.
            /// </summary>
            internal void SetPageNumber(int PageNumber)
            {
                this.pageIndex = PageNumber;
            }

            /// <summary>
            /// Gets the barcode result type.
            /// </summary>
            public ICImageBarcodeType BarcodeType
            {
                get
                {
                    return this.barcodeType;
                }
            }

            internal void SetBarcodeType(ICImageBarcodeType BarcodeType)
            {
                this.barcodeType = BarcodeType;
            }
        }

        /// <summary>
        /// Provides results for barcode recognition.
        /// </summary>
        public class BarcodesResultCollection : System.Collections.IEnumerable
        {
            /// <summary>
            /// Keyed by barcode text with an ordinal, case-insensitive comparer, so "abc" and "ABC"
            /// share one entry and the first stored wins. A null text cannot be stored, because
            /// Hashtable keys may not be null.
            /// </summary>
            private System.Collections.Hashtable barcodeResults = new System.Collections.Hashtable(System.StringComparer.OrdinalIgnoreCase);

            /// <summary>
            /// Initializes a new instance of the <see cref="BarcodesResultCollection"/> class.
            /// </summary>
            public BarcodesResultCollection()
            {
            }

            /// <summary>
            /// Gets the number of items in the the barcode results collection.
            /// </summary>
            public int Count
            {
                get
                {
                    return barcodeResults.Count;
                }
            }

            /// <summary>
            /// Gets a barcode results in the barcode results collection.
            /// </summary>
            public BarcodesResult this[int Index]
            {
                get
                {
                    // An out-of-range index returns null instead of throwing, including any index
                    // on an empty collection.
                    if (Index < 0 || Index >= this.barcodeResults.Count)
                    {
                        return null;
                    }
                    // Each access copies every value into a new array, and Hashtable value order
                    // is not insertion order, so index positions do not follow read order;
                    // enumerating with foreach avoids the copy.
                    BarcodesResult[] results = new BarcodesResult[this.barcodeResults.Count];
                    this.barcodeResults.Values.CopyTo(results, 0);
                    return results[Index];
                }
            }

            internal void SetBarcodesResult(BarcodesResult Result)
            {
                // The lookup comes before Add because Hashtable.Add throws on a duplicate key; an
                // existing entry is kept and the new result is discarded.
                BarcodesResult result = (BarcodesResult)this.barcodeResults[Result.Text];
                if (result == null)
                {
                    this.barcodeResults.Add(Result.Text, Result);
                }
            }
            /// <summary>
            /// Builds a result from text and type alone; Count becomes the text length while ZoneID
            /// and PageIndex stay 0.
            /// </summary>
            internal void SetBarcodesResult(string Text, ICImageBarcodeType BarcodeType)
            {
                BarcodesResult result = (BarcodesResult)this.barcodeResults[Text];
                if (result == null)
                {
                    result = new BarcodesResult();
                    result.SetText(Text);
                    result.SetCount(Text.Length);
                    result.SetBarcodeType(BarcodeType);
                    this.barcodeResults.Add(result.Text, result);
                }
            }

            /// <summary>
            /// Like the previous overload but also records the zone identifier; a duplicate text
            /// keeps the earlier zone.
            /// </summary>
            internal void SetBarcodesResult(string text, int zoneID, ICImageBarcodeType barcodeType)
            {
                BarcodesResult result = (BarcodesResult)this.barcodeResults[text];
                if (result == null)
                {
                    result = new BarcodesResult();
                    result.SetText(text);
                    result.SetCount(text.Length);
                    result.SetZoneID(zoneID);
                    result.SetBarcodeType(barcodeType);
                    this.barcodeResults.Add(result.Text, result);
                }
            }


            /// <summary>
            /// Returns an enumerator that can iterate through a collection..
            /// </summary>
            public System.Collections.IEnumerator GetEnumerator()
            {
                // Enumerates the stored results in Hashtable order, which is the same order the
                // indexer uses for an unchanged collection.
                return this.barcodeResults.Values.GetEnumerator();
            }
        }

        /// <summary>
        /// The image selection rectangle.
        /// </summary>
        public class SelectionRectangle
        {
            /// <summary>
            /// Point and Size are value types, so the single-argument constructor leaves the size
            /// at 0 x 0, which PageSelection mode would pass on as width 0 and height 0.
            /// </summary>
            private Point location;

            private Size size;

            /// <summary>
            /// Initializes a new instance of the <see cref="SelectionRectangle"/> class.
            /// </summary>
            /// <param name="SelectionLocation">The start selection position.</param>
            public SelectionRectangle(Point SelectionLocation)
            {
                location = SelectionLocation;
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="SelectionRectangle"/> class.
            /// </summary>
            /// <param name="SelectionLocation">The start selection position.</param>
            /// <param name="SelectionSize">The selection rectangle size.</param>
            public SelectionRectangle(Point SelectionLocation, Size SelectionSize)
            {
                location = SelectionLocation;
                this.size = SelectionSize;
            }

            /// <summary>
            /// Gets or sets the start selection position.
            /// </summary>
            public Point SelectionLocation
            {
                get
                {
                    return location;
                }
                set
                {
                    location = value;
                }
            }

            /// <summary>
            /// Gets or sets the selection rectangle size.
            /// </summary>
            public Size SelectionSize
            {
                get
                {
                    return this.size;
                }
                set
                {
                    this.size = value;
                }
            }
        }

        #endregion

        #region Enums

        /// <summary>
        /// Defines the type of barcode orientation.
        /// </summary>
        public enum ICImageBarcodeOrientation
        {
            /// <summary>
            /// Automatic Barcode Read Orientation - The Barcode Read is done in all supported orientations.
            /// </summary>
            Auto = -1,
            /// <summary>
            /// Horizontal Left to Right Barcode Read Orientation.
            /// </summary>
            LeftToRight = 0,
            /// <summary>
            /// Vertical Top to  Bottom Barcode Read Orientation.
            /// </summary>
            TopToBottom = 3,
            /// <summary>
            /// Horizontal Right to  Left Barcode Read Orientation.
            /// </summary>
            RightToLeft = 2,
            /// <summary>
            /// Vertical Bottom to Top Barcode Read Orientation.
            /// </summary>
            BottomToTop = 1,
        }

        /// <summary>
        /// Defines the type of image barcode page read.
        /// </summary>
        public enum ICImageBarcodePageType
        {
            /// <summary>
            /// The entire image all pages in barcode read zone.
            /// </summary>
            AllPages = 0,
            /// <summary>
            /// Only the selected image page.
            /// </summary>
            SelectedPage = 1,
            /// <summary>
            /// Only the selected rectangle in the image selected page. 
            /// </summary>
            PageSelection = 2,
            /// <summary>
            /// Read the barcode annotations from the image.
            /// </summary>
            ImageBarcodeZones = 3

        }


        /// <summary>
        /// Defines the supported image barcode types.
        /// </summary>
        public enum ICImageBarcodeType
        {
            /// <summary>
            /// Automatic barcode search mode
            /// </summary>
            AUTO = 0,

            /// <summary>
            /// EAN-13 barcode
            /// </summary>
            EAN13 = 1,

            /// <summary>
            /// UPC-A barcode
            /// </summary>
            UPCA = 2,

            /// <summary>
            /// ILV 2/5 - Interleaved 2 of 5 barcode
            /// </summary>
            ILV2OF5 = 3,

            /// <summary>
            /// Code 39 barcode
            /// </summary>
            CODE39 = 4,

            /// <summary>
            /// Code 11 barcode
            /// </summary>
            CODE11 = 5,

            /// <summary>
            /// Code 93 barcode
            /// </summary>
            CODE93 = 6,

            /// <summary>
            /// EAN-8 barcode
            /// </summary>
            EAN8 = 7,

            /// <summary>
            /// CODABAR barcode
            /// </summary>
            CODABAR = 8,

            /// <summary>
            /// CODE128 barcode
            /// </summary>
            CODE128 = 9,

            /// <summary>
            /// Code 39 extended barcode
            /// </summary>
            CODE39EXT = 13
        }
        #endregion


        #region 重构

        /// <summary>
        /// Supplies the license for ImgBarDecoder through LicenseManager.Validate, with separate
        /// paths for run time and design time and dialogs shown on failures.
        /// </summary>
        internal sealed class ImgBarDecoderLicenseProvider : LicenseProvider
        {
            /// <summary>
            /// Records the context and type, then branches on UsageMode. Run time never throws from
            /// here and always returns a license, possibly with a null key; design time throws
            /// LicenseException when registration fails.
            /// </summary>
            public override License GetLicense(LicenseContext lContext, System.Type tType, object oInstance, bool fAllowExceptions)
            {
                string licenseKey = string.Empty;
                _licenseContext = lContext;
                _licenseContextType = tType;
                if (lContext.UsageMode == LicenseUsageMode.Runtime)
                {
                    // At run time the key comes from the context's saved keys. When none is saved,
                    // an error dialog is shown and a license with a null key is returned, so
                    // construction continues and a private image manager receives that null key.
                    licenseKey = lContext.GetSavedLicenseKey(tType, null);
                    _applicationSecurity = new ApplicationSecurity(this, licenseKey);
                    if (licenseKey == null)
                    {
                        LicenseErrorDialog dialog = new LicenseErrorDialog(this);
                        dialog.ErrorDescription = global::a.v(-1000543677);
                        dialog.ShowDialog();
                        return new ImgBarDecoderLicense(licenseKey);
                    }
                    // Verification runs only for a product that is neither locked by file nor a
                    // demo; both branches then take ReadedLicense as the key.
                    if (!_applicationSecurity.LockedByFile && !_applicationSecurity.IsDemoProduct)
                    {
                        _applicationSecurity.VerifyLicense();
                        licenseKey = _applicationSecurity.ReadedLicense;
                    }
                    else
                    {
                        licenseKey = _applicationSecurity.ReadedLicense;
                    }
                    // CheckRegsitration in Runtime mode returns true on every path, so at run time
                    // the read key is saved back into the context after any dialog it shows.
                    if (CheckRegsitration(LicenseUsageMode.Runtime) == true)
                    {
                        lContext.SetSavedLicenseKey(tType, licenseKey);
                    }
                    else
                    {
                        CyraNia.Environment.Dialogs.Win32.LicenseErrorDialog error = new CyraNia.Environment.Dialogs.Win32.LicenseErrorDialog(this);
                        error.ErrorDescription = global::a.v(-1000543617);
                        error.ShowDialog();
                        return new ImgBarDecoderLicense(licenseKey);
                    }
                }
                else
                {
                    // Design time starts from a null key; a successful check saves ReadedLicense
                    // into the context, and a failed one throws, which propagates out of the
                    // component constructor.
                    _applicationSecurity = new ApplicationSecurity(this, null);
                    if (CheckRegsitration(LicenseUsageMode.Designtime) == true)
                    {
                        licenseKey = _applicationSecurity.ReadedLicense;
                        lContext.SetSavedLicenseKey(tType, licenseKey);
                    }
                    else
                    {
                        throw new LicenseException(tType);
                    }
                }
                return new ImgBarDecoderLicense(licenseKey);
            }

            private LicenseContext _licenseContext;
            private System.Type _licenseContextType;
            private ApplicationSecurity _applicationSecurity;

            /// <summary>
            /// Design time returns true when the product list contains this product's code.
            /// Otherwise a non-empty CPU key code may show a registration dialog and returns true,
            /// an empty CPU key code may show an error dialog and returns false, and a null CPU key
            /// code matches neither test and reaches the final true. Run time may show a
            /// registration dialog and always returns true.
            /// </summary>
            private bool CheckRegsitration(LicenseUsageMode RunMode)
            {
                if (RunMode == LicenseUsageMode.Designtime)
                {
                    if (Array.IndexOf(_applicationSecurity.Products, global::a.v(-1000543724)) != -1)
                    {
                        return true;
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(_applicationSecurity.CPUKeyCode))
                        {
                            // The LicenseInstance visibility flags suppress the dialog, and any
                            // exception from building or showing it is swallowed so it cannot
                            // change the result.
                            if (!LicenseInstance.RegDialogVisibility)
                            {
                                try
                                {
                                    CyraNia.Environment.Dialogs.Win32.RegistrationDialog regDialog = new CyraNia.Environment.Dialogs.Win32.RegistrationDialog(this);
                                    regDialog.Registration = _applicationSecurity;
                                    regDialog.ShowDialog();
                                }
                                catch
                                {

                                }
                            }
                            return true;
                        }
                        else if (_applicationSecurity.CPUKeyCode == string.Empty)
                        {
                            if (!LicenseInstance.ExDialogVisibility)
                            {
                                try
                                {
                                    CyraNia.Environment.Dialogs.Win32.LicenseErrorDialog errorDialog = new CyraNia.Environment.Dialogs.Win32.LicenseErrorDialog(this);
                                    errorDialog.ErrorDescription = global::a.v(-1000543709);
                                    errorDialog.ShowDialog();
                                }
                                catch
                                {

                                }
                            }
                            return false;
                        }
                    }
                }
                else if (RunMode == LicenseUsageMode.Runtime)
                {
                    if (Array.IndexOf(_applicationSecurity.Products, global::a.v(-1000543724)) == -1)
                    {
                        if (!LicenseInstance.RegDialogVisibility)
                        {
                            // IsMethodCall is set to false before showing the run-time
                            // registration dialog, which appears only when the product list lacks
                            // this product's code.
                            RunTimeRegistrationDialog errorDialog = new RunTimeRegistrationDialog(this);
                            errorDialog.IsMethodCall = false;
                            errorDialog.ShowDialog();
                        }
                    }
                    return true;
                }
                return true;
            }
        }

        /// <summary>
        /// Carries the key chosen by the provider; its Dispose has no work to do, so disposing it
        /// only matters to callers that drop the reference.
        /// </summary>
        internal sealed class ImgBarDecoderLicense : License
        {
            private string _LicenseKey = string.Empty;

            internal ImgBarDecoderLicense(string ValidKey)
            {
                _LicenseKey = ValidKey;
            }

            public override string LicenseKey
            {
                get
                {
                    return _LicenseKey;
                }
            }

            public override void Dispose()
            {
            }
        }
        #endregion

        /// <summary>
        /// Occurs every time one error is raised.
        /// </summary>
        public delegate void ErrorOccurredEventHandler(object sender, string ControlName, string MethodName, string ErrorMessage);

        /// <summary>
        /// Occurs when the barcode scan is finished.
        /// </summary>
        public delegate void ScanFinishedHandler(object sender, bool Sucess, string Message);

        /// <summary>
        /// Occurs on every barcode scan result.
        /// </summary>
        public delegate void ScanResultHandler(object sender, BarcodesResult Result);

        /// <summary>
        /// Occurs in every finished process long work.
        /// </summary>
        public delegate void WorkingFinishedEventHandler(object sender);

        /// <summary>
        /// Occurs in every processed item long work.
        /// </summary>
        public delegate void WorkingProgressEventHandler(object sender, int Total, int Value);

        /// <summary>
        /// Occurs in every  start process long work.
        /// </summary>
        public delegate void WorkingStartedEventHandler(object sender);
    }
}
