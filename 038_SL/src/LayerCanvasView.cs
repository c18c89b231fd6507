using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CyraNia.SL.ImgEdit.Controls;

internal sealed class LayerCanvasView : LayerContainerBase
{
  #region fields
  private LayerContainer myNewLayerContainercs;
  #endregion

  internal override event LayerHandler.LayerChangedHandler LayerChanged;
  internal override event LayerHandler.LayerMovedHandler LayerMoved;
  internal override event LayerHandler.LayerShownHandler LayerShown;
  internal override event LayerHandler.LayerHiddenHandler LayerHidden;

  #region Delegates

  /// <summary>
  /// Location and size are recorded before LayerMoved fires, so listeners read the new values.
  /// </summary>
  private void myNewLayerContainercs_ResizerDropLocationChanged(LayerContainer sender, Size dataSize, Point dropLocation)
  {
    OnResizerDropLocationChanged(dropLocation);
    OnResizerDropLocationChanged(dataSize);

    if (LayerMoved != null)
    {
      LayerMoved(this, dropLocation, dataSize);
    }
  }

  /// <summary>
  /// The end of a drag is reported as LayerHidden, not as a move.
  /// </summary>
  private void myNewLayerContainercs_DragCompleted(LayerContainer sender)
  {
    if (LayerHidden != null)
    {
      LayerHidden(this);
    }
  }

  /// <summary>
  /// The layer is marked selected before LayerChanged fires, so listeners see it as selected.
  /// </summary>
  private void myNewLayerContainercs_MouseDown(LayerContainer sender)
  {
    SetSelected(true);
    if (LayerChanged != null)
    {
      LayerChanged(this);
    }
  }

  private void myNewLayerContainercs_Loaded(LayerContainer sender)
  {
    if (LayerShown != null)
    {
      LayerShown(this);
    }
  }
  #endregion Delegates

  #region Methods
  /// <summary>
  /// Every call builds a new frame. The old one loses its four handlers and its children first, so
  /// it no longer raises events for this layer.
  /// </summary>
  internal override void RaiseLayerChanged(Canvas canvas, double zoom)
  {
    if (myNewLayerContainercs != null)
    {
      myNewLayerContainercs.RemoveMouseDownHandler(myNewLayerContainercs_MouseDown);
      myNewLayerContainercs.RemovePositionChangedHandler(myNewLayerContainercs_ResizerDropLocationChanged);
      myNewLayerContainercs.RemoveLoadedHandler(myNewLayerContainercs_Loaded);
      myNewLayerContainercs.RemoveDragCompletedHandler(myNewLayerContainercs_DragCompleted);
      myNewLayerContainercs.GetInnerGrid().Children.Clear();
      canvas.Children.Remove(myNewLayerContainercs.GetMoveThumb());
      myNewLayerContainercs = null;
    }
    myNewLayerContainercs = new LayerContainer();

    myNewLayerContainercs.AddMouseDownHandler(myNewLayerContainercs_MouseDown);
    myNewLayerContainercs.AddPositionChangedHandler(myNewLayerContainercs_ResizerDropLocationChanged);
    myNewLayerContainercs.AddLoadedHandler(myNewLayerContainercs_Loaded);
    myNewLayerContainercs.AddDragCompletedHandler(myNewLayerContainercs_DragCompleted);

    // The new frame is announced before it is configured and added to the canvas.
    this.OnLayerContainHandlerChanged(myNewLayerContainercs);

    // This frame is locked, shows no handles and cannot be resized or rotated.
    myNewLayerContainercs.SetLocked(true);
    myNewLayerContainercs.SetHandlesVisible(false);
    myNewLayerContainercs.SetZoom(zoom);
    myNewLayerContainercs.SetBaseSize(new Size(GetWidth(), GetHeight()));
    myNewLayerContainercs.SetPosition(GetPosition());
    myNewLayerContainercs.SetBorderThickness(GetBorderThickness());

    myNewLayerContainercs.SetBorderBrush(new SolidColorBrush(GetBorderColor()));

    // With fill alpha the local color takes the stored alpha. Otherwise this frame uses a
    // transparent fill and the stored fill is kept.
    Color color = GetFillColor();
    if (UseFillAlpha())
    {
      color.A = GetFillAlpha();
    }
    else
    {
      color = Colors.Transparent;
    }

    myNewLayerContainercs.SetRotation(Degrees.None);
    myNewLayerContainercs.SetBackground(new SolidColorBrush(color));
    myNewLayerContainercs.SetResizeEnabled(false);

    // The tag lets hit-tested move thumbs lead back to their layer.
    myNewLayerContainercs.GetMoveThumb().Tag = this;
    canvas.Children.Add(myNewLayerContainercs.GetMoveThumb());
    SetLoaded(true);
  }

  /// <summary>
  /// Refreshes size and position from the layer. Before the first RaiseLayerChanged there is no
  /// frame and nothing happens.
  /// </summary>
  internal override void ResetLayer()
  {
    if ((myNewLayerContainercs != null))
    {
      myNewLayerContainercs.SetBaseSize(new Size(GetWidth(), GetHeight()));
      myNewLayerContainercs.SetPosition(GetPosition());
      myNewLayerContainercs.UpdateMoveThumbLayout();
    }
  }

  internal override void DetachLayer()
  {
  }
  #endregion Methods
}
