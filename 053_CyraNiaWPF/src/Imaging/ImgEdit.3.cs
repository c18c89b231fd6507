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
			get { return ix; }
			set { ix = value; }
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
			get { return ir; }
			set { ir = value; }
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
			get { return it; }
			set { it = value; }
		}
		/// <summary>
		/// Gets or sets the output jpg image save flags
		/// </summary>
		[Category("ImgEdit Output")]
		[Description("Gets or sets the output jpg image save flags.")]
		[DefaultValue(ICJPEGImageFlags.JPEGQUALITY)]
		public ICJPEGImageFlags SaveJPGFlags
		{
			get { return iu; }
			set { iu = value; }
		}
		/// <summary>
		/// Gets or sets the output png image save flags
		/// </summary>
		[Category("ImgEdit Output")]
		[Description("Gets or sets the output png image save flags.")]
		[DefaultValue(ICPNGImageFlags.DEFAULT)]
		public ICPNGImageFlags SavePNGFlags
		{
			get { return iv; }
			set { iv = value; }
		}
		/// <summary>
		/// Gets or sets the output PDF file as search-able
		/// </summary>
		[Category("ImgEdit Output")]
		[Description("Gets or sets the output PDF file as search-able.")]
		[DefaultValue(false)]
		public bool SavePDFAsSearchable
		{
			get { return iy; }
			set { iy = value; }
		}
		/// <summary>
		/// Gets or sets the output PDF file as PDFA1
		/// </summary>
		[Category("ImgEdit Output")]
		[Description("Gets or sets the output PDF file as PDFA1.")]
		[DefaultValue(false)]
		public bool SavePDFAsPDFA
		{
			get { return iz; }
			set { iz = value; }
		}
		/// <summary>
		/// Gets or sets the burn annotations on save
		/// </summary>
		[Category("ImgEdit Output")]
		[Description("Gets or sets the burn annotations on save.")]
		[DefaultValue(false)]
		public bool SaveBurnAnnotations
		{
			get { return ja; }
			set { ja = value; }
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
			get { return jb; }
		}
		/// <summary>
		/// Gets or sets the save compressed stream value
		/// </summary>
		[Category("ImgEdit Output")]
		[Description("Gets or sets the save compressed stream value.")]
		public bool CompressSavedStream
		{
			get { return iw; }
			set { iw = value; }
		}
		/// <summary>
		/// Gets or sets the PDF view DPI size
		/// </summary>
		[Category("ImgEdit PDF")]
		[Description("Gets or sets the PDF view DPI size.")]
		[DefaultValue(ICImageDPISize.DPI_100)]
		public ICImageDPISize PDFViewDPISize
		{
			get { return jc; }
			set { jc = value; }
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
			get { return je.PDFPassword; }
			set { je.PDFPassword = value; }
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
			get { return je.PDFPermissions; }
			set { je.PDFPermissions = value; }
		}
		/// <summary>
		/// Gets or sets the PDF document security values
		/// </summary>
		[Category("ImgEdit PDF")]
		[Description("Gets or sets the PDF document security values.")]
		[DefaultValue(null)]
		public ICPDFSecurity PDFSecurityValues
		{
			get { return je; }
			// Replacing this object also changes what PDFPassword and SavePDFPermissions return.
			set { je = value; }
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
			get { return jd; }
		}

		/// <summary>
		/// Gets or sets the OCR custom languages path
		/// </summary>
		[Category("ImgEdit OCR")]
		[Description("Gets or sets the OCR custom languages path.")]
		[DefaultValue("")]
		public string OCRLanguagesPath
		{
			get { return jf; }
			set { jf = value; }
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
			get { return jg == null || jg.Count <= 0 ? ICImageOCRLanguages.English : jg[0]; }
			// Adds the language instead of replacing the list, so setting this property never
			// removes languages already chosen, and a value already present is not added twice.
			// The list is not checked for null here.
			set { if (!jg.Contains(value)) { jg.Add(value); } }
		}
		/// <summary>
		/// Gets or sets the image OCR languages
		/// </summary>
		[Category("ImgEdit OCR")]
		[Description("Gets or sets the image OCR languages.")]
		public List<ICImageOCRLanguages> ImageOCRLanguages
		{
			get { return jg; }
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
				jg = value.Distinct().ToList();
			}
		}
		/// <summary>
		/// Gets or sets the image OCR type
		/// </summary>
		[Category("ImgEdit OCR")]
		[Description("Gets or sets the image OCR type.")]
		public ICImageOCRType ImageOCRType
		{
			get { return jh; }
			set { jh = value; }
		}
		/// <summary>
		/// Gets or sets the image OCR page type
		/// </summary>
		[Category("ImgEdit OCR")]
		[Description("Gets or sets the image OCR page type.")]
		public ICImageOCRPageType ImageOCRPageType
		{
			get { return ji; }
			set { ji = value; }
		}
		/// <summary>
		/// Gets or sets the OCR numeric reading only
		/// </summary>
		[Category("ImgEdit OCR")]
		[Description("Gets or sets the OCR numeric reading only.")]
		[DefaultValue(false)]
		public bool OCRNumericOnly
		{
			get { return jl; }
			set { jl = value; }
		}
		/// <summary>
		/// Gets or sets the OCR recognition white list 
		/// </summary>
		[Category("ImgEdit OCR")]
		[Description("Gets or sets the OCR recognition white list.")]
		[DefaultValue("")]
		public string OCRWhiteList
		{
			get { return jj; }
			set { jj = value; }
		}
		/// <summary>
		/// Gets or sets the OCR recognition black list 
		/// </summary>
		[Category("ImgEdit OCR")]
		[Description("Gets or sets the OCR recognition black list.")]
		[DefaultValue("")]
		public string OCRBlackList
		{
			get { return jk; }
			set { jk = value; }
		}
		/// <summary>
		/// Gets or sets the OCR page orientation detection
		/// </summary>
		[Category("ImgEdit OCR")]
		[Description("Gets or sets the OCR page orientation detection.")]
		[DefaultValue(false)]
		public bool OCRAutoOrientation
		{
			get { return jm; }
			set { jm = value; }
		}
		/// <summary>
		/// Enables or disables the text reading and uses the OCR engine for text extraction
		/// </summary>
		[Category("ImgEdit OCR")]
		[Description("Enables or disables the text reading and uses the OCR engine for text extraction.")]
		[DefaultValue(false)]
		public bool DisableTextReader
		{
			get { return jn; }
			set { jn = value; }
		}
		/// <summary>
		/// Gets or sets the printer name
		/// </summary>
		[Category("ImgEdit Print")]
		[Description("Gets or sets the printer name.")]
		[DefaultValue("")]
		public string PrinterName
		{
			get { return js; }
			set { js = value; }
		}
		/// <summary>
		/// Gets or sets the print image with annotations
		/// </summary>
		[Category("ImgEdit Print")]
		[Description("Gets or sets the print image with annotations.")]
		[DefaultValue(true)]
		public bool PrintWithAnnotations
		{
			get { return jo; }
			set { jo = value; }
		}
		/// <summary>
		/// Gets or sets the visibility of the printer settings dialog
		/// </summary>
		[Category("ImgEdit Print")]
		[Description("Gets or sets the visibility of the printer settings dialog.")]
		[DefaultValue(true)]
		public bool ShowPrinterSettings
		{
			get { return jr; }
			set { jr = value; }
		}
		/// <summary>
		/// Gets or sets the visibility of the printing dialog
		/// </summary>
		[Category("ImgEdit Print")]
		[Description("Gets or sets the visibility of the printing dialog.")]
		[DefaultValue(true)]
		public bool ShowPrintingDialog
		{
			get { return jt; }
			set { jt = value; }
		}
		/// <summary>
		/// Gets or sets the image print fit options
		/// </summary>
		[Category("ImgEdit Print")]
		[Description("Gets or sets the image print fit options.")]
		[DefaultValue(ICImagePrintOptions.ActualSize)]
		public ICImagePrintOptions ImagePrintFitOptions
		{
			get { return jp; }
			set { jp = value; }
		}
		/// <summary>
		/// Gets or sets the image print orientation
		/// </summary>
		[Category("ImgEdit Print")]
		[Description("Gets or sets the image print orientation.")]
		[DefaultValue(ICImagePrintOrientation.Automatic)]
		public ICImagePrintOrientation ImagePrintOrientation
		{
			get { return jq; }
			set { jq = value; }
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
			get { return kb; }
			set { kb = value; }
		}
		/// <summary>
		/// Gets the loaded image properties
		/// </summary>
		[Category("ImgEdit")]
		[Description("Gets the loaded image properties.")]
		[Browsable(false)]
		public ImageProperties ImageFileProperties
		{
			get { return ju; }
		}
		/// <summary>
		/// Gets the displayed page properties
		/// </summary>
		[Category("ImgEdit")]
		[Description("Gets the displayed page properties.")]
		[Browsable(false)]
		public PageProperties ImagePageProperties
		{
			get { return jv; }
		}
		/// <summary>
		/// Gets or sets the displayed page metadata
		/// </summary>
		[Category("ImgEdit")]
		[Description("Gets or sets the displayed page meta-data.")]
		[Browsable(false)]
		public PageMetadata ImagePageMetadata
		{
			get { return jw; }
			set { jw = value; }
		}
		/// <summary>
		/// Gets or sets the displayed page paper size
		/// </summary>
		[Category("ImgEdit")]
		[Description("Gets or sets the displayed page paper size.")]
		[Browsable(false)]
		public PagePaperSize ImagePagePaperSize
		{
			get { return jx; }
			set { jx = value; }
		}
		/// <summary>
		/// Gets the image display canvas
		/// </summary>
		[Category("ImgEdit")]
		[Description("Gets the image display canvas.")]
		[Browsable(false)]
		public Canvas ImageEditCanvas
		{
			get { return ha; }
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
				if (hx == null)
				{
					hx = new ICShortcuts();
					// The manager needs its owning control; this is set once here, when it is
					// created.
					hx.ContainerControl = this;
				}

				return hx;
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
			get { return ia; }
			set
			{
				// The value is stored even when the undo object is not yet created, so it can be
				// applied when that object is made; an existing one is updated at once.
				ia = value;
				if (hg != null) { hg.EnableChangesStorage = ia; }
			}
		}

		internal int GetMaxChangesStorage()
		{
			return ib;
		}

		internal void SetMaxChangesStorage(int maxChanges)
		{
			// Zero and negative limits are ignored and the previous limit stays, so the undo limit
			// is always positive once set.
			if (maxChanges > 0)
			{
				ib = maxChanges;
				// Keeps an existing undo object's limit in step with the stored value.
				if (hg != null) { hg.MaxChangesStorage = ib; }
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
				if (hy == null)
				{
					hy = new ICFTPSettings();
				}

				return hy;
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
			get { return hz; }
			set { hz = value; }
		}
		#endregion
		#region | Trace Log objects |
		/// <summary>
		/// Gets the last error message
		/// </summary>
		[Category("ImgEdit Trace")]
		[Description("Gets the last error message.")]
		[DefaultValue(null)]
		[Browsable(false)]
		public string LastError
		{
			get { return lc; }
		}

		private void SetLastError(string message)
		{
			// The only writer of LastError; the public property is read-only, so callers see the
			// most recent message passed here.
			lc = message;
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
			get { return ky; }
			set
			{
				// Stored first, then passed to the undo object if it already exists, so both
				// report the same trace output type.
				ky = value;
				if (hg != null) { hg.ErrorTraceOutputType = ky; }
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
			get { return kz; }
			set
			{
				// Stored first, then passed to the undo object if it exists, so both write to the
				// same log path.
				kz = value;
				if (hg != null) { hg.ErrorFilePath = kz; }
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
			add { ld += value; }
			remove { ld -= value; }
		}

		#endregion
	}
}
