using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;
using CyraNia.Imaging.Annotations;
using CyraNia.Imaging.Layers;

namespace CyraNia.Imaging {
  /// <summary>
  /// A loaded image: its pages in order, each with its picture, properties, annotations, layers
  /// and recognised words.
  /// </summary>
  [DataContract(Namespace = "urn:icm.cyrania.net", Name = "ICImage")]
  public partial class ICImage : IDisposable {

    private List<ICImagePage> m_ImagePages = new List<ICImagePage>();

    [DataMember]
    public List<ICImagePage> ImagePages {
      get { return m_ImagePages; }
      set { m_ImagePages = value; }
    }

    public int ImagePagesCount {
      get {
        // A client that receives the pages one by one sets the whole document's count.
        if (m_ImagePagesCount.HasValue) {
          return m_ImagePagesCount.Value;
        }
        if (m_ImagePages != null) {
          return m_ImagePages.Count;
        }
        return 0;
      }
      set { m_ImagePagesCount = value; }
    }

    // Null until set: a deserialised image runs no field initialisers.
    private int? m_ImagePagesCount;

    public void Dispose() {
      if (m_ImagePages != null) {
        foreach (ICImagePage page in m_ImagePages) {
          page.Dispose();
        }
        m_ImagePages.Clear();
      }
    }

    #region Class ICImagePage
    /// <summary>
    /// One page. The picture itself (Page) stays on the side that loaded it; the rest travels
    /// with the page.
    /// </summary>
    [DataContract(Namespace = "urn:icm.cyrania.net", Name = "ICImagePage")]
    public partial class ICImagePage : IDisposable {

      private Image m_Page;
      private int m_PagePosition;
      private bool m_ImagePageLoaded;
      private ICImageProperties m_ImagePageProperties;
      private ICImageMetadata m_ImagePageMetadata;
      private ICImagePaperSize m_ImagePagePaperSize;
      private ICImageWordList m_PageWordList;
      private ICAnnotationObjects m_ImageAnnotations = new ICAnnotationObjects();
      private ICLayerObjects m_ImageLayers = new ICLayerObjects();

      public Image Page {
        get { return m_Page; }
        set { m_Page = value; }
      }

      [DataMember]
      public int PagePosition {
        get { return m_PagePosition; }
        set { m_PagePosition = value; }
      }

      [DataMember]
      public bool ImagePageLoaded {
        get { return m_ImagePageLoaded; }
        set { m_ImagePageLoaded = value; }
      }

      [DataMember]
      public ICImageProperties ImagePageProperties {
        get { return m_ImagePageProperties; }
        set { m_ImagePageProperties = value; }
      }

      [DataMember]
      public ICImageMetadata ImagePageMetadata {
        get { return m_ImagePageMetadata; }
        set { m_ImagePageMetadata = value; }
      }

      [DataMember]
      public ICImagePaperSize ImagePagePaperSize {
        get { return m_ImagePagePaperSize; }
        set { m_ImagePagePaperSize = value; }
      }

      [DataMember]
      public ICImageWordList PageWordList {
        get { return m_PageWordList; }
        set { m_PageWordList = value; }
      }

      [DataMember]
      public ICAnnotationObjects ImageAnnotations {
        get { return m_ImageAnnotations; }
        set { m_ImageAnnotations = value; }
      }

      [DataMember]
      public ICLayerObjects ImageLayers {
        get { return m_ImageLayers; }
        set { m_ImageLayers = value; }
      }

      /// <summary>
      /// Whatever a viewer keeps with the page while it is shown (the Win32 ImgAnnotations keeps
      /// its annotation wrappers here); it does not travel with the page.
      /// </summary>
      public object Tag { get; set; }

      public void Dispose() {
        if (m_Page != null) {
          m_Page.Dispose();
          m_Page = null;
        }
      }
    }
    #endregion

    #region Class ICImageOutline
    /// <summary>
    /// One entry of a PDF outline (bookmark) with the place it leads to and its child entries.
    /// </summary>
    [DataContract(Namespace = "urn:icm.cyrania.net", Name = "ICImageOutline")]
    public class ICImageOutline {

      [DataMember]
      public string Title { get; set; }

      [DataMember]
      public int Count { get; set; }

      [DataMember]
      public ICOutlinePage DestinationPage { get; set; }

      [DataMember]
      public List<ICImageOutline> Items { get; set; }
    }

    [DataContract(Namespace = "urn:icm.cyrania.net", Name = "ICOutlinePage")]
    public class ICOutlinePage {

      [DataMember]
      public int PageNumber { get; set; }

      [DataMember]
      public int X { get; set; }

      [DataMember]
      public int Y { get; set; }

      [DataMember]
      public int Z { get; set; }
    }
    #endregion
  }
}
