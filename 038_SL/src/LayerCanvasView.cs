/*
 * Draws a layer as a plain, locked rectangle on a WPF canvas: a LayerContainer frame with the
 * layer's border thickness and color and a fill, but no image, no handles, no rotation and no
 * resizing. AddToCanvas rebuilds the frame on each call. The container's mouse-down, load, move
 * and drag-end callbacks become LayerChanged, LayerShown, LayerMoved and LayerHidden. ResetLayer
 * later refreshes the size and position of the frame that exists.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CyraNia.SL.ImgEdit.Controls;

internal sealed class LayerCanvasView : LayerContainerBase
{
  #region fields
  /// <summary>
  /// Null until the first AddToCanvas, and replaced on every later call.
  /// </summary>
  private LayerContainer layerContainer;
  #endregion

  internal override event LayerHandler.LayerChangedHandler LayerChanged;
  internal override event LayerHandler.LayerMovedHandler LayerMoved;
  internal override event LayerHandler.LayerShownHandler LayerShown;
  internal override event LayerHandler.LayerHiddenHandler LayerHidden;

  #region Delegates

  /// <summary>
  /// Passes the drop location and then the size to the base class, then raises LayerMoved with
  /// both.
  /// </summary>
  private void layerContainer_ResizerDropLocationChanged(LayerContainer sender, Size dataSize, Point dropLocation)
  {
    OnResizerDropLocationChanged(dropLocation);
    OnResizerDropLocationChanged(dataSize);

    if (LayerMoved != null)
    {
      LayerMoved(this, dropLocation, dataSize);
    }
  }

  private void layerContainer_DragCompleted(LayerContainer sender)
  {
    if (LayerHidden != null)
    {
      LayerHidden(this);
    }
  }

  /// <summary>
  /// A click on the frame selects the layer before listeners hear of the change.
  /// </summary>
  private void layerContainer_MouseDown(LayerContainer sender)
  {
    SetSelected(true);
    if (LayerChanged != null)
    {
      LayerChanged(this);
    }
  }

  private void layerContainer_Loaded(LayerContainer sender)
  {
    if (LayerShown != null)
    {
      LayerShown(this);
    }
  }
  #endregion Delegates

  #region Methods
  internal override void AddToCanvas(Canvas canvas, double zoom)
  {
    // The old frame's handlers are removed and its thumb is taken off the canvas, so repeated
    // calls leave a single frame with a single set of handlers.
    if (layerContainer != null)
    {
      layerContainer.RemoveMouseDownHandler(layerContainer_MouseDown);
      layerContainer.RemovePositionChangedHandler(layerContainer_ResizerDropLocationChanged);
      layerContainer.RemoveLoadedHandler(layerContainer_Loaded);
      layerContainer.RemoveDragCompletedHandler(layerContainer_DragCompleted);
      layerContainer.GetInnerGrid().Children.Clear();
      canvas.Children.Remove(layerContainer.GetMoveThumb());
      layerContainer = null;
    }
    layerContainer = new LayerContainer();

    layerContainer.AddMouseDownHandler(layerContainer_MouseDown);
    layerContainer.AddPositionChangedHandler(layerContainer_ResizerDropLocationChanged);
    layerContainer.AddLoadedHandler(layerContainer_Loaded);
    layerContainer.AddDragCompletedHandler(layerContainer_DragCompleted);

    this.OnLayerContainHandlerChanged(layerContainer);

    // The frame is locked with handles hidden, so the user cannot move or resize this layer
    // through it.
    layerContainer.SetLocked(true);
    layerContainer.SetHandlesVisible(false);
    layerContainer.SetZoom(zoom);
    layerContainer.SetBaseSize(new Size(GetWidth(), GetHeight()));
    layerContainer.SetPosition(GetPosition());
    layerContainer.SetBorderThickness(GetBorderThickness());

    layerContainer.SetBorderBrush(new SolidColorBrush(GetBorderColor()));

    // With fill alpha the local color takes the stored alpha. Otherwise this frame uses a
    // transparent fill and the stored fill is kept.
    Color color = GetFillColor();
    if (UseFillAlpha())
    {
      // For example, a stored fill with A=255 and a fill alpha of 128 gives a half-transparent
      // fill with the same RGB.
      color.A = GetFillAlpha();
    }
    else
    {
      color = Colors.Transparent;
    }

    // Rotation is always reset to none, whatever the layer holds.
    layerContainer.SetRotation(Degrees.None);
    layerContainer.SetBackground(new SolidColorBrush(color));
    layerContainer.SetResizeEnabled(false);

    // The thumb keeps a reference back to this layer, and only the thumb is added to the canvas.
    layerContainer.GetMoveThumb().Tag = this;
    canvas.Children.Add(layerContainer.GetMoveThumb());
    // Marks the layer loaded once the frame is on the canvas.
    SetLoaded(true);
  }

  /// <summary>
  /// Refreshes size and position from the layer. Before the first AddToCanvas there is no
  /// frame and nothing happens.
  /// </summary>
  internal override void ResetLayer()
  {
    if ((layerContainer != null))
    {
      layerContainer.SetBaseSize(new Size(GetWidth(), GetHeight()));
      layerContainer.SetPosition(GetPosition());
      layerContainer.UpdateMoveThumbLayout();
    }
  }

  internal override void DetachLayer()
  {
  }
  #endregion Methods
}
