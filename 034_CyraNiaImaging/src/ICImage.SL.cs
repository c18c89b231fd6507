using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CyraNia.Imaging {
  /// <summary>
  /// What the Silverlight controls (033–040) keep on an image: the page-changed notice the
  /// editor's companions (thumbnails, annotations) listen to, the PDF outline, and per page the
  /// rendered picture as the client displays it and the client's own annotation and layer views.
  /// </summary>
  public partial class ICImage {

    public delegate void SLPageChangedDelegate(object sender, int PagePosition);

    /// <summary>
    /// Occurs when a page of the image has changed (a filter, an annotation edit).
    /// </summary>
    public event SLPageChangedDelegate SLPageChanged;

    public void FireSLPageChangedEvent(int PagePosition) {
      if (SLPageChanged != null) {
        SLPageChanged(this, PagePosition);
      }
    }

    [DataMember]
    public List<ICImageOutline> ImageOutline { get; set; }

    public partial class ICImagePage {

      /// <summary>
      /// The page picture encoded for display (the bytes the client decodes).
      /// </summary>
      [DataMember]
      public byte[] PageConversionStream { get; set; }

      /// <summary>
      /// The client's drawn annotations of this page (CyraNia.SL.Imaging.Annotations.ICAnnotationObjects).
      /// </summary>
      public object ImageAnnotationsCache { get; set; }

      /// <summary>
      /// The client's drawn layers of this page.
      /// </summary>
      public object ImageLayersCache { get; set; }
    }
  }
}
