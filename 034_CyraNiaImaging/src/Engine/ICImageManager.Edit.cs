using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using CyraNia.Imaging.Annotations;
using CyraNia.Shared.ImgEdit;

namespace CyraNia.Imaging {
  /// <summary>
  /// Page edits: rotation, flip and mirror, resize, crop (by hand or of the margins), border
  /// removal, deskew, automatic rotation, paste, clearing a selection and burning annotations.
  /// Each stores the page before it for Undo.
  /// </summary>
  public partial class ICImageManager {

    public void RotateLeft(int pageIndex, bool async = false) {
      EditPage("RotateLeft", pageIndex, async, picture => Transformed(picture, RotateFlipType.Rotate270FlipNone));
    }

    public void RotateRight(int pageIndex, bool async = false) {
      EditPage("RotateRight", pageIndex, async, picture => Transformed(picture, RotateFlipType.Rotate90FlipNone));
    }

    /// <summary>
    /// Turns the page upside down.
    /// </summary>
    public void Flip(int pageIndex, bool async = false) {
      EditPage("Flip", pageIndex, async, picture => Transformed(picture, RotateFlipType.RotateNoneFlipY));
    }

    /// <summary>
    /// Mirrors the page left to right.
    /// </summary>
    public void Mirror(int pageIndex, bool async = false) {
      EditPage("Mirror", pageIndex, async, picture => Transformed(picture, RotateFlipType.RotateNoneFlipX));
    }

    private static Bitmap Transformed(Bitmap picture, RotateFlipType transform) {
      Bitmap result = (Bitmap)picture.Clone();
      result.RotateFlip(transform);
      return result;
    }

    /// <summary>
    /// Rotates the page clockwise by an angle in degrees; preserveEdges grows the page so the
    /// corners stay, otherwise the page keeps its size. Uncovered parts are white.
    /// </summary>
    public void RotatePage(int pageIndex, float angle, bool preserveEdges, bool async = false) {
      EditPage("RotatePage", pageIndex, async, picture => Rotated(picture, angle, preserveEdges));
    }

    private static Bitmap Rotated(Bitmap picture, float angle, bool preserveEdges) {
      double radians = angle * Math.PI / 180;
      double cos = Math.Abs(Math.Cos(radians)), sin = Math.Abs(Math.Sin(radians));
      int width = preserveEdges ? (int)Math.Ceiling(picture.Width * cos + picture.Height * sin) : picture.Width;
      int height = preserveEdges ? (int)Math.Ceiling(picture.Width * sin + picture.Height * cos) : picture.Height;
      Bitmap result = NewLike(picture, width, height, Color.White);
      using (Graphics g = Graphics.FromImage(result)) {
        g.InterpolationMode = InterpolationMode.HighQualityBilinear;
        g.TranslateTransform(width / 2f, height / 2f);
        g.RotateTransform(angle);
        g.DrawImage(picture, -picture.Width / 2f, -picture.Height / 2f, picture.Width, picture.Height);
      }
      return result;
    }

    /// <summary>
    /// Scales the page by a factor (1 keeps its size).
    /// </summary>
    public void ResizeImage(int pageIndex, float value, bool async = false) {
      EditPage("ResizeImage", pageIndex, async, picture => Resized(picture, (int)Math.Round(picture.Width * value), (int)Math.Round(picture.Height * value), false));
    }

    /// <summary>
    /// Resizes the page to a width and height; maintainRatio fits it within them keeping its
    /// proportions (a side given as 0 follows the other).
    /// </summary>
    public void ResizeImage(int pageIndex, int width, int height, bool maintainRatio, bool async = false) {
      EditPage("ResizeImage", pageIndex, async, picture => Resized(picture, width, height, maintainRatio));
    }

    /// <summary>
    /// Resizes the page; with returnBytes the resized page is handed back as PNG and the page
    /// itself is left as it is.
    /// </summary>
    public byte[] ResizeImage(int pageIndex, int width, int height, bool maintainRatio, bool returnBytes, bool async) {
      if (!returnBytes) {
        ResizeImage(pageIndex, width, height, maintainRatio, async);
        return null;
      }
      byte[] result = null;
      RunNow("ResizeImage", () => {
        using (Bitmap resized = Resized(PageBitmap(pageIndex), width, height, maintainRatio)) {
          result = ToPng(resized);
        }
      });
      return result;
    }

    private static Bitmap Resized(Bitmap picture, int width, int height, bool maintainRatio) {
      if (maintainRatio) {
        double scale = width <= 0 ? height / (double)picture.Height
          : height <= 0 ? width / (double)picture.Width
          : Math.Min(width / (double)picture.Width, height / (double)picture.Height);
        width = (int)Math.Round(picture.Width * scale);
        height = (int)Math.Round(picture.Height * scale);
      }
      if (width <= 0 || height <= 0) {
        throw new ArgumentOutOfRangeException("width", "The new page size is empty.");
      }
      Bitmap result = NewLike(picture, width, height, Color.Transparent);
      using (Graphics g = Graphics.FromImage(result)) {
        g.InterpolationMode = InterpolationMode.HighQualityBicubic;
        g.PixelOffsetMode = PixelOffsetMode.HighQuality;
        using (ImageAttributes attributes = new ImageAttributes()) {
          attributes.SetWrapMode(WrapMode.TileFlipXY);
          g.DrawImage(picture, new Rectangle(0, 0, width, height), 0, 0, picture.Width, picture.Height, GraphicsUnit.Pixel, attributes);
        }
      }
      return result;
    }

    /// <summary>
    /// Keeps only a rectangle of the page.
    /// </summary>
    public void CropImage(int pageIndex, Rectangle rectangle, bool async = false) {
      EditPage("CropImage", pageIndex, async, picture => Cropped(picture, rectangle));
    }

    private static Bitmap Cropped(Bitmap picture, Rectangle rectangle) {
      Rectangle area = Rectangle.Intersect(rectangle, new Rectangle(0, 0, picture.Width, picture.Height));
      if (area.Width <= 0 || area.Height <= 0) {
        throw new ArgumentOutOfRangeException("rectangle", rectangle, "The rectangle is outside the page.");
      }
      Bitmap result = picture.Clone(area, PixelFormat.Format32bppArgb);
      result.SetResolution(picture.HorizontalResolution, picture.VerticalResolution);
      return result;
    }

    /// <summary>
    /// Crops away the margins of the page's corner color.
    /// </summary>
    public void AutoCropImage(int pageIndex, bool async = false) {
      EditPage("AutoCropImage", pageIndex, async, picture => {
        byte[] pixels = ReadPixels(picture);
        Rectangle content = ContentBounds(pixels, picture.Width, picture.Height, Color.FromArgb(BitConverter.ToInt32(pixels, 0)), 32);
        return content.IsEmpty ? picture : Cropped(picture, content);
      });
    }

    /// <summary>
    /// The smallest rectangle holding every pixel that differs from a color by more than a tolerance.
    /// </summary>
    private static Rectangle ContentBounds(byte[] pixels, int width, int height, Color background, int tolerance) {
      int left = width, top = height, right = -1, bottom = -1;
      for (int y = 0; y < height; y++) {
        for (int x = 0; x < width; x++) {
          int i = (y * width + x) * 4;
          if (Math.Abs(pixels[i + 2] - background.R) > tolerance || Math.Abs(pixels[i + 1] - background.G) > tolerance || Math.Abs(pixels[i] - background.B) > tolerance) {
            left = Math.Min(left, x); right = Math.Max(right, x);
            top = Math.Min(top, y); bottom = Math.Max(bottom, y);
          }
        }
      }
      return right < 0 ? Rectangle.Empty : Rectangle.FromLTRB(left, top, right + 1, bottom + 1);
    }

    /// <summary>
    /// Paints over the page's borders: rows and columns at its edges that are mostly of the border
    /// color (within a tolerance) get the fill color.
    /// </summary>
    public void RemoveBorders(int pageIndex, Color borderColor, int tolerance, Color fillColor, bool async = false) {
      EditPage("RemoveBorders", pageIndex, async, picture => {
        int width = picture.Width, height = picture.Height;
        byte[] pixels = ReadPixels(picture);
        Func<int, int, bool> isBorder = (x, y) => {
          int i = (y * width + x) * 4;
          return Math.Abs(pixels[i + 2] - borderColor.R) <= tolerance && Math.Abs(pixels[i + 1] - borderColor.G) <= tolerance && Math.Abs(pixels[i] - borderColor.B) <= tolerance;
        };
        Func<int, bool> rowIsBorder = y => { int n = 0; for (int x = 0; x < width; x++) if (isBorder(x, y)) n++; return n * 2 > width; };
        Func<int, bool> columnIsBorder = x => { int n = 0; for (int y = 0; y < height; y++) if (isBorder(x, y)) n++; return n * 2 > height; };
        int top = 0, bottom = height, left = 0, right = width;
        while (top < height && rowIsBorder(top)) top++;
        while (bottom > top && rowIsBorder(bottom - 1)) bottom--;
        while (left < width && columnIsBorder(left)) left++;
        while (right > left && columnIsBorder(right - 1)) right--;
        Bitmap result = (Bitmap)picture.Clone();
        using (Graphics g = Graphics.FromImage(result))
        using (Region outside = new Region(new Rectangle(0, 0, width, height)))
        using (SolidBrush fill = new SolidBrush(fillColor)) {
          outside.Exclude(Rectangle.FromLTRB(left, top, right, bottom));
          g.FillRegion(fill, outside);
        }
        return result;
      });
    }

    /// <summary>
    /// Straightens a page scanned askew: the angle (within ±10°) whose rotation gives the
    /// sharpest rows of dark pixels.
    /// </summary>
    public void DeskewImage(int pageIndex, bool preserveEdges, bool async = false) {
      EditPage("DeskewImage", pageIndex, async, picture => {
        double angle = SkewAngle(picture);
        return angle == 0 ? picture : Rotated(picture, (float)-angle, preserveEdges);
      });
    }

    /// <summary>
    /// The skew of the dark pixels in degrees (clockwise positive), in steps of 0.5°.
    /// </summary>
    private static double SkewAngle(Bitmap picture) {
      byte[] pixels = ReadPixels(picture);
      int width = picture.Width, height = picture.Height;
      var dark = new System.Collections.Generic.List<Point>();
      int step = Math.Max(1, (width * height) / 200000);
      for (int y = 0; y < height; y += step) {
        for (int x = 0; x < width; x += step) {
          int i = (y * width + x) * 4;
          if (Luminance(pixels[i + 2], pixels[i + 1], pixels[i]) < 128) dark.Add(new Point(x, y));
        }
      }
      double best = 0, bestScore = -1;
      for (double angle = -10; angle <= 10; angle += 0.5) {
        double radians = angle * Math.PI / 180, sin = Math.Sin(radians), cos = Math.Cos(radians);
        var rows = new System.Collections.Generic.Dictionary<int, int>();
        foreach (Point p in dark) {
          int row = (int)Math.Round(p.Y * cos - p.X * sin);
          int count;
          rows.TryGetValue(row, out count);
          rows[row] = count + 1;
        }
        double score = 0;
        foreach (int count in rows.Values) score += (double)count * count;
        if (score > bestScore + 1e-9 || (Math.Abs(score - bestScore) < 1e-9 && Math.Abs(angle) < Math.Abs(best))) {
          bestScore = score;
          best = angle;
        }
      }
      return best;
    }

    /// <summary>
    /// Turns a page whose text lines run top to bottom upright: when its dark pixels line up in
    /// columns rather than rows, it is rotated a quarter turn.
    /// </summary>
    public void AutoRotate(int pageIndex, bool async = false) {
      EditPage("AutoRotate", pageIndex, async, picture => {
        byte[] pixels = ReadPixels(picture);
        int width = picture.Width, height = picture.Height;
        double[] rows = new double[height], columns = new double[width];
        for (int y = 0; y < height; y++) {
          for (int x = 0; x < width; x++) {
            int i = (y * width + x) * 4;
            if (Luminance(pixels[i + 2], pixels[i + 1], pixels[i]) < 128) { rows[y]++; columns[x]++; }
          }
        }
        return Variance(columns) > Variance(rows) * 1.5 ? Transformed(picture, RotateFlipType.Rotate270FlipNone) : picture;
      });
    }

    private static double Variance(double[] values) {
      double mean = 0, sum = 0;
      foreach (double v in values) mean += v;
      mean /= Math.Max(1, values.Length);
      foreach (double v in values) sum += (v - mean) * (v - mean);
      return sum / Math.Max(1, values.Length);
    }

    /// <summary>
    /// Draws an image (its bytes) onto the page at a point.
    /// </summary>
    public void PasteIntoImage(int pageIndex, int x, int y, byte[] pasteImage) {
      EditPage("PasteIntoImage", pageIndex, false, picture => {
        Bitmap result = (Bitmap)picture.Clone();
        using (System.IO.MemoryStream stream = new System.IO.MemoryStream(pasteImage))
        using (Image pasted = Image.FromStream(stream))
        using (Graphics g = Graphics.FromImage(result)) {
          g.DrawImage(pasted, x, y, pasted.Width, pasted.Height);
        }
        return result;
      });
    }

    /// <summary>
    /// Paints a rectangle of the page white.
    /// </summary>
    public void ClearSelection(int pageIndex, Rectangle selection, bool async = false) {
      EditPage("ClearSelection", pageIndex, async, picture => {
        Bitmap result = (Bitmap)picture.Clone();
        using (Graphics g = Graphics.FromImage(result)) {
          g.FillRectangle(Brushes.White, selection);
        }
        return result;
      });
    }

    /// <summary>
    /// Draws the annotations of every page into its picture and removes them from the page.
    /// </summary>
    public void BurnAnnotations() {
      RunWork("BurnAnnotations", false, () => {
        for (int i = 0; i < PageCount; i++) {
          BurnPage(i);
        }
        AutoSave();
      });
    }

    /// <summary>
    /// Draws a page's annotations into its picture and removes them from the page.
    /// </summary>
    public void BurnAnnotations(int pageIndex) {
      RunWork("BurnAnnotations", false, () => {
        BurnPage(pageIndex);
        AutoSave();
      });
    }

    private void BurnPage(int pageIndex) {
      ICImage.ICImagePage page = GetPage(pageIndex);
      if (page.ImageAnnotations == null || page.ImageAnnotations.Count == 0) {
        return;
      }
      Bitmap result = (Bitmap)page.Page.Clone();
      DrawAnnotations(page, result);
      page.ImageAnnotations.Clear();
      SetPageBitmap(pageIndex, result, true);
    }

    private static void DrawAnnotations(ICImage.ICImagePage page, Bitmap picture) {
      if (page.ImageAnnotations == null) {
        return;
      }
      using (Graphics g = Graphics.FromImage(picture)) {
        g.SmoothingMode = SmoothingMode.AntiAlias;
        foreach (ICAnnotationObject annotation in page.ImageAnnotations.Items) {
          annotation.Draw(g);
        }
      }
    }

    #region Pixels and Page Checks
    /// <summary>
    /// Reduces a page's colors to a pixel format (1, 4, 8, 16, 24 or 32 bits).
    /// </summary>
    public void ChangeImagePagePixelFormat(int pageIndex, ICImageBitFormat pixelFormat) {
      ReduceColors("ChangeImagePagePixelFormat", pageIndex, Image.GetPixelFormatSize((PixelFormat)(int)pixelFormat));
    }

    /// <summary>
    /// Reduces a page's colors to a color depth.
    /// </summary>
    public void ChangeImagePageColorDepth(int pageIndex, ICImageColorDepth colorDepth) {
      int[] bits = { 1, 4, 8, 16, 24, 32 };
      ReduceColors("ChangeImagePageColorDepth", pageIndex, bits[(int)colorDepth]);
    }

    /// <summary>
    /// 1 bit: black and white; 4 bits: 16 grays; 8 bits: the 6 × 6 × 6 color cube; 16 bits: 5
    /// bits a channel; 24 bits: opaque. The page properties record the depth.
    /// </summary>
    private void ReduceColors(string method, int pageIndex, int bits) {
      ApplyFilter(method, pageIndex, null, false, (source, width, height) => {
        byte[] result = (byte[])source.Clone();
        for (int i = 0; i < result.Length; i += 4) {
          int gray = Luminance(source[i + 2], source[i + 1], source[i]);
          for (int c = 0; c < 3; c++) {
            int v = source[i + c];
            result[i + c] = bits == 1 ? (byte)(gray >= 128 ? 255 : 0)
              : bits == 4 ? (byte)(gray / 17 * 17)
              : bits == 8 ? (byte)((v * 5 + 127) / 255 * 51)
              : bits == 16 ? (byte)((v >> 3) * 255 / 31)
              : (byte)v;
          }
          if (bits < 32) result[i + 3] = 255;
        }
        return result;
      });
      RunWork(method, false, () => {
        ICImageProperties properties = GetPage(pageIndex).ImagePageProperties;
        properties.BitsPerSample = bits >= 24 ? 8 : bits == 16 ? 5 : bits;
        properties.SamplesPerPixel = bits >= 16 ? bits / 8 : 1;
      });
    }

    /// <summary>
    /// The color of a pixel of a page, none outside it.
    /// </summary>
    public Color? GetPixelColor(int pageIndex, Point point) {
      Color? color = null;
      RunNow("GetPixelColor", () => {
        Bitmap picture = PageBitmap(pageIndex);
        if (point.X >= 0 && point.Y >= 0 && point.X < picture.Width && point.Y < picture.Height) {
          color = picture.GetPixel(point.X, point.Y);
        }
      });
      return color;
    }

    /// <summary>
    /// The ARGB values of the pixels in a rectangle of a page, row after row.
    /// </summary>
    public int[] GetPixelColorInt(int pageIndex, Rectangle selection) {
      int[] values = null;
      RunNow("GetPixelColorInt", () => {
        using (Bitmap part = Cropped(PageBitmap(pageIndex), selection)) {
          byte[] pixels = ReadPixels(part);
          values = new int[pixels.Length / 4];
          Buffer.BlockCopy(pixels, 0, values, 0, pixels.Length);
        }
      });
      return values;
    }

    /// <summary>
    /// Writes ARGB values (row after row) into a rectangle of a page.
    /// </summary>
    public void SetPixelColor(int pageIndex, int[] imageData, Rectangle selection) {
      EditPage("SetPixelColor", pageIndex, false, picture => {
        Bitmap result = (Bitmap)picture.Clone();
        byte[] pixels = ReadPixels(result);
        for (int y = 0; y < selection.Height; y++) {
          for (int x = 0; x < selection.Width; x++) {
            int px = selection.X + x, py = selection.Y + y, i = y * selection.Width + x;
            if (px >= 0 && py >= 0 && px < picture.Width && py < picture.Height && i < imageData.Length) {
              Buffer.BlockCopy(BitConverter.GetBytes(imageData[i]), 0, pixels, (py * picture.Width + px) * 4, 4);
            }
          }
        }
        WritePixels(result, pixels);
        return result;
      });
    }

    /// <summary>
    /// Whether a page is blank: at most 0.1 % of its pixels are dark.
    /// </summary>
    public bool? IsBlankPage(int pageIndex, bool ignoreBorders, bool removeEmptyData) {
      return IsBlankPage(pageIndex, 0.1, ignoreBorders, removeEmptyData);
    }

    /// <summary>
    /// Whether a page is blank: at most tolerance percent of its pixels are dark (a 5 % margin
    /// left out with ignoreBorders). removeEmptyData deletes a blank page.
    /// </summary>
    public bool? IsBlankPage(int pageIndex, double tolerance, bool ignoreBorders, bool removeEmptyData) {
      bool? blank = null;
      RunNow("IsBlankPage", () => {
        Bitmap picture = PageBitmap(pageIndex);
        Rectangle area = new Rectangle(0, 0, picture.Width, picture.Height);
        if (ignoreBorders) {
          area.Inflate(-picture.Width / 20, -picture.Height / 20);
        }
        blank = DarkShare(picture, area) * 100 <= tolerance;
      });
      if (blank == true && removeEmptyData) {
        DeletePage(pageIndex);
      }
      return blank;
    }

    /// <summary>
    /// Whether a page is a negative: more than half of it dark.
    /// </summary>
    public bool? IsInvertedPage(int pageIndex) {
      bool? inverted = null;
      RunNow("IsInvertedPage", () => {
        Bitmap picture = PageBitmap(pageIndex);
        inverted = DarkShare(picture, new Rectangle(0, 0, picture.Width, picture.Height)) > 0.5;
      });
      return inverted;
    }

    private static double DarkShare(Bitmap picture, Rectangle area) {
      byte[] pixels = ReadPixels(picture);
      int dark = 0;
      for (int y = area.Top; y < area.Bottom; y++) {
        for (int x = area.Left; x < area.Right; x++) {
          int i = (y * picture.Width + x) * 4;
          if (Luminance(pixels[i + 2], pixels[i + 1], pixels[i]) < 128) dark++;
        }
      }
      return dark / (double)Math.Max(1, area.Width * area.Height);
    }

    /// <summary>
    /// A page scaled by a factor, as PNG.
    /// </summary>
    public byte[] GetImageThumbnail(int pageIndex, double scale, bool burnAnnotations) {
      byte[] result = null;
      RunNow("GetImageThumbnail", () => {
        using (Bitmap picture = PagePicture(pageIndex, burnAnnotations, null))
        using (Bitmap thumbnail = Resized(picture, Math.Max(1, (int)(picture.Width * scale)), Math.Max(1, (int)(picture.Height * scale)), false)) {
          result = ToPng(thumbnail);
        }
      });
      return result;
    }

    /// <summary>
    /// Hands a page fitted in PagePreviewSize (PNG) to PagePreviewRequested.
    /// </summary>
    public void GetImagePagePreview(int pageIndex) {
      RunWork("GetImagePagePreview", false, () => {
        byte[] preview;
        using (Bitmap picture = PagePicture(pageIndex, true, null))
        using (Bitmap fitted = PagePreviewSize.IsEmpty ? (Bitmap)picture.Clone() : Resized(picture, PagePreviewSize.Width, PagePreviewSize.Height, true)) {
          preview = ToPng(fitted);
        }
        if (PagePreviewRequested != null) {
          ImageRequestedEventArgs arguments = new ImageRequestedEventArgs();
          arguments.ImageByteArray = preview;
          arguments.IsRequestFinished = true;
          PagePreviewRequested(this, arguments);
        }
      });
    }
    #endregion
  }
}
