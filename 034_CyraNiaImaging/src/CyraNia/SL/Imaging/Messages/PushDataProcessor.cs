namespace CyraNia.SL.Imaging.Messages
{
  using System;
  using System.Runtime.Serialization;
  using System.ServiceModel.Channels;
  using CyraNia.ImagingResources;
  using CyraNia.Imaging.Contracts;

  /// <summary>
  /// The processor that responsible for receiving the pushed data from the server.
  /// </summary>
  public class PushDataProcessor : IDisposable, IPushDataProcessor
  {
    /// <summary>
    /// Object that holds flag indicating if this object has been disposed.
    /// </summary>
    private bool isDisposed = false;

    /// <summary>
    /// Serializer for contained data. 
    /// </summary>
    private DataContractSerializer dataSerializer = new DataContractSerializer(typeof(MessageData));

    #region Events

    /// <summary>
    /// Occurs when communication with server is running
    /// </summary>
    public event Action<MessageData> ConnectionStarted;

    /// <summary>
    /// Occurs when communication with server has gone down
    /// </summary>
    public event EventHandler ConnectionEnded;

    /// <summary>
    ///  Occurs when the ping message is coming from server. Use for maintenance connection.
    /// </summary>
    public event EventHandler ConnectionPing;

    /// <summary>
    /// Occurs when the server has pushed the data from a remote client
    /// </summary>
    public event Action<MessageData> ProcessReceivedData;

    /// <summary>
    /// Occurs when the server has pushed the management events
    /// </summary>
    public event Action<MessageData> ProcessManagementData;

    /// <summary>
    /// Occurs when the server has saved the data from a remote client
    /// </summary>
    public event Action<MessageData> ProcessSavedData;

    /// <summary>
    /// Occurs when the server has pushed a information event.
    /// </summary>
    public event Action<MessageData> ProcessInformationData;

    #endregion

    /// <summary>
    /// Does the main task of receiving and processing the data
    /// </summary>
    /// <param name="receivedData">Pushed message from server</param>
    public void ProcessData(object receivedData)
    {
      // After Dispose the serializer is null, so late messages still posted by the receiver must
      // stop here before any body is read.
      if (isDisposed)
        return;

      if (receivedData == null)
        return;

      // Every failure, including a bad body or an exception thrown by a subscriber, is swallowed
      // so that one bad message cannot surface on the posting thread.
      try
      {
        Message message = receivedData as Message;
        if (message == null)
          throw new ArgumentException(ProcessDataResources.MessageSerializerException, ProcessDataResources.MessageSerializerExceptionMessage);

        string action = string.Empty;
        // Only the first header named "Action" is used; if none is present the action stays empty,
        // matches no case and the message is dropped without raising any event.
        for (int i = 0; i < message.Headers.Count; i++)
        {
          if (message.Headers[i].Name == "Action")
          {
            action = message.Headers.GetHeader<string>(i);
            break;
          }
        }

        // An action that matches no known constant is ignored without error.
        switch (action)
        {
          case Consts.NotifyConnectionStart:
            // The body of a message can be read only once, so each case reads it at most once and
            // only when its action carries data.
            MessageData connectionStart = (MessageData)message.GetBody<MessageData>(dataSerializer);
            if (this.ConnectionStarted != null)
              this.ConnectionStarted(connectionStart);
            break;

          case Consts.NotifyConnectionEnd:
            // End and ping messages carry no body, so their events pass a null EventArgs instead
            // of reading the message.
            if (this.ConnectionEnded != null)
              this.ConnectionEnded(this, null);
            break;

          case Consts.NotifyConnectionPing:
            if (this.ConnectionPing != null)
              this.ConnectionPing(this, null);
            break;

          case Consts.ImageServicePushAction:
            MessageData receivedDataMessageData = (MessageData)message.GetBody<MessageData>(dataSerializer);
            if (this.ProcessReceivedData != null)
              this.ProcessReceivedData(receivedDataMessageData);
            break;

          case Consts.ManagementServicePushAction:
            MessageData managementDataMessageData = (MessageData)message.GetBody<MessageData>(dataSerializer);
            if (this.ProcessManagementData != null)
              this.ProcessManagementData(managementDataMessageData);
            break;

          case Consts.SaveDataServicePushAction:
            MessageData savedDataMessageData = (MessageData)message.GetBody<MessageData>(dataSerializer);
            if (this.ProcessSavedData != null)
              this.ProcessSavedData(savedDataMessageData);
            break;

          case Consts.InformationServicePushAction:
            MessageData informationMessageData = (MessageData)message.GetBody<MessageData>(dataSerializer);
            if (this.ProcessInformationData != null)
              this.ProcessInformationData(informationMessageData);
            break;
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Releases all resources used by this object.
    /// </summary>
    public void Dispose()
    {
      // The flag is set before the serializer is dropped so that a call arriving after this point
      // returns early instead of reading a body with a null serializer.
      this.isDisposed = true;

      if (this.dataSerializer != null)
        this.dataSerializer = null;
    }
  }
}
