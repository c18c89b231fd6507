using System;
using System.Collections.Generic;
using CyraNia.SL.Imaging;

/// <summary>
/// How a page's overlays are brought up to date; Refresh takes them off the page.
/// </summary>
internal enum RenderMode
{
	Refresh
}

/// <summary>
/// The overlays (word highlights) an ImgEdit draws over its pages, kept per page. An overlay is
/// drawn on the editor's canvas when its page is the one displayed.
/// </summary>
internal sealed class ImageResourceHandle : IDisposable
{
	private ImgEdit _owner;
	private Dictionary<int, List<LayerCanvasView>> _overlays = new Dictionary<int, List<LayerCanvasView>>();

	internal ImageResourceHandle(ImgEdit owner)
	{
		_owner = owner;
	}

	internal void AddOverlay(LayerCanvasView overlay)
	{
		AddOverlay(overlay, _owner.SelectedPage);
	}

	internal void AddOverlay(LayerCanvasView overlay, int pageIndex)
	{
		List<LayerCanvasView> pageOverlays;
		if (!_overlays.TryGetValue(pageIndex, out pageOverlays))
		{
			pageOverlays = new List<LayerCanvasView>();
			_overlays[pageIndex] = pageOverlays;
		}
		pageOverlays.Add(overlay);

		if (pageIndex == _owner.SelectedPage && _owner.ImageEditCanvas != null)
			overlay.AddToCanvas(_owner.ImageEditCanvas, _owner.GetImageZoom);
	}

	/// <summary>
	/// A null overlay (a word that had none) is ignored.
	/// </summary>
	internal void RemoveOverlay(LayerCanvasView overlay)
	{
		if (overlay == null)
			return;

		foreach (List<LayerCanvasView> pageOverlays in _overlays.Values)
			pageOverlays.Remove(overlay);
		overlay.RemoveFrom(_owner.ImageEditCanvas);
	}

	internal void ClearOverlays()
	{
		foreach (List<LayerCanvasView> pageOverlays in _overlays.Values)
		{
			foreach (LayerCanvasView overlay in pageOverlays)
				overlay.RemoveFrom(_owner.ImageEditCanvas);
		}
		_overlays.Clear();
	}

	/// <summary>
	/// Brings the overlays of one page up to date.
	/// </summary>
	internal void RenderPageOverlays(int pageIndex, RenderMode mode)
	{
		List<LayerCanvasView> pageOverlays;
		if (mode == RenderMode.Refresh && _overlays.TryGetValue(pageIndex, out pageOverlays))
		{
			foreach (LayerCanvasView overlay in pageOverlays)
				overlay.RemoveFrom(_owner.ImageEditCanvas);
			_overlays.Remove(pageIndex);
		}
	}

	public void Dispose()
	{
		if (_owner != null)
		{
			ClearOverlays();
			_owner = null;
		}
	}
}
