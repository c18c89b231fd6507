/*
 * Wraps a document engine that is loaded at run time from a separate assembly and reached only
 * through reflection, using member names passed as strings. It exposes PDF and XPS loading, page
 * measurements, text, word lists, rendered bitmaps and the document outline. The constructor
 * obtains the engine object once. One of the Load methods must succeed before any page can be
 * queried. Every page query goes through icpdfGetPageContext, which caches the most recently
 * selected page object. The nested classes are plain targets that Helper.CopyObject fills from the
 * engine's own objects. When the engine or a value is missing, members return 0, false, null or an
 * empty string instead of throwing.
 */
namespace CyraNia.Imaging.Plugins
{
    using CyraNia.Utilities;
    using CyraNia.Utilities.Reflection;
    using Helper = CyraNia.Utilities.Reflection.Helper;
    using System;
    using System.Collections;
    using System.Drawing;

    public class ICPDFParser : IDisposable
    {
        /// <summary>
        /// Engine object returned by Helper.LoadAssembly; every public member checks it for null
        /// first, and Dispose sets it back to null.
        /// </summary>
        private object icpdf_mupdfAsm;
        /// <summary>
        /// Static, so it is shared by all instances: the first constructor that resolves a path
        /// fixes it, and later constructors ignore their path argument.
        /// </summary>
        private static string icpdf_mupdfAsmPath;
        /// <summary>
        /// Cached engine page object for icpdfLastPageNumber; the page getters read it right after
        /// icpdfGetPageContext has refreshed it.
        /// </summary>
        private object icpdf_mupdfContext;
        private int icpdfLastPageNumber;
        /// <summary>
        /// Outline cached by the Outline property and cleared by each Load method, so a new
        /// document never shows the previous document's outline.
        /// </summary>
        private IEnumerable icpdfOutline;
        private byte[] LastPdfByteArray;

        /// <summary>
        /// An empty or null path falls back to SystemTools.FindAssemblyPath. If that also yields
        /// null, the static path stays null and the next construction searches again.
        /// </summary>
        public ICPDFParser(string path)
        {
            string assemblyName = "CyraNia.ThirdParty.MuPDF.dll";
            if (icpdf_mupdfAsmPath == null)
            {
                icpdf_mupdfAsmPath = path;
                if (string.IsNullOrEmpty(path))
                {
                    icpdf_mupdfAsmPath = SystemTools.FindAssemblyPath(assemblyName, false);
                }
            }
            if (this.icpdf_mupdfAsm == null)
            {
                // The name passed is the file name without ".dll", together with the fully
                // qualified name of the type to use from that assembly.
                this.icpdf_mupdfAsm = Helper.LoadAssembly(icpdf_mupdfAsmPath, System.IO.Path.GetFileNameWithoutExtension(assemblyName), "CyraNia.ThirdParty.MuPDF.ICPDF");
            }
        }

        /// <summary>
        /// Every page getter follows the same pattern: select the page through icpdfGetPageContext,
        /// read one named property from the cached page object, and convert it. An unavailable page
        /// or a null property value gives the default.
        /// </summary>
        public bool GetPageIsRaster(int PageNumber)
        {
            object propertyValue;
            if (this.icpdfGetPageContext(PageNumber) != null)
            {
                // The getter reads the field rather than the returned value; both refer to the
                // same object once icpdfGetPageContext succeeds.
                propertyValue = Helper.GetPropertyValue(this.icpdf_mupdfContext, "IsRaster");
                if (propertyValue != null)
                {
                    return Convert.ToBoolean(propertyValue);
                }
            }
            return false;
        }

        public double GetPageHeight(int PageNumber)
        {
            object propertyValue;
            if (this.icpdfGetPageContext(PageNumber) != null)
            {
                propertyValue = Helper.GetPropertyValue(this.icpdf_mupdfContext, "Height");
                if (propertyValue != null)
                {
                    return Convert.ToDouble(propertyValue);
                }
            }
            return 0.0;
        }

        /// <summary>
        /// Returns the engine's raw word objects; each item can be turned into an ICPDFTextWord
        /// with ToICPDFTextWord.
        /// </summary>
        public IEnumerable GetPageWordList(int PageNumber)
        {
            if (this.icpdfGetPageContext(PageNumber) != null)
            {
                return (Helper.GetPropertyValue(this.icpdf_mupdfContext, "WordList") as IEnumerable);
            }
            return null;
        }

        /// <summary>
        /// Asks the engine's page object to render at the given DPI; any result that is not a
        /// Bitmap becomes null through the as cast.
        /// </summary>
        public Bitmap GetBitmap(int PageNumber, double DPI)
        {
            if (this.icpdfGetPageContext(PageNumber) != null)
            {
                return (Helper.InvokeMember(this.icpdf_mupdfContext, "GetBitmap", DPI) as Bitmap);
            }
            return null;
        }

        public double GetPageResHeight(int PageNumber)
        {
            object propertyValue;
            if (this.icpdfGetPageContext(PageNumber) != null)
            {
                propertyValue = Helper.GetPropertyValue(this.icpdf_mupdfContext, "ResHeight");
                if (propertyValue != null)
                {
                    return Convert.ToDouble(propertyValue);
                }
            }
            return 0.0;
        }

        public double GetPageResolution(int PageNumber)
        {
            object propertyValue;
            if (this.icpdfGetPageContext(PageNumber) != null)
            {
                propertyValue = Helper.GetPropertyValue(this.icpdf_mupdfContext, "Resolution");
                if (propertyValue != null)
                {
                    return Convert.ToDouble(propertyValue);
                }
            }
            return 0.0;
        }

        public double GetPageResWidth(int PageNumber)
        {
            object propertyValue;
            if (this.icpdfGetPageContext(PageNumber) != null)
            {
                propertyValue = Helper.GetPropertyValue(this.icpdf_mupdfContext, "ResWidth");
                if (propertyValue != null)
                {
                    return Convert.ToDouble(propertyValue);
                }
            }
            return 0.0;
        }

        /// <summary>
        /// Returns an empty string when the page is unavailable, but null when the engine's Text
        /// value is not a string.
        /// </summary>
        public string GetPageText(int PageNumber)
        {
            if (this.icpdfGetPageContext(PageNumber) != null)
            {
                return (Helper.GetPropertyValue(this.icpdf_mupdfContext, "Text") as string);
            }
            return string.Empty;
        }

        /// <summary>
        /// Page-level flag, distinct from the document-level UseRasterMeasure property.
        /// </summary>
        public bool GetUsedRasterMeasure(int PageNumber)
        {
            object propertyValue;
            if (this.icpdfGetPageContext(PageNumber) != null)
            {
                propertyValue = Helper.GetPropertyValue(this.icpdf_mupdfContext, "PageUsedRasterMeasure");
                if (propertyValue != null)
                {
                    return Convert.ToBoolean(propertyValue);
                }
            }
            return false;
        }

        public double GetPageWidth(int PageNumber)
        {
            object propertyValue;
            if (this.icpdfGetPageContext(PageNumber) != null)
            {
                propertyValue = Helper.GetPropertyValue(this.icpdf_mupdfContext, "Width");
                if (propertyValue != null)
                {
                    return Convert.ToDouble(propertyValue);
                }
            }
            return 0.0;
        }

        /// <summary>
        /// The page object is looked up only when there is no cached object or the page number
        /// changes. For example, calling page 3 twice reads the engine's Pages dictionary once,
        /// then calling page 4 reads it again. If the lookup yields null, the context stays null,
        /// so the next call retries even for the same number.
        /// </summary>
        private object icpdfGetPageContext(int PageNumber)
        {
            // A null context forces a lookup even when the number matches, which covers a fresh
            // instance where icpdfLastPageNumber is still 0.
            if ((this.icpdf_mupdfContext == null) || (this.icpdfLastPageNumber != PageNumber))
            {
                if (this.icpdf_mupdfAsm == null)
                {
                    return null;
                }
                // The engine's "Pages" value must be an IDictionary keyed by page number;
                // otherwise the method returns null.
                IDictionary propertyValue = Helper.GetPropertyValue(this.icpdf_mupdfAsm, "Pages") as IDictionary;
                if (propertyValue != null)
                {
                    this.icpdf_mupdfContext = propertyValue[PageNumber];
                    this.icpdfLastPageNumber = PageNumber;
                    return this.icpdf_mupdfContext;
                }
            }
            else
            {
                return this.icpdf_mupdfContext;
            }
            return null;
        }

        /// <summary>
        /// Returns the engine's LoadPDFView result converted to bool; false if the engine is absent
        /// or the call returned null.
        /// </summary>
        public bool LoadPDF(byte[] ImageByteArray)
        {
            this.LastPdfByteArray = ImageByteArray;
            // Clearing the cached page forces icpdfGetPageContext to fetch from the new document,
            // even if the caller asks for the same page number as before.
            this.icpdf_mupdfContext = null;
            this.icpdfOutline = null;
            if (this.icpdf_mupdfAsm != null)
            {
                object loaded = Helper.InvokeMember(this.icpdf_mupdfAsm, "LoadPDFView", ImageByteArray);
                if (loaded != null)
                {
                    return Convert.ToBoolean(loaded);
                }
            }
            return false;
        }

        public bool LoadPDF(byte[] ImageByteArray, string password)
        {
            this.LastPdfByteArray = ImageByteArray;
            this.icpdf_mupdfContext = null;
            this.icpdfOutline = null;
            if (this.icpdf_mupdfAsm != null)
            {
                // The bytes and the password are passed together as an argument array, selecting
                // the engine's two-parameter LoadPDFView.
                object loaded = Helper.InvokeMember(this.icpdf_mupdfAsm, "LoadPDFView", new object[] { ImageByteArray, password });
                if (loaded != null)
                {
                    return Convert.ToBoolean(loaded);
                }
            }
            return false;
        }

        /// <summary>
        /// Same reset and conversion as LoadPDF, but it calls the engine's LoadXPSView member.
        /// </summary>
        public bool LoadXPS(byte[] ImageByteArray)
        {
            this.LastPdfByteArray = ImageByteArray;
            this.icpdf_mupdfContext = null;
            this.icpdfOutline = null;
            if (this.icpdf_mupdfAsm != null)
            {
                object loaded = Helper.InvokeMember(this.icpdf_mupdfAsm, "LoadXPSView", ImageByteArray);
                if (loaded != null)
                {
                    return Convert.ToBoolean(loaded);
                }
            }
            return false;
        }

        public bool LoadXPS(byte[] ImageByteArray, string password)
        {
            this.LastPdfByteArray = ImageByteArray;
            this.icpdf_mupdfContext = null;
            this.icpdfOutline = null;
            if (this.icpdf_mupdfAsm != null)
            {
                object loaded = Helper.InvokeMember(this.icpdf_mupdfAsm, "LoadXPSView", new object[] { ImageByteArray, password });
                if (loaded != null)
                {
                    return Convert.ToBoolean(loaded);
                }
            }
            return false;
        }

        /// <summary>
        /// Any exception from the copy is swallowed. The caller still gets a word object holding
        /// whatever was copied before the failure, or default values.
        /// </summary>
        public static ICPDFTextWord ToICPDFTextWord(object obj)
        {
            ICPDFTextWord word = new ICPDFTextWord();
            try
            {
                Helper.CopyObject(obj, word);
            }
            catch
            {
            }
            return word;
        }

        /// <summary>
        /// Keeps the raw engine node so that children and destination can be read lazily later.
        /// Unlike ToICPDFTextWord, copy exceptions reach the caller.
        /// </summary>
        public ICOutlineItem ToOutlineItem(object obj)
        {
            ICOutlineItem objOutline = new ICOutlineItem(obj);
            Helper.CopyObject(obj, objOutline);
            return objOutline;
        }

        /// <summary>
        /// Closes the engine document only when it reports more than zero pages, reading the count
        /// through ToSafeInt with 0 as the fallback. A second call does nothing, because the engine
        /// field is already null.
        /// </summary>
        public void Dispose()
        {
            if (this.icpdf_mupdfAsm != null)
            {
                if (Helper.GetPropertyValue(this.icpdf_mupdfAsm, "PagesCount").ToSafeInt(0) > 0)
                {
                    Helper.InvokeMember(this.icpdf_mupdfAsm, "ClosePDF", (object[])null);
                }
                if (this.icpdfOutline != null)
                {
                    this.icpdfOutline = null;
                }
                // After this, IsAssemblyLoaded is false, and PageCount, RenderDPI, Outline and the
                // Load methods return their defaults.
                this.icpdf_mupdfAsm = null;
            }
        }

        public bool IsAssemblyLoaded =>
            (this.icpdf_mupdfAsm != null);

        /// <summary>
        /// Read live from the engine's PagesCount each time; returns 0 before a document is loaded
        /// or when the engine is absent.
        /// </summary>
        public int PageCount
        {
            get
            {
                if (this.icpdf_mupdfAsm != null)
                {
                    object propertyValue = Helper.GetPropertyValue(this.icpdf_mupdfAsm, "PagesCount");
                    if (propertyValue != null)
                    {
                        return Convert.ToInt32(propertyValue);
                    }
                }
                return 0;
            }
        }

        public double RenderDPI
        {
            get
            {
                if (this.icpdf_mupdfAsm != null)
                {
                    object propertyValue = Helper.GetPropertyValue(this.icpdf_mupdfAsm, "RenderDPI");
                    if (propertyValue != null)
                    {
                        return Convert.ToDouble(propertyValue);
                    }
                }
                return 0.0;
            }
            // Writes the value straight to the engine; it is silently ignored when no engine is
            // loaded.
            set
            {
                if (this.icpdf_mupdfAsm != null)
                {
                    Helper.SetPropertyValue(this.icpdf_mupdfAsm, "RenderDPI", value);
                }
            }
        }

        /// <summary>
        /// Fetched once and cached until the next Load call. A null or non-enumerable result is not
        /// cached, so later reads ask the engine again.
        /// </summary>
        public IEnumerable Outline
        {
            get
            {
                if (this.icpdf_mupdfAsm != null)
                {
                    if (this.icpdfOutline == null)
                    {
                        this.icpdfOutline = Helper.GetPropertyValue(this.icpdf_mupdfAsm, "Outline") as IEnumerable;
                    }
                    return this.icpdfOutline;
                }
                return null;
            }
        }

        public bool UseRasterMeasure
        {
            get
            {
                if (this.icpdf_mupdfAsm != null)
                {
                    object propertyValue = Helper.GetPropertyValue(this.icpdf_mupdfAsm, "UseRasterMeasure");
                    if (propertyValue != null)
                    {
                        return Convert.ToBoolean(propertyValue);
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Wraps one raw outline node. Children are returned as raw engine objects, so each child
        /// must go through ToOutlineItem again to walk the tree.
        /// </summary>
        public class ICOutlineItem : IDisposable
        {
            private object icpdfOutlineItem;
            private LinkDest icpdfOutlineItemDest;
            private IEnumerable icpdfOutlineItemkids;
            /// <summary>
            /// Plain values, expected to be filled by the copy in ToOutlineItem or by the caller.
            /// </summary>
            private int icpdfOutlineItemkidsCount;
            private string icpdfOutlineItemTitle;

            public ICOutlineItem(object objOutline)
            {
                this.icpdfOutlineItem = objOutline;
            }

            /// <summary>
            /// Reads the node's "kids" value once and caches it. A null result is retried on each
            /// call, and null is returned after Dispose.
            /// </summary>
            public IEnumerable GetChildrens()
            {
                if (this.icpdfOutlineItem != null)
                {
                    if (this.icpdfOutlineItemkids == null)
                    {
                        this.icpdfOutlineItemkids = Helper.GetPropertyValue(this.icpdfOutlineItem, "kids") as IEnumerable;
                    }
                    return this.icpdfOutlineItemkids;
                }
                return null;
            }

            /// <summary>
            /// Only drops the raw node. Children or a destination already cached stay readable.
            /// </summary>
            public void Dispose()
            {
                this.icpdfOutlineItem = null;
            }

            /// <summary>
            /// Builds a LinkDest from the node's "dest" value on first use and then caches it. With
            /// no dest it returns null and retries on the next access.
            /// </summary>
            public LinkDest Destination
            {
                get
                {
                    if ((this.icpdfOutlineItemDest != null) || (this.icpdfOutlineItem == null))
                    {
                        return this.icpdfOutlineItemDest;
                    }
                    object propertyValue = Helper.GetPropertyValue(this.icpdfOutlineItem, "dest");
                    if (propertyValue != null)
                    {
                        this.icpdfOutlineItemDest = new LinkDest();
                        Helper.CopyObject(propertyValue, this.icpdfOutlineItemDest);
                        return this.icpdfOutlineItemDest;
                    }
                    return null;
                }
            }

            public int KidsCount
            {
                get =>
                    this.icpdfOutlineItemkidsCount;
                set
                {
                    this.icpdfOutlineItemkidsCount = value;
                }
            }

            public string Title
            {
                get =>
                    this.icpdfOutlineItemTitle;
                set
                {
                    this.icpdfOutlineItemTitle = value;
                }
            }
        }

        /// <summary>
        /// Plain holder that ToICPDFTextWord fills from an engine word object: text, bounds, font
        /// and colour.
        /// </summary>
        public class ICPDFTextWord
        {
            private System.Drawing.Rectangle icpdfBounds;
            private string icpdfFontName;
            private double icpdfFontSize;
            private System.Drawing.Color icpdfForeColor;
            private int icpdfLength;
            private string icpdfWord;

            public System.Drawing.Rectangle Bounds
            {
                get =>
                    this.icpdfBounds;
                set
                {
                    this.icpdfBounds = value;
                }
            }

            public string FontName
            {
                get =>
                    this.icpdfFontName;
                set
                {
                    this.icpdfFontName = value;
                }
            }

            public double FontSize
            {
                get =>
                    this.icpdfFontSize;
                set
                {
                    this.icpdfFontSize = value;
                }
            }

            public System.Drawing.Color ForeColor
            {
                get =>
                    this.icpdfForeColor;
                set
                {
                    this.icpdfForeColor = value;
                }
            }

            public int Length
            {
                get =>
                    this.icpdfLength;
                set
                {
                    this.icpdfLength = value;
                }
            }

            public string Word
            {
                get =>
                    this.icpdfWord;
                set
                {
                    this.icpdfWord = value;
                }
            }
        }

        /// <summary>
        /// Holds the target page copied from an outline node's "dest" value by the Destination
        /// property.
        /// </summary>
        public class LinkDest
        {
            private int icpdfPage;

            public int Page
            {
                get =>
                    this.icpdfPage;
                set
                {
                    this.icpdfPage = value;
                }
            }
        }
    }
}
