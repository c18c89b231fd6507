namespace CyraNia.SL.Imaging.Messages
{
  /// <summary>
  /// The object a PushDataReceiver hands every received message to, on the receiver's thread
  /// context.
  /// </summary>
  public interface IPushDataProcessor
  {
    /// <summary>
    /// Handles one pushed message (a System.ServiceModel.Channels.Message).
    /// </summary>
    /// <param name="receivedData">Pushed message from server</param>
    void ProcessData(object receivedData);
  }
}
