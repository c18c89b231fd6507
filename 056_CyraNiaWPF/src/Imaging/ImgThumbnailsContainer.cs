/*
 * Hosts a single-row horizontal ImgThumbnails control inside a templated WPF control, beside a
 * panel of title and value labels that describe the loaded images. Callers supply a thumbnail
 * collection, a file path or byte buffer, an info template and a page count through the internal
 * setters. The container's Loaded handler inserts the inner control into the template grid and
 * copies sizing and colour settings from the collection. DescargarImagenesMiniaturas starts the
 * load, and defers it through a flag when the inner control has not loaded yet. Each finished load
 * in the image manager rebuilds the info panel, and Dispose detaches that handler and disposes the
 * inner control.
 */
using CyraNia.WPF.Imaging.Properties;
using CyraNia.WPF.Utilities;
using CyraNia.Imaging;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Linq;
using System.ComponentModel;

namespace CyraNia.WPF.Imaging
{
	/// <summary>
	/// Control that hosts an ImgThumbnails and shows information about its images
	/// </summary>
	[DesignTimeVisible(false)]
	public class ImgThumbnailsContainer : Control, IDisposable
	{
		private Grid LayoutRoot;
		private Border containerBorder;
		internal Grid containerGrid;
		internal StackPanel panelImageInfo;
		private ImgThumbnails imgThumbnails;
		private byte[] _thumbnailsInBuffer;
		private bool thumbIsSelected = false;
		/// <summary>
		/// Set when a load is requested before the inner control has loaded; ImgViewer_Loaded
		/// clears it and runs the deferred load.
		/// </summary>
		private bool _reloadThumbnails = false;
		private ImgThumbnailsCollection thumbSource;
		/// <summary>
		/// Holds the vertical offset of the thumbnails from the top of the container, not a width.
		/// GetMouseCurrentThumbnailImageIndex subtracts it from the pointer's Y.
		/// </summary>
		private int minWidth;
		private string _imgThumbnailsFilePath = string.Empty;
		/// <summary>
		/// Template text with numbered placeholders such as {0} and {1}. The text before each
		/// placeholder becomes a title label in the info panel.
		/// </summary>
		private string _infoItemsStructure;
		private int _totalPageCount;

		static ImgThumbnailsContainer()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(ImgThumbnailsContainer), new FrameworkPropertyMetadata(typeof(ImgThumbnailsContainer)));
		}

		/// <summary>
		/// Initializes a new instance of the ImgThumbnailsContainer
		/// </summary>
		/// <param name="lic">ImgViewer License types</param>
		public ImgThumbnailsContainer(License lic)
		{
			DefaultStyleKey = typeof(ImgThumbnailsContainer);
			this.Loaded += new RoutedEventHandler(ThumbnailsContainer_Loaded);
			imgThumbnails = new ImgThumbnails(lic);
			imgThumbnails.Loaded += new RoutedEventHandler(ImgViewer_Loaded);
			// One horizontal row is forced here, and CheckWidthSettings sets the row limit again
			// when the container loads.
			imgThumbnails.ThumbnailsOrientation = ImgThumbnails.DisplayLayout.Horizontal;
			imgThumbnails.ThumbnailsMaxRows = 1;
			imgThumbnails.Margin = new Thickness(0, 0, 0, 0);
			imgThumbnails.HorizontalAlignment = HorizontalAlignment.Stretch;
			imgThumbnails.VerticalAlignment = VerticalAlignment.Stretch;
		}

		/// <summary>
		/// Event handler for ImgThumbnailsContainer Loaded
		/// </summary>
		protected void ThumbnailsContainer_Loaded(object sender, RoutedEventArgs e)
		{
			this.FlowDirection = FlowDirection.LeftToRight;
			// containerGrid stays null until OnApplyTemplate runs, so no thumbnails are added if
			// Loaded arrives first. The Contains check avoids adding the child twice, because
			// Loaded can fire again when the control re-enters the visual tree.
			if (containerGrid != null)
			{
				if (!containerGrid.Children.Contains(imgThumbnails))
					containerGrid.Children.Add(imgThumbnails);
				CheckWidthSettings();
			}
		}

		private void ImgViewer_Loaded(object e, RoutedEventArgs args)
		{
			if (imgThumbnails != null && imgThumbnails.ImageManager != null)
			{
				// The subscription is made only if an image manager exists when the inner control
				// loads; without it the info panel is never refreshed after a load.
				imgThumbnails.ImageManager.LoadFinished += new ICImageManager.LoadFinishedDelegate(UpdateControlLabels);
			}
			if (_reloadThumbnails)
			{
				_reloadThumbnails = false;
				DescargarImagenesMiniaturas();
			}
		}

		/// <summary>
		/// Gets the template parts of the control
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			// Every template part is required, and a missing or wrongly typed part throws at once.
			LayoutRoot = GetTemplateChild("LayoutRoot") as Grid;
			if (LayoutRoot == null)
				throw new Exception("El control thumbnailsContainer no dispone de elemento LayoutRoot!");

			containerBorder = GetTemplateChild("containerBorder") as Border;
			if (containerBorder == null)
				throw new Exception("El control ImgViewerContainer no dispone de un borde (Border) llamado imageContainer.");

			containerGrid = GetTemplateChild("containerGrid") as Grid;
			if (containerGrid == null)
				throw new Exception("El control ImgViewerContainer no dispone de un borde (Grid) llamado viewerGrid.");

			panelImageInfo = GetTemplateChild("panelImageInfo") as StackPanel;
			if (panelImageInfo == null)
				throw new Exception("El control ImgViewerContainer no dispone de un StackPanel llamado panelImageInfo.");
		}

		private void UpdateControlLabels(object e)
		{
			UpdatePanelImageInfo();
		}

		/// <summary>
		/// Gets the inner ImgThumbnails control
		/// </summary>
		internal ImgThumbnails GetThumbnailsContainer()
		{
			return imgThumbnails;
		}

		internal int GetContainerDistanceFromTop()
		{
			return minWidth;
		}

		internal void SetContainerDistanceFromTop(int minWidth)
		{
			this.minWidth = minWidth;
		}

		internal string GetImageFilePath()
		{
			return _imgThumbnailsFilePath;
		}

		internal void SetImageFilePath(string imgFilePath)
		{
			_imgThumbnailsFilePath = imgFilePath;
		}

		internal byte[] GetFilesInMemory()
		{
			return _thumbnailsInBuffer;
		}

		internal void SetFilesInMemory(byte[] filesInMemory)
		{
			_thumbnailsInBuffer = filesInMemory;
		}

		internal string GetInfoItemsStructure()
		{
			return _infoItemsStructure;
		}

		internal void SetInfoItemsStructure(string value)
		{
			_infoItemsStructure = value;
		}

		internal int GetTotalPageCount()
		{
			return _totalPageCount;
		}

		internal void SetTotalPageCount(int totalPageCount)
		{
			_totalPageCount = totalPageCount;
		}

		internal ImgThumbnailsCollection GetThumbnailSource()
		{
			return thumbSource;
		}

		internal void SetThumbnailSource(ImgThumbnailsCollection thumbSource)
		{
			this.thumbSource = thumbSource;
		}

		#region Public Methods and properties

		/// <summary>
		/// Gets/sets the IsSelected flag, painting selection color on thumbnails container
		/// </summary>
		public bool IsSelected
		{
			get
			{
				return thumbIsSelected;
			}
			set
			{
				thumbIsSelected = value;
				// Selecting reads thumbSource's colour directly, so the collection must be set and
				// the template applied beforehand.
				if (thumbIsSelected)
				{
					LayoutRoot.Background = new System.Windows.Media.SolidColorBrush(thumbSource.CollectionSelectionBorderColor);
					// Uses the same selection colour at alpha 128, so the info panel gets a
					// half-transparent tint of the border colour.
					Color backGroundColor = Color.FromArgb(128, thumbSource.CollectionSelectionBorderColor.R, thumbSource.CollectionSelectionBorderColor.G, thumbSource.CollectionSelectionBorderColor.B);
					panelImageInfo.Background = new System.Windows.Media.SolidColorBrush(backGroundColor);
					containerBorder.BorderThickness = new Thickness(2);
					containerBorder.BorderBrush = new System.Windows.Media.SolidColorBrush(thumbSource.CollectionSelectionBorderColor);
				}
				else
				{
					LayoutRoot.Background = new SolidColorBrush(System.Windows.Media.Colors.Transparent);
					panelImageInfo.Background = new SolidColorBrush(System.Windows.Media.Colors.Transparent);
					// The border brush is left unchanged, and a zero thickness hides it.
					containerBorder.BorderThickness = new Thickness(0);
				}
			}
		}

		/// <summary>
		/// Checks if thumbnails control has loaded images
		/// </summary>
		public bool IsControlLoaded
		{
			get
			{
				return HasLoaded();
			}
		}

		private void CheckWidthSettings()
		{
			if (thumbSource != null && imgThumbnails != null)
			{
				// Reserves 55 pixels of the collection height and keeps a 2:3 width-to-height
				// ratio with integer division. For example, height 200 gives a thumbnail height of
				// 145 and a width of 14500 / 150 = 96.
				int thumbHeight = thumbSource.CollectionHeight - 55;
				int thumbWidth = Convert.ToInt32((thumbHeight * 100) / 150);
				Size thumbnailsSize = new Size(thumbWidth, thumbHeight);
				imgThumbnails.ThumbnailSize = thumbnailsSize;
				imgThumbnails.ThumbnailsMaxRows = 1;
				imgThumbnails.DrawAnnotations = this.thumbSource.DrawAnnotations;
				imgThumbnails.DefaultThumbnailCaption = this.thumbSource.DefaultThumbnailCaption;
				imgThumbnails.ShowCaptionNumbers = this.thumbSource.ShowCaptionNumbers;
				imgThumbnails.CaptionStartNumber = this.thumbSource.CaptionStartNumber;
				imgThumbnails.ThumbnailSelectionBorderColor = this.thumbSource.ThumbnailSelectionBorderColor;
				imgThumbnails.ThumbnailBorderColor = this.thumbSource.ThumbnailBorderColor;
				imgThumbnails.ThumbnailBackground = this.thumbSource.ThumbnailBackground;
				imgThumbnails.ThumbnailSelectionThickness = this.thumbSource.ThumbnailSelectionThickness;
				imgThumbnails.ThumbnailHighlightColor = this.thumbSource.ThumbnailHighlightColor;
				imgThumbnails.ThumbnailCaptionForeground = this.thumbSource.ThumbnailCaptionForeground;
			}
		}

		private bool HasLoaded()
		{
			// Returns true only if at least one thumbnail exists and every visible one has its
			// bitmap. Hidden thumbnails are ignored, and an empty list counts as not loaded.
			if (imgThumbnails != null && imgThumbnails.ImageThumbnailObjects.Count > 0)
			{
				foreach (ThumbnailObject imgTObject in imgThumbnails.ImageThumbnailObjects)
				{
					if (imgTObject.VisibleItemContainer.Visibility == Visibility.Visible)
					{
						if (!imgTObject.VisibleItemContainer.HasBitmapLoaded())
						{
							return false;
						}
					}
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Method to load thumbnails obtained in thumbnail structure (filename or memory)
		/// </summary>
		internal void DescargarImagenesMiniaturas()
		{
			if (!imgThumbnails.IsLoaded)
			{
				_reloadThumbnails = true;
				return;
			}
			// Nothing is reloaded once every visible thumbnail already has its bitmap.
			if (!IsControlLoaded && imgThumbnails != null)
			{
				if (!imgThumbnails.IsSetThumbnailsSource())
				{
					// A file path takes precedence over the in-memory buffer. If neither is set,
					// the method does nothing.
					if (!string.IsNullOrEmpty(_imgThumbnailsFilePath))
					{
						imgThumbnails.ImageFilePath = _imgThumbnailsFilePath;
						imgThumbnails.LoadThumbnails();
						return;
					}
					else if (_thumbnailsInBuffer != null && _thumbnailsInBuffer.Length > 0)
					{
						imgThumbnails.LoadThumbnails(_thumbnailsInBuffer);
						return;
					}
				}
				else
				{
					// With a thumbnail source already set, the inner control reloads it instead of
					// loading from a path or buffer.
					imgThumbnails.ImgThumbnailsReload(false);
				}
			}
		}

		/// <summary>
		/// Method to update information item in control UI
		/// </summary>
		internal void UpdatePanelImageInfo()
		{
			if (imgThumbnails != null && imgThumbnails.ImageManager != null)
			{
				try
				{
					// If _infoItemsStructure is null, Count throws before the panel is cleared,
					// and the empty catch keeps the old labels.
					int startItemIdx = 0;
					// Counting '{' gives the number of placeholders to look for. Each {i} is
					// searched in order, starting after the previous match.
					int headLineDims = _infoItemsStructure.Count(ch => ch == '{');
					panelImageInfo.Children.Clear();
					for (int i = 0; i < headLineDims; i++)
					{
						// A placeholder that is not found adds no labels and leaves startItemIdx
						// unchanged, so the next title starts at the same place.
						int nextItemIdx = _infoItemsStructure.IndexOf("{" + i.ToString() + "}", startItemIdx);
						if (nextItemIdx > -1)
						{
							Label lblInfoItemTitle = new Label();
							lblInfoItemTitle.Margin = new Thickness(0, -3, 3, 0);
							lblInfoItemTitle.Content = _infoItemsStructure.Substring(startItemIdx, nextItemIdx - startItemIdx).Trim();
							panelImageInfo.Children.Add(lblInfoItemTitle);
							Label lblInfoItemValue = new Label();
							lblInfoItemValue.Margin = new Thickness(0, -3, 3, 0);
							// {0} shows the stored total page count, {1} the file path, and any
							// higher index the image manager's PageCount. For example, "Pages {0}
							// File {1}" produces "Pages" with the total count and "File" with the
							// path.
							if (i == 0)
							{
								lblInfoItemValue.Content = GetTotalPageCount().ToString();
							}
							else if (i == 1)
							{
								lblInfoItemValue.Content = _imgThumbnailsFilePath;
							}
							else
							{
								lblInfoItemValue.Content = imgThumbnails.ImageManager.PageCount.ToString();
							}
							panelImageInfo.VerticalAlignment = VerticalAlignment.Top;
							panelImageInfo.Children.Add(lblInfoItemValue);
							// Skips the three characters of the placeholder, which fits
							// single-digit indices only.
							startItemIdx = nextItemIdx + 3;
						}
					}
				}
				catch { }
			}
		}

		/// <summary>
		/// Checks where mouse pointer is on thumbnails container depending on the point specified
		/// </summary>
		/// <param name="currentMousePointerLocation">Mouse pointer current location</param>
		internal int GetMouseCurrentThumbnailImageIndex(Point currentMousePointerLocation)
		{
			int imageIndex = -1;
			if (imgThumbnails != null)
			{
				// Only Y is shifted by the stored top offset to reach the inner control's
				// coordinates. The method returns -1 when there is no inner control.
				double pointX = currentMousePointerLocation.X - 0;
				double pointY = currentMousePointerLocation.Y - GetContainerDistanceFromTop();
				Point mousePoint = new Point(pointX, pointY);
				return imgThumbnails.GetMouseCurrentThumbnailImageIndex(mousePoint);
			}
			return imageIndex;
		}

		/// <summary>
		/// Cleans the bitmap sources bounded to the controls
		/// </summary>
		internal void UnloadUnboundSlideBitmaps()
		{
			if (imgThumbnails != null)
			{
				imgThumbnails.UnloadUnboundinlineImages();
			}
		}
		/// <summary>
		/// Releases the unmanaged resources used by the ImgThumbnailsContainer object and optionally releases the managed resources.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Dispose (releases resources) for an ImgThumbnailsContainer instance
		/// </summary>
		/// <param name="disposing">true to release the managed resources</param>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Requires the template to have been applied, because containerGrid is used
				// without a null check.
				this.containerGrid.Children.Clear();
				if (imgThumbnails != null)
				{
					if (imgThumbnails.ImageManager != null)
					{
						// Detaching first stops the image manager from calling UpdateControlLabels
						// on a disposed container.
						imgThumbnails.ImageManager.LoadFinished -= UpdateControlLabels;
					}
					imgThumbnails.Dispose();
					// After this, the null checks in the other methods skip their work; for
					// example, HasLoaded returns false.
					imgThumbnails = null;
				}
			}
		}
		#endregion
	}
}
