namespace CyraNia.Win32.ImageEditor
{
    using System;
    using System.IO;
    using System.Windows.Forms;
    using CyraNia.Shared.Common;
    using CyraNia.Win32.Controls;
    using StatusBar = CyraNia.Win32.Controls.StatusBar;
    using CyraNia.Win32.Imaging;
    using CyraNia.Win32.Imaging.Annotations;

    public partial class FrmMain
    {
        #region Menus
        private ToolStripMenuItem AddMenu(ToolStripItemCollection Items, string Text, EventHandler Click)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(Text);
            if (Click != null)
            {
                item.Click += Click;
            }
            Items.Add(item);
            return item;
        }

        /// <summary>
        /// A Filters menu item: the filter's value is asked with DlgSingleValue (slider units
        /// divided by DoubleScale when it is not 1), then applied to the displayed page.
        /// </summary>
        private void AddFilter(ToolStripMenuItem Menu, string Text, double MinValue, double MaxValue, double Value, int DoubleScale, string BooleanValueTitle, Action<int, double, bool> Filter)
        {
            AddMenu(Menu.DropDownItems, Text + "...", (sender, e) =>
            {
                if (!imgEdit.ImageManager.IsImageLoaded)
                {
                    return;
                }
                DlgSingleValue dlgValue = new DlgSingleValue();
                dlgValue.Text = Text;
                dlgValue.SelectedValueTitle = Text + ":";
                dlgValue.ValueChar = string.Empty;
                dlgValue.MinValue = MinValue;
                dlgValue.MaxValue = MaxValue;
                dlgValue.Value = Value;
                dlgValue.SmallChange = 1;
                dlgValue.IsIntValue = DoubleScale == 1;
                dlgValue.DoubleScale = DoubleScale;
                dlgValue.BooleanValueTitle = BooleanValueTitle;
                if (dlgValue.ShowDialog(this) == DialogResult.OK)
                {
                    Filter(imgEdit.SelectedPage, dlgValue.Value, dlgValue.BooleanValue);
                    imgEdit.ImgEditRefresh(true);
                }
            });
        }
        #endregion

        #region Form and components
        private void FrmMain_Load(object sender, EventArgs e)
        {
            imgEdit.ImageManager.ErrorOccurred += (s, ev) => Component_ErrorOccurred(s, ev.ClassName, ev.MethodName, ev.ErrorDescription);
            imgEdit.ImageManager.OCRCompleted += (s, page, words, completed) => AddReaderResult(words == null ? string.Empty : words.ImageText);
            imgEdit.ImageManager.OCRProgress += (s, value) => ShowProgress(100, value);
            statusBar.SetLoadedStatus(StatusBar.LoadedStatus.NotLoaded);
        }

        private void Component_ErrorOccurred(object sender, string ControlName, string MethodName, string ErrorMessage)
        {
            MessageBox.Show(this, ErrorMessage, ControlName + " - " + MethodName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void imgEdit_ImageLoaded(object sender)
        {
            RefreshPages();
            statusBar.SetLoadedStatus(StatusBar.LoadedStatus.Loaded);
        }

        private void imgEdit_PageNavigated(object sender, int PageIndex)
        {
            statusBar.SetPageStatus(PageIndex);
        }

        private void statusBar_NavigationChanged(StatusBar.PageNavigation NavigationRequest, int? Page)
        {
            switch (NavigationRequest)
            {
                case StatusBar.PageNavigation.PreviousPage:
                    imgEdit.SelectedPage = imgEdit.SelectedPage - 1;
                    break;
                case StatusBar.PageNavigation.NextPage:
                    imgEdit.SelectedPage = imgEdit.SelectedPage + 1;
                    break;
                case StatusBar.PageNavigation.Page:
                    imgEdit.SelectedPage = Page.Value;
                    break;
            }
            statusBar.SetPageStatus(imgEdit.SelectedPage);
        }

        /// <summary>
        /// Shows the image's pages again after they changed.
        /// </summary>
        private void RefreshPages()
        {
            imgEdit.ImgEditRefresh(true);
            statusBar.PageCount = imgEdit.ImageManager.PageCount;
            statusBar.SetPageStatus(imgEdit.SelectedPage);
        }
        #endregion

        #region File
        private void mnuFileOpen_Click(object sender, EventArgs e)
        {
            dlgOpenFile.Filter = "Image files|*.tif;*.tiff;*.png;*.jpg;*.jpeg;*.bmp;*.gif|All files|*.*";
            if (dlgOpenFile.ShowDialog(this) == DialogResult.OK)
            {
                OpenImage(dlgOpenFile.FileName);
            }
        }

        private void OpenImage(string FileName)
        {
            imgEdit.ImageManager.LoadImage(FileName);
        }

        private void mnuFileSaveAs_Click(object sender, EventArgs e)
        {
            ICImageOutputFormat[] formats = { ICImageOutputFormat.TIFF, ICImageOutputFormat.PNG, ICImageOutputFormat.JPEG, ICImageOutputFormat.BMP };
            dlgSaveFile.Filter = "TIFF|*.tif|PNG|*.png|JPEG|*.jpg|BMP|*.bmp";
            if (imgEdit.ImageManager.IsImageLoaded && dlgSaveFile.ShowDialog(this) == DialogResult.OK)
            {
                imgEdit.ImageManager.SaveImageAs(dlgSaveFile.FileName, formats[dlgSaveFile.FilterIndex - 1], ICPritaRiaression.DEFAULT, false);
            }
        }

        private void mnuFileScan_Click(object sender, EventArgs e)
        {
            DlgScannerSettings dlgScanner = new DlgScannerSettings();
            dlgScanner.ImgScanComponent = imgScan;
            // Shown with its owner: its Cancel gives the focus back to it.
            if (dlgScanner.ShowDialog(this) == DialogResult.OK)
            {
                // The dialog keeps its choices in My.Settings.
                imgScan.ActiveSourceName = My.MySettingsProperty.Settings.ActiveSourceName;
                imgScan.ImageAcquireMode = (ImgScan.ICImageAcquireMode)My.MySettingsProperty.Settings.AcquireMode;
                imgScan.DeviceTransferMode = (ImgScan.ICImageTransferMode)My.MySettingsProperty.Settings.ImageTransferMode;
                imgScan.SaveImageFormat = (ImgScan.ICImageOutputFormat)My.MySettingsProperty.Settings.ImageFormat;
                imgScan.SavePritaRiaression = (ImgScan.ICPritaRiaression)My.MySettingsProperty.Settings.PritaRiaression;
                imgScan.SaveFileNamePrefix = My.MySettingsProperty.Settings.FileNamePrefix;
                imgScan.ImageFileDirectory = dlgScanner.OutputDirectory;
                imgScan.Acquire();
            }
        }
        #endregion

        #region Page
        private void ManagePages(bool IsInsert)
        {
            DlgPageManager dlgPages = new DlgPageManager();
            dlgPages.IsInsert = IsInsert;
            if (imgEdit.ImageManager.IsImageLoaded && dlgPages.ShowDialog(this) == DialogResult.OK)
            {
                // The dialog's page numbers count from 1, so its last page is the engine's end (not taken); -1, -1 is the whole file.
                byte[] image = File.ReadAllBytes(dlgPages.FileName);
                int pageFrom = dlgPages.PageFrom < 0 ? -1 : dlgPages.PageFrom - 1;
                int pageTo = dlgPages.PageTo < 0 ? -1 : dlgPages.PageTo;
                if (IsInsert)
                {
                    imgEdit.ImageManager.InsertPage(image, dlgPages.BeginAt - 1, pageFrom, pageTo);
                }
                else
                {
                    imgEdit.ImageManager.AppendPage(image, pageFrom, pageTo);
                }
                RefreshPages();
            }
        }

        private void mnuPageMove_Click(object sender, EventArgs e)
        {
            DlgMovePage dlgMove = new DlgMovePage();
            if (imgEdit.ImageManager.IsImageLoaded && dlgMove.ShowDialog(this) == DialogResult.OK)
            {
                imgEdit.ImageManager.MovePage(dlgMove.PageFrom - 1, dlgMove.PageTo - 1);
                RefreshPages();
            }
        }
        #endregion

        #region View and Image
        private void mnuViewZoom_Click(object sender, EventArgs e)
        {
            imgEdit.ImageZoom((int)((ToolStripItem)sender).Tag / 100f);
        }

        private void mnuImageResize_Click(object sender, EventArgs e)
        {
            DlgResizeImage dlgResize = new DlgResizeImage();
            if (imgEdit.ImageManager.IsImageLoaded && dlgResize.ShowDialog(this) == DialogResult.OK)
            {
                if (dlgResize.IsFreeResize)
                {
                    imgEdit.ImageManager.ResizeImage(imgEdit.SelectedPage, dlgResize.ResizeWidth, dlgResize.ResizeHeight, dlgResize.MaintainRatio);
                }
                else
                {
                    imgEdit.ImageManager.ResizeImage(imgEdit.SelectedPage, dlgResize.ResizeValue);
                }
                imgEdit.ImgEditRefresh(true);
            }
        }

        private void mnuImageColor_Click(object sender, EventArgs e)
        {
            DlgRGBValue dlgColor = new DlgRGBValue();
            dlgColor.MinValue = -255;
            dlgColor.MaxValue = 255;
            dlgColor.Value = 0;
            dlgColor.SmallChange = 1;
            dlgColor.IsIntValue = true;
            if (imgEdit.ImageManager.IsImageLoaded && dlgColor.ShowDialog(this) == DialogResult.OK)
            {
                imgEdit.ImageManager.FilterColor(imgEdit.SelectedPage, (int)dlgColor.RedValue, (int)dlgColor.GreenValue, (int)dlgColor.BlueValue, null, false);
                imgEdit.ImgEditRefresh(true);
            }
        }
        #endregion

        #region Tools
        /// <summary>
        /// The results dialog stays open while the reader streams its results into it.
        /// </summary>
        private DlgReadersResults dlgResults;

        private void ShowReaderResults(DlgReadersResults.ReaderInUse ReaderType)
        {
            dlgResults = new DlgReadersResults();
            dlgResults.ReaderType = ReaderType;
            dlgResults.ImgEditComponent = imgEdit;
            dlgResults.ImgBarDecoderComponent = imgBarDecoder;
            dlgResults.Show(this);
        }

        private void AddReaderResult(string Text)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<string>(AddReaderResult), Text);
                return;
            }
            if (dlgResults != null && !dlgResults.IsDisposed)
            {
                dlgResults.TextResult = Text + Environment.NewLine;
            }
        }

        private void ShowProgress(int Total, int Value)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<int, int>(ShowProgress), Total, Value);
                return;
            }
            if (Total == 0)
            {
                workProgress.ClearWorkProgress();
                return;
            }
            workProgress.MaxValue = Total;
            workProgress.SetWorkProgress(Value, true);
        }

        private void mnuToolsReadBarcodes_Click(object sender, EventArgs e)
        {
            DlgBarDecoderSettings dlgSettings = new DlgBarDecoderSettings();
            if (imgEdit.ImageManager.IsImageLoaded && dlgSettings.ShowDialog(this) == DialogResult.OK)
            {
                // The dialog keeps its choices in My.Settings.
                imgBarDecoder.ImageBarcodeType = (ImgBarDecoder.ICImageBarcodeType)My.MySettingsProperty.Settings.ReadBarcodeType;
                imgBarDecoder.ImageBarcodeOrientation = (ImgBarDecoder.ICImageBarcodeOrientation)My.MySettingsProperty.Settings.ReadBarcodeOrientation;
                imgBarDecoder.StopOnFirstResult = My.MySettingsProperty.Settings.ReadStopOnFirstResult;
                ShowReaderResults(DlgReadersResults.ReaderInUse.BarcodeReader);
                imgBarDecoder.ReadBarcodes();
            }
        }

        private void mnuToolsOCR_Click(object sender, EventArgs e)
        {
            DlgOCRSettings dlgSettings = new DlgOCRSettings();
            if (imgEdit.ImageManager.IsImageLoaded && dlgSettings.ShowDialog(this) == DialogResult.OK)
            {
                imgEdit.ImageManager.ImageOCRLanguage = (CyraNia.Imaging.ICImageOCRLanguages)My.MySettingsProperty.Settings.OCRLanguage;
                imgEdit.ImageManager.ImageOCRType = (CyraNia.Imaging.ICImageOCRType)My.MySettingsProperty.Settings.OCRType;
                ShowReaderResults(DlgReadersResults.ReaderInUse.OCRReader);
                imgEdit.ImageManager.OCRImage(imgEdit.SelectedPage);
            }
        }
        #endregion

        #region Annotations
        private void AddAnnotation(AnnotationType AnnotationType)
        {
            // The annotation is drawn by the next drag on the page.
            imgAnnotations.EnableAnnotationType = AnnotationType;
        }

        private void mnuAnnotationsProperties_Click(object sender, EventArgs e)
        {
            if (imgAnnotations.SelectedAnnotationObject != null)
            {
                DlgAnnotationProperties dlgProperties = new DlgAnnotationProperties();
                dlgProperties.AnnotationObject = imgAnnotations.SelectedAnnotationObject;
                dlgProperties.ShowDialog(this);
                imgEdit.ImgEditRefresh(true);
            }
        }

        private void mnuAnnotationsLoad_Click(object sender, EventArgs e)
        {
            dlgOpenFile.Filter = "Annotations|*.xml|All files|*.*";
            if (imgEdit.ImageManager.IsImageLoaded && dlgOpenFile.ShowDialog(this) == DialogResult.OK)
            {
                imgAnnotations.LoadAnnotations(File.OpenRead(dlgOpenFile.FileName));
                imgEdit.ImgEditRefresh(true);
            }
        }

        private void mnuAnnotationsSave_Click(object sender, EventArgs e)
        {
            dlgSaveFile.Filter = "Annotations|*.xml";
            if (imgEdit.ImageManager.IsImageLoaded && dlgSaveFile.ShowDialog(this) == DialogResult.OK)
            {
                byte[] annotations = imgAnnotations.SaveAnnotationsStream(ImgAnnotations.ObjectsType.All);
                if (annotations != null)
                {
                    File.WriteAllBytes(dlgSaveFile.FileName, annotations);
                }
            }
        }
        #endregion
    }
}
