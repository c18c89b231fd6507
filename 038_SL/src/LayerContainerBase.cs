using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CyraNia.SL.ImgEdit.Controls;

/// <summary>
/// A layer drawn as a frame on the image canvas: its page position and size, colours and state,
/// and the frame (LayerContainer) that last drew it. The handler's add and remove methods are the
/// events of the layer.
/// </summary>
internal abstract class LayerContainerBase : LayerHandler
{
	private int _left;
	private int _top;
	private int _width;
	private int _height;
	private int _transparency;
	private double _opacity = 1;
	private double _borderThickness = 1;
	private bool _enableToolTip;
	private bool _selected;
	private bool _loaded;
	private Color _borderColor = Colors.Black;
	private Color _backColor = Colors.Transparent;
	private LayerContainer _container;

	internal abstract event LayerHandler.LayerChangedHandler LayerChanged;
	internal abstract event LayerHandler.LayerMovedHandler LayerMoved;
	internal abstract event LayerHandler.LayerShownHandler LayerShown;
	internal abstract event LayerHandler.LayerHiddenHandler LayerHidden;

	internal override void AddLayerHandler(LayerHandler.LayerChangedHandler handler) { LayerChanged += handler; }
	internal override void RemoveLayerHandler(LayerHandler.LayerChangedHandler handler) { LayerChanged -= handler; }
	internal override void AddLayerHandler(LayerHandler.LayerMovedHandler handler) { LayerMoved += handler; }
	internal override void RemoveLayerHandler(LayerHandler.LayerMovedHandler handler) { LayerMoved -= handler; }
	internal override void AddLayerHandler(LayerHandler.LayerShownHandler handler) { LayerShown += handler; }
	internal override void RemoveLayerHandler(LayerHandler.LayerShownHandler handler) { LayerShown -= handler; }
	internal override void AddLayerHandler(LayerHandler.LayerHiddenHandler handler) { LayerHidden += handler; }
	internal override void RemoveLayerHandler(LayerHandler.LayerHiddenHandler handler) { LayerHidden -= handler; }

	internal int Left { get { return _left; } set { _left = value; } }
	internal int Top { get { return _top; } set { _top = value; } }
	internal int Width { get { return _width; } set { _width = value; } }
	internal int Height { get { return _height; } set { _height = value; } }

	/// <summary>
	/// The fill's alpha (0 to 255); 0 leaves the fill transparent.
	/// </summary>
	internal int Transparency { get { return _transparency; } set { _transparency = value; } }
	internal double Opacity { get { return _opacity; } set { _opacity = value; } }
	internal bool EnableToolTip { get { return _enableToolTip; } set { _enableToolTip = value; } }
	internal Color BorderColor { get { return _borderColor; } set { _borderColor = value; } }
	internal Color BackColor { get { return _backColor; } set { _backColor = value; } }

	internal int GetWidth() { return _width; }
	internal int GetHeight() { return _height; }
	internal Point GetPosition() { return new Point(_left, _top); }
	internal double GetBorderThickness() { return _borderThickness; }
	internal Color GetBorderColor() { return _borderColor; }
	internal Color GetFillColor() { return _backColor; }
	internal void SetFillColor(Color value) { _backColor = value; }
	internal bool UseFillAlpha() { return _transparency > 0; }
	internal byte GetFillAlpha() { return (byte)_transparency; }
	internal void SetSelected(bool value) { _selected = value; }
	internal bool GetSelected() { return _selected; }
	internal void SetLoaded(bool value) { _loaded = value; }
	internal bool GetLoaded() { return _loaded; }

	/// <summary>
	/// The frame moved or was resized: its new place is kept as the layer's own.
	/// </summary>
	protected void OnResizerDropLocationChanged(Point location)
	{
		_left = (int)location.X;
		_top = (int)location.Y;
	}

	protected void OnResizerDropLocationChanged(Size size)
	{
		_width = (int)size.Width;
		_height = (int)size.Height;
	}

	/// <summary>
	/// Keeps the frame last drawn, so that it can be taken off the canvas again.
	/// </summary>
	protected void OnLayerContainHandlerChanged(LayerContainer container)
	{
		_container = container;
	}

	/// <summary>
	/// Takes the frame last drawn off the canvas it was drawn on.
	/// </summary>
	internal void RemoveFrom(Canvas canvas)
	{
		if (_container != null && canvas != null)
			canvas.Children.Remove(_container.GetMoveThumb());
		_loaded = false;
	}
}
