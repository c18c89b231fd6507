/// <summary>
/// Groups three float kernel arrays with offset, rotation, grid size, channel count and tone
/// parameters into one record. The constructor copies each argument into its field unchanged, and
/// every field stays open to later assignment.
/// </summary>
internal sealed class ImageLayout
{
  internal float[][] Kernels;

  internal float OffsetX;

  internal float OffsetY;

  internal float Rotation;

  internal int Columns;

  internal int Rows;

  internal int Channels;

  internal float Gain;

  internal float Bias;

  internal float Threshold;

  internal float Gamma;

  internal float Dpi;

  internal float Tolerance;

  public ImageLayout(float[] kernel0, float[] kernel1, float[] kernel2, float offsetX, float offsetY, float rotation, int columns, int rows, int channels, float gain, float bias, float threshold, float gamma, float dpi, float tolerance)
  {
    // The kernel arrays are stored by reference, not copied, so later changes to a caller's array
    // show through Kernels. The outer array always has exactly three entries, in argument order.
    Kernels = new float[][] { kernel0, kernel1, kernel2 };
    OffsetX = offsetX;
    OffsetY = offsetY;
    Rotation = rotation;
    Columns = columns;
    Rows = rows;
    Channels = channels;
    Gain = gain;
    Bias = bias;
    Threshold = threshold;
    Gamma = gamma;
    Dpi = dpi;
    Tolerance = tolerance;
  }
}
