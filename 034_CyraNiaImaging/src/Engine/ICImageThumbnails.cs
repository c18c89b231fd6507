using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;

namespace CyraNia.Imaging {
  /// <summary>
  /// The thumbnail loader of 056's ImgThumbnails (missing from the first commit, written from its
  /// calls): PNG thumbnails fitted in ThumbnailSize, of the manager's pages or of the files and byte
  /// arrays in ThumbnailItems, made off the caller's thread when asked. ThumbnailLoaded comes once
  /// per thumbnail made, ThumbnailsLoadFinished when a batch ends.
  /// </summary>
  public class ICImageThumbnails : IDisposable {

    public delegate void ThumbnailLoadedDelegate(object sender, int index, int total, int pageNumber, PageThumbnail thumbnail);
    public delegate void ThumbnailsLoadFinishedDelegate(object sender);

    public event ThumbnailLoadedDelegate ThumbnailLoaded;
    public event ThumbnailsLoadFinishedDelegate ThumbnailsLoadFinished;

    private ICImageManager m_ImageManager;
    private string m_ProductID;
    private Size m_ThumbnailSize = new Size(100, 150);
    private bool m_DrawAnnotations;
    private bool m_IsDirectoryThumbnailsLoad;
    private List<ThumbnailItem> m_ThumbnailItems;
    private int m_Working;
    /// <summary>
    /// CancelLoading moves it on; a batch stops when it no longer sees the value it started with.
    /// </summary>
    private int m_Generation;

    public ICImageThumbnails(ICImageManager imageManager, string productID) {
      m_ImageManager = imageManager;
      m_ProductID = productID;
    }

    public Size ThumbnailSize {
      get { return m_ThumbnailSize; }
      set { m_ThumbnailSize = value; }
    }

    public bool DrawAnnotations {
      get { return m_DrawAnnotations; }
      set { m_DrawAnnotations = value; }
    }

    public bool IsDirectoryThumbnailsLoad {
      get { return m_IsDirectoryThumbnailsLoad; }
      set { m_IsDirectoryThumbnailsLoad = value; }
    }

    /// <summary>
    /// The files or byte arrays that LoadDirectoryThumbnails reads, by index.
    /// </summary>
    public List<ThumbnailItem> ThumbnailItems {
      get { return m_ThumbnailItems; }
      set { m_ThumbnailItems = value; }
    }

    public bool IsWorking {
      get { return m_Working > 0; }
    }

    /// <summary>
    /// Thumbnails of the manager's pages, on a worker when async is set.
    /// </summary>
    public void LoadThumbnails(List<int> pages, bool async) {
      Run(new List<int>(pages), async, PageThumbnailOf);
    }

    public void LoadThumbnails(int pageIndex) {
      Run(new List<int> { pageIndex }, false, PageThumbnailOf);
    }

    /// <summary>
    /// The thumbnail of a file, reported for the given index.
    /// </summary>
    public void LoadThumbnails(int pageIndex, string filePath) {
      Run(new List<int> { pageIndex }, false, index => FileThumbnailOf(new ThumbnailItem() { FilePath = filePath }));
    }

    /// <summary>
    /// Thumbnails of the first count ThumbnailItems at the given indexes, on a worker.
    /// </summary>
    public void LoadDirectoryThumbnails(List<int> items, int count) {
      List<ThumbnailItem> thumbnailItems = m_ThumbnailItems;
      Run(items.GetRange(0, Math.Min(count, items.Count)), true, index => FileThumbnailOf(thumbnailItems[index]));
    }

    public void CancelLoading() {
      Interlocked.Increment(ref m_Generation);
    }

    /// <summary>
    /// Stops the running batches; the loader stays usable for the next load.
    /// </summary>
    public void Dispose() {
      CancelLoading();
    }

    private void Run(List<int> indexes, bool async, Func<int, byte[]> thumbnailOf) {
      int generation = m_Generation;
      Interlocked.Increment(ref m_Working);
      Action work = () => {
        try {
          for (int i = 0; i < indexes.Count && generation == m_Generation; i++) {
            byte[] source;
            try {
              source = thumbnailOf(indexes[i]);
            }
            catch (Exception) {
              // A page or file that can't be read gets no thumbnail; the others still load.
              continue;
            }
            if (source != null && ThumbnailLoaded != null && generation == m_Generation) {
              ThumbnailLoaded(this, i, indexes.Count, indexes[i], new PageThumbnail() { PageIndex = indexes[i], ThumbnailSource = source });
            }
          }
        }
        finally {
          Interlocked.Decrement(ref m_Working);
        }
        if (ThumbnailsLoadFinished != null) {
          ThumbnailsLoadFinished(this);
        }
      };
      if (async) {
        Task.Run(work);
      }
      else {
        work();
      }
    }

    private byte[] PageThumbnailOf(int pageIndex) {
      if (m_ImageManager.DisableThumbnails) {
        return null;
      }
      ICImageProperties properties = m_ImageManager.ICImage.ImagePages[pageIndex].ImagePageProperties;
      return m_ImageManager.GetImageThumbnail(pageIndex, Scale(properties.Width, properties.Height), m_DrawAnnotations);
    }

    /// <summary>
    /// Reads the file or bytes with a manager of its own and fits its first page.
    /// </summary>
    private byte[] FileThumbnailOf(ThumbnailItem item) {
      using (ICImageManager manager = new ICImageManager(this, null, m_ProductID)) {
        if (item.FileSource != null) {
          manager.LoadImage(item.FileSource);
        }
        else {
          manager.LoadImage(item.FilePath);
        }
        ICImageProperties properties = manager.ICImage.ImagePages[0].ImagePageProperties;
        byte[] source = manager.GetImageThumbnail(0, Scale(properties.Width, properties.Height), m_DrawAnnotations);
        manager.Close();
        return source;
      }
    }

    private double Scale(int width, int height) {
      return Math.Min(m_ThumbnailSize.Width / (double)width, m_ThumbnailSize.Height / (double)height);
    }
  }

  /// <summary>
  /// A file or byte array whose thumbnail ICImageThumbnails.LoadDirectoryThumbnails makes.
  /// </summary>
  public class ThumbnailItem {
    public string UID { get; set; }
    public string FilePath { get; set; }
    public byte[] FileSource { get; set; }
  }

  /// <summary>
  /// A thumbnail made by ICImageThumbnails: the page or item index and the PNG bytes.
  /// </summary>
  public class PageThumbnail {
    public int PageIndex { get; set; }
    public byte[] ThumbnailSource { get; set; }
  }
}
