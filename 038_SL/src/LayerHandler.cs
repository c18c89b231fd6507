/*
 * Abstract base for a layer that sits in a LayerCollection. It keeps private attached, visible,
 * locked and tag state alongside the layer object. Subclasses supply add and remove methods for
 * four notification kinds, canvas placement, reset and detach.
 */
using System.Windows;
using System.Windows.Controls;
using CyraNia.Imaging.Layers;

internal abstract class LayerHandler
{
	private LayerCollection _owner;
	private bool _attached;
	private ICLayerObject _layerObject;
	private bool _visible;
	private object _tag;
	private bool _locked;

	/// <summary>
	/// Each notification kind has its own add overload and a matching remove overload, chosen by
	/// the handler's delegate type.
	/// </summary>
	internal abstract void AddLayerHandler(LayerChangedHandler handler);

	/// <summary>
	/// Pairs with the AddLayerHandler overload of the same delegate type.
	/// </summary>
	internal abstract void RemoveLayerHandler(LayerChangedHandler handler);

	internal abstract void AddLayerHandler(LayerMovedHandler handler);

	internal abstract void RemoveLayerHandler(LayerMovedHandler handler);

	internal abstract void AddLayerHandler(LayerShownHandler handler);

	internal abstract void RemoveLayerHandler(LayerShownHandler handler);

	internal abstract void AddLayerHandler(LayerHiddenHandler handler);

	internal abstract void RemoveLayerHandler(LayerHiddenHandler handler);

	/// <summary>
	/// Has no handler argument; what value means is left to subclasses.
	/// </summary>
	internal abstract void AddToCanvas(Canvas canvas, double value);

	internal abstract void ResetLayer();

	internal abstract void DetachLayer();

	/// <summary>
	/// Passes the sender together with an offset point and a size.
	/// </summary>
	internal delegate void LayerMovedHandler(LayerHandler sender, Point offset, Size size);

	internal delegate void LayerShownHandler(LayerHandler sender);

	internal delegate void LayerHiddenHandler(LayerHandler sender);

	internal delegate void LayerChangedHandler(LayerHandler sender);
}
