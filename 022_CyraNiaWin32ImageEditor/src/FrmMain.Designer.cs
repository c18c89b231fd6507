namespace CyraNia.Win32.ImageEditor
{
    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;
    using CyraNia.Win32.Controls;
    using StatusBar = CyraNia.Win32.Controls.StatusBar;
    using CyraNia.Win32.Imaging;

    /// <summary>
    /// The editor's main form (missing from the first commit): the viewer with its components and
    /// the menus that open each dialog for its job.
    /// </summary>
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class FrmMain : Form
    {
        [DebuggerNonUserCode()]
        public FrmMain()
        {
            InitializeComponent();
        }

        [DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        private System.ComponentModel.IContainer components;

        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            mnuMain = new MenuStrip();
            imgEdit = new ImgEdit();
            annotationsToolbar = new AnnotationsToolbar();
            statusBar = new StatusBar();
            workProgress = new WorkProgress();
            imgAnnotations = new ImgAnnotations();
            imgBarDecoder = new ImgBarDecoder();
            imgScan = new ImgScan();
            dlgOpenFile = new OpenFileDialog();
            dlgSaveFile = new SaveFileDialog();
            SuspendLayout();
            //
            // mnuMain
            //
            mnuMain.Name = "mnuMain";
            ToolStripMenuItem mnuFile = AddMenu(mnuMain.Items, "&File", null);
            AddMenu(mnuFile.DropDownItems, "&Open...", mnuFileOpen_Click);
            AddMenu(mnuFile.DropDownItems, "Save &As...", mnuFileSaveAs_Click);
            AddMenu(mnuFile.DropDownItems, "S&can...", mnuFileScan_Click);
            AddMenu(mnuFile.DropDownItems, "E&xit", (sender, e) => Close());
            ToolStripMenuItem mnuPage = AddMenu(mnuMain.Items, "&Page", null);
            AddMenu(mnuPage.DropDownItems, "&Insert Pages...", (sender, e) => ManagePages(true));
            AddMenu(mnuPage.DropDownItems, "&Append Pages...", (sender, e) => ManagePages(false));
            AddMenu(mnuPage.DropDownItems, "&Move Page...", mnuPageMove_Click);
            ToolStripMenuItem mnuView = AddMenu(mnuMain.Items, "&View", null);
            foreach (int zoom in new int[] { 25, 50, 100, 200 })
            {
                AddMenu(mnuView.DropDownItems, "Zoom " + zoom + "%", mnuViewZoom_Click).Tag = zoom;
            }
            ToolStripMenuItem mnuImage = AddMenu(mnuMain.Items, "&Image", null);
            AddMenu(mnuImage.DropDownItems, "&Resize...", mnuImageResize_Click);
            AddMenu(mnuImage.DropDownItems, "&Color (RGB)...", mnuImageColor_Click);
            ToolStripMenuItem mnuFilters = AddMenu(mnuMain.Items, "F&ilters", null);
            AddFilter(mnuFilters, "Brightness", -255, 255, 0, 1, null, (page, value, flag) => imgEdit.ImageManager.FilterBrightness(page, (int)value, null, false));
            AddFilter(mnuFilters, "Contrast", -100, 100, 0, 1, null, (page, value, flag) => imgEdit.ImageManager.FilterContrast(page, (sbyte)value, null, false));
            AddFilter(mnuFilters, "Black and White", 0, 255, 128, 1, null, (page, value, flag) => imgEdit.ImageManager.FilterBlackAndWhite(page, (float)value, false));
            AddFilter(mnuFilters, "Gaussian Blur", 1, 20, 4, 1, null, (page, value, flag) => imgEdit.ImageManager.FilterGaussianBlur(page, (int)value, null, false));
            AddFilter(mnuFilters, "Mean Removal", 1, 20, 9, 1, null, (page, value, flag) => imgEdit.ImageManager.FilterMeanRemoval(page, (int)value, null, false));
            AddFilter(mnuFilters, "Median", 3, 9, 3, 1, null, (page, value, flag) => imgEdit.ImageManager.FilterMedian(page, (int)value, null, false));
            AddFilter(mnuFilters, "Edge Sobel", 0, 255, 0, 1, null, (page, value, flag) => imgEdit.ImageManager.FilterEdgeSobell(page, (byte)value, null, false));
            AddFilter(mnuFilters, "Edge Prewitt", 0, 255, 0, 1, null, (page, value, flag) => imgEdit.ImageManager.FilterEdgePrewitt(page, (byte)value, null, false));
            AddFilter(mnuFilters, "Edge Kirsh", 0, 255, 0, 1, null, (page, value, flag) => imgEdit.ImageManager.FilterEdgeKirsh(page, (byte)value, null, false));
            AddFilter(mnuFilters, "Edge Homogeneity", 0, 255, 0, 1, null, (page, value, flag) => imgEdit.ImageManager.FilterEdgeHomogeneity(page, (byte)value, null, false));
            AddFilter(mnuFilters, "Edge Difference", 0, 255, 0, 1, null, (page, value, flag) => imgEdit.ImageManager.FilterEdgeDifference(page, (byte)value, null, false));
            AddFilter(mnuFilters, "Edge Enhance", 0, 255, 0, 1, null, (page, value, flag) => imgEdit.ImageManager.FilterEdgeEnhance(page, (byte)value, null, false));
            AddFilter(mnuFilters, "Character Improvement", 0, 255, 128, 1, null, (page, value, flag) => imgEdit.ImageManager.FilterCharImprovement(page, (byte)value, null, false));
            AddFilter(mnuFilters, "Random Jitter", 1, 50, 5, 1, null, (page, value, flag) => imgEdit.ImageManager.FilterRandomJitter(page, (byte)value, null, false));
            AddFilter(mnuFilters, "Swirl", 0, 100, 20, 1000, "Anti-alias", (page, value, flag) => imgEdit.ImageManager.FilterSwirl(page, value, flag, null, false));
            AddFilter(mnuFilters, "Moire", 0, 100, 20, 1000, null, (page, value, flag) => imgEdit.ImageManager.FilterMoire(page, value, null, false));
            AddFilter(mnuFilters, "Time Warp", 1, 30, 15, 1, "Anti-alias", (page, value, flag) => imgEdit.ImageManager.FilterTimeWarp(page, (byte)value, flag, null, false));
            AddFilter(mnuFilters, "Water", 1, 50, 15, 1, "Anti-alias", (page, value, flag) => imgEdit.ImageManager.FilterWater(page, (short)value, flag, null, false));
            AddFilter(mnuFilters, "Pixelate", 2, 50, 8, 1, "Grid", (page, value, flag) => imgEdit.ImageManager.FilterPixelate(page, (short)value, flag, null, false));
            ToolStripMenuItem mnuAnnotations = AddMenu(mnuMain.Items, "&Annotations", null);
            AddMenu(mnuAnnotations.DropDownItems, "&Properties...", mnuAnnotationsProperties_Click);
            AddMenu(mnuAnnotations.DropDownItems, "&Load...", mnuAnnotationsLoad_Click);
            AddMenu(mnuAnnotations.DropDownItems, "&Save...", mnuAnnotationsSave_Click);
            ToolStripMenuItem mnuTools = AddMenu(mnuMain.Items, "&Tools", null);
            AddMenu(mnuTools.DropDownItems, "Read &Barcodes...", mnuToolsReadBarcodes_Click);
            AddMenu(mnuTools.DropDownItems, "&OCR...", mnuToolsOCR_Click);
            ToolStripMenuItem mnuHelp = AddMenu(mnuMain.Items, "&Help", null);
            AddMenu(mnuHelp.DropDownItems, "&About...", (sender, e) => new DlgAbout().ShowDialog(this));
            //
            // annotationsToolbar
            //
            annotationsToolbar.Dock = DockStyle.Top;
            annotationsToolbar.Name = "annotationsToolbar";
            annotationsToolbar.AddNotesButtonClick += (sender, e) => AddAnnotation(CyraNia.Win32.Imaging.Annotations.AnnotationType.TextAnnotation);
            annotationsToolbar.AddStampButtonClick += (sender, e) => AddAnnotation(CyraNia.Win32.Imaging.Annotations.AnnotationType.StampAnnotation);
            annotationsToolbar.AddHighlightButtonClick += (sender, e) => AddAnnotation(CyraNia.Win32.Imaging.Annotations.AnnotationType.HighlightAnnotation);
            annotationsToolbar.AddHideButtonClick += (sender, e) => AddAnnotation(CyraNia.Win32.Imaging.Annotations.AnnotationType.HideAnnotation);
            annotationsToolbar.AddEllipseButtonClick += (sender, e) => AddAnnotation(CyraNia.Win32.Imaging.Annotations.AnnotationType.EllipseAnnotation);
            annotationsToolbar.AddEmbeddedImageButtonClick += (sender, e) => AddAnnotation(CyraNia.Win32.Imaging.Annotations.AnnotationType.EmbeddedImageAnnotation);
            annotationsToolbar.SaveAnnotationsButtonClick += mnuAnnotationsSave_Click;
            //
            // imgEdit
            //
            imgEdit.Dock = DockStyle.Fill;
            imgEdit.Name = "imgEdit";
            imgEdit.ImageLoaded += imgEdit_ImageLoaded;
            imgEdit.PageNavigated += imgEdit_PageNavigated;
            //
            // imgAnnotations
            //
            imgAnnotations.ImgEditComponent = imgEdit;
            imgAnnotations.ErrorOccurred += Component_ErrorOccurred;
            //
            // imgBarDecoder
            //
            imgBarDecoder.ImgEditComponent = imgEdit;
            imgBarDecoder.ScanResult += (sender, Result) => AddReaderResult(Result.BarcodeType + ": " + Result.Text);
            imgBarDecoder.WorkingProgress += (sender, Total, Value) => ShowProgress(Total, Value);
            imgBarDecoder.WorkingFinished += (sender) => ShowProgress(0, 0);
            imgBarDecoder.ErrorOccurred += Component_ErrorOccurred;
            //
            // imgScan
            //
            imgScan.ImgEditComponent = imgEdit;
            imgScan.ScanProcessFinished += (sender, e) => RefreshPages();
            imgScan.ErrorOccurred += Component_ErrorOccurred;
            //
            // statusBar, workProgress
            //
            statusBar.Dock = DockStyle.Bottom;
            statusBar.Name = "statusBar";
            statusBar.NavigationChanged += statusBar_NavigationChanged;
            workProgress.Dock = DockStyle.Bottom;
            workProgress.Name = "workProgress";
            //
            // FrmMain
            //
            ClientSize = new Size(900, 700);
            Controls.Add(imgEdit);
            Controls.Add(annotationsToolbar);
            Controls.Add(workProgress);
            Controls.Add(statusBar);
            Controls.Add(mnuMain);
            MainMenuStrip = mnuMain;
            Name = "FrmMain";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "ImgEdit for Win32 Demo";
            Load += FrmMain_Load;
            ResumeLayout(false);
            PerformLayout();
        }

        private MenuStrip mnuMain;
        private ImgEdit imgEdit;
        private AnnotationsToolbar annotationsToolbar;
        private StatusBar statusBar;
        private WorkProgress workProgress;
        private ImgAnnotations imgAnnotations;
        private ImgBarDecoder imgBarDecoder;
        private ImgScan imgScan;
        private OpenFileDialog dlgOpenFile;
        private SaveFileDialog dlgSaveFile;
    }
}
