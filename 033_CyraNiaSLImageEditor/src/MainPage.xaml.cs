using System;
using System.IO.IsolatedStorage;
using System.Windows;
using System.Windows.Controls;
using CyraNia.SL.Imaging;
using CyraNia.SL.Imaging.Annotations;

namespace CyraNia.SL.ImageEditor
{
    // ImgEdit is the control (CyraNia.SL.Imaging.ImgEdit), not the namespace CyraNia.SL.ImgEdit.
    using ImgEdit = CyraNia.SL.Imaging.ImgEdit;

    /// <summary>
    /// The editor's page: the image control with its thumbnails, annotations and barcode
    /// components, the status bar and progress, and a dialog for each job.
    /// </summary>
    public partial class MainPage : UserControl
    {
        private DlgReadersResults m_ReadersResults;

        public MainPage()
        {
            InitializeComponent();
        }

        #region Page

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            imgThumbnails.ImgEditComponent = imgEdit;
            imgAnnotations.ImgEditComponent = imgEdit;
            imgBarCoder.ImgEditComponent = imgEdit;
            imgBarDecoder.ImgEditComponent = imgEdit;

            imgEdit.ConnectionStatusChanged += new ImgEdit.ConnectionStatusChangedEventHandler(imgEdit_ConnectionStatusChanged);
            imgEdit.PageDisplayed += new ImgEdit.PageDisplayedDelegate(imgEdit_PageDisplayed);
            imgEdit.ImageLoaded += new ImgEdit.ImageLoadedEventHandler(imgEdit_ImageLoaded);
            imgEdit.WorkingStarted += new ImgEdit.WorkingStartedEventHandler(imgEdit_WorkingStarted);
            imgEdit.WorkingProgress += new ImgEdit.WorkingProgressEventHandler(imgEdit_WorkingProgress);
            imgEdit.WorkingFinished += new ImgEdit.WorkingFinishedEventHandler(imgEdit_WorkingFinished);
            imgEdit.ErrorOccurred += new ImgEdit.ErrorOccurredEventHandler(Component_ErrorOccurred);
            imgEdit.ServerFilesListedCompleted += new ImgEdit.ServerFilesListedCompletedEventHandler(imgEdit_ServerFilesListedCompleted);
            imgEdit.OCRCompleted += new ImgEdit.OCRCompletedEventHandler(imgEdit_OCRCompleted);

            imgBarCoder.EncodeFinished += new ImgBarCoder.EncodeFinishedEventHandler(imgBarCoder_EncodeFinished);
            imgBarDecoder.ScanResult += new ImgBarDecoder.ScanResultHandler(imgBarDecoder_ScanResult);

            statusBar.NavigationChanged += new StatusBar.NavigationChangedDelegate(statusBar_NavigationChanged);

            annotationsToolBar.AddNotesButtonClick += delegate { imgAnnotations.EnableAnnotationType = AnnotationType.TextAnnotation; };
            annotationsToolBar.AddStampButtonClick += delegate { imgAnnotations.EnableAnnotationType = AnnotationType.StampAnnotation; };
            annotationsToolBar.AddHighlightButtonClick += delegate { imgAnnotations.EnableAnnotationType = AnnotationType.HighlightAnnotation; };
            annotationsToolBar.AddHideButtonClick += delegate { imgAnnotations.EnableAnnotationType = AnnotationType.HideAnnotation; };
            annotationsToolBar.AddEllipseButtonClick += delegate { imgAnnotations.EnableAnnotationType = AnnotationType.EllipseAnnotation; };
            annotationsToolBar.AddEmbeddedImageButtonClick += delegate { imgAnnotations.EnableAnnotationType = AnnotationType.EmbeddedImageAnnotation; };
        }

        #endregion

        #region Image

        private void btnWebServiceURL_Click(object sender, RoutedEventArgs e)
        {
            DlgWebServiceURL dlg = new DlgWebServiceURL();
            dlg.Closed += delegate
            {
                if (dlg.DialogResult == true)
                {
                    imgEdit.WebServiceURL = dlg.WebServiceURL;
                    imgEdit.OpenConnection();
                }
            };
            dlg.Show();
        }

        private void btnOpen_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog fd = new OpenFileDialog();
            fd.Multiselect = false;
            if (fd.ShowDialog() == true)
                imgEdit.Display(fd.File.OpenRead());
        }

        private void btnRemoteFiles_Click(object sender, RoutedEventArgs e)
        {
            // The list arrives through ServerFilesListedCompleted.
            imgEdit.GetServerFolderFiles(imgEdit.ServerFilesFolder);
        }

        private void imgEdit_ServerFilesListedCompleted(object sender, ServerFolderFiles[] FolderFiles)
        {
            DlgRemoteFiles dlg = new DlgRemoteFiles();
            dlg.FolderFiles = FolderFiles;
            dlg.Closed += delegate
            {
                if (dlg.DialogResult == true && dlg.SelectedFile != null)
                    imgEdit.Display(dlg.SelectedFile.FullName);
            };
            dlg.Show();
        }

        private void btnNewImage_Click(object sender, RoutedEventArgs e)
        {
            DlgNewImage dlg = new DlgNewImage();
            dlg.ImgEditComponent = imgEdit;
            dlg.Closed += delegate
            {
                if (dlg.DialogResult == true)
                {
                    if (dlg.IsFreeSize)
                        imgEdit.NewImage(dlg.SizeWidth, dlg.SizeHeight, dlg.ImageDPISize, dlg.BackgroundColor);
                    else
                        imgEdit.NewImage(dlg.ImageSizeTemplate, dlg.ImageDPISize, dlg.BackgroundColor);
                }
            };
            dlg.Show();
        }

        private void btnSaveRemote_Click(object sender, RoutedEventArgs e)
        {
            DlgSaveRemoteFiles dlg = new DlgSaveRemoteFiles();
            dlg.ServerFolder = imgEdit.ServerFilesFolder;
            dlg.Closed += delegate
            {
                if (dlg.DialogResult == true)
                {
                    imgEdit.SaveAsRemoteFile = true;
                    imgEdit.SaveRemoteFilePath = dlg.ServerFilePath;
                    imgEdit.SaveImageAs();
                }
            };
            dlg.Show();
        }

        private void imgEdit_ImageLoaded(object sender)
        {
            statusBar.PageCount = imgEdit.PageCount;
            imgThumbnails.LoadThumbnails();
        }

        #endregion

        #region Pages

        private void btnPageManager_Click(object sender, RoutedEventArgs e)
        {
            DlgPageManager dlg = new DlgPageManager();
            dlg.PageCount = imgEdit.PageCount;
            dlg.IsInsert = imgEdit.PageCount > 0;
            dlg.Closed += delegate
            {
                if (dlg.DialogResult == true)
                {
                    if (dlg.IsInsert)
                        imgEdit.InsertPage(dlg.ImageFileStream, dlg.BeginAt, dlg.PageFrom, dlg.PageTo);
                    else
                        imgEdit.AppendPage(dlg.ImageFileStream, dlg.PageFrom, dlg.PageTo);
                }
            };
            dlg.Show();
        }

        private void btnMovePage_Click(object sender, RoutedEventArgs e)
        {
            DlgMovePage dlg = new DlgMovePage();
            dlg.Closed += delegate
            {
                if (dlg.DialogResult == true)
                    imgEdit.MovePage(dlg.PageFrom, dlg.PageTo);
            };
            dlg.Show();
        }

        private void btnDeletePage_Click(object sender, RoutedEventArgs e)
        {
            imgEdit.DeletePage();
        }

        private void statusBar_NavigationChanged(StatusBar.PageNavigation NavigationRequest, int? Page)
        {
            switch (NavigationRequest)
            {
                case StatusBar.PageNavigation.PreviousPage:
                    imgEdit.PreviousPage();
                    break;
                case StatusBar.PageNavigation.NextPage:
                    imgEdit.NextPage();
                    break;
                case StatusBar.PageNavigation.Page:
                    if (Page.HasValue)
                        imgEdit.Page = Page.Value;
                    break;
            }
        }

        private void imgEdit_PageDisplayed(object sender, int PagePosition)
        {
            statusBar.SetPageStatus(PagePosition);
        }

        #endregion

        #region Edit

        private void btnRotate_Click(object sender, RoutedEventArgs e)
        {
            imgEdit.RotateRight();
        }

        private void btnResize_Click(object sender, RoutedEventArgs e)
        {
            DlgResizeImage dlg = new DlgResizeImage();
            dlg.Closed += delegate
            {
                if (dlg.DialogResult == true)
                {
                    if (dlg.IsFreeResize)
                        imgEdit.ResizeImage(dlg.ResizeWidth, dlg.ResizeHeight, dlg.MaintainRatio);
                    else
                        imgEdit.ResizeImage(dlg.ResizeValue);
                }
            };
            dlg.Show();
        }

        private void btnColor_Click(object sender, RoutedEventArgs e)
        {
            DlgRGBValue dlg = new DlgRGBValue();
            dlg.MinValue = -255;
            dlg.MaxValue = 255;
            dlg.IsIntValue = true;
            dlg.Closed += delegate
            {
                if (dlg.DialogResult == true)
                    imgEdit.FilterColor((int)dlg.RedValue, (int)dlg.GreenValue, (int)dlg.BlueValue);
            };
            dlg.Show();
        }

        #endregion

        #region Readers

        private void btnOCR_Click(object sender, RoutedEventArgs e)
        {
            DlgOCRSettings dlg = new DlgOCRSettings();
            dlg.Closed += delegate
            {
                if (dlg.DialogResult == true)
                {
                    // The dialog keeps its choices in the application settings.
                    IsolatedStorageSettings settings = IsolatedStorageSettings.ApplicationSettings;
                    imgEdit.OCRWhiteList = settings["ICOCRWhiteList"].ToString();
                    imgEdit.OCRBlackList = settings["ICOCRBlackList"].ToString();
                    imgEdit.OCRNumericOnly = Convert.ToBoolean(settings["ICOCRNumericOnly"]);
                    imgEdit.OCRAutoOrientation = Convert.ToBoolean(settings["ICOCRAutoOrientation"]);
                    ShowResults(DlgReadersResults.ReaderInUse.OCRReader, string.Empty);
                    imgEdit.OCRImage((ImgEdit.ICImageOCRLanguages)Convert.ToInt32(settings["ICOCRLanguage"]), (ImgEdit.ICImageOCRType)Convert.ToInt32(settings["ICOCRType"]), ImgEdit.ICImageOCRPageType.SelectedPage);
                }
            };
            dlg.Show();
        }

        private void imgEdit_OCRCompleted(object sender, int PagePosition, ICImageWordList Result)
        {
            if (m_ReadersResults != null && Result != null)
                m_ReadersResults.TextResult = Result.ImageText;
        }

        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            DlgSearchText dlg = new DlgSearchText();
            dlg.ImgEditComponent = imgEdit;
            dlg.Show();
        }

        private void btnReadBarcodes_Click(object sender, RoutedEventArgs e)
        {
            DlgBarDecoderSettings dlg = new DlgBarDecoderSettings();
            dlg.Closed += delegate
            {
                if (dlg.DialogResult == true)
                {
                    imgBarDecoder.ImageBarcodeTypes.Clear();
                    foreach (int barcodeType in dlg.SelectedBarcodeTypes)
                        imgBarDecoder.ImageBarcodeTypes.Add((ImgBarDecoder.ICImageBarcodeType)barcodeType);
                    imgBarDecoder.ImageBarcodeOrientations.Clear();
                    foreach (int barcodeOrientation in dlg.SelectedBarcodeOrientations)
                        imgBarDecoder.ImageBarcodeOrientations.Add((ImgBarDecoder.ICImageBarcodeOrientation)barcodeOrientation);
                    imgBarDecoder.StopOnFirstResult = dlg.SelectedStopOnFirstResult;
                    ShowResults(DlgReadersResults.ReaderInUse.BarcodeReader, string.Empty);
                    imgBarDecoder.ReadBarcodes();
                }
            };
            dlg.Show();
        }

        private void imgBarDecoder_ScanResult(object sender, ImgBarDecoder.BarcodesResult Result)
        {
            if (m_ReadersResults != null)
                m_ReadersResults.TextResult = Result.Text + System.Environment.NewLine;
        }

        /// <summary>
        /// The results dialog of a read; its Cancel aborts the read.
        /// </summary>
        private void ShowResults(DlgReadersResults.ReaderInUse readerType, string text)
        {
            m_ReadersResults = new DlgReadersResults();
            m_ReadersResults.ReaderType = readerType;
            m_ReadersResults.ImgEditComponent = imgEdit;
            m_ReadersResults.ImgBarDecoderComponent = imgBarDecoder;
            m_ReadersResults.TextResult = text;
            m_ReadersResults.Show();
        }

        private void btnBarCoder_Click(object sender, RoutedEventArgs e)
        {
            DlgBarCoderSettings dlg = new DlgBarCoderSettings();
            dlg.ImgEditComponent = imgEdit;
            dlg.Closed += delegate
            {
                if (dlg.DialogResult == true)
                {
                    imgBarCoder.BackColor = dlg.SelectedBarcodeBackground;
                    imgBarCoder.ForeColor = dlg.SelectedBarcodeForecolor;
                    imgBarCoder.BarcodeValue = dlg.SelectedBarcodeValue;
                    imgBarCoder.HeaderValue = dlg.SelectedBarcodeHeaderValue;
                    imgBarCoder.ShowHeader = dlg.SelectedShowHeader;
                    imgBarCoder.ShowFooter = dlg.SelectedShowFooter;
                    imgBarCoder.BarcodeWidth = dlg.SelectedBarcodeWidth;
                    imgBarCoder.BarcodeHeight = dlg.SelectedBarcodeHeight;
                    imgBarCoder.EncodeBarcodeOutputFormat = ImgBarCoder.ICImageOutputFormat.PNG;
                    imgBarCoder.EncodeBarcodeOutputType = ImgBarCoder.ICImageOutputType.BYTEARRAY;
                    m_BarcodePosition = new Point(dlg.SelectedBarcodeXPosition, dlg.SelectedBarcodeYPosition);
                    imgBarCoder.EncodeBarcode((ImgBarCoder.ICImageBarcodeType)dlg.SelectedBarcodeType, dlg.SelectedBarcodeValue);
                }
            };
            dlg.Show();
        }

        private Point m_BarcodePosition;

        /// <summary>
        /// The encoded barcode is pasted into the image where the dialog placed it.
        /// </summary>
        private void imgBarCoder_EncodeFinished(object sender, ImgBarCoder.BarcodeResult Result)
        {
            if (Result.BarcodeByteArray != null)
                imgEdit.PasteIntoImage((int)m_BarcodePosition.X, (int)m_BarcodePosition.Y, Result.BarcodeByteArray);
        }

        #endregion

        #region Status

        private void imgEdit_ConnectionStatusChanged(object sender, ImgEdit.ICConnectionStatus ServiceStatus)
        {
            switch (ServiceStatus)
            {
                case ImgEdit.ICConnectionStatus.Connected:
                    statusBar.SetConnectionStatus(StatusBar.ConnectionStatus.Connected);
                    break;
                case ImgEdit.ICConnectionStatus.Connecting:
                case ImgEdit.ICConnectionStatus.Reconnecting:
                    statusBar.SetConnectionStatus(StatusBar.ConnectionStatus.Connecting);
                    break;
                case ImgEdit.ICConnectionStatus.ConnectionPing:
                    statusBar.SetConnectionPing();
                    break;
                default:
                    statusBar.SetConnectionStatus(StatusBar.ConnectionStatus.NotConnected);
                    break;
            }
        }

        private void imgEdit_WorkingStarted(object sender)
        {
            workProgress.SetWorkProgress(0, false);
        }

        private void imgEdit_WorkingProgress(object sender, int Total, int Value)
        {
            workProgress.MaxValue = Total;
            workProgress.SetWorkProgress(Value, true);
        }

        private void imgEdit_WorkingFinished(object sender)
        {
            workProgress.ClearWorkProgress();
        }

        private void Component_ErrorOccurred(object sender, string ControlName, string MethodName, string ErrorMessage)
        {
            MessageAlert alert = new MessageAlert();
            alert.Show("Error occurred...", ControlName + ": " + ErrorMessage, MessageAlert.MessageIcon.Error, MessageAlert.MessageButtons.OK);
        }

        #endregion
    }
}
