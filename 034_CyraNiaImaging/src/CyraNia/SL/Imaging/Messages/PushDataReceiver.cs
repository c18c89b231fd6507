namespace CyraNia.SL.Imaging.Messages
{
  using System;
  using System.Runtime.Serialization;
  using System.ServiceModel;
  using System.ServiceModel.Channels;
  using System.Threading;
  using CyraNia.ImagingResources;
  using CyraNia.Imaging.Contracts;

  /// <summary>
  /// Class the receives a push notification from every client
  /// </summary>
  public class PushDataReceiver : IDisposable
  {
    #region Data Members

    /// <summary>
    /// Holds the reference to the thread to execute the tasks
    /// </summary>
    private SynchronizationContext threadContext;

    /// <summary>
    /// The bi-directional soap request/replay channel
    /// </summary>
    private IDuplexChannel duplexChannel;

    /// <summary>
    /// The generic delegate used to handle the errors
    /// </summary>
    /// <param name="ErrorDescription">Error Description</param>
    public delegate void ConnectionErrorDelegate(string ErrorDescription);

    /// <summary>
    /// The processor object which handles the push notifications
    /// </summary>
    private IPushDataProcessor client;

    /// <summary>
    /// The URI of the streaming service
    /// </summary>
    private string serviceUrl;

    /// <summary>
    /// The SOAP 1.2 message used to initialize the server replaying service
    /// </summary>
    private Message initializeMessage;

    #endregion

    #region Events

    /// <summary>
    /// Occurs when the duplex connection has been closed
    /// </summary>
    public event ConnectionErrorDelegate ConnectionError;

    #endregion

    #region Constructors
    /// <summary>
    /// basic constructor 
    /// </summary>
    /// <param name="client">Object that handle the push notifications</param>
    /// <param name="url">address of the streaming service</param>
    /// <param name="action">action of message that shown server which service receive this message</param>
    /// <param name="messageData">data passing to server</param>
    public PushDataReceiver(IPushDataProcessor client, string url, string action, MessageData messageData)
    {
      this.InitializeMessage = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, action, messageData, new DataContractSerializer(typeof(MessageData)));
      this.Client = client;
      this.ServiceUrl = url;
      // The context is captured on the constructing thread, which must have one (normally the UI
      // thread); otherwise Post in ReceiveAsync fails with a null reference.
      this.threadContext = SynchronizationContext.Current;
    }

    /// <summary>
    /// overload constructor 
    /// </summary>
    /// <param name="client">Object that handle the push notifications</param>
    /// <param name="url">address of the streaming service</param>
    /// <param name="message">message to passing to server</param>
    public PushDataReceiver(IPushDataProcessor client, string url, Message message)
    {
      this.Client = client;
      this.ServiceUrl = url;
      this.InitializeMessage = message;
      this.threadContext = SynchronizationContext.Current;
    }
    #endregion

    #region Members

    /// <summary>
    /// The object that handles the push notifications
    /// </summary>
    public IPushDataProcessor Client
    {
      get { return this.client; }
      set { this.client = value; }
    }

    /// <summary>
    /// The URI to the streaming service
    /// </summary>
    public string ServiceUrl
    {
      get { return this.serviceUrl; }
      set { this.serviceUrl = value; }
    }

    /// <summary>
    /// The SOAP 1.2 message used to initialize the server replaying service
    /// </summary>
    public Message InitializeMessage
    {
      get { return this.initializeMessage; }
      private set { this.initializeMessage = value; }
    }

    /// <summary>
    /// The duplex message version.
    /// </summary>
    public MessageVersion MessageVersion
    {
      get
      {
        // Reading this before Start has created the channel throws a null reference.
        return this.duplexChannel.GetProperty<MessageVersion>();
      }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Always needed to call before Silverlight calls actually take place
    /// </summary>
    public void Start()
    {
      System.ServiceModel.PollingDuplexHttpBinding binding = new System.ServiceModel.PollingDuplexHttpBinding();
      // Transport security is switched on only when the URL scheme matches the HTTPS constant; any
      // other scheme uses the binding's default mode.
      if (new Uri(ServiceUrl).Scheme.ToLower() == Imaging.Consts.HTTPS)
        binding.Security.Mode = System.ServiceModel.PollingDuplexHttpSecurityMode.Transport;
      // Int32.MaxValue removes the default size caps so that large pushed image data is not
      // rejected by the channel.
      binding.MaxReceivedMessageSize = Int32.MaxValue;
      binding.MaxBufferSize = Int32.MaxValue;

      // CreateBindingElements returns a new collection, so the binary encoder takes the place of
      // the binding's own encoder in that collection (before the transport), and the channel
      // factory is built from it.
      BindingElementCollection bindingElements = binding.CreateBindingElements();
      bindingElements.Remove<MessageEncodingBindingElement>();
      bindingElements.Insert(bindingElements.Count - 1, new BinaryMessageEncodingBindingElement());

      IChannelFactory<IDuplexSessionChannel> channelFactory = new CustomBinding(bindingElements).BuildChannelFactory<IDuplexSessionChannel>(new BindingParameterCollection());
      // Each Begin call below can complete on the calling thread; then the callback returns at
      // once and the caller finishes the step, so every step runs exactly once.
      IAsyncResult result = channelFactory.BeginOpen(OpenChannelFactoryCallback, channelFactory);
      if (result.CompletedSynchronously == true)
        this.OpenChannelFactory(result);
    }

    /// <summary>
    /// Callback method for duplex binding channel opening
    /// </summary>
    /// <param name="result">Async result of current operation</param>
    private void OpenChannelFactoryCallback(IAsyncResult result)
    {
      if (result.CompletedSynchronously == true)
        return;

      this.OpenChannelFactory(result);
    }

    /// <summary>
    /// Opening of the binding channel factory
    /// </summary>
    /// <param name="result">Async result of current operation</param>
    private void OpenChannelFactory(IAsyncResult result)
    {
      IChannelFactory<IDuplexSessionChannel> channelFactory = (IChannelFactory<IDuplexSessionChannel>)result.AsyncState;
      channelFactory.EndOpen(result);

      this.duplexChannel = channelFactory.CreateChannel(new EndpointAddress(this.ServiceUrl));
      result = this.duplexChannel.BeginOpen(OpenDuplexChannelCallback, this.duplexChannel);
      if (result.CompletedSynchronously == true)
        this.OpenDuplexChannel(result);
    }

    /// <summary>
    /// Callback method For duplex channel opening
    /// </summary>
    /// <param name="result">Async result of current operation</param>
    private void OpenDuplexChannelCallback(IAsyncResult result)
    {
      if (result.CompletedSynchronously == true)
        return;

      this.OpenDuplexChannel(result);
    }

    /// <summary>
    /// Opens the duplex channel
    /// </summary>
    /// <param name="result">Async result of current operation</param>
    private void OpenDuplexChannel(IAsyncResult result)
    {
      IDuplexSessionChannel channel = (IDuplexSessionChannel)result.AsyncState;
      
      channel.EndOpen(result);
      // The initialize message is sent before the first receive so the server registers this
      // session before it pushes anything.
      this.Send(this.InitializeMessage);
      this.BeginReceiving(channel);
    }

    /// <summary>
    /// Sends the SOAP message.
    /// </summary>
    /// <param name="message">Message to send</param>
    public void Send(Message message)
    {
      // Calling Send before the channel exists gives a null reference that is swallowed, so the
      // message is lost with no error event.
      try
      {
        IAsyncResult result = this.duplexChannel.BeginSend(message, SendAsyncCallback, this.duplexChannel);
        if (result.CompletedSynchronously == true)
          this.SendAsync(result);
      }
      catch { }
    }

    /// <summary>
    /// Callback method for sending message
    /// </summary>
    /// <param name="result">Async result of current operation</param>
    private void SendAsyncCallback(IAsyncResult result)
    {
      if (result.CompletedSynchronously == true)
        return;

      this.SendAsync(result);
    }

    /// <summary>
    /// Ending of sending method
    /// </summary>
    /// <param name="result">Async result of current operation</param>
    private void SendAsync(IAsyncResult result)
    {
      try
      {
        IDuplexSessionChannel channel = (IDuplexSessionChannel)result.AsyncState;
        channel.EndSend(result);
      }
      catch (Exception ex)
      {
        // A failed send aborts the whole channel, which also ends the receive loop.
        if (this.duplexChannel != null)
          this.duplexChannel.Abort();

        if (this.ConnectionError != null)
          this.ConnectionError(ex.Message);
      }
    }

    /// <summary>
    /// Starts the receiving loop
    /// </summary>
    /// <param name="channel">Current channel</param>
    private void BeginReceiving(IDuplexSessionChannel channel)
    {
      // The loop stops quietly once the channel has left the Opened state, such as after Close or
      // Abort.
      if (channel.State == CommunicationState.Opened)
      {
        IAsyncResult result = channel.BeginReceive(ReceiveAsyncCallback, channel);

        if (result.CompletedSynchronously == true)
          this.ReceiveAsync(result);
      }
    }

    /// <summary>
    /// Callback method for receiving message
    /// </summary>
    /// <param name="result">Async result of current operation</param>
    private void ReceiveAsyncCallback(IAsyncResult result)
    {
      if (result.CompletedSynchronously == true)
        return;

      this.ReceiveAsync(result);
    }

    /// <summary>
    /// Receiving of message 
    /// </summary>
    /// <param name="result">Async result of current operation</param>
    private void ReceiveAsync(IAsyncResult result)
    {
      Message receivedMessage = null;
      IDuplexSessionChannel channel = (IDuplexSessionChannel)result.AsyncState;
      try
      {
        receivedMessage = channel.EndReceive(result);
        if (receivedMessage != null)
          this.threadContext.Post(this.Client.ProcessData, receivedMessage);
        // Receiving is re-armed only after a message has been handed off; an exception from
        // EndReceive ends the loop, so no further messages are received until Start is called
        // again.
        this.BeginReceiving(channel);
      }
      catch (CommunicationObjectFaultedException ex)
      {
        if (this.ConnectionError != null)
          this.ConnectionError(ex.Message);
      }
      catch (CommunicationException ex)
      {
        if (this.ConnectionError != null)
          this.ConnectionError(ex.Message);
      }
      catch (TimeoutException ex)
      {
        if (this.ConnectionError != null)
          this.ConnectionError(ex.Message);
      }
    }

    /// <summary>
    /// Always needed to call before Silverlight exits and ends the connection
    /// </summary>
    public void Close()
    {
      try
      {
        // Close does nothing when Start has not yet created the channel.
        if (this.duplexChannel == null)
          return;

        IAsyncResult result = this.duplexChannel.BeginClose(CloseDuplexChannelCallback, this.duplexChannel);
        if (result.CompletedSynchronously == true)
          this.CloseDuplexChannel(result);
      }
      catch { }
    }

    /// <summary>
    /// Callback method for closing duplex channel
    /// </summary>
    /// <param name="result">Async result of current operation</param>
    private void CloseDuplexChannelCallback(IAsyncResult result)
    {
      if (result.CompletedSynchronously == true)
        return;

      this.CloseDuplexChannel(result);
    }

    /// <summary>
    /// Closing of the duplex channel
    /// </summary>
    /// <param name="result">Async result of current operation</param>
    private void CloseDuplexChannel(IAsyncResult result)
    {
      try
      {
        IDuplexSessionChannel channel = (IDuplexSessionChannel)result.AsyncState;
        channel.EndClose(result);
      }
      catch (Exception ex)
      {
        if (this.ConnectionError != null)
          this.ConnectionError(ex.Message);
      }
    }

    /// <summary>
    /// Destroy all allocated references and resources
    /// </summary>
    public void Dispose()
    {
      // Dispose aborts a channel that Close has not begun closing, before dropping references;
      // call Close first to end the server session gracefully.
      if (this.duplexChannel != null && this.duplexChannel.State != CommunicationState.Closing)
        this.duplexChannel.Abort();
      this.Client = null;
      this.InitializeMessage = null;
      this.ServiceUrl = null;
      if (this.duplexChannel != null)
        this.duplexChannel = null;
      if (this.threadContext != null)
        this.threadContext = null;
    }

    #endregion
  }
}
