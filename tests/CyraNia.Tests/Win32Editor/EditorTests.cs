using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CyraNia.Win32.ImageEditor;
using CyraNia.Win32.Imaging;
using StatusBar = CyraNia.Win32.Controls.StatusBar;
using Xunit;
using static CyraNia.Tests.Engine.ImageManagerTests;

namespace CyraNia.Tests.Win32Editor
{
    /// <summary>
    /// The editor's jobs as its main form joins them: menus and toolbar clicked, the dialogs they open
    /// answered as a user would.
    /// </summary>
    public class EditorTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "editor-" + Guid.NewGuid().ToString("N"));
        private readonly FrmMain form;
        private readonly Timer licenceDialogs = new Timer { Interval = 50 };

        public EditorTests()
        {
            Directory.CreateDirectory(folder);
            // Unlicensed, the components' licence providers show their licence error dialog and go on.
            licenceDialogs.Tick += delegate
            {
                foreach (Form dialog in Application.OpenForms.OfType<CyraNia.Environment.Dialogs.Win32.LicenseErrorDialog>().Where(f => f.Visible).ToList())
                {
                    Child<Button>(dialog, "Button1").PerformClick();
                }
            };
            licenceDialogs.Start();
            form = new FrmMain();
            form.Show();
        }

        public void Dispose()
        {
            licenceDialogs.Dispose();
            form.Dispose();
            Directory.Delete(folder, true);
        }

        private T Find<T>(string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        private ImgEdit Viewer
        {
            get { return Find<ImgEdit>("imgEdit"); }
        }

        private void Open(string path)
        {
            typeof(FrmMain).GetMethod("OpenImage", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { path });
        }

        private void ClickMenu(params string[] path)
        {
            ToolStripItemCollection items = form.MainMenuStrip.Items;
            ToolStripMenuItem item = null;
            foreach (string text in path)
            {
                item = items.OfType<ToolStripMenuItem>().First(i => i.Text.Replace("&", "") == text);
                items = item.DropDownItems;
            }
            item.PerformClick();
        }

        /// <summary>
        /// Answers the next dialog of type T that shows, from inside its modal loop.
        /// </summary>
        private static void Answer<T>(Action<T> respond) where T : Form
        {
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (dialog != null)
                {
                    timer.Dispose();
                    respond(dialog);
                }
            };
            timer.Start();
        }

        private static T Child<T>(Form dialog, string name) where T : Control
        {
            return (T)dialog.Controls.Find(name, true)[0];
        }

        private string Tiff(params Color[] colors)
        {
            return Engine.ImageManagerTests.Tiff(Path.Combine(folder, "pages.tif"), 40, 30, colors);
        }

        private int[] PageColors()
        {
            return Viewer.ICActualImage.ImagePages.Select(p => ((Bitmap)p.Page).GetPixel(1, 1).ToArgb()).ToArray();
        }

        private Color Painted(int x, int y)
        {
            using (Bitmap shown = new Bitmap(Viewer.Width, Viewer.Height))
            {
                Viewer.DrawToBitmap(shown, new Rectangle(0, 0, Viewer.Width, Viewer.Height));
                return shown.GetPixel(x, y);
            }
        }

        [Fact]
        public void OpenedMultipageImage_IsShownAndNavigatedFromTheStatusBar()
        {
            Open(Tiff(Color.Red, Color.Lime, Color.Blue));
            StatusBar bar = Find<StatusBar>("statusBar");
            TextBox pageBox = (TextBox)bar.Controls.Find("PageBoxEditor", true)[0];

            Assert.Equal("Page 1 of 3", pageBox.Text);
            Assert.Equal(Color.Red.ToArgb(), Painted(10, 10).ToArgb());

            ((Button)bar.Controls.Find("btnNextPage", true)[0]).PerformClick();
            Assert.Equal(1, Viewer.SelectedPage);
            Assert.Equal("Page 2 of 3", pageBox.Text);
            Assert.Equal(Color.Lime.ToArgb(), Painted(10, 10).ToArgb());

            ClickMenu("View", "Zoom 50%");
            Assert.Equal(0.5, Viewer.GetImageZoom);
            Assert.Equal(Color.Lime.ToArgb(), Painted(15, 10).ToArgb());
            Assert.NotEqual(Color.Lime.ToArgb(), Painted(25, 10).ToArgb());

            ((Button)bar.Controls.Find("btnNextPage", true)[0]).PerformClick();
            ((Button)bar.Controls.Find("btnNextPage", true)[0]).PerformClick();
            Assert.Equal(2, Viewer.SelectedPage);
            Assert.Equal("Page 3 of 3", pageBox.Text);
        }

        [Fact]
        public void FilterValueChosenInDlgSingleValue_ChangesThePagePixels()
        {
            string path = Path.Combine(folder, "grey.png");
            File.WriteAllBytes(path, Png(Filled(20, 20, Color.FromArgb(100, 100, 100))));
            Open(path);

            Answer<DlgSingleValue>(dialog =>
            {
                Child<TrackBar>(dialog, "sldSelectedValue").Value = 50;
                Child<Button>(dialog, "btnOK").PerformClick();
            });
            ClickMenu("Filters", "Brightness...");

            Assert.Equal(Color.FromArgb(150, 150, 150).ToArgb(), PageColors()[0]);
        }

        [Fact]
        public void MovePage_RejectsAnEmptyPageNumber_ThenMovesThePage()
        {
            Open(Tiff(Color.Red, Color.Lime, Color.Blue));
            bool rejected = false;
            string error = null;

            Answer<DlgMovePage>(dialog =>
            {
                Child<TextBox>(dialog, "txtFrom").Text = "1";
                Child<Button>(dialog, "btnOK").PerformClick();
                rejected = dialog.Visible && dialog.DialogResult == DialogResult.None;
                ErrorProvider errors = (ErrorProvider)typeof(DlgMovePage).GetProperty("epPageValues", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
                error = errors.GetError(Child<TextBox>(dialog, "txtTo"));
                Child<TextBox>(dialog, "txtTo").Text = "3";
                Child<Button>(dialog, "btnOK").PerformClick();
            });
            ClickMenu("Page", "Move Page...");

            Assert.True(rejected);
            Assert.Equal("Please insert the 'to' value.", error);
            Assert.Equal(new[] { Color.Lime.ToArgb(), Color.Blue.ToArgb(), Color.Red.ToArgb() }, PageColors());
        }

        [Fact]
        public void BarcodeReadFromTheShownPage_ComesIntoTheResultsDialog()
        {
            string path = Path.Combine(folder, "barcode.png");
            ZXing.BarcodeWriter writer = new ZXing.BarcodeWriter { Format = ZXing.BarcodeFormat.CODE_128, Options = new ZXing.Common.EncodingOptions { Width = 300, Height = 100, Margin = 20 } };
            using (Bitmap written = writer.Write("CYRANIA-42"))
            using (Bitmap page = Filled(written.Width, written.Height, Color.White))
            {
                using (Graphics g = Graphics.FromImage(page)) g.DrawImage(written, 0, 0, written.Width, written.Height);
                File.WriteAllBytes(path, Png((Bitmap)page.Clone()));
            }
            Open(path);

            Answer<DlgBarDecoderSettings>(dialog => Child<Button>(dialog, "btnOK").PerformClick());
            ClickMenu("Tools", "Read Barcodes...");
            DlgReadersResults results = Application.OpenForms.OfType<DlgReadersResults>().Single();
            TextBox text = Child<TextBox>(results, "txtOCRResult");
            WaitForText(text, 20);

            Assert.Equal(DlgReadersResults.ReaderInUse.BarcodeReader, results.ReaderType);
            Assert.Contains("CODE128: CYRANIA-42", text.Text);
        }

        [Fact]
        public void OCRReadFromTheShownPage_ComesIntoTheResultsDialog()
        {
            string path = Path.Combine(folder, "text.png");
            using (Bitmap page = Filled(640, 120, Color.White))
            {
                using (Graphics g = Graphics.FromImage(page))
                using (Font font = new Font(FontFamily.GenericSansSerif, 36))
                    g.DrawString("CYRANIA READS", font, Brushes.Black, 20, 30);
                File.WriteAllBytes(path, Png((Bitmap)page.Clone()));
            }
            Open(path);

            Answer<DlgOCRSettings>(dialog => Child<Button>(dialog, "btnOK").PerformClick());
            ClickMenu("Tools", "OCR...");
            using (DlgReadersResults results = Application.OpenForms.OfType<DlgReadersResults>().Single(f => f.Owner == form))
            {
                TextBox text = Child<TextBox>(results, "txtOCRResult");
                WaitForText(text, 30);

                Assert.Equal(DlgReadersResults.ReaderInUse.OCRReader, results.ReaderType);
                Assert.Contains("CYRANIA READS", text.Text);
            }
        }

        /// <summary>
        /// Lets the editor's queued work run until the results box has text, or the seconds pass.
        /// </summary>
        static void WaitForText(TextBox text, int seconds)
        {
            for (DateTime end = DateTime.Now.AddSeconds(seconds); text.Text.Length == 0 && DateTime.Now < end; )
            {
                Application.DoEvents();
            }
        }

        /// <summary>
        /// The TWAIN manager refuses the scan engine (its caller check): the scanner settings still
        /// open, with no source, and the editor goes on.
        /// </summary>
        [Fact]
        public void Scan_WhenTheScanEngineRefuses_OpensTheSettingsWithNoSources()
        {
            int sources = -1;
            Answer<DlgScannerSettings>(dialog =>
            {
                sources = Child<ComboBox>(dialog, "cmbScannerSource").Items.Count;
                Child<Button>(dialog, "btnCancel").PerformClick();
            });
            ClickMenu("File", "Scan...");

            Assert.Equal(0, sources);
            Assert.False(form.IsDisposed);
        }

        [Fact]
        public void InsertPages_PutsTheFilesPagesAtTheStartPageGiven()
        {
            Open(Tiff(Color.Red, Color.Lime));
            string other = Path.Combine(folder, "blue.png");
            File.WriteAllBytes(other, Png(Filled(40, 30, Color.Blue)));

            Answer<DlgPageManager>(dialog =>
            {
                // The file as btnOpen's file dialog leaves it.
                typeof(DlgPageManager).GetField("m_FileName", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dialog, other);
                Child<TextBox>(dialog, "txtStartPage").Text = "2";
                Child<Button>(dialog, "btnOK").PerformClick();
            });
            ClickMenu("Page", "Insert Pages...");

            Assert.Equal(new[] { Color.Red.ToArgb(), Color.Blue.ToArgb(), Color.Lime.ToArgb() }, PageColors());
            Assert.Equal("Page 1 of 3", ((TextBox)Find<StatusBar>("statusBar").Controls.Find("PageBoxEditor", true)[0]).Text);
        }

        /// <summary>
        /// Clicks a toolbar button, then drags over the viewer from (x1, y1) to (x2, y2).
        /// </summary>
        private void DrawAnnotation(string button, int x1, int y1, int x2, int y2)
        {
            ((Button)form.Controls.Find(button, true)[0]).PerformClick();
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Viewer, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x1, y1, 0) });
            typeof(Control).GetMethod("OnMouseMove", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Viewer, new object[] { new MouseEventArgs(MouseButtons.Left, 0, x2, y2, 0) });
            typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Viewer, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x2, y2, 0) });
        }

        private void OpenWhitePage(int width, int height)
        {
            string path = Path.Combine(folder, "white.png");
            File.WriteAllBytes(path, Png(Filled(width, height, Color.White)));
            Open(path);
        }

        [Fact]
        public void AppendPages_TakesTheTypedRange_FromItsFirstToItsLastPage()
        {
            string red = Path.Combine(folder, "red.png");
            File.WriteAllBytes(red, Png(Filled(40, 30, Color.Red)));
            Open(red);
            string other = Tiff(Color.Lime, Color.Blue, Color.Yellow);

            Answer<DlgPageManager>(dialog =>
            {
                typeof(DlgPageManager).GetField("m_FileName", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dialog, other);
                Child<TextBox>(dialog, "txtFrom").Text = "2";
                Child<TextBox>(dialog, "txtTo").Text = "3";
                Child<Button>(dialog, "btnOK").PerformClick();
            });
            ClickMenu("Page", "Append Pages...");

            Assert.Equal(new[] { Color.Red.ToArgb(), Color.Blue.ToArgb(), Color.Yellow.ToArgb() }, PageColors());
        }

        [Fact]
        public void PageDialogs_RefusePastedTextThatIsNotANumber_ThenTakeTheTypedPages()
        {
            Open(Tiff(Color.Red, Color.Lime));
            string other = Path.Combine(folder, "blue.png");
            File.WriteAllBytes(other, Png(Filled(40, 30, Color.Blue)));
            Exception[] thrown = new Exception[3];
            string[] errors = new string[2];

            Answer<DlgPageManager>(dialog =>
            {
                typeof(DlgPageManager).GetField("m_FileName", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dialog, other);
                ErrorProvider marks = (ErrorProvider)typeof(DlgPageManager).GetProperty("epPageValues", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
                Child<TextBox>(dialog, "txtStartPage").Text = "two";
                thrown[0] = Record.Exception(() => Child<Button>(dialog, "btnOK").PerformClick());
                errors[0] = marks.GetError(Child<TextBox>(dialog, "txtStartPage"));
                Child<TextBox>(dialog, "txtStartPage").Text = "2";
                Child<TextBox>(dialog, "txtFrom").Text = "one";
                Child<TextBox>(dialog, "txtTo").Text = "1";
                thrown[1] = Record.Exception(() => Child<Button>(dialog, "btnOK").PerformClick());
                errors[1] = marks.GetError(Child<TextBox>(dialog, "txtFrom"));
                Child<TextBox>(dialog, "txtFrom").Text = "1";
                Child<Button>(dialog, "btnOK").PerformClick();
            });
            ClickMenu("Page", "Insert Pages...");
            Answer<DlgMovePage>(dialog =>
            {
                Child<TextBox>(dialog, "txtFrom").Text = "two";
                Child<TextBox>(dialog, "txtTo").Text = "1";
                thrown[2] = Record.Exception(() => Child<Button>(dialog, "btnOK").PerformClick());
                Child<TextBox>(dialog, "txtFrom").Text = "2";
                Child<Button>(dialog, "btnOK").PerformClick();
            });
            ClickMenu("Page", "Move Page...");

            Assert.Equal(new Exception[3], thrown);
            Assert.Equal(new[] { "Please insert the start page of the original image.", "Please insert a valid 'from' value." }, errors);
            Assert.Equal(new[] { Color.Blue.ToArgb(), Color.Red.ToArgb(), Color.Lime.ToArgb() }, PageColors());
        }

        [Fact]
        public void AnnotationFromTheToolbar_IsDrawnByADragAndEditedInItsPropertiesDialog()
        {
            OpenWhitePage(100, 80);

            DrawAnnotation("addHideButton", 20, 10, 60, 50);

            CyraNia.Imaging.Annotations.ICAnnotationObject stored = Viewer.ICActualImage.ImagePages[0].ImageAnnotations.Items.Single();
            Assert.Equal(CyraNia.Imaging.AnnotationType.HideAnnotation, stored.AnnotationObjectType);
            Assert.Equal(new[] { 20.0, 10.0, 40.0, 40.0 }, new[] { stored.X, stored.Y, stored.Width, stored.Height });
            Assert.Equal(Color.Black.ToArgb(), Painted(40, 30).ToArgb());
            Assert.Equal(ImgEdit.ICSelectionType.ICSelectionPointer, Viewer.EnableSelectionType);

            object shown = null;
            Answer<DlgAnnotationProperties>(dialog =>
            {
                shown = Child<PropertyGrid>(dialog, "pgAnnotationProperties").SelectedObject;
                ((CyraNia.Win32.Imaging.Annotations.Objects.ICHideAnnotation)shown).FillColor = Color.Red;
                dialog.DialogResult = DialogResult.OK;
            });
            ClickMenu("Annotations", "Properties...");

            Assert.IsType<CyraNia.Win32.Imaging.Annotations.Objects.ICHideAnnotation>(shown);
            Assert.Equal(Color.Red.ToArgb(), Painted(40, 30).ToArgb());
        }

        [Fact]
        public void EmbeddedImageSetAfterTheStoredBytesWereCleared_IsStoredAndDrawn()
        {
            OpenWhitePage(100, 80);

            DrawAnnotation("addEmbeddedImageButton", 20, 10, 60, 50);
            CyraNia.Imaging.ICImage.ICImagePage page = Viewer.ICActualImage.ImagePages[0];
            var shown = (CyraNia.Win32.Imaging.Annotations.Objects.ICEmbeddedImageAnnotation)((CyraNia.Win32.Imaging.Annotations.ICAnnotationObjects)page.Tag).Items.Single();
            var stored = (CyraNia.Imaging.Annotations.Objects.ICEmbeddedImageAnnotation)page.ImageAnnotations.Items.Single();
            shown.EmbeddedBitmap = new Bitmap(new MemoryStream(Png(Filled(40, 40, Color.Red))));
            Assert.Equal(Color.Red.ToArgb(), Painted(40, 30).ToArgb());

            // Drawn once, the annotation tracks its changes; the host then clears its image.
            stored.EmbeddedImage = null;
            shown.EmbeddedBitmap = new Bitmap(new MemoryStream(Png(Filled(40, 40, Color.Blue))));

            Assert.NotNull(stored.EmbeddedImage);
            Assert.Equal(Color.Blue.ToArgb(), Painted(40, 30).ToArgb());
        }

        [Fact]
        public void NoteTextSetAfterItWasCleared_IsStored()
        {
            OpenWhitePage(100, 80);

            DrawAnnotation("addNotesButton", 20, 10, 60, 50);
            Viewer.Refresh();
            CyraNia.Imaging.ICImage.ICImagePage page = Viewer.ICActualImage.ImagePages[0];
            var shown = (CyraNia.Win32.Imaging.Annotations.Objects.ICTextAnnotation)((CyraNia.Win32.Imaging.Annotations.ICAnnotationObjects)page.Tag).Items.Single();

            // Drawn once, the note tracks its changes; its text is cleared, then written again.
            shown.Text = null;
            shown.Text = "Checked";

            Assert.Equal("Checked", ((CyraNia.Imaging.Annotations.Objects.ICTextAnnotation)page.ImageAnnotations.Items.Single()).Text);
        }

        [Fact]
        public void AnnotationsDrawnOnOnePage_EachKeepItsOwnData()
        {
            OpenWhitePage(200, 100);

            DrawAnnotation("addNotesButton", 5, 5, 45, 45);
            DrawAnnotation("addStampButton", 50, 5, 90, 45);
            DrawAnnotation("addHideButton", 100, 10, 140, 50);
            DrawAnnotation("addEllipseButton", 150, 10, 190, 50);
            Viewer.Refresh();

            CyraNia.Imaging.ICImage.ICImagePage page = Viewer.ICActualImage.ImagePages[0];
            Assert.Equal(new[] { "TextAnnotation", "StampAnnotation", "HideAnnotation", "EllipseAnnotation" }, page.ImageAnnotations.Items.Select(a => a.AnnotationObjectType.ToString()));
            var shown = ((CyraNia.Win32.Imaging.Annotations.ICAnnotationObjects)page.Tag).Items;
            Assert.Equal(new[] { "ICTextAnnotation", "ICStampAnnotation", "ICHideAnnotation", "ICEllipseAnnotation" }, shown.Select(a => a.GetType().Name));
            Assert.Equal(page.ImageAnnotations.Items.Select(a => a.AnnotationObjectType.ToString()), shown.Select(a => a.AnnotationObjectType.ToString()));
            Assert.Equal(Color.Black.ToArgb(), Painted(120, 30).ToArgb());
        }
    }
}
