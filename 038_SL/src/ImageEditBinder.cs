/*
 * Connects an ImgEdit editor to the layer collections of its pages. Construction stores the editor
 * and calls LoadLayerCanvas. A left mouse press turns on selection in the current page's layer
 * cache while rectangle selection is active. Dispose removes handlers from the editor's mouse,
 * ImageLoaded, PageRepainted and PageNavigated events.
 */
using System;
using System.Windows.Input;
using CyraNia.SL.Imaging;

internal sealed partial class ImageEditBinder : IDisposable
{
  public delegate void ImageLoadedHandler(object sender, LayerHandler layer);
  public delegate void PageRepaintedHandler(object sender);
  public delegate void PageNavigatedHandler(object sender, LayerHandler layer);

  private ImgEdit m_MyImgEditor;
  private LayerHandler m_Layer;
  private int m_Index;
  private PageNavigatedHandler m_PageNavigated;
  private ImageLoadedHandler m_ImageLoaded;
  private PageRepaintedHandler m_PageRepainted;

  public ImageEditBinder(ImgEdit m_MyImgEditor)
  {
    this.m_MyImgEditor = m_MyImgEditor;
    LoadLayerCanvas();
  }

  #region Mouse Event Handlers

  /// <summary>
  /// Does nothing unless rectangle selection is active; otherwise it marks selection active on the
  /// layer cache of the page the editor has selected.
  /// </summary>
  private void m_ImgEditComponent_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
  {
    if (IsRectSelectionActive())
    {
      ((m_MyImgEditor.ICActualImage.ImagePages[m_MyImgEditor.SelectedPage].ImageLayersCache) as LayerCollection)
          .SetSelectionActive(true);
    }
  }
  #endregion  Mouse Event Handlers

  public void Dispose()
  {
    // With no editor there is nothing to detach.
    if (m_MyImgEditor != null)
    {
      // Each removal builds a new delegate over the same method, and removal matches by target and
      // method, so it detaches the handler added earlier.
      m_MyImgEditor.MouseLeftButtonDown -= new MouseButtonEventHandler(m_ImgEditComponent_MouseLeftButtonDown);
      m_MyImgEditor.ImageLoaded -= new ImgEdit.ImageLoadedEventHandler(m_MyImgEditor_ImageLoaded);
      m_MyImgEditor.PageRepainted -= new ImgEdit.PageRepaintedEventHandler(m_MyImgEditor_PageRepainted);
      m_MyImgEditor.PageNavigated -= new ImgEdit.PageNavigatedEventHandler(m_MyImgEditor_ImageLoaded);
    }
  }

}
