using System.Windows;
using System.Windows.Controls;
using CyraNia.SL.Imaging;

namespace CyraNia.SL.ImageEditor
{
    // ImgEdit is the control (CyraNia.SL.Imaging.ImgEdit), not the namespace CyraNia.SL.ImgEdit.
    using ImgEdit = CyraNia.SL.Imaging.ImgEdit;

    /// <summary>
    /// Represents the dialog that contains the result of an OCR/Barcode read operation.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    [Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class DlgReadersResults : ChildWindow
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="DlgReadersResults"/> class.
        /// </summary>
        public DlgReadersResults()
        {
            // TextResult starts null while the text box is empty, and it only gets text through
            // the setter below.
            m_TextResult = null;
            m_ReaderType = ReaderInUse.OCRReader;
            m_ImgEditComponent = null;
            m_ImgBarDecoderComponent = null;

            this.InitializeComponent();
        }

        private string m_TextResult;
        /// <summary>
        /// Gets or sets the text result.
        /// </summary>
        /// <value>The text result.</value>
        public string TextResult
        {
            get
            {
                return m_TextResult;
            }
            // The setter appends to the text already shown instead of replacing it, so repeated
            // sets add up. TextResult always mirrors the full text box contents.
            set
            {
                txtOCRResult.Text = txtOCRResult.Text + value;
                m_TextResult = txtOCRResult.Text;
            }
        }

        private ReaderInUse m_ReaderType;
        /// <summary>
        /// Gets or sets the type of the reader.
        /// </summary>
        /// <value>The type of the reader.</value>
        public ReaderInUse ReaderType
        {
            get
            {
                return m_ReaderType;
            }
            set
            {
                m_ReaderType = value;
            }
        }

        private ImgEdit m_ImgEditComponent;
        /// <summary>
        /// Gets or sets the img edit component.
        /// </summary>
        /// <value>The img edit component.</value>
        public ImgEdit ImgEditComponent
        {
            get
            {
                return m_ImgEditComponent;
            }
            set
            {
                m_ImgEditComponent = value;
            }
        }
        
        private ImgBarDecoder m_ImgBarDecoderComponent;
        /// <summary>
        /// Gets or sets the img bar decoder component.
        /// </summary>
        /// <value>The img bar decoder component.</value>
        public ImgBarDecoder ImgBarDecoderComponent
        {
            get
            {
                return m_ImgBarDecoderComponent;
            }
            set
            {
                m_ImgBarDecoderComponent = value;
            }
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        /// <summary>
        /// Cancel stops the read that matches ReaderType, so ReaderType and the matching component
        /// must be set before the dialog opens. With no component set, nothing is aborted.
        /// DialogResult is not set here.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            switch (ReaderType)
            {
                case ReaderInUse.OCRReader:
                    if (ImgEditComponent != null)
                        ImgEditComponent.OCRImageAbort();
                    break;

                case ReaderInUse.BarcodeReader:
                    if (ImgBarDecoderComponent != null)
                        ImgBarDecoderComponent.AbortBarcodeRead();
                    break;
            }
        }

        /// <summary>
        /// Enumerator that defines the available readers type.
        /// </summary>
        public enum ReaderInUse
        {
            /// <summary>
            /// The OCR reader reader
            /// </summary>
            OCRReader = 0,
            /// <summary>
            /// The barcode reader reader
            /// </summary>
            BarcodeReader = 1
        }
    }
}
