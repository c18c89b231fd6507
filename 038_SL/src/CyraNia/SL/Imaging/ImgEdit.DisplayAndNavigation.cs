/*
 * Connects the ImgEdit control to an image server over a push channel, sends the server images to
 * load or create, and handles zooming, fitting and page navigation for the pages that come back.
 * Each request built here is a SOAP 1.2 message whose MessageData body carries securityValues.
 * When no connection exists, Display and CreateImage do not send a message: they put the request
 * into the data handed to a new PushDataReceiver, so the first image travels with the connection
 * start. The receiver, the data processor and the connection manager are shared fields that each
 * entry point rebuilds or rewires, and connectionStatus decides whether a request goes over the
 * open channel or opens a new one. Navigation works on a zero-based currentPage. A page that is
 * already loaded is shown at once through FitTo, and any other page is requested through
 * LoadSelectedPage.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.Collections.Generic;
using CyraNia.SL.Imaging;
using CyraNia.SL.Imaging.Messages;
using ICSL = CyraNia.SL.Imaging;
using ICC = CyraNia.Imaging.Contracts;
using System.ServiceModel.Channels;
using System.Runtime.Serialization;
using System.ServiceModel;
using CyraNia.SL.Utilities;
using CyraNia.SL.AppResources;
using CyraNia.Imaging;

using CyraNia.Imaging.Contracts;

namespace CyraNia.SL.Imaging
{
    /// <summary>
    /// ImgEdit Silverlight image display and manipulation control
    /// </summary>
    public partial class ImgEdit
    {
        /// <summary>
        /// Convert ICImage OutlineList to OutlineBookmarks structure.
        /// </summary>
        /// <param name="items">The ICImage OutlineList</param>
        private void CopyOutlines(List<CyraNia.Imaging.ICImage.ICImageOutline> items)
        {
            // Clearing first means each call replaces the bookmark list instead of appending to
            // it. A null or empty input leaves the list empty.
            this.outlineItems.Clear();

            if (items != null && items.Count > 0)
            {
                foreach (CyraNia.Imaging.ICImage.ICImageOutline ol in items)
                {
                    // Count is copied from the source, and it alone decides below whether the
                    // child Items are walked.
                    ICImageOutline icn = new ICImageOutline() { Count = ol.Count };

                    // Source page numbers are shifted down by one to the zero-based index used for
                    // ImagePages. For example, a destination page of 3 becomes 2. A missing
                    // DestinationPage gives page 0 and coordinates of 0.
                    icn.DestinationPage = new ICOutlinePage()
                    {
                        PageNumber = ol.DestinationPage != null ? ol.DestinationPage.PageNumber - 1 : 0,
                        X = ol.DestinationPage != null ? ol.DestinationPage.X : 0,
                        Y = ol.DestinationPage != null ? ol.DestinationPage.Y : 0,
                        Z = ol.DestinationPage != null ? ol.DestinationPage.Z : 0
                    };

                    icn.Title = ol.Title;
                    this.outlineItems.Add(icn);

                    // Children are copied depth-first by CopyChildOutlines, which recurses with
                    // the same rules at every level.
                    if (ol.Count > 0)
                    {
                        this.CopyChildOutlines(ol, icn);
                    }
                }
            }
        }

        /// <summary>
        /// Convert ICImage OutlineItem structure to OutlineBookmarks structure.
        /// </summary>
        /// <param name="ol">The ICImage Outline</param>
        /// <param name="ici">The OutlineItems object</param>
        private void CopyChildOutlines(CyraNia.Imaging.ICImage.ICImageOutline ol, ICImageOutline ici)
        {
            // Uses the same conversion as CopyOutlines, but attaches each copy to the parent's
            // Items instead of to outlineItems, which keeps the tree shape.
            foreach (CyraNia.Imaging.ICImage.ICImageOutline ii in ol.Items)
            {
                ICImageOutline cn = new ICImageOutline() { Count = ii.Count };

                cn.DestinationPage = new ICOutlinePage()
                {
                    PageNumber = ii.DestinationPage != null ? ii.DestinationPage.PageNumber - 1 : 0,
                    X = ii.DestinationPage != null ? ii.DestinationPage.X : 0,
                    Y = ii.DestinationPage != null ? ii.DestinationPage.Y : 0,
                    Z = ii.DestinationPage != null ? ii.DestinationPage.Z : 0
                };

                cn.Title = ii.Title;
                ici.Items.Add(cn);

                if (ii.Count > 0)
                {
                    // Recursion goes only as deep as the source Count values allow. A node with
                    // Count 0 ends its branch even if its Items list is not empty.
                    this.CopyChildOutlines(ii, cn);
                }
            }
        }

        /// <summary>
        /// Open the image server connection.
        /// </summary>
        public void OpenConnection()
        {
            // The old receiver's error handler is removed before disposal so that it can no longer
            // call Pusher_ConnectionError.
            if (this.pushReceiver != null)
            {
                this.pushReceiver.ConnectionError -= new PushDataReceiver.ConnectionErrorDelegate(Pusher_ConnectionError);
                this.pushReceiver.Dispose();
                this.pushReceiver = null;
            }

            // The loop has no body, so the call does not get past this point until securityValues
            // is non-null.
            while (this.securityValues == null)
            {
            }

            // Unlike Display and CreateImage, this message carries only security values and no
            // ImageInitialization, so the connection opens without loading an image.
            MessageData md = new MessageData();
            md.SecurityValues = this.securityValues;

            //Initialize the data processor
            this.InitializeDataProcessor();
            // The outer try reports failures from creating the receiver or wiring it through
            // errorOccurredHandler. The inner try handles a failed Start on its own.
            try
            {
                //Create a persistent, duplex, channel to the ImageService        
                this.pushReceiver = new PushDataReceiver(this.dataProcessor, this.serverUrl, StringResolver.ResolveString(-1070888267), md);
                //Set Events
                this.pushReceiver.ConnectionError += new PushDataReceiver.ConnectionErrorDelegate(Pusher_ConnectionError);

                //Open connection
                this.connectionStatus = ICConnectionStatus.Connecting;
                // After a successful Start the status stays Connecting, because this method never
                // assigns Connected.
                if (this.connectionStatusChangedHandler != null)
                    this.connectionStatusChangedHandler(this, ICConnectionStatus.Connecting);

                // A failed Start raises ConnectionError and then NotConnected. Only NotConnected
                // is stored in connectionStatus. The receiver is disposed and cleared, so later
                // calls take the not-connected path.
                try
                {
                    this.pushReceiver.Start();
                }
                catch (Exception)
                {
                    this.connectionStatus = ICConnectionStatus.NotConnected;
                    if (this.connectionStatusChangedHandler != null)
                    {
                        this.connectionStatusChangedHandler(this, ICConnectionStatus.ConnectionError);
                        this.connectionStatusChangedHandler(this, ICConnectionStatus.NotConnected);
                    }

                    if (this.pushReceiver != null)
                    {
                        this.pushReceiver.Dispose();
                        this.pushReceiver = null;
                    }
                }

                // The manager is rewired only if it already exists, unlike Display and
                // CreateImage, which call EnsureConnectionManager first. After a failed Start its
                // DataReceiver becomes null.
                if (this.ConnectionManager != null)
                {
                    this.ConnectionManager.DataProcessor = this.dataProcessor;
                    this.ConnectionManager.DataReceiver = this.pushReceiver;

                }
            }
            catch (Exception ex)
            {
                // The first resolved string is the same in every error report in this file. The
                // second one differs from method to method.
                if (this.errorOccurredHandler != null)
                    this.errorOccurredHandler(this, StringResolver.ResolveString(-1070887226), StringResolver.ResolveString(-1070888333), ex.Message);
            }
        }
        /// <summary>
        /// Close the image server connection.
        /// </summary>
        public void CloseConnection()
        {
            // Does nothing when no receiver exists, so calling it twice is harmless.
            if (this.pushReceiver != null)
            {
                // The error handler is removed before anything is sent or closed, so failures
                // during shutdown do not reach Pusher_ConnectionError.
                this.pushReceiver.ConnectionError -= new PushDataReceiver.ConnectionErrorDelegate(Pusher_ConnectionError);

                MessageData md = new MessageData();
                md.SecurityValues = this.securityValues;
                // A closing message is sent on the live channel before the channel is closed, with
                // AsyncRequest set to false.
                md.AsyncRequest = false;

                Message ms = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, StringResolver.ResolveString(-1070888444), md, new DataContractSerializer(typeof(MessageData)));

                // Send sits outside the try below. An exception from it reaches the caller, and
                // the status is not changed.
                this.pushReceiver.Send(ms);

                // The status is switched to NotConnected before Close runs, so listeners see the
                // disconnect even if Close or Dispose throws afterwards.
                this.connectionStatus = ICConnectionStatus.NotConnected;
                if (this.connectionStatusChangedHandler != null)
                    this.connectionStatusChangedHandler(this, ICConnectionStatus.NotConnected);

                try
                {
                    this.pushReceiver.Close();
                    this.pushReceiver.Dispose();
                    this.pushReceiver = null;

                    // The data processor is released only when Close and Dispose both succeed.
                    this.DisposeDataProcessor();
                }
                catch (Exception ex)
                {
                    if (this.errorOccurredHandler != null)
                        this.errorOccurredHandler(this, StringResolver.ResolveString(-1070887226), StringResolver.ResolveString(-1070887998), ex.Message);
                }
            }
        }
        /// <summary>
        /// Get files from folder on the server.
        /// </summary>
        /// <param name="ServerPath">Path to folder to be retrieved.</param>
        public void GetServerFolderFiles(string ServerPath)
        {
            // Returns silently if ValidateConnection returns false. No message is sent and no
            // event is raised.
            if (!this.ValidateConnection())
            {
                return;
            }

            ICC.MessageData md = new ICC.MessageData();
            md.FolderFilesPath = ServerPath;
            md.SecurityValues = this.securityValues;

            // Only the folder path and the security values are set. The reply arrives through the
            // push channel, not as a return value.
            Message ms = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, StringResolver.ResolveString(-1070887980), md, new DataContractSerializer(typeof(ICC.MessageData)));

            try
            {
                this.pushReceiver.Send(ms);

                // workingStartedHandler is raised only after Send returns without throwing.
                if (this.workingStartedHandler != null)
                    this.workingStartedHandler(this);
            }
            catch (Exception ex)
            {
                if (this.errorOccurredHandler != null)
                    this.errorOccurredHandler(this, StringResolver.ResolveString(-1070887226), StringResolver.ResolveString(-1070887484), ex.Message);
            }
        }

        /// <summary>
        /// Create a new image to display.
        /// </summary>
        /// <param name="ImageTemplate">The image template to use.</param>
        /// <param name="DPISize">Image DPI size.</param>
        /// <param name="BackColor">Image background color.</param>
        public void NewImage(ICImageSizeTemplate ImageTemplate,
            ICImageDPISize DPISize, Color BackColor)
        {
            // A template-based image passes 0 for both sizes. Only the Custom overload below
            // supplies real pixel dimensions.
            this.CreateImage(ImageTemplate, 0, 0, DPISize, BackColor);
        }
        /// <summary>
        /// Create a new image to display.
        /// </summary>
        /// <param name="PixelWidth">The image width.</param>
        /// <param name="PixelHeight">The image height.</param>
        /// <param name="DPISize">Image DPI size.</param>
        /// <param name="BackColor">Image background color.</param>
        public void NewImage(int PixelWidth, int PixelHeight,
            ICImageDPISize DPISize, Color BackColor)
        {
            this.CreateImage(ICImageSizeTemplate.Custom, PixelWidth,
                PixelHeight, DPISize, BackColor);
        }

        /// <summary>
        /// Create a new image to display.
        /// </summary>
        /// <param name="ImageTemplate">The image template to use.</param>
        /// <param name="PixelWidth">The image width.</param>
        /// <param name="PixelHeight">The image height.</param>
        /// <param name="DPISize">Image DPI size.</param>
        /// <param name="BackColor">Image background color.</param>
        private void CreateImage(ICImageSizeTemplate ImageTemplate, int PixelWidth,
            int PixelHeight, ICImageDPISize DPISize, Color BackColor)
        {
            // Any open session is closed before a new image is created, so the previous document
            // does not stay active.
            if (this.IsReadyToSelect())
            {
                this.CloseSession(false);
            }
            
            // A receiver left over from a lost connection is disposed so that a fresh one can be
            // created below.
            if ((this.connectionStatus == ICConnectionStatus.NotConnected) &&
                (this.pushReceiver != null))
            {
                this.pushReceiver.Dispose();
                this.pushReceiver = null;
            }

            while (this.securityValues == null)
            {
            }

            ICC.ICOutputValues outputValues = new ICOutputValues();
            // PDFViewDPISize comes from the control's dpiSize field. The DPISize argument goes
            // separately into NewImageValues.
            outputValues.PDFViewDPISize = (int)this.dpiSize;
            ICC.MessageData md = new ICC.MessageData()
            {
                PageCount = 0, OutputValues = outputValues, SecurityValues = this.securityValues
            };

            md.NewImageValues = new ICC.ICNewImageManagement();
            md.NewImageValues.ImageTemplate = (int)ImageTemplate;
            md.NewImageValues.DPISize = (int)DPISize;
            // Helper.ConvertToHex turns the Color into the string form that is stored in
            // BackColor.
            md.NewImageValues.BackColor = Helper.ConvertToHex(BackColor);
            md.NewImageValues.PixelWidth = PixelWidth;
            md.NewImageValues.PixelHeight = PixelHeight;

            // On an open channel the request is sent directly. When the status is Connecting,
            // neither branch runs, so nothing is sent, but the connection manager is still rewired
            // below.
            if (this.connectionStatus == ICConnectionStatus.Connected)
            {
                Message ms = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, StringResolver.ResolveString(-1070888045), md, new DataContractSerializer(typeof(ICC.MessageData)));
                
                this.pushReceiver.Send(ms);

                if (this.workingStartedHandler != null)
                    this.workingStartedHandler(this);
            }

            if (this.connectionStatus == ICConnectionStatus.NotConnected)
            {
                this.InitializeDataProcessor();

                // With no connection, ImageInitialization marks the data passed to the new
                // receiver as a new-image request, so the image is created as part of starting the
                // connection.
                md.ImageInitialization = ICC.MessageData.ImageInitializeType.NewImage;

                this.pushReceiver = new PushDataReceiver(this.dataProcessor, this.serverUrl, StringResolver.ResolveString(-1070888267), md);

                //Set Events
                this.pushReceiver.ConnectionError += new PushDataReceiver.ConnectionErrorDelegate(Pusher_ConnectionError);

                //Open connection
                this.connectionStatus = ICConnectionStatus.Connecting;
                if (this.connectionStatusChangedHandler != null)
                    this.connectionStatusChangedHandler(this, ICConnectionStatus.Connecting);

                // The failure handling matches OpenConnection, except that the receiver is only
                // set to null here, not disposed.
                try
                {
                    this.pushReceiver.Start();

                    if (this.workingStartedHandler != null)
                        this.workingStartedHandler(this);
                }
                catch (Exception)
                {
                    this.connectionStatus = ICConnectionStatus.NotConnected;
                    if (this.connectionStatusChangedHandler != null)
                    {
                        this.connectionStatusChangedHandler(this, ICConnectionStatus.ConnectionError);
                        this.connectionStatusChangedHandler(this, ICConnectionStatus.NotConnected);
                    }

                    if (this.pushReceiver != null)
                    {
                        this.pushReceiver = null;
                    }
                }
            }

            // EnsureConnectionManager runs first, so the two assignments below always have a
            // manager to write to.
            this.EnsureConnectionManager();

            //Initialize connection manager
            this.ConnectionManager.DataProcessor = this.dataProcessor;
            this.ConnectionManager.DataReceiver = this.pushReceiver; 
        }
        /// <summary>
        /// Display image at page one.
        /// </summary>
        public void Display()
        {
            // The whole stream is read into memory, then closed, disposed and cleared from
            // ImageFileStream before the bytes are handed to Display(byte[]). ImageFileStream must
            // be set before this overload is called.
            try
            {
                byte[] fileBytes;

                //Initialize reader with filestream
                BinaryReader readFile = new BinaryReader(this.ImageFileStream);
                byte[] fileByteArray = new byte[this.ImageFileStream.Length];
                fileByteArray = readFile.ReadBytes((int)this.ImageFileStream.Length);
                //Close reader and filestream
                readFile.Close();
                this.ImageFileStream.Close();
                this.ImageFileStream.Dispose();
                this.ImageFileStream = null;

                fileBytes = fileByteArray;

                this.Display(fileBytes);
            }
            catch (Exception ex)
            {
                if (this.errorOccurredHandler != null)
                    this.errorOccurredHandler(this, StringResolver.ResolveString(-1070887226), StringResolver.ResolveString(-1070888121), ex.Message);
            }
        }
        /// <summary>
        /// Display image source bytes.
        /// </summary>
        /// <param name="ImageSource">The image data source.</param>
        public void Display(byte[] ImageSource)
        {
            // Uses the same connect-or-send sequence as CreateImage, but carries the raw bytes in
            // LoadImage instead of NewImageValues.
            if (this.IsReadyToSelect())
            {
                this.CloseSession(false);
            }
            if ((this.connectionStatus == ICConnectionStatus.NotConnected) &&
                (this.pushReceiver != null))
            {
                this.pushReceiver.Dispose();
                this.pushReceiver = null;
            }

            // The loop has no body, so the call does not get past this point until securityValues
            // is non-null.
            while (this.securityValues == null)
            {
            }

            ICC.ICOutputValues outputValues = new ICOutputValues();
            outputValues.PDFViewDPISize = (int)this.dpiSize;
            ICC.MessageData md = new ICC.MessageData()
            {
                PageCount = 0, LoadImage = ImageSource, OutputValues = outputValues, SecurityValues = this.securityValues
            };

            // When the status is Connecting, the bytes are neither sent nor queued by this method.
            if (this.connectionStatus == ICConnectionStatus.Connected)
            {
                Message ms = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, StringResolver.ResolveString(-1070888111), md, new DataContractSerializer(typeof(ICC.MessageData)));

                this.pushReceiver.Send(ms);

                if (this.workingStartedHandler != null)
                    this.workingStartedHandler(this);
            }

            if (this.connectionStatus == ICConnectionStatus.NotConnected)
            {
                this.InitializeDataProcessor();

                // With no connection, the bytes travel in the data given to the new receiver,
                // marked as ImageSource.
                md.ImageInitialization = ICC.MessageData.ImageInitializeType.ImageSource;

                this.pushReceiver = new PushDataReceiver(this.dataProcessor, this.serverUrl, StringResolver.ResolveString(-1070888267), md);
                
                //Set Events
                this.pushReceiver.ConnectionError += new PushDataReceiver.ConnectionErrorDelegate(Pusher_ConnectionError);

                //Open connection
                this.connectionStatus = ICConnectionStatus.Connecting;
                if (this.connectionStatusChangedHandler != null)
                    this.connectionStatusChangedHandler(this, ICConnectionStatus.Connecting);

                try
                {
                    this.pushReceiver.Start();

                    if (this.workingStartedHandler != null)
                        this.workingStartedHandler(this);
                }
                catch (Exception)
                {
                    this.connectionStatus = ICConnectionStatus.NotConnected;
                    if (this.connectionStatusChangedHandler != null)
                    {
                        this.connectionStatusChangedHandler(this, ICConnectionStatus.ConnectionError);
                        this.connectionStatusChangedHandler(this, ICConnectionStatus.NotConnected);
                    }

                    // After a failed Start, pushReceiver is null, and that null is what the
                    // connection manager receives below.
                    if (this.pushReceiver != null)
                    {
                        this.pushReceiver = null;
                    }
                }
            }

            this.EnsureConnectionManager();

            //Initialize connection manager
            this.ConnectionManager.DataProcessor = this.dataProcessor;
            this.ConnectionManager.DataReceiver = this.pushReceiver; 
        }
        /// <summary>
        /// Display image file stream.
        /// </summary>
        /// <param name="ImageFileStream">Single page image (TIFF, JPEG) file stream source.</param>
        public void Display(FileStream ImageFileStream)
        {
            // The stream is stored in the field that Display() reads, then released there once it
            // has been read.
            this.ImageFileStream = ImageFileStream;
            this.Display();
        }
        /// <summary>
        /// Display image on the server.
        /// </summary>
        /// <param name="ServerFilePath">Single page image (TIFF, JPEG) file path on the server.</param>
        public void Display(string ServerFilePath)
        {
            // Uses the same sequence as Display(byte[]), but sends only a path. The server reads
            // the file itself, so no image bytes cross the channel.
            if (this.IsReadyToSelect())
            {
                this.CloseSession(false);
            }
            if ((this.connectionStatus == ICConnectionStatus.NotConnected) &&
                (this.pushReceiver != null))
            {
                this.pushReceiver.Dispose();
                this.pushReceiver = null;
            }

            while (this.securityValues == null)
            {
            }

            ICC.ICOutputValues outputValues = new ICOutputValues();
            outputValues.PDFViewDPISize = (int)this.dpiSize;
            ICC.MessageData md = new ICC.MessageData()
            {
                PageCount = 0, RemoteFilePath = ServerFilePath, OutputValues = outputValues, SecurityValues = this.securityValues
            };

            if (this.connectionStatus == ICConnectionStatus.Connected)
            {
                Message ms = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, StringResolver.ResolveString(-1070888182), md, new DataContractSerializer(typeof(ICC.MessageData)));

                this.pushReceiver.Send(ms);

                if (this.workingStartedHandler != null)
                    this.workingStartedHandler(this);
            }

            if (this.connectionStatus == ICConnectionStatus.NotConnected)
            {
                this.InitializeDataProcessor();

                // RemoteFilePath tells the new receiver that its initial data is a server-side
                // path.
                md.ImageInitialization = ICC.MessageData.ImageInitializeType.RemoteFilePath;

                this.pushReceiver = new PushDataReceiver(this.dataProcessor, this.serverUrl, StringResolver.ResolveString(-1070888267), md);

                //Set Events
                this.pushReceiver.ConnectionError += new PushDataReceiver.ConnectionErrorDelegate(Pusher_ConnectionError);

                //Open connection
                this.connectionStatus = ICConnectionStatus.Connecting;
                if (this.connectionStatusChangedHandler != null)
                    this.connectionStatusChangedHandler(this, ICConnectionStatus.Connecting);

                try
                {
                    this.pushReceiver.Start();

                    if (this.workingStartedHandler != null)
                        this.workingStartedHandler(this);
                }
                catch (Exception)
                {
                    this.connectionStatus = ICConnectionStatus.NotConnected;
                    if (this.connectionStatusChangedHandler != null)
                    {
                        this.connectionStatusChangedHandler(this, ICConnectionStatus.ConnectionError);
                        this.connectionStatusChangedHandler(this, ICConnectionStatus.NotConnected);
                    }

                    if (this.pushReceiver != null)
                    {
                        this.pushReceiver = null;
                    }
                }
            }

            this.EnsureConnectionManager();

            //Initialize connection manager
            this.ConnectionManager.DataProcessor = this.dataProcessor;
            this.ConnectionManager.DataReceiver = this.pushReceiver; 
        }
        /// <summary>
        /// Display image from Uri.
        /// </summary>
        /// <param name="ImageUri">Uri of a single page image (TIFF, JPEG).</param>
        public void Display(Uri ImageUri)
        {
            // Only failures while starting the download are caught here. Download errors arrive
            // later in DisplayUri_OpenReadCompleted.
            try
            {
                WebClient wc = new WebClient();
                // The completion handler removes itself, so each WebClient delivers one result to
                // this control.
                wc.OpenReadCompleted += new OpenReadCompletedEventHandler(DisplayUri_OpenReadCompleted);
                // Start the asynchronous download of the image
                wc.OpenReadAsync(ImageUri);
            }
            catch (Exception ex)
            {
                if (this.errorOccurredHandler != null)
                    this.errorOccurredHandler(this, StringResolver.ResolveString(-1070887226), StringResolver.ResolveString(-1070888121), ex.Message);
            }
        }
        /// <summary>
        /// Handles OpenReadCompleted event from WebClient call in Display method with Uri parameter.
        /// </summary>
        /// <param name="sender">The object sending the event.</param>
        /// <param name="e">OpenReadCompleted event arguments.</param>
        private void DisplayUri_OpenReadCompleted(object sender, OpenReadCompletedEventArgs e)
        {
            WebClient wc = sender as WebClient; // The object that opened the .NET Framework stream
            // The sender is cast back to WebClient only so that the handler subscribed in
            // Display(Uri) can be removed.
            wc.OpenReadCompleted -= new OpenReadCompletedEventHandler(DisplayUri_OpenReadCompleted);
            
            byte[] fileBytes;

            // A failed download is reported through the inner exception's message, or through
            // the error's own message when it has no inner exception.
            if (e.Error == null)
            {
                //Initialize reader with filestream
                BinaryReader readFile = new BinaryReader(e.Result);
                // e.Result.Length is used as the read size, so the whole downloaded stream is read
                // in a single call before Display(byte[]) takes over.
                byte[] fileByteArray = new byte[e.Result.Length];
                fileByteArray = readFile.ReadBytes((int)e.Result.Length);
                //Close reader
                readFile.Close();

                fileBytes = fileByteArray;

                this.Display(fileBytes);
            }
            else
            {
                if (this.errorOccurredHandler != null)
                    this.errorOccurredHandler(this, StringResolver.ResolveString(-1070887226), StringResolver.ResolveString(-1070888121), e.Error.InnerException != null ? e.Error.InnerException.Message : e.Error.Message);
            }

            // Report a cancelled download
            if (e.Cancelled)
            {
                // This check runs after, and independently of, the error branch above.
                if (this.errorOccurredHandler != null)
                    this.errorOccurredHandler(this, StringResolver.ResolveString(-1070887226), StringResolver.ResolveString(-1070888121), StringResolver.ResolveString(-1070887193));
            }
        }

        /// <summary>
        /// Displayed image refresh
        /// </summary>
        /// <param name="Repaint">read from server again</param>
        public void ImgEditRefresh(bool Repaint)
        {
            // Does nothing unless IsReadyToSelect returns true, so it is safe to call before an
            // image is loaded.
            if (this.IsReadyToSelect())
            {
                try
                {
                    // With Repaint set, a page that is already loaded is redrawn locally through
                    // FitTo, and only a page that is not yet loaded is requested from the server.
                    if (Repaint)
                    {
                        if (this.image.ImagePages[this.currentPage].ImagePageLoaded)
                        {
                            this.UpdatePageInfo();
                            this.FitTo(this.imageFit, true);

                            if (this.pageDisplayedHandler != null)
                                this.pageDisplayedHandler(this, this.currentPage);
                        }
                        else
                            this.LoadSelectedPage(this.currentPage, true);
                    }
                    else
                    {
                        // Without Repaint, only the page count is refreshed from the image, and
                        // nothing is redrawn.
                        this.pageCount = this.image.ImagePagesCount;
                    }

                    // Annotations are sent in both cases, after the page handling above.
                    this.SendAllAnnotations();
                }
                catch (Exception ex)
                {
                    if (this.errorOccurredHandler != null)
                       this.errorOccurredHandler(this, StringResolver.ResolveString(-1070887226), StringResolver.ResolveString(-1070888767), ex.Message);
                }
            }
        }

        /// <summary>
        /// Zoom image view to a specific percent.
        /// </summary>
        /// <param name="Value">The value used to zoom.</param>
        public void ImageZoom(float Value)
        {
            // Accepted values lie in (0, 2]. For example, 1.5 is applied and 2.5 is ignored.
            // Setting imageFit to None stops later refreshes from recomputing the fit and
            // overriding this zoom.
            if (this.IsReadyToSelect() && Value > 0 && Value <= 2)
            {
                this.zoomLevel = Value;
                this.ShowCurrentPage();
                this.imageFit = ICImageFit.None;
            }
        }
        /// <summary>
        /// Zoom image view to the next greater percent.
        /// </summary>
        public void MoreZoom()
        {
            if (this.IsReadyToSelect())
            {
                // Each step multiplies the zoom by 1.1. For example, 1.0 becomes about 1.1. A step
                // that would go past 10 is dropped: from 9.5 the result 10.45 is rejected and the
                // zoom stays at 9.5.
                double sVal = this.zoomLevel * 1.1f;
                if (sVal <= 10)
                {
                    this.zoomLevel = sVal;
                    this.ShowCurrentPage();
                    this.imageFit = ICImageFit.None;
                }
            }
        }
        /// <summary>
        /// Zoom image view to the next lesser value.
        /// </summary>
        public void LessZoom()
        {
            if (this.IsReadyToSelect())
            {
                // Each step divides the zoom by 1.1. For example, 1.0 becomes about 0.909. The
                // check rejects only a result that is not positive.
                double sVal = this.zoomLevel / 1.1f;
                if (sVal > 0)
                {
                    this.zoomLevel = sVal;
                    this.ShowCurrentPage();
                    this.imageFit = ICImageFit.None;
                }
            }
        }

        /// <summary>
        /// Zoom to a selection.
        /// </summary>
        public void ZoomToSelection()
        {
            // Delegates entirely to ZoomToSelectedArea. No readiness check is made here.
            this.ZoomToSelectedArea();
        }

        /// <summary>
        /// Fit PDF image to a specified size.
        /// </summary>
        /// <param name="Option">Size option for the PDF image display.</param>
        /// <param name="Repaint">Repaint the PDF image.</param>
        public void FitTo(ICImageFit Option, bool Repaint)
        {
            try
            {
                int imgWidth = 0;
                int imgHeight = 0;
                
                // Returns before anything changes if no image is ready. After this point, imageFit
                // is stored even when a missing scrollViewer ends the method early.
                if (!this.IsReadyToSelect())
                    return;
                this.imageFit = Option;
                // The size of the current page in image units is the basis for every zoom ratio
                // below.
                imgWidth = this.image.ImagePages[this.currentPage].ImagePageProperties.Width;
                imgHeight = this.image.ImagePages[this.currentPage].ImagePageProperties.Height;

                if (this.scrollViewer == null)
                    return;
                // The fit area is the viewport minus 4 in each direction. For example, an 804 by
                // 604 viewport gives 800 by 600.
                this.fitWidth = this.scrollViewer.ViewportWidth - 4.0;
                this.fitHeight = this.scrollViewer.ViewportHeight - 4.0;
                // Each scroll bar is set to Hidden and then to Auto, which leaves both on Auto.
                // The Parent cases below override them to Hidden.
                this.scrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden;
                this.scrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
                this.scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
                this.scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;

                switch (Option)
                {
                    // The zoom is the smaller of the two ratios, so the whole page fits. For
                    // example, with a 1600 by 1000 image and an 800 by 600 fit area, the ratios
                    // are 0.5 and 0.6, so the zoom is 0.5. When IsImageControlTaller or
                    // IsImageControlWider returns true, 17 is added to the width or height first.
                    case ICImageFit.BestFit:
                        if (this.IsImageControlTaller())
                            this.fitWidth = this.fitWidth + 17;
                        if (this.IsImageControlWider())
                            this.fitHeight = this.fitHeight + 17;
                        this.zoomLevel = Math.Min(this.fitWidth / imgWidth, this.fitHeight / imgHeight);
                        break;

                    case ICImageFit.FitToWidth:
                        // The first assignment puts a width-based zoom in place before the checks
                        // run. The second one recomputes it from fitWidth after 17 has been added
                        // or taken away.
                        this.zoomLevel = this.fitWidth / imgWidth;
                        if (this.IsImageTallerThanViewport())
                        {
                            if (!this.IsImageControlTaller())
                                this.fitWidth -= 17;
                        }
                        else
                        {
                            if (this.IsImageControlTaller())
                                this.fitWidth += 17;
                        }
                        this.zoomLevel = this.fitWidth / imgWidth;
                        break;

                    case ICImageFit.FitToHeight:
                        // Mirrors FitToWidth on the height axis. The first zoom is in place before
                        // the width checks, and the final zoom uses the adjusted fitHeight.
                        this.zoomLevel = this.fitHeight / imgHeight;
                        if (this.IsImageWiderThanViewport())
                        {
                            if (!this.IsImageControlWider())
                                this.fitHeight -= 17;
                        }
                        else
                        {
                            if (this.IsImageControlWider())
                                this.fitHeight += 17;
                        }
                        this.zoomLevel = this.fitHeight / imgHeight;
                        break;

                    case ICImageFit.OriginalSize:
                        // Evaluates to 1.0, which means one image unit per display unit.
                        this.zoomLevel = (Convert.ToDouble(100) / 100);
                        break;

                    case ICImageFit.ParentWidth:
                        // The control itself is resized to the parent's width minus 5. The height
                        // follows the image's aspect ratio minus 5. For example, a parent 1005
                        // wide and a 2000 by 1500 image give a width of 1000, a height of 745 (750
                        // minus 5), and a zoom of min(0.5, 0.4967) = 0.4967.
                        if (this.Parent != null)
                        {
                            // If Parent is not a FrameworkElement, the cast yields null and the
                            // exception lands in the empty catch, so the page is not shown.
                            double parentWidth = (this.Parent as FrameworkElement).ActualWidth - 5.0;
                            double wPer = ((parentWidth * 100) / imgWidth);
                            double newHeight = imgHeight / 100.0 * wPer;
                            this.Width = parentWidth;
                            this.Height = newHeight - 5.0;
                            this.scrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden;
                            this.scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
                            this.zoomLevel = Math.Min(this.Width / imgWidth, this.Height / imgHeight);
                        }
                        break;

                    case ICImageFit.ParentHeight:
                        // The height counterpart of ParentWidth. For example, a parent 805 high
                        // and a 2000 by 1500 image give a height of 800, a width of 1066.67 minus
                        // 5, and a zoom of min(0.5284, 0.5333) = 0.5284.
                        if (this.Parent != null)
                        {
                            double parentHeight = (this.Parent as FrameworkElement).ActualHeight - 5.0;
                            double hPer = ((parentHeight * 100) / imgHeight);
                            double newWidth = imgWidth / 100.0 * hPer;
                            this.Width = newWidth - 5.0;
                            this.Height = parentHeight;
                            this.scrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden;
                            this.scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
                            this.zoomLevel = Math.Min(this.Width / imgWidth, this.Height / imgHeight);
                        }
                        break;
                }

                // Every fit option ends by showing the current page at the new zoom. When Repaint
                // is set, ShowCurrentPage is asked to repaint.
                this.ShowCurrentPage(Repaint);
            }
            catch
            { }
        }

        /// <summary>
        /// Navigate to previous page
        /// </summary>
        public void PreviousPage()
        {
            // Does nothing on the first page or when there are no pages.
            if (this.pageCount > 0)
            {
                if (this.currentPage > 0)
                {
                    this.NavigateToPage(this.currentPage - 1);
                }
            }
        }
        /// <summary>
        /// Navigate to next page
        /// </summary>
        public void NextPage()
        {
            if (this.pageCount > 0)
            {
                // Stops at the last page. With pageCount 5, calling this on page 4 does nothing.
                if (this.currentPage < (this.pageCount - 1))
                {
                    this.NavigateToPage(this.currentPage + 1);
                }
            }
        }

        /// <summary>
        /// Navigate the specified page
        /// </summary>
        /// <param name="PageNumber">The page number current to the PDF document</param>
        private void NavigateToPage(int PageNumber)
        {
            if (this.image != null)
            {
                // Navigation goes ahead only when an image exists, pageCount is positive and
                // currentPage is within [0, pageCount). The current selection is reset before the
                // page changes.
                if (this.image.ImagePages.Count >= PageNumber)
                {
                    if (this.pageCount > 0 && this.currentPage >= 0 && this.currentPage < this.pageCount)
                    {
                        ResetSelection();

                        if (this.scrollViewer != null)
                        {
                            bool pageNavigated = false;

                            // A one-page document counts as navigated even when PageNumber equals
                            // currentPage, so the navigated event and a page load can still
                            // happen.
                            if (this.currentPage != PageNumber || this.pageCount == 1)
                            {
                                pageNavigated = true;
                            }

                            if (this.image.ImagePages[PageNumber].ImagePageLoaded)
                            {
                                bool pageDisplayed = true;
                                // Pending OCR word highlights are applied with their own PageIndex
                                // before the page switch, and the list is then cleared so that
                                // they are added only once.
                                if (this.ocrWordList != null)
                                {
                                    this.AddHighlightsForWords(this.ocrWordList.PageIndex, this.ocrWordList);
                                    this.ocrWordList = null;
                                }
                                //Change the currently selected page
                                this.currentPage = PageNumber;
                                // Scrolls to the top and refits with a repaint before
                                // UpdatePageInfo runs and the displayed and navigated events are
                                // raised, so listeners see the new page state.
                                this.scrollViewer.ScrollToVerticalOffset(0);
                                this.FitTo(this.imageFit, true);
                                this.UpdatePageInfo();

                                if (pageDisplayed && this.pageDisplayedHandler != null)
                                    this.pageDisplayedHandler(this, PageNumber);

                                if (pageNavigated && this.pageNavigatedHandler != null)
                                    this.pageNavigatedHandler(this, PageNumber);
                            }
                            else
                            {
                                // A page that is not loaded is requested only when navigation
                                // actually changes the page. LoadSelectedPage sets currentPage at
                                // once, before the page data arrives.
                                if (pageNavigated)
                                    this.LoadSelectedPage(PageNumber, true);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Load the selected PDF document page num=> 1-page count
        /// </summary>
        /// <param name="PageNumber">The page number current to the the PDF document</param>
        /// <param name="DisplayPage">Display the page on success</param>
        public void LoadSelectedPage(int PageNumber, bool DisplayPage)
        {
            // PageNumber is used directly as an index into ImagePages, so it is zero-based here.
            // Both image and pushReceiver must be set, because no connection check is made.
            MessageData md = new MessageData();
            md.SelectedPage = PageNumber;
            md.SecurityValues = this.securityValues;

            // The page's current annotations travel with the request.
            md.ImagePageAnnotationObjects = this.image.ImagePages[PageNumber].ImageAnnotations;

            Message ms = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, StringResolver.ResolveString(-1070888742), md, new DataContractSerializer(typeof(MessageData)));

            this.pushReceiver.Send(ms);

            // currentPage moves as soon as the request is sent, so later calls treat the requested
            // page as current while it is still loading.
            if (DisplayPage)
                this.currentPage = PageNumber;

            if (this.workingStartedHandler != null)
                this.workingStartedHandler(this);
        }

        /// <summary>
        /// Load the pages specified on the given range. This method will not display the image.
        /// </summary>
        /// <param name="PageRange">The range of pages to load that are not alread loaded.</param>
        public void LoadPageRange(List<int> PageRange)
        {
            // Uses the same action as LoadSelectedPage, but SelectedPage is -1 instead of a page
            // index and PageRange carries the pages. No page is made current.
            MessageData md = new MessageData();
            md.SelectedPage = -1;
            md.PageRange = PageRange;
            md.SecurityValues = this.securityValues;

            Message ms = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, StringResolver.ResolveString(-1070888742), md, new DataContractSerializer(typeof(MessageData)));

            this.pushReceiver.Send(ms);

            // workingStartedHandler is raised after the send, as for the other server requests.
            if (this.workingStartedHandler != null)
                this.workingStartedHandler(this);
        }
    }
}
