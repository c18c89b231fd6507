/*
 * Keeps a page's layer handlers in a list, together with a layer-objects reference, an updating
 * flag and single delegates for layer added, transformed, selected and removed notifications. The
 * constructor only creates the empty list, so the other fields start at their defaults.
 */
using System.Collections.Generic;
using System.Windows;
using CyraNia.Imaging.Layers;

internal sealed partial class LayerCollection
{
  internal delegate void LayerTransformHandler(LayerHandler layer, Point newlocation, Size newsize);
  internal delegate void LayerSelectedHandler(LayerHandler layer);
  internal delegate void LayerRemovedHandler(LayerHandler layer);
  internal delegate void LayerAddedHandler(LayerHandler layer);

  private List<LayerHandler> layers;
  private ICLayerObjects m_LayerObjects;
  /// <summary>
  /// Starts false, since the constructor does not set it.
  /// </summary>
  private bool m_IsUpdating;
  private LayerAddedHandler m_LayerAdded;
  private LayerTransformHandler m_LayerTransform;
  private LayerSelectedHandler m_LayerSelected;
  private LayerRemovedHandler m_LayerRemoved;

  internal LayerCollection()
  {
    layers = new List<LayerHandler>();
  }
}
