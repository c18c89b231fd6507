/*
 * Adds word selection, text search highlighting, licensing setup and push-connection lifetime to
 * the image-editing control. Selection hit-tests word rectangles and scales PDF coordinates from
 * 72 per inch to PDFViewDPISize. It then draws LayerCanvasView overlays through imageResources,
 * keeps each overlay in its word's Tag for later removal, and copies selected words into
 * searchWordList. Search either sends a SOAP request through pushReceiver or matches words locally
 * and highlights them. Licensing signs in a client when a debugger is attached and otherwise reads
 * a file under ClientBin, and both paths feed InitializeSecurityValues. InitializeDataProcessor
 * should run before EnsureConnectionManager, which copies dataProcessor into the new manager, and
 * DisposeDataProcessor tears both down.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel.Channels;
using System.Windows.Controls;
using System.Windows.Browser;
using CyraNia.Environment;
using CyraNia.Imaging;
using CyraNia.Imaging.Contracts;
using CyraNia.LicenseConnection;
using CyraNia.SL.Imaging.Messages;
using CyraNia.SL.Utilities;
using CyraNia.SL.AppResources;
using ICAlertsCommon = CyraNia.SL.AppResources.Common.PDF.ICAlertsCommon;
using CyraNia.Shared.Common;


namespace CyraNia.SL.Imaging
{
    /// <summary>
    /// ImgEdit.
    /// </summary>
    public partial class ImgEdit:Control, IDisposable
    {
        /// <summary>
        /// Clears the selection of the words at the given position.
        /// </summary>
        /// <param name="wordList">WordList.</param>
        /// <param name="x">Selection.X</param>
        /// <param name="y">Selection.Y</param>
        private void ToggleWordSelectionAt(CyraNia.Imaging.ICImageWordList wordList, int x, int y)
        {
            // A null list or a null items collection makes the call do nothing.
            if (wordList == null || wordList.ICImageWordItems == null)
                return;

            // All four bounds are inclusive, so a word with X 10 and Width 20 is hit for any x
            // from 10 to 30, and every overlapping word under the point is hit. The coordinates
            // are compared unscaled, so x and y must be in the word list's own units.
            var wordsAtPoint = wordList.ICImageWordItems.Where(word => x >= word.X && x <= word.X + word.Width &&
                                                                       y >= word.Y && y <= word.Y + word.Height);
            // The query is lazy: Count() runs it once here and the foreach runs it again.
            if (wordsAtPoint != null && wordsAtPoint.Count() > 0)
            {
                foreach (CyraNia.Imaging.ICImageWordItem item in wordsAtPoint)
                    if (item.IsSelected == true)
                    {
                        // The overlay came from AddWordHighlight through Tag. Clearing Tag and
                        // IsSelected lets a later pass draw the word again. Words that are not
                        // selected are left unchanged, so this method never selects anything.
                        imageResources.RemoveOverlay(item.Tag as LayerCanvasView);
                        item.Tag = null;
                        item.IsSelected = false;
                        // Finds the copy that AddWordHighlight put into searchWordList through
                        // ToLocalWordItem, matched by WordGuid, WordIndex and the IsAdded mark.
                        // Only the first match is removed, so one deselection removes one copy.
                        var addedWords = from word in searchWordList.ICImageWordItems
                            where word.WordGuid == item.WordGuid && word.WordIndex == item.WordIndex && word.IsAdded == true
                            select word;
                        if (addedWords != null && addedWords.Count() > 0)
                            searchWordList.ICImageWordItems.Remove(addedWords.First());
                    }
            }
        }

        /// <summary>
        /// Updates highlights for a ranged selection. y minus anchorLineIndex acts as an offset
        /// that word X and Y are tested against, and width limits how far right, in scaled view
        /// units, a word may start and still stay selected.
        /// </summary>
        private void SelectWordsInRange(CyraNia.Imaging.ICImageWordList wordList, int x, int y, int width)
        {
            if (wordList == null || wordList.ICImageWordItems == null)
                return;

            // This pass runs only when x is at least anchorLineIndex and below y. Words already
            // selected are skipped, so repeated drags add no duplicate overlays.
            if ((x >= anchorLineIndex) && (x < y))
            {
                // Keeps words that start left of the offset, or that lie wholly at or left of 0,
                // and whose top falls between the offset and the offset plus GetModifiedHeight.
                // Example: anchorLineIndex 5 and y 105 give offset 100, and a word at Y 110 passes
                // when GetModifiedHeight returns at least 10.
                var wordsInRange = from word in wordList.ICImageWordItems
                    where ((word.X + word.Width) <= 0 || (word.X < y - anchorLineIndex)) &&
                          (word.Y >= (y - anchorLineIndex)) && (word.Y <= ((y - anchorLineIndex) + GetModifiedHeight(word.Height, y)))
                    select word;
                if (wordsInRange != null)
                {
                    foreach (CyraNia.Imaging.ICImageWordItem item in wordsInRange)
                    {
                        if (item.IsSelected == false)
                        {
                            // Width and height get 2 extra units before scaling, while Left and
                            // Top are kept as they are.
                            IntQuad rect = new IntQuad(item.X, item.Y, item.Width + 2, item.Height + 2);
                            if (wordList.IsOCRSource == false)
                            {
                                // PDF coordinates are in points, 72 per inch. Multiplying before
                                // dividing keeps integer precision, but the result is still
                                // truncated. Example with PDFViewDPISize 96: a padded width of 22
                                // gives 2112 / 72 = 29.
                                rect.Left = (rect.Left * (int)PDFViewDPISize) / 72;
                                rect.Top = (rect.Top * (int)PDFViewDPISize) / 72;
                                rect.Width = (rect.Width * (int)PDFViewDPISize) / 72;
                                rect.Height = (rect.Height * (int)PDFViewDPISize) / 72;
                            }
                            else
                                rect.Width = rect.Width + 2;

                            // The overlay is drawn for currentPage, and the word is marked
                            // selected only after AddWordHighlight has stored its overlay in Tag.
                            AddWordHighlight(currentPage, rect, item);
                            item.IsSelected = true;
                        }
                    }
                }
            }

            // This pass runs whenever y is at least anchorLineIndex. Unlike the pass above, it
            // both adds and removes highlights depending on the width limit.
            if (y >= anchorLineIndex)
            {
                // This filter is wider: a word must extend right of 0 and start at or left of the
                // offset, and its bottom must reach the offset, so words straddling the offset
                // line are included.
                var wordsInRange = from word in wordList.ICImageWordItems
                    where ((word.X + word.Width) > 0 && (word.X <= (y - anchorLineIndex))) &&
                          ((word.Y + word.Height) >= (y - anchorLineIndex)) &&
                          (word.Y <= ((y - anchorLineIndex) + GetModifiedHeight(word.Height, y)))
                    select word;
                if (wordsInRange != null)
                {
                    foreach (CyraNia.Imaging.ICImageWordItem item in wordsInRange)
                    {
                        // The rectangle is built the same way as in the first pass, so the Left
                        // tested below is in scaled view units.
                        IntQuad rect = new IntQuad(item.X, item.Y, item.Width + 2, item.Height + 2);
                        if (wordList.IsOCRSource == false)
                        {
                            rect.Left = (rect.Left * (int)PDFViewDPISize) / 72;
                            rect.Top = (rect.Top * (int)PDFViewDPISize) / 72;
                            rect.Width = (rect.Width * (int)PDFViewDPISize) / 72;
                            rect.Height = (rect.Height * (int)PDFViewDPISize) / 72;
                        }
                        else
                            rect.Width = rect.Width + 2;

                        // Example with PDFViewDPISize 96 and width 50: a word at X 30 scales to
                        // Left 40 and is selected, while a word at X 45 scales to Left 60 and is
                        // deselected.
                        if (rect.Left <= width)
                        {
                            if (item.IsSelected == false)
                            {
                                AddWordHighlight(currentPage, rect, item);
                                item.IsSelected = true;
                            }
                        }
                        else
                        {
                            // A word highlighted by the first pass that also meets this filter is
                            // checked again here, and its overlay is removed if its Left is beyond
                            // width.
                            if (item.IsSelected == true)
                            {
                                imageResources.RemoveOverlay(item.Tag as LayerCanvasView);
                                item.Tag = null;
                                item.IsSelected = false;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Add the Overlay and WordList item.
        /// </summary>
        /// <param name="index">Selected index.</param>
        /// <param name="rect">ICRectangle.</param>
        /// <param name="item">SelectedItem</param>
        private void AddWordHighlight(int index, IntQuad rect, CyraNia.Imaging.ICImageWordItem item)
        {
            // The IsAdded copy goes into searchWordList before the overlay is drawn;
            // ToggleWordSelectionAt later looks that copy up to remove it.
            searchWordList.Add(ToLocalWordItem(item));
            // Will Draw the Rectangle in UI.
            LayerCanvasView ovlay = new LayerCanvasView();
            // The geometry is used exactly as passed, because callers have already scaled and
            // padded it.
            ovlay.Top = rect.Top;
            ovlay.Left = rect.Left;
            ovlay.Width = rect.Width;
            ovlay.Height = rect.Height;
            ovlay.Transparency = 128;
            ovlay.BorderColor = highlightColor;
            ovlay.EnableToolTip = true;
            ovlay.Opacity = 1;
            // Tag keeps the only reference to this overlay that deselection can later hand to
            // RemoveOverlay. Setting it overwrites any earlier value, and callers invoke this only
            // for unselected words.
            item.Tag = ovlay;
            ovlay.BackColor = highlightColor;
            // The overlay is added without a page index, unlike AddHighlight.
            imageResources.AddOverlay(ovlay);
        }

        /// <summary>
        /// Get ICImageMetaData from ICImge Pages.
        /// </summary>
        /// <returns></returns>
        private List<ICImageMetadata> GetPageMetadata()
        {
            // One entry per page in ImagePages order; the list is empty when there are no pages.
            List<ICImageMetadata> ImgMetaData = new List<ICImageMetadata>();
            foreach (var item in image.ImagePages)
            {
                ImgMetaData.Add(item.ImagePageMetadata);
            }
            return ImgMetaData;
        }

        /// <summary>
        /// Checks whether the connection is established.
        /// </summary>
        bool ValidateConnection()
        {
            // Only the Connected status passes. Any other status raises errorOccurredHandler with
            // the license-verification and connection-not-completed texts and returns false, so
            // callers should check the result before sending anything.
            if (connectionStatus != ICConnectionStatus.Connected)
            {
                if (errorOccurredHandler != null)
                {
                    errorOccurredHandler(this, ICAlertsCommon.Title_ImageView, ICAlertsCommon.ICErrorMessage_LicenseVerificationFailed,
                                   ICAlertsCommon.ICErrorMessage_ConnectionNotCompleted);
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reset the Page Position Property for ICImage.
        /// </summary>
        private void NumberPages(ICImage image)
        {
            // Positions restart at 0 and follow enumeration order, so the fourth page gets
            // PagePosition 3 and annotation PageIndex 3. Every page must have non-null
            // ImageAnnotations here, unlike in GetAnnotationObjects.
            int x = 0;
            foreach (var page in image.ImagePages)
            {
                page.PagePosition = x;
                page.ImageAnnotations.PageIndex = x;
                x++;
            }
        }

        /// <summary>
        /// Get ICAnnotationObjects from ICImge Pages.
        /// </summary>
        /// <returns></returns>
        private List<CyraNia.Imaging.Annotations.ICAnnotationObjects>
            GetAnnotationObjects()
        {
            List<CyraNia.Imaging.Annotations.ICAnnotationObjects> ImgAnnotationObject
                =
                new List<CyraNia.Imaging.Annotations.ICAnnotationObjects>();
            CyraNia.Imaging.Annotations.ICAnnotationObjects temAnnotationObjects = null;
            foreach (var item in image.ImagePages)
            {
                // A fresh object stands in for a page without annotations, so the result keeps one
                // entry per page.
                temAnnotationObjects = new CyraNia.Imaging.Annotations.ICAnnotationObjects();
                if (item.ImageAnnotations != null)
                {
                    // For a page that has annotations, the page's own object is returned, so the
                    // PageIndex set below also changes that page.
                    temAnnotationObjects = item.ImageAnnotations;
                }
                // PageIndex is taken from PagePosition, so NumberPages should run first if the
                // indices must be sequential.
                temAnnotationObjects.PageIndex = item.PagePosition;
                ImgAnnotationObject.Add(temAnnotationObjects);
            }
            return ImgAnnotationObject;
        }

        /// <summary>
        /// Raises the ServerFilesListedCompleted event.
        /// </summary>
        /// <param name="folderFiles">The folder files.</param>
        void RaiseServerFilesListed(List<ICFolderFile> folderFiles)
        {
            ServerFolderFiles[] files = null;
            // A null input becomes an empty array, so the handler never receives null.
            if (folderFiles != null)
            {
                files = new ServerFolderFiles[folderFiles.Count];
                ServerFolderFiles file = null;
                int index = 0;
                foreach (var item in folderFiles)
                {
                    file = new ServerFolderFiles();
                    // Only Extension, FullName and Name are carried over, and array order follows
                    // the input list.
                    file.Extension = item.Extension;
                    file.FullName = item.FullName;
                    file.Name = item.Name;

                    files[index] = file;
                    index++;
                }
            }
            else
                files = new ServerFolderFiles[0];

            // The event is raised even when the list is empty.
            if (serverFilesListedHandler != null)
                serverFilesListedHandler(this, files);
        }

        /// <summary>
        /// Request Identifiers from license server..
        /// </summary>
        private void ConnectLicenseClient()
        {
            // With a debugger attached, identifiers come from a signed-in client; otherwise they
            // are read from a file.
            if (Debugger.IsAttached)
            {
                try
                {
                    int port = 4520;

                    // The address joins the type's full name and a new GUID in "N" format (32 hex
                    // digits, no hyphens), so each call produces a different address.
                    string address = "net.pipe://" + GetType().FullName + "(" + Guid.NewGuid().ToString("N");
                    licenseClient = new Client("gardavik", port, address, Client.UserType.Sender);
                    // The handlers are attached before SignIn is called, so they are in place for
                    // whichever result it reports.
                    licenseClient.SignedIn += m_LicenseClient_SignedIn;
                    licenseClient.SignInFailed += m_LicenseClient_SignInFailed;
                    licenseClient.UserJoined += m_LicenseClient_UserJoined;
                    licenseClient.SignIn();
                }
                catch (Exception ex)
                {
                    // If creating or signing in the client throws, the error goes to
                    // errorOccurredHandler and no security values are set on this path.
                    if (errorOccurredHandler != null)
                        errorOccurredHandler(this, ICImageViewAlerts.Title_ImageView, ICImageViewAlerts.ICErrorMessage_RequestIdentity, ex.Message);
                }
            }
            else
                LoadContentFromUri();
        }

        /// <summary>
        /// Loads the signed values from the server file.
        /// </summary>
        void LoadContentFromUri()
        {
            byte[] serializedData = null;
            string key = null;

            // The path is relative and is read through Helper.GetContentObject.
            Uri publicKeyFilePath = new Uri(@"ClientBin/CyraNia.SL.Imaging.SignedValues.pkx", UriKind.Relative);
            try
            {
                serializedData = Helper.GetContentObject(publicKeyFilePath);

                string publicKey = null;
                if (serializedData != null)
                {
                    key = null;
                    // The file text becomes digitalLicense. key and publicKeyXml stay null, so
                    // ValidateClientSecurity is never reached from this path.
                    publicKey = Helper.ToString(serializedData);
                }

                // This runs even when the file returned no bytes, and the license is then null.
                InitializeSecurityValues(key, publicKey, null);
            }
            catch (Exception ex)
            {
                // Any exception from reading, converting or InitializeSecurityValues is reported
                // with the public-key-file-not-found text.
                if (errorOccurredHandler != null)
                    errorOccurredHandler(this, ICImageViewAlerts.Title_ImageView, ICImageViewAlerts.ICErrorMessage_PublicKeyFileNotFound, ex.Message);
            }
        }

        /// <summary>
        /// Licensed process for server.
        /// </summary>
        protected void m_LicenseClient_UserJoined(object sender, MessageEventArgs e)
        {
            // Data must hold at least three entries, read in order as key, license and public key
            // XML. This is the only caller shown that can pass XML and so reach
            // ValidateClientSecurity.
            InitializeSecurityValues(e.Message.Data[0], e.Message.Data[1], e.Message.Data[2]);
        }

        /// <summary>
        /// Licensed process for server.
        /// </summary>
        protected void m_LicenseClient_SignedIn(object sender, EventArgs e)
        { }

        /// <summary>
        /// Licensed process for server.
        /// </summary>
        protected void m_LicenseClient_SignInFailed(object sender, ClientEventArgs e)
        {
            // A failed sign-in still fills securityValues, with a null key and a null license.
            InitializeSecurityValues(null, null, null);
        }

        /// <summary>
        /// GetSecurityValues.
        /// </summary>
        /// <param name="digitalKey"></param>
        /// <param name="digitalLicense"></param>
        /// <param name="publicKeyXml"></param>
        void InitializeSecurityValues(string digitalKey, string digitalLicense, string publicKeyXml)
        {
            // The object is created once and reused, so each later call overwrites the fields of
            // the same instance.
            if (securityValues == null)
                securityValues = new ICSecurityValues();
            string fullname = GetType().Assembly.FullName; 
            // Takes 31 characters starting at the last ", Version=" in the assembly's full name.
            // The marker must be present with at least 31 characters from it, because LastIndexOf
            // returns -1 when it is missing and Substring then throws.
            int endPos = fullname.LastIndexOf(", Version=");
            int publicKeyStart = endPos;
            string valuesName = fullname.Substring(publicKeyStart, 31);
            string _publicKey = valuesName;
            securityValues.CallingAssembly = this.GetType().ToString();
            securityValues.DigitalKey = digitalKey;
            securityValues.DigitalLicense = digitalLicense;
            securityValues.Publickey = _publicKey;
            // connectionIdentifier is copied as it stands at this moment; a later change is not
            // reflected here.
            securityValues.CallingIdentifier = connectionIdentifier;
            securityValues.IsDebuggerAttached = Debugger.IsAttached;

            // The client security check runs only for non-empty XML.
            if (!string.IsNullOrEmpty(publicKeyXml))
                ValidateClientSecurity(publicKeyXml);
                
        }

        /// <summary>
        /// Initializes ClientSecurity.
        /// </summary>
        void ValidateClientSecurity(string publicKeyXml)
        {
            ClientSecurity _clientSecurity = null;
            try
            {
                // The XML is deserialized into one ClientSecurity, and a second instance built
                // around this control takes its data through GetInformation.
                _clientSecurity = new SLSecurityReader().DeserializeObject<ClientSecurity>(publicKeyXml);
                ClientSecurity securityObject = new ClientSecurity(this);
                if (_clientSecurity != null)
                    securityObject.GetInformation(_clientSecurity);
                // The notice needs rootGrid as its parent, so without rootGrid the license check
                // and the notice are skipped.
                if (rootGrid != null)
                {
                    // The notice appears when no license is present or when the product list lacks
                    // "ImageView".
                    if (!LicenseInstance.LicensePresent || LicenseInstance.Products.Contains("ImageView") == false)
                        ShowLicenseNotice();
                }
                // This is set only when every step above finishes. An exception skips it, and the
                // empty catch ignores that exception.
                isReconnecting = true;
            }
            catch 
            { }
        }

        /// <summary>
        /// Display NotLicensed alert note.
        /// </summary>
        void ShowLicenseNotice()
        {
            // isConnected is set after the panel is added, so repeated calls add the panel only
            // once.
            if (isConnected == false)
            {
                // A 138 by 148 panel holds a 128 by 128 image and the not-licensed text. It is
                // drawn at half opacity as a child of rootGrid.
                licenseNoticePanel = new StackPanel();
                licenseNoticePanel.Orientation = System.Windows.Controls.Orientation.Vertical;
                licenseNoticePanel.Width = 138;
                licenseNoticePanel.Height = 148;

                Image musicTune = new Image();
                musicTune.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                // The image is loaded from an embedded resource path through
                // Helper.GetResourceImage.
                musicTune.Source = Helper.GetResourceImage("RalrofenComponents.SL.Imaging;component/" + "Images/Key.png",
                                                           "RalrofenComponents.SL.Imaging");
                musicTune.Height = 128;
                musicTune.Width = 128;
                licenseNoticePanel.Children.Add(musicTune);

                TextBlock textPanel = new TextBlock();
                textPanel.Text = ICImageViewAlerts.ICErrorMessage_NotLicensed;
                licenseNoticePanel.Children.Add(textPanel);
                licenseNoticePanel.Opacity = 0.5;
                rootGrid.Children.Add(licenseNoticePanel);

                isConnected = true;
            }
        }

        /// <summary>
        /// Initializes the push data processor.
        /// </summary>
        private void InitializeDataProcessor()
        {
            // Creation happens only when no processor exists, so repeated calls never subscribe
            // the handlers twice.
            if (dataProcessor == null)
            {
                dataProcessor = new PushDataProcessor();
                dataProcessor.ConnectionEnded += Processor_ConnectionEnded;
                dataProcessor.ConnectionPing += Processor_ConnectionPing;
                dataProcessor.ConnectionStarted += Processor_ConnectionStarted;
                dataProcessor.ProcessInformationData += Processor_ProcessInformationData;
                dataProcessor.ProcessReceivedData += Processor_ProcessReceivedData;
                // Management data goes to HandleImageManagement, and the other events go to the
                // Processor_ handlers.
                dataProcessor.ProcessManagementData += HandleImageManagement;
                dataProcessor.ProcessSavedData += Processor_ProcessSavedData;
            }
        }

        /// <summary>
        /// Initalize ConnectionManager.
        /// </summary>
        private void EnsureConnectionManager()
        {
            //ConnectionManager Initializing
            if (ConnectionManager == null)
            {
                // A manager is built only when none exists. It reads dataProcessor, pushReceiver
                // and connectionIdentifier at this moment, so they must be set first, and later
                // changes to them are not copied.
                SetConnectionManager(new WSConnectionManager());
                ConnectionManager.DataProcessor = dataProcessor;
                ConnectionManager.DataReceiver = pushReceiver;
                ConnectionManager.ConnectionIdentifier = connectionIdentifier;
            }
        }

        /// <summary>
        /// Dispose ConnectionManager.
        /// </summary>
        private void DisposeDataProcessor()
        {
            if (dataProcessor != null)
            {
                // These are the same seven handlers InitializeDataProcessor attaches; they are
                // detached before Dispose.
                dataProcessor.ConnectionEnded -= Processor_ConnectionEnded;
                dataProcessor.ConnectionPing -= Processor_ConnectionPing;
                dataProcessor.ConnectionStarted -= Processor_ConnectionStarted;
                dataProcessor.ProcessInformationData -= Processor_ProcessInformationData;
                dataProcessor.ProcessReceivedData -= Processor_ProcessReceivedData;
                dataProcessor.ProcessManagementData -= HandleImageManagement;
                dataProcessor.ProcessSavedData -= Processor_ProcessSavedData;
                dataProcessor.Dispose();
                // Clearing the field lets InitializeDataProcessor create a fresh processor later.
                dataProcessor = null;
            }

            // The manager is cleared even if the processor was already null, so the next
            // EnsureConnectionManager builds a new one.
            if (ConnectionManager != null)
                SetConnectionManager(null);
        }

        /// <summary>
        /// Convert the ICImageWordList (Client object) to ICImageWordList (Server objects)
        /// </summary>
        private ICImageWordList ToLibraryWordList(CyraNia.Imaging.ICImageWordList wordList)
        {
            // Null in gives null out. A non-null list must have a non-null ICImageWordItems,
            // because the loop enumerates it.
            if (wordList != null)
            {
                ICImageWordList tempWordList = new ICImageWordList();
                ICImageWordItem tempWordItem = null;
                // Each item is copied into a new object with fourteen fields. WordGuid is not
                // copied here, unlike in ToLocalWordItem, and selection state and Tag stay on the
                // original items.
                foreach (var item in wordList.ICImageWordItems)
                {
                    tempWordItem = new ICImageWordItem();
                    tempWordItem.Bottom = item.Bottom;
                    tempWordItem.FontName = item.FontName;
                    tempWordItem.FontSize = item.FontSize;
                    tempWordItem.Height = item.Height;
                    tempWordItem.Left = item.Left;
                    tempWordItem.LineIndex = item.LineIndex;
                    tempWordItem.Right = item.Right;
                    tempWordItem.Top = item.Top;
                    tempWordItem.Width = item.Width;
                    tempWordItem.Word = item.Word;
                    tempWordItem.X = item.X;
                    tempWordItem.Y = item.Y;
                    tempWordItem.WordIndex = item.WordIndex;
                    tempWordItem.Confidence = item.Confidence;
                    tempWordList.Add(tempWordItem);
                }
                // The four list-level fields are copied after the items.
                tempWordList.ImageText = wordList.ImageText;
                tempWordList.ImageFormatedText = wordList.ImageFormatedText;
                tempWordList.PageIndex = wordList.PageIndex;
                tempWordList.IsOCRSource = wordList.IsOCRSource;
                return tempWordList;
            }
            return null;
        }

        /// <summary>
        /// Convert the ICImageWordList (Server objects) to ICImageWordList (Client Object)
        /// </summary>
        /// <param name="wordList"></param>
        /// <returns></returns>
        private CyraNia.Imaging.ICImageWordList ToLibraryWordList(ICImageWordList wordList)
        {
            // This overload converts in the other direction, copying the same fourteen item fields
            // and four list fields into new CyraNia.Imaging objects.
            if (wordList != null)
            {
                CyraNia.Imaging.ICImageWordList tempWordList = new CyraNia.Imaging.ICImageWordList();
                CyraNia.Imaging.ICImageWordItem tempWordItem = null;
                foreach (var item in wordList.ICImageWordItems)
                {
                    tempWordItem = new CyraNia.Imaging.ICImageWordItem();
                    tempWordItem.Bottom = item.Bottom;
                    tempWordItem.FontName = item.FontName;
                    tempWordItem.FontSize = item.FontSize;
                    tempWordItem.Height = item.Height;
                    tempWordItem.Left = item.Left;
                    tempWordItem.LineIndex = item.LineIndex;
                    tempWordItem.Right = item.Right;
                    tempWordItem.Top = item.Top;
                    tempWordItem.Width = item.Width;
                    tempWordItem.Word = item.Word;
                    tempWordItem.X = item.X;
                    tempWordItem.Y = item.Y;
                    tempWordItem.WordIndex = item.WordIndex;
                    tempWordItem.Confidence = item.Confidence;
                    tempWordList.Add(tempWordItem);
                }
                tempWordList.ImageText = wordList.ImageText;
                tempWordList.ImageFormatedText = wordList.ImageFormatedText;
                tempWordList.PageIndex = wordList.PageIndex;
                tempWordList.IsOCRSource = wordList.IsOCRSource;
                return tempWordList;
            }
            return null;
        }

        /// <summary>
        /// Convert the ICImageWordItem (Client object) to ICImageWordItem (Server objects)
        /// </summary>
        private ICImageWordItem ToLocalWordItem(CyraNia.Imaging.ICImageWordItem wordItem)
        {
            // The word fields are copied as in ToLibraryWordList, plus WordGuid and the IsAdded
            // mark.
            ICImageWordItem tempWordItem = new ICImageWordItem();
            tempWordItem.Bottom = wordItem.Bottom;
            tempWordItem.FontName = wordItem.FontName;
            tempWordItem.FontSize = wordItem.FontSize;
            tempWordItem.Height = wordItem.Height;
            tempWordItem.Left = wordItem.Left;
            tempWordItem.LineIndex = wordItem.LineIndex;
            tempWordItem.Right = wordItem.Right;
            tempWordItem.Top = wordItem.Top;
            tempWordItem.Width = wordItem.Width;
            tempWordItem.Word = wordItem.Word;
            tempWordItem.X = wordItem.X;
            tempWordItem.Y = wordItem.Y;
            tempWordItem.Confidence = wordItem.Confidence;
            tempWordItem.WordIndex = wordItem.WordIndex;
            // The copy is the word's entry in the selected words, found again by this identity.
            tempWordItem.WordGuid = wordItem.WordGuid;
            // IsAdded marks copies made for selection, and ToggleWordSelectionAt removes only
            // entries that carry this mark.
            tempWordItem.IsAdded = true;
            return tempWordItem;
        }

        /// <summary>
        /// Send the Search Request.
        /// </summary>
        /// <param name="searchValue"></param>
        /// <param name="startPageIndex"></param>
        /// <param name="nextPageIndex"></param>
        /// <param name="matchAllWord"></param>
        /// <param name="matchCase"></param>
        private void SendTextSearch(string searchValue, int startPageIndex, int nextPageIndex, bool matchAllWord, bool matchCase, bool searchDoc)
        {
            ICImageOCRValues imageOCRValues = new ICImageOCRValues();
            // ocrLanguage goes through Convert.ToInt32 and is then cast to the enum, so it must
            // hold a value Convert.ToInt32 accepts.
            imageOCRValues.ImageOCRLanguage = (CyraNia.Shared.Common.ICImageOCRLanguages)Convert.ToInt32(ocrLanguage);

            // SelectedPage comes from currentPage, not from startPageIndex.
            imageOCRValues.SelectedPage = currentPage;
            ICImageTextSearchValues imageTextSearchValues = new ICImageTextSearchValues();
            imageTextSearchValues.SearchValue = searchValue;
            imageTextSearchValues.StartPage = startPageIndex;
            imageTextSearchValues.NextPage = nextPageIndex;
            imageTextSearchValues.MatchAllWord = matchAllWord;
            imageTextSearchValues.MatchCase = matchCase;
            imageTextSearchValues.SearchAllDocument = true;
            // Every request carries the securityValues set by InitializeSecurityValues; if that
            // never ran, the field is null.
            MessageData message = new MessageData() { SecurityValues = securityValues, ImageTextSearchValues = imageTextSearchValues, ImageOCRValues = imageOCRValues };

            // The message uses SOAP 1.2 with WS-Addressing 1.0 and the GetTextSearchResult action,
            // and its body is serialized by DataContractSerializer for MessageData.
            System.ServiceModel.Channels.Message msg = System.ServiceModel.Channels.Message.CreateMessage(System.ServiceModel.Channels.MessageVersion.Soap12WSAddressing10,
                                                                                                           ManagementOperations.GetTextSearchResult, message, new System.Runtime.Serialization.DataContractSerializer(typeof(MessageData)));

            pushReceiver.Send(msg);

            // workingStartedHandler is raised only after Send returns without throwing. No result
            // is returned here.
            if (workingStartedHandler != null)
                workingStartedHandler(this);
        }
        
        /// <summary>
        /// Finds the words matching the search value.
        /// </summary>
        private CyraNia.Imaging.ICImageWordList FindTextMatches(string searchValue, CyraNia.Imaging.ICImageWordList wordList, bool matchAllWord, bool matchCase, bool addHighlights)
        {
            // An empty search value, a null list or zero matches all return null, never an empty
            // list.
            if (!string.IsNullOrEmpty(searchValue))
            {
                if (wordList != null)
                {
                    CyraNia.Imaging.ICImageWordList temWordList = new CyraNia.Imaging.ICImageWordList();
                    // The search text is normalized with the same rules as each word and then
                    // split on single spaces. Each term must match a consecutive word.
                    string word = NormalizeSearchText(searchValue, matchAllWord, matchCase);
                    string[] searchedWords = word.Split(Convert.ToChar(" "));
                    CyraNia.Imaging.ICImageWordList tempWordList = new CyraNia.Imaging.ICImageWordList();
                    // Either flag switches matching from substring containment to whole-string
                    // equality.
                    if (matchAllWord || matchCase)
                    {
                        foreach (var items in wordList.ICImageWordItems.Where(v => NormalizeSearchText(v.Word, matchAllWord, matchCase) == searchedWords[0]))
                        {
                            CyraNia.Imaging.ICImageWordList TempIcImageWordItems =
                                new CyraNia.Imaging.ICImageWordList();
                            TempIcImageWordItems.Add(items);
                            bool flag = true;
                            int index = 1;
                            for (int i = 1; i < searchedWords.Length; i++)
                            {
                                // Follow-on words are looked up by position WordIndex + index in
                                // ICImageWordItems, so WordIndex must equal the word's position in
                                // this list. A phrase that would run past the end fails.
                                if (items.WordIndex + index >= wordList.ICImageWordItems.Count ||
                                    NormalizeSearchText(wordList.ICImageWordItems[items.WordIndex + index].Word, matchAllWord, matchCase) != searchedWords[i])
                                {
                                    flag = false;
                                    break;
                                }
                                TempIcImageWordItems.Add(wordList.ICImageWordItems[items.WordIndex + index]);
                                index++;
                            }
                            // Only complete phrases are kept, and a partial run is discarded.
                            if (flag)
                                tempWordList.AddRange(TempIcImageWordItems);
                        }
                    }
                    else
                    {
                        // Example in loose mode: "new york" splits into "new" and "york". The word
                        // "Newark" contains "new" and the next word "Yorkshire" contains "york",
                        // so both words are added.
                        foreach (var items in wordList.ICImageWordItems.Where(v => NormalizeSearchText(v.Word, matchAllWord, matchCase).Contains(searchedWords[0])))
                        {
                            CyraNia.Imaging.ICImageWordList TempIcImageWordItems = new CyraNia.Imaging.ICImageWordList();
                            TempIcImageWordItems.Add(items);
                            bool flag = true;
                            int index = 1;
                            for (int i = 1; i < searchedWords.Length; i++)
                            {
                                if (items.WordIndex + index >= wordList.ICImageWordItems.Count ||
                                    !(NormalizeSearchText(wordList.ICImageWordItems[items.WordIndex + index].Word, matchAllWord, matchCase).Contains(searchedWords[i])))
                                {
                                    flag = false;
                                    break;
                                }
                                TempIcImageWordItems.Add(wordList.ICImageWordItems[items.WordIndex + index]);
                                index++;
                            }
                            if (flag)
                                tempWordList.AddRange(TempIcImageWordItems);
                        }
                    }
                    // The result keeps the source flag and page index so that callers can scale
                    // its words the same way.
                    temWordList.IsOCRSource = wordList.IsOCRSource;
                    temWordList.PageIndex = wordList.PageIndex;
                    if (tempWordList != null && tempWordList.ICImageWordItems.Count > 0)
                    {
                        foreach (CyraNia.Imaging.ICImageWordItem items in tempWordList)
                        {
                            // No padding is added here, unlike in the selection methods. Each
                            // overlay below goes to the word's own PageIndex, not to the list's.
                            IntQuad rect = new IntQuad(items.X, items.Y, items.Width, items.Height);
                            if (temWordList.IsOCRSource == false)
                            {
                                rect.Left = (rect.Left * (int)PDFViewDPISize) / 72;
                                rect.Top = (rect.Top * (int)PDFViewDPISize) / 72;
                                rect.Width = (rect.Width * (int)PDFViewDPISize) / 72;
                                rect.Height = (rect.Height * (int)PDFViewDPISize) / 72;
                            }
                            else
                                rect.Width = rect.Width + 2;
                            // Overlays are drawn only when addHighlights is set, but the matches
                            // are returned either way.
                            if (addHighlights)
                                AddHighlight(items.PageIndex, rect);
                            temWordList.Add(items);
                        }
                        // The returned list holds the same item objects as the input list, not
                        // copies.
                        return temWordList;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Get the modified word to compare the search values.
        /// </summary>
        private string NormalizeSearchText(string value, bool matchAllWord, bool matchCase)
        {
            // Without matchAllWord, diacritics and special characters are removed, so "café" and
            // "cafe" compare equal.
            if (!matchAllWord)
                value = Helper.RemoveSpecialCharacters(StripDiacritics(value));
            // Without matchCase, text is lowercased, which makes the comparison
            // case-insensitive.
            if (!matchCase)
                value = value.ToLower();
            // Diacritics and special characters are removed before lowercasing. With both flags
            // set, the value comes back unchanged.
            return value;
        }

        /// <summary>
        /// Remove the accens characters.
        /// </summary>
        private string StripDiacritics(string word)
        {
            // A thin wrapper over Helper.RemoveDiacritics.
            return Helper.RemoveDiacritics(word);
        }

        /// <summary>
        /// Set the rectangle in the image to show the word is selected.
        /// </summary>
        /// <param name="pageIndex">Page Index.</param>
        /// <param name="rect">Rectangle.</param>
        private void AddHighlight(int pageIndex, IntQuad rect)
        {
            // The overlay looks the same as in AddWordHighlight but goes to the given page. No
            // word's Tag keeps it and nothing is added to searchWordList, so it can only be
            // removed through imageResources.
            LayerCanvasView ovlay = new LayerCanvasView();
            ovlay.Top = rect.Top;
            ovlay.Left = rect.Left;
            ovlay.Width = rect.Width;
            ovlay.Height = rect.Height;
            ovlay.Transparency = 128;
            ovlay.BorderColor = highlightColor;
            ovlay.EnableToolTip = true;
            ovlay.Opacity = 1;
            ovlay.BackColor = highlightColor;
            imageResources.AddOverlay(ovlay, pageIndex);
        }

        /// <summary>
        /// Set the rectangle in the image to show the word is selected.
        /// </summary>
        /// <param name="pageIndex">Page Index.</param>
        /// <param name="images">ICImageWordList.</param>
        private void AddHighlightsForWords(int pageIndex, CyraNia.Imaging.ICImageWordList images)
        {
            // Every word is placed on the pageIndex argument, whatever its own PageIndex. Scaling
            // matches FindTextMatches, with no padding.
            foreach (CyraNia.Imaging.ICImageWordItem items in images)
            {
                IntQuad rect = new IntQuad(items.X, items.Y, items.Width, items.Height);
                if (images.IsOCRSource == false)
                {
                    rect.Left = (rect.Left * (int)PDFViewDPISize) / 72;
                    rect.Top = (rect.Top * (int)PDFViewDPISize) / 72;
                    rect.Width = (rect.Width * (int)PDFViewDPISize) / 72;
                    rect.Height = (rect.Height * (int)PDFViewDPISize) / 72;
                }
                else
                    rect.Width = rect.Width + 2;
                AddHighlight(pageIndex, rect);
            }
        }

        /// <summary>
        /// Clear overlay
        /// </summary>
        private void ClearAllOverlays()
        {
            // Nothing happens unless IsReadyToSelect returns true.
            if (IsReadyToSelect())
            {
                try
                {
                    // A failure is reported through errorOccurredHandler with the close-document
                    // text instead of being thrown.
                    imageResources.ClearOverlays();
                }
                catch (Exception ex)
                {
                    if (errorOccurredHandler != null)
                        errorOccurredHandler(this, ICImageViewAlerts.Title_ImageView, ICImageViewAlerts.ICErrorMessage_CloseDocument, ex.Message);
                }
            }
        }
    }
}
