using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Printing;
using System.Windows.Resources;
using CyraNia.Environment;
using CyraNia.Imaging;
using CyraNia.SL.Imaging;
using CyraNia.SL.Imaging.Annotations;
using CyraNia.SL.Utilities;

namespace CyraNia.SL.Imaging
{
    /// <summary>
    /// ImgPrint user control
    /// </summary>
    public class ImgPrint : Control
    {
        #region Members

        /// <summary>
        /// Print the image with or without annotations
        /// </summary>
        private bool _PrintWithAnnotations;
        /// <summary>
        /// Image edit user control
        /// </summary>
        private ImgEdit _ImgEditComponent;
        /// <summary>
        /// Image annotations user control
        /// </summary>
        private ImgAnnotations _ImgAnnotationsComponent;
        /// <summary>
        /// Print the entire image with options or a range of pages
        /// </summary>
        private ICImagePrintPageOptions _ImagePrintPageOptions = ICImagePrintPageOptions.All;
        /// <summary>
        /// A collection of pages for printing
        /// </summary>
        private List<int> _PrintPageRange = new List<int>();
        /// <summary>
        /// A collection of non cached pages used for loading
        /// </summary>
        private List<int> _PrintPageRangeTemp;
        /// <summary>
        /// Stores requested fit options for printing
        /// </summary>
        private ICImagePrintOptions _ImagePrintFitOptions;
        /// <summary>
        /// The name of the printed document
        /// </summary>
        private string _PrintJobName = string.Empty;
        /// <summary>
        /// The printing page
        /// </summary>
        private Grid _PrintingPage;
        /// <summary>
        /// The printing page annotations container
        /// </summary>
        private Canvas _PrintingPageAnnotations;
        /// <summary>
        /// The print document
        /// </summary>
        private PrintDocument _PrintDocument;
        //Print button within control template
        private Button _PrintButton;
        //Cancel button within control template
        private Button _CancelButton;
        //User messages text block within control template
        private TextBlock _UserMessages;
        //Loading progress text block within control template
        private TextBlock _ProgressMessages;
        /// <summary>
        /// Index of the page to print when the page option is Page; -1 means no page chosen, and
        /// LoadImgPrintComponent reports any value outside 0 to ImagePagesCount - 1 as an error.
        /// </summary>
        private int _ImgPrint_SinglePrint_Page = -1;
        /// <summary>
        /// The control exit print waiting loop
        /// </summary>
        private bool _ExitPrintLoop = false;
        /// <summary>
        /// User break out of the control print loop
        /// </summary>
        private bool _UserExitPrintLoop = false;
        /// <summary>
        /// The printing page 
        /// </summary>
        private int _PrintPage = 0;
        /// <summary>
        /// The pages to print count
        /// </summary>
        private int _PageCount = 1;
        /// <summary>
        /// Non cached pages
        /// </summary>
        private int _PagesToLoadCount = 0;
        /// <summary>
        /// Print button caption
        /// </summary>
        private string _PrintMessage = "Please press print to start...";
        /// <summary>
        /// Loading pages caption
        /// </summary>
        private string _LoadingMessage = "Loading non cached pages...";
        /// <summary>
        /// Loading progress caption
        /// </summary>
        private string _LoadingProgressMessage = "Caching page {0} of {1}";
        #endregion
        #region Construction

        /// <summary>
        /// ImgPrint user control
        /// </summary>
        public ImgPrint()
        {
            // Ties the control to the default style whose template must supply the ImgPrintButton,
            // ImgPrintCancelButton, UserMessages and ProgressMessages parts that OnApplyTemplate
            // looks up.
            this.DefaultStyleKey = typeof(ImgPrint);
            this.Loaded += new RoutedEventHandler(ImgPrint_Loaded);
            if (!(Helper.IsInDesignMode))
            {
                // The control stays hidden at run time until Print finds pages that still need
                // caching; in the designer it stays visible so the template can be edited.
                this.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// user control loaded event
        /// </summary>
        /// <param name="sender">The object raising the event</param>
        /// <param name="e">The event data</param>
        private void ImgPrint_Loaded(object sender, RoutedEventArgs e)
        {
            // Forces left to right layout whatever flow direction the host page uses.
            this.FlowDirection = System.Windows.FlowDirection.LeftToRight;
        }

        /// <summary>
        /// Override user control applying template event
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Each required template part is looked up by name, and a missing part throws, so a
            // custom template must keep all four names.
            _PrintButton = base.GetTemplateChild("ImgPrintButton") as Button;
            if (this._PrintButton == null)
            {
                throw new Exception("ICImgPrint error: PrintButton part wasn't found within the user control template");
            }
            _CancelButton = base.GetTemplateChild("ImgPrintCancelButton") as Button;
            if (this._CancelButton == null)
            {
                throw new Exception("ICImgPrint error: CancelButton part wasn't found within the user control template");
            }
            _UserMessages = base.GetTemplateChild("UserMessages") as TextBlock;
            if (this._UserMessages == null)
            {
                throw new Exception("ICImgPrint sample error: UserMessages part wasn't found within the user control template");
            }
            _ProgressMessages = base.GetTemplateChild("ProgressMessages") as TextBlock;
            if (this._ProgressMessages == null)
            {
                throw new Exception("ICImgPrint sample error: ProgressMessages part wasn't found within the user control template");
            }

            //Set the print button default enable state
            if (this._PrintButton != null)
            {
                // Printing is held back until every requested page is cached; the PageCached
                // handler enables the button again.
                this._PrintButton.IsEnabled = false;
                this._PrintButton.Click += new RoutedEventHandler(ImgPrintButton_Click);
            }
            //Set the cancel operation button
            if (this._CancelButton != null)
            {
                this._CancelButton.Click += new RoutedEventHandler(m_ImgPrintCancelButton_Click);
            }
            //Display the current user messages
            if (this._UserMessages != null)
            {
                // An empty LoadingMessage falls back to the built-in caption so the text block
                // never shows blank.
                if (!string.IsNullOrEmpty(_LoadingMessage))
                {
                    this._UserMessages.Text = _LoadingMessage;
                }
                else
                {
                    this._UserMessages.Text = "Loading non cached pages...";
                }
            }
        }

        /// <summary>
        /// Occurs on every sucessfull cached page
        /// </summary>
        /// <param name="sender">The onject raising the event</param>
        /// <param name="pageIndex">The current loaded page position</param>
        private void m_ImgEditComponent_PageCached(object sender, int pageIndex)
        {
            // ImgEdit may raise PageCached off the UI thread, so the list update and the button
            // and text changes are marshalled through the Dispatcher.
            this.Dispatcher.BeginInvoke(new Action(delegate
                {
                    // A count of one is taken as the last outstanding page when it matches
                    // pageIndex. The handler unhooks itself so later cache events from
                    // ImgEdit are ignored, then unlocks printing.
                    if (_PrintPageRangeTemp.Count == 1 && _PrintPageRangeTemp.Contains(pageIndex))
                    {
                        //Do not allow more page loading events
                        _ImgEditComponent.PageCached -= new ImgEdit.PageCachedDelegate(m_ImgEditComponent_PageCached);
                        //Clear the collection
                        _PrintPageRangeTemp.Clear();
                        //Enable the printing button
                        if (this._PrintButton != null)
                        {
                            this._PrintButton.IsEnabled = true;
                        }
                        //Display user message
                        if (this._UserMessages != null)
                        {
                            if (!string.IsNullOrEmpty(_PrintMessage))
                            {
                                this._UserMessages.Text = _PrintMessage;
                            }
                            else
                            {
                                this._UserMessages.Text = "Please press print to start...";
                            }
                        }
                        return;
                    }
                    // Removing an index that is not in the list does nothing, so a duplicate or
                    // unrelated cache event only leaves the count unchanged.
                    _PrintPageRangeTemp.Remove(pageIndex);
                }));
        }

        /// <summary>
        /// When the viewer closes its image there is nothing left to print, so the dialog is
        /// hidden.
        /// </summary>
        private void m_ImgEditComponent_ImageClosed(object sender)
        {
            this.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Print button click event
        /// </summary>
        /// <param name="sender">The print button</param>
        /// <param name="e">The event data</param>
        private void ImgPrintButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The dialog hides before the system print dialog opens. An error is passed on
                // only when ErrorOccurred has a handler, and LastError is set only in that case.
                this.Visibility = Visibility.Collapsed;
                StartPrint();
            }
            catch (Exception ex)
            {
                if (ErrorOccurred != null)
                {
                    ErrorOccurred(this, "ImgPrint", "btnOK_Click", ex.Message);
                    //Store last error
                    LastError = ex.Message;
                }
            }
        }

        /// <summary>
        /// Print cancel button click event
        /// </summary>
        /// <param name="sender">The cancel button</param>
        /// <param name="e">The event data</param>
        private void m_ImgPrintCancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Stops any caching in progress and releases the print document.
            CancelPrint();
        }

        #endregion
        #region Properties

        /// <summary>
        /// Sets the ImgEdit container component
        /// </summary>
        [Description("Sets the ImgEdit container component.")]
        [Category("ImgPrint")]
        public ImgEdit ImgEditComponent
        {
            set
            {
                _ImgEditComponent = value;
            }
        }

        /// <summary>
        /// Sets the ImgAnnotations container component
        /// </summary>
        [Description("Sets the ImgAnnotations container component.")]
        [Category("ImgPrint")]
        public ImgAnnotations ImgAnnotationsComponent
        {
            set
            {
                _ImgAnnotationsComponent = value;
            }
        }

        /// <summary>
        /// Gets or sets the print job name
        /// </summary>
        [Description("Gets or sets the print job name.")]
        [Category("ImgPrint")]
        public string PrintJobName
        {
            get { return _PrintJobName; }
            set { _PrintJobName = value; }
        }

        /// <summary>
        /// Gets or sets the print image with or without annotations
        /// </summary>
        [Description("Gets or sets the print image with or without annotations.")]
        [Category("ImgPrint")]
        public bool PrintWithAnnotations
        {
            get { return _PrintWithAnnotations; }
            set { _PrintWithAnnotations = value; }
        }

        /// <summary>
        /// Gets or sets the image print fit options
        /// </summary>
        [Description("Gets or sets the image print fit options.")]
        [Category("ImgPrint")]
        public ICImagePrintOptions ImagePrintFitOptions
        {
            get { return _ImagePrintFitOptions; }
            set { _ImagePrintFitOptions = value; }
        }

        /// <summary>
        /// Gets or sets the image print page options
        /// </summary>
        [Description("Gets or sets the image print page options.")]
        [Category("ImgPrint")]
        public ICImagePrintPageOptions ImagePrintPageOptions
        {
            get { return _ImagePrintPageOptions; }
            set { _ImagePrintPageOptions = value; }
        }

        /// <summary>
        /// Holds the control last error 
        /// </summary>
        [Description("Gets the last error message.")]
        [Category("ImgPrint")]
        [DefaultValue(null)]
        public string LastError { get; private set; }

        /// <summary>
        ///  Gets or sets the loading pages user message
        /// </summary>
        [Description(" Gets or sets the loading pages user message.")]
        [Category("ImgPrint")]
        [DefaultValue("Loading non cached pages...")]
        public string LoadingMessage
        {
            get { return _LoadingMessage; }
            set { _LoadingMessage = value; }
        }

        /// <summary>
        ///  Gets or sets the loading pages progress user message
        /// </summary>
        [Description(" Gets or sets the loading pages progress user message.")]
        [Category("ImgPrint")]
        [DefaultValue("Caching page {0} of {1}")]
        public string LoadingProgressMessage
        {
            get { return _LoadingProgressMessage; }
            set { _LoadingProgressMessage = value; }
        }

        /// <summary>
        /// Gets or sets the print image user message
        /// </summary>
        [Description(" Gets or sets the print image user message.")]
        [Category("ImgPrint")]
        [DefaultValue("Please press print to start...")]
        public string PrintMessage
        {
            get { return _PrintMessage; }
            set { _PrintMessage = value; }
        }

        /// <summary>
        /// Gets or sets the print page number
        /// </summary>
        [Description(" Gets or sets the print page number.")]
        [Category("ImgPrint")]
        [DefaultValue(-1)]
        public int PrintPage
        {
            get { return _ImgPrint_SinglePrint_Page; }
            set { _ImgPrint_SinglePrint_Page = value; }
        }

        /// <summary>
        /// Gets or sets the print page range collection
        /// </summary>
        [Description(" Gets or sets the print page range collection.")]
        [Category("ImgPrint")]
        public List<int> PrintPageRange
        {
            get { return _PrintPageRange; }
            set { _PrintPageRange = value; }
        }

        #endregion
        #region Events/Delegates

        /// <summary>
        /// Occurs on every sucessfull cached page
        /// </summary>
        [Description("Occurs on every sucessfull cached page.")]
        [Category("ImgPrint")]
        public event PageCachedEventHandler PageCached;

        /// <summary>
        /// Occurs every time one error is raised
        /// </summary>
        [Description("Occurs every time one error is raised.")]
        [Category("ImgPrint")]
        public event ErrorOccurredEventHandler ErrorOccurred;

        /// <summary>
        /// Prepare for document printing
        /// </summary>
        private void LoadImgPrintComponent()
        {
            //Check if the container is ok
            if (_ImgEditComponent == null)
            {
                // Each check in this method only reports through LastError and ErrorOccurred and
                // then carries on. With no container, the next line throws, and Print's catch
                // block reports that exception.
                LastError = "Error no container defined *";
                if (ErrorOccurred != null)
                {
                    ErrorOccurred(this, "ImgPrint", "btnOK_Click", LastError);
                }
            }
            // Removes the handler before adding it, so repeated Print calls leave only one
            // ImageClosed subscription.
            _ImgEditComponent.ImageClosed -= new ImgEdit.ImageClosedEventHandler(m_ImgEditComponent_ImageClosed);
            _ImgEditComponent.ImageClosed += new ImgEdit.ImageClosedEventHandler(m_ImgEditComponent_ImageClosed);
            //Check if the control has already an image defined
            if (_ImgEditComponent.ICActualImage == null ||
                _ImgEditComponent.ICActualImage.ImagePages == null ||
                _ImgEditComponent.ICActualImage.ImagePages.Count == 0)
            {
                LastError = "Doesn't seams there is an image loaded";
                if (ErrorOccurred != null)
                {
                    ErrorOccurred(this, "ImgPrint", "btnOK_Click", LastError);
                }
            }
            //Check if it's printing with annotations
            if (_PrintWithAnnotations == true)
            {
                if (_ImgAnnotationsComponent == null)
                {
                    LastError = "Print With Annotations failed because there is no ImgAnnotations";
                    if (ErrorOccurred != null)
                    {
                        ErrorOccurred(this, "ImgPrint", "btnOK_Click", LastError);
                    }
                }
            }
            // PrintPageRange can be set to null from outside, so an empty list takes its place
            // before the switch below fills it.
            if (_PrintPageRange == null)
            {
                _PrintPageRange = new List<int>();
            }
            //Determine the desired print options
            switch (_ImagePrintPageOptions)
            {
                // All builds the indexes 0 to ImagePagesCount - 1 in order. For example, 3 pages
                // give the list {0, 1, 2}.
                case ICImagePrintPageOptions.All:
                    _PrintPageRange.Clear();
                    for (int i = 0; i < _ImgEditComponent.ICActualImage.ImagePagesCount; i++)
                    {
                        _PrintPageRange.Add(i);
                    }
                    break;
                case ICImagePrintPageOptions.Page:
                    _PrintPageRange.Clear();
                    // The valid range is 0 to ImagePagesCount - 1, so with 5 pages, 5 is rejected.
                    // The page is added after this check either way.
                    if (_ImgPrint_SinglePrint_Page < 0 ||
                       _ImgPrint_SinglePrint_Page > _ImgEditComponent.ICActualImage.ImagePagesCount - 1)
                    {
                        LastError = "Single page printing error: Page number doesn't seams valid";
                        if (ErrorOccurred != null)
                        {
                            ErrorOccurred(this, "ImgPrint", "btnOK_Click", LastError);
                        }
                    }
                    _PrintPageRange.Add(_ImgPrint_SinglePrint_Page);
                    break;
                case ICImagePrintPageOptions.Range:
                    // Range keeps the caller's list as it is. Its order and any duplicates become
                    // the print order.
                    if (_PrintPageRange == null ||
                        _PrintPageRange.Count == 0)
                    {
                        LastError = "Range printing option seams to be empty";
                        if (ErrorOccurred != null)
                        {
                            ErrorOccurred(this, "ImgPrint", "btnOK_Click", LastError);
                        }
                    }
                    // Stops at the first index out of range and reports it. The list itself is
                    // left unchanged.
                    foreach (int p in _PrintPageRange)
                    {
                        int page = p;
                        if (page < 0 || page > (_ImgEditComponent.ICActualImage.ImagePagesCount - 1))
                        {
                            LastError = "Range printing option error: Page number doesn't seams valid";
                            if (ErrorOccurred != null)
                            {
                                ErrorOccurred(this, "ImgPrint", "btnOK_Click", LastError);
                            }
                            break;
                        }
                    }
                    break;
                case ICImagePrintPageOptions.Selected:
                    _PrintPageRange.Clear();
                    // Takes the viewer's current selected page when Print runs, not when this
                    // option was set.
                    _PrintPageRange.Add(_ImgEditComponent.SelectedPage);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Check the printing page range pages existency
        /// </summary>
        /// <returns></returns>
        private bool PrintPageRangeExistency()
        {
            // Returns false as soon as one requested page is not loaded. An empty range returns
            // true. An out-of-range index throws from the ImagePages indexer.
            int page = -1;
            foreach (int p in _PrintPageRange)
            {
                page = p;
                if (!_ImgEditComponent.ICActualImage.ImagePages[page].ImagePageLoaded)
                    return false;
            }
            return true;
        }


        /// <summary>
        /// Collects the requested pages that are not yet loaded and asks ImgEdit to load only
        /// those. The PageCached handler then removes each page from the list as it arrives.
        /// </summary>
        private void ConstructPageCacheRange()
        {
            int page = -1;
            if (_PrintPageRangeTemp == null)
            {
                _PrintPageRangeTemp = new List<int>();
            }
            // Unhooking before the handler is added again keeps a single subscription across
            // repeated Print calls.
            _ImgEditComponent.PageCached -= new ImgEdit.PageCachedDelegate(m_ImgEditComponent_PageCached);
            _PrintPageRangeTemp.Clear();
            foreach (int p in _PrintPageRange)
            {
                page = p;
                if (!_ImgEditComponent.ICActualImage.ImagePages[page].ImagePageLoaded)
                {
                    _PrintPageRangeTemp.Add(page);
                }
            }
            // The number of pages to load is recorded before loading starts; _PrintPageRangeTemp
            // then shrinks as pages arrive.
            _PagesToLoadCount = _PrintPageRangeTemp.Count;
            _ImgEditComponent.PageCached += new ImgEdit.PageCachedDelegate(m_ImgEditComponent_PageCached);
            //Cache the non cached pages only
            _ImgEditComponent.LoadPageRange(_PrintPageRangeTemp);
        }


        /// <summary>
        /// New printing page event
        /// </summary>
        /// <param name="sender">The page</param>
        /// <param name="e">The event data</param>
        private void m_PrintDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            //Get the next page for printing
            int page = _PrintPageRange[_PrintPage];
            //Create a new printing page
            CreatePrintingPage(_ImgEditComponent.ICActualImage.ImagePages[page].PageConversionStream);
            //Resize the printing page according to the fit options
            ResizePrintingPage(_ImgEditComponent.ICActualImage.ImagePages[page].ImagePageProperties, e.PrintableArea, page);
            //Display the printing page 
            e.PageVisual = this._PrintingPage;
            // _PrintPage is the position in _PrintPageRange, not a page number. Once it reaches
            // the count, this is the last page.
            this._PrintPage++;
            // After a cancel, HasMorePages keeps its default value and the handler stays attached.
            if (_ExitPrintLoop == false)
            {
                // A single-page range, a user exit or the end of the list ends the job and unhooks
                // the handler, so a later document gets no stale calls.
                if (_UserExitPrintLoop == true ||
                    _PrintPageRange.Count == 1 ||
                    _PrintPage == _PrintPageRange.Count)
                {
                    e.HasMorePages = false;
                    //Clean the print event
                    this._PrintDocument.PrintPage -= new EventHandler<PrintPageEventArgs>(m_PrintDocument_PrintPage);
                }
                else
                {
                    e.HasMorePages = true;
                }
            }
        }

        /// <summary>
        /// Print ended event
        /// </summary>
        /// <param name="sender">The print document</param>
        /// <param name="e">The event data</param>
        private void m_PrintDocument_EndPrint(object sender, EndPrintEventArgs e)
        {
            // Releases both handlers when the job ends, including after a cancel in the system
            // print dialog.
            this._PrintDocument.EndPrint -= new EventHandler<EndPrintEventArgs>(m_PrintDocument_EndPrint);
            this._PrintDocument.PrintPage -= new EventHandler<PrintPageEventArgs>(m_PrintDocument_PrintPage);
            if (_ImgAnnotationsComponent != null)
            {
                // Redraws the on-screen annotations once printing has finished.
                _ImgAnnotationsComponent.RedrawAnnotations();
            }
        }

        #endregion

        #region Printing methods

        /// <summary>
        /// Creates the printing page
        /// </summary>
        /// <param name="Image">The printing image converted to an array</param>
        private void CreatePrintingPage(byte[] Image)
        {
            // A new Grid and Canvas are built for every page. The image fills the Grid and the
            // annotation canvas is layered above it.
            this._PrintingPage = new Grid();
            this._PrintingPageAnnotations = new Canvas();
            Image m_img = new Image();
            BitmapImage bi = new BitmapImage();

            using (MemoryStream ms = new MemoryStream(Image))
            {
                // The bitmap is decoded from the page bytes while the stream is still open, before
                // it is disposed.
                bi.SetSource(ms);
                m_img.Source = bi;
                bi = null;
            }
            //Add image and annotations container
            this._PrintingPage.Children.Add(m_img);
            this._PrintingPage.Children.Add(this._PrintingPageAnnotations);
        }

        /// <summary>
        /// Resize the printing page according to image properties and set the fit options
        /// </summary>
        /// <param name="ImageProperties">Image related information</param>
        /// <param name="pagesize">Current printer paper</param>
        /// <param name="pageIndex">The printing page position</param>
        private void ResizePrintingPage(ICImageProperties ImageProperties, Size pagesize, int pageIndex)
        {
            //Get page size
            double p_width = pagesize.Width;
            // The printable area is the page size in device-independent units, as given by
            // PrintPageEventArgs.
            double p_height = pagesize.Height;
            //Inits zoom factor
            double zoomfactor = 1.0;
            //Init page resize
            int width = 0;
            int height = 0;
            //Get image size
            double i_width = (ImageProperties.Width / (int)ImageProperties.XResolution);
            // These values are replaced straight away by the printable area and are not used
            // below.
            double i_height = (ImageProperties.Height / (int)ImageProperties.YResolution);
            i_width = pagesize.Width;
            i_height = pagesize.Height;
            //Adjust according to fit option
            switch (_ImagePrintFitOptions)
            {
                // ActualSize uses the image's pixel size as it stands. The zoom factor stays at
                // 1.0, so annotations keep their original coordinates.
                case ICImagePrintOptions.ActualSize:
                    this._PrintingPage.SetValue(Grid.WidthProperty, (double)ImageProperties.Width);
                    this._PrintingPage.SetValue(Grid.HeightProperty, (double)ImageProperties.Height);
                    this._PrintingPageAnnotations.Width = ImageProperties.Width;
                    this._PrintingPageAnnotations.Height = ImageProperties.Height;
                    break;
                case ICImagePrintOptions.FitToPage:
                    // The zoom is the smaller of the two ratios, so the whole image fits and keeps
                    // its aspect ratio. For example, a 2000x1000 image on a 800x1000 area gives
                    // min(0.4, 1.0) = 0.4, so the page is 800x400.
                    zoomfactor = Math.Min((pagesize.Width / ImageProperties.Width), (pagesize.Height / ImageProperties.Height));
                    width = (int)(ImageProperties.Width * zoomfactor);
                    height = (int)(ImageProperties.Height * zoomfactor);
                    this._PrintingPage.SetValue(Grid.WidthProperty, (double)width);
                    this._PrintingPage.SetValue(Grid.HeightProperty, (double)height);
                    this._PrintingPageAnnotations.Width = width;
                    this._PrintingPageAnnotations.Height = height;
                    break;
                // Any other value, including the obsolete BestFit, applies no sizing and leaves
                // the zoom at 1.0.
                default:
                    break;
            }
            //Add developer or evaluation mode watermark
            AddMarkToPrintingPage();
            //Add annotations
            if (_PrintWithAnnotations == true)
            {
                // Annotations come from the page's cached annotation data. A page without cached
                // annotations prints the image alone.
                ICAnnotationObjects annotationContainer = _ImgEditComponent.ICActualImage.ImagePages[pageIndex].ImageAnnotationsCache as ICAnnotationObjects;
                if (annotationContainer != null)
                {
                    // The same zoom factor as the image is passed in, so the annotations line up
                    // with the scaled page.
                    if (annotationContainer.Items.Count > 0)
                        //Re-arrange annotations print
                        annotationContainer.PrintObjects(_PrintingPageAnnotations, zoomfactor, ICAnnotationObjects.DrawAnnotationsType.DesignMode);
                }
            }
        }

        /// <summary>
        /// Adds a centred, grey "Demo" text turned 45 degrees when no license is present or the
        /// license does not cover this product.
        /// </summary>
        private void AddMarkToPrintingPage()
        {
            if (LicenseInstance.LicensePresent == false ||
                LicenseInstance.Products.Contains(CyraNia.Environment.ImgComponentsProducts.CyraNiaSL) == false)
            {
                TextBlock m_TextBlock = new TextBlock();
                m_TextBlock.Text = "Demo";
                m_TextBlock.Foreground = Helper.GetSolidColorFromHex("#787878");
                m_TextBlock.FontSize = 40;
                m_TextBlock.FontWeight = FontWeights.Bold;
                m_TextBlock.UpdateLayout();
                m_TextBlock.HorizontalAlignment = HorizontalAlignment.Center;
                m_TextBlock.VerticalAlignment = VerticalAlignment.Center;
                this._PrintingPage.Children.Add(m_TextBlock);
                // A render origin of (0.5, 0.5) makes the rotation turn around the text's centre,
                // so the text stays centred on the page.
                m_TextBlock.RenderTransformOrigin = new Point(0.5, 0.5);
                CompositeTransform m_Transform = new CompositeTransform();
                m_Transform.Rotation = 45;
                m_TextBlock.RenderTransform = m_Transform;
            }
        }
        #endregion

        #region Print methods

        /// <summary>
        /// Public method for default print options
        /// </summary>
        public void Print()
        {
            try
            {
                //Release the print event if it's defined
                if (this._PrintDocument != null)
                {
                    // Unhooks the previous document's handlers so that an abandoned job cannot
                    // raise events into this control.
                    this._PrintDocument.EndPrint -= new EventHandler<EndPrintEventArgs>(m_PrintDocument_EndPrint);
                    this._PrintDocument.PrintPage -= new EventHandler<PrintPageEventArgs>(m_PrintDocument_PrintPage);
                    this._PrintDocument = null;
                }
                this._PrintDocument = new PrintDocument();
                this._PrintDocument.EndPrint += new EventHandler<EndPrintEventArgs>(m_PrintDocument_EndPrint);
                this._PrintDocument.PrintPage += new EventHandler<PrintPageEventArgs>(m_PrintDocument_PrintPage);
                if (this._PrintButton != null)
                {
                    this._PrintButton.IsEnabled = false;
                }
                // The cancel flag is cleared on every new Print call.
                _ExitPrintLoop = false;
                // Builds _PrintPageRange for the current page option. _PrintPage is reset after
                // this, so page numbering restarts at the first entry.
                LoadImgPrintComponent();
                if (_PrintPageRange.Count == 0)
                {
                    return;
                }
                _PrintPage = 0;
                if (this._UserMessages != null)
                {
                    this._UserMessages.Text = _LoadingMessage;
                }
                if (this._ProgressMessages != null)
                {
                    this._ProgressMessages.Text = string.Empty;
                }
                _PageCount = 1;
                // If any requested page is not cached, the dialog is shown and caching starts, and
                // the user then presses Print. Otherwise printing starts at once.
                if (PrintPageRangeExistency() == false)
                {
                    this.Visibility = Visibility.Visible;
                    ConstructPageCacheRange();
                }
                else
                {
                    StartPrint();
                }
            }
            catch (Exception ex)
            {
                //Process error
                if (ErrorOccurred != null)
                {
                    ErrorOccurred(this, "ImgPrint", "btnOK_Click", ex.Message);
                    //Store last error
                    LastError = ex.Message;
                }
            }
        }

        /// <summary>
        /// Public method with the option to print annotations
        /// </summary>
        /// <param name="WithAnnotations">Indicates whether to print annotations</param>
        public void Print(bool WithAnnotations)
        {
            // Each Print overload stores its options in the fields, so they stay set for later
            // calls.
            _PrintWithAnnotations = WithAnnotations;
            Print();
        }

        /// <summary>
        /// Public method with the option to print a specific page with annotations (if any)
        /// </summary>
        /// <param name="PageIndex">The page index to print</param>
        /// <param name="WithAnnotations">Indicates whether to print annotations</param>
        public void Print(int PageIndex, bool WithAnnotations)
        {
            _ImagePrintPageOptions = ICImagePrintPageOptions.Page;
            _ImgPrint_SinglePrint_Page = PageIndex;
            _PrintWithAnnotations = WithAnnotations;
            Print();
        }

        /// <summary>
        /// Public method with the option to print a specific page in different print options with annotations (if any)
        /// </summary>
        /// <param name="PageIndex">The page index to print</param>
        /// <param name="PageFitOptions">The page print options</param>
        /// <param name="WithAnnotations">Indicates whether to print annotations</param>
        public void Print(int PageIndex, ICImagePrintOptions PageFitOptions, bool WithAnnotations)
        {
            _ImagePrintPageOptions = ICImagePrintPageOptions.Page;
            _ImgPrint_SinglePrint_Page = PageIndex;
            _ImagePrintFitOptions = PageFitOptions;
            _PrintWithAnnotations = WithAnnotations;
            Print();
        }

        /// <summary>
        /// Public method with the option to use a predefined print range and some default options with annotations (if any)
        /// </summary>
        /// <param name="PageFitOptions">The page print options</param>
        /// <param name="PageRange">A predefined page range</param>
        /// <param name="WithAnnotations">Indicates whether to print annotations</param>
        public void Print(ICImagePrintOptions PageFitOptions, ICImagePrintPageOptions PageOptions, List<int> PageRange, bool WithAnnotations)
        {
            // The PageOptions argument is ignored; this overload always prints a range. The
            // caller's list is kept by reference, so later changes to it affect printing.
            _ImagePrintPageOptions = ICImagePrintPageOptions.Range;
            _ImagePrintFitOptions = PageFitOptions;
            _PrintPageRange = PageRange;
            _PrintWithAnnotations = WithAnnotations;
            Print();
        }

        /// <summary>
        /// Prints the selected page
        /// </summary>
        public void PrintSelectedPage()
        {
            _ImagePrintPageOptions = ICImagePrintPageOptions.Selected;
            Print();
        }

        /// <summary>
        /// Public method to cancel the printing process
        /// </summary>
        public void CancelPrint()
        {
            // This flag changes what the PrintPage handler does if a page event still arrives.
            _ExitPrintLoop = true;
            if (this._PrintButton != null)
            {
                this._PrintButton.IsEnabled = false;
            }
            // Stops handling cache events and tells the viewer to stop loading pages.
            // _ImgEditComponent must have been set before this is called.
            _ImgEditComponent.PageCached -= new ImgEdit.PageCachedDelegate(m_ImgEditComponent_PageCached);
            _ImgEditComponent.CancelLoadPageRange();
            if (this._PrintDocument != null)
            {
                this._PrintDocument.EndPrint -= new EventHandler<EndPrintEventArgs>(m_PrintDocument_EndPrint);
                this._PrintDocument.PrintPage -= new EventHandler<PrintPageEventArgs>(m_PrintDocument_PrintPage);
                this._PrintDocument = null;
            }
            //Destroy user control print definitions
            this.Visibility = Visibility.Collapsed;
            // The document's handlers are detached and the reference dropped, so the next Print
            // call starts with a new PrintDocument.
            return;
        }

        /// <summary>
        /// Prepare the printing and waits for printing
        /// </summary>
        private void StartPrint()
        {
            // Uses the document that Print created. If StartPrint runs before Print has created
            // one, it throws.
            PrinterFallbackSettings settings = new PrinterFallbackSettings();
            //Ensure best vector print at the expense of some quality-loss
            settings.ForceVector = true;
            // ForceVector with an opacity threshold of 1.0 sends the page to the printer as
            // vectors, at some loss of quality.
            settings.OpacityThreshold = 1.0;
            // The false argument asks for vector printing rather than bitmap printing.
            this._PrintDocument.Print(_PrintJobName, settings, false);
        }
        #endregion

        #region Delegates

        /// <summary>
        /// Error handler
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="ControlName">The name of the control</param>
        /// <param name="MethodName">The method which raised the error</param>
        /// <param name="ErrorMessage">The error message</param>
        public delegate void ErrorOccurredEventHandler(object sender, string ControlName, string MethodName, string ErrorMessage);

        /// <summary>
        /// Page cached handler
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="PagePosition">The loaded page position</param>
        /// <param name="Total">The total pages number</param>
        public delegate void PageCachedEventHandler(object sender, int PagePosition, int Total);
        #endregion

        #region Enums
        /// <summary>
        /// Print fit options
        /// </summary>
        public enum ICImagePrintOptions
        {
            /// <summary>
            /// Print the image with its actual size
            /// </summary>
            ActualSize = 0,
            /// <summary>
            /// Print the image to width 
            /// </summary>
            [Obsolete("This enumeration item is obsolete and will be removed in a future version.")]
            BestFit = 1,
            /// <summary>
            /// Print the image to page only 
            /// </summary>
            FitToPage = 2
        }

        /// <summary>
        /// Image print page options
        /// </summary>
        public enum ICImagePrintPageOptions
        {
            /// <summary>
            /// Print only the given page
            /// </summary>
            Page = 0,
            /// <summary>
            /// Print all given pages
            /// </summary>
            Range = 1,
            /// <summary>
            /// Print the entire image
            /// </summary>
            All = 2,
            /// <summary>
            /// Print only the selected page
            /// </summary>
            Selected = 3
        }
        #endregion
    }
}
