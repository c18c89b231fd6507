using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading.Tasks;
using CyraNia.Imaging.OCR;
using CyraNia.Shared.Common;
using CyraNia.Shared.ImgEdit;

namespace CyraNia.Imaging {
  /// <summary>
  /// The engine half of ICImageManager: its life cycle, events, worker and the helpers the
  /// loading, page, saving, editing, filter and text parts share. Pages are System.Drawing
  /// bitmaps held as 32 bpp ARGB while loaded.
  /// </summary>
  public partial class ICImageManager {

    #region Delegates
    public delegate void LoadFinishedDelegate(object sender);
    public delegate void PageLoadedDelegate(object sender, int invokeTimer, int page, ICImageWordList providerPageWords, bool annotationsOnly);
    public delegate void PageSavedDelegate(object sender, ICImageOutputResult imageOutputResult);
    public delegate void SaveFinishedDelegate(object sender, ICImageOutputResult imageOutputResult);
    public delegate void PageChangedDelegate(object sender, int index);
    public delegate void PageDisplayedDelegate(object sender, int pageCount, int index, int selectedPage);
    public delegate void PageCollectionChangedDelegate(object sender, ImageCollectionChangedEventArgs arguments);
    public delegate void ImageDisposingDelegate(object sender);
    public delegate void AppendedPageDelegate(object sender, int pagesCount, int currentPage);
    public delegate void AppendedPageFinishedDelegate(object sender, int pagesCount);
    public delegate void InsertedPageDelegate(object sender, int pagesCount, int currentPage);
    public delegate void InsertedPageFinishedDelegate(object sender, int pagesCount, int currentPage);
    public delegate void DeletedPageFinishedDelegate(object sender, int pagesCount, int currentPage);
    public delegate void MovedPageFinishedDelegate(object sender, int pagesCount, int sourcePage, int targetPage);
    public delegate void ErrorOccurredEventHandler(object sender, ImageErrorEventArgs e);
    public delegate void ImageManagerCreatedEventHandler(object sender, ICImageManager imageManager);
    public delegate void ImageManagerActivatedEventHandler(object sender);
    public delegate void PageRequestedEventHandler(object sender, ImageRequestedEventArgs e);
    public delegate void PagePreviewRequestedEventHandler(object sender, ImageRequestedEventArgs e);
    public delegate void ProcessingStatusEventHandler(object sender, ICProcessingStatusEventArgs e);
    public delegate void BatchCompletedEventHandler(object sender, int totalPages);
    public delegate void BatchItemFinishedEventHandler(object sender, int totalPages, int page);
    public delegate void OCRCompletedEventHandler(object sender, int imagePage, ICImageWordList ocrPageWords, bool ocrCompleted);
    public delegate void OCRZoneCompletedEventHandler(object sender, ImageOCRZone ocrZone, bool ocrCompleted);
    public delegate void OCRProgressEventHandler(object sender, int value);
    public delegate void TextReaderCompletedEventHandler(object sender, int totalPages, int currentPageIndex, ICImageWordList pageWords, bool pdfTextInterpreted);
    public delegate void TextZoneReaderCompletedEventHandler(object sender, int totalZones, int currentZoneIndex, int zoneID, ICImageWordList pageWords, bool pdfTextInterpreted);
    public delegate void TextSearchCompletedEventHandler(object sender, int maximumPage, int pagePosition, ICImageWordList wordList, bool isFinished);
    public delegate void ScreenCaptureCompletedEventHandler(object sender, bool captureActive);
    #endregion

    #region Events
    public event LoadFinishedDelegate LoadFinished;
    public event PageLoadedDelegate PageLoaded;
    public event PageSavedDelegate PageSaved;
    public event SaveFinishedDelegate SaveFinished;
    public event PageChangedDelegate PageChanged;
    public event PageDisplayedDelegate PageDisplayed;
    public event PageCollectionChangedDelegate PageCollectionChanged;
    public event ImageDisposingDelegate ImageDisposing;
    public event AppendedPageDelegate AppendedPage;
    public event AppendedPageFinishedDelegate AppendedPageFinished;
    public event InsertedPageDelegate InsertedPage;
    public event InsertedPageFinishedDelegate InsertedPageFinished;
    public event DeletedPageFinishedDelegate DeletedPageFinished;
    public event MovedPageFinishedDelegate MovedPageFinished;
    public event ErrorOccurredEventHandler ErrorOccurred;
    public event ImageManagerCreatedEventHandler ImageManagerCreated;
    public event ImageManagerActivatedEventHandler ImageManagerActivated;
    public event PageRequestedEventHandler PageRequested;
    public event PagePreviewRequestedEventHandler PagePreviewRequested;
    public event ProcessingStatusEventHandler ProcessingStatus;
    public event BatchCompletedEventHandler BatchCompleted;
    public event BatchItemFinishedEventHandler BatchItemFinished;
    public event OCRCompletedEventHandler OCRCompleted;
    public event OCRZoneCompletedEventHandler OCRZoneCompleted;
    public event OCRProgressEventHandler OCRProgress;
    public event TextReaderCompletedEventHandler TextReaderCompleted;
    public event TextZoneReaderCompletedEventHandler TextZoneReaderCompleted;
    public event TextSearchCompletedEventHandler TextSearchCompleted;
    /// <summary>
    /// The end of a screen capture into the image (no capture is started through this manager here).
    /// </summary>
    public event ScreenCaptureCompletedEventHandler ScreenCaptureCompleted;
    #endregion

    #region Engine Fields
    private object m_Owner;
    private string m_LicenseKey;
    private string m_ProductID;
    private bool m_DesignTime;
    private bool m_EnableAsynchronousWork = false;
    private bool m_IsImageDirty;
    private int m_SelectedPage;
    private string m_ErrorFilePath;
    private ICTraceOutputType m_ErrorTraceOutputType = ICTraceOutputType.None;
    private ICFTPSettings m_FTPSettings;
    /// <summary>
    /// Asynchronous work runs one job after the other on this chain, so an edit queued after a
    /// load sees the loaded pages.
    /// </summary>
    private Task m_WorkChain = Task.FromResult(0);
    private readonly object m_WorkLock = new object();
    private readonly Dictionary<ICImage.ICImagePage, Stack<Bitmap>> m_UndoChanges = new Dictionary<ICImage.ICImagePage, Stack<Bitmap>>();
    private readonly Dictionary<ICImage.ICImagePage, Stack<Bitmap>> m_RedoChanges = new Dictionary<ICImage.ICImagePage, Stack<Bitmap>>();
    #endregion

    /// <summary>
    /// Creates an image manager for a control: the owner, the control's licence key and its product id.
    /// </summary>
    public ICImageManager(object owner, string licenseKey, string productID)
      : this(owner, licenseKey, productID, false) {
    }

    /// <summary>
    /// Creates an image manager for a control; at design time it holds no image.
    /// </summary>
    public ICImageManager(object owner, string licenseKey, string productID, bool designTime)
      : this() {
      m_Owner = owner;
      m_LicenseKey = licenseKey;
      m_ProductID = productID;
      m_DesignTime = designTime;
      m_ImageManagerIdentifier = m_InstanceID;
    }

    #region Engine Properties
    /// <summary>
    /// When true, loading, saving, editing and text work run on a worker and report through their
    /// *Finished events; a call's own async argument asks for the same.
    /// </summary>
    public bool EnableAsynchronousWork {
      get { return m_EnableAsynchronousWork; }
      set { m_EnableAsynchronousWork = value; }
    }

    /// <summary>
    /// The page the owner shows.
    /// </summary>
    public int SelectedPage {
      get { return m_SelectedPage; }
      set { m_SelectedPage = value; }
    }

    /// <summary>
    /// The file errors are written to when ErrorTraceOutputType is File.
    /// </summary>
    public string ErrorFilePath {
      get { return m_ErrorFilePath; }
      set { m_ErrorFilePath = value; }
    }

    /// <summary>
    /// Where errors are traced besides the ErrorOccurred event.
    /// </summary>
    public ICTraceOutputType ErrorTraceOutputType {
      get { return m_ErrorTraceOutputType; }
      set { m_ErrorTraceOutputType = value; }
    }

    /// <summary>
    /// The FTP settings of the owner.
    /// </summary>
    public ICFTPSettings FTPSettings {
      get { return m_FTPSettings; }
      set { m_FTPSettings = value; }
    }

    /// <summary>
    /// Whether pages changed since the image was loaded or saved.
    /// </summary>
    public bool IsImageDirty {
      get { return m_IsImageDirty; }
    }

    /// <summary>
    /// Whether the image is a frame a camera delivered.
    /// </summary>
    public bool IsCameraFrame { get; set; }

    /// <summary>
    /// The password and permissions asked for PDF output (PdfPig writes PDFs without encryption).
    /// </summary>
    public ICPDFSecurity PDFSecurity { get; set; }

    /// <summary>
    /// The size GetImagePagePreview fits a page into.
    /// </summary>
    public Size PagePreviewSize { get; set; }

    /// <summary>
    /// The full path of the loaded file.
    /// </summary>
    public string FileName {
      get { return m_ImageFilePath; }
    }

    /// <summary>
    /// The thumbnails object an owner attaches to this manager.
    /// </summary>
    public object ImageThumbnails { get; set; }

    /// <summary>
    /// Free values the owner keeps with this manager for its running work.
    /// </summary>
    public object ICImageManagerTag { get; set; }
    public object ICImageOCRTag { get; set; }
    public object ICImageBarDecoderTag { get; set; }
    #endregion

    #region Life Cycle
    /// <summary>
    /// Closes the loaded image: raises ImageDisposing, frees the pages and the stored changes.
    /// </summary>
    public void Close() {
      lock (m_WorkLock) {
        if (m_ICImage != null) {
          if (ImageDisposing != null) {
            ImageDisposing(this);
          }
          m_ICImage.Dispose();
          m_ICImage = null;
        }
        ClearChanges();
        m_PdfSource = null;
        m_ClosedPages.Clear();
        m_SelectedPage = 0;
      }
    }

    /// <summary>
    /// Runs a job now or, when asked or EnableAsynchronousWork is set, on the worker after the
    /// jobs queued before it. A failure raises ErrorOccurred; a synchronous one nobody listens to
    /// is thrown to the caller.
    /// </summary>
    private void RunWork(string method, bool async, Action work) {
      if (async || m_EnableAsynchronousWork) {
        lock (this) {
          m_WorkChain = m_WorkChain.ContinueWith(t => DoWork(method, work, false), TaskScheduler.Default);
        }
      }
      else {
        DoWork(method, work, true);
      }
    }

    /// <summary>
    /// Runs a job whose result the caller waits for, after the jobs queued before it.
    /// </summary>
    private void RunNow(string method, Action work) {
      if (!t_InWork) {
        try {
          m_WorkChain.Wait();
        }
        catch (AggregateException) {
        }
      }
      DoWork(method, work, true);
    }

    [ThreadStatic]
    private static bool t_InWork;

    private void DoWork(string method, Action work, bool rethrow) {
      bool outer = !t_InWork;
      try {
        lock (m_WorkLock) {
          t_InWork = true;
          work();
        }
      }
      catch (Exception ex) {
        if (!ReportError(method, ex) && rethrow) {
          throw;
        }
      }
      finally {
        if (outer) {
          t_InWork = false;
        }
      }
    }

    /// <summary>
    /// Waits until the work queued so far has run.
    /// </summary>
    internal void WaitForWork() {
      m_WorkChain.Wait();
    }

    /// <summary>
    /// Traces the error where ErrorTraceOutputType says and raises ErrorOccurred; false when
    /// nobody listens.
    /// </summary>
    private bool ReportError(string method, Exception ex) {
      string message = ex.Message;
      try {
        switch (m_ErrorTraceOutputType) {
          case ICTraceOutputType.File:
            if (!string.IsNullOrEmpty(m_ErrorFilePath)) {
              File.AppendAllText(m_ErrorFilePath, DateTime.Now.ToString("s") + " ICImageManager." + method + ": " + message + System.Environment.NewLine);
            }
            break;
          case ICTraceOutputType.DebugWindow:
            Debug.WriteLine("ICImageManager." + method + ": " + message);
            break;
          case ICTraceOutputType.EventViewerLog:
            Trace.TraceError("ICImageManager." + method + ": " + message);
            break;
        }
      }
      catch (IOException) {
      }
      ErrorOccurredEventHandler handler = ErrorOccurred;
      if (handler == null) {
        return false;
      }
      handler(this, new ImageErrorEventArgs(false, message, "ICImageManager", method));
      return true;
    }

    private void RaiseStatus(ICProcessingStatusEventArgs.ProcessingStatusType status, int maxValue, int value) {
      if (ProcessingStatus != null) {
        ProcessingStatus(this, new ICProcessingStatusEventArgs(status, maxValue, value));
      }
    }

    /// <summary>
    /// Raises PageChanged for a page whose picture changed.
    /// </summary>
    public void FirePageChangedEvent(int pageIndex) {
      if (PageChanged != null) {
        PageChanged(this, pageIndex);
      }
    }

    private void RaisePageCollectionChanged(int pagePosition) {
      m_IsImageDirty = true;
      if (PageCollectionChanged != null) {
        ImageCollectionChangedEventArgs arguments = new ImageCollectionChangedEventArgs();
        arguments.TotalPages = PageCount;
        arguments.PagePosition = pagePosition;
        arguments.Display = true;
        PageCollectionChanged(this, arguments);
      }
    }
    #endregion

    #region Pages and Changes
    /// <summary>
    /// The page at an index, its picture loaded; a bad index throws.
    /// </summary>
    private ICImage.ICImagePage GetPage(int pageIndex) {
      if (m_ICImage == null || pageIndex < 0 || pageIndex >= m_ICImage.ImagePages.Count) {
        throw new ArgumentOutOfRangeException("pageIndex", pageIndex, "The page " + pageIndex + " is not in the image (" + PageCount + " pages).");
      }
      ICImage.ICImagePage page = m_ICImage.ImagePages[pageIndex];
      if (page.Page == null) {
        ReloadPage(page);
      }
      return page;
    }

    private Bitmap PageBitmap(int pageIndex) {
      return (Bitmap)GetPage(pageIndex).Page;
    }

    /// <summary>
    /// Replaces a page's picture after an edit: stores the previous one for Undo (when changes are
    /// stored), updates the page properties and raises PageChanged.
    /// </summary>
    private void SetPageBitmap(int pageIndex, Bitmap result, bool storeChange) {
      ICImage.ICImagePage page = GetPage(pageIndex);
      Bitmap previous = (Bitmap)page.Page;
      if (ReferenceEquals(previous, result)) {
        return;
      }
      if (storeChange && m_EnableChangesStorage) {
        PushChange(m_UndoChanges, page, previous);
        ClearStack(m_RedoChanges, page);
      }
      else {
        previous.Dispose();
      }
      page.Page = result;
      page.ImagePageLoaded = true;
      m_IsImageDirty = true;
      m_ClosedPages.Remove(page);
      SetPageProperties(page, null);
      FirePageChangedEvent(pageIndex);
    }

    /// <summary>
    /// Runs an edit of one page, now or on the worker: the edit returns the new picture.
    /// </summary>
    private void EditPage(string method, int pageIndex, bool async, Func<Bitmap, Bitmap> edit) {
      RunWork(method, async, () => {
        SetPageBitmap(pageIndex, edit(PageBitmap(pageIndex)), true);
        AutoSave();
      });
    }

    /// <summary>
    /// With AutoSaveModifications, a modification (an edit or its undo, burnt annotations, pages
    /// added, moved or deleted) is saved to the loaded file at once, as SaveImage saves it,
    /// without the reload that would end the stored changes.
    /// </summary>
    private void AutoSave() {
      string target = string.IsNullOrEmpty(m_SaveImageFilePath) ? m_ImageFilePath : m_SaveImageFilePath;
      if (m_AutoSaveModifications && !string.IsNullOrEmpty(target)) {
        SaveImages("SaveImage", target, m_SaveImageFormat, m_SavePritaRiaression, m_SaveImagePageOptions, m_SaveImagePageRange, false, false);
      }
    }

    private void PushChange(Dictionary<ICImage.ICImagePage, Stack<Bitmap>> changes, ICImage.ICImagePage page, Bitmap picture) {
      Stack<Bitmap> stack;
      if (!changes.TryGetValue(page, out stack)) {
        stack = new Stack<Bitmap>();
        changes[page] = stack;
      }
      stack.Push(picture);
      if (stack.Count > m_MaxChangesStorage) {
        // The oldest change falls out: the stack is rebuilt without its bottom item.
        Bitmap[] kept = stack.ToArray();
        stack.Clear();
        for (int i = m_MaxChangesStorage - 1; i >= 0; i--) {
          stack.Push(kept[i]);
        }
        for (int i = m_MaxChangesStorage; i < kept.Length; i++) {
          kept[i].Dispose();
        }
      }
    }

    private static void ClearStack(Dictionary<ICImage.ICImagePage, Stack<Bitmap>> changes, ICImage.ICImagePage page) {
      Stack<Bitmap> stack;
      if (changes.TryGetValue(page, out stack)) {
        foreach (Bitmap item in stack) {
          item.Dispose();
        }
        changes.Remove(page);
      }
    }

    private void ClearChanges() {
      foreach (Stack<Bitmap> stack in m_UndoChanges.Values) {
        foreach (Bitmap item in stack) item.Dispose();
      }
      foreach (Stack<Bitmap> stack in m_RedoChanges.Values) {
        foreach (Bitmap item in stack) item.Dispose();
      }
      m_UndoChanges.Clear();
      m_RedoChanges.Clear();
    }

    /// <summary>
    /// Brings back the page picture before its last stored change.
    /// </summary>
    public void Undo(int pageIndex) {
      RunWork("Undo", false, () => SwapChange(pageIndex, m_UndoChanges, m_RedoChanges));
    }

    /// <summary>
    /// Brings back the change that Undo took away.
    /// </summary>
    public void Redo(int pageIndex) {
      RunWork("Redo", false, () => SwapChange(pageIndex, m_RedoChanges, m_UndoChanges));
    }

    private void SwapChange(int pageIndex, Dictionary<ICImage.ICImagePage, Stack<Bitmap>> from, Dictionary<ICImage.ICImagePage, Stack<Bitmap>> to) {
      ICImage.ICImagePage page = GetPage(pageIndex);
      Stack<Bitmap> stack;
      if (!from.TryGetValue(page, out stack) || stack.Count == 0) {
        return;
      }
      PushChange(to, page, (Bitmap)page.Page);
      page.Page = stack.Pop();
      m_IsImageDirty = true;
      SetPageProperties(page, null);
      FirePageChangedEvent(pageIndex);
      AutoSave();
    }
    #endregion

    #region Bitmap Helpers
    /// <summary>
    /// A 32 bpp ARGB copy of a picture, keeping its resolution.
    /// </summary>
    internal static Bitmap ToArgb(Image source) {
      Bitmap result = new Bitmap(source.Width, source.Height, PixelFormat.Format32bppArgb);
      float dpiX = source.HorizontalResolution > 0 ? source.HorizontalResolution : 96;
      float dpiY = source.VerticalResolution > 0 ? source.VerticalResolution : 96;
      result.SetResolution(dpiX, dpiY);
      using (Graphics g = Graphics.FromImage(result)) {
        g.DrawImage(source, new Rectangle(0, 0, source.Width, source.Height));
      }
      return result;
    }

    /// <summary>
    /// A new ARGB picture of a size, with the resolution of another.
    /// </summary>
    private static Bitmap NewLike(Bitmap source, int width, int height, Color background) {
      Bitmap result = new Bitmap(Math.Max(1, width), Math.Max(1, height), PixelFormat.Format32bppArgb);
      result.SetResolution(source.HorizontalResolution, source.VerticalResolution);
      using (Graphics g = Graphics.FromImage(result)) {
        g.Clear(background);
      }
      return result;
    }

    /// <summary>
    /// The picture's pixels as BGRA bytes, row after row (stride = 4 × width).
    /// </summary>
    internal static byte[] ReadPixels(Bitmap picture) {
      BitmapData data = picture.LockBits(new Rectangle(0, 0, picture.Width, picture.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
      try {
        byte[] pixels = new byte[picture.Width * picture.Height * 4];
        for (int y = 0; y < picture.Height; y++) {
          System.Runtime.InteropServices.Marshal.Copy(data.Scan0 + y * data.Stride, pixels, y * picture.Width * 4, picture.Width * 4);
        }
        return pixels;
      }
      finally {
        picture.UnlockBits(data);
      }
    }

    internal static void WritePixels(Bitmap picture, byte[] pixels) {
      BitmapData data = picture.LockBits(new Rectangle(0, 0, picture.Width, picture.Height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
      try {
        for (int y = 0; y < picture.Height; y++) {
          System.Runtime.InteropServices.Marshal.Copy(pixels, y * picture.Width * 4, data.Scan0 + y * data.Stride, picture.Width * 4);
        }
      }
      finally {
        picture.UnlockBits(data);
      }
    }

    /// <summary>
    /// The page as PNG bytes.
    /// </summary>
    internal static byte[] ToPng(Image picture) {
      using (MemoryStream stream = new MemoryStream()) {
        picture.Save(stream, ImageFormat.Png);
        return stream.ToArray();
      }
    }
    #endregion
  }

  /// <summary>
  /// A rectangle of a page that an edit or filter is limited to.
  /// </summary>
  public class ICImageSelection {
    private Point m_Location;
    private Size m_Size;

    public ICImageSelection(Point location, Size size) {
      m_Location = location;
      m_Size = size;
    }

    public Point Location { get { return m_Location; } set { m_Location = value; } }

    public Size Size { get { return m_Size; } set { m_Size = value; } }

    public Rectangle Rectangle { get { return new Rectangle(m_Location, m_Size); } }
  }

  /// <summary>
  /// The outcome of a save: the file written, or the bytes or stream of the image.
  /// </summary>
  public partial class ICImageOutputResult {
    public string OutputFileName { get; set; }
    public byte[] OutputByteArray { get; set; }
    public MemoryStream OutputMemoryStream { get; set; }
    public string OutputAnnotations { get; set; }
    public int PageCount { get; set; }
    public int PagePosition { get; set; }
  }
}
