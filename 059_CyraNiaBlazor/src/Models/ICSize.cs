namespace CyraNia.Blazor.Models
{
  /// <summary>
  /// Class representing the ICSize object with width and height  
  /// </summary>
  public class ICSize
  {
    /// <summary>
    /// No validation: negative or zero dimensions are stored as given.
    /// </summary>
    int width;
    int height;

    /// <summary>
    /// Gets or sets the width.
    /// </summary>
    public int Width { get => width; set => width = value; }
    /// <summary>
    /// Gets or sets the height.
    /// </summary>
    public int Height { get => height; set => height = value; }
    /// <summary>
    /// Initializes a new instance of the <see cref="ICSize"/> class.
    /// </summary>
    public ICSize()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ICSize"/> class.
    /// </summary>
    /// <param name="width">Specifies the width of the image.</param>
    /// <param name="height">Specifies the height of the image.</param>
    public ICSize(int width, int height)
    {
      // Assigns through the properties, which only store the value.
      this.Width = width;
      this.Height = height;
    }

  }
}
