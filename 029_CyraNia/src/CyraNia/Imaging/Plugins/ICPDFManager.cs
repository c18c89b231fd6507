/*
 * Wraps PDF handling around two back ends: a reader object held in oICPDFReader, built from bytes
 * or a stream, and an ICPDFParser that renders pages and extracts text. The byte-array
 * constructors fall back to loading the parser directly when the reader cannot open the content,
 * so most members check the reader first, then the parser, and return null, zero or empty when
 * neither exists. In reader mode, rendering and text calls copy one page into a one-page PDF, load
 * it into a short-lived parser and dispose that parser before returning. Static helpers build new
 * PDFs from bitmaps or byte arrays, optionally with an sRGB output intent and XMP metadata. A
 * stateful writer path needs InitializeWriter first, then AddPDFPage calls, then CloseWriter.
 */
using CyraNia.Utilities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;

namespace CyraNia.Imaging.Plugins {

    public class ICPDFManager : IDisposable
    {

        /// <summary>
        /// Value written to a writer's PDFXConformance when conformance is requested; CloseWriter
        /// and CombinePDFPages compare against it to decide whether to create XMP metadata, so both
        /// uses depend on this one constant.
        /// </summary>
        private const int PDFAConformance = 3;

        /// <summary>
        /// Primary back end. It is null when a byte-array constructor fell back to the parser, and
        /// then reader-only members such as GetBookmarks, ExtractPages and PDFPermissions return
        /// null or zero.
        /// </summary>
        private CipherPayload oICPDFReader = null;
        /// <summary>
        /// Used in two ways: as the long-lived back end when the reader failed to open the bytes,
        /// or as a per-call renderer created and disposed inside GetBitmap, GetPageText and
        /// GetPageWordList when the reader exists.
        /// </summary>
        private ICPDFParser oICPDFParser = null;
        /// <summary>
        /// Stream given to a stream constructor; Dispose closes and disposes it, so the manager
        /// owns it after construction.
        /// </summary>
        private Stream oStream = null;
        /// <summary>
        /// Bytes from the byte-array constructors, kept so the parser fallback can load the same
        /// content the reader rejected.
        /// </summary>
        private byte[] pdfContent = null;
        /// <summary>
        /// Set only by the parameterless InitializeWriter; CloseWriter returns its bytes, so it
        /// stays null when writing to a caller's FileStream.
        /// </summary>
        private MemoryStream pdfOutputStream = null;
        private string FPath = string.Empty;
        private string FSecret = string.Empty;
        private string FPassword = string.Empty;
        /// <summary>
        /// Document shared by InitializeWriter, AddPDFPage and CloseWriter; Dispose closes it again
        /// if it is still set.
        /// </summary>
        private Arguments oCopy = null;
        private PdfWriter oPDFWriter = null;
        /// <summary>
        /// Set by GetBitmap from the parser's answer for the page just rendered; both raster flags
        /// keep their previous values when GetBitmap returns null.
        /// </summary>
        private bool usedRasterMeasure = false;
        private bool pageIsRaster = false;

        #region constructors

		/// <summary>
		/// Refuses construction unless CheckAssemblyVersion accepts the calling assembly, and every
		/// other constructor chains here. Any exception from the check, including the one thrown
		/// inside the try, is replaced by the same message, so callers see one failure reason.
		/// </summary>
		public ICPDFManager()
		{
			try {
				if (!CheckAssemblyVersion(Assembly.GetCallingAssembly())) {
					throw new Exception(Localizer.Resources.ExceptionMessages.EM_INVALID_DLL_UTILIZATION);
				}
			} catch {
				throw new Exception(Localizer.Resources.ExceptionMessages.EM_INVALID_DLL_UTILIZATION);
			}
		}

        /// <summary>
        /// Tries the reader first. A parse error whose lower-cased message is "bad user password"
        /// means the file needs a password and is reported as EM_PDF_PASSWORD_NEEDED; any other
        /// exception, including parse errors that fail the when filter, falls through to the
        /// parser, which loads the same bytes and becomes the only back end.
        /// </summary>
        public ICPDFManager(string path, byte[] stream) : this() {
            FPath = path;
            pdfContent = stream;
            try {
                oICPDFReader = new CipherPayload(stream);
            } catch (PdfParseException ex) when (ex.Message.ToLower() == "bad user password") {
                if (ex.Message.ToLower() == "bad user password") {
                    throw new Exception(Localizer.Resources.ExceptionMessages.EM_PDF_PASSWORD_NEEDED);
                }
            } catch {
                this.oICPDFParser = new ICPDFParser(FPath);
                // When IsAssemblyLoaded is false the parser is disposed and cleared before
                // throwing, so Dispose will not touch a half-made parser.
                if (!oICPDFParser.IsAssemblyLoaded) {
                    oICPDFParser.Dispose();
                    oICPDFParser = null;
                    throw new Exception(Localizer.Resources.ExceptionMessages.EM_PDF_DLL_NOT_LOADED);
                }
                oICPDFParser.LoadPDF(pdfContent);
            }
        }

        /// <summary>
        /// Same flow as the byte-array constructor, but the password goes to the reader as UTF-8
        /// bytes and also to the parser fallback, and a bad-password error is reported as
        /// EM_PDF_PASSWORD_INVALID.
        /// </summary>
        public ICPDFManager(string path, byte[] stream, string password) : this() {
            FPath = path;
            pdfContent = stream;
            FPassword = password;
            try {
                oICPDFReader = new CipherPayload(stream, Encoding.UTF8.GetBytes(password));
            } catch (PdfParseException ex) when (ex.Message.ToLower() == "bad user password") {
                if (ex.Message.ToLower() == "bad user password") {
                    throw new Exception(Localizer.Resources.ExceptionMessages.EM_PDF_PASSWORD_INVALID);
                }
            } catch {
                this.oICPDFParser = new ICPDFParser(FPath);
                if (!oICPDFParser.IsAssemblyLoaded) {
                    oICPDFParser.Dispose();
                    oICPDFParser = null;
                    throw new Exception(Localizer.Resources.ExceptionMessages.EM_PDF_DLL_NOT_LOADED);
                }
                oICPDFParser.LoadPDF(pdfContent, FPassword);
            }
        }

        /// <summary>
        /// Stream constructors have no parser fallback: the bad-password parse error becomes
        /// EM_PDF_PASSWORD_INVALID, other parse errors are rethrown unchanged, and any non-parse
        /// failure is reported as EM_PDF_DLL_NOT_LOADED. FPath stays empty here, so a later
        /// per-call parser is created with an empty path.
        /// </summary>
        public ICPDFManager(Stream stream) : this() {
            oStream = stream;
            try {
                oICPDFReader = new CipherPayload(stream);
            } catch (PdfParseException ex) {
                if (ex.Message.ToLower() == "bad user password") {
                    throw new Exception(Localizer.Resources.ExceptionMessages.EM_PDF_PASSWORD_INVALID);
                }
                throw;
            } catch {
                throw new Exception(Localizer.Resources.ExceptionMessages.EM_PDF_DLL_NOT_LOADED);
            }
        }

        /// <summary>
        /// With a password supplied, every parse error is reported as EM_PDF_PASSWORD_NEEDED
        /// whatever its message, and any other exception as EM_PDF_DLL_NOT_LOADED.
        /// </summary>
        public ICPDFManager(Stream stream, string password) : this () {
            oStream = stream;
            FPassword = password;
            try {
                oICPDFReader = new CipherPayload(stream, Encoding.UTF8.GetBytes(password));
            } catch (PdfParseException) {
                throw new Exception(Localizer.Resources.ExceptionMessages.EM_PDF_PASSWORD_NEEDED);
            } catch {
                throw new Exception(Localizer.Resources.ExceptionMessages.EM_PDF_DLL_NOT_LOADED);
            }
        }

        #endregion

        [HandleProcessCorruptedStateExceptions]

        private bool CheckAssemblyVersion(Assembly currentAssembly) {
            try {
                string callingAssemblyName = currentAssembly.FullName;
                string currentAssemblyName = Assembly.GetExecutingAssembly().FullName;
                int callingVersion = currentAssemblyName.LastIndexOf("Version=");
                int currentVersion = callingAssemblyName.LastIndexOf("Version=");
                string _A = currentAssemblyName.Substring(callingVersion, 31);
                string _B = callingAssemblyName.Substring(currentVersion, 31);
                return _A.Equals(_B);
            } catch {
                return false;
            }
        }

        #region properties

        /// <summary>
        /// The reader's count wins over the parser's; zero means no back end is loaded.
        /// </summary>
        public int PageCount {
            get {
                if (oICPDFReader != null) {
                    return oICPDFReader.NumberOfPages;
                } else if (oICPDFParser != null) {
                    return oICPDFParser.PageCount;
                } else {
                    return 0;
                }
            }
        }

        public bool UsedRasterMeasure {
            get { return usedRasterMeasure; }
            private set { usedRasterMeasure = value; }
        }

        public bool PageIsRaster {
            get { return pageIsRaster; }
            private set { pageIsRaster = value; }
        }

        /// <summary>
        /// Reports the reader's permission value only for an encrypted file; unencrypted files and
        /// parser-only mode both give 0, so 0 does not tell them apart.
        /// </summary>
        public int PDFPermissions
        {
            get {
                if (oICPDFReader != null) {
                    if (oICPDFReader.IsEncrypted()) {
                        return oICPDFReader.Permissions;
                    }
                }
                return 0;
            }
        }

        public bool IsEncrypted {
            get {
                if (oICPDFReader != null) {
                    return oICPDFReader.IsEncrypted();
                } else {
                    return false;
                }
            }
        }

        /// <summary>
        /// Fits a label into a maxW by maxH box. The first loop grows the font size from 0.1 in 0.1
        /// steps until the label's width is no longer below maxW; the second shrinks it in 0.1
        /// steps until ascent minus descent is at most maxH. It returns (width-fitted size, height
        /// at the final size, final size). Suppose the label is 5 points wide and 1 point tall per
        /// unit of size, with maxW 100 and maxH 12: the size climbs to about 20, then shrinks to
        /// about 12, giving roughly (20, 12, 12).
        /// </summary>
        private static Tuple<float, float, float> FindLabelDimensions(StyleOptions bf, string label, int maxW, int maxH) {
            Tuple<float, float, float> rtn = new Tuple<float, float, float>(0, 0, 0);
            float fSize = 0;
            float curW = 0;
            float curH = 0;
            float bestH = 0;
            // A null or empty label returns all zeros, and callers skip any label whose second
            // item is not positive.
            if (string.IsNullOrEmpty(label)) {
                return new Tuple<float, float, float>(0, 0, 0);
            }
            //Determine the Maximum Font Size (Height) permissible in the Max Width
            float cFs = 0.1f;
            // Repeated float additions of 0.1 carry rounding error, so sizes are approximate, and
            // the stopping size is the first whose width reaches maxW, so the text at that size is
            // at least maxW wide.
            for (; bf.GetWidthPoint(label, cFs) < maxW; cFs += 0.1f) {
            }
            fSize = cFs;
            //Reduce the Font Size until its Height fits in the Max Height
            float cHeight = GetHeight(bf, label, cFs);
            while (cHeight > maxH) {
                cFs -= 0.1f;
                cHeight = GetHeight(bf, label, cFs);
            }
            bestH = cFs;
            curW = cHeight;
            curH = curW;
            return new Tuple<float, float, float>(fSize, curW, bestH);

        }

        /// <summary>
        /// Height used for fitting is ascent minus descent of this label at the given size.
        /// </summary>
        private static float GetHeight(StyleOptions bf, string label, float fontSize) {
            float ascent = bf.GetAscentPoint(label, fontSize);
            float descent = bf.GetDescentPoint(label, fontSize);
            return ascent - descent;
        }

        /// <summary>
        /// Page labels come from PdfPageLabels; parser-only mode gives null.
        /// </summary>
        public string[] GetPDFLabels() {
            if (oICPDFReader != null) {
                return PdfPageLabels.GetPDFLabels(oICPDFReader);
            } else {
                return null;
            }
        }

        /// <summary>
        /// Named destinations come from PdfDestinations with false as its second argument;
        /// parser-only mode gives null.
        /// </summary>
        public Hashtable GetPDFNamedDestinations() {
            if (oICPDFReader != null) {
                return PdfDestinations.GetPDFBookmarkDestinations(oICPDFReader, false);
            } else {
                return null;
            }
        }

        /// <summary>
        /// Collects the URI strings of Link annotations whose action type is URI on the given page.
        /// It returns null when the page has no annotations, an empty list when the reader is
        /// absent, and skips links whose URI string is missing.
        /// </summary>
        private List<string> GetPDFNamedLabels(int page) {
            List<string> rtn = new List<string>();
            if (oICPDFReader != null) {
                EncodableVector annots = oICPDFReader.GetPageN(page).GetAsArray(MessageKind.ANNOTS);
                if (annots == null || annots.Size == 0) {
                    return null;
                }
                foreach (GlyphReference item in annots.ArrayList) {
                    AttributeBase pdictEntry = (AttributeBase)CipherPayload.GetPdfObject(item);
                    if (pdictEntry.Get(MessageKind.SUBTYPE).Equals(MessageKind.LINK) && pdictEntry.Get(MessageKind.A) != null) {
                        AttributeBase action = (AttributeBase)pdictEntry.Get(MessageKind.A);
                        if (action.Get(MessageKind.S).Equals(MessageKind.URI)) {
                            DataMessage uriString = action.GetAsString(MessageKind.URI);
                            if (uriString != null) {
                                rtn.Add(uriString.ToString());
                            }
                        }
                    }
                }
            }
            return rtn;
        }

        /// <summary>
        /// Outline entries come from PdfOutlines; parser-only mode gives null.
        /// </summary>
        public ArrayList GetBookmarks() {
            if (oICPDFReader != null) {
                return PdfOutlines.GetPDFOutlines(oICPDFReader);
            } else {
                return null;
            }
        }

        /// <summary>
        /// Builds a new PDF holding pages startPage through endPage inclusive, so 2 and 4 give
        /// three pages. The document's initial size is startPage's size with rotation applied, and
        /// each source page is imported and added as its own page; if startPage is greater than
        /// endPage nothing is imported. GetBitmap and GetPageText use it to isolate one page for
        /// the parser.
        /// </summary>
        public byte[] ExtractPages(int startPage, int endPage) {
            if (oICPDFReader != null) {
                using (MemoryStream tmpMs = new MemoryStream()) {
                    Arguments oCopy = new Arguments(oICPDFReader.GetPageSizeWithRotation(startPage));
                    PdfWriter _newDoc = new PdfWriter(oCopy, tmpMs);
                    oCopy.Open();
                    for (int i = startPage; i <= endPage; i++) {
                        CenteredPaint copyPage = _newDoc.GetImportedPage(oICPDFReader, i);
                        _newDoc.AddPage(copyPage);
                    }
                    oCopy.Close();
                    return tmpMs.ToArray();
                }
            } else {
                return null;
            }
        }

        /// <summary>
        /// Extracts one page through ExtractPages, reopens it, removes unused objects and writes it
        /// again through PdfSaver with FormFlattening set. GetPageWordList loads this variant
        /// instead of the plain ExtractPages output.
        /// </summary>
        public byte[] ExtractRawPage(int page) {
            CipherPayload reader = new CipherPayload(ExtractPages(page, page));
            if (reader != null) {
                using (MemoryStream re = new MemoryStream()) {
                    reader.RemoveUnusedObjects();
                    PdfSaver stamp = new PdfSaver(reader, re);
                    stamp.FormFlattening = true;
                    stamp.Close();
                    byte[] result = re.ToArray();
                    return result;
                }
            } else {
                return null;
            }
        }

        /// <summary>
        /// Static single-page copy that opens its own reader over the given bytes; page numbers
        /// start at 1, as in the reader loops elsewhere.
        /// </summary>
        public static byte[] ExtractPage(byte[] stream, int page) {
            Arguments oCopy = null;
            PdfWriter newDoc = null;
            CipherPayload oICPDFReader = new CipherPayload(stream);
            if (oICPDFReader != null) {
                using (MemoryStream tmpMs = new MemoryStream()) {
                    oCopy = new Arguments(oICPDFReader.GetPageSizeWithRotation(page));
                    newDoc = new PdfWriter(oCopy, tmpMs);
                    oCopy.Open();
                    CenteredPaint copyPage = newDoc.GetImportedPage(oICPDFReader, page);
                    newDoc.AddPage(copyPage);
                    oCopy.Close();
                    return tmpMs.ToArray();
                }
            } else {
                return null;
            }
        }

        /// <summary>
        /// Copies every page, 1 through NumberOfPages, into a new document whose initial size is
        /// page 1's rotated size; the reader is closed before the bytes are returned.
        /// </summary>
        public static byte[] ExtractDocument(byte[] stream) { 
            Arguments oCopy = null;
            PdfWriter newDoc = null;
            CipherPayload oICPDFReader = new CipherPayload(stream);
            if (oICPDFReader != null) {
                using (MemoryStream tmpMs = new MemoryStream()) {
                    oCopy = new Arguments(oICPDFReader.GetPageSizeWithRotation(1));
                    newDoc = new PdfWriter(oCopy, tmpMs);
                    oCopy.Open();
                    for (int i = 1; i <= oICPDFReader.NumberOfPages; i++) {
                        CenteredPaint copyPage = newDoc.GetImportedPage(oICPDFReader, i);
                        newDoc.AddPage(copyPage);
                    }
                    oCopy.Close();
                    oCopy = null;
                    oICPDFReader.Close();
                    oICPDFReader = null;
                    return tmpMs.ToArray();
                }
            } else {
                return null;
            }
        }

        /// <summary>
        /// Same copy as the byte-array overload, reading from a file opened with FileMode.Open, so
        /// a missing file throws before any document is built.
        /// </summary>
        public static byte[] ExtractDocument(string fileName) {
            Arguments oCopy = null;
            PdfWriter newDoc = null;
            CipherPayload oICPDFReader = new CipherPayload(new FileStream(fileName, FileMode.Open));
            if (oICPDFReader != null) {
                using (MemoryStream tmpMs = new MemoryStream()) {
                    oCopy = new Arguments(oICPDFReader.GetPageSizeWithRotation(1));
                    newDoc = new PdfWriter(oCopy, tmpMs);
                    oCopy.Open();
                    for (int i = 1; i <= oICPDFReader.NumberOfPages; i++) {
                        CenteredPaint copyPage = newDoc.GetImportedPage(oICPDFReader, i);
                        newDoc.AddPage(copyPage);
                    }
                    oCopy.Close();
                    oCopy = null;
                    oICPDFReader.Close();
                    oICPDFReader = null;
                    return tmpMs.ToArray();
                }
            } else {
                return null;
            }
        }

        /// <summary>
        /// Builds a one-page PDF as large as the bitmap's pixel width and height, with the image at
        /// the origin. Before content is added it sets the conformance value and attaches an output
        /// intent naming sRGB; XMP metadata is created just before Close, the same order
        /// InitializeWriter and CloseWriter follow. Optional text adds labels over the image.
        /// </summary>
        public static byte[] ConvertToPDFA(System.Drawing.Bitmap img, ImageFormat format, long jpegQuality = 80, string text = "") {
            Arguments oCopy = new Arguments(new ColorSpaceInfo(img.Width, img.Height));
            using (MemoryStream tmpMs = new MemoryStream()) {
                Context oWriter = Context.GetInstance(oCopy, tmpMs);
                // Conformance is set before Open, and the output intent is added after Open but
                // before any page content.
                oWriter.PDFXConformance = PDFAConformance;
                oCopy.Open();
                AttributeBase intent = new AttributeBase(MessageKind.OUTPUTINTENT);
                intent.Put(MessageKind.OUTPUTCONDITION, new DataMessage("sRGB IEC61966-2.1"));
                intent.Put(MessageKind.OUTPUTCONDITIONIDENTIFIER, new DataMessage("sRGB IEC61966-2.1"));
                intent.Put(MessageKind.S, MessageKind.GTS_PDFA1);
                PdfImportedPage iccStream = new PdfImportedPage(PdfStreamFactory.GetInstance(CyraNia.Utilities.Helper.GetResourceObject("CyraNia.Imaging.Plugins.iccprofile.sRGBProfile.icc")));
                // The Alternate key is removed from the embedded ICC profile stream before it is
                // written to the body, and its indirect reference becomes the intent's
                // DestOutputProfile.
                iccStream.Remove(MessageKind.ALTERNATE);
                intent.Put(MessageKind.DESTOUTPUTPROFILE, oWriter.AddToBody(iccStream).IndirectReference);
                oWriter.ExtraCatalog.Put(MessageKind.OUTPUTINTENTS, new EncodableVector(intent));
                Canvas oImage = Canvas.GetInstance(img, format, jpegQuality);
                oImage.SetAbsolutePosition(0, 0);
                oCopy.Add(oImage);
                if (!string.IsNullOrEmpty(text)) {
                    BrushBase oContent = oWriter.DirectContent;
                    // Text rendering mode 3 in PDF neither fills nor strokes glyphs, so the labels
                    // exist in the content as text without being painted over the image.
                    oContent.SetTextRenderingMode(3);
                    byte[] iccProfile = CyraNia.Utilities.Helper.GetResourceObject("CyraNia.Imaging.Plugins.fonts.tahoma.ttf");
                    // Builds the label font from the embedded Tahoma bytes with the "1252"
                    // encoding argument; the same font serves every label.
                    StyleOptions bf = StyleOptions.CreateFont("tahoma.ttf", "1252", true, true, iccProfile, null);
                    oContent.SaveState();
                    Tuple<float, float, float> lInfo = null;
                    // The text holds entries separated by ';', each "x,y,width,height,label"; an
                    // entry that does not split into exactly five parts, such as one whose label
                    // contains a comma, is skipped.
                    string[] labels = text.Split(Convert.ToChar(";"));
                    foreach (string label in labels) {
                        double value = 100.0;
                        string[] lInfos = label.Split(Convert.ToChar(","));
                        if (lInfos.Length == 5) {
                            Rectangle r = new Rectangle(lInfos[0].ToSafeInt(), lInfos[1].ToSafeInt(), lInfos[2].ToSafeInt(), lInfos[3].ToSafeInt());
                            lInfo = FindLabelDimensions(bf, lInfos[4].ToString(), r.Width, r.Height);
                            if (lInfo.Item2 > 0) {
                                // Horizontal scaling is Item1 as a percentage of Item2, the size
                                // passed to Draw below: for (20, 12, 12) it is 20 * 100 / 12,
                                // about 166.7, stretching the smaller glyphs back across the box
                                // width.
                                value = lInfo.Item1 * 100f / lInfo.Item2;
                                oContent.BeginText();
                                oContent.SetHorizontalScaling((float)value);
                                // The box's y is measured from the top of the image while the page
                                // origin is at the bottom, so the text origin is img.Height - r.Y
                                // minus Item2, shifted by half of (Item3 - Item2). With img.Height
                                // 1000, r.Y 100 and Item2 and Item3 both 12, the origin sits at y
                                // 888.
                                oContent.SetTextMatrix(r.X, (img.Height - r.Y) - lInfo.Item2 + ((lInfo.Item3 - lInfo.Item2) / 2));
                                oContent.Draw(bf, lInfo.Item2);
                                oContent.ShowText(lInfos[4].ToString());
                                oContent.EndText();
                            }
                        }
                    }
                    // Pairs with SaveState before the loop, so horizontal scaling and other text
                    // state changed for the labels are undone before the document is finished.
                    oContent.RestoreState();
                }
                // XMP metadata is created while the document is still open, since it has to be in
                // place before Close.
                oWriter.CreateXmpMetadata();
                oCopy.Close();
                return tmpMs.ToArray();
            }
        }

        /// <summary>
        /// Same image and label layout as the bitmap ConvertToPDFA, but with no conformance value,
        /// output intent or XMP metadata; the writer is closed after the document.
        /// </summary>
        public static byte[] ConvertToPDF(System.Drawing.Bitmap img, ImageFormat format, long jpegQuality = 80, string text = "") {

            Arguments oCopy = new Arguments(new ColorSpaceInfo(img.Width, img.Height));
            using (MemoryStream tmpMs = new MemoryStream()) {
                Context oWriter = Context.GetInstance(oCopy, tmpMs);
                oCopy.Open();
                Canvas oImage = Canvas.GetInstance(img, format, jpegQuality);
                oImage.SetAbsolutePosition(0, 0);
                oCopy.Add(oImage);
                if (!string.IsNullOrEmpty(text)) {
                    BrushBase oContent = oWriter.DirectContent;
                    oContent.SetTextRenderingMode(3);
                    byte[] iccProfile = CyraNia.Utilities.Helper.GetResourceObject("CyraNia.Imaging.Plugins.fonts.tahoma.ttf");
                    StyleOptions bf = StyleOptions.CreateFont("tahoma.ttf", "1252", true, true, iccProfile, null);
                    oContent.SaveState();
                    Tuple<float, float, float> lInfo = null;
                    string[] labels = text.Split(Convert.ToChar(";"));
                    foreach (string label in labels) {
                        float value = 100;
                        string[] lInfos = label.Split(Convert.ToChar(","));
                        if (lInfos.Length == 5) {
                            Rectangle r = new Rectangle(lInfos[0].ToSafeInt(), lInfos[1].ToSafeInt(), lInfos[2].ToSafeInt(), lInfos[3].ToSafeInt());
                            lInfo = FindLabelDimensions(bf, lInfos[4].ToString(), r.Width, r.Height);
                            if (lInfo.Item2 > 0) {
                                value = lInfo.Item1 * 100f / lInfo.Item2;
                                oContent.BeginText();
                                oContent.SetHorizontalScaling(value);
                                oContent.SetTextMatrix(r.X, (img.Height - r.Y) - lInfo.Item2 + ((lInfo.Item3 - lInfo.Item2) / 2));
                                oContent.Draw(bf, lInfo.Item2);
                                oContent.ShowText(lInfos[4].ToString());
                                oContent.EndText();
                            }
                        }
                    }
                    oContent.RestoreState();
                }
                oCopy.Close();
                oWriter.Close();
                return tmpMs.ToArray();
            }
        }

        /// <summary>
        /// Re-imports every page of an existing PDF into a new document carrying the conformance
        /// value and the sRGB output intent; the document starts at PdfDefaults.DefaultPageSize and
        /// each imported page is added as its own page before XMP metadata is created.
        /// </summary>
        public static byte[] ConvertToPDFA(byte[] stream) {
            CipherPayload _reader = new CipherPayload(new MemoryStream(stream));
            Arguments _document = new Arguments(PdfDefaults.DefaultPageSize);
            using (MemoryStream tmpMs = new MemoryStream()) {
                PdfWriter _newDoc = new PdfWriter(_document, tmpMs);
                _newDoc.PDFXConformance = PDFAConformance;
                _document.Open();
                AttributeBase intent = new AttributeBase(MessageKind.OUTPUTINTENT);
                intent.Put(MessageKind.OUTPUTCONDITION, new DataMessage("sRGB IEC61966-2.1"));
                intent.Put(MessageKind.OUTPUTCONDITIONIDENTIFIER, new DataMessage("sRGB IEC61966-2.1"));
                intent.Put(MessageKind.S, MessageKind.GTS_PDFA1);
                PdfImportedPage iccStream = new PdfImportedPage(PdfStreamFactory.GetInstance(CyraNia.Utilities.Helper.GetResourceObject("CyraNia.Imaging.Plugins.iccprofile.sRGBProfile.icc")));
                iccStream.Remove(MessageKind.ALTERNATE);
                intent.Put(MessageKind.DESTOUTPUTPROFILE, _newDoc.AddToBody(iccStream).IndirectReference);
                _newDoc.ExtraCatalog.Put(MessageKind.OUTPUTINTENTS, new EncodableVector(intent));
                CenteredPaint page = null;
                for (int i = 1; i <= _reader.NumberOfPages; i++) {
                    page = _newDoc.GetImportedPage(_reader, i);
                    _newDoc.AddPage(page);
                }
                _newDoc.CreateXmpMetadata();
                _document.Close();
                return tmpMs.ToArray();
            }
        }

        /// <summary>
        /// Produces a new PDF at the document's default size after adding one SlotSetter created
        /// with 1; the document is closed before the writer.
        /// </summary>
        public byte[] NewPDFDocument() {
            Arguments oCopy = new Arguments();
            using (MemoryStream tmpMs = new MemoryStream()) {
                Context oWriter = Context.GetInstance(oCopy, tmpMs);
                oCopy.Open();
                oCopy.Add(new SlotSetter(1));
                oCopy.Close();
                oWriter.Close();
                return tmpMs.ToArray();
            }
        }

        /// <summary>
        /// Page size is w and h multiplied by 0.72, so w 850 and h 1100 give a page of 612 by 792
        /// points.
        /// </summary>
        public byte[] NewPDFDocument(float w, float h) {
            Arguments oCopy = new Arguments(new ColorSpaceInfo(0, 0, w * 0.72f, h * 0.72f));
            using (MemoryStream tmpMs = new MemoryStream()) {
                Context oWriter = Context.GetInstance(oCopy, tmpMs);
                oCopy.Open();
                oCopy.Add(new SlotSetter(1));
                oCopy.Close();
                oWriter.Close();
                return tmpMs.ToArray();
            }
        }

        /// <summary>
        /// In reader mode the page is cut out with ExtractPages, loaded into a fresh parser and
        /// rendered as page 1 at the given dpi, and the raster flags are read for that same page;
        /// the parser is disposed in finally even when rendering throws. In parser-only mode the
        /// parser from the constructor renders the page number directly and stays loaded.
        /// </summary>
        public System.Drawing.Bitmap GetBitmap(int page, int dpi, bool useRaster = false) {
            if (this.oICPDFReader != null) {
                try {
                    if (this.oICPDFParser == null) {
                        // The parser is created with FPath, which is empty when a stream
                        // constructor was used.
                        this.oICPDFParser = new ICPDFParser(this.FPath);
                        if (!this.oICPDFParser.IsAssemblyLoaded) {
                            throw new Exception(Localizer.Resources.ExceptionMessages.EM_PDF_DLL_NOT_LOADED);
                        }
                    }
                    oICPDFParser.RenderDPI = dpi;
                    byte[] iPdf = ExtractPages(page, page);
                    oICPDFParser.LoadPDF(iPdf);
                    Bitmap result = oICPDFParser.GetBitmap(1, dpi);
                    UsedRasterMeasure = oICPDFParser.GetUsedRasterMeasure(1);
                    PageIsRaster = oICPDFParser.GetPageIsRaster(1);
                    return result;
                } finally {
                    if (this.oICPDFParser != null) {
                        this.oICPDFParser.Dispose();
                        this.oICPDFParser = null;
                    }
                }
            }

            if (this.oICPDFParser != null) {
                oICPDFParser.RenderDPI = dpi;
                Bitmap result = oICPDFParser.GetBitmap(page, dpi);
                UsedRasterMeasure = oICPDFParser.GetUsedRasterMeasure(page);
                PageIsRaster = oICPDFParser.GetPageIsRaster(page);
                return result;
            }

            return null;
        }

        /// <summary>
        /// Same reader-mode pattern as GetBitmap: extract the page, load it into a temporary
        /// parser, read page 1's text and dispose the parser. With only the parser it reads the
        /// page directly, and with neither back end it returns an empty string rather than null.
        /// </summary>
        public string GetPageText(int page) {
            if (this.oICPDFReader != null) {
                try {
                    if(this.oICPDFParser == null) {
                        this.oICPDFParser = new ICPDFParser(this.FPath);
                        if(!this.oICPDFParser.IsAssemblyLoaded) {
                            throw new Exception(Localizer.Resources.ExceptionMessages.EM_PDF_DLL_NOT_LOADED);
                        }
                    }
                    byte[] iPdf = ExtractPages(page, page);
                    oICPDFParser.LoadPDF(iPdf);
                    string result = oICPDFParser.GetPageText(1);
                    return result;
                } finally {
                    if(this.oICPDFParser != null) {
                        this.oICPDFParser.Dispose();
                        this.oICPDFParser = null;
                    }
                }
            } else if (this.oICPDFParser != null) {
                return oICPDFParser.GetPageText(page);
            } else {
                return string.Empty;
            }
        }

        /// <summary>
        /// Reader mode calls GetPageSize, not the rotation-aware GetPageSizeWithRotation that
        /// ExtractPages uses; parser mode asks the parser for width and height; with neither it
        /// returns an empty SizeF.
        /// </summary>
        public SizeF GetPageSize(int page) {
            if (this.oICPDFReader != null) {
                ColorSpaceInfo pdfRectangle = oICPDFReader.GetPageSize(page);
                return new System.Drawing.SizeF(pdfRectangle.Width, pdfRectangle.Height);
            } else if(this.oICPDFParser != null) {
                return new System.Drawing.SizeF(oICPDFParser.GetPageWidth(page), oICPDFParser.GetPageHeight(page));
            } else {
                return new System.Drawing.SizeF();
            }
        }

        /// <summary>
        /// Reader mode loads the flattened page from ExtractRawPage into a temporary parser and
        /// converts each word with ToICPDFTextWord. Parser-only mode returns the parser's own
        /// enumerable without that conversion, and null comes back with neither back end.
        /// </summary>
        public System.Collections.IEnumerable GetPageWordList(int page) {
            if(this.oICPDFReader != null) {
                try {
                    if(this.oICPDFParser == null) {
                        this.oICPDFParser = new ICPDFParser(this.FPath);
                        if(!this.oICPDFParser.IsAssemblyLoaded) {
                            throw new Exception(Localizer.Resources.ExceptionMessages.EM_PDF_DLL_NOT_LOADED);
                        }
                    }
                    byte[] iPdf = ExtractRawPage(page);
                    oICPDFParser.LoadPDF(iPdf);
                    IEnumerable result = oICPDFParser.GetPageWordList(1);
                    // Words are copied into a list inside the try, so enumeration finishes before
                    // the finally disposes the parser.
                    List<ICPDFParser.ICPDFTextWord> tmp = new List<ICPDFParser.ICPDFTextWord>();
                    foreach (var item in result) {
                        ICPDFParser.ICPDFTextWord rtnItem = ICPDFParser.ToICPDFTextWord(item);
                        tmp.Add(rtnItem);
                    }
                    return tmp;
                } finally {
                    if(this.oICPDFParser != null) {
                        this.oICPDFParser.Dispose();
                        this.oICPDFParser = null;
                    }
                }
            } else {
                if(this.oICPDFParser != null) {
                    return oICPDFParser.GetPageWordList(page);
                } else {
                    return null;
                }
            }

        }

        /// <summary>
        /// Starts an incremental document written straight to the caller's FileStream.
        /// pdfOutputStream is not set here, so CloseWriter returns null unless the other overload
        /// set it earlier. With conform true the conformance value is set before Open and the sRGB
        /// output intent is attached after it.
        /// </summary>
        public void InitializeWriter(System.IO.FileStream stream, bool conform = false) {
            oCopy = new Arguments();
            oPDFWriter = new PdfWriter(oCopy, stream);
            if (conform) { oPDFWriter.PDFXConformance = PDFAConformance; }
            oCopy.Open();
            if (conform) {
                AttributeBase intent = new AttributeBase(MessageKind.OUTPUTINTENT);
                intent.Put(MessageKind.OUTPUTCONDITION, new DataMessage("sRGB IEC61966-2.1"));
                intent.Put(MessageKind.OUTPUTCONDITIONIDENTIFIER, new DataMessage("sRGB IEC61966-2.1"));
                intent.Put(MessageKind.S, MessageKind.GTS_PDFA1);
                PdfImportedPage iccStream = new PdfImportedPage(PdfStreamFactory.GetInstance(CyraNia.Utilities.Helper.GetResourceObject("CyraNia.Imaging.Plugins.iccprofile.sRGBProfile.icc")));
                iccStream.Remove(MessageKind.ALTERNATE);
                intent.Put(MessageKind.DESTOUTPUTPROFILE, oPDFWriter.AddToBody(iccStream).IndirectReference);
                oPDFWriter.ExtraCatalog.Put(MessageKind.OUTPUTINTENTS, new EncodableVector(intent));
            }
        }

        /// <summary>
        /// Initializes the writer. Output stream will be outputted to pdfOutputStream as byte[] 
        /// Make sure to call CloseWriter() to get the actual result or memory will never be 
        /// cleared.
        /// </summary>
        /// <param name="conform">If set to <c>true</c> conform.</param>
        public void InitializeWriter(bool conform = false) {
            // This overload buffers output in a new MemoryStream, whose bytes CloseWriter returns
            // once the document is closed.
            pdfOutputStream = new MemoryStream();
            oCopy = new Arguments();
            oPDFWriter = new PdfWriter(oCopy, pdfOutputStream);
            if (conform) { oPDFWriter.PDFXConformance = PDFAConformance; }
            oCopy.Open();
            if (conform) {
                AttributeBase intent = new AttributeBase(MessageKind.OUTPUTINTENT);
                intent.Put(MessageKind.OUTPUTCONDITION, new DataMessage("sRGB IEC61966-2.1"));
                intent.Put(MessageKind.OUTPUTCONDITIONIDENTIFIER, new DataMessage("sRGB IEC61966-2.1"));
                intent.Put(MessageKind.S, MessageKind.GTS_PDFA1);
                PdfImportedPage iccStream = new PdfImportedPage(PdfStreamFactory.GetInstance(CyraNia.Utilities.Helper.GetResourceObject("CyraNia.Imaging.Plugins.iccprofile.sRGBProfile.icc")));
                iccStream.Remove(MessageKind.ALTERNATE);
                intent.Put(MessageKind.DESTOUTPUTPROFILE, oPDFWriter.AddToBody(iccStream).IndirectReference);
                oPDFWriter.ExtraCatalog.Put(MessageKind.OUTPUTINTENTS, new EncodableVector(intent));
            }
        }

        /// <summary>
        /// Imports a page from this manager's own reader into the writer; it does nothing before
        /// InitializeWriter or in parser-only mode.
        /// </summary>
        public void AddPDFPage(int page) {
            if (oPDFWriter != null) {
                if (oICPDFReader != null) {
                    CenteredPaint copyPage = oPDFWriter.GetImportedPage(oICPDFReader, page);
                    oPDFWriter.AddPage(copyPage);
                }
            }
        }

        /// <summary>
        /// Sets the permissions to "pdfIn" and outputs to returned result.
        /// </summary>
        /// <param name="pdfIn">The PDFin.</param>
        /// <param name="secret">The secret.</param>
        /// <param name="permissions">The permissions.</param>
        /// <param name="openPass">if set to <c>true</c> [open pass].</param>
        /// <param name="use128Bits">if set to <c>true</c> [use128 bits].</param>
        public byte[] SecurePDF(byte[] pdfIn, string secret, int permissions, bool openPass, bool use128Bits = true) {
            // Encrypts pdfIn into a new byte array. secret is always passed as the second password
            // argument, and as the first only when openPass is true; otherwise null goes there.
            using (MemoryStream stream = new MemoryStream(pdfIn)) {
                using (MemoryStream newDoc = new MemoryStream()) {
                    PdfEncryptor.Encrypt(new CipherPayload(stream), newDoc, use128Bits, openPass ? secret : null, secret, permissions);
                    byte[] result = newDoc.ToArray();
                    return result;
                }
            }


        }

        /// <summary>
        /// Sets the permissions to the "pdfIn" result and ovewrite input file again.
        /// </summary>
        /// <param name="pdfIn">The PDFin.</param>
        /// <param name="secret">The secret.</param>
        /// <param name="permissions">The permissions.</param>
        /// <param name="openPass">if set to <c>true</c> [open pass].</param>
        /// <param name="use128Bits">if set to <c>true</c> [use128 bits].</param>
        public void SecurePDF(string pdfIn, string secret, int permissions, bool openPass, bool use128Bits = true) {
            // The whole file is read into memory before the output stream is opened with
            // FileMode.Create, which truncates pdfIn; opening the output first would empty the
            // input before it is read.
            using (MemoryStream stream = new MemoryStream(File.ReadAllBytes(pdfIn))) {
                using (Stream newDoc = new FileStream(pdfIn, FileMode.Create, FileAccess.Write, FileShare.None)) {
                    PdfEncryptor.Encrypt(new CipherPayload(stream), newDoc, use128Bits, openPass ? secret : null, secret, permissions);
                }
            }
        }

        /// <summary>
        /// Secures the PDF.
        /// </summary>
        /// <param name="pdfIn">The pdfIn file name.</param>
        /// <param name="pdfOut">The pdfOut file name</param>
        /// <param name="secret">The secret.</param>
        /// <param name="permissions">The permissions.</param>
        /// <param name="openPass">if set to <c>true</c> [open pass].</param>
        /// <param name="use128Bits">if set to <c>true</c> [use128 bits].</param>
        public void SecurePDF(string pdfIn, string pdfOut, string secret, int permissions, bool openPass, bool use128Bits = true) {
            // Reads pdfIn through a stream that shares read access only and writes pdfOut with no
            // sharing, so passing the same path for both fails when the output is opened.
            using (Stream inStream = new FileStream(pdfIn, FileMode.Open, FileAccess.Read, FileShare.Read)) {
                using (Stream newStream = new FileStream(pdfOut, FileMode.Create, FileAccess.Write, FileShare.None)) {
                    PdfEncryptor.Encrypt(new CipherPayload(inStream), newStream, use128Bits, openPass ? secret : null, secret, permissions);
                }
            }
        }

        /// <summary>
        /// Imports only page 1 of the given PDF bytes; it does nothing before InitializeWriter.
        /// </summary>
        public void AddPDFPage(byte[] stream) {
            if (oPDFWriter != null) {
                CipherPayload pdfMain = new CipherPayload(stream);
                CenteredPaint copyPage = oPDFWriter.GetImportedPage(pdfMain, 1);
                oPDFWriter.AddPage(copyPage);
            }
        }

        /// <summary>
        /// Ends the InitializeWriter sequence: XMP metadata is added only when the writer holds the
        /// conformance value, then the document is closed and the buffered bytes returned. oCopy
        /// and oPDFWriter stay set, so Dispose closes them again later.
        /// </summary>
        public byte[] CloseWriter() {
            if (oPDFWriter != null) {
                if (oPDFWriter.PDFXConformance == PDFAConformance) {
                    oPDFWriter.CreateXmpMetadata();
                }
            }
            if (oCopy != null) {
                oCopy.Close();
            }
            if (pdfOutputStream != null) {
                return pdfOutputStream.ToArray();
            } else {
                return null;
            }
        }

        /// <summary>
        /// Builds a w by h document with zero margins and appends page 1 of each byte array in list
        /// order, so three single-page PDFs give a three-page result. Conformance, output intent
        /// and XMP metadata follow the same order as InitializeWriter and CloseWriter.
        /// </summary>
        public byte[] CombinePDFPages(List<byte[]> pages, int w, int h, bool conform = false) {
            Arguments doc = new Arguments(new ColorSpaceInfo(w, h), 0, 0, 0, 0);
            using (MemoryStream stream = new MemoryStream()) {
                PdfWriter writer = new PdfWriter(doc, stream);
                if (conform) {
                    writer.PDFXConformance = PDFAConformance;
                }
                doc.Open();

                if (conform) {
                    AttributeBase intent = new AttributeBase(MessageKind.OUTPUTINTENT);
                    intent.Put(MessageKind.OUTPUTCONDITION, new DataMessage("sRGB IEC61966-2.1"));
                    intent.Put(MessageKind.OUTPUTCONDITIONIDENTIFIER, new DataMessage("sRGB IEC61966-2.1"));
                    intent.Put(MessageKind.S, MessageKind.GTS_PDFA1);
                    PdfImportedPage iccStream = new PdfImportedPage(PdfStreamFactory.GetInstance(CyraNia.Utilities.Helper.GetResourceObject("CyraNia.Imaging.Plugins.iccprofile.sRGBProfile.icc")));
                    iccStream.Remove(MessageKind.ALTERNATE);
                    intent.Put(MessageKind.DESTOUTPUTPROFILE, writer.AddToBody(iccStream).IndirectReference);
                    writer.ExtraCatalog.Put(MessageKind.OUTPUTINTENTS, new EncodableVector(intent));
                }

                for (int i = 0; i < pages.Count; i++) {
                    CipherPayload pdfMain = new CipherPayload(pages[i]);
                    CenteredPaint copyPage = writer.GetImportedPage(pdfMain, 1);
                    writer.AddPage(copyPage);
                }

                if (writer != null && writer.PDFXConformance == PDFAConformance) {
                    writer.CreateXmpMetadata();
                }
                if (doc != null) {
                    doc.Close();
                }
                return stream.ToArray();
            }
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Releases the reader, parser, owned stream, writer and document in that order, nulling
        /// each so a second Dispose call skips them.
        /// </summary>
        public void Dispose() {
            if (this.oICPDFReader != null) {
                this.oICPDFReader.Close();
                this.oICPDFReader = null;
            }
            if (this.oICPDFParser != null) {
                this.oICPDFParser.Dispose();
                this.oICPDFParser = null;
            }
            if (this.oStream != null) {
                this.oStream.Close();
                this.oStream.Dispose();
                this.oStream = null;
            }
            if (this.oPDFWriter != null) {
                this.oPDFWriter.Close();
                this.oPDFWriter = null;

            }
            if (this.oCopy != null) {
                this.oCopy.Close();
                this.oCopy = null;
            }

        }

        #endregion
    }
}
