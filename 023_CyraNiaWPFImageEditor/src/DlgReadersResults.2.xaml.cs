/*
 * Shows the text produced by an OCR or barcode read and, on Cancel, asks the component matching
 * ReaderType to abort its running read. Callers set ReaderType and assign the ImgEdit or
 * ImgBarDecoder component before Cancel can stop anything. Results are fed in through TextResult,
 * which accumulates them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using CyraNia.WPF.Imaging;

namespace CyraNia.WPF.ImageEditor
{
    public partial class DlgReadersResults : Window
    {
        /// <summary>
        /// Chooses which component CancelButton_Click aborts.
        /// </summary>
        public enum ReaderInUse
        { 
            OCRReader,
            BarcodeReader
        }
    
        // construckter
        public DlgReadersResults()
        {
            this.m_TextResult = null;
            // Defaults to the OCR reader with no components, so Cancel does nothing until a
            // component is assigned.
            this.m_ReaderType = DlgReadersResults.ReaderInUse.OCRReader;
            this.m_ImgEditComponent = null;
            this.m_ImgBarDecoderComponent = null;

            // inizialize
            InitializeComponent();
        }

        #region Public members

        public string TextResult
        {
            get { return m_TextResult; }
            // this is executed when it's setted
            set 
            {
                // Setting appends instead of replacing: with "abc" shown, setting "def" makes both
                // the box and the getter return "abcdef"; the getter returns null until the first
                // set.
                this.txtOCRResult.Text = this.txtOCRResult.Text + value;
                this.m_TextResult = this.txtOCRResult.Text; 
            }
        }
        private string m_TextResult;

        public ReaderInUse ReaderType
        {
            get { return m_ReaderType; }
            set { m_ReaderType = value; }
        }
        private ReaderInUse m_ReaderType;

        public ImgEdit ImgEditComponent
        {
            get { return m_ImgEditComponent; }
            set { m_ImgEditComponent = value; }
        }
        private ImgEdit m_ImgEditComponent;

        public ImgBarDecoder ImgBarDecoderComponent
        {
            get { return m_ImgBarDecoderComponent; }
            set { m_ImgBarDecoderComponent = value; }
        }
        private ImgBarDecoder m_ImgBarDecoderComponent;
    
        #endregion

        /// <summary>
        /// Closes the window without aborting any read.
        /// </summary>
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // simply close the window
            this.Close();
        }

        /// <summary>
        /// This handler only aborts the read; it does not close the window.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            switch (this.ReaderType)
            {
                case ReaderInUse.OCRReader:
                    if (this.ImgEditComponent != null)
                    {
                        this.ImgEditComponent.OCRImageAbort();
                    }
                    break;

                case ReaderInUse.BarcodeReader:
                    if (this.ImgBarDecoderComponent != null)
                    {
                        this.ImgBarDecoderComponent.AbortBarcodeRead();
                    }
                    break;
            }
        }
    }
}
