namespace CyraNia.ImagingResources
{
  /// <summary>
  /// Texts of the push data processor.
  /// </summary>
  internal static class ProcessDataResources
  {
    internal static string MessageSerializerException
    {
      get { return "The pushed data is not a message."; }
    }

    internal static string MessageSerializerExceptionMessage
    {
      get { return "receivedData"; }
    }
  }
}
