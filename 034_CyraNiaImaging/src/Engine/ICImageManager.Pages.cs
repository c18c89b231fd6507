using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using CyraNia.Shared.Common;
using CyraNia.Shared.ImgEdit;

namespace CyraNia.Imaging {
  /// <summary>
  /// Loading an image (file, stream, bytes, bitmap, URI; every page of a multipage TIFF; PDF pages
  /// through PDFium), new images, and the page operations: append, insert, replace, move,
  /// delete, close and reload.
  /// </summary>
  public partial class ICImageManager {

    /// <summary>
    /// Closed pages keep their picture here as PNG, so closing frees the decoded bitmap and not
    /// the page's content.
    /// </summary>
    private readonly Dictionary<ICImage.ICImagePage, byte[]> m_ClosedPages = new Dictionary<ICImage.ICImagePage, byte[]>();
    private volatile bool m_CancelPageRange;
    /// <summary>
    /// Whether ImageFilePath was set since the last load.
    /// </summary>
    private bool m_FilePathSet;

    #region Loading
    /// <summary>
    /// Loads the file at ImageFilePath.
    /// </summary>
    public void LoadImage() {
      LoadImage(m_ImageFilePath);
    }

    /// <summary>
    /// Loads an image file, every page of it.
    /// </summary>
    public void LoadImage(string imageFilePath) {
      RunWork("LoadImage", false, () => {
        if (string.IsNullOrEmpty(imageFilePath) || !File.Exists(imageFilePath)) {
          throw new FileNotFoundException("The image file does not exist.", imageFilePath);
        }
        LoadFromBytes(File.ReadAllBytes(imageFilePath), imageFilePath);
      });
    }

    public void LoadImage(byte[] imageSource) {
      RunWork("LoadImage", false, () => LoadFromBytes(imageSource, null));
    }

    public void LoadImage(Stream imageStream) {
      byte[] data = ReadAll(imageStream);
      RunWork("LoadImage", false, () => LoadFromBytes(data, null));
    }

    public void LoadImage(Bitmap imageBitmap) {
      byte[] data = ToPng(imageBitmap);
      RunWork("LoadImage", false, () => LoadFromBytes(data, null));
    }

    /// <summary>
    /// Loads an image from a file or web address.
    /// </summary>
    public void LoadImage(Uri imageUri, bool async = false) {
      RunWork("LoadImage", async, () => LoadFromBytes(ReadUri(imageUri), imageUri.IsFile ? imageUri.LocalPath : null));
    }

    /// <summary>
    /// The database the image is read from by LoadImage(IDataAccess).
    /// </summary>
    public IDataAccess DataSettings { get; set; }

    /// <summary>
    /// Loads the image that the database settings' get script returns.
    /// </summary>
    public void LoadImage(IDataAccess dataSettings) {
      RunWork("LoadImage", false, () => {
        byte[] data = dataSettings.ExecuteGet() as byte[];
        if (data == null) {
          throw dataSettings.DataAccessException ?? new InvalidOperationException("The database returned no image.");
        }
        LoadFromBytes(data, null);
      });
    }

    private static byte[] ReadAll(Stream stream) {
      using (MemoryStream copy = new MemoryStream()) {
        stream.CopyTo(copy);
        return copy.ToArray();
      }
    }

    /// <summary>
    /// Replaces the loaded image by the pages in the data and raises the load events: created,
    /// a PageLoaded per page, the collection change, LoadFinished and activated.
    /// </summary>
    private void LoadFromBytes(byte[] data, string filePath) {
      Close();
      if (ImageManagerCreated != null) {
        ImageManagerCreated(this, this);
      }
      m_ICImage = new ICImage();
      if (filePath == null && m_FilePathSet && !string.IsNullOrEmpty(m_ImageFilePath)) {
        // The caller named the file the data is (053's ImgEdit does before a byte or stream load).
        filePath = m_ImageFilePath;
      }
      if (filePath != null) {
        ImageFilePath = filePath;
        ImageFileDirectory = Path.GetDirectoryName(filePath);
        ImageFileName = Path.GetFileNameWithoutExtension(filePath);
        ImageFileExtension = Path.GetExtension(filePath);
      }
      else {
        // Data from no file: the previous file's path goes, so SaveImage cannot write over it.
        ImageFilePath = ImageFileDirectory = ImageFileName = ImageFileExtension = string.Empty;
      }
      m_FilePathSet = false;
      ImageFileSize = data.Length;
      List<Bitmap> pictures = IsPdf(data) ? RenderPdf(data) : DecodeFrames(data, out m_ImageFileFormat);
      if (IsPdf(data)) {
        m_ImageFileFormat = ICImageFormat.PDF;
        m_PdfSource = data;
      }
      RaiseStatus(ICProcessingStatusEventArgs.ProcessingStatusType.Start, pictures.Count, 0);
      for (int i = 0; i < pictures.Count; i++) {
        ICImage.ICImagePage page = NewPage(pictures[i]);
        m_ICImage.ImagePages.Add(page);
        page.PagePosition = i;
        RaiseStatus(ICProcessingStatusEventArgs.ProcessingStatusType.OnProgress, pictures.Count, i + 1);
        if (PageLoaded != null) {
          PageLoaded(this, 0, i, page.PageWordList, false);
        }
      }
      m_SelectedPage = 0;
      RaiseStatus(ICProcessingStatusEventArgs.ProcessingStatusType.End, pictures.Count, pictures.Count);
      RaisePageCollectionChanged(0);
      m_IsImageDirty = false;
      if (LoadFinished != null) {
        LoadFinished(this);
      }
      if (ImageManagerActivated != null) {
        ImageManagerActivated(this);
      }
    }

    /// <summary>
    /// Every frame (TIFF page) of an image as an ARGB bitmap; the format it was read in.
    /// </summary>
    private static List<Bitmap> DecodeFrames(byte[] data, out ICImageFormat format) {
      List<Bitmap> pictures = new List<Bitmap>();
      using (MemoryStream stream = new MemoryStream(data))
      using (Image image = Image.FromStream(stream)) {
        format = ToImageFormat(image.RawFormat);
        int count = 1;
        if (Array.IndexOf(image.FrameDimensionsList, FrameDimension.Page.Guid) >= 0) {
          count = image.GetFrameCount(FrameDimension.Page);
        }
        for (int i = 0; i < count; i++) {
          if (count > 1) {
            image.SelectActiveFrame(FrameDimension.Page, i);
          }
          Bitmap picture = ToArgb(image);
          picture.Tag = image.PixelFormat;
          pictures.Add(picture);
        }
      }
      return pictures;
    }

    private static ICImageFormat ToImageFormat(ImageFormat raw) {
      if (raw.Guid == ImageFormat.Tiff.Guid) return ICImageFormat.TIFF;
      if (raw.Guid == ImageFormat.Png.Guid) return ICImageFormat.PNG;
      if (raw.Guid == ImageFormat.Jpeg.Guid) return ICImageFormat.JPEG;
      if (raw.Guid == ImageFormat.Gif.Guid) return ICImageFormat.GIF;
      if (raw.Guid == ImageFormat.Bmp.Guid || raw.Guid == ImageFormat.MemoryBmp.Guid) return ICImageFormat.BMP;
      if (raw.Guid == ImageFormat.Icon.Guid) return ICImageFormat.ICO;
      if (raw.Guid == ImageFormat.Wmf.Guid) return ICImageFormat.WMF;
      return ICImageFormat.UNKNOWN;
    }

    private ICImage.ICImagePage NewPage(Bitmap picture) {
      ICImage.ICImagePage page = new ICImage.ICImagePage();
      page.Page = picture;
      page.ImagePageLoaded = true;
      page.ImagePageMetadata = new ICImageMetadata();
      page.PageWordList = new ICImageWordList();
      SetPageProperties(page, picture.Tag is PixelFormat ? (PixelFormat?)picture.Tag : null);
      return page;
    }

    /// <summary>
    /// Fills the page properties from its picture (and the pixel format it was read in).
    /// </summary>
    private void SetPageProperties(ICImage.ICImagePage page, PixelFormat? original) {
      Image picture = page.Page;
      ICImageProperties properties = page.ImagePageProperties ?? new ICImageProperties();
      properties.Width = picture.Width;
      properties.Height = picture.Height;
      properties.XResolution = picture.HorizontalResolution;
      properties.YResolution = picture.VerticalResolution;
      properties.ImageFormat = m_ImageFileFormat;
      if (original.HasValue) {
        int bits = Image.GetPixelFormatSize(original.Value);
        properties.SamplesPerPixel = bits >= 24 ? bits / 8 : 1;
        properties.BitsPerSample = bits >= 24 ? 8 : bits;
      }
      page.ImagePageProperties = properties;
      ICImagePaperSize paper = page.ImagePagePaperSize ?? new ICImagePaperSize();
      paper.PaperInchesX = picture.Width / (double)picture.HorizontalResolution;
      paper.PaperInchesY = picture.Height / (double)picture.VerticalResolution;
      page.ImagePagePaperSize = paper;
    }

    /// <summary>
    /// Pictures of the pages of another image, from the start page up to the end page, which is not taken
    /// (zero-based, as 053 and 058 hand it on: an inclusive end raised by one; -1 and -1 take
    /// every page).
    /// </summary>
    private List<Bitmap> PagesOf(byte[] image, int startPage, int endPage) {
      ICImageFormat format;
      List<Bitmap> pictures = IsPdf(image) ? RenderPdf(image) : DecodeFrames(image, out format);
      if (startPage < 0 && endPage < 0) {
        return pictures;
      }
      if (startPage < 0) startPage = 0;
      if (endPage < 0 || endPage > pictures.Count) endPage = pictures.Count;
      if (startPage >= endPage) {
        throw new ArgumentOutOfRangeException("startPage", startPage, "The page range is not in the image (" + pictures.Count + " pages).");
      }
      for (int i = pictures.Count - 1; i >= 0; i--) {
        if (i < startPage || i >= endPage) {
          pictures[i].Dispose();
          pictures.RemoveAt(i);
        }
      }
      return pictures;
    }
    #endregion

    #region New Image
    /// <summary>
    /// Starts a new one-page image of a size in pixels, filled with a color.
    /// </summary>
    public void CreateNewImage(int pixelWidth, int pixelHeight, ICImageDPISize dpiSize, Color backColor) {
      RunWork("CreateNewImage", false, () => {
        m_ImageFilePath = string.Empty;
        using (Bitmap picture = Blank(pixelWidth, pixelHeight, dpiSize, backColor)) {
          LoadFromBytes(ToPng(picture), null);
        }
      });
    }

    /// <summary>
    /// Starts a new one-page image of a paper size at a resolution.
    /// </summary>
    public void CreateNewImage(CyraNia.Shared.Common.ICImageSizeTemplate imageTemplate, ICImageDPISize dpiSize, Color backColor) {
      SizeF millimetres = TemplateSize(imageTemplate);
      int dpi = dpiSize == ICImageDPISize.NONE ? 96 : (int)dpiSize;
      CreateNewImage((int)Math.Round(millimetres.Width * dpi / 25.4), (int)Math.Round(millimetres.Height * dpi / 25.4), dpiSize, backColor);
    }

    /// <summary>
    /// Width × height in millimetres of each template, in the order of ICImageSizeTemplate
    /// (values 1 to 77); sizes given in inches are converted.
    /// </summary>
    private static readonly float[] m_TemplateSizes = {
      228.6f, 279.4f, 254f, 279.4f, 254f, 355.6f, 304.8f, 279.4f, 381f, 279.4f,
      841, 1189, 594, 841, 420, 594, 297, 420, 322, 445, 420, 297, 210, 297, 235.5f, 322.3f, 210, 330, 297, 210,
      148, 210, 174, 235, 210, 148, 105, 148, 148, 105,
      1000, 1414, 1030, 1456, 707, 1000, 728, 1030, 500, 707, 515, 728, 353, 500, 364, 515, 250, 353, 257, 364, 364, 257,
      182, 257, 257, 182, 128, 182, 182, 128,
      431.8f, 558.8f, 558.8f, 863.6f, 863.6f, 1117.6f,
      92.1f, 165.1f, 98.4f, 225.4f, 104.8f, 241.3f, 114.3f, 263.5f, 120.7f, 279.4f, 127f, 292.1f, 110, 220,
      324, 458, 229, 324, 162, 229, 114, 162, 114, 229, 250, 353, 176, 250, 176, 125, 98.4f, 190.5f, 220, 220,
      184.2f, 266.7f, 215.9f, 330.2f, 711.2f, 1016f, 100, 148, 200, 148,
      431.8f, 279.4f, 215.9f, 355.6f, 241.3f, 381f, 215.9f, 279.4f, 215.9f, 322.3f, 241.3f, 304.8f, 215, 275,
      64, 64, 128, 128, 256, 256, 512, 512, 139.7f, 215.9f, 227, 356, 305, 487, 279.4f, 431.8f, 296.9f, 457.2f, 377.8f, 279.4f
    };

    private static SizeF TemplateSize(CyraNia.Shared.Common.ICImageSizeTemplate template) {
      int index = ((int)template - 1) * 2;
      if (index < 0 || index + 1 >= m_TemplateSizes.Length) {
        throw new ArgumentOutOfRangeException("imageTemplate", template, "Unknown image template.");
      }
      return new SizeF(m_TemplateSizes[index], m_TemplateSizes[index + 1]);
    }
    #endregion

    #region Page Operations
    public void AppendPage(string fileName, bool async) {
      AppendPage(fileName, -1, -1, async);
    }

    public void AppendPage(string fileName, int startPage, int endPage, bool async) {
      AppendPage(ReadFile(fileName), startPage, endPage, async);
    }

    public void AppendPage(Uri imageUri, int startPage, int endPage, bool async) {
      AppendPage(ReadUri(imageUri), startPage, endPage, async);
    }

    public void AppendPage(byte[] image, bool async) {
      AppendPage(image, -1, -1, async);
    }

    /// <summary>
    /// Appends pages of another image (start page up to the end page, which is not taken, zero-based; -1, -1 for all).
    /// </summary>
    public void AppendPage(byte[] image, int startPage, int endPage, bool async = false) {
      RunWork("AppendPage", async, () => {
        List<Bitmap> pictures = PagesOf(image, startPage, endPage);
        EnsureImage();
        foreach (Bitmap picture in pictures) {
          m_ICImage.ImagePages.Add(NewPage(picture));
          Renumber();
          if (AppendedPage != null) {
            AppendedPage(this, PageCount, PageCount - 1);
          }
        }
        RaisePageCollectionChanged(PageCount - 1);
        AutoSave();
        if (AppendedPageFinished != null) {
          AppendedPageFinished(this, PageCount);
        }
      });
    }

    /// <summary>
    /// Inserts the pages of another image at a position.
    /// </summary>
    public void InsertPage(byte[] image, int position, bool async) {
      InsertPages(image, position, -1, -1, async);
    }

    /// <summary>
    /// Inserts pages of another image (start to end page) at a position.
    /// </summary>
    public void InsertPage(byte[] image, int beginPosition, int startPage, int endPage, bool async = false) {
      InsertPages(image, beginPosition, startPage, endPage, async);
    }

    public void InsertPage(string fileName, int beginPosition, bool async) {
      InsertPages(ReadFile(fileName), beginPosition, -1, -1, async);
    }

    public void InsertPage(string fileName, int beginPosition, int startPage, int endPage, bool async) {
      InsertPages(ReadFile(fileName), beginPosition, startPage, endPage, async);
    }

    public void InsertPage(Uri imageUri, int beginPosition, int startPage, int endPage, bool async) {
      InsertPages(ReadUri(imageUri), beginPosition, startPage, endPage, async);
    }

    /// <summary>
    /// Adds a blank page of a paper size at the end of the image.
    /// </summary>
    public void CreateNewImagePage(CyraNia.Shared.Common.ICImageSizeTemplate imageTemplate, ICImageDPISize dpiSize, Color backColor) {
      SizeF millimetres = TemplateSize(imageTemplate);
      int dpi = dpiSize == ICImageDPISize.NONE ? 96 : (int)dpiSize;
      CreateNewImagePage((int)Math.Round(millimetres.Width * dpi / 25.4), (int)Math.Round(millimetres.Height * dpi / 25.4), dpiSize, backColor);
    }

    /// <summary>
    /// Adds a blank page of a size in pixels at the end of the image.
    /// </summary>
    public void CreateNewImagePage(int pixelWidth, int pixelHeight, ICImageDPISize dpiSize, Color backColor) {
      AppendPage(ToPng(Blank(pixelWidth, pixelHeight, dpiSize, backColor)), -1, -1);
    }

    private static Bitmap Blank(int pixelWidth, int pixelHeight, ICImageDPISize dpiSize, Color backColor) {
      int dpi = dpiSize == ICImageDPISize.NONE ? 96 : (int)dpiSize;
      Bitmap picture = new Bitmap(pixelWidth, pixelHeight, PixelFormat.Format32bppArgb);
      picture.SetResolution(dpi, dpi);
      using (Graphics g = Graphics.FromImage(picture)) {
        g.Clear(backColor);
      }
      return picture;
    }

    private static byte[] ReadFile(string fileName) {
      if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName)) {
        throw new FileNotFoundException("The image file does not exist.", fileName);
      }
      return File.ReadAllBytes(fileName);
    }

    private static byte[] ReadUri(Uri imageUri) {
      if (imageUri.IsFile) {
        return ReadFile(imageUri.LocalPath);
      }
      using (WebClient client = new WebClient()) {
        return client.DownloadData(imageUri);
      }
    }

    private void InsertPages(byte[] image, int beginPosition, int startPage, int endPage, bool async) {
      RunWork("InsertPage", async, () => {
        EnsureImage();
        if (beginPosition < 0 || beginPosition > PageCount) {
          throw new ArgumentOutOfRangeException("beginPosition", beginPosition, "The position is not in the image (" + PageCount + " pages).");
        }
        List<Bitmap> pictures = PagesOf(image, startPage, endPage);
        for (int i = 0; i < pictures.Count; i++) {
          m_ICImage.ImagePages.Insert(beginPosition + i, NewPage(pictures[i]));
          Renumber();
          if (InsertedPage != null) {
            InsertedPage(this, PageCount, beginPosition + i);
          }
        }
        RaisePageCollectionChanged(beginPosition);
        AutoSave();
        if (InsertedPageFinished != null) {
          InsertedPageFinished(this, PageCount, beginPosition);
        }
      });
    }

    /// <summary>
    /// Replaces the picture of a page by a page of another image; false when it failed.
    /// </summary>
    public bool ReplacePage(byte[] image, int sourcePage, int targetPage) {
      bool replaced = false;
      RunNow("ReplacePage", () => {
        GetPage(targetPage);
        List<Bitmap> pictures = PagesOf(image, sourcePage, sourcePage + 1);
        SetPageBitmap(targetPage, pictures[0], true);
        AutoSave();
        replaced = true;
      });
      return replaced;
    }

    public bool ReplacePage(string fileName, int sourcePage, int targetPage) {
      return ReplacePage(ReadFile(fileName), sourcePage, targetPage);
    }

    /// <summary>
    /// Moves a page to another position.
    /// </summary>
    public void MovePage(int sourcePage, int targetPage) {
      RunWork("MovePage", false, () => {
        ICImage.ICImagePage page = m_ICImage == null ? null : GetPageEntry(sourcePage);
        GetPageEntry(targetPage);
        m_ICImage.ImagePages.RemoveAt(sourcePage);
        m_ICImage.ImagePages.Insert(targetPage, page);
        Renumber();
        RaisePageCollectionChanged(targetPage);
        AutoSave();
        if (MovedPageFinished != null) {
          MovedPageFinished(this, PageCount, sourcePage, targetPage);
        }
      });
    }

    /// <summary>
    /// Removes a page.
    /// </summary>
    public void DeletePage(int pageIndex) {
      RunWork("DeletePage", false, () => {
        ICImage.ICImagePage page = GetPageEntry(pageIndex);
        m_ICImage.ImagePages.RemoveAt(pageIndex);
        ForgetPage(page);
        page.Dispose();
        Renumber();
        if (m_SelectedPage >= PageCount) {
          m_SelectedPage = Math.Max(0, PageCount - 1);
        }
        RaisePageCollectionChanged(Math.Min(pageIndex, PageCount - 1));
        AutoSave();
        if (DeletedPageFinished != null) {
          DeletedPageFinished(this, PageCount, pageIndex);
        }
      });
    }

    /// <summary>
    /// Frees a page's decoded picture; the page reloads when it is used again.
    /// </summary>
    public void ClosePage(int pageIndex) {
      RunWork("ClosePage", false, () => ClosePageEntry(GetPageEntry(pageIndex)));
    }

    /// <summary>
    /// Frees the decoded pictures of every page but one.
    /// </summary>
    public void CloseAllPages(int exceptPage) {
      RunWork("CloseAllPages", false, () => {
        for (int i = 0; i < PageCount; i++) {
          if (i != exceptPage) {
            ClosePageEntry(m_ICImage.ImagePages[i]);
          }
        }
      });
    }

    private void ClosePageEntry(ICImage.ICImagePage page) {
      if (page.Page != null) {
        m_ClosedPages[page] = ToPng(page.Page);
        page.Page.Dispose();
        page.Page = null;
        page.ImagePageLoaded = false;
      }
    }

    /// <summary>
    /// Decodes a closed page again.
    /// </summary>
    private void ReloadPage(ICImage.ICImagePage page) {
      byte[] data;
      if (!m_ClosedPages.TryGetValue(page, out data)) {
        throw new InvalidOperationException("The page " + page.PagePosition + " has no picture to load.");
      }
      using (MemoryStream stream = new MemoryStream(data))
      using (Image image = Image.FromStream(stream)) {
        page.Page = ToArgb(image);
      }
      m_ClosedPages.Remove(page);
      page.ImagePageLoaded = true;
    }

    /// <summary>
    /// Loads a page (again) and reports it shown.
    /// </summary>
    public void LoadImagePage(int pageIndex) {
      RunWork("LoadImagePage", false, () => {
        ICImage.ICImagePage page = GetPage(pageIndex);
        if (PageLoaded != null) {
          PageLoaded(this, 0, pageIndex, page.PageWordList, false);
        }
        if (PageDisplayed != null) {
          PageDisplayed(this, PageCount, pageIndex, -1);
        }
      });
    }

    /// <summary>
    /// Loads the listed pages one after the other (for printing), until CancelPageRangeLoad.
    /// </summary>
    public void LoadImagePageRange(List<int> pageRange) {
      m_CancelPageRange = false;
      RunWork("LoadImagePageRange", false, () => {
        int total = pageRange.Count;
        RaiseStatus(ICProcessingStatusEventArgs.ProcessingStatusType.Start, total, 0);
        for (int i = 0; i < total && !m_CancelPageRange; i++) {
          int pageIndex = pageRange[i];
          GetPage(pageIndex);
          if (PageDisplayed != null) {
            PageDisplayed(this, PageCount, pageIndex, pageIndex);
          }
          if (BatchItemFinished != null) {
            BatchItemFinished(this, total, pageIndex);
          }
          RaiseStatus(ICProcessingStatusEventArgs.ProcessingStatusType.OnProgress, total, i + 1);
        }
        RaiseStatus(ICProcessingStatusEventArgs.ProcessingStatusType.End, total, total);
        if (BatchCompleted != null) {
          BatchCompleted(this, total);
        }
      });
    }

    public void CancelPageRangeLoad() {
      m_CancelPageRange = true;
    }

    /// <summary>
    /// Loads a page and hands its picture (PNG) to PageRequested.
    /// </summary>
    public void LoadImagePageStream(int pageIndex) {
      RunWork("LoadImagePageStream", false, () => GetImagePageStream(pageIndex, false, true));
    }

    /// <summary>
    /// A page's picture as PNG, its annotations burnt in when asked; requestEvent hands it to
    /// PageRequested as well.
    /// </summary>
    public byte[] GetImagePageStream(int pageIndex, bool burnAnnotations, bool requestEvent) {
      byte[] result = null;
      RunNow("GetImagePageStream", () => {
        using (Bitmap picture = PagePicture(pageIndex, burnAnnotations, null)) {
          result = ToPng(picture);
        }
        if (requestEvent && PageRequested != null) {
          ImageRequestedEventArgs arguments = new ImageRequestedEventArgs();
          arguments.ImageByteArray = result;
          arguments.IsRequestFinished = true;
          PageRequested(this, arguments);
        }
      });
      return result;
    }

    /// <summary>
    /// A copy of a page (or a selection of it), annotations drawn when asked; GetPageBitmapSource
    /// makes the WPF picture from it.
    /// </summary>
    internal Bitmap PageCopy(int pageIndex, bool drawAnnotations, ICImageSelection selection) {
      Bitmap result = null;
      RunNow("GetPageBitmapSource", () => result = PagePicture(pageIndex, drawAnnotations, selection));
      return result;
    }

    /// <summary>
    /// A copy of a page's picture (or of a selection of it), annotations drawn when asked.
    /// </summary>
    private Bitmap PagePicture(int pageIndex, bool drawAnnotations, ICImageSelection selection) {
      ICImage.ICImagePage page = GetPage(pageIndex);
      Bitmap copy = ToArgb(page.Page);
      if (drawAnnotations) {
        DrawAnnotations(page, copy);
      }
      if (selection != null) {
        Bitmap part = copy.Clone(Rectangle.Intersect(selection.Rectangle, new Rectangle(0, 0, copy.Width, copy.Height)), PixelFormat.Format32bppArgb);
        copy.Dispose();
        return part;
      }
      return copy;
    }

    private ICImage.ICImagePage GetPageEntry(int pageIndex) {
      if (m_ICImage == null || pageIndex < 0 || pageIndex >= m_ICImage.ImagePages.Count) {
        throw new ArgumentOutOfRangeException("pageIndex", pageIndex, "The page " + pageIndex + " is not in the image (" + PageCount + " pages).");
      }
      return m_ICImage.ImagePages[pageIndex];
    }

    private void EnsureImage() {
      if (m_ICImage == null) {
        m_ICImage = new ICImage();
      }
    }

    private void Renumber() {
      for (int i = 0; i < m_ICImage.ImagePages.Count; i++) {
        m_ICImage.ImagePages[i].PagePosition = i;
        if (m_ICImage.ImagePages[i].ImagePageProperties != null) {
          m_ICImage.ImagePages[i].ImagePageProperties.PageNumber = (short)i;
        }
      }
    }

    private void ForgetPage(ICImage.ICImagePage page) {
      m_ClosedPages.Remove(page);
      ClearStack(m_UndoChanges, page);
      ClearStack(m_RedoChanges, page);
    }
    #endregion
  }

  /// <summary>
  /// The WPF picture of a page. It stands outside ICImageManager so that the manager, a data
  /// contract, names no WPF type (Mono has no PresentationCore to resolve one).
  /// </summary>
  public static class ICImagePageSource {
    /// <summary>
    /// A page (or a selection of it) as a WPF BitmapSource, annotations drawn when asked; freeze
    /// makes it usable from other threads.
    /// </summary>
    public static System.Windows.Media.Imaging.BitmapSource GetPageBitmapSource(this ICImageManager manager, int pageIndex, bool drawAnnotations, ICImageSelection selection, bool freeze) {
      using (Bitmap picture = manager.PageCopy(pageIndex, drawAnnotations, selection)) {
        if (picture == null) {
          return null;
        }
        System.Windows.Media.Imaging.BitmapSource result = System.Windows.Media.Imaging.BitmapSource.Create(picture.Width, picture.Height,
          picture.HorizontalResolution, picture.VerticalResolution, System.Windows.Media.PixelFormats.Bgra32, null,
          ICImageManager.ReadPixels(picture), picture.Width * 4);
        if (freeze) {
          result.Freeze();
        }
        return result;
      }
    }
  }
}
