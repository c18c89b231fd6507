/*
 * Extends the ImgEdit control with its mouse tools and text features: panning the scroll viewer, a
 * round magnifier over the current page, OCR and PDF text extraction, conversion between two
 * word-list models, outline tree building, and drag selection of recognized words. Each mouse tool
 * has down, move and up handlers that share state fields (isPanning, outputImage, mouseIsDown), so
 * a move acts only after its matching press and the release clears that state. Both
 * text-extraction methods copy the control's OCR settings into imageManager before dispatching on
 * ocrPageType. Exceptions inside their try blocks are reported through ErrorOccurred instead of
 * propagating.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using CyraNia.Imaging;
using CyraNia.Imaging.Annotations;
using CyraNia.Imaging.Annotations.Objects;
using CyraNia.Imaging.OCR;
using CyraNia.WPF.ImgEdit;
using CyraNia.WPF.Utilities;
using System.Collections.Generic;
using System.Linq;

namespace CyraNia.WPF.Imaging
{
	/// <summary>
	/// Provides the ImgEdit viewer for images that supports all image operations, Scanner, Annotations, Barcodes
	/// and OCR technologies.
	/// </summary>
	public partial class ImgEdit : Control, IDisposable
	{
		#region Private Methods

		/// <summary>
		/// Gets the image pages metadata.
		/// </summary>
		/// <returns></returns>
		private List<ICImageMetadata> GetImagePagesMetadata()
		{
			// Builds one entry per page in ImagePages order; each entry is whatever
			// page.ImagePageMetadata holds, so the list references the pages' own metadata
			// objects.
			List<ICImageMetadata> images = new List<ICImageMetadata>();
			
			ICImageMetadata metadata = null;
			foreach (var page in imageManager.ICImage.ImagePages)
			{
				metadata = new ICImageMetadata();
				metadata = page.ImagePageMetadata;
				images.Add(metadata);
			}
			
			return images;
		}

		/// <summary>
		/// Gets the image annotations.
		/// </summary>
		/// <returns></returns>
		private List<ICAnnotationObjects> GetImageAnnotations()
		{
			// Returns one entry per page, so the list length matches the page count; pages without
			// annotations get a new empty ICAnnotationObjects.
			List<ICAnnotationObjects> images = new List<ICAnnotationObjects>();
			
			ICAnnotationObjects annotation = null;
			
			foreach (var page in imageManager.ICImage.ImagePages)
			{
				annotation = new ICAnnotationObjects();

				if (page.ImageAnnotations != null)
				{
					annotation = page.ImageAnnotations;
				}

				// For annotated pages this writes PageIndex onto the page's own collection, not
				// onto a copy.
				annotation.PageIndex = page.PagePosition;
				images.Add(annotation);
			}

			return images;
		}

		/// <summary>
		/// Called when [desing mode selected].
		/// </summary>
		private void OnDesignModeSelected()
		{
			try
			{
				// designerCall guards against adding a second placeholder when design mode is selected more
				// than once.
				if (designerCall == false)
				{
					// Builds a 138 by 148 vertical panel holding a 128 by 128 resource image over
					// a line of text, drawn at half opacity as a design-time placeholder.
					this.taskPanel = new StackPanel();
					this.taskPanel.Orientation = Orientation.Vertical;
					this.taskPanel.Width = 138;
					this.taskPanel.Height = 148;

					var tmg = new Image();
					tmg.HorizontalAlignment = HorizontalAlignment.Center;
					tmg.Source = Helper.GetResourceImage(u.fc(-819937307), u.fc(-819937512));
					tmg.Height = 128;
					tmg.Width = 128;

					this.taskPanel.Children.Add(tmg);

					var txt = new TextBlock();
					txt.Text = u.fc(-819937535);

					this.taskPanel.Children.Add(txt);

					this.taskPanel.Opacity = 0.5;

					// The placeholder is only marked as shown once the host grid exists; otherwise
					// templateRefreshPending stays set so the placeholder can be added on a later attempt.
					if (this.rootGrid != null)
					{
						this.rootGrid.Children.Add(this.taskPanel);
						this.designerCall = true;
						templateRefreshPending = false;
					}
					else
					{
						templateRefreshPending = true;
					}
				}
			}
			catch (Exception ex)
			{
				if (ErrorOccurred != null)
				{
                   ErrorOccurred(this, u.fc(-819938872),
						u.fc(-819937500), ex.Message);

					this.LogError(ex.Message);
				}
			}
		} 

		/// <summary>
		/// Called when [mouse left button down].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
		private void OnPanMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// The position is taken relative to the scroll viewer, so comparing X with
			// ViewportWidth keeps a press on the vertical scroll bar strip from starting a pan.
			Point point = e.GetPosition(this.scrollViewer);
			if (point.X < this.scrollViewer.ViewportWidth)
			{
				this.isPanning = true;
			}

			// Start offsets and start point are recorded even when panning did not start;
			// panOffset begins equal to the start offset.
			this.panStartOffset.Y = this.scrollViewer.VerticalOffset;
			this.panStartOffset.X = this.scrollViewer.HorizontalOffset;
			this.panStartPoint.Y = point.Y;
			this.panStartPoint.X = (point = e.GetPosition(this.scrollViewer)).X;
			this.panOffset.Y = this.panStartOffset.Y;
			this.panOffset.X = this.panStartOffset.X;
		}

		/// <summary>
		/// Called when [mouse move].
		/// </summary>
		/// <param name="e">The e.</param>
		private void OnPanMouseMove(MouseEventArgs e)
		{
			Point point;
			if (this.isPanning)
			{
				// The offset moves opposite to the pointer so the content follows the drag: start
				// offset 100, press at Y 200, pointer now at 230 gives 200 - 230 + 100 = 70.
				this.panOffset.Y = this.panStartPoint.Y - (point = e.GetPosition(this.scrollViewer)).Y + this.panStartOffset.Y;
				this.panOffset.X = this.panStartPoint.X - (point = e.GetPosition(this.scrollViewer)).X + this.panStartOffset.X;
				// ScrollViewer keeps requested offsets within its scrollable range, so dragging
				// past an edge just stops there.
				this.scrollViewer.ScrollToVerticalOffset(this.panOffset.Y);
				this.scrollViewer.ScrollToHorizontalOffset(this.panOffset.X);
			}
		}

		/// <summary>
		/// Called when [mouse end].
		/// </summary>
		/// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
		private void OnPanMouseUp(MouseButtonEventArgs e)
		{
			// Only the flag is cleared; the next press records fresh start offsets and points.
			this.isPanning = false;
		}

		/// <summary>
		/// Called when [mouse left button down].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
		private void OnMagnifierMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{ 
			// Positions are taken relative to imageContainer, the same space MoveMagnifier uses
			// for the lens centre and Canvas offsets.
			this.StartMagnifier(e.GetPosition(this.imageContainer));
		}

		/// <summary>
		/// Called when [mouse move].
		/// </summary>
		/// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs"/> instance containing the event data.</param>
		private void OnMagnifierMouseMove(MouseEventArgs e)
		{
			this.MoveMagnifier(e.GetPosition(this.imageContainer));
		}

		/// <summary>
		/// Called when [mouse end].
		/// </summary>
		/// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
		private void OnMagnifierMouseUp(MouseButtonEventArgs e)
		{
			this.StopMagnifier();
		}


		/// <summary>
		/// Called when [mouse zoom].
		/// </summary>
		/// <param name="position">The position.</param>
		private void StartMagnifier(Point position)
		{
			// Only one lens exists at a time; StopMagnifier sets outputImage back to null so the
			// next press builds a new one.
			if (this.outputImage != null)
			{
				return;
			}

			// The lens copy stays collapsed until MoveMagnifier places it, and it ignores hit
			// testing so mouse events still reach the container beneath.
			this.outputImage = new Image();
			this.outputImage.Visibility = Visibility.Collapsed;
			this.outputImage.Width = this.imageControl.Width;
			this.outputImage.Height = this.imageControl.Height;
			this.outputImage.IsHitTestVisible = false;

			// A fresh bitmap of SelectedPage is decoded from the stream returned by
			// imageManager.GetImagePageStream.
			BitmapImage bmpSource = new BitmapImage();
			using (MemoryStream ms = new MemoryStream(this.imageManager.GetImagePageStream(this.SelectedPage, true, false)))
			{
				bmpSource.BeginInit();
				// OnLoad makes the bitmap read the whole stream during EndInit, which is why the
				// MemoryStream can be disposed when the using block ends.
				bmpSource.CacheOption = BitmapCacheOption.OnLoad;
				bmpSource.StreamSource = ms;
				bmpSource.EndInit();
				this.outputImage.Source = bmpSource;
			}

			// The copy is scaled by sourceImageScale and clipped to a circle of radius magnifyingGlassRadius, which gives the round
			// lens.
			ScaleTransform scaleTransform = new ScaleTransform();
			scaleTransform.ScaleX = this.sourceImageScale;
			scaleTransform.ScaleY = this.sourceImageScale;
			this.outputImage.RenderTransform = scaleTransform;
			this.outputBounds = new EllipseGeometry();
			this.outputBounds.RadiusX = this.magnifyingGlassRadius;
			this.outputBounds.RadiusY = this.magnifyingGlassRadius;
			this.outputImage.Clip = this.outputBounds;
			this.imageContainer.Children.Add(this.outputImage);
			// The page underneath is dimmed to half opacity while the lens is shown; StopMagnifier
			// restores it to 1.0.
			this.imageControl.Opacity = 0.5;
			this.MoveMagnifier(position);
		}

		/// <summary>
		/// Removes the magnifier.
		/// </summary>
		private void StopMagnifier()
		{
			// With no lens present this only restores imageControl opacity, so it can be called
			// after any release.
			if (this.outputImage != null)
			{
				// Clearing Source drops the lens's reference to the decoded bitmap before the
				// element leaves the container.
				this.outputImage.Source = null;
				this.imageContainer.Children.Remove(this.outputImage);

				if (this.outputBounds != null)
				{
					this.outputBounds = null;
				}

				this.outputImage = null;
			}

			if (this.imageControl != null)
			{
				this.imageControl.Opacity = 1.0;
			}
		}

		/// <summary>
		/// Called when [mouse move].
		/// </summary>
		/// <param name="position">The position.</param>
		private void MoveMagnifier(Point position)
		{
			// The clip centre is in the lens image's own coordinates and is scaled with it; with
			// sourceImageScale 2 and the pointer at 100,50 the centre becomes 200,100, and the
			// offsets of -100,-50 bring it back to 100,50, so the lens sits on the pointer showing
			// that spot enlarged.
			if (this.outputImage != null)
			{
				this.outputImage.Visibility = Visibility.Visible;
				this.outputBounds.Center = new Point(position.X, position.Y);
				this.outputImage.SetValue(Canvas.LeftProperty, -position.X);
				this.outputImage.SetValue(Canvas.TopProperty, -position.Y);
			}
		}

		/// <summary>
		/// Gets the image OCR zones.
		/// </summary>
		/// <param name="image">The image.</param>
		/// <returns></returns>
		private List<ImageOCRZone> GetImageOCRZones(ICImage image)
		{
			// Collects OCR zone annotations in page order, then item order; ItemIndex is a running
			// count across the whole image, so two zones on page 0 and one on page 1 get 0, 1 and
			// 2.
			List<ImageOCRZone> imageZones = new List<ImageOCRZone>();
			int zoneItemIndex = 0;
			foreach (var page in image.ImagePages)
			{
				if (page.ImageAnnotations != null)
				{ 
					foreach (var item in page.ImageAnnotations.Items)
					{
						if (item.AnnotationObjectType == CyraNia.Imaging.AnnotationType.OCRZoneAnnotation)
						{
							imageZones.Add(new ImageOCRZone((ICOCRZoneAnnotation)item, page.PagePosition));
							imageZones[imageZones.Count - 1].ItemIndex = zoneItemIndex;
							zoneItemIndex++;
						}
					}
				}
			}

			return imageZones;
		}

		/// <summary>
		/// Gets the image zones.
		/// </summary>
		/// <param name="image">The image.</param>
		/// <returns></returns>
		private List<ImagePDFZone> GetImagePDFZones(ICImage image)
		{
			// Same filter as GetImageOCRZones, but the zones carry only their page position and no
			// running index.
			List<ImagePDFZone> imageZones = new List<ImagePDFZone>();

			foreach (var page in image.ImagePages)
			{
				if (page.ImageAnnotations != null)
				{ 
					foreach (var item in page.ImageAnnotations.Items)
					{
						if (item.AnnotationObjectType == CyraNia.Imaging.AnnotationType.OCRZoneAnnotation)
						{
							imageZones.Add(new ImagePDFZone((ICOCRZoneAnnotation)item, page.PagePosition));
						}
					}
				}
			}

			return imageZones;
		}


		/// <summary>
		/// Texts the OCR.
		/// </summary>
		private void OCRImageText(bool includeWordsLocation)
		{
			// The checks run in order: a loaded bitmap, an existing language folder, and a
			// selection when ocrPageType is PageSelection; each failure returns before
			// imageManager is changed, and the first returns without reporting anything.
			if (!this.isBitmapLoaded())
			{
				return;
			}

			if (!Directory.Exists(this.ocrLanguagesPath))
			{
				if (this.ErrorOccurred != null)
				{
					this.ErrorOccurred(this, u.fc(-819938379),
						u.fc(-819937458), u.fc(-819937409));
				}

				this.LogError(u.fc(-819937409));
				return;
			}

			if (this.ocrPageType == ICImageOCRPageType.PageSelection && this.hasSelection == false)
			{
				if (this.ErrorOccurred != null)
				{
					this.ErrorOccurred(this, u.fc(-819938379),
						u.fc(-819937458), u.fc(-819937642));
				}

				return;
			}

			try
			{
				// The engine settings are copied to imageManager on every run, so changes to the control's
				// properties take effect at the next recognition.
				this.imageManager.OCRLanguagesPath = this.ocrLanguagesPath;
				// The language list is rebuilt on every run, so languages removed from
				// ocrLanguages do not remain in imageManager.
				this.imageManager.ImageOCRLanguages = new List<CyraNia.Shared.Common.ICImageOCRLanguages>();
				foreach (CyraNia.Shared.Common.ICImageOCRLanguages item in this.ocrLanguages)
				{
					this.imageManager.ImageOCRLanguages.Add(item);
				}

				// The cast converts between two enum types by underlying value, so their members
				// must keep matching numbers.
				this.imageManager.ImageOCRType = (CyraNia.Imaging.ICImageOCRType)this.ocrType;
				this.imageManager.OCRNumericOnly = this.ocrNumericOnly;
				this.imageManager.OCRWhiteList = this.ocrWhiteList;
				this.imageManager.OCRBlackList = this.ocrBlackList;
				this.imageManager.OCRAutoOrientation = this.ocrAutoOrientation;

				// WorkingStarted is raised only after the checks pass and the settings are copied,
				// just before recognition starts.
				if (this.WorkingStarted != null)
				{
					this.WorkingStarted(this);
				}

				switch (this.ocrPageType)
				{
					case ICImageOCRPageType.SelectedPage:
						this.imageManager.OCRImage(this.pageIndex);
						break;
					case ICImageOCRPageType.PageSelection:
						// The stored selection is in page units and each value is truncated to
						// int, so a start of 10.7,20.2 becomes 10,20.
						this.imageManager.OCRImage(this.pageIndex, new System.Drawing.Rectangle((int)selectionArgs.StartSelectionLocation.X,
							(int)selectionArgs.StartSelectionLocation.Y, (int)selectionArgs.SelectionSize.Width,
							(int)selectionArgs.SelectionSize.Height));
						break;
					case ICImageOCRPageType.AllPages:
						this.imageManager.OCRImage();
						break;
					case ICImageOCRPageType.ImageZoneOCR:
						// Zone mode reads the zones from the annotations; an empty list throws,
						// and the catch below turns that into an ErrorOccurred report.
						List<ImageOCRZone> imageZones = this.GetImageOCRZones(this.imageManager.ICImage);
						if (imageZones.Count > 0)
						{
							this.imageManager.OCRImage(imageZones);
						}
						else
						{
							throw new Exception(u.fc(-819937614));
						}

						break;
					default:
						break;
				}
			}
			catch (Exception ex)
			{
				if (this.ErrorOccurred != null)
				{
					this.ErrorOccurred(this, u.fc(-819938379),
						u.fc(-819937458), ex.Message);

					this.LogError(ex.Message);
				}
			}
		}

		/// <summary>
		/// Texts the ocr.
		/// </summary>
		private void ReadPDFImageText(bool includeWordsLocation)
		{
			try
			{
				// Unlike OCRImageText this has no loaded-bitmap or selection check and raises no
				// WorkingStarted, passes disableTextReader on to imageManager, and runs the
				// language folder check inside the try block.
				if (!Directory.Exists(this.ocrLanguagesPath))
				{
					if (this.ErrorOccurred != null)
					{
						this.ErrorOccurred(this, u.fc(-819938379),
							u.fc(-819937566), u.fc(-819937409));
					}

					this.LogError(u.fc(-819937409));
					return;
				}

				this.imageManager.OCRLanguagesPath = this.ocrLanguagesPath;
				this.imageManager.OCRNumericOnly = this.ocrNumericOnly;
				this.imageManager.OCRWhiteList = this.ocrWhiteList;
				this.imageManager.OCRBlackList = this.ocrBlackList;
				this.imageManager.OCRAutoOrientation = this.ocrAutoOrientation;

				this.imageManager.ImageOCRLanguages = new List<CyraNia.Shared.Common.ICImageOCRLanguages>();
				foreach (CyraNia.Shared.Common.ICImageOCRLanguages item in this.ocrLanguages)
				{
					this.imageManager.ImageOCRLanguages.Add(item);
				}

				this.imageManager.ImageOCRType = (CyraNia.Imaging.ICImageOCRType)this.ocrType;
				this.imageManager.DisableTextReader = this.disableTextReader;

				switch (this.ocrPageType)
				{
					case ICImageOCRPageType.AllPages:
						this.imageManager.GetPDFImageText();
						break;
					case ICImageOCRPageType.SelectedPage:
						this.imageManager.GetPDFImageText(this.pageIndex);
						break;
					case ICImageOCRPageType.PageSelection:
						this.imageManager.GetPDFImageText(this.pageIndex, new System.Drawing.Rectangle((int)selectionArgs.StartSelectionLocation.X,
							(int)selectionArgs.StartSelectionLocation.Y, (int)selectionArgs.SelectionSize.Width,
							(int)selectionArgs.SelectionSize.Height));
						break;
					default:
						// The default branch handles ImageZoneOCR and any other value not listed
						// above, extracting text from the OCR zone annotations.
						List<ImagePDFZone> imageZones = this.GetImagePDFZones(this.imageManager.ICImage);
						if (imageZones.Count > 0)
						{
							this.imageManager.GetPDFImageText(imageZones);
						}
						else
						{
							throw new Exception(u.fc(-819937614));
						}

						break;
				}
			}
			catch (Exception ex)
			{
				if (this.ErrorOccurred != null)
				{
					this.ErrorOccurred(this, u.fc(-819938379),
						u.fc(-819937458), ex.Message);

					this.LogError(ex.Message);
				}
			}
		}

		/// <summary>
		/// Toes the ic image word list.
		/// </summary>
		/// <param name="icWordList">The ic word list.</param>
		/// <returns></returns>
		private CyraNia.WPF.ImgEdit.ICImageWordList ToICImageWordList(CyraNia.Imaging.ICImageWordList icWordList)
		{
			// Converts an Imaging word list into the WPF model field by field, copying fourteen
			// word fields plus the list's text, formatted text, page index and source flag; null
			// in gives null out.
			if (icWordList != null)
			{
				CyraNia.WPF.ImgEdit.ICImageWordList imageWordList = new CyraNia.WPF.ImgEdit.ICImageWordList();
				CyraNia.WPF.ImgEdit.ICImageWordItem item = null;
				ICImage.ICImagePage imagePage = this.imageManager.ICImage.ImagePages[icWordList.PageIndex];
				foreach (CyraNia.Imaging.ICImageWordItem word in icWordList.ICImageWordItems)
				{
					item = new CyraNia.WPF.ImgEdit.ICImageWordItem();
					item.Bottom = word.Bottom;
					item.FontName = word.FontName;
					item.FontSize = word.FontSize;
					item.Left = word.Left;
					item.LineIndex = word.LineIndex;
					item.Right = word.Right;
					item.Top = word.Top;
					item.Word = word.Word;
					item.X = word.X;
					item.Y = word.Y;
					item.Width = word.Width;
					item.Height = word.Height;
					item.Confidence = word.Confidence;
					item.WordIndex = word.WordIndex;
					imageWordList.Add(item);
				}

				imageWordList.ImageText = icWordList.ImageText;
				imageWordList.ImageFormatedText = icWordList.ImageFormatedText;
				imageWordList.PageIndex = icWordList.PageIndex;
				imageWordList.IsOCRSource = icWordList.IsOCRSource;
				return imageWordList;
			}

			return null;
		}

		/// <summary>
		/// Toes the ic image word list.
		/// </summary>
		/// <param name="imageWordList">The ic word list.</param>
		/// <returns></returns>
		private CyraNia.Imaging.ICImageWordList ToImagingWordList(CyraNia.WPF.ImgEdit.ICImageWordList icWordList)
		{
			// Reverse of ToICImageWordList, copying the same fourteen word fields and the same
			// four list values, so a round trip keeps all of them; null in gives null out.
			if (icWordList != null)
			{
				CyraNia.Imaging.ICImageWordList imageWordList = new CyraNia.Imaging.ICImageWordList();
				CyraNia.Imaging.ICImageWordItem item = null;
				foreach (var word in icWordList.ICImageWordItems)
				{
					item = new CyraNia.Imaging.ICImageWordItem();
					item.Bottom = word.Bottom;
					item.FontName = word.FontName;
					item.FontSize = word.FontSize;
					item.Height = word.Height;
					item.Left = word.Left;
					item.LineIndex = word.LineIndex;
					item.Right = word.Right;
					item.Top = word.Top;
					item.Width = word.Width;
					item.Word = word.Word;
					item.X = word.X;
					item.Y = word.Y;
					item.WordIndex = word.WordIndex;
					item.Confidence = word.Confidence;
					imageWordList.Add(item);
				}

				imageWordList.ImageText = icWordList.ImageText;
				imageWordList.ImageFormatedText = icWordList.ImageFormatedText;
				imageWordList.PageIndex = icWordList.PageIndex;
				imageWordList.IsOCRSource = icWordList.IsOCRSource;
				return imageWordList;
			}

			return null;
		}

		/// <summary>
		/// Toes the ic image word item.
		/// </summary>
		/// <param name="imageWordItem">The image word item.</param>
		/// <returns></returns>
		private CyraNia.WPF.ImgEdit.ICImageWordItem ToICImageWordItem(CyraNia.Imaging.ICImageWordItem imageWordItem)
		{
			// Single-item form of the same mapping; it expects a non-null item and reads its
			// properties directly.
			CyraNia.WPF.ImgEdit.ICImageWordItem nicWordItem = new CyraNia.WPF.ImgEdit.ICImageWordItem();
			nicWordItem.Bottom = imageWordItem.Bottom;
			nicWordItem.FontName = imageWordItem.FontName;
			nicWordItem.FontSize = imageWordItem.FontSize;
			nicWordItem.Height = imageWordItem.Height;
			nicWordItem.Left = imageWordItem.Left;
			nicWordItem.LineIndex = imageWordItem.LineIndex;
			nicWordItem.Right = imageWordItem.Right;
			nicWordItem.Top = imageWordItem.Top;
			nicWordItem.Width = imageWordItem.Width;
			nicWordItem.Word = imageWordItem.Word;
			nicWordItem.X = imageWordItem.X;
			nicWordItem.Y = imageWordItem.Y;
			nicWordItem.Confidence = imageWordItem.Confidence;
			nicWordItem.WordIndex = imageWordItem.WordIndex;
			return nicWordItem;
		}

		/// <summary>
		/// Creates the outline.
		/// </summary>
		/// <param name="outline">The outline.</param>
		private void CreateOutline(List<ICImage.ICImageOutline> outline)
		{
			// Rebuilds imageOutlines from scratch on every call, so an empty or null outline
			// leaves it empty.
			this.imageOutlines.Clear();
			if (outline != null)
			{
				if (outline.Count > 0)
				{
					foreach (ICImage.ICImageOutline o in outline)
					{
						ICImage.ICImageOutline icComponentImageOutline = o;
						ICImageOutline icImageOutline = new ICImageOutline {Count = icComponentImageOutline.Count};
						// Destination page numbers are turned from 1-based into 0-based, so page 3
						// becomes 2; an entry without a destination gets page -1 and coordinates
						// 0.
						ICOutlinePage icOutlinePage = new ICOutlinePage {PageNumber = (icComponentImageOutline.DestinationPage == null) ? -1 : (icComponentImageOutline.DestinationPage.PageNumber - 1), X = (icComponentImageOutline.DestinationPage == null) ? 0 : icComponentImageOutline.DestinationPage.X, Y = (icComponentImageOutline.DestinationPage == null) ? 0 : icComponentImageOutline.DestinationPage.Y, Z = (icComponentImageOutline.DestinationPage == null) ? 0 : icComponentImageOutline.DestinationPage.Z};
						icImageOutline.DestinationPage = icOutlinePage;
						icImageOutline.Title = icComponentImageOutline.Title;
						this.imageOutlines.Add(icImageOutline);
						if (icComponentImageOutline.Count > 0)
						{
							// Children are added only when Count is above zero, and they go into
							// the new entry's Items rather than the top-level list.
							this.CreateOutline(icComponentImageOutline, icImageOutline);
						}
					}
				}
			}
		}

		/// <summary>
		/// Creates the outline.
		/// </summary>
		/// <param name="outline">The outline.</param>
		private void CreateOutline(ICImage.ICImageOutline outline, ICImageOutline icOutline)
		{
			// Walks the children depth-first in their original order, so the copied tree keeps the
			// source nesting and order; recursion depth equals the outline's nesting depth.
			foreach (var o in outline.Items)
			{
				ICOutlinePage icOutlinePage = new ICOutlinePage() { PageNumber = (o.DestinationPage == null) ? -1 : (o.DestinationPage.PageNumber - 1), X = (o.DestinationPage == null) ? 0 : o.DestinationPage.X, Y = (o.DestinationPage == null) ? 0 : o.DestinationPage.Y, Z = (o.DestinationPage == null) ? 0 : o.DestinationPage.Z };
				var icItemOutline = new ICImageOutline { Count = o.Count };
				icItemOutline.DestinationPage = icOutlinePage;
				icItemOutline.Title = o.Title;
				icOutline.Items.Add(icItemOutline);
				if (o.Count > 0)
				{
					CreateOutline(o, icItemOutline);
				}
			}
		}

		#endregion

		#region OCR text Selection

		/// <summary>
		/// Called when [mouse left button down].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
		private void OnTextSelectionMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// Resets the line and word tracking fields to -1, the value they hold when no word is
			// chosen yet.
			this.selectedLineIndex = -1;
			this.previousLineIndex = -1;
			this.firstLineIndex = -1;
			this.firstWordIndex = -1;

			if (this.wordList == null)
			{
				this.wordList = new CyraNia.WPF.ImgEdit.ICImageWordList();
			}
			else
			{
				// The field list is reused between drags and emptied here, so words from an
				// earlier selection do not carry over.
				wordList.Clear();
			}
			
			this.SelectWordsItems(this.imageManager.ICImage.ImagePages[this.pageIndex].PageWordList, -1, -1);
			this.textSelectionArgs = new SelectionEventArgs(new Point(0.0, 0.0), new Size(0.0, 0.0));
			// Stores the visible part of the view in imageArea: left and top are the scroll
			// offsets, and the width and height setters receive right and bottom edges; offset 300
			// with viewport 800 stores 1100.
			imageArea.setBaseLeft(scrollViewer.HorizontalOffset);
			imageArea.setBaseWidth(imageArea.getBaseLeft() + this.scrollViewer.ViewportWidth);
			imageArea.setBaseTop(this.scrollViewer.VerticalOffset);
			imageArea.setBaseHeight(imageArea.getBaseTop() + this.scrollViewer.ViewportHeight);
			selectionStartPoint = e.GetPosition(this.imageContainer);

			if (IsPointValidOnView(selectionStartPoint))
			{
				// Positions are divided by the zoom factor displayResolution so the selection is stored in page
				// units; at zoom 2 a press at 200,100 starts at 100,50.
				textSelectionArgs.StartSelectionLocation = new Point(selectionStartPoint.X / displayResolution, selectionStartPoint.Y / displayResolution);
				// Capturing the mouse keeps move and release events coming when the pointer leaves
				// the control; mouseIsDown is set only for a valid start, so the move and up
				// handlers ignore drags that began outside the view.
				this.CaptureMouse();
				this.mouseIsDown = true;
			}
		}

		/// <summary>
		/// Called when [mouse move].
		/// </summary>
		/// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs"/> instance containing the event data.</param>
		private void OnTextSelectionMouseMove(MouseEventArgs e)
		{
			Point pos = e.GetPosition(this.imageContainer);
			if (this.mouseIsDown && IsPointValidOnView(pos))
			{
				// Taking the minimum corner and absolute size handles drags in any direction:
				// start 200,100, pointer 120,160 and zoom 2 give location 60,50 and size 40,30.
				Size sz = new Size(Math.Abs(selectionStartPoint.X - pos.X) / displayResolution, Math.Abs(selectionStartPoint.Y - pos.Y) / displayResolution);
				Point sp = new Point(Math.Min(selectionStartPoint.X, pos.X) / displayResolution, Math.Min(selectionStartPoint.Y, pos.Y) / displayResolution);

				// The press handler creates textSelectionArgs, so this branch only covers moves
				// that arrive without it.
				if (this.textSelectionArgs == null)
				{
					this.textSelectionArgs = new SelectionEventArgs(sp, sz);
				}
				else
				{
					this.textSelectionArgs.SelectionSize = sz;
					this.textSelectionArgs.StartSelectionLocation = sp;
				}

				// Each move reruns word selection on the current page's word list with the current
				// rectangle.
				this.OCRSelectWordItems(this.imageManager.ICImage.ImagePages[this.pageIndex].PageWordList, this.textSelectionArgs);
			}
		}

		/// <summary>
		/// Called when [mouse up].
		/// </summary>
		/// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
		private void OnTextSelectionMouseUp(MouseButtonEventArgs e)
		{
			// Text is built only when words are selected and a TextSelectionCompleted handler is
			// attached; words are ordered by WordIndex before joining.
			if (this.mouseIsDown)
			{ 
				// This local list shadows the field and holds the same word item objects as the
				// field's list.
				CyraNia.WPF.ImgEdit.ICImageWordList wordList = null;
				if (this.wordList != null)
				{
					if (this.wordList.Count > 0)
					{
						if (TextSelectionCompleted != null)
						{
							IOrderedEnumerable<CyraNia.WPF.ImgEdit.ICImageWordItem> items = this.wordList.ICImageWordItems.OrderBy(i => i.WordIndex);
							wordList = new CyraNia.WPF.ImgEdit.ICImageWordList();
							int lineIndex = 0;
							foreach (var item in items)
							{

								if (item.LineIndex != lineIndex)
								{
									lineIndex = item.LineIndex;
									if (!string.IsNullOrEmpty(wordList.ImageFormatedText))
									{
										wordList.ImageFormatedText += u.fc(-819937776);
									}
								}

								wordList.ImageFormatedText += "" + item.Word + u.fc(-819937785);
								wordList.Add(item);
							}

							// The plain text is set equal to the formatted text, so both carry the
							// separators.
							wordList.ImageText = wordList.ImageFormatedText;
							TextSelectionCompleted(this, wordList);
						}
					}
				}

				// Capture is released and the flag cleared whether or not the event was raised.
				this.ReleaseMouseCapture();

				this.mouseIsDown = false;
			}
		}

		#endregion OCR text Selection
	}
}
