/*
 * Shows a layer whose bitmap bytes are kept in the layer's settings store as an image on a WPF
 * canvas, inside a movable, resizable LayerContainer frame. AddToCanvas builds the frame from the
 * layer's size, position, rotation and selection state, wires four container callbacks and sets
 * the loaded flag that SetImageData checks before marking the layer modified. The callbacks turn
 * the container's mouse-down, load, move and drag-end into the layer's LayerChanged, LayerShown,
 * LayerMoved and LayerHidden events.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using CyraNia.SL.ImgEdit.Controls;
using CyraNia.SL.Utilities;

internal sealed class BitmapLayerCanvas : ThumbnailLayer
{
  /// <summary>
  /// Current frame: null until the first AddToCanvas, and replaced by a new one on each later call.
  /// </summary>
  private LayerContainer m_LayerContainer;

  internal override event LayerHandler.LayerChangedHandler LayerChanged;
  internal override event LayerHandler.LayerMovedHandler LayerMoved;
  internal override event LayerHandler.LayerShownHandler LayerShown;
  internal override event LayerHandler.LayerHiddenHandler LayerHidden;

  internal byte[] GetImageData()
  {
    // Reads the value under a fixed settings key; the cast expects that value to be a byte array.
    return (byte[])SettingsStore.GetValue(GetSettings(), StringResolver.ResolveString(-1070884007));
  }

  internal void SetImageData(byte[] data)
  {
    // Before the layer is loaded the bytes are stored without setting modified, so the initial
    // setup does not count as an edit.
    if (IsLoaded())
    {
      object current = SettingsStore.GetValue(GetSettings(), StringResolver.ResolveString(-1070884007));
      // Equals on an array compares references, so passing a different array holding the same
      // bytes still sets modified.
      if (!current.Equals(data))
      {
        SetModified(true);
      }
    }
    SettingsStore.SetValue(GetSettings(), StringResolver.ResolveString(-1070884007), data);
  }

  internal override BitmapSource CreateThumbnail()
  {
    // Decodes the same stored bytes as the canvas image, so the thumbnail follows the latest
    // SetImageData.
    return Helper.ToBitmap(GetImageData());
  }

  internal override void AddToCanvas(Canvas canvas, double zoom)
  {
    // The old frame's handlers are removed and its thumb is taken off the canvas first, so a
    // repeated call leaves no second frame and no duplicate events.
    if (m_LayerContainer != null)
    {
      m_LayerContainer.RemoveMouseDownHandler(OnContainerMouseDown);
      m_LayerContainer.RemovePositionChangedHandler(OnContainerPositionChanged);
      m_LayerContainer.RemoveLoadedHandler(OnContainerLoaded);
      m_LayerContainer.RemoveDragCompletedHandler(OnContainerDragCompleted);
      m_LayerContainer.GetInnerGrid().Children.Clear();
      canvas.Children.Remove(m_LayerContainer.GetMoveThumb());
      m_LayerContainer = null;
    }
    m_LayerContainer = new LayerContainer();

    m_LayerContainer.AddMouseDownHandler(OnContainerMouseDown);
    m_LayerContainer.AddPositionChangedHandler(OnContainerPositionChanged);
    m_LayerContainer.AddLoadedHandler(OnContainerLoaded);
    m_LayerContainer.AddDragCompletedHandler(OnContainerDragCompleted);

    // The base class is told about the new frame before the frame is configured.
    this.OnLayerContainHandlerChanged(m_LayerContainer);

    Image image = new Image();
    image.Source = Helper.ToBitmap(GetImageData());

    m_LayerContainer.SetLocked(false);
    // Handles are shown only while the layer is selected, and this frame stays unlocked and
    // resizable.
    m_LayerContainer.SetHandlesVisible(IsSelected());
    m_LayerContainer.SetZoom(zoom);
    m_LayerContainer.SetBaseSize(new Size(GetWidth(), GetHeight()));
    m_LayerContainer.SetPosition(GetPosition());
    m_LayerContainer.SetBorderThickness(0d);
    m_LayerContainer.SetBorderBrush(new SolidColorBrush(Colors.Transparent));
    m_LayerContainer.SetBackground(new SolidColorBrush(Colors.Transparent));
    // The stored rotation is cast straight to the container's Rotation enum, so their numeric
    // values must match.
    m_LayerContainer.SetRotation((LayerContainer.Rotation)GetRotation());
    m_LayerContainer.SetResizeEnabled(true);

    m_LayerContainer.GetInnerGrid().Children.Add(image);
    // The thumb carries a reference back to this layer, and the thumb alone is what goes on the
    // canvas.
    m_LayerContainer.GetMoveThumb().Tag = this;
    canvas.Children.Add(m_LayerContainer.GetMoveThumb());
    // From here on, SetImageData marks changes as modifications.
    SetLoaded(true);
  }

  internal override void ResetLayer()
  {
    if (m_LayerContainer != null)
    {
      // Pushes the layer's current size and position into the existing frame; before the first
      // AddToCanvas nothing happens.
      m_LayerContainer.SetBaseSize(new Size(GetWidth(), GetHeight()));
      m_LayerContainer.SetPosition(GetPosition());
      m_LayerContainer.UpdateMoveThumbLayout();
    }
  }

  internal override void DetachLayer()
  {
  }

  private void OnContainerMouseDown(LayerContainer sender)
  {
    SetSelected(true);
    if (LayerChanged != null)
    {
      LayerChanged(this);
    }
  }

  private void OnContainerLoaded(LayerContainer sender)
  {
    if (LayerShown != null)
    {
      LayerShown(this);
    }
  }

  private void OnContainerPositionChanged(LayerContainer sender, Size dataSize, Point dropLocation)
  {
    // Hands the drop location and then the new size to the base before raising LayerMoved with
    // both values.
    OnResizerDropLocationChanged(dropLocation);
    OnResizerDropLocationChanged(dataSize);

    if (LayerMoved != null)
    {
      LayerMoved(this, dropLocation, dataSize);
    }
  }

  private void OnContainerDragCompleted(LayerContainer sender)
  {
    if (LayerHidden != null)
    {
      LayerHidden(this);
    }
  }
}
