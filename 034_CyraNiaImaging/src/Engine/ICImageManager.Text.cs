using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.IO;
using CyraNia.Imaging.Annotations.Objects;
using CyraNia.Imaging.OCR;
using UglyToad.PdfPig;

namespace CyraNia.Imaging {
  /// <summary>
  /// Text: recognition through 028's ImageOCR (built in this assembly), the text of PDF pages
  /// through PdfPig, and search in the pages' words.
  /// </summary>
  public partial class ICImageManager {

    private string m_OCRLanguagesPath;
    private ICImageOCRLanguages m_ImageOCRLanguage = ICImageOCRLanguages.English;
    private List<CyraNia.Shared.Common.ICImageOCRLanguages> m_ImageOCRLanguages = new List<CyraNia.Shared.Common.ICImageOCRLanguages>();
    private ICImageOCRType m_ImageOCRType = ICImageOCRType.Alfanumeric;
    private ImageOCR m_ImageOCR;
    private List<int> m_OCRPages;
    private int m_OCRPageIndex;

    #region OCR Properties
    public string OCRLanguagesPath { get { return m_OCRLanguagesPath; } set { m_OCRLanguagesPath = value; } }

    public ICImageOCRLanguages ImageOCRLanguage { get { return m_ImageOCRLanguage; } set { m_ImageOCRLanguage = value; } }

    /// <summary>
    /// The languages to recognise; the first one is used when set, else ImageOCRLanguage.
    /// </summary>
    public List<CyraNia.Shared.Common.ICImageOCRLanguages> ImageOCRLanguages { get { return m_ImageOCRLanguages; } set { m_ImageOCRLanguages = value; } }

    public ICImageOCRType ImageOCRType { get { return m_ImageOCRType; } set { m_ImageOCRType = value; } }

    /// <summary>
    /// Only these characters are kept in recognised text (when not empty).
    /// </summary>
    public string OCRWhiteList { get; set; }

    /// <summary>
    /// These characters are dropped from recognised text.
    /// </summary>
    public string OCRBlackList { get; set; }

    /// <summary>
    /// Only digits are kept in recognised text.
    /// </summary>
    public bool OCRNumericOnly { get; set; }

    /// <summary>
    /// Pages whose text runs top to bottom are turned upright before recognition.
    /// </summary>
    public bool OCRAutoOrientation { get; set; }
    #endregion

    #region OCR
    /// <summary>
    /// Recognises the text of every page; OCRCompleted reports each page.
    /// </summary>
    public void OCRImage() {
      StartOCR(Enumerable.Range(0, PageCount).ToList(), Rectangle.Empty);
    }

    public void OCRImage(int pageIndex) {
      StartOCR(new List<int> { pageIndex }, Rectangle.Empty);
    }

    /// <summary>
    /// Recognises the text in a rectangle of a page.
    /// </summary>
    public void OCRImage(int pageIndex, Rectangle selection) {
      StartOCR(new List<int> { pageIndex }, selection);
    }

    /// <summary>
    /// Recognises the text of OCR zone annotations; OCRZoneCompleted reports each zone.
    /// </summary>
    public void OCRImage(List<ImageOCRZone> ocrZones) {
      RunWork("OCRImage", false, () => {
        NewImageOCR(Rectangle.Empty).DoOCR(m_ICImage, ocrZones);
      });
    }

    /// <summary>
    /// Stops the recognition after the item being read.
    /// </summary>
    public void OCRImageAbort() {
      if (m_ImageOCR != null) {
        m_ImageOCR.AbortOCR();
      }
      m_OCRPages = null;
    }

    private void StartOCR(List<int> pages, Rectangle selection) {
      RunWork("OCRImage", false, () => {
        pages.ForEach(p => GetPage(p));
        ImageOCR ocr = NewImageOCR(selection);
        m_OCRPages = pages;
        for (m_OCRPageIndex = 0; m_OCRPages != null && m_OCRPageIndex < pages.Count; m_OCRPageIndex++) {
          ICImage.ICImagePage page = GetPage(pages[m_OCRPageIndex]);
          ICImage.ICImagePage read = page;
          if (OCRAutoOrientation) {
            read = new ICImage.ICImagePage();
            read.PagePosition = page.PagePosition;
            read.Page = AutoRotated((Bitmap)page.Page);
          }
          ocr.DoOCR(read);
        }
      });
    }

    /// <summary>
    /// A new ImageOCR with this manager's settings and its events joined to this manager's. Its
    /// constructor checks its caller (this assembly, made with new) and refuses with an exception.
    /// </summary>
    private ImageOCR NewImageOCR(Rectangle selection) {
      ImageOCR ocr = new ImageOCR();
      ICImageOCRLanguages language = m_ImageOCRLanguages != null && m_ImageOCRLanguages.Count > 0 ? (ICImageOCRLanguages)(int)m_ImageOCRLanguages[0] : m_ImageOCRLanguage;
      // Unset, the language files are looked for beside this assembly (as 014's OCRLanguagesPath says).
      ocr.OCRLanguagesPath = string.IsNullOrEmpty(m_OCRLanguagesPath) ? Path.GetDirectoryName(typeof(ICImageManager).Assembly.Location) : m_OCRLanguagesPath;
      ocr.ImageOCRLanguage = language;
      ocr.ImageOCRType = m_ImageOCRType;
      ocr.ImageManagerIdentifier = m_ImageManagerIdentifier;
      ocr.ImageRectangle = selection;
      ocr.OCRProgress += OnOCRProgress;
      ocr.OCRFinished += OnOCRFinished;
      ocr.OCRZoneFinished += OnOCRZoneFinished;
      m_ImageOCR = ocr;
      return ocr;
    }

    private void OnOCRProgress(object sender, int value) {
      if (OCRProgress != null) {
        OCRProgress(this, value);
      }
    }

    private void OnOCRFinished(object sender, string text, bool workFinished) {
      if (m_OCRPages == null || m_OCRPageIndex >= m_OCRPages.Count) {
        return;
      }
      int pageIndex = m_OCRPages[m_OCRPageIndex];
      ICImageWordList words = WordsOf(FilterText(text), pageIndex);
      m_ICImage.ImagePages[pageIndex].PageWordList = words;
      if (OCRCompleted != null) {
        OCRCompleted(this, pageIndex, words, m_OCRPageIndex == m_OCRPages.Count - 1);
      }
    }

    private void OnOCRZoneFinished(object sender, ImageOCRZone zone, bool workFinished) {
      zone.OCRZoneAnnotation.OCRResult = FilterText(zone.OCRZoneAnnotation.OCRResult);
      if (OCRZoneCompleted != null) {
        OCRZoneCompleted(this, zone, workFinished);
      }
    }

    /// <summary>
    /// Recognised text as OCRWhiteList, OCRBlackList and OCRNumericOnly allow it.
    /// </summary>
    private string FilterText(string text) {
      if (string.IsNullOrEmpty(text)) {
        return text;
      }
      return new string(text.Where(c => char.IsWhiteSpace(c)
        || ((string.IsNullOrEmpty(OCRWhiteList) || OCRWhiteList.IndexOf(c) >= 0)
          && (string.IsNullOrEmpty(OCRBlackList) || OCRBlackList.IndexOf(c) < 0)
          && (!OCRNumericOnly || char.IsDigit(c)))).ToArray());
    }

    /// <summary>
    /// A page's word list from its text, a line per text line.
    /// </summary>
    private static ICImageWordList WordsOf(string text, int pageIndex) {
      ICImageWordList words = new ICImageWordList();
      words.PageIndex = pageIndex;
      words.IsOCRSource = true;
      words.ImageText = text;
      words.ImageFormatedText = text;
      string[] lines = (text ?? string.Empty).Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
      int wordIndex = 0;
      for (int line = 0; line < lines.Length; line++) {
        foreach (string word in lines[line].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)) {
          ICImageWordItem item = new ICImageWordItem();
          item.Word = word;
          item.LineIndex = line;
          item.WordIndex = wordIndex++;
          item.PageIndex = pageIndex;
          words.Add(item);
        }
      }
      return words;
    }

    private static Bitmap AutoRotated(Bitmap picture) {
      byte[] pixels = ReadPixels(picture);
      double[] rows = new double[picture.Height], columns = new double[picture.Width];
      for (int y = 0; y < picture.Height; y++) {
        for (int x = 0; x < picture.Width; x++) {
          int i = (y * picture.Width + x) * 4;
          if (Luminance(pixels[i + 2], pixels[i + 1], pixels[i]) < 128) { rows[y]++; columns[x]++; }
        }
      }
      return Variance(columns) > Variance(rows) * 1.5 ? Transformed(picture, RotateFlipType.Rotate270FlipNone) : (Bitmap)picture.Clone();
    }
    #endregion

    #region PDF Text
    /// <summary>
    /// Whether a page of the loaded PDF holds text that can be read without recognition.
    /// </summary>
    public bool IsPDFReadable(int pageIndex) {
      if (m_PdfSource == null) {
        return false;
      }
      using (PdfDocument document = PdfDocument.Open(m_PdfSource)) {
        return document.GetPage(pageIndex + 1).Letters.Any(letter => !string.IsNullOrWhiteSpace(letter.Value));
      }
    }

    /// <summary>
    /// Reads the text of every page of the loaded PDF; TextReaderCompleted reports each page. With
    /// DisableTextReader the OCR engine reads the pages instead (OCRCompleted reports them).
    /// </summary>
    public void GetPDFImageText() {
      if (DisableTextReader) { OCRImage(); return; }
      RunWork("GetPDFImageText", false, () => {
        for (int i = 0; i < PageCount; i++) {
          ReadPdfText(i, Rectangle.Empty, PageCount, i);
        }
      });
    }

    public void GetPDFImageText(int pageIndex) {
      GetPDFImageText(pageIndex, Rectangle.Empty);
    }

    /// <summary>
    /// Reads the text of a page in a rectangle (page pixels).
    /// </summary>
    public void GetPDFImageText(int pageIndex, Rectangle selection) {
      if (DisableTextReader) { OCRImage(pageIndex, selection); return; }
      RunWork("GetPDFImageText", false, () => ReadPdfText(pageIndex, selection, PageCount, pageIndex));
    }

    /// <summary>
    /// Reads the text in zone annotations of PDF pages; TextZoneReaderCompleted reports each zone.
    /// </summary>
    public void GetPDFImageText(List<ImagePDFZone> pdfZones) {
      RunWork("GetPDFImageText", false, () => {
        for (int i = 0; i < pdfZones.Count; i++) {
          ICOCRZoneAnnotation zone = pdfZones[i].OCRZoneAnnotation;
          ICImageWordList words = PdfWords(pdfZones[i].PageIndex, new Rectangle((int)zone.X, (int)zone.Y, (int)zone.Width, (int)zone.Height));
          zone.OCRResult = words.ImageText;
          if (TextZoneReaderCompleted != null) {
            TextZoneReaderCompleted(this, pdfZones.Count, i, zone.ZoneID, words, true);
          }
        }
      });
    }

    private void ReadPdfText(int pageIndex, Rectangle selection, int totalPages, int currentPage) {
      ICImageWordList words = PdfWords(pageIndex, selection);
      if (selection.IsEmpty) {
        m_ICImage.ImagePages[pageIndex].PageWordList = words;
      }
      if (TextReaderCompleted != null) {
        TextReaderCompleted(this, totalPages, currentPage, words, true);
      }
    }

    /// <summary>
    /// The words of a PDF page placed in the page picture's pixels (those in the selection when
    /// one is given), a line index rising where the baseline changes.
    /// </summary>
    private ICImageWordList PdfWords(int pageIndex, Rectangle selection) {
      if (m_PdfSource == null) {
        throw new InvalidOperationException("The loaded image is not a PDF.");
      }
      ICImage.ICImagePage imagePage = GetPage(pageIndex);
      ICImageWordList words = new ICImageWordList();
      words.PageIndex = pageIndex;
      using (PdfDocument document = PdfDocument.Open(m_PdfSource)) {
        UglyToad.PdfPig.Content.Page page = document.GetPage(pageIndex + 1);
        double scaleX = imagePage.Page.Width / page.Width, scaleY = imagePage.Page.Height / page.Height;
        int line = 0, index = 0;
        double lastBottom = double.NaN;
        List<string> lines = new List<string>();
        foreach (UglyToad.PdfPig.Content.Word word in page.GetWords()) {
          Rectangle bounds = Rectangle.FromLTRB((int)(word.BoundingBox.Left * scaleX), (int)((page.Height - word.BoundingBox.Top) * scaleY),
            (int)Math.Ceiling(word.BoundingBox.Right * scaleX), (int)Math.Ceiling((page.Height - word.BoundingBox.Bottom) * scaleY));
          if (!selection.IsEmpty && !selection.IntersectsWith(bounds)) {
            continue;
          }
          if (!double.IsNaN(lastBottom) && Math.Abs(word.BoundingBox.Bottom - lastBottom) > word.BoundingBox.Height / 2) {
            line++;
          }
          lastBottom = word.BoundingBox.Bottom;
          if (lines.Count <= line) lines.Add(word.Text); else lines[line] += " " + word.Text;
          ICImageWordItem item = new ICImageWordItem();
          item.Word = word.Text;
          item.X = item.Left = bounds.Left;
          item.Y = item.Top = bounds.Top;
          item.Width = bounds.Width;
          item.Height = bounds.Height;
          item.Right = bounds.Right;
          item.Bottom = bounds.Bottom;
          item.FontName = word.FontName;
          item.LineIndex = line;
          item.WordIndex = index++;
          item.PageIndex = pageIndex;
          item.Confidence = 100;
          words.Add(item);
        }
        words.ImageText = words.ImageFormatedText = string.Join(System.Environment.NewLine, lines);
      }
      return words;
    }
    #endregion

    #region Search
    /// <summary>
    /// Searches the pages' words from a page on (nextPage when set, else startPage), up or down;
    /// TextSearchCompleted reports the first page with matches (none: no list and page -1).
    /// </summary>
    public void SearchText(string searchValue, int startPage, int nextPage, bool matchAllWord, bool matchCase, bool searchUp, bool async) {
      RunWork("SearchText", async, () => {
        int page = nextPage >= 0 ? nextPage : startPage;
        for (; page >= 0 && page < PageCount; page += searchUp ? -1 : 1) {
          ICImageWordList found = FindWords(page, searchValue, matchAllWord, matchCase);
          if (found.ICImageWordItems.Count > 0) {
            RaiseSearch(page, found);
            return;
          }
        }
        RaiseSearch(-1, null);
      });
    }

    /// <summary>
    /// Searches one page's words.
    /// </summary>
    public void SearchPageText(string searchValue, int pageIndex, bool matchAllWord, bool matchCase, bool async) {
      RunWork("SearchPageText", async, () => RaiseSearch(pageIndex, FindWords(pageIndex, searchValue, matchAllWord, matchCase)));
    }

    private void RaiseSearch(int page, ICImageWordList found) {
      if (TextSearchCompleted != null) {
        TextSearchCompleted(this, PageCount, page, found, true);
      }
    }

    private ICImageWordList FindWords(int pageIndex, string searchValue, bool matchAllWord, bool matchCase) {
      ICImageWordList found = new ICImageWordList();
      found.PageIndex = pageIndex;
      ICImageWordList words = GetPageEntry(pageIndex).PageWordList;
      if (words == null || string.IsNullOrEmpty(searchValue)) {
        return found;
      }
      StringComparison comparison = matchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
      foreach (ICImageWordItem item in words.ICImageWordItems) {
        if (item.Word != null && (matchAllWord ? string.Equals(item.Word, searchValue, comparison) : item.Word.IndexOf(searchValue, comparison) >= 0)) {
          item.IsSelected = true;
          found.Add(item);
        }
      }
      return found;
    }
    #endregion
  }

  /// <summary>
  /// An OCR zone annotation of a PDF page whose text is read from the PDF.
  /// </summary>
  public class ImagePDFZone {
    public ImagePDFZone(ICOCRZoneAnnotation ocrZoneAnnotation, int pageIndex) {
      OCRZoneAnnotation = ocrZoneAnnotation;
      PageIndex = pageIndex;
    }

    public ICOCRZoneAnnotation OCRZoneAnnotation { get; set; }

    public int PageIndex { get; set; }
  }
}
