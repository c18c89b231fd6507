using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CyraNia.Imaging;
using CyraNia.Shared;
using CyraNia.Environment;
using CyraNia.WPF;
using CyraNia.WPF.AppResources;
using CyraNia.WPF.Imaging;
using CyraNia.WPF.Utilities;


namespace CyraNia.WPF.Imaging
{
	#region ImgEdit class
	public partial class ImgEdit : System.Windows.Controls.Control, IDisposable
	{
		#region Event handlers

		/// <summary>
		/// Occurs every changed image.
		/// </summary>
		[Category("ImgEdit")]
		[Description("Occurs every changed image.")]
		public event ImageChangedEventHandler ImageChanged
		{
			// Each event in this region forwards its accessors to a delegate field of the same
			// delegate type, so a handler is only called where code invokes that field. Adding a
			// null handler leaves the field unchanged. Adding the same handler twice means it is
			// called twice.
			add { imageChangedHandler += value; }
			// Removing a handler that was never added does nothing and does not throw. When the
			// same handler was added more than once, one remove takes away only the last copy.
			remove { imageChangedHandler -= value; }
		}

		/// <summary>
		/// Occurs every saved image.
		/// </summary>
		[Category("ImgEdit")]
		[Description("Occurs every saved image.")]
		public event ImageSavedEventHandler ImageSaved
		{
			add { imageSavedHandler += value; }
			remove { imageSavedHandler -= value; }
		}

		/// <summary>
		/// Occurs every closed image.
		/// </summary>
		[Category("ImgEdit")]
		[Description("Occurs every closed image.")]
		public event ImageClosedEventHandler ImageClosed
		{
			add { imageClosedHandler += value; }
			remove { imageClosedHandler -= value; }
		}

		/// <summary>
		/// Occurs every loaded image page.
		/// </summary>
		[Category("ImgEdit")]
		[Description("Occurs every loaded image page.")]
		public event PageLoadedEventHandler PageLoaded
		{
			add { pageLoadedHandler += value; }
			remove { pageLoadedHandler -= value; }
		}

		/// <summary>
		/// Occurs every saved image page.
		/// </summary>
		[Category("ImgEdit")]
		[Description("Occurs every saved image page.")]
		public event PageSavedEventHandler PageSaved
		{
			add { pageSavedHandler += value; }
			remove { pageSavedHandler -= value; }
		}

		/// <summary>
		/// Occurs every changed image page.
		/// </summary>
		[Category("ImgEdit")]
		[Description("Occurs every changed image page.")]
		public event PageChangedEventHandler PageChanged
		{
			add { pageChangedHandler += value; }
			remove { pageChangedHandler -= value; }
		}

		/// <summary>
		/// Occurs every requested image page.
		/// </summary>
		[Category("ImgEdit")]
		[Description("Occurs every requested image page.")]
		public event PageRequestedEventHandler PageRequested
		{
			// Each request event has its own field, so handlers for PageRequested never receive
			// PagePreviewRequested notices.
			add { pageRequestedHandler += value; }
			remove { pageRequestedHandler -= value; }
		}

		/// <summary>
		/// Occurs every requested image page preview.
		/// </summary>
		[Category("ImgEdit")]
		[Description("Occurs every requested image page preview.")]
		public event PagePreviewRequestedEventHandler PagePreviewRequested
		{
			add { pagePreviewRequestedHandler += value; }
			remove { pagePreviewRequestedHandler -= value; }
		}

		/// <summary>
		/// Occurs every displayed image page.
		/// </summary>
		[Category("ImgEdit")]
		[Description("Occurs every displayed image page.")]
		public event PageDisplayedEventHandler PageDisplayed
		{
			add { pageDisplayedHandler += value; }
			remove { pageDisplayedHandler -= value; }
		}

		/// <summary>
		/// Occurs every time a page redraw has finished.
		/// </summary>
		[Category("ImgEdit")]
		[Description("Occurs every time a page redraw has finished.")]
		public event PageRepaintedEventHandler PageRepainted
		{
			add { pageRepaintedHandler += value; }
			remove { pageRepaintedHandler -= value; }
		}

		/// <summary>
		/// Occurs every successfully navigated page.
		/// </summary>
		[Category("ImgEdit")]
		[Description(" Occurs every successfully navigated page.")]
		public event PageNavigatedEventHandler PageNavigated
		{
			add { pageNavigatedHandler += value; }
			remove { pageNavigatedHandler -= value; }
		}

		/// <summary>
		/// Occurs when a image selection is started.
		/// </summary>
		[Category("ImgEdit")]
		[Description("Occurs when a image selection is started.")]
		public event SelectionStartedEventHandler SelectionStarted
		{
			// SelectionStarted, SelectionChanged and SelectionFinished each have their own field,
			// so a host that wants the whole selection gesture must subscribe to all three.
			add { selectionStartedHandler += value; }
			remove { selectionStartedHandler -= value; }
		}

		/// <summary>
		/// Occurs when a image selection is in progress.
		/// </summary>
		[Category("ImgEdit")]
		[Description("Occurs when a image selection is in progress.")]
		public event SelectionEventHandler SelectionChanged
		{
			add { selectionHandler += value; }
			remove { selectionHandler -= value; }
		}

		/// <summary>
		/// Occurs when a image selection is completed.
		/// </summary>
		[Category("ImgEdit")]
		[Description("Occurs when a image selection is completed.")]
		public event SelectionFinishedEventHandler SelectionFinished
		{
			add { selectionFinishedHandler += value; }
			remove { selectionFinishedHandler -= value; }
		}

		/// <summary>
		/// Occurs for every image selection mouse down.
		/// </summary>
		[Category("ImgEdit")]
		[Description("Occurs for every image selection mouse down.")]
		public event SelectionMouseDownEventHandler SelectionMouseDown
		{
			// The selection mouse events use fields separate from the MouseDown and
			// MouseLeftButtonDown events, so a handler on one set is not called for the other.
			add { selectionMouseDownHandler += value; }
			remove { selectionMouseDownHandler -= value; }
		}

		/// <summary>
		/// Occurs for every image selection mouse move.
		/// </summary>
		[Category("ImgEdit")]
		[Description("Occurs for every image selection mouse move.")]
		public event SelectionMouseMoveEventHandler SelectionMouseMove
		{
			add { selectionMouseMoveHandler += value; }
			remove { selectionMouseMoveHandler -= value; }
		}

		/// <summary>
		/// Occurs for every image selection mouse up.
		/// </summary>
		[Category("ImgEdit")]
		[Description("Occurs for every image selection mouse up.")]
		public event SelectionMouseUpEventHandler SelectionMouseUp
		{
			add { selectionMouseUpHandler += value; }
			remove { selectionMouseUpHandler -= value; }
		}

		/// <summary>
		/// Occurs in every successful completed page OCR.
		/// </summary>
		[Category("ImgEdit")]
		[Description("Occurs in every successful completed page OCR.")]
		public event OCRCompletedEventHandler OCRCompleted
		{
			// OCRCompleted and OCRZoneCompleted each have their own field, so a handler on one is
			// not called for the other.
			add { ocrCompletedHandler += value; }
			remove { ocrCompletedHandler -= value; }
		}

		/// <summary>
		/// Occurs in every successful completed page zone OCR.
		/// </summary>
		[Category("ImgEdit")]
		[Description("Occurs in every successful completed page zone OCR.")]
		public event OCRZoneCompletedEventHandler OCRZoneCompleted
		{
			add { ocrZoneCompletedHandler += value; }
			remove { ocrZoneCompletedHandler -= value; }
		}

		/// <summary>
		/// Occurs in every completed page text search.
		/// </summary>
		[Category("ImgEdit")]
		[Description("Occurs in every completed page text search.")]
		public event TextSearchCompletedEventHandler TextSearchCompleted
		{
			add { textSearchCompletedHandler += value; }
			remove { textSearchCompletedHandler -= value; }
		}

		/// <summary>
		/// Occurs when the screen capture function is completed.
		/// </summary>
		[Category("ImgEdit")]
		[Description("Occurs when the screen capture function is completed.")]
		public event ScreenCaptureCompletedEventHandler ScreenCaptureCompleted
		{
			add { screenCaptureCompletedHandler += value; }
			remove { screenCaptureCompletedHandler -= value; }
		}

		/// <summary>
		/// This hides the routed MouseLeftButtonDown inherited from UIElement instead of overriding
		/// it. Code holding an ImgEdit reference subscribes to imageMouseDownHandler. Code holding a UIElement or
		/// Control reference still reaches the routed event. Handlers are kept per reference type,
		/// so one path never sees subscribers added through the other.
		/// </summary>
		public new event MouseButtonEventHandler MouseLeftButtonDown
		{
			add { imageMouseDownHandler += value; }
			remove { imageMouseDownHandler -= value; }
		}

		/// <summary>
		/// Same hiding as MouseLeftButtonDown: a handler added through an ImgEdit reference goes
		/// into previewMouseDownHandler, while a handler added through a base-class reference attaches to the inherited
		/// routed MouseDown event.
		/// </summary>
		public new event MouseButtonEventHandler MouseDown
		{
			add { previewMouseDownHandler += value; }
			remove { previewMouseDownHandler -= value; }
		}

		#endregion Event handlers
	}
	#endregion ImgEdit class
}
