using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using CyraNia.Shared.ImgEdit;

namespace CyraNia.Imaging {
  /// <summary>
  /// The members the WPF ImgEdit (053) calls beyond the other parts (written from its calls):
  /// loading from an FTP server, a crop returned as bytes, deleting several pages, the text
  /// reader switch and page statistics.
  /// </summary>
  public partial class ICImageManager {

    /// <summary>
    /// Loads the image file at the FTP settings' address, with their credentials (none when
    /// anonymous) and timeout (milliseconds).
    /// </summary>
    public void LoadImage(ICFTPSettings ftpSettings) {
      RunWork("LoadImage", false, () => {
        FtpWebRequest request = (FtpWebRequest)WebRequest.Create(ftpSettings.FTPUrl);
        request.Method = WebRequestMethods.Ftp.DownloadFile;
        if (!ftpSettings.FTPAnonymous) {
          request.Credentials = new NetworkCredential(ftpSettings.FTPUserName, ftpSettings.FTPPassword, ftpSettings.FTPDomain);
        }
        if (ftpSettings.FTPTimeout > 0) {
          request.Timeout = ftpSettings.FTPTimeout;
        }
        using (WebResponse response = request.GetResponse())
        using (Stream stream = response.GetResponseStream()) {
          LoadFromBytes(ReadAll(stream), null);
        }
      });
    }

    /// <summary>
    /// Crops a page; with returnBytes the page stays and the cropped part is returned as PNG.
    /// </summary>
    public byte[] CropImage(int pageIndex, Rectangle rectangle, bool returnBytes, bool async) {
      if (!returnBytes) {
        CropImage(pageIndex, rectangle, async);
        return null;
      }
      byte[] result = null;
      RunNow("CropImage", () => {
        using (Bitmap part = Cropped(PageBitmap(pageIndex), rectangle)) {
          result = ToPng(part);
        }
      });
      return result;
    }

    /// <summary>
    /// Deletes several pages, the highest first so the others keep their indexes.
    /// </summary>
    public void DeletePage(List<int> pageIndexes) {
      List<int> pages = new List<int>(pageIndexes);
      pages.Sort();
      for (int i = pages.Count - 1; i >= 0; i--) {
        if (i == pages.Count - 1 || pages[i] != pages[i + 1]) {
          DeletePage(pages[i]);
        }
      }
    }

    /// <summary>
    /// Set by the ImgEdit before reading a PDF's text: the OCR engine is to read it instead.
    /// </summary>
    public bool DisableTextReader { get; set; }

    /// <summary>
    /// The statistics of an area of a page; an empty area means the whole page.
    /// </summary>
    public ICImageStatistics GetImagePageStatistics(int pageIndex, Rectangle area) {
      ICImageStatistics statistics = null;
      RunNow("GetImagePageStatistics", () => {
        Bitmap picture = PageBitmap(pageIndex);
        using (Bitmap part = Cropped(picture, area.IsEmpty ? new Rectangle(0, 0, picture.Width, picture.Height) : area)) {
          statistics = new ICImageStatistics(ReadPixels(part));
        }
      });
      return statistics;
    }
  }

  public partial class ICImage {
    /// <summary>
    /// Keeps words read from a page (by OCR or the PDF text) as the page's word list.
    /// </summary>
    public void LoadPageWords(ICImagePage page, ICImageWordList pageWords) {
      page.PageWordList = pageWords;
    }

    public partial class ICImagePage {
      private string m_PageLabel = string.Empty;
      private string m_PageIdentifier;

      /// <summary>
      /// The page as PNG, for a viewer to decode.
      /// </summary>
      public byte[] PageStream {
        get {
          if (Page == null) {
            return null;
          }
          using (MemoryStream stream = new MemoryStream()) {
            lock (Page) {
              Page.Save(stream, ImageFormat.Png);
            }
            return stream.ToArray();
          }
        }
      }

      public string PageLabel {
        get { return m_PageLabel; }
        set { m_PageLabel = value; }
      }

      /// <summary>
      /// An identifier that stays with the page wherever it moves.
      /// </summary>
      public string PageIdentifier {
        get {
          if (m_PageIdentifier == null) {
            m_PageIdentifier = Guid.NewGuid().ToString();
          }
          return m_PageIdentifier;
        }
      }

      /// <summary>
      /// Whether the page's words have been read (by OCR or from the PDF text).
      /// </summary>
      public bool IsOCRPageCompleted {
        get { return PageWordList != null; }
      }
    }
  }

  /// <summary>
  /// Count, mean, minimum and maximum of the red, green and blue values of a set of pixels.
  /// </summary>
  public class ICImageStatistics {
    private int m_PixelCount;
    private Color m_Mean;
    private Color m_Minimum;
    private Color m_Maximum;

    internal ICImageStatistics(byte[] argbPixels) {
      long[] sum = new long[3];
      int[] min = { 255, 255, 255 }, max = new int[3];
      m_PixelCount = argbPixels.Length / 4;
      for (int i = 0; i < argbPixels.Length; i += 4) {
        for (int c = 0; c < 3; c++) {
          int value = argbPixels[i + 2 - c];
          sum[c] += value;
          min[c] = Math.Min(min[c], value);
          max[c] = Math.Max(max[c], value);
        }
      }
      int count = Math.Max(m_PixelCount, 1);
      m_Mean = Color.FromArgb((int)(sum[0] / count), (int)(sum[1] / count), (int)(sum[2] / count));
      m_Minimum = Color.FromArgb(min[0], min[1], min[2]);
      m_Maximum = Color.FromArgb(max[0], max[1], max[2]);
    }

    public int PixelCount { get { return m_PixelCount; } }

    public Color Mean { get { return m_Mean; } }

    public Color Minimum { get { return m_Minimum; } }

    public Color Maximum { get { return m_Maximum; } }
  }
}
