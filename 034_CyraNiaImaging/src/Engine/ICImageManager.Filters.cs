using System;
using System.Drawing;

namespace CyraNia.Imaging {
  /// <summary>
  /// The page filters, in three families sharing one helper each: point filters (a table per
  /// color channel), convolution filters (3 × 3 kernels, edge detection and neighbourhood
  /// filters) and displacement filters (each pixel taken from a computed place). A selection
  /// limits a filter to its rectangle; the async argument runs it on the worker.
  /// </summary>
  public partial class ICImageManager {

    #region Shared Helpers
    internal static int Luminance(int red, int green, int blue) {
      return (red * 299 + green * 587 + blue * 114) / 1000;
    }

    private static byte Clamp(double value) {
      return value < 0 ? (byte)0 : value > 255 ? (byte)255 : (byte)(value + 0.5);
    }

    /// <summary>
    /// Runs a filter over the page's BGRA pixels; outside the selection the page stays as it was.
    /// </summary>
    private void ApplyFilter(string method, int pageIndex, ICImageSelection selection, bool async, Func<byte[], int, int, byte[]> filter) {
      EditPage(method, pageIndex, async, picture => {
        int width = picture.Width, height = picture.Height;
        byte[] source = ReadPixels(picture);
        byte[] result = filter(source, width, height);
        if (selection != null) {
          Rectangle area = Rectangle.Intersect(selection.Rectangle, new Rectangle(0, 0, width, height));
          for (int y = 0; y < height; y++) {
            for (int x = 0; x < width; x++) {
              if (!area.Contains(x, y)) {
                int i = (y * width + x) * 4;
                Buffer.BlockCopy(source, i, result, i, 4);
              }
            }
          }
        }
        Bitmap filtered = NewLike(picture, width, height, Color.Transparent);
        WritePixels(filtered, result);
        return filtered;
      });
    }

    /// <summary>
    /// A point filter: each channel value (channel 0 blue, 1 green, 2 red) is mapped through a table.
    /// </summary>
    private void PointFilter(string method, int pageIndex, ICImageSelection selection, bool async, Func<int, int, double> map) {
      byte[][] tables = new byte[3][];
      for (int channel = 0; channel < 3; channel++) {
        tables[channel] = new byte[256];
        for (int value = 0; value < 256; value++) {
          tables[channel][value] = Clamp(map(channel, value));
        }
      }
      ApplyFilter(method, pageIndex, selection, async, (source, width, height) => {
        byte[] result = (byte[])source.Clone();
        for (int i = 0; i < result.Length; i += 4) {
          result[i] = tables[0][source[i]];
          result[i + 1] = tables[1][source[i + 1]];
          result[i + 2] = tables[2][source[i + 2]];
        }
        return result;
      });
    }

    /// <summary>
    /// A neighbourhood filter: each channel value from the 3 × 3 values around it (row by row,
    /// the edges repeated past the border).
    /// </summary>
    private void NeighbourFilter(string method, int pageIndex, ICImageSelection selection, bool async, Func<int[], double> compute) {
      ApplyFilter(method, pageIndex, selection, async, (source, width, height) => {
        byte[] result = (byte[])source.Clone();
        int[] around = new int[9];
        for (int y = 0; y < height; y++) {
          for (int x = 0; x < width; x++) {
            for (int channel = 0; channel < 3; channel++) {
              for (int k = 0; k < 9; k++) {
                int sx = Math.Min(width - 1, Math.Max(0, x + k % 3 - 1));
                int sy = Math.Min(height - 1, Math.Max(0, y + k / 3 - 1));
                around[k] = source[(sy * width + sx) * 4 + channel];
              }
              result[(y * width + x) * 4 + channel] = Clamp(compute(around));
            }
          }
        }
        return result;
      });
    }

    /// <summary>
    /// A convolution: the 3 × 3 kernel's weighted sum, divided by a factor, plus an offset.
    /// </summary>
    private void Convolution(string method, int pageIndex, ICImageSelection selection, bool async, int[] kernel, double factor, double offset) {
      NeighbourFilter(method, pageIndex, selection, async, around => {
        double sum = 0;
        for (int k = 0; k < 9; k++) sum += kernel[k] * around[k];
        return sum / (factor == 0 ? 1 : factor) + offset;
      });
    }

    /// <summary>
    /// A displacement filter: each pixel is taken from the place the function gives for it,
    /// bilinearly blended when antiAlias is set; places past the border take the edge.
    /// </summary>
    private void Displacement(string method, int pageIndex, ICImageSelection selection, bool async, bool antiAlias, Func<int, int, int, int, PointF> place) {
      ApplyFilter(method, pageIndex, selection, async, (source, width, height) => {
        byte[] result = new byte[source.Length];
        for (int y = 0; y < height; y++) {
          for (int x = 0; x < width; x++) {
            PointF from = place(x, y, width, height);
            float fx = Math.Min(width - 1, Math.Max(0, from.X)), fy = Math.Min(height - 1, Math.Max(0, from.Y));
            int target = (y * width + x) * 4;
            if (!antiAlias) {
              Buffer.BlockCopy(source, ((int)Math.Round(fy) * width + (int)Math.Round(fx)) * 4, result, target, 4);
              continue;
            }
            int x0 = (int)fx, y0 = (int)fy, x1 = Math.Min(width - 1, x0 + 1), y1 = Math.Min(height - 1, y0 + 1);
            double ax = fx - x0, ay = fy - y0;
            for (int c = 0; c < 4; c++) {
              double top = source[(y0 * width + x0) * 4 + c] * (1 - ax) + source[(y0 * width + x1) * 4 + c] * ax;
              double bottom = source[(y1 * width + x0) * 4 + c] * (1 - ax) + source[(y1 * width + x1) * 4 + c] * ax;
              result[target + c] = Clamp(top * (1 - ay) + bottom * ay);
            }
          }
        }
        return result;
      });
    }
    #endregion

    #region Point Filters
    public void FilterInvert(int pageIndex, ICImageSelection selection, bool async) {
      PointFilter("FilterInvert", pageIndex, selection, async, (channel, value) => 255 - value);
    }

    public void FilterGrayScale(int pageIndex, ICImageSelection selection, bool async) {
      ApplyFilter("FilterGrayScale", pageIndex, selection, async, (source, width, height) => {
        byte[] result = (byte[])source.Clone();
        for (int i = 0; i < result.Length; i += 4) {
          result[i] = result[i + 1] = result[i + 2] = (byte)Luminance(source[i + 2], source[i + 1], source[i]);
        }
        return result;
      });
    }

    /// <summary>
    /// Adds a value (-255 to 255) to every channel.
    /// </summary>
    public void FilterBrightness(int pageIndex, int value, ICImageSelection selection, bool async) {
      PointFilter("FilterBrightness", pageIndex, selection, async, (channel, v) => v + value);
    }

    /// <summary>
    /// Stretches (positive, up to 100) or flattens (negative, down to -100) the channels around their middle.
    /// </summary>
    public void FilterContrast(int pageIndex, sbyte value, ICImageSelection selection, bool async) {
      double factor = Math.Pow((100.0 + value) / 100.0, 2);
      PointFilter("FilterContrast", pageIndex, selection, async, (channel, v) => ((v / 255.0 - 0.5) * factor + 0.5) * 255);
    }

    /// <summary>
    /// Gamma correction per channel: 255 × (v / 255) ^ (1 / gamma).
    /// </summary>
    public void FilterGamma(int pageIndex, float red, float green, float blue, ICImageSelection selection, bool async) {
      float[] gamma = { blue, green, red };
      PointFilter("FilterGamma", pageIndex, selection, async, (channel, v) => 255 * Math.Pow(v / 255.0, 1 / Math.Max(0.01, gamma[channel])));
    }

    /// <summary>
    /// Adds a value (-255 to 255) to each channel.
    /// </summary>
    public void FilterColor(int pageIndex, int red, int green, int blue, ICImageSelection selection, bool async) {
      int[] add = { blue, green, red };
      PointFilter("FilterColor", pageIndex, selection, async, (channel, v) => v + add[channel]);
    }

    /// <summary>
    /// Black and white at a threshold of luminance (0 to 1, or 0 to 255).
    /// </summary>
    public void FilterBlackAndWhite(int pageIndex, float threshold, bool async) {
      double limit = threshold <= 1 ? threshold * 255 : threshold;
      ApplyFilter("FilterBlackAndWhite", pageIndex, null, async, (source, width, height) => {
        byte[] result = (byte[])source.Clone();
        for (int i = 0; i < result.Length; i += 4) {
          result[i] = result[i + 1] = result[i + 2] = Luminance(source[i + 2], source[i + 1], source[i]) >= limit ? (byte)255 : (byte)0;
        }
        return result;
      });
    }
    #endregion

    #region Convolution Filters
    public void FilterSmooth(int pageIndex, ICImageSelection selection, bool async) {
      Convolution("FilterSmooth", pageIndex, selection, async, new[] { 1, 1, 1, 1, 1, 1, 1, 1, 1 }, 9, 0);
    }

    /// <summary>
    /// Gaussian blur with a centre weight (the others 1 and 2).
    /// </summary>
    public void FilterGaussianBlur(int pageIndex, int weight, ICImageSelection selection, bool async) {
      Convolution("FilterGaussianBlur", pageIndex, selection, async, new[] { 1, 2, 1, 2, weight, 2, 1, 2, 1 }, weight + 12, 0);
    }

    /// <summary>
    /// Mean removal with a centre weight (the others -1).
    /// </summary>
    public void FilterMeanRemoval(int pageIndex, int weight, ICImageSelection selection, bool async) {
      Convolution("FilterMeanRemoval", pageIndex, selection, async, new[] { -1, -1, -1, -1, weight, -1, -1, -1, -1 }, weight - 8, 0);
    }

    public void FilterSharpen(int pageIndex, ICImageSelection selection, bool async) {
      Convolution("FilterSharpen", pageIndex, selection, async, new[] { 0, -2, 0, -2, 11, -2, 0, -2, 0 }, 3, 0);
    }

    public void FilterEmbossLaplacian(int pageIndex, ICImageSelection selection, bool async) {
      Convolution("FilterEmbossLaplacian", pageIndex, selection, async, new[] { -1, 0, -1, 0, 4, 0, -1, 0, -1 }, 1, 127);
    }

    public void FilterEdgeDetectQuick(int pageIndex, ICImageSelection selection, bool async) {
      Convolution("FilterEdgeDetectQuick", pageIndex, selection, async, new[] { -1, -1, -1, 0, 0, 0, 1, 1, 1 }, 1, 127);
    }

    /// <summary>
    /// Horizontal lines stand out.
    /// </summary>
    public void FilterEdgeHorizontal(int pageIndex, ICImageSelection selection, bool async) {
      Convolution("FilterEdgeHorizontal", pageIndex, selection, async, new[] { -1, -1, -1, 2, 2, 2, -1, -1, -1 }, 1, 0);
    }

    /// <summary>
    /// Vertical lines stand out.
    /// </summary>
    public void FilterEdgeVertical(int pageIndex, ICImageSelection selection, bool async) {
      Convolution("FilterEdgeVertical", pageIndex, selection, async, new[] { -1, 2, -1, -1, 2, -1, -1, 2, -1 }, 1, 0);
    }

    public void FilterEdgeSobell(int pageIndex, byte threshold, ICImageSelection selection, bool async) {
      GradientEdges("FilterEdgeSobell", pageIndex, threshold, selection, async, new[] { 1, 2, 1, 0, 0, 0, -1, -2, -1 }, new[] { 1, 0, -1, 2, 0, -2, 1, 0, -1 });
    }

    public void FilterEdgePrewitt(int pageIndex, byte threshold, ICImageSelection selection, bool async) {
      GradientEdges("FilterEdgePrewitt", pageIndex, threshold, selection, async, new[] { 1, 1, 1, 0, 0, 0, -1, -1, -1 }, new[] { 1, 0, -1, 1, 0, -1, 1, 0, -1 });
    }

    public void FilterEdgeKirsh(int pageIndex, byte threshold, ICImageSelection selection, bool async) {
      GradientEdges("FilterEdgeKirsh", pageIndex, threshold, selection, async, new[] { 5, 5, 5, -3, 0, -3, -3, -3, -3 }, new[] { 5, -3, -3, 5, 0, -3, 5, -3, -3 });
    }

    /// <summary>
    /// Edges of two gradient kernels: |horizontal| + |vertical|, below the threshold black.
    /// </summary>
    private void GradientEdges(string method, int pageIndex, byte threshold, ICImageSelection selection, bool async, int[] horizontal, int[] vertical) {
      NeighbourFilter(method, pageIndex, selection, async, around => {
        double h = 0, v = 0;
        for (int k = 0; k < 9; k++) {
          h += horizontal[k] * around[k];
          v += vertical[k] * around[k];
        }
        double edge = Math.Abs(h) + Math.Abs(v);
        return edge < threshold ? 0 : edge;
      });
    }

    /// <summary>
    /// Homogeneity edges: the largest difference between a value and its neighbours, below the
    /// threshold black.
    /// </summary>
    public void FilterEdgeHomogeneity(int pageIndex, byte threshold, ICImageSelection selection, bool async) {
      NeighbourFilter("FilterEdgeHomogeneity", pageIndex, selection, async, around => {
        int max = 0;
        for (int k = 0; k < 9; k++) max = Math.Max(max, Math.Abs(around[4] - around[k]));
        return max < threshold ? 0 : max;
      });
    }

    /// <summary>
    /// Difference edges: the largest difference across the centre, below the threshold black.
    /// </summary>
    public void FilterEdgeDifference(int pageIndex, byte threshold, ICImageSelection selection, bool async) {
      NeighbourFilter("FilterEdgeDifference", pageIndex, selection, async, around => {
        int max = OppositeDifference(around);
        return max < threshold ? 0 : max;
      });
    }

    /// <summary>
    /// Edge enhancement: where the difference across the centre reaches the threshold, the value
    /// rises to it.
    /// </summary>
    public void FilterEdgeEnhance(int pageIndex, byte threshold, ICImageSelection selection, bool async) {
      NeighbourFilter("FilterEdgeEnhance", pageIndex, selection, async, around => {
        int max = OppositeDifference(around);
        return max >= threshold ? Math.Max(around[4], max) : around[4];
      });
    }

    private static int OppositeDifference(int[] around) {
      int max = 0;
      for (int k = 0; k < 4; k++) max = Math.Max(max, Math.Abs(around[k] - around[8 - k]));
      return max;
    }

    /// <summary>
    /// The median of each value's square of neighbours (size 3, 5, ...).
    /// </summary>
    public void FilterMedian(int pageIndex, int size, ICImageSelection selection, bool async) {
      int half = Math.Max(1, size / 2);
      ApplyFilter("FilterMedian", pageIndex, selection, async, (source, width, height) => {
        byte[] result = (byte[])source.Clone();
        int[] values = new int[(2 * half + 1) * (2 * half + 1)];
        for (int y = 0; y < height; y++) {
          for (int x = 0; x < width; x++) {
            for (int channel = 0; channel < 3; channel++) {
              int n = 0;
              for (int dy = -half; dy <= half; dy++) {
                for (int dx = -half; dx <= half; dx++) {
                  int sx = Math.Min(width - 1, Math.Max(0, x + dx)), sy = Math.Min(height - 1, Math.Max(0, y + dy));
                  values[n++] = source[(sy * width + sx) * 4 + channel];
                }
              }
              Array.Sort(values);
              result[(y * width + x) * 4 + channel] = (byte)values[n / 2];
            }
          }
        }
        return result;
      });
    }

    /// <summary>
    /// Mends scanned characters: the page is made black and white at the threshold, then white
    /// pixels with at least five black neighbours (gaps and holes in strokes) turn black.
    /// </summary>
    public void FilterCharImprovement(int pageIndex, byte threshold, ICImageSelection selection, bool async) {
      NeighbourFilter("FilterCharImprovement", pageIndex, selection, async, around => {
        int black = 0;
        for (int k = 0; k < 9; k++) if (k != 4 && around[k] < threshold) black++;
        return around[4] < threshold || black >= 5 ? 0 : 255;
      });
    }
    #endregion

    #region Displacement Filters
    /// <summary>
    /// Each pixel taken from a random place up to degree pixels away (the same each time for a degree).
    /// </summary>
    public void FilterRandomJitter(int pageIndex, byte degree, ICImageSelection selection, bool async) {
      Random random = new Random(degree);
      Displacement("FilterRandomJitter", pageIndex, selection, async, false,
        (x, y, w, h) => new PointF(x + random.Next(-degree / 2, degree / 2 + 1), y + random.Next(-degree / 2, degree / 2 + 1)));
    }

    /// <summary>
    /// Swirls the page around its centre, more the farther out (degree radians per pixel).
    /// </summary>
    public void FilterSwirl(int pageIndex, double degree, bool antiAlias, ICImageSelection selection, bool async) {
      Displacement("FilterSwirl", pageIndex, selection, async, antiAlias, (x, y, w, h) => {
        double dx = x - w / 2.0, dy = y - h / 2.0, radius = Math.Sqrt(dx * dx + dy * dy);
        double theta = Math.Atan2(dy, dx) + degree * radius;
        return new PointF((float)(w / 2.0 + radius * Math.Cos(theta)), (float)(h / 2.0 + radius * Math.Sin(theta)));
      });
    }

    /// <summary>
    /// Moiré: each pixel taken along a circle at an angle of degree radians per pixel of radius.
    /// </summary>
    public void FilterMoire(int pageIndex, double degree, ICImageSelection selection, bool async) {
      Displacement("FilterMoire", pageIndex, selection, async, false, (x, y, w, h) => {
        double dx = x - w / 2.0, dy = y - h / 2.0, radius = Math.Sqrt(dx * dx + dy * dy);
        double theta = degree * radius;
        return new PointF((float)(w / 2.0 + radius * Math.Cos(theta)), (float)(h / 2.0 + radius * Math.Sin(theta)));
      });
    }

    /// <summary>
    /// The page as seen on a sphere in its middle.
    /// </summary>
    public void FilterSphere(int pageIndex, bool antiAlias, ICImageSelection selection, bool async) {
      Displacement("FilterSphere", pageIndex, selection, async, antiAlias, (x, y, w, h) => {
        double dx = x - w / 2.0, dy = y - h / 2.0, radius = Math.Sqrt(dx * dx + dy * dy);
        double max = Math.Min(w, h) / 2.0, scale = radius < max ? radius / max : 1;
        return new PointF((float)(w / 2.0 + dx * scale), (float)(h / 2.0 + dy * scale));
      });
    }

    /// <summary>
    /// Time warp: each pixel taken at the square root of its radius times the factor.
    /// </summary>
    public void FilterTimeWarp(int pageIndex, byte factor, bool antiAlias, ICImageSelection selection, bool async) {
      Displacement("FilterTimeWarp", pageIndex, selection, async, antiAlias, (x, y, w, h) => {
        double dx = x - w / 2.0, dy = y - h / 2.0, radius = Math.Sqrt(dx * dx + dy * dy);
        double scale = radius == 0 ? 0 : Math.Sqrt(radius) * factor / radius;
        return new PointF((float)(w / 2.0 + dx * scale), (float)(h / 2.0 + dy * scale));
      });
    }

    /// <summary>
    /// Water ripples of a wave height in pixels (one wave each 128 pixels).
    /// </summary>
    public void FilterWater(int pageIndex, short wave, bool antiAlias, ICImageSelection selection, bool async) {
      Displacement("FilterWater", pageIndex, selection, async, antiAlias,
        (x, y, w, h) => new PointF((float)(x + wave * Math.Sin(2 * Math.PI * y / 128)), (float)(y + wave * Math.Cos(2 * Math.PI * x / 128))));
    }

    /// <summary>
    /// Blocks of size pixels, each of its top left pixel's color; grid leaves the block's first
    /// row and column as they were.
    /// </summary>
    public void FilterPixelate(int pageIndex, short size, bool grid, ICImageSelection selection, bool async) {
      int block = Math.Max(1, (int)size);
      Displacement("FilterPixelate", pageIndex, selection, async, false,
        (x, y, w, h) => grid && (x % block == 0 || y % block == 0) ? new PointF(x, y) : new PointF(x - x % block, y - y % block));
    }
    #endregion
  }
}
