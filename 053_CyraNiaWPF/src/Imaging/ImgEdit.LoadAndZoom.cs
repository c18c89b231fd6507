using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

using CyraNia.Environment;
using CyraNia.WPF.ImgEdit;
using CyraNia.WPF.Utilities;
using WindowsForms = System.Windows.Forms;

namespace CyraNia.WPF.Imaging
{
	public partial class ImgEdit : Control, IDisposable
	{
		#region OCR

		/// <summary>
		/// Analyst the image page or selected area for OCR (Deprecated).
		/// </summary>
		private void OCRSelectedPage()
		{
			// OCR runs only when the page has not been processed yet. For a finished page, the
			// cursor just switches to IBeam so the user can select text.
			if (isBitmapLoaded())
			{
				if (imageManager.ICImage.ImagePages[pageIndex].IsOCRPageCompleted == false)
				{
					ocrInProgress = true;

					// The OCR folder under the application base directory is the default, used
					// only when ocrLanguagesPath has not been set.
					string ocrPath = System.AppDomain.CurrentDomain.BaseDirectory + "\\OCR\\";
					if (string.IsNullOrEmpty(ocrLanguagesPath))
						ocrLanguagesPath = ocrPath;
					ocrPageType = ICImageOCRPageType.SelectedPage;
					// PDF documents use the document-level OCR path, and every other format uses
					// the image path.
					if (imageManager.ImageFileFormat != CyraNia.Shared.Common.ICImageFormat.PDF)
						OCRImageText(true);
					else
						ReadPDFImageText(true);
				}
				else
					Cursor = System.Windows.Input.Cursors.IBeam;
			}
		}

		/// <summary>
		/// Constract the word selection word list.
		/// </summary>
		/// <param name="ICWordList"></param>
		/// <param name="e"></param>
		private void OCRSelectWordItems(CyraNia.Imaging.ICImageWordList ICWordList, SelectionEventArgs e)
		{
			if (ICWordList == null)
				return;
			CyraNia.Imaging.ICImageWordItem firstItem = null;
			Rect firstRect = new Rect();
			double XResolution = imageManager.ICImage.ImagePages[ICWordList.PageIndex].ImagePageProperties.XResolution;
			double YResolution = imageManager.ICImage.ImagePages[ICWordList.PageIndex].ImagePageProperties.YResolution;
			// When the page resolution and dpiSize share the same integer part, the truncated dpiSize is
			// used instead. For example, with dpiSize 300.0 and XResolution 300.4, the value becomes
			// 300. Otherwise the page's own resolution is kept.
			XResolution = ((int)dpiSize != (int)XResolution) ? XResolution : (int)dpiSize;
			YResolution = ((int)dpiSize != (int)YResolution) ? YResolution : (int)dpiSize;
			foreach (CyraNia.Imaging.ICImageWordItem item in ICWordList)
			{
				firstItem = item;
				// Each word box is padded by 2 pixels in width and height so that the hit test
				// below also accepts points on the word's edge.
				firstRect = new Rect(firstItem.X, firstItem.Y, firstItem.Width + 2, firstItem.Height + 2);
				//Check if the OCR returned result is converted from other file type (DPI 72)
				if (!ICWordList.IsOCRSource)
				{
					// Coordinates from a converted source are in 72 DPI units and are scaled to
					// page pixels. For example, at 300 DPI, X 100 becomes 100 * 300 / 72 = 416.67.
					// The cast truncates only the resolution, so the division stays in double.
					firstRect.X = firstRect.X * (int)XResolution / 72;
					firstRect.Y = firstRect.Y * (int)YResolution / 72;
					firstRect.Width = firstRect.Width * (int)XResolution / 72;
					firstRect.Height = firstRect.Height * (int)YResolution / 72;
				}
				else
					firstRect.Width = firstRect.Width + 2;
				// The hit point is the end of the drag, which is the start location plus the
				// selection size, rounded to whole pixels.
				int selectionX = Convert.ToInt32(e.StartSelectionLocation.X + e.SelectionSize.Width);
				int selectionY = Convert.ToInt32(e.StartSelectionLocation.Y + e.SelectionSize.Height);
				// A word is only considered when the drag end lies vertically inside its padded
				// box.
				if ((selectionY >= firstRect.Y) && (selectionY <= firstRect.Y + firstRect.Height))
				{
					// A value of -1 in selectedLineIndex means no line has been touched yet in this selection.
					// The first hit line becomes the anchor in firstLineIndex, and later calls compare against
					// that anchor.
					if (selectedLineIndex == -1)
					{
						//Get the selection start line index
						previousLineIndex = firstItem.LineIndex;
						selectedLineIndex = previousLineIndex;
						firstLineIndex = selectedLineIndex;
					}
					if ((selectionX >= firstRect.X) && (selectionX <= firstRect.X + firstRect.Width))
					{
						// firstWordIndex keeps the first word index hit and is set only once per selection.
						if (firstWordIndex == -1)
							firstWordIndex = firstItem.WordIndex;
						//Reselect the word(s)
						if (firstItem.IsSelected && (selectedLineIndex == firstItem.LineIndex))
							this.SelectWordsItems(ICWordList, firstItem.LineIndex, firstItem.WordIndex);
						//Select word item based on line index
						this.SelectWordsItems(ICWordList, firstItem.LineIndex, firstItem.LineIndex, selectionX);
					}
					// When the drag moves to another line, the previous and new line indices are
					// passed on together. The method then returns, so the remaining words in the
					// list are not examined in this call.
					if (selectedLineIndex != firstItem.LineIndex)
					{
						previousLineIndex = selectedLineIndex;
						selectedLineIndex = firstItem.LineIndex;
						//Select word item based on line index and 
						//Balance the correct inline words which will reselected on the next selection maneuver
						this.SelectWordsItems(ICWordList, previousLineIndex, selectedLineIndex, selectionX);
						return;
					}
				}
			}
		}

		/// <summary>
		/// Select a word based on its line and word indices
		/// </summary>
		/// <param name="ICWordList"></param>
		/// <param name="LineIndex"></param>
		/// <param name="WordIndex"></param>
		private void SelectWordsItems(CyraNia.Imaging.ICImageWordList ICWordList, int LineIndex, int WordIndex)
		{
			if (ICWordList == null || ICWordList.ICImageWordItems == null)
				return;
			// Only words that match both the line index and the word index are cleared. An empty
			// match leaves everything unchanged.
			var selectedItem = from word in ICWordList.ICImageWordItems
							   where (word.LineIndex == LineIndex) && (word.WordIndex == WordIndex)
							   select word;
			if (selectedItem != null && selectedItem.Count() > 0)
			{
				foreach (CyraNia.Imaging.ICImageWordItem item in selectedItem)
				{
					if (item.IsSelected)
					{
						// Reomve old shape      
						animator.Remove(item.Tag as ImageRectangle);
						item.Tag = null;
						item.IsSelected = false;
						// Entries in wordList are matched by geometry, not by reference, because wordList
						// holds converted copies. Only the first match is removed, so duplicate
						// boxes leave further copies in place.
						var selectedWordItemInSelection = from selectedword in wordList.ICImageWordItems
														  where (selectedword.X == item.X) && (selectedword.Y == item.Y) && (selectedword.Width == item.Width) && (selectedword.Height == item.Height)
														  select selectedword;
						if (selectedWordItemInSelection != null && selectedWordItemInSelection.Count() > 0)
							wordList.ICImageWordItems.Remove(selectedWordItemInSelection.First());
					}
				}
			}
		}

		/// <summary>
		/// Select the words based on their indices
		/// </summary>
		/// <param name="ICWordList"></param>
		/// <param name="SelectedWordLine"></param>
		/// <param name="compareWordLine"></param>
		/// <param name="compareXPosition"></param>
		private void SelectWordsItems(CyraNia.Imaging.ICImageWordList ICWordList, int SelectedWordLine, int compareWordLine, int compareXPosition)
		{
			if (ICWordList == null || ICWordList.ICImageWordItems == null)
				return;
			// The same resolution rule as in OCRSelectWordsItems applies here, so the boxes drawn
			// agree with the hit test.
			double XResolution = imageManager.ICImage.ImagePages[ICWordList.PageIndex].ImagePageProperties.XResolution;
			double YResolution = imageManager.ICImage.ImagePages[ICWordList.PageIndex].ImagePageProperties.YResolution;
			XResolution = ((int)dpiSize != (int)XResolution) ? XResolution : (int)dpiSize;
			YResolution = ((int)dpiSize != (int)YResolution) ? YResolution : (int)dpiSize;
			//Left mouse down
			if ((compareWordLine >= firstLineIndex) && (SelectedWordLine < compareWordLine))
			{
				// Words that are already selected are skipped, so repeated calls during a drag
				// never draw a second shape for the same word.
				var addSelectWordsItems = from word in ICWordList.ICImageWordItems
										  where (word.LineIndex == SelectedWordLine) && ((word.WordIndex >= compareWordLine))
										  select word;
				if (addSelectWordsItems != null)
				{
					foreach (CyraNia.Imaging.ICImageWordItem LineItem in addSelectWordsItems)
					{
						if (LineItem.IsSelected == false)
						{
							Rect LineRect = new Rect(LineItem.X, LineItem.Y, LineItem.Width + 2, LineItem.Height + 2);
							//Check if the OCR returned result is converted from other file type (DPI 72)
							if (!ICWordList.IsOCRSource)
							{
								LineRect.X = LineRect.X * (int)XResolution / 72;
								LineRect.Y = LineRect.Y * (int)YResolution / 72;
								LineRect.Width = LineRect.Width * (int)XResolution / 72;
								LineRect.Height = LineRect.Height * (int)YResolution / 72;
							}
							else
								LineRect.Width = LineRect.Width + 2;
							//Adding selection shape to shape array (this list contains all the words of a results of the OCR process)
							DrawSelectionRectangle(pageIndex, LineRect, LineItem);
							LineItem.IsSelected = true;
						}
					}
				}
			}
			//Left mouse up
			if (compareWordLine >= firstLineIndex)
			{
				var addSelectWordsItems = from word in ICWordList.ICImageWordItems
										  where (word.LineIndex == SelectedWordLine)
										  select word;
				if (addSelectWordsItems != null)
				{
					foreach (CyraNia.Imaging.ICImageWordItem LineItem in addSelectWordsItems)
					{
						Rect LineRect = new Rect(LineItem.X, LineItem.Y, LineItem.Width + 2, LineItem.Height + 2);
						//Check if the OCR returned result is converted from other file type (DPI 72)
						if (!ICWordList.IsOCRSource)
						{
							LineRect.X = LineRect.X * (int)XResolution / 72;
							LineRect.Y = LineRect.Y * (int)YResolution / 72;
							LineRect.Width = LineRect.Width * (int)XResolution / 72;
							LineRect.Height = LineRect.Height * (int)YResolution / 72;
						}
						else
							LineRect.Width = LineRect.Width + 2;
						// Within the line, words that start left of the drag position are selected
						// and words to the right are deselected. This lets shrinking the drag undo
						// earlier selections.
						if ((LineRect.X) <= compareXPosition)
						{
							if (LineItem.IsSelected == false)
							{
								DrawSelectionRectangle(pageIndex, LineRect, LineItem);
								LineItem.IsSelected = true;
							}
						}
						else
						{
							if (LineItem.IsSelected)
							{
								//Reomve the shape    
								animator.Remove(LineItem.Tag as ImageRectangle);
								LineItem.Tag = null;
								LineItem.IsSelected = false;
								var selectedWordItemInSelection = from selectedword in wordList.ICImageWordItems
																  where (selectedword.X == LineItem.X) && (selectedword.Y == LineItem.Y) && (selectedword.Width == LineItem.Width) && (selectedword.Height == LineItem.Height)
																  select selectedword;
								if (selectedWordItemInSelection.Count() > 0)
									wordList.ICImageWordItems.Remove(selectedWordItemInSelection.First());
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Draw the selection rectangle model.
		/// </summary>
		/// <param name="PageIndex"></param>
		/// <param name="OCRRectangle"></param>
		/// <param name="OCRItem"></param>
		private void DrawSelectionRectangle(int PageIndex, Rect OCRRectangle, CyraNia.Imaging.ICImageWordItem OCRItem)
		{
			if (wordList == null)
			{
				// The list of selected words is created on first use and keeps growing until words
				// are removed from it.
				wordList = new CyraNia.WPF.ImgEdit.ICImageWordList();
			}

			wordList.Add(ToICImageWordItem(OCRItem));

			ImageRectangle selectionRectangle = new ImageRectangle();
			selectionRectangle.ShapeObject.Width = OCRRectangle.Width;
			selectionRectangle.ShapeObject.Height = OCRRectangle.Height;
			selectionRectangle.ShapeObject.X = OCRRectangle.X;
			selectionRectangle.ShapeObject.Y = OCRRectangle.Y;
			// An alpha of 128 makes the highlight half transparent, so the word underneath stays
			// readable.
			selectionRectangle.ShapeObject.BackAlpha = 128;
			selectionRectangle.ShapeObject.FillColor = SearchHighlightColor;
			selectionRectangle.ShapeObject.Visible = true;
			selectionRectangle.ShapeObject.SelectStroke = 1;
			selectionRectangle.ShapeObject.SelectColor = SearchHighlightColor;
			//Save the added selection rectangle to the selected ocr item
			OCRItem.Tag = selectionRectangle;

			// Add  selection rectangle to history
			animator.Add(selectionRectangle);
		}

		/// <summary>
		/// Clear the selected words references.
		/// </summary>
		private void ClearSelectionList()
		{
			if (isBitmapLoaded())
			{
				try
				{
					// Clearing is recorded as a history action rather than done directly. A
					// failure is reported only when a message handler is attached.
					animator.Add(ImageHistoryAction.ClearSelection);
				}
				catch (System.Exception e)
				{
					if (ErrorOccurred != null)
					{
						ErrorOccurred(this, LocalizedResources.ClearSelectionErrorMessage,
							LocalizedResources.ClearSelectionErrorHeader,
							e.Message);
					}
				}
			}
		}

		#endregion

		#region Data access & closing

		/// <summary>
		/// Sets the data access object of the image manager based on the database type.
		/// </summary>
		/// <param name="dataSettings">The data settings object</param>
		/// <returns>True if the database type is supported</returns>
		private bool SetDataAccess(IDataAccess dataSettings)
		{
			// A null settings object or an unsupported database type returns false and leaves
			// imageManager.DataSettings unchanged.
			if (dataSettings != null)
			{
				switch (dataSettings.DatabaseType)
				{
					case ICImageDataAccessType.MSSQL:
						imageManager.DataSettings = new CyraNia.Shared.ImgEdit.ICMSSQLDataAccess(dataSettings);
						return true;
					case ICImageDataAccessType.MySQL:
						imageManager.DataSettings = new CyraNia.Shared.ImgEdit.ICMySQLDataAccess(dataSettings);
						return true;
					case ICImageDataAccessType.SQLite:
						imageManager.DataSettings = new CyraNia.Shared.ImgEdit.ICSQLiteDataAccess(dataSettings);
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Closes the displayed image and resets the control states.
		/// </summary>
		private void CloseCurrentImage()
		{
			try
			{
				// The FTP settings are reset to a fresh empty object rather than null, so imageManager
				// always holds a settings instance.
				ftpSettings = new ICFTPSettings();
				imageManager.FTPSettings = new CyraNia.Shared.ImgEdit.ICFTPSettings(ftpSettings);
				dataAccess = null;
				if (isBitmapLoaded())
					imageManager.Close();
				// The page, count and fit states are reset after imageManager is closed, so the view does
				// not render a stale page.
				DisplayImage();
				selectionReset = false;
				pageCount = 0;
				pageIndex = 0;
				imageFit = ICImageFit.BestFit;
				pageMetadata = null;
				pageProperties = null;
				pagePaperSize = null;
				pagesToRender = false;
				ClearImagePreferences(true);
				// The collection runs, then pending finalizers complete, then a second collection
				// reclaims the objects those finalizers released. This lets large image buffers be
				// freed before the next load.
				System.GC.Collect(3);
				System.GC.WaitForPendingFinalizers();
				System.GC.Collect(3);
				// The close notification is raised only after the states are reset and memory has
				// been collected.
				if (imageClosedHandler != null)
					imageClosedHandler(this);
			}
			catch (System.Exception e)
			{
				if (ErrorOccurred != null)
				{
					ErrorOccurred(this, LocalizedResources.CloseImageErrorMessage,
						LocalizedResources.CloseImageErrorHeader,
						e.Message);
					// Errors are logged only when a message handler is attached.
					LogError(e.Message);
				}
			}
		}

		#endregion

		#region Create new image

		/// <summary>
		/// Create a new image from a standard predefined format such as A4 paper.
		/// </summary>
		/// <param name="ImageTemplate">ImageTemplate such as, A4, Letter and so on. Passing Custom will just set the DPIs.</param>
		/// <param name="DPISize">DPI (s) for the new standard image</param>
		/// <param name="BackColor">Background color of the new image</param>
		public void NewImage(ICImageSizeTemplate ImageTemplate, ICImageDPISize DPISize, Color BackColor)
		{
			// A new image always replaces the current one, which is closed first.
			if (isBitmapLoaded())
				CloseCurrentImage();
			try
			{
				//Convert to drawing color
				System.Drawing.Color backColor = System.Drawing.Color.FromArgb(BackColor.A, BackColor.R, BackColor.G, BackColor.B);
				imageManager.CreateNewImage((CyraNia.Shared.Common.ICImageSizeTemplate)ImageTemplate, (CyraNia.Imaging.ICImageDPISize)DPISize, backColor);
			}
			catch (System.Exception e)
			{
				if (ErrorOccurred != null)
				{
					ErrorOccurred(this, LocalizedResources.ImageCreationError,
						LocalizedResources.NewImageErrorHeader,
						e.Message);
					LogError(e.Message);
				}
			}
		}

		/// <summary>
		/// Create a new image from provided pixel-based width and height.
		/// </summary>
		/// <param name="PixelWidth">The pixel-based's width of the new image</param>
		/// <param name="PixelHeight">The pixel-based's height of the new image</param>
		/// <param name="DPISize">DPI (s) for the new standard image</param>
		/// <param name="BackColor">Background color of the new image</param>
		public void NewImage(int PixelWidth, int PixelHeight, ICImageDPISize DPISize, Color BackColor)
		{
			if (isBitmapLoaded())
				CloseCurrentImage();
			try
			{
				//Convert to drawing color
				System.Drawing.Color backColor = System.Drawing.Color.FromArgb(BackColor.A, BackColor.R, BackColor.G, BackColor.B);
				imageManager.CreateNewImage(PixelWidth, PixelHeight, (CyraNia.Imaging.ICImageDPISize)DPISize, backColor);
			}
			catch (System.Exception e)
			{
				if (ErrorOccurred != null)
				{
					ErrorOccurred(this, LocalizedResources.ImageCreationError,
						LocalizedResources.NewImageErrorHeader,
						e.Message);
					LogError(e.Message);
				}
			}
		}

		/// <summary>
		/// Create a new page in the image from a standard predefined format such as A4 paper.
		/// </summary>
		/// <param name="ImageTemplate">ImageTemplate such as, A4, Letter and so on. Passing Custom will just set the DPIs.</param>
		/// <param name="DPISize">DPI (s) for the new standard image</param>
		/// <param name="BackColor">Background color of the new image</param>
		public void NewImagePage(ICImageSizeTemplate ImageTemplate, ICImageDPISize DPISize, Color BackColor)
		{
			// A new page is added only when an image is already loaded. Otherwise the call does
			// nothing.
			if (isBitmapLoaded())
			{
				try
				{
					//Convert to drawing color
					System.Drawing.Color backColor = System.Drawing.Color.FromArgb(BackColor.A, BackColor.R, BackColor.G, BackColor.B);
					imageManager.CreateNewImagePage((CyraNia.Shared.Common.ICImageSizeTemplate)ImageTemplate, (CyraNia.Imaging.ICImageDPISize)DPISize, backColor);
				}
				catch (System.Exception e)
				{
					if (ErrorOccurred != null)
					{
						ErrorOccurred(this, LocalizedResources.ImageCreationError,
							LocalizedResources.NewImageErrorHeader,
							e.Message);
						LogError(e.Message);
					}
				}
			}
		}

		/// <summary>
		/// Create a new page in the image from a provided pixel-based width and height.
		/// </summary>
		/// <param name="PixelWidth">The pixel-based's width of the new image</param>
		/// <param name="PixelHeight">The pixel-based's height of the new image</param>
		/// <param name="DPISize">DPI (s) for the new standard image</param>
		/// <param name="BackColor">Background color of the new image</param>
		public void NewImagePage(int PixelWidth, int PixelHeight, ICImageDPISize DPISize, Color BackColor)
		{
			if (isBitmapLoaded())
			{
				try
				{
					//Convert to drawing color
					System.Drawing.Color backColor = System.Drawing.Color.FromArgb(BackColor.A, BackColor.R, BackColor.G, BackColor.B);
					imageManager.CreateNewImagePage(PixelWidth, PixelHeight, (CyraNia.Imaging.ICImageDPISize)DPISize, backColor);
				}
				catch (System.Exception e)
				{
					if (ErrorOccurred != null)
					{
						ErrorOccurred(this, LocalizedResources.ImageCreationError,
							LocalizedResources.NewImageErrorHeader,
							e.Message);
						LogError(e.Message);
					}
				}
			}
		}

		#endregion

		#region Loading, Resolution, Pages & Zooming

		/// <summary>
		/// Load a stream of the image file stream.
		/// (This method is deprecated and it may be removed in future releases. Please use Load method instead).
		/// </summary>
		[Obsolete("The method is deprecated and it will be removed in a future version. Please use the Load method instead.")]
		public void Display()
		{
			this.Load();
		}

		/// <summary>
		/// Load a stream of the image file stream.
		/// </summary>
		public void Load()
		{
			if (isBitmapLoaded())
				CloseCurrentImage();
			try
			{
				this.UIThreadBeginInvoke(new Action(ClearImgEditProperties));
				// All options are copied to imageManager before LoadImage, because loading reads them at
				// that point.
				imageManager.ImageFilePath = ImageFilePath; //Set the image by file
				imageManager.ImageLoadOptions = CyraNia.Imaging.ICImageLoadPageOptions.WPF; //Set the load page by all pages option only.
				imageManager.PDFViewDPISize = (CyraNia.Imaging.ICImageDPISize)dpiSize;
				imageManager.PDFSecurity = new CyraNia.Shared.ImgEdit.ICPDFSecurity(pdfSecurity);
				imageManager.EnableChangesStorage = enableChangesStorage;
				imageManager.MaxChangesStorage = maxChangesStorage;
				this.imageManager.LoadImage();
			}
			catch (System.Exception e)
			{
				if (ErrorOccurred != null)
				{
					ErrorOccurred(this, LocalizedResources.ErrorDisplayingImage,
						LocalizedResources.LicenseErrorHeader,
						e.Message);
					LogError(e.Message);
				}
			}
		}

		/// <summary>
		/// Load image from file stream.
		/// (This method is deprecated and it may be removed in future releases. Please use Load method instead).
		/// </summary>
		[Obsolete("The method is deprecated and it will be removed in a future version. Please use the Load method instead.")]
		public void Display(FileStream ImageFileStream)
		{
			Load(ImageFileStream);
		}

		/// <summary>
		/// Load a fil stream to the image.
		/// </summary>
		/// <param name="ImageFileStream">The image file stream</param>
		public void Load(FileStream ImageFileStream)
		{
			if (isBitmapLoaded())
				CloseCurrentImage();
			try
			{
				// The page index and page count are reset before loading, so events raised during
				// the load see page 0.
				pageIndex = 0;
				pageCount = 0;
				this.UIThreadBeginInvoke(new Action(ClearImgEditProperties));
				BinaryReader reader = new BinaryReader(ImageFileStream);
				// The whole stream is read from its start, measured by its length, so the file
				// must be smaller than 2 GB. The caller's stream is closed and disposed here and
				// cannot be reused.
				byte[] Data = reader.ReadBytes((int)ImageFileStream.Length);
				reader.Close();
				ImageFileStream.Close();
				ImageFileStream.Dispose();
				ImageFileStream = null;
				// The byte overload runs Validate and CloseCurrentImage once more before loading.
				Load(Data);
			}
			catch (System.Exception e)
			{
				if (ErrorOccurred != null)
				{
					ErrorOccurred(this, LocalizedResources.ErrorDisplayingImage,
						LocalizedResources.NullReference_Label,
						e.Message);
					LogError(e.Message);
				}
			}
		}

		/// <summary>
		/// Load a binary stream to the image.
		/// (This method is deprecated and it may be removed in future releases. Please use Load method instead).
		/// </summary>
		/// <param name="ImageSource">The image source in binary format</param>
		[Obsolete("The method is deprecated and it will be removed in a future version. Please use the Load method instead.")]
		public void Display(byte[] ImageSource)
		{
			Load(ImageSource);
		}

		/// <summary>
		/// Load a binary stream to the image.
		/// </summary>
		/// <param name="ImageSource">The image source in binary format</param>
		public void Load(byte[] ImageSource)
		{
			if (isBitmapLoaded())
				CloseCurrentImage();
			try
			{
				pageIndex = 0;
				pageCount = 0;
				this.UIThreadBeginInvoke(new Action(ClearImgEditProperties));
				imageManager.ImageFilePath = ImageFilePath; //Set the image by file
				imageManager.ImageLoadOptions = CyraNia.Imaging.ICImageLoadPageOptions.WPF; //Set the load page by all pages option only.
				imageManager.PDFViewDPISize = (CyraNia.Imaging.ICImageDPISize)dpiSize;
				imageManager.PDFSecurity = new CyraNia.Shared.ImgEdit.ICPDFSecurity(pdfSecurity);
				imageManager.EnableChangesStorage = enableChangesStorage;
				imageManager.MaxChangesStorage = maxChangesStorage;
				imageManager.LoadImage(ImageSource);
			}
			catch (System.Exception e)
			{
				if (ErrorOccurred != null)
				{
					ErrorOccurred(this, LocalizedResources.ErrorDisplayingImage,
						LocalizedResources.LicenseErrorHeader,
						e.Message);
					LogError(e.Message);
				}
			}
		}

		/// <summary>
		/// Load a binary stream to the control from a file over the network.
		/// (This method is deprecated and it may be removed in future releases. Please use Load method instead).
		/// </summary>
		/// <param name="ImageUri">The image file URI</param>
		[Obsolete("The method is deprecated and it will be removed in a future version. Please use the Load method instead.")]
		public void Display(System.Uri ImageUri)
		{
			Load(ImageUri);
		}

		/// <summary>
		/// Load a binary stream to the control from a file over the network.
		/// </summary>
		/// <param name="ImageUri">The image file URI</param>
		public void Load(System.Uri ImageUri)
		{
			if (isBitmapLoaded())
				CloseCurrentImage();
			try
			{
				pageIndex = 0;
				pageCount = 0;
				this.UIThreadBeginInvoke(new Action(ClearImgEditProperties));
				imageManager.ImageFilePath = ImageFilePath; //Set the image by file
				imageManager.ImageLoadOptions = CyraNia.Imaging.ICImageLoadPageOptions.WPF; //Set the load page by all pages option only.
				imageManager.PDFViewDPISize = (CyraNia.Imaging.ICImageDPISize)dpiSize;
				imageManager.PDFSecurity = new CyraNia.Shared.ImgEdit.ICPDFSecurity(pdfSecurity);
				imageManager.EnableChangesStorage = enableChangesStorage;
				imageManager.MaxChangesStorage = maxChangesStorage;
				// false loads synchronously. LoadAsync passes true for the same call.
				imageManager.LoadImage(ImageUri, false);
			}
			catch (System.Exception e)
			{
				if (ErrorOccurred != null)
				{
					ErrorOccurred(this, LocalizedResources.ErrorDisplayingImage,
						LocalizedResources.LicenseErrorHeader,
						e.Message);
				}
			}
		}

		/// <summary>
		/// Load a file asynchronously from the network.
		/// </summary>
		/// <param name="ImageUri">The image file URI</param>
		public void LoadAsync(System.Uri ImageUri)
		{
			if (isBitmapLoaded())
				CloseCurrentImage();
			try
			{
				pageIndex = 0;
				pageCount = 0;
				this.UIThreadBeginInvoke(new Action(ClearImgEditProperties));
				imageManager.ImageFilePath = ImageFilePath; //Set the image by file
				imageManager.ImageLoadOptions = CyraNia.Imaging.ICImageLoadPageOptions.WPF; //Set the load page by all pages option only.
				imageManager.PDFViewDPISize = (CyraNia.Imaging.ICImageDPISize)dpiSize;
				imageManager.PDFSecurity = new CyraNia.Shared.ImgEdit.ICPDFSecurity(pdfSecurity);
				imageManager.EnableChangesStorage = enableChangesStorage;
				imageManager.MaxChangesStorage = maxChangesStorage;
				imageManager.LoadImage(ImageUri, true);
			}
			catch (System.Exception e)
			{
				if (ErrorOccurred != null)
				{
					ErrorOccurred(this, LocalizedResources.ErrorDisplayingImage,
						LocalizedResources.LicenseErrorHeader,
						e.Message);
				}
			}
		}

		/// <summary>
		/// Load a FTP file from a FTP server.
		/// (This method is deprecated and it may be removed in future releases. Please use Load method instead).
		/// </summary>
		/// <param name="ftpSettings">The FTP settings</param>
		[Obsolete("The method is deprecated and it will be removed in a future version. Please use the Load method instead.")]
		public void Display(ICFTPSettings ftpSettings)
		{
			Load(ftpSettings);
		}

		/// <summary>
		/// Load a FTP file from a FTP server.
		/// </summary>
		/// <param name="ftpSettings">The FTP settings</param>
		public void Load(ICFTPSettings ftpSettings)
		{
			if (isBitmapLoaded())
				CloseCurrentImage();
			try
			{
				this.ftpSettings = ftpSettings;
				imageManager.FTPSettings = new CyraNia.Shared.ImgEdit.ICFTPSettings(ftpSettings);
				// The output type is set to FTP, so later saves go back to the same server.
				this.SaveOutputType = ICImageOutputType.FTP;
				pageIndex = 0;
				pageCount = 0;
				this.UIThreadBeginInvoke(new Action(ClearImgEditProperties));
				imageManager.ImageLoadOptions = CyraNia.Imaging.ICImageLoadPageOptions.WPF; //Set the load page by all pages option only.
				imageManager.PDFViewDPISize = (CyraNia.Imaging.ICImageDPISize)dpiSize;
				imageManager.PDFSecurity = new CyraNia.Shared.ImgEdit.ICPDFSecurity(pdfSecurity);
				imageManager.EnableChangesStorage = enableChangesStorage;
				imageManager.MaxChangesStorage = maxChangesStorage;
				imageManager.LoadImage(imageManager.FTPSettings);
			}
			catch (System.Exception e)
			{
				if (ErrorOccurred != null)
				{
					ErrorOccurred(this, LocalizedResources.ErrorDisplayingImage,
						LocalizedResources.LicenseErrorHeader,
						e.Message);
				}
			}
		}

		/// <summary>
		/// Load an image from a storage service
		/// (This method is deprecated and it may be removed in future releases. Please use Load method instead).
		/// </summary>
		/// <param name="dataSettings">The data settings object includes the connection string, table name and query string</param>
		[Obsolete("The method is deprecated and it will be removed in a future version. Please use the Load method instead.")]
		public void Display(IDataAccess dataSettings)
		{
			Load(dataSettings);
		}

		/// <summary>
		/// Load an image from a storage service
		/// </summary>
		/// <param name="dataSettings">The data settings object includes the connection string, table name and query string</param>
		public void Load(IDataAccess dataSettings)
		{
			if (isBitmapLoaded())
				CloseCurrentImage();
			try
			{
				dataAccess = dataSettings;
				// An unsupported database type is raised as an exception, so it is reported
				// through the same handler as load errors.
				if (SetDataAccess(dataSettings) == false)
					throw new Exception(LocalizedResources.DatabaseTypeNotValid);
				this.SaveOutputType = ICImageOutputType.Database;
				pageIndex = 0;
				pageCount = 0;
				imageManager.ImageLoadOptions = CyraNia.Imaging.ICImageLoadPageOptions.WPF; //Set the load page by all pages option only.
				imageManager.PDFViewDPISize = (CyraNia.Imaging.ICImageDPISize)dpiSize;
				imageManager.PDFSecurity = new CyraNia.Shared.ImgEdit.ICPDFSecurity(pdfSecurity);
				imageManager.EnableChangesStorage = enableChangesStorage;
				imageManager.MaxChangesStorage = maxChangesStorage;
				imageManager.LoadImage(imageManager.DataSettings);
			}
			catch (System.Exception e)
			{
				if (ErrorOccurred != null)
				{
					ErrorOccurred(this, LocalizedResources.ErrorDisplayingImage,
						LocalizedResources.LicenseErrorHeader,
						e.Message);
				}
			}
		}

		/// <summary>
		/// Allows to refresh the control and enforce the view to render the image.
		/// </summary>
		/// <param name="Repaint">Repaints the control or not</param>
		public void ImgEditRefresh(bool Repaint)
		{
			if (isBitmapLoaded())
			{
				try
				{
					//Repaint = true  The image is repainted
					//Repaint = false The page choser is only refreshed
					if (Repaint)
						this.UIThreadBeginInvoke(new Action(DisplayImage)); //Call the main repaint
					else
						pageCount = imageManager.ICImage.ImagePagesCount; //Refresh the number of pages only
				}
				catch (System.Exception e)
				{
					if (ErrorOccurred != null)
					{
						ErrorOccurred(this, LocalizedResources.RefreshViewErrorMessage,
							LocalizedResources.LicenseErrorHeader,
							e.Message);
						LogError(e.Message);
					}
				}
			}
		}

		/// <summary>
		/// Use this method to fit the images with different ways, e.g. Width, Height and BestFit
		/// </summary>
		private void ResetImageSelection()
		{
			// selectionReset is set before the states are reset, and the stored fit mode is then applied
			// again.
			selectionReset = true;
			ClearImagePreferences(false);
			FitTo(imageFit, true);
		}

		/// <summary>
		/// Increase the display zoom of the image based on its value.
		/// </summary>
		/// <param name="Value">Value to be added to the image zoom</param>
		public void ImageZoom(float Value)
		{
			if (isBitmapLoaded())
			{
				// Values outside the range (0, 2] are ignored without any message.
				if (Value > 0 && Value <= 2)
				{
					displayResolution = Value;
					DisplayImage();
					// The fit mode becomes None, so a manual zoom is not overridden by automatic
					// fitting.
					imageFit = ICImageFit.None;
				}
			}
		}

		/// <summary>
		/// The same of clicking on Zoom in button to increase the zoom of display.
		/// </summary>
		public void MoreZoom()
		{
			if (isBitmapLoaded())
			{
				// Each step multiplies by about 1.1. For example, 1.0 becomes 1.1, and the zoom
				// never goes past 10.
				double newZoom = displayResolution * 1.1f;
				if (newZoom <= 10)
				{
					displayResolution = newZoom;
					DisplayImage();
					imageFit = ICImageFit.None;
				}
			}
		}

		/// <summary>
		/// The same of clicking on Zoom out button to decrease the zoom of display.
		/// </summary>
		public void LessZoom()
		{
			if (isBitmapLoaded())
			{
				// Each step divides by about 1.1. For example, 1.1 goes back to 1.0.
				double newZoom = displayResolution / 1.1f;
				if (newZoom > 0)
				{
					displayResolution = newZoom;
					DisplayImage();
					imageFit = ICImageFit.None;
				}
			}
		}

		/// <summary>
		/// Zooms the display to the selected area.
		/// </summary>
		public void ZoomToSelection()
		{
			Canvas_ZoomSelection();
		}

		#endregion

	}
}
