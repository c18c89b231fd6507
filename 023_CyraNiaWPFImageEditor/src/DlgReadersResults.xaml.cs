/*
 * Shows reader output in a text box and lets the user either close the window or cancel the
 * running read. Before a cancel can reach a reader, the caller sets the mode and the matching
 * image editor or barcode decoder. Appended text is copied into a string that GetResultText
 * returns.
 */
using System.Windows;
using System.Windows.Controls;

namespace CyraNia.WPF.ImageEditor
{
    /// <summary>
    /// Interaction logic for DlgReadersResults.xaml
    /// </summary>
    public sealed partial class DlgReadersResults : Window
    {
        public enum ReaderKind
        {
            OCR,
            Barcode
        }

        /// <summary>
        /// Stays null until the first AppendResultText call. After that it holds the whole text of
        /// the box, not just the last piece appended.
        /// </summary>
        string _strResult = null;
        Imaging.ImgEdit _ImgEdit = null;
        Imaging.ImgBarDecoder _BCodeDecoder = null;


        //Mode in which requested are executed
        ReaderKind _Mode = ReaderKind.OCR;
        public string GetResultText()
        {
            return _strResult;
        }

        public void AppendResultText(string strRes)
        {
            ResultsBox.Text = ResultsBox.Text + strRes;
            _strResult = ResultsBox.Text;
        }

        public ReaderKind GetReadMode()
        {
            return _Mode;
        }

        public void SetReadMode(ReaderKind newMode)
        {
            _Mode = newMode;
        }

        public Imaging.ImgEdit GetImageEditor()
        {
            return _ImgEdit;
        }

        public void SetImageEditor(Imaging.ImgEdit newEdit)
        {
            _ImgEdit = newEdit;
        }

        public Imaging.ImgBarDecoder GetBarcodeDecoder()
        {
            return _BCodeDecoder;
        }

        public void SetBarcodeDecoder(Imaging.ImgBarDecoder newDec)
        {
            _BCodeDecoder = newDec;
        }

        public DlgReadersResults()
        {
            InitializeComponent();           
        }

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Aborts only the reader that matches the current mode. If that reader was never set, the
        /// click does nothing. Closing through ButtonClose_Click does not abort anything.
        /// </summary>
        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            switch(GetReadMode())
            {
                case ReaderKind.OCR:
                    if(GetImageEditor() != null)
                        GetImageEditor().OCRImageAbort();
                    break;
                case ReaderKind.Barcode:
                    if(GetBarcodeDecoder() != null)
                        GetBarcodeDecoder().AbortBarcodeRead();
                    break;
            }
        }
    }
}
