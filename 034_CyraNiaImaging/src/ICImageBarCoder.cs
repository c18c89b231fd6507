using System;
using System.Drawing;
using ZXing;
using ZXing.Common;
using ZXing.Rendering;
using SharedBarcodeType = CyraNia.Shared.ImgBarcodes.ICImageBarcodeType;

namespace CyraNia.Imaging {
  /// <summary>
  /// Draws a barcode (ZXing.Net's writer) of the given type, value, size and colours, with the
  /// value under it (ShowFooter) and a header text over it (ShowHeader), and loads the picture
  /// into the ICImageManager as its image, to be saved from there.
  /// </summary>
  public class ICImageBarCoder {

    private ICImageManager m_ImageManager;
    private string m_ProductID;
    private string m_BarcodeValue = string.Empty;
    private string m_HeaderValue = string.Empty;
    private bool m_ShowHeader;
    private bool m_ShowFooter = true;
    private SharedBarcodeType m_EncodeBarcodeType = SharedBarcodeType.CODE128;
    private Color m_ForeColor = Color.Black;
    private Color m_BackColor = Color.White;
    private int m_Width = 400;
    private int m_Height = 200;
    private string m_LastError = string.Empty;

    public ICImageBarCoder(ICImageManager ImageManager, string ProductID) {
      m_ImageManager = ImageManager;
      m_ProductID = ProductID;
    }

    #region Properties
    public ICImageManager ImageManager {
      get { return m_ImageManager; }
    }

    public string BarcodeValue {
      get { return m_BarcodeValue; }
      set { m_BarcodeValue = value; }
    }

    public string HeaderValue {
      get { return m_HeaderValue; }
      set { m_HeaderValue = value; }
    }

    public bool ShowHeader {
      get { return m_ShowHeader; }
      set { m_ShowHeader = value; }
    }

    /// <summary>
    /// Writes the value under a linear barcode.
    /// </summary>
    public bool ShowFooter {
      get { return m_ShowFooter; }
      set { m_ShowFooter = value; }
    }

    public SharedBarcodeType EncodeBarcodeType {
      get { return m_EncodeBarcodeType; }
      set { m_EncodeBarcodeType = value; }
    }

    public Color ForeColor {
      get { return m_ForeColor; }
      set { m_ForeColor = value; }
    }

    public Color BackColor {
      get { return m_BackColor; }
      set { m_BackColor = value; }
    }

    /// <summary>
    /// The size of the barcode in pixels; the header adds its line over it.
    /// </summary>
    public int Width {
      get { return m_Width; }
      set { m_Width = value; }
    }

    public int Height {
      get { return m_Height; }
      set { m_Height = value; }
    }

    /// <summary>
    /// Why the last EncodeBarcode failed; empty after a success.
    /// </summary>
    public string LastError {
      get { return m_LastError; }
    }
    #endregion

    /// <summary>
    /// Draws the barcode and loads it into the manager. False (and LastError) when the value
    /// cannot be written in the type, or the type cannot be written.
    /// </summary>
    public bool EncodeBarcode() {
      m_LastError = string.Empty;
      try {
        if (string.IsNullOrEmpty(m_BarcodeValue)) {
          throw new ArgumentException("There is no barcode value to encode.");
        }
        BarcodeWriter writer = new BarcodeWriter();
        writer.Format = FormatOf(m_EncodeBarcodeType);
        writer.Options = new EncodingOptions { Width = m_Width, Height = m_Height, PureBarcode = !m_ShowFooter };
        writer.Renderer = new BitmapRenderer { Foreground = m_ForeColor, Background = m_BackColor };
        using (Bitmap barcode = writer.Write(m_BarcodeValue)) {
          if (m_ShowHeader && !string.IsNullOrEmpty(m_HeaderValue)) {
            using (Bitmap withHeader = AddHeader(barcode)) {
              m_ImageManager.LoadImage(withHeader);
            }
          } else {
            m_ImageManager.LoadImage(barcode);
          }
        }
        return true;
      } catch (Exception ex) {
        m_LastError = ex.Message;
        return false;
      }
    }

    /// <summary>
    /// The header is one line of text, centred over the barcode.
    /// </summary>
    private Bitmap AddHeader(Bitmap barcode) {
      using (Font font = new Font(FontFamily.GenericSansSerif, 10)) {
        int headerHeight = font.Height + 4;
        Bitmap picture = new Bitmap(barcode.Width, barcode.Height + headerHeight);
        using (Graphics g = Graphics.FromImage(picture))
        using (Brush brush = new SolidBrush(m_ForeColor)) {
          g.Clear(m_BackColor);
          StringFormat centred = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
          g.DrawString(m_HeaderValue, font, brush, new RectangleF(0, 0, barcode.Width, headerHeight), centred);
          g.DrawImage(barcode, 0, headerHeight, barcode.Width, barcode.Height);
        }
        return picture;
      }
    }

    private static BarcodeFormat FormatOf(SharedBarcodeType barcodeType) {
      switch (barcodeType) {
        case SharedBarcodeType.AUTO:
        case SharedBarcodeType.CODE128: return BarcodeFormat.CODE_128;
        case SharedBarcodeType.CODE39:
        case SharedBarcodeType.CODE39EXT: return BarcodeFormat.CODE_39;
        case SharedBarcodeType.CODABAR: return BarcodeFormat.CODABAR;
        case SharedBarcodeType.CODE93: return BarcodeFormat.CODE_93;
        case SharedBarcodeType.EAN8: return BarcodeFormat.EAN_8;
        case SharedBarcodeType.EAN13: return BarcodeFormat.EAN_13;
        case SharedBarcodeType.ILV2OF5: return BarcodeFormat.ITF;
        case SharedBarcodeType.PDF417: return BarcodeFormat.PDF_417;
        case SharedBarcodeType.QRCODE: return BarcodeFormat.QR_CODE;
        case SharedBarcodeType.UPCA: return BarcodeFormat.UPC_A;
        case SharedBarcodeType.UPCE: return BarcodeFormat.UPC_E;
        default:
          throw new NotSupportedException("The barcode type " + barcodeType + " cannot be written.");
      }
    }
  }
}
