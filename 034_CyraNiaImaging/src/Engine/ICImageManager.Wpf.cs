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

    /// <summary>
    /// Fills the area joined to the start point (four ways) whose colour lies within the tolerance's
    /// red, green and blue of the start pixel's colour.
    /// </summary>
    public void FloodFillImage(int pageIndex, Point startPoint, Color fillColor, Color tolerance, bool async) {
      ApplyFilter("FloodFillImage", pageIndex, null, async, (source, width, height) => {
        byte[] result = (byte[])source.Clone();
        if (startPoint.X < 0 || startPoint.Y < 0 || startPoint.X >= width || startPoint.Y >= height) return result;
        int start = (startPoint.Y * width + startPoint.X) * 4;
        bool[] seen = new bool[width * height];
        Stack<int> open = new Stack<int>();
        open.Push(startPoint.Y * width + startPoint.X);
        while (open.Count > 0) {
          int n = open.Pop(), i = n * 4;
          if (seen[n] || Math.Abs(source[i + 2] - source[start + 2]) > tolerance.R || Math.Abs(source[i + 1] - source[start + 1]) > tolerance.G || Math.Abs(source[i] - source[start]) > tolerance.B) continue;
          seen[n] = true;
          result[i] = fillColor.B; result[i + 1] = fillColor.G; result[i + 2] = fillColor.R; result[i + 3] = fillColor.A;
          int x = n % width, y = n / width;
          if (x > 0) open.Push(n - 1);
          if (x < width - 1) open.Push(n + 1);
          if (y > 0) open.Push(n - width);
          if (y < height - 1) open.Push(n + width);
        }
        return result;
      });
    }

    /// <summary>
    /// Replaces every colour within the tolerance (0 to 100 percent of each channel) of the source colour.
    /// </summary>
    public void ImageColorReplace(int pageIndex, Color sourceColor, Color newColor, int tolerance, bool async) {
      int limit = tolerance * 255 / 100;
      ApplyFilter("ImageColorReplace", pageIndex, null, async, (source, width, height) => {
        byte[] result = (byte[])source.Clone();
        for (int i = 0; i < result.Length; i += 4) {
          if (Math.Abs(source[i + 2] - sourceColor.R) <= limit && Math.Abs(source[i + 1] - sourceColor.G) <= limit && Math.Abs(source[i] - sourceColor.B) <= limit) {
            result[i] = newColor.B; result[i + 1] = newColor.G; result[i + 2] = newColor.R;
          }
        }
        return result;
      });
    }

    /// <summary>
    /// Black and white at the threshold that best parts the page's luminance histogram (Otsu).
    /// </summary>
    public void FilterAutoThreshold(int pageIndex, ICImageSelection selection, bool async) {
      ApplyFilter("FilterAutoThreshold", pageIndex, selection, async, (source, width, height) => {
        int[] histogram = new int[256];
        for (int i = 0; i < source.Length; i += 4) histogram[Luminance(source[i + 2], source[i + 1], source[i])]++;
        double total = source.Length / 4, sum = 0, sumBelow = 0, countBelow = 0, best = -1;
        int threshold = 128;
        for (int v = 0; v < 256; v++) sum += v * (double)histogram[v];
        for (int v = 0; v < 256; v++) {
          countBelow += histogram[v];
          sumBelow += v * (double)histogram[v];
          if (countBelow == 0 || countBelow == total) continue;
          double meanBelow = sumBelow / countBelow, meanAbove = (sum - sumBelow) / (total - countBelow);
          double between = countBelow * (total - countBelow) * (meanBelow - meanAbove) * (meanBelow - meanAbove);
          if (between > best) { best = between; threshold = v + 1; }
        }
        return Dither(source, width, (x, y) => threshold);
      });
    }

    /// <summary>
    /// Black and white by the 4 × 4 Bayer matrix.
    /// </summary>
    public void FilterBayerDithering(int pageIndex, ICImageSelection selection, bool async) {
      int[] matrix = { 0, 8, 2, 10, 12, 4, 14, 6, 3, 11, 1, 9, 15, 7, 13, 5 };
      ApplyFilter("FilterBayerDithering", pageIndex, selection, async, (source, width, height) => Dither(source, width, (x, y) => matrix[(y % 4) * 4 + x % 4] * 16 + 8));
    }

    /// <summary>
    /// Black and white by a 4 × 4 clustered-dot matrix.
    /// </summary>
    public void FilterOrderedDithering(int pageIndex, ICImageSelection selection, bool async) {
      int[] matrix = { 12, 5, 6, 13, 4, 0, 1, 7, 11, 3, 2, 8, 15, 10, 9, 14 };
      ApplyFilter("FilterOrderedDithering", pageIndex, selection, async, (source, width, height) => Dither(source, width, (x, y) => matrix[(y % 4) * 4 + x % 4] * 16 + 8));
    }

    /// <summary>
    /// Black and white with the error spread to the neighbours (7/16 right, 3/16, 5/16 and 1/16 below).
    /// </summary>
    public void FilterFloydSteinbergDithering(int pageIndex, ICImageSelection selection, bool async) {
      ApplyFilter("FilterFloydSteinbergDithering", pageIndex, selection, async, (source, width, height) => {
        double[] level = new double[width * height];
        for (int n = 0; n < level.Length; n++) level[n] = Luminance(source[n * 4 + 2], source[n * 4 + 1], source[n * 4]);
        byte[] result = (byte[])source.Clone();
        for (int n = 0; n < level.Length; n++) {
          int x = n % width, y = n / width;
          byte value = level[n] >= 128 ? (byte)255 : (byte)0;
          double error = level[n] - value;
          result[n * 4] = result[n * 4 + 1] = result[n * 4 + 2] = value;
          if (x < width - 1) level[n + 1] += error * 7 / 16;
          if (y < height - 1) {
            if (x > 0) level[n + width - 1] += error * 3 / 16;
            level[n + width] += error * 5 / 16;
            if (x < width - 1) level[n + width + 1] += error / 16;
          }
        }
        return result;
      });
    }

    private static byte[] Dither(byte[] source, int width, Func<int, int, int> threshold) {
      byte[] result = (byte[])source.Clone();
      for (int i = 0; i < result.Length; i += 4) {
        int n = i / 4;
        result[i] = result[i + 1] = result[i + 2] = Luminance(source[i + 2], source[i + 1], source[i]) >= threshold(n % width, n / width) ? (byte)255 : (byte)0;
      }
      return result;
    }

    /// <summary>
    /// Each chosen channel takes the lowest value of the size × size square around it.
    /// </summary>
    public void FilterErode(int pageIndex, int size, bool red, bool green, bool blue, ICImageSelection selection, bool async) {
      Morphology("FilterErode", pageIndex, size, red, green, blue, selection, async, Math.Min);
    }

    /// <summary>
    /// Each chosen channel takes the highest value of the size × size square around it.
    /// </summary>
    public void FilterDilate(int pageIndex, int size, bool red, bool green, bool blue, ICImageSelection selection, bool async) {
      Morphology("FilterDilate", pageIndex, size, red, green, blue, selection, async, Math.Max);
    }

    private void Morphology(string method, int pageIndex, int size, bool red, bool green, bool blue, ICImageSelection selection, bool async, Func<int, int, int> pick) {
      int half = Math.Max(1, size / 2);
      bool[] channels = { blue, green, red };
      ApplyFilter(method, pageIndex, selection, async, (source, width, height) => {
        byte[] result = (byte[])source.Clone();
        for (int y = 0; y < height; y++) {
          for (int x = 0; x < width; x++) {
            for (int channel = 0; channel < 3; channel++) {
              if (!channels[channel]) continue;
              int value = source[(y * width + x) * 4 + channel];
              for (int dy = -half; dy <= half; dy++) {
                for (int dx = -half; dx <= half; dx++) {
                  int sx = Math.Min(width - 1, Math.Max(0, x + dx)), sy = Math.Min(height - 1, Math.Max(0, y + dy));
                  value = pick(value, source[(sy * width + sx) * 4 + channel]);
                }
              }
              result[(y * width + x) * 4 + channel] = (byte)value;
            }
          }
        }
        return result;
      });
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
      /// Whether the page has been read by OCR (every page has a word list from when it is made).
      /// </summary>
      public bool IsOCRPageCompleted {
        get { return PageWordList != null && PageWordList.IsOCRSource; }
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
