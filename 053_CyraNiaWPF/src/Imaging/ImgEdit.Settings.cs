using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using CyraNia.Imaging;
using CyraNia.WPF.ImgEdit;
using CyraNia.WPF.ImgEdit.Keyboard;

namespace CyraNia.WPF.Imaging
{
	/// <summary>
	/// the ImgEdit class
	/// </summary>
	public partial class ImgEdit : Control, IDisposable
	{
		/// <summary>
		/// Gets or sets the output image save type
		/// </summary>
		[Category("ImgEdit Output")]
		[Description("Gets or sets the output image save type.")]
		[DefaultValue(ICImageOutputType.File)]
		public ICImageOutputType SaveOutputType
		{
			get { return outputType; }
			set { outputType = value; }
		}
		/// <summary>
		/// Gets or sets the output image save page range
		/// </summary>
		[Category("ImgEdit Output")]
		[Description("Gets or sets the output image save page range.")]
		[DefaultValue(0)]
		public List<int> SavePageRange
		{
			// The list is stored by reference, so later changes to the caller's list also change
			// the saved page range.
			get { return selectedSavePages; }
			set { selectedSavePages = value; }
		}
		/// <summary>
		/// Gets or sets the output jpg image save quality
		/// </summary>
		[Category("ImgEdit Output")]
		[Description("Gets or sets the output jpg image save quality.")]
		[DefaultValue(100)]
		public long SaveJPGQuality
		{
			// The value is stored as given; this setter does not clamp it to a quality range.
			get { return outputQuality; }
			set { outputQuality = value; }
		}
		/// <summary>
		/// Gets or sets the output jpg image save flags
		/// </summary>
		[Category("ImgEdit Output")]
		[Description("Gets or sets the output jpg image save flags.")]
		[DefaultValue(ICJPEGImageFlags.JPEGQUALITY)]
		public ICJPEGImageFlags SaveJPGFlags
		{
			get { return jpegFlags; }
			set { jpegFlags = value; }
		}
		/// <summary>
		/// Gets or sets the output png image save flags
		/// </summary>
		[Category("ImgEdit Output")]
		[Description("Gets or sets the output png image save flags.")]
		[DefaultValue(ICPNGImageFlags.DEFAULT)]
		public ICPNGImageFlags SavePNGFlags
		{
			get { return pngFlags; }
			set { pngFlags = value; }
		}
		/// <summary>
		/// Gets or sets the output PDF file as search-able
		/// </summary>
		[Category("ImgEdit Output")]
		[Description("Gets or sets the output PDF file as search-able.")]
		[DefaultValue(false)]
		public bool SavePDFAsSearchable
		{
			get { return savePdfAsSearchable; }
			set { savePdfAsSearchable = value; }
		}
		/// <summary>
		/// Gets or sets the output PDF file as PDFA1
		/// </summary>
		[Category("ImgEdit Output")]
		[Description("Gets or sets the output PDF file as PDFA1.")]
		[DefaultValue(false)]
		public bool SavePDFAsPDFA
		{
			get { return savePdfAsPdfA; }
			set { savePdfAsPdfA = value; }
		}
		/// <summary>
		/// Gets or sets the burn annotations on save
		/// </summary>
		[Category("ImgEdit Output")]
		[Description("Gets or sets the burn annotations on save.")]
		[DefaultValue(false)]
		public bool SaveBurnAnnotations
		{
			get { return saveBurnAnnotations; }
			set { saveBurnAnnotations = value; }
		}
		/// <summary>
		/// Gets the Image saved output result
		/// </summary>
		[Category("ImgEdit Output")]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Description("Gets the Image saved output result.")]
		[DefaultValue(null)]
		public ImageSavedOutputEventArgs ImageSavedOutput
		{
			// Read-only; holds the result of the last save, and is null until a save has set it.
			get { return savedOutputArgs; }
		}
		/// <summary>
		/// Gets or sets the save compressed stream value
		/// </summary>
		[Category("ImgEdit Output")]
		[Description("Gets or sets the save compressed stream value.")]
		public bool CompressSavedStream
		{
			get { return compressSavedStream; }
			set { compressSavedStream = value; }
		}
		/// <summary>
		/// Gets or sets the PDF view DPI size
		/// </summary>
		[Category("ImgEdit PDF")]
		[Description("Gets or sets the PDF view DPI size.")]
		[DefaultValue(ICImageDPISize.DPI_100)]
		public ICImageDPISize PDFViewDPISize
		{
			get { return dpiSize; }
			set { dpiSize = value; }
		}
		/// <summary>
		/// Gets or sets the PDF document password
		/// </summary>
		[Category("ImgEdit PDF")]
		[Description("Gets or sets the PDF document password.")]
		[DefaultValue("")]
		[Obsolete("This property is deprecated and it will be removed in a future version. Please use the PDFSecurityValues property instead.")]
		public string PDFPassword {
			// Reads and writes through the security values object, so it shares its value with
			// PDFSecurityValues; a null security object makes this throw.
			get { return pdfSecurity.PDFPassword; }
			set { pdfSecurity.PDFPassword = value; }
		}
		/// <summary>
		/// Gets or sets the PDF document save permissions
		/// </summary>
		[Category("ImgEdit PDF")]
		[Description("Gets or sets the PDF document save permissions.")]
		[DefaultValue("")]
		[Obsolete("This property is deprecated and it will be removed in a future version. Please use the PDFSecurityValues property instead.")]
		public PDFPermissionType SavePDFPermissions
		{
			// Shares storage with PDFSecurityValues, like PDFPassword, and has the same null rule.
			get { return pdfSecurity.PDFPermissions; }
			set { pdfSecurity.PDFPermissions = value; }
		}
		/// <summary>
		/// Gets or sets the PDF document security values
		/// </summary>
		[Category("ImgEdit PDF")]
		[Description("Gets or sets the PDF document security values.")]
		[DefaultValue(null)]
		public ICPDFSecurity PDFSecurityValues
		{
			get { return pdfSecurity; }
			// Replacing this object also changes what PDFPassword and SavePDFPermissions return.
			set { pdfSecurity = value; }
		}

		/// <summary>
		/// Gets the PDF outline items
		/// </summary>
		[Category("ImgEdit PDF")]
		[Description("Gets the PDF outline items.")]
		[Browsable(false)]
		public List<ICImageOutline> PDFOutlineItems
		{
			// Read-only; the returned list is the control's own, so changes made by a caller
			// affect the stored outline items.
			get { return imageOutlines; }
		}

		/// <summary>
		/// Gets or sets the OCR custom languages path
		/// </summary>
		[Category("ImgEdit OCR")]
		[Description("Gets or sets the OCR custom languages path.")]
		[DefaultValue("")]
		public string OCRLanguagesPath
		{
			get { return ocrLanguagesPath; }
			set { ocrLanguagesPath = value; }
		}
		/// <summary>
		/// Gets or sets the image OCR language
		/// </summary>
		[Category("ImgEdit OCR")]
		[Description("Gets or sets the image OCR language.")]
		[Obsolete("This property is deprecated and it will be removed in a future version. Please use the ImageOCRLanguages property instead.")]
		public ICImageOCRLanguages ImageOCRLanguage
		{
			// Returns the first entry as the primary language; an empty or null list reads as
			// English so callers always get a value.
			get { return ocrLanguages == null || ocrLanguages.Count <= 0 ? ICImageOCRLanguages.English : ocrLanguages[0]; }
			// Adds the language instead of replacing the list, so setting this property never
			// removes languages already chosen, and a value already present is not added twice.
			// The list is not checked for null here.
			set { if (!ocrLanguages.Contains(value)) { ocrLanguages.Add(value); } }
		}
		/// <summary>
		/// Gets or sets the image OCR languages
		/// </summary>
		[Category("ImgEdit OCR")]
		[Description("Gets or sets the image OCR languages.")]
		public List<ICImageOCRLanguages> ImageOCRLanguages
		{
			get { return ocrLanguages; }
			set
			{
				// A null list is replaced with an empty one so the checks below and later readers
				// never see null.
				if (value == null)
				{
					value = new List<ICImageOCRLanguages>();
				}

				// An empty selection falls back to English, so the stored list always holds at
				// least one language.
				if (value.Count == 0)
				{
					value.Add(ICImageOCRLanguages.English);
				}

				// Duplicates are removed and a new list is stored, so later changes to the
				// caller's list do not reach the control. For example, English, German, English is
				// stored as English, German.
				ocrLanguages = value.Distinct().ToList();
			}
		}
		/// <summary>
		/// Gets or sets the image OCR type
		/// </summary>
		[Category("ImgEdit OCR")]
		[Description("Gets or sets the image OCR type.")]
		public ICImageOCRType ImageOCRType
		{
			get { return ocrType; }
			set { ocrType = value; }
		}
		/// <summary>
		/// Gets or sets the image OCR page type
		/// </summary>
		[Category("ImgEdit OCR")]
		[Description("Gets or sets the image OCR page type.")]
		public ICImageOCRPageType ImageOCRPageType
		{
			get { return ocrPageType; }
			set { ocrPageType = value; }
		}
		/// <summary>
		/// Gets or sets the OCR numeric reading only
		/// </summary>
		[Category("ImgEdit OCR")]
		[Description("Gets or sets the OCR numeric reading only.")]
		[DefaultValue(false)]
		public bool OCRNumericOnly
		{
			get { return ocrNumericOnly; }
			set { ocrNumericOnly = value; }
		}
		/// <summary>
		/// Gets or sets the OCR recognition white list 
		/// </summary>
		[Category("ImgEdit OCR")]
		[Description("Gets or sets the OCR recognition white list.")]
		[DefaultValue("")]
		public string OCRWhiteList
		{
			get { return ocrWhiteList; }
			set { ocrWhiteList = value; }
		}
		/// <summary>
		/// Gets or sets the OCR recognition black list 
		/// </summary>
		[Category("ImgEdit OCR")]
		[Description("Gets or sets the OCR recognition black list.")]
		[DefaultValue("")]
		public string OCRBlackList
		{
			get { return ocrBlackList; }
			set { ocrBlackList = value; }
		}
		/// <summary>
		/// Gets or sets the OCR page orientation detection
		/// </summary>
		[Category("ImgEdit OCR")]
		[Description("Gets or sets the OCR page orientation detection.")]
		[DefaultValue(false)]
		public bool OCRAutoOrientation
		{
			get { return ocrAutoOrientation; }
			set { ocrAutoOrientation = value; }
		}
		/// <summary>
		/// Enables or disables the text reading and uses the OCR engine for text extraction
		/// </summary>
		[Category("ImgEdit OCR")]
		[Description("Enables or disables the text reading and uses the OCR engine for text extraction.")]
		[DefaultValue(false)]
		public bool DisableTextReader
		{
			get { return disableTextReader; }
			set { disableTextReader = value; }
		}
		/// <summary>
		/// Gets or sets the printer name
		/// </summary>
		[Category("ImgEdit Print")]
		[Description("Gets or sets the printer name.")]
		[DefaultValue("")]
		public string PrinterName
		{
			get { return printerName; }
			set { printerName = value; }
		}
		/// <summary>
		/// Gets or sets the print image with annotations
		/// </summary>
		[Category("ImgEdit Print")]
		[Description("Gets or sets the print image with annotations.")]
		[DefaultValue(true)]
		public bool PrintWithAnnotations
		{
			get { return printAnnotations; }
			set { printAnnotations = value; }
		}
		/// <summary>
		/// Gets or sets the visibility of the printer settings dialog
		/// </summary>
		[Category("ImgEdit Print")]
		[Description("Gets or sets the visibility of the printer settings dialog.")]
		[DefaultValue(true)]
		public bool ShowPrinterSettings
		{
			get { return showPrinterSettings; }
			set { showPrinterSettings = value; }
		}
		/// <summary>
		/// Gets or sets the visibility of the printing dialog
		/// </summary>
		[Category("ImgEdit Print")]
		[Description("Gets or sets the visibility of the printing dialog.")]
		[DefaultValue(true)]
		public bool ShowPrintingDialog
		{
			get { return showPrintingDialog; }
			set { showPrintingDialog = value; }
		}
		/// <summary>
		/// Gets or sets the image print fit options
		/// </summary>
		[Category("ImgEdit Print")]
		[Description("Gets or sets the image print fit options.")]
		[DefaultValue(ICImagePrintOptions.ActualSize)]
		public ICImagePrintOptions ImagePrintFitOptions
		{
			get { return printOptions; }
			set { printOptions = value; }
		}
		/// <summary>
		/// Gets or sets the image print orientation
		/// </summary>
		[Category("ImgEdit Print")]
		[Description("Gets or sets the image print orientation.")]
		[DefaultValue(ICImagePrintOrientation.Automatic)]
		public ICImagePrintOrientation ImagePrintOrientation
		{
			get { return printOrientation; }
			set { printOrientation = value; }
		}
		/// <summary>
		/// Gets or sets the image border color
		/// </summary>
		[Category("ImgEdit Appearance")]
		[Description("Gets or sets the image border color.")]
		public Color ImageBorderColor
		{
			// Backed by a dependency property, so this value can be bound and styled, unlike the
			// field-backed settings in this class.
			get { return (Color)GetValue(ImageBorderColorProperty); }
			set { SetValue(ImageBorderColorProperty, value); }
		}
		/// <summary>
		/// Gets or sets the image selection stroke
		/// </summary>
		[Category("ImgEdit Appearance")]
		[Description("Gets or sets the image selection stroke.")]
		public Color ImageSelectionStroke
		{
			get { return (Color)GetValue(ImageSelectionStrokeProperty); }
			set { SetValue(ImageSelectionStrokeProperty, value); }
		}
		/// <summary>
		/// Gets or sets the image selection fill color
		/// </summary>
		[Category("ImgEdit Appearance")]
		[Description("Gets or sets the image selection fill color.")]
		public Color ImageSelectionColor
		{
			get { return (Color)GetValue(ImageSelectionColorProperty); }
			set { SetValue(ImageSelectionColorProperty, value); }
		}
		/// <summary>
		/// Gets or sets the text search highlight color
		/// </summary>
		[Category("ImgEdit Appearance")]
		[Description("Gets or sets the text search highlight color.")]
		public Color SearchHighlightColor
		{
			get { return (Color)GetValue(SearchHighlightColorProperty); }
			set { SetValue(SearchHighlightColorProperty, value); }
		}
		/// <summary>
		/// Gets or sets the magnifying glass radius
		/// </summary>
		[Category("ImgEdit")]
		[Description("Gets or sets the magnifying glass radius.")]
		[DefaultValue(40)]
		public double MagnifyingGlassRadius
		{
			// The value is stored as given without any range check, so zero or negative values are
			// accepted here.
			get { return magnifyingGlassRadius; }
			set { magnifyingGlassRadius = value; }
		}
		/// <summary>
		/// Gets the loaded image properties
		/// </summary>
		[Category("ImgEdit")]
		[Description("Gets the loaded image properties.")]
		[Browsable(false)]
		public ImageProperties ImageFileProperties
		{
			get { return imageProperties; }
		}
		/// <summary>
		/// Gets the displayed page properties
		/// </summary>
		[Category("ImgEdit")]
		[Description("Gets the displayed page properties.")]
		[Browsable(false)]
		public PageProperties ImagePageProperties
		{
			get { return pageProperties; }
		}
		/// <summary>
		/// Gets or sets the displayed page metadata
		/// </summary>
		[Category("ImgEdit")]
		[Description("Gets or sets the displayed page meta-data.")]
		[Browsable(false)]
		public PageMetadata ImagePageMetadata
		{
			get { return pageMetadata; }
			set { pageMetadata = value; }
		}
		/// <summary>
		/// Gets or sets the displayed page paper size
		/// </summary>
		[Category("ImgEdit")]
		[Description("Gets or sets the displayed page paper size.")]
		[Browsable(false)]
		public PagePaperSize ImagePagePaperSize
		{
			get { return pagePaperSize; }
			set { pagePaperSize = value; }
		}
		/// <summary>
		/// Gets the image display canvas
		/// </summary>
		[Category("ImgEdit")]
		[Description("Gets the image display canvas.")]
		[Browsable(false)]
		public Canvas ImageEditCanvas
		{
			get { return imageContainer; }
		}
		/// <summary>
		/// Gets the ImgEdit control shortcut keys manager object
		/// </summary>
		[Category("ImgEdit")]
		[Description("Gets the ImgEdit control shortcut keys manager object.")]
		[DefaultValue(null)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public ICShortcuts ShortcutKeys
		{
			get
			{
				// Created on first access so the shortcut manager always exists and is bound to
				// this control before it is returned.
				if (shortcuts == null)
				{
					shortcuts = new ICShortcuts();
					// The manager needs its owning control; this is set once here, when it is
					// created.
					shortcuts.ContainerControl = this;
				}

				return shortcuts;
			}
		}
		#region | Undo/Redo Objects |

		/// <summary>
		/// Gets or sets the enable undo/redo operations
		/// </summary>
		[Category("ImgEdit")]
		[Description("Gets or sets the enable undo/redo operations.")]
		[DefaultValue(true)]
		public bool EnableChangesStorage
		{
			get { return enableChangesStorage; }
			set
			{
				// The value is stored even when the undo object is not yet created, so it can be
				// applied when that object is made; an existing one is updated at once.
				enableChangesStorage = value;
				if (imageManager != null) { imageManager.EnableChangesStorage = enableChangesStorage; }
			}
		}

		internal int GetMaxChangesStorage()
		{
			return maxChangesStorage;
		}

		internal void SetMaxChangesStorage(int maxChanges)
		{
			// Zero and negative limits are ignored and the previous limit stays, so the undo limit
			// is always positive once set.
			if (maxChanges > 0)
			{
				maxChangesStorage = maxChanges;
				// Keeps an existing undo object's limit in step with the stored value.
				if (imageManager != null) { imageManager.MaxChangesStorage = maxChangesStorage; }
			}
		}
		#endregion
		#region | Network objects |
		/// <summary>
		/// Gets the FTP server settings
		/// </summary>
		[Category("ImgEdit IO")]
		[Description("Gets the FTP server settings.")]
		[DefaultValue(null)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public ICFTPSettings FTPSettings
		{
			get
			{
				// Created on first access, so this getter never returns null and every caller
				// shares one settings object.
				if (ftpSettings == null)
				{
					ftpSettings = new ICFTPSettings();
				}

				return ftpSettings;
			}
		}
		/// <summary>
		/// Gets or sets the Database server settings
		/// </summary>
		[Category("ImgEdit IO")]
		[Description("Gets or sets the Database server settings.")]
		[DefaultValue(null)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public IDataAccess DataSettings
		{
			get { return dataAccess; }
			set { dataAccess = value; }
		}
		#endregion
		#region | Trace LogError objects |
		/// <summary>
		/// Gets the last error message
		/// </summary>
		[Category("ImgEdit Trace")]
		[Description("Gets the last error message.")]
		[DefaultValue(null)]
		[Browsable(false)]
		public string LastError
		{
			get { return lastError; }
		}

		private void SetLastError(string message)
		{
			// The only writer of LastError; the public property is read-only, so callers see the
			// most recent message passed here.
			lastError = message;
		}
		/// <summary>
		/// Gets or sets the trace log output type
		/// </summary>
		[Category("ImgEdit Trace")]
		[Description("Gets or sets the trace log output type.")]
		[DefaultValue(0)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public ICTraceOutputType ErrorTraceOutputType
		{
			get { return traceOutputType; }
			set
			{
				// Stored first, then passed to the undo object if it already exists, so both
				// report the same trace output type.
				traceOutputType = value;
				if (imageManager != null) { imageManager.ErrorTraceOutputType = (CyraNia.Shared.Common.ICTraceOutputType)traceOutputType; }
			}
		}

		/// <summary>
		/// Gets the error log file path
		/// </summary>
		[Category("ImgEdit Trace")]
		[Description("Gets the error log file path.")]
		[DefaultValue(null)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public string ErrorFilePath
		{
			get { return errorFilePath; }
			set
			{
				// Stored first, then passed to the undo object if it exists, so both write to the
				// same log path.
				errorFilePath = value;
				if (imageManager != null) { imageManager.ErrorFilePath = errorFilePath; }
			}
		}

		#endregion
		#region | Dependency Properties |

		/// <summary>
		/// Gets the developer machine key code
		/// </summary>
		[Category("ImgEdit")]
		[Description("Gets the developer machine key code.")]
		public string Registration
		{
			// Backed by a dependency property, so it can be set from markup or by binding.
			get { return (string)GetValue(RegistrationProperty); }
			set { SetValue(RegistrationProperty, value); }
		}
		#endregion
		#region | ImageLoaded Event
		/// <summary>
		/// Occurs every loaded image
		/// </summary>
		[Category("ImgEdit")]
		[Description("Occurs every loaded image.")]
		public event ImageLoadedEventHandler ImageLoaded
		{
			// Handlers are kept in a private delegate field, so adding the same handler twice
			// makes it run twice, and removing it once leaves one copy.
			add { imageLoadedHandler += value; }
			remove { imageLoadedHandler -= value; }
		}

		#endregion
	}
}
