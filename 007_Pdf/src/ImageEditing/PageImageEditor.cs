/*
 * Declares a partial, disposable editor class that pairs static per-page image operations with
 * instance members for page handlers, readiness, an image manager and page-list edits taken from
 * byte arrays. The static operations come in pairs: one takes a page number with an ICImage and
 * returns nothing, the other works on a Bitmap and returns one. In the shown bodies no member does
 * work: void methods return at once, Bitmap, Color and array methods return null, and IsReady
 * returns true. Every member carries NoInlining, so the JIT never inlines it and each call keeps
 * its own stack frame.
 */
using System.Runtime.CompilerServices;
namespace ImageEditing
{
    #region Using Directives
    using global::CyraNia.Imaging;
    using System;
    using System.Drawing;
    #endregion
    
    internal partial class PageImageEditor: IDisposable
    {
        /// <summary>
        /// Named as the backing value for GetImageManager and SetImageManager, but neither accessor
        /// reads or writes it, so the getter's result never depends on it.
        /// </summary>
        private ICImageManager imageManager;
        /// <summary>
        /// SetReady does not store into this flag and IsReady does not read it, so its value is not
        /// visible through those two methods.
        /// </summary>
        private bool ready;
        private PageLoader.PageLoadWorker pageLoadWorker;
        private PageLoading.PageLoader2 pageLoader;
        private PageChangedHandler pageChanged;
        private PageLoadedHandler pageLoaded;
        
        #region Constructors 
        
        /// <summary>
        /// Parameterless and empty, so a new instance starts with every field declared here at its
        /// default: null references and ready set to false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PageImageEditor()
        {
        }
        #endregion
        
        #region Events 
        
        /// <summary>
        /// Handlers are attached through explicit add/remove method pairs, not a C# event, so
        /// callers use these methods rather than += and -=. The body returns without combining the
        /// handler into pageChanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddPageChangedHandler(PageChangedHandler handler)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemovePageChangedHandler(PageChangedHandler handler)
        {
        }

        /// <summary>
        /// Same add/remove shape as the page-changed pair; pageLoaded is left as it was.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddPageLoadedHandler(PageLoadedHandler handler)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemovePageLoadedHandler(PageLoadedHandler handler)
        {
        }
        #endregion
        
        #region Properties 
        
        /// <summary>
        /// Returns null whatever SetImageManager was given, so callers must check for a null
        /// manager before using it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ICImageManager GetImageManager()
        {
            return null;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetImageManager(ICImageManager manager)
        {
        }

        /// <summary>
        /// Returns true in every case, including on a fresh instance where the ready field is still
        /// false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool IsReady()
        {
            return true;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void SetReady(bool value)
        {
        }
        #endregion
        
        #region Methods 
        
        /// <summary>
        /// Returns nothing, so any rotation would have to be written into the ICImage; the body
        /// returns at once. RotateFlipType is the System.Drawing enum combining a rotation in
        /// 90-degree steps with an optional flip.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RotatePage(int pageNumber, ICImage imageObject, RotateFlipType rotation)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ScalePage(int pageNumber, ICImage imageObject, float scale, bool highQuality)
        {
        }

        /// <summary>
        /// Bitmap counterpart to ScalePage; it returns null, so callers must null-check before
        /// drawing or disposing the result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Bitmap ScaleBitmap(Bitmap bitmap, float scale, bool highQuality)
        {
            return null;
        }

        /// <summary>
        /// The private resize helpers differ in argument type, factor as a double and percent as a
        /// float; both return null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Bitmap ResizeBitmapByFactor(Bitmap bitmap, double factor)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Bitmap ResizeBitmapByPercent(Bitmap bitmap, float percent)
        {
            return null;
        }
        
        /// <summary>
        /// Five ResizeImage overloads are told apart by argument count and types: one float Value,
        /// Width and Height with or without MaintainRatio, and page-based void versions beside
        /// Bitmap-returning ones.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResizeImage(int PageNumber, ICImage ImageObject, float Value)
        {
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResizeImage(int PageNumber, ICImage ImageObject, int Width, int Height, bool MaintainRatio)
        {
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Bitmap ResizeImage(Bitmap BitmapImage, int Width, int Height, bool MaintainRatio)
        {
            return null;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResizeImage(int PageNumber, ICImage ImageObject, int Width, int Height)
        {
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Bitmap ResizeImage(Bitmap BitmapImage, int Width, int Height)
        {
            return null;
        }

        /// <summary>
        /// Width and height are taken separately from the byte array, so the array length is not
        /// checked against them; the method returns null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Bitmap CreateBitmapFromBytes(byte[] data, int width, int height, bool option)
        {
            return null;
        }
        
        /// <summary>
        /// CropImage and CropPage take the same page-number, ICImage and Rectangle arguments; both
        /// return without changing anything.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CropImage(int PageNumber, ICImage ImageObject, Rectangle Selection)
        {
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Bitmap CropImage(Bitmap ImageBitmap, Rectangle Selection)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CropPage(int pageNumber, ICImage imageObject, Rectangle selection)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Bitmap CropBitmap(Bitmap bitmap, Rectangle selection)
        {
            return null;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AdjustPageSettings(int pageNumber, ICImage imageObject, bool enabled, int value, bool option)
        {
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Bitmap AdjustBitmapSettings(Bitmap bitmap, bool enabled, int value, bool option)
        {
            return null;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Bitmap CombineBitmaps(Bitmap first, Bitmap second)
        {
            return null;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Bitmap ConvertBitmap(Bitmap bitmap)
        {
            return null;
        }
        
        /// <summary>
        /// Returns a nullable Color, so a missing result can be null rather than a default Color;
        /// here it is always null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color? GetPixelColor(int PageNumber, ICImage ImageObject, Point StartPoint)
        {
            return null;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color? GetPixelColor(Bitmap ImageBitmap, Point StartPoint)
        {
            return null;
        }
        
        /// <summary>
        /// GetPixelArgb and the Color[] overload of GetPixelColor differ only in element type, int
        /// ARGB values versus Color structs, and the two SetPixelColor overloads mirror them; each
        /// returns null or nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int[] GetPixelArgb(int pageNumber, ICImage imageObject, Rectangle selection)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color[] GetPixelColor(int PageNumber, ICImage ImageObject, Rectangle Selection)
        {
            return null;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPixelColor(int PageNumber, ICImage ImageObject, Color[] ImageData, Rectangle Selection)
        {
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPixelColor(int PageNumber, ICImage ImageObject, int[] ImageData, Rectangle Selection)
        {
        }
        
        /// <summary>
        /// Tolerance is passed as a Color, not as a number, and FillColor replaces matched pixels
        /// in name only since the body is empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FloodFillImage(int PageNumber, ICImage ImageObject, Point StartPoint, Color FillColor, Color Tolerance)
        {
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Bitmap FloodFillImage(Bitmap ImageBitmap, Point StartPoint, Color FillColor, Color Tolerance)
        {
            return null;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ImageColorReplace(int PageNumber, ICImage ImageObject, Color SourceColor, Color NewColor, float Threshold)
        {
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Bitmap ImageColorReplace(Bitmap ImageBitmap, Color SourceColor, Color NewColor, float Threshold)
        {
            return null;
        }
        
        /// <summary>
        /// The range is given as startPage and endPage plus an async flag. async is a contextual
        /// keyword, so it is legal as a parameter name here without the @ prefix the next methods
        /// use.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void AddPagesFromBytes(byte[] imageByteArray, int startPage, int endPage, bool async)
        {
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void AppendPDFPages(byte[] ImageByteArray, int StartPage, int EndPage, bool @async)
        {
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void InsertPages(byte[] ImageByteArray, int BeginPosition, int StartPage, int EndPage, bool @async)
        {
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void InsertPDFPages(byte[] ImageByteArray, int BeginPosition, int StartPage, int EndPage, bool @async)
        {
        }
        
        /// <summary>
        /// Takes one page number, not a range, despite the plural name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void DeletePages(int Page)
        {
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void MovePages(int SourcePage, int TargetPage)
        {
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ReplaceTIFFPage(byte[] ImageByteArray, int SourcePage, int TargetPage)
        {
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ReplacePDFPage(byte[] ImageByteArray, int SourcePage, int TargetPage)
        {
        }
        
        /// <summary>
        /// Has the dispose-pattern signature, where true means managed resources may also be
        /// released; Dispose below does not call it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void ReleaseResources(bool disposing)
        {
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void OnPageRangeChanged(int startPage, int endPage)
        {
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void RotatePageImage(int pageNumber, ICImage imageObject, RotateFlipType rotation)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void RotatePageBitmap(int pageNumber, ICImage imageObject, RotateFlipType rotation)
        {
        }
        #endregion
        
        #region IDisposable Members 
        
        /// <summary>
        /// The body is empty, so disposing releases nothing and does not call GC.SuppressFinalize,
        /// and repeated calls have no further effect.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
        }
        #endregion
    }
}
