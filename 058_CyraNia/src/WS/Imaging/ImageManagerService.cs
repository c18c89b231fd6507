using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Channels;
using System.Runtime.Serialization;
using System.Web.Hosting;
using System.Configuration;
using System.Drawing.Imaging;
using System.Drawing;
using CyraNia.Environment;
using CyraNia.Shared.Common;
using CyraNia.Shared.ImgEdit;
using CyraNia.Imaging;
using CyraNia.Imaging.Contracts;
using ICImageDPISize = CyraNia.Imaging.ICImageDPISize;
using System.Threading;
using CyraNia.PDFParser;
using CyraNia.OCREngine;

namespace CyraNia.WS.Imaging
{
  /// <summary>
  /// Svc interface that implements acess to image manager.
  /// </summary>
  [ServiceBehavior(
                   InstanceContextMode = InstanceContextMode.PerSession, 
                   ConcurrencyMode     = ConcurrencyMode.Single, 
                   AutomaticSessionShutdown = true, AddressFilterMode = AddressFilterMode.Any
                  )]
  [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
  public partial class ImageManagerService : IImageManagerService
  {
    #region Private / Public Fields

    //the local client proxy implemented to subscribe to remote events
    private IImageManagerClient callbackClient;

    //the image files path.
    private string defaultFolderPath;

    /// <summary>
    /// The timeout value
    /// </summary>              
    private double timeoutSeconds = 60;

    private string ocrLanguagesPath;

    private string errorFilePath;

    /// <summary>
    /// Defines a value for synchronizing thread access.
    /// </summary>
    private Object syncLock = new Object();

    private readonly DataContractSerializer bodySerializer = new DataContractSerializer(typeof(MessageData));

    private EventWaitHandle waitHandle;

    private bool isInitialized;

    //The static dictionary which contains the class instances of each clients.
    private static Dictionary<string, object> activeClients = new Dictionary<string, object>();

    /// <summary>
    /// defines the application physical path
    /// </summary>
    private string applicationPath;

    /// <summary>
    /// Defines some security values for each service instance.
    /// </summary>
    private static ClientSecurity clientSecurity = null;

    private static Int32 failureCount = 0;

    private static Int32 instanceCounter = 1;

    /// <summary>
    /// the core products versions displayed/registered on debug.
    /// </summary>
    private string pdfParserVersion = string.Empty;
    private string ocrEngineVersion = string.Empty;
    #endregion

    #region Constructors

    /// <summary>
    /// Default ImageManagerService constructor.
    /// </summary>
    public ImageManagerService()
    {
      //read the application configuration settings values.
      this.LoadSettings();
      if (!isInitialized)
      {
        this.LoadVersions();
      }
    }

    #endregion Construtors

    #region private methods

    /// <summary>
    /// Read the application configuration settings.
    /// </summary>
    private void LoadSettings()
    {
      try
      {
        if (ConfigurationManager.AppSettings.Get("ServerTimeoutMinutes") != null)
          timeoutSeconds = Convert.ToDouble(ConfigurationManager.AppSettings.Get("ServerTimeoutMinutes")) * 60;
      }
      catch { }

      try
      {
        if (ConfigurationManager.AppSettings.Get("ServerOCRLanguagesPath") != null)
        {
          ocrLanguagesPath = ConfigurationManager.AppSettings.Get("ServerOCRLanguagesPath");
        }
      }
      catch { }

      //gets the error file path for debug trace and log
      try
      {
        if (ConfigurationManager.AppSettings.Get("ServerErrorTraceFilePath") != null)
          errorFilePath = ConfigurationManager.AppSettings.Get("ServerErrorTraceFilePath");
      }
      catch { }

      //gets the default image files path
      try
      {
        if (ConfigurationManager.AppSettings.Get("ServerImageFilesPath") != null)
          defaultFolderPath = ConfigurationManager.AppSettings.Get("ServerImageFilesPath");
      }
      catch { }

      this.ApplicationPath = HostingEnvironment.ApplicationPhysicalPath + "\\";
    }

    /// <summary>
    /// Resolves an image file path against the image files folder and ensures it stays inside it.
    /// </summary>
    private string ResolveImageFilePath(string filePath)
    {
      if (string.IsNullOrEmpty(defaultFolderPath) || string.IsNullOrEmpty(filePath))
        return filePath;

      string basePath = Path.GetFullPath(defaultFolderPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
      string fullPath = Path.GetFullPath(Path.Combine(basePath, filePath));
      if (!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
        throw new UnauthorizedAccessException("The image file path is outside the image files folder.");
      return fullPath;
    }

    /// <summary>
    /// Loads the current components versions.
    /// </summary>
    private void LoadVersions()
    {
      try
      {
        if (clientSecurity == null)
          this.ValidateLicense();

        this.pdfParserVersion = ICPDFParser.Version;
        this.ocrEngineVersion = TesseractProcessor.Version;
      }
      catch (Exception ex)
      {
        this.WriteLog("ValidateLicense", ex.Message);
      }
    }
    #endregion

    #region IImageManagerService implementation

    #region Properties

    /// <summary>
    /// Gets/sets the application path for server images
    /// </summary>
    public string ApplicationPath
    {
      get { return this.applicationPath; }
      set { this.applicationPath = value; }
    }


    #endregion

    #region Methods

    /// <summary>
    /// Test duplex co0nnection with client.
    /// </summary>
    public void TestDuplex()
    {
    }

    /// <summary>
    /// Created from c# client once initialized.
    /// </summary>
    /// <param name="receivedMessage"></param>
    public void InitiateDuplex(Message receivedMessage)
    {
      //status server initiate.
      try
      {
        XmlSerializerWrapper ser = new XmlSerializerWrapper(typeof(MessageData));
        MessageData messageReceived = receivedMessage.GetBody<MessageData>(ser);
        //subscribe incoming remote client
        callbackClient = OperationContext.Current.GetCallbackChannel<IImageManagerClient>();

        if (messageReceived.SecurityValues == null || string.IsNullOrEmpty(messageReceived.SecurityValues.DigitalLicense))
        {
          //Debug - Service has no rights to execute (Invalid license).
          this.ReportErrorToClient(callbackClient, "ImageManagerProvider.InitiateDuplex", "Service Has License issues.", MessageData.ProductType.All);
          //Status Finish.
          this.SendClientAcknowledgement(callbackClient);
          return;
        }

        //create instance of messagerecived.
        MessageData messageEventData = new MessageData();

        if (!string.IsNullOrEmpty(defaultFolderPath))
          messageEventData.FolderFilesPath = defaultFolderPath;

        //validate initialization data.
        bool validData = true;
        //now lets validate the license - if it is not previouly loaded.
        ClientSecurity clientLicense = null;
        if (!isInitialized) validData = ValidateClientLicense();
        if (validData)
        {
          clientLicense = new ClientSecurity(this);
          clientLicense.GetInformation(messageReceived.SecurityValues.DigitalLicense);
          if (!isInitialized)
          {
            this.WriteLog("ImageManagerProvider.InitiateDuplex", "IsDebugger=" + messageReceived.SecurityValues.IsDebuggerAttached.ToString());
            validData = this.ValidateLicense(callbackClient, clientLicense);
          }
        }

        if (validData)
        {
          //validated - initiate the new communication proxy to work bidirectional
          ICServiceClient service = new ICServiceClient(timeoutSeconds);
          lock (activeClients)
          {
            //check is is a recover session
            if (activeClients.ContainsKey(messageReceived.SecurityValues.CallingIdentifier))
            {
              //just assign the recovered instance reference
              service.ImageManager = ((ICServiceClient)activeClients[messageReceived.SecurityValues.CallingIdentifier]).ImageManager;
              this.CloseClient(messageReceived.SecurityValues.CallingIdentifier, false);
            }
            else
            {
              //create a new image manager instance
              service.ImageManager = new ICImageManager(this, messageReceived.SecurityValues.DigitalLicense, "DorroZaInfo", false);
              service.ImageManager.ImageManagerIdentifier = messageReceived.SecurityValues.CallingIdentifier;
            }
            //error trace output file path
            if (!string.IsNullOrEmpty(errorFilePath))
            {
              service.ImageManager.ErrorTraceOutputType = ICTraceOutputType.File;
              service.ImageManager.ErrorFilePath = errorFilePath + "\\Error.txt";
            }
            activeClients.Add(messageReceived.SecurityValues.CallingIdentifier, service);
          }
          //user timeout counter                    
          service.Timeout += new ICServiceClient.TimeoutDelegate(OnClientTimeout);
          service.CallingIdentifier = messageReceived.SecurityValues.CallingIdentifier;
          //load current license data
          SLSecurityReader slSecurityReader = new SLSecurityReader();
          service.ClientLicense = (ClientSecurity)slSecurityReader.EncryptObject(clientLicense);
          //set client reference
          service.LocalClient = callbackClient;
          //send back all neccessary values.
          messageEventData.SecurityValues = new ICSecurityValues();
          messageEventData.SecurityValues.ClientLicense = clientLicense;

          //check if this should be a readonly instance
          service.ReadOnlyInstance = messageReceived.ReadOnly;
          //get if client debugger is attached         
          service.IsDebuggerAttached = messageReceived.SecurityValues.IsDebuggerAttached;

          //send back to c# client all necessary initialization values.
          Message messageToSend = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, "ICSLImageManager/EndReceive", messageEventData, bodySerializer);
          messageToSend.Headers.Add(MessageHeader.CreateHeader("TimeStamp", string.Empty, "startvalue"));
          //initialize all necessary objects on server side.
          service.Initialize();

          //message which is now sent to client 
          service.LocalClient.BeginReceive(messageToSend, new AsyncCallback(OnMessageReceived), service.LocalClient);
          //for a complete new image --or-- load a single image from server file path
          switch (messageReceived.ImageInitialization)
          {
            //load a scanned-image on the client side.
            case MessageData.ImageInitializeType.LoadImage:
              this.ProcessLoadImage(messageReceived);
              break;
            //load a remote image file
            case MessageData.ImageInitializeType.LoadRemote:
              this.ProcessLoadRemoteImage(messageReceived);
              break;
            //create a new image with the specified template and size.
            case MessageData.ImageInitializeType.CreateImage:
              this.ProcessNewImage(messageReceived);
              break;
            //create a barcode image.
            case MessageData.ImageInitializeType.CreateBarcode:
              this.OperationLoadBarcode(messageReceived);
              break;
            //no initialization available.
            default:
              break;
          }
        }
        else
        {
          //Debug - Service has no rights to execute (Invalid license).
          this.ReportErrorToClient(callbackClient, "ImageManagerProvider.InitiateDuplex", "Service Has License issues.", MessageData.ProductType.SLImgEdit);

          //Status Finish.
          this.SendClientAcknowledgement(callbackClient);

        }
      }
      catch (Exception ex)
      {
        WriteLog("ImageManagerProvider.InitiateDuplex", ex.Message);
      }

    }


    /// <summary>
    /// Timeout handler for closing the service
    /// </summary>    
    private void OnClientTimeout(Object service)
    {
      ICServiceClient wcfService = service as ICServiceClient;
      this.WriteLog("[IMGManagerProvider TimoutWCFServiceHandler]", "Timeout handler called");
      this.CloseClient(wcfService.CallingIdentifier, true);
    }

    /// <summary>
    /// Duplex status finalization (anynchronous).
    /// </summary>
    public void FinalizeDuplex(Message message)
    {
      try
      {
        //get client received message data
        XmlSerializerWrapper ser = new XmlSerializerWrapper(typeof(MessageData));
        MessageData messageReceived = message.GetBody<MessageData>(ser);

        //send a message to client to end receive events.
        Message messageToSend = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, "ICSLImageManager/EndReceive", "endvalue");
        if (messageReceived.AsyncRequest)
        {
          //required for each async message sending.        
          messageToSend.Headers.Add(MessageHeader.CreateHeader("TimeStamp", string.Empty, "endvalue"));
          //got the instance reference
          ICServiceClient client = activeClients[messageReceived.SecurityValues.CallingIdentifier] as ICServiceClient;
          client.LocalClient.BeginReceive(messageToSend, new AsyncCallback(OnMessageReceived), client.LocalClient);
        }
        //Close and delete the critical errors LogFile
        this.CloseClient(messageReceived.SecurityValues.CallingIdentifier, true);
      }
      catch (Exception ex)
      {
        this.WriteLog("ImageManagerProvider.FinalizeDuplex", ex.Message);
      }
    }

    /// <summary>
    /// Status message finish.
    /// </summary>
    /// <param name="iClient"></param>
    private void SendClientAcknowledgement(IImageManagerClient iClient)
    {
      try
      {

        //send a message to client to end receive events.
        Message messageToSend = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, "ICSLImageManager/EndReceive", "endvalue");
        messageToSend.Headers.Add(MessageHeader.CreateHeader("TimeStamp", string.Empty, "endvalue"));
        iClient.BeginReceive(messageToSend, new AsyncCallback(OnMessageReceived), iClient);
      }
      catch (Exception ex)
      {
        WriteLog("ImageManagerProvider.FinalizeDuplex", ex.Message);
      }

    }

    /// <summary>
    /// Created from the client when he initiate a new image.
    /// </summary>
    /// <param name="message"></param>
    public void NewImage(Message message)
    {
      //get message sent from remote client.
      try
      {
        XmlSerializerWrapper ser = new XmlSerializerWrapper(typeof(MessageData));
        MessageData messageReceived = message.GetBody<MessageData>(ser);

        this.ProcessNewImage(messageReceived);
      }
      catch (Exception ex)
      {
        WriteLog("NewImage", ex.Message);
      }

    }

    /// <summary>
    /// Opens a new image with the specified template and size.
    /// </summary>
    /// <param name="messageReceived"></param>
    private void ProcessNewImage(MessageData messageReceived)
    {
      try
      {
        lock (activeClients)
        {
          //get proper instance of imagemanager
          ICServiceClient client = activeClients[messageReceived.SecurityValues.CallingIdentifier] as ICServiceClient;

          //Create a new image with the specified size.                        
          if (client != null && client.ImageManager != null)
          {
            try
            {
              if (client.ImageManager != null) client.ImageManager.Close();
              client.ImageManager.ImageLoadOptions = ICImageLoadPageOptions.Silverlight;
              //default output view values.
              client.ImageManager.PDFViewDPISize = (ICImageDPISize)messageReceived.OutputValues.PDFViewDPISize;
              client.ImageManager.LoadFinished += new ICImageManager.LoadFinishedDelegate(OnImageLoaded);
              //check the value for a PixelSize creation
              if (messageReceived.NewImageValues.PixelWidth > 0 && messageReceived.NewImageValues.PixelHeight > 0)
              {
                //create image manually.
                client.ImageManager.CreateNewImage(messageReceived.NewImageValues.PixelWidth,
                                                   messageReceived.NewImageValues.PixelHeight,
                                                   (ICImageDPISize)messageReceived.NewImageValues.DPISize,
                                                   ColorConverter.ToColor(messageReceived.NewImageValues.BackColor));
              }
              else
              {
                client.ImageManager.CreateNewImage((Shared.Common.ICImageSizeTemplate)messageReceived.NewImageValues.ImageTemplate,
                                                       (ICImageDPISize)messageReceived.NewImageValues.DPISize,
                                                        ColorConverter.ToColor(messageReceived.NewImageValues.BackColor));
              }

            }
            catch (Exception ex)
            {
              this.ReportErrorToClient(client.LocalClient, "NewImage", ex.Message, MessageData.ProductType.SLImgEdit);
              this.WriteLog("NewImage", ex.Message);
            }
          }
          else
          {
            this.ReportErrorToClient(client != null ? client.LocalClient : callbackClient, "NewImage", "Image manager is not initialized.", MessageData.ProductType.SLImgEdit);
            this.WriteLog("NewImage", "Image manager is not initialized.");
          }
        }
      }
      catch (Exception ex)
      {
        this.WriteLog("LoadImage", ex.Message);
      }
    }
   
    /// <summary>
    /// Created from the client when he initiate a new load image from stream.
    /// </summary>
    /// <param name="message"></param>
    public void LoadImage(Message message)
    {
      //get message sent from remote client.
      try
      {
        XmlSerializerWrapper ser = new XmlSerializerWrapper(typeof(MessageData));
        MessageData messageReceived = message.GetBody<MessageData>(ser);
        ProcessLoadImage(messageReceived);
      }
      catch (Exception ex)
      {

        WriteLog("LoadImage", ex.Message);
      }
    }
       

    /// <summary>
    /// Load a image from the client stream.
    /// </summary>
    /// <param name="messageReceived"></param>
    private void ProcessLoadImage(MessageData messageReceived)
    {
      try
      {
        lock (activeClients)
        {
          //get proper instance of imagemanager
          ICServiceClient client = activeClients[messageReceived.SecurityValues.CallingIdentifier] as ICServiceClient;

          if (client != null && client.ImageManager != null)
          {
            try
            {
              if (client.ImageManager != null) client.ImageManager.Close();
              
              //load barcodes from file
              if (!messageReceived.ReadBarcodesEnabled) client.ImageManager.ImageLoadOptions =  ICImageLoadPageOptions.Silverlight;
              client.ImageManager.PDFViewDPISize = (ICImageDPISize)messageReceived.OutputValues.PDFViewDPISize;
              client.ImageManager.ErrorOccurred -= new ICImageManager.ErrorOccurredEventHandler(OnImageError);
              client.ImageManager.ErrorOccurred += new ICImageManager.ErrorOccurredEventHandler(OnImageError);
              client.ImageManager.LoadFinished += new ICImageManager.LoadFinishedDelegate(OnImageLoaded);
              client.ImageManager.LoadImage(messageReceived.LoadImage);
              //get bar codes
              if (messageReceived.ReadBarcodesEnabled) 
                  this.ReadBarcodes(messageReceived, true);
              if (messageReceived.LoadThumbnailsEnabled)
                this.OperationLoadThumbnails(messageReceived);
            }
            catch (Exception ex)
            {
              this.ReportErrorToClient(client.LocalClient, "LoadImage", ex.Message, MessageData.ProductType.SLImgEdit);
              this.WriteLog("LoadImage", ex.Message);
            }
          }
          else
          {
            this.ReportErrorToClient(client != null ? client.LocalClient : callbackClient, "LoadImage", "Image manager is not initialized.", MessageData.ProductType.SLImgEdit);
            this.WriteLog("LoadImage", "Image manager is not initialized.");
          }
        }
      }
      catch (Exception ex)
      {
        this.WriteLog("LoadImage", ex.Message);
      }
    }
    

    /// <summary>
    /// Created from the client when he wants to load a remote file and file loaded.
    /// </summary>
    /// <param name="message"></param>
    public void LoadRemoteImage(Message message)
    {
      //get message sent from remote client.
      try
      {
        XmlSerializerWrapper ser = new XmlSerializerWrapper(typeof(MessageData));
        MessageData messageReceived = message.GetBody<MessageData>(ser);

        this.ProcessLoadRemoteImage(messageReceived);
      }
      catch (Exception ex)
      {
        WriteLog("LoadRemoteImage", ex.Message);
      }
    }


    private void ProcessLoadRemoteImage(MessageData messageReceived)
    {
      try
      {
        lock (activeClients)
        {
          //get proper instance of imagemanager
          ICServiceClient client = activeClients[messageReceived.SecurityValues.CallingIdentifier] as ICServiceClient;

          if (client != null && client.ImageManager != null)
          {
            try
            {
              if (client.ImageManager != null) client.ImageManager.Close();

              //load barcodes from file
              if (!messageReceived.ReadBarcodesEnabled) client.ImageManager.ImageLoadOptions = ICImageLoadPageOptions.Silverlight;              
              client.ImageManager.ErrorOccurred -= new ICImageManager.ErrorOccurredEventHandler(OnImageError);
              client.ImageManager.ErrorOccurred += new ICImageManager.ErrorOccurredEventHandler(OnImageError);
              client.ImageManager.PDFViewDPISize = (ICImageDPISize)messageReceived.OutputValues.PDFViewDPISize;
              client.ImageManager.LoadFinished += new ICImageManager.LoadFinishedDelegate(OnImageLoaded);
              client.ImageManager.ImageFilePath = this.ResolveImageFilePath(messageReceived.RemoteFilePath);
              client.ImageManager.LoadImage();
              //get bar codes
              if (messageReceived.ReadBarcodesEnabled)
                  this.ReadBarcodes(messageReceived, true);
              //load thumbnails
              if (messageReceived.LoadThumbnailsEnabled)
                this.OperationLoadThumbnails(messageReceived);
            }
            catch (Exception ex)
            {
              this.ReportErrorToClient(client.LocalClient, "LoadRemoteImage", ex.Message, MessageData.ProductType.SLImgEdit);
              this.WriteLog("LoadRemoteImage", ex.Message);
            }
          }
          else
          {
            this.ReportErrorToClient(client != null ? client.LocalClient : callbackClient, "LoadRemoteImage", "Image manager is not initialized.", MessageData.ProductType.SLImgEdit);
            this.WriteLog("LoadRemoteImage", "Image manager is not initialized.");
          }
        }
      }
      catch (Exception ex)
      {
        this.WriteLog("LoadRemoteImage", ex.Message);
      }
    }

    /// <summary>
    /// Load a image page created on the client side navigation image event.
    /// </summary>
    /// <param name="message"></param>
    public void LoadImagePage(Message message)
    {
      MessageData messageReceived = message.GetBody<MessageData>();
      //get proper instance of imagemanager
      lock (activeClients)
      {
        if (activeClients.ContainsKey(messageReceived.SecurityValues.CallingIdentifier))
        {
          ICServiceClient client = activeClients[messageReceived.SecurityValues.CallingIdentifier] as ICServiceClient;

          if (client.ImageManager != null)
          {
            try
            {
              //load the image
              this.OperationLoadImagePage(client, messageReceived);
              //handle the pageDisplayed event
              client.ImageManager.PageDisplayed -= new ICImageManager.PageDisplayedDelegate(ReportPageStatus);
              client.ImageManager.PageDisplayed += new ICImageManager.PageDisplayedDelegate(ReportPageStatus);

              //force print the complete preview
              if (messageReceived.SelectedPage == -1)
                client.ImageManager.LoadImagePageRange(messageReceived.PageRange);
              else
                client.ImageManager.LoadImagePage(messageReceived.SelectedPage);
            }
            catch (Exception ex)
            {
              this.ReportErrorToClient(client.LocalClient, "LoadImagePage", ex.Message, MessageData.ProductType.SLImgEdit);
              this.WriteLog("LoadImagePage", ex.Message);
            }
          }
        }
      }
    }

    /// <summary>
    /// Cancel a incomplete loading page range
    /// </summary>
    /// <param name="message"></param>
    public void CancelLoadPageRange(Message message)
    {
      MessageData messageReceived = message.GetBody<MessageData>();
      //get proper instance of imagemanager
      lock (activeClients)
      {
        if (activeClients.ContainsKey(messageReceived.SecurityValues.CallingIdentifier))
        {
          ICServiceClient client = activeClients[messageReceived.SecurityValues.CallingIdentifier] as ICServiceClient;

          if (client.ImageManager != null)
          {
            try
            {
              client.ImageManager.PageDisplayed -= new ICImageManager.PageDisplayedDelegate(ReportPageStatus);
              client.ImageManager.CancelPageRangeLoad();
              messageReceived.ImageEvent = MessageData.ImageEventType.CancelPrint;
              messageReceived.ErrorStatus = true;
              this.SendMessageToClient(messageReceived.SecurityValues.CallingIdentifier, messageReceived, "PageValidated=True");

            }
            catch (Exception ex)
            {
              this.ReportErrorToClient(client.LocalClient, "LoadImagePage", ex.Message, MessageData.ProductType.SLImgEdit);
              this.WriteLog("LoadImagePage", ex.Message);
            }
          }
        }
      }
    }


    /// <summary>
    /// Image page loaded.
    /// </summary>
    /// <param name="iCImageManager"></param>
    /// <param name="pageCount"></param>
    /// <param name="index"></param>
    /// <param name="selectedPage"></param>
    private void ReportPageStatus(object iCImageManager, int pageCount, int index, int selectedPage)
    {
      MessageData messageReceived = new MessageData();
      messageReceived.PageCount = pageCount;
      ICImageManager imgManager = iCImageManager as ICImageManager;
      try
      {
        messageReceived.ErrorStatus = true;
        messageReceived.IsLongWork = true;
        if (selectedPage != -1)
        {
          messageReceived.ImageEvent = MessageData.ImageEventType.PageToPrint;
          messageReceived.SelectedPage = selectedPage;
        }
        else
        {
          messageReceived.ImageEvent = MessageData.ImageEventType.PageNavigated;
        }
        messageReceived.ImagePage = imgManager.ICImage.ImagePages[index];
        messageReceived.ErrorStatus = true;
        this.SendMessageToClient(imgManager.ImageManagerIdentifier, messageReceived, "PageValidated=True");
        //once the last page was reached stop handling the event
        if (selectedPage == pageCount - 1)
          imgManager.PageDisplayed -= new ICImageManager.PageDisplayedDelegate(ReportPageStatus);
      }
      catch (Exception ex)
      {
        ReportError(imgManager.ImageManagerIdentifier, "Page Displayed", ex.Message, MessageData.ProductType.SLImgEdit);
        WriteLog("Page Displayed", ex.Message);
      }
    }

    #endregion

    #endregion IImageManagerService methods
  }
}
