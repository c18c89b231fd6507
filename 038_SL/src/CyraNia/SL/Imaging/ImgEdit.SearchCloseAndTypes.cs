/*
 * Runs text search, closes pages and sessions, disposes the control and recovers from connection
 * errors for the image editor control, and declares the helper classes, enums and delegates these
 * use. A search either matches a page's word list locally and reports through
 * textSearchCompletedHandler, or, when the page has no word list yet, sends one
 * recognition-plus-search message through pushReceiver. NextTextSeach then walks the pages one
 * call at a time, using the shared searchPage, searchStartPage and isSearching fields. Closing
 * sends a close message to the server and then resets the view state. Dispose runs that same close
 * path before it tears down controls and the receiver, so the receiver is still open when the
 * close message goes out. Each downloader class detaches its completion handler, reads the
 * downloaded stream into a byte array and hands it to the owning control to append, insert or
 * replace a page.
 */
#pragma warning disable 0114, 0109
namespace CyraNia.SL.Imaging {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Documents;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Media.Animation;
    using System.Windows.Automation;
    
    
    public partial class ImgEdit : System.Windows.Controls.Control, IDisposable {
        
        /// <summary>
        /// Searches one page: asks the server to run text recognition when the requested page has no
        /// word list, otherwise matches locally. An empty or null Value does nothing, and neither
        /// does a call before IsReadyToSelect allows it.
        /// </summary>
        public void SearchText(string Value, int PageIndex, bool MatchAllWord, bool MatchCase) {
            // Both guards must pass; otherwise nothing is cleared, sent or reported, so a caller
            // waiting on textSearchCompletedHandler gets no call at all.
            if ((this.IsReadyToSelect() && (string.IsNullOrEmpty(Value) == false))) {
                // Removes the highlight layers left by an earlier search from every page, so hits
                // for a previous term do not stay on screen.
                this.ClearTextSearch();
                // The requested page's word list decides which branch runs, and PageIndex is
                // what goes to the server as both the recognition page and the search start page.
                if ((this.image.ImagePages[PageIndex].PageWordList == null)) {
                    // No word list yet: recognition and search go to the server together in one
                    // message, and this method returns without a result and raises no completion
                    // handler itself.
                    CyraNia.Imaging.Contracts.ICImageOCRValues ocrValues = new CyraNia.Imaging.Contracts.ICImageOCRValues();
                    // The field is converted to its integer value and cast to the shared language
                    // enum, so the two enums are matched by number, not by name; English 0 arrives
                    // as 0, for example.
                    ocrValues.ImageOCRLanguage = ((global::CyraNia.Shared.Common.ICImageOCRLanguages)(System.Convert.ToInt32(this.ocrLanguage)));
                    ocrValues.SelectedPage = PageIndex;
                    CyraNia.Imaging.Contracts.ICImageTextSearchValues textSearchValues = new CyraNia.Imaging.Contracts.ICImageTextSearchValues();
                    textSearchValues.SearchValue = Value;
                    textSearchValues.MatchAllWord = MatchAllWord;
                    textSearchValues.MatchCase = MatchCase;
                    textSearchValues.StartPage = PageIndex;
                    // Limits the server-side search to the one requested page rather than the
                    // whole document.
                    textSearchValues.SearchAllDocument = false;
                    CyraNia.Imaging.Contracts.MessageData message = new CyraNia.Imaging.Contracts.MessageData();
                    // The security values go with every message this file sends.
                    message.SecurityValues = this.securityValues;
                    message.ImageTextSearchValues = textSearchValues;
                    message.ImageOCRValues = ocrValues;
                    // The body is serialized with a DataContractSerializer for MessageData in a
                    // SOAP 1.2 WS-Addressing envelope, the same form the close messages below use;
                    // only the action differs.
                    System.ServiceModel.Channels.Message msg = System.ServiceModel.Channels.Message.CreateMessage(System.ServiceModel.Channels.MessageVersion.Soap12WSAddressing10, "http://service.example/IMGWCFService/PushDataOCR", message, new System.Runtime.Serialization.DataContractSerializer(typeof(CyraNia.Imaging.Contracts.MessageData)));
                    this.pushReceiver.Send(msg);
                    // Raised after the send, so a host can show a busy state while recognition
                    // runs on the server.
                    if ((this.workingStartedHandler != null)) {
                        this.workingStartedHandler(this);
                    }
                }
                else {
                    // Local path: the page's existing word list is matched directly; the final
                    // argument is true here, while the word-list overload passes false.
                    CyraNia.Imaging.ICImageWordList matches = this.FindTextMatches(Value, this.image.ImagePages[PageIndex].PageWordList, MatchAllWord, MatchCase, true);
                    // The lambda captures matches, so the handler receives the list found here
                    // even though it runs later.
                    Action textSearchThreadAction = new Action(() => {
                        if ((this.textSearchCompletedHandler != null)) {
                            // The page reported is currentPage, not PageIndex, so the two agree
                            // only when the searched page is the one on display.
                            this.textSearchCompletedHandler(this, this.currentPage, this.ToLibraryWordList(matches), true);
                        }
                    });
                    // BeginInvoke queues the handler on the dispatcher rather than calling it now,
                    // so ShowCurrentPage below runs first and the page is repainted before the
                    // result is reported.
                    this.Dispatcher.BeginInvoke(textSearchThreadAction);
                    this.ShowCurrentPage();
                }
            }
        }

        /// <summary>
        /// Steps to the next or previous page and searches it, wrapping at either end of the
        /// document. searchStartPage holds the page where the search began, and reaching it again ends
        /// the search with a null result. For example, with 5 pages, start page 2 and
        /// searchPage 4, a forward step gives 5, which wraps to 0, then 1, and then 2 ends
        /// it.
        /// </summary>
        public void NextTextSeach(bool MatchAllWord, bool MatchCase, bool SearchUp) {
            // The term comes from the searchText field, not a parameter, so this call only
            // continues a search that was set up earlier; an empty term does nothing.
            if ((this.IsReadyToSelect() && (string.IsNullOrEmpty(this.searchText) == false))) {
                // isSearching is cleared once the
                // search returns to its start page, and later calls then do nothing.
                if ((this.isSearching == true)) {
                    // Stays true while no wrap happens on this step; it decides whether searchPage
                    // is stepped back once the start page is reached.
                    bool searchFromIndex = true;
                    if ((SearchUp == false)) {
                        this.searchPage = (this.searchPage + 1);
                        if ((this.searchPage > (this.image.ImagePagesCount - 1))) {
                            // Marks that a wrap happened, so the step-back below is skipped and
                            // searchPage stays at the wrapped value.
                            searchFromIndex = false;
                            this.searchPage = 0;
                        }
                        // Case without the step-back: with 5 pages, start 0 and searchPage 4, the
                        // step gives 5, which wraps to 0 and equals the start, and searchPage
                        // stays at 0 because searchFromIndex is false.
                        if ((this.searchStartPage == this.searchPage)) {
                            this.isSearching = false;
                            if (searchFromIndex) {
                                // Undoes the step just taken so searchPage is left on the
                                // last page actually searched.
                                this.searchPage = (this.searchPage - 1);
                            }
                            if ((this.textSearchCompletedHandler != null)) {
                                // A null result with SearchFinished true tells the handler the
                                // walk has ended; the page reported is the start page.
                                this.textSearchCompletedHandler(this, this.searchStartPage, null, true);
                            }
                        }
                        else {
                            // Sends the start page along with the page to search, and searchPage
                            // keeps its new value for the next call.
                            this.SendTextSearch(this.searchText, this.searchStartPage, this.searchPage, MatchAllWord, MatchCase, SearchUp);
                        }
                    }
                    else {
                        // Mirror of the forward walk: with 5 pages, start 2 and searchPage 0, a
                        // step gives -1, which wraps to 4, then 3, and then 2 ends the walk with
                        // searchPage moved back up to 3.
                        this.searchPage = (this.searchPage - 1);
                        if ((this.searchPage < 0)) {
                            searchFromIndex = false;
                            this.searchPage = (this.image.ImagePagesCount - 1);
                        }
                        if ((this.searchStartPage == this.searchPage)) {
                            this.isSearching = false;
                            if (searchFromIndex) {
                                this.searchPage = (this.searchPage + 1);
                            }
                            if ((this.textSearchCompletedHandler != null)) {
                                // Unlike the forward branch, the end of a backward walk reports
                                // the last page index, ImagePagesCount - 1, rather than
                                // searchStartPage.
                                this.textSearchCompletedHandler(this, (this.image.ImagePagesCount - 1), null, true);
                            }
                        }
                        else {
                            this.SendTextSearch(this.searchText, this.searchStartPage, this.searchPage, MatchAllWord, MatchCase, SearchUp);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Matches against a word list the caller already holds; on a hit it stores the result in
        /// ocrWordList and navigates to the page the list belongs to.
        /// </summary>
        public void SearchText(string Value, ICImageWordList WordListValue, bool MatchAllWord, bool MatchCase, bool SearchUp) {
            if (((this.IsReadyToSelect() && (string.IsNullOrEmpty(Value) == false))
                        && (WordListValue != null))) {
                CyraNia.Imaging.ICImageWordList Result;
                // The caller's list is first converted with ToLibraryWordList, and the final flag
                // is false here, where the single-page overload passes true.
                Result = this.FindTextMatches(Value, this.ToLibraryWordList(WordListValue), MatchAllWord, MatchCase, false);
                if ((Result != null)) {
                    // Stored before navigating, so ocrWordList already holds the new matches when
                    // NavigateToPage runs.
                    this.ocrWordList = Result;
                    this.NavigateToPage(WordListValue.PageIndex);
                }
            }
            // This sits outside the guard, so whenever the handler is set it fires with page 0, a
            // null result and SearchFinished true, whether or not anything matched or the guards
            // passed; matches reach the control only through ocrWordList.
            if ((this.textSearchCompletedHandler != null)) {
                this.textSearchCompletedHandler(this, 0, null, true);
            }
        }

        /// <summary>
        /// Removes every word-highlight layer from every page and repaints; layers of any other
        /// type are kept.
        /// </summary>
        public void ClearTextSearch() {
            if (this.IsReadyToSelect()) {
                try {
                    int p = 0;
                    for (; (p < this.image.ImagePagesCount); p = (p + 1)) {
                        System.Collections.Generic.List<CyraNia.Imaging.Layers.ICLayerObject> pageLayers;
                        pageLayers = this.image.ImagePages[p].ImageLayers.Items;
                        int lIndex;
                        // Walks the layer list from the end so RemoveAt does not shift the indices
                        // still to be visited; a forward loop would skip the item after each
                        // removal.
                        for (lIndex = (pageLayers.Count - 1); (lIndex >= 0); lIndex = (lIndex - 1)) {
                            if ((pageLayers[lIndex].LayerObjectType == CyraNia.Imaging.LayerType.WordHiliteRectangleLayer)) {
                                pageLayers.RemoveAt(lIndex);
                            }
                        }
                    }
                    // Repaints once, after every page has been cleaned, rather than once per page.
                    this.ShowCurrentPage();
                }
                catch (System.Exception ex) {
                    if ((this.errorOccurredHandler != null)) {
                        this.errorOccurredHandler(this, "ImgEdit", "ClearTextSearch", ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Closes whichever page is current.
        /// </summary>
        public void ClosePage() {
            if (this.IsReadyToSelect()) {
                this.ClosePage(this.currentPage);
            }
        }

        /// <summary>
        /// Tells the server to close the given page, then releases the local image.
        /// </summary>
        public void ClosePage(int PageIndex) {
            if (this.IsReadyToSelect()) {
                CyraNia.Imaging.Contracts.MessageData message = new CyraNia.Imaging.Contracts.MessageData();
                // The message carries PageIndex.
                message.SelectedPage = PageIndex;
                message.SecurityValues = this.securityValues;
                System.ServiceModel.Channels.Message msg = System.ServiceModel.Channels.Message.CreateMessage(System.ServiceModel.Channels.MessageVersion.Soap12WSAddressing10, "http://service.example/IMGWCFService/PushDataPageClose", message, new System.Runtime.Serialization.DataContractSerializer(typeof(CyraNia.Imaging.Contracts.MessageData)));
                this.pushReceiver.Send(msg);
            }
            // Runs even when IsReadyToSelect is false, so the local state is reset whether or not
            // a message was sent.
            this.ReleaseImage();
        }

        /// <summary>
        /// Disposes the current page's entry, drops the reference to the whole image, then repaints
        /// and resets state and selection in that order.
        /// </summary>
        private void ReleaseImage() {
            if ((this.image != null)) {
                // Only ImagePages[currentPage] is disposed here; this method does not dispose the
                // other pages.
                this.image.ImagePages[this.currentPage].Dispose();
                this.image = null;
            }
            this.ShowCurrentPage();
            this.ResetState();
            this.ResetSelection();
        }

        /// <summary>
        /// Passes false, so the server is not asked to dispose, unlike the Dispose path.
        /// </summary>
        public void Close() {
            this.CloseSession(false);
        }

        /// <summary>
        /// Shared close path for Close and Dispose, where e is forwarded as the message's Dispose
        /// flag. It releases the local image first, then sends the close message, then resets the
        /// view, raises the closed event and checks the license. Any exception is caught and
        /// reported under the method name Close, even when Dispose made the call.
        /// </summary>
        private void CloseSession(bool e) {
            try {
                if (this.IsReadyToSelect()) {
                    // Unhooked before disposing so page-change notifications no longer reach this
                    // control; a fresh delegate instance removes the old one because delegates
                    // compare by target and method.
                    this.image.SLPageChanged -= new CyraNia.Imaging.ICImage.SLPageChangedDelegate(this.HandlePageChange);
                    this.image.Dispose();
                    // image is cleared before the message is built; the message needs only
                    // currentPage, which still holds the old value.
                    this.image = null;
                    CyraNia.Imaging.Contracts.MessageData message = new CyraNia.Imaging.Contracts.MessageData();
                    message.SelectedPage = this.currentPage;
                    message.Dispose = e;
                    message.SecurityValues = this.securityValues;
                    System.ServiceModel.Channels.Message msg = System.ServiceModel.Channels.Message.CreateMessage(System.ServiceModel.Channels.MessageVersion.Soap12WSAddressing10, "http://service.example/IMGWCFService/PushDataClose", message, new System.Runtime.Serialization.DataContractSerializer(typeof(CyraNia.Imaging.Contracts.MessageData)));
                    this.pushReceiver.Send(msg);
                }
                // From here on the code runs whether or not a session was open, so Close on an
                // empty control still resets state and raises the closed event.
                this.ShowCurrentPage();
                if ((this.bitmapImage != null)) {
                    this.bitmapImage = null;
                }
                this.ResetState();
                this.ResetSelection();
                if ((this.imageClosedHandler != null)) {
                    this.imageClosedHandler(this);
                }
                // When no license is present, or its product list lacks the entry checked here,
                // the notice is shown after each close.
                if (((CyraNia.Environment.LicenseInstance.LicensePresent == false) 
                            || (CyraNia.Environment.LicenseInstance.Products.Contains("SL.ImgEdit") == false))) {
                    this.ShowLicenseNotice();
                }
            }
            catch (System.Exception ex) {
                if ((this.errorOccurredHandler != null)) {
                    this.errorOccurredHandler(this, "ImgEdit", "Close", ex.Message);
                }
            }
        }

        /// <summary>
        /// Tears the control down once: the first call closes the session with the dispose flag,
        /// detaches event handlers, releases owned resources and the receiver, and marks the
        /// control disposed; later calls do nothing.
        /// </summary>
        public void Dispose() {
            if ((this.isDisposed == false)) {
                // Must run before pushReceiver is closed below, because CloseSession sends its
                // close message through that receiver.
                this.CloseSession(true);
                try {
                    if ((this.pageImage != null)) {
                        this.pageImage.MouseLeftButtonDown -= new System.Windows.Input.MouseButtonEventHandler(this.ImageEditViewer_MouseLeftButtonDown);
                        this.pageImage = null;
                    }
                    if ((this.imageCanvas != null)) {
                        this.imageCanvas = null;
                    }
                    if ((this.imageBorder != null)) {
                        this.imageBorder.MouseWheel -= new System.Windows.Input.MouseWheelEventHandler(this.ImageEditBorder_MouseWheel);
                        this.imageBorder = null;
                    }
                    if ((this.scrollViewer != null)) {
                        this.scrollViewer = null;
                    }
                    if ((this.rootGrid != null)) {
                        // Clears the grid's children before dropping the reference, so its visual
                        // elements are removed from the tree.
                        this.rootGrid.Children.Clear();
                        this.rootGrid = null;
                    }
                    if ((this.outlineItems != null)) {
                        this.outlineItems = null;
                    }
                    if ((this.visibleArea != null)) {
                        this.visibleArea = null;
                    }
                    if ((this.selectionArgs != null)) {
                        this.selectionArgs = null;
                    }
                    if ((this.lastSelectionArgs != null)) {
                        this.lastSelectionArgs = null;
                    }
                    if ((this.imageProperties != null)) {
                        this.imageProperties.Dispose();
                        this.imageProperties = null;
                    }
                    if ((this.pushReceiver != null)) {
                        // Unhooked first so that closing the receiver cannot call
                        // Pusher_ConnectionError while the control is being torn down.
                        this.pushReceiver.ConnectionError -= new CyraNia.SL.Imaging.Messages.PushDataReceiver.ConnectionErrorDelegate(this.Pusher_ConnectionError);
                        // A failing Close is ignored so that Dispose, the status change and the
                        // rest of the cleanup still run.
                        try {
                            this.pushReceiver.Close();
                        }
                        catch {
                        }
                        this.pushReceiver.Dispose();
                        this.pushReceiver = null;
                        // The status is set and announced as NotConnected only when a receiver
                        // existed.
                        this.connectionStatus = ImgEdit.ICConnectionStatus.NotConnected;
                        if ((this.connectionStatusChangedHandler != null)) {
                            this.connectionStatusChangedHandler(this, ImgEdit.ICConnectionStatus.NotConnected);
                        }
                    }
                    // The license client is unhooked and signed out only while a debugger is
                    // attached; otherwise it is left as it is.
                    if (System.Diagnostics.Debugger.IsAttached) {
                        if ((this.licenseClient != null)) {
                            this.licenseClient.SignedIn -= new System.EventHandler<System.EventArgs>(this.m_LicenseClient_SignedIn);
                            this.licenseClient.SignInFailed -= new System.EventHandler<CyraNia.LicenseConnection.ClientEventArgs>(this.m_LicenseClient_SignInFailed);
                            this.licenseClient.UserJoined -= new System.EventHandler<CyraNia.LicenseConnection.MessageEventArgs>(this.m_LicenseClient_UserJoined);
                            if (this.licenseClient.IsSignedIn) {
                                this.licenseClient.SignOut();
                            }
                            this.licenseClient = null;
                        }
                    }
                    if ((this.imageResources != null)) {
                        this.imageResources.Dispose();
                        this.imageResources = null;
                    }
                    this.DisposeDataProcessor();
                }
                catch (System.Exception ex) {
                    if ((this.errorOccurredHandler != null)) {
                        this.errorOccurredHandler(this, "ImgEdit", "Dispose", ex.Message);
                    }
                }
                // Set after the catch, so even a teardown that threw marks the control disposed
                // and a second Dispose does not retry.
                this.isDisposed = true;
            }
        }

        /// <summary>
        /// Reacts to a lost connection: it ends the busy state, marks the status as
        /// ConnectionError, and then either gives up or reopens the connection while retries
        /// remain.
        /// </summary>
        private void HandleConnectionError() {
            // Raised first so a host that showed a busy state through workingStartedHandler can
            // clear it, even when a reconnect follows.
            if ((this.workingFinishedHandler != null)) {
                this.workingFinishedHandler(this);
            }
            // The stored status stays ConnectionError on every branch; Reconnecting is only
            // announced to listeners, never stored.
            this.connectionStatus = ImgEdit.ICConnectionStatus.ConnectionError;
            if ((this.autoReconnectEnabled == false)) {
                if ((this.connectionStatusChangedHandler != null)) {
                    // Giving up sends two notifications in order, ConnectionError and then
                    // NotConnected, so listeners see the failure before the final state.
                    this.connectionStatusChangedHandler(this, ImgEdit.ICConnectionStatus.ConnectionError);
                    this.connectionStatusChangedHandler(this, ImgEdit.ICConnectionStatus.NotConnected);
                }
                if ((this.errorOccurredHandler != null)) {
                    this.errorOccurredHandler(this, "ImgEdit", "Pusher_ConnectionError", "No reconnecting attempt.");
                }
            }
            else {
                // The check is <=, so counting reconnectAttempts
                // from 0 with autoReconnectRetries 3 gives four attempts before giving up.
                if ((this.reconnectAttempts <= this.autoReconnectRetries)) {
                    this.reconnectAttempts++;
                    // Reconnecting is announced only after OpenConnection has been called.
                    this.OpenConnection();
                    if ((this.connectionStatusChangedHandler != null)) {
                        this.connectionStatusChangedHandler(this, ImgEdit.ICConnectionStatus.Reconnecting);
                    }
                }
                else {
                    if ((this.connectionStatusChangedHandler != null)) {
                        this.connectionStatusChangedHandler(this, ImgEdit.ICConnectionStatus.ConnectionError);
                        this.connectionStatusChangedHandler(this, ImgEdit.ICConnectionStatus.NotConnected);
                    }
                    if ((this.errorOccurredHandler != null)) {
                        this.errorOccurredHandler(this, "ImgEdit", "Pusher_ConnectionError", "Reconnecting Failed.");
                    }
                }
            }
        }

        /// <summary>
        /// Holds the state of one append download (the WebClient, the handler attached to it and
        /// the page arguments), so the completion callback can detach itself and reach the owning
        /// control.
        /// </summary>
        private sealed class AppendDownloader {
            
            public System.Net.WebClient webClient;
            
            public System.Net.OpenReadCompletedEventHandler completedHandler;
            
            public AppendPageArgs args;
            
            internal void OnAppendPageDownloaded(object sender, System.Net.OpenReadCompletedEventArgs e) {
                // Detaches first, so a later download on the same WebClient does not run this
                // handler again.
                this.webClient.OpenReadCompleted -= this.completedHandler;
                if ((e.Error == null)) {
                    // Reads the whole result stream into memory; the length is cast to int, so the
                    // stream must report its length and that length must fit in an int.
                    System.IO.BinaryReader reader = new System.IO.BinaryReader(e.Result);
                    byte[] pageData = reader.ReadBytes(((int)(e.Result.Length)));
                    reader.Close();
                    // The page bytes go to the owner together with the page number and page count
                    // kept in args.
                    this.args.owner.AppendPage(pageData, this.args.pageNumber, this.args.pageCount);
                }
                else {
                    if ((this.args.owner.errorOccurredHandler != null)) {
                        // Reports the inner exception's message when there is one, and the error's
                        // own message otherwise.
                        this.args.owner.errorOccurredHandler(this.args.owner, "ImgEdit", StringResolver.ResolveString(-1070887210), ((e.Error.InnerException != null) ? e.Error.InnerException.Message : e.Error.Message));
                    }
                }
                // Checked apart from Error, so a cancelled download is reported with its own
                // message after the branch above has run.
                if ((e.Cancelled && (this.args.owner.errorOccurredHandler != null))) {
                    this.args.owner.errorOccurredHandler(this.args.owner, "ImgEdit", StringResolver.ResolveString(-1070887210), StringResolver.ResolveString(-1070887193));
                }
            }
        }

        /// <summary>
        /// Same pattern as AppendDownloader, but the downloaded page is inserted at args.position.
        /// </summary>
        private sealed class InsertDownloader {
            
            public System.Net.WebClient webClient;
            
            public System.Net.OpenReadCompletedEventHandler completedHandler;
            
            public InsertPageArgs args;
            
            internal void OnInsertPageDownloaded(object sender, System.Net.OpenReadCompletedEventArgs e) {
                this.webClient.OpenReadCompleted -= this.completedHandler;
                if ((e.Error == null)) {
                    System.IO.BinaryReader reader = new System.IO.BinaryReader(e.Result);
                    byte[] pageData = reader.ReadBytes(((int)(e.Result.Length)));
                    reader.Close();
                    // Inserts the bytes at position; pageNumber and pageCount are passed through
                    // unchanged.
                    this.args.owner.InsertPage(pageData, this.args.position, this.args.pageNumber, this.args.pageCount);
                }
                else {
                    if ((this.args.owner.errorOccurredHandler != null)) {
                        this.args.owner.errorOccurredHandler(this.args.owner, "ImgEdit", StringResolver.ResolveString(-1070887289), ((e.Error.InnerException != null) ? e.Error.InnerException.Message : e.Error.Message));
                    }
                }
                if ((e.Cancelled && (this.args.owner.errorOccurredHandler != null))) {
                    this.args.owner.errorOccurredHandler(this.args.owner, "ImgEdit", StringResolver.ResolveString(-1070887289), StringResolver.ResolveString(-1070887193));
                }
            }
        }

        /// <summary>
        /// Same pattern again, but the downloaded page replaces the page at args.replacementIndex.
        /// </summary>
        private sealed class ReplaceDownloader {
            
            public System.Net.WebClient webClient;
            
            public System.Net.OpenReadCompletedEventHandler completedHandler;
            
            public ReplacePageArgs args;
            
            internal void OnReplacePageDownloaded(object sender, System.Net.OpenReadCompletedEventArgs e) {
                this.webClient.OpenReadCompleted -= this.completedHandler;
                if ((e.Error == null)) {
                    System.IO.BinaryReader reader = new System.IO.BinaryReader(e.Result);
                    byte[] pageData = reader.ReadBytes(((int)(e.Result.Length)));
                    reader.Close();
                    // ReplacePage takes no page count, only the page number and the index to
                    // replace.
                    this.args.owner.ReplacePage(pageData, this.args.pageNumber, this.args.replacementIndex);
                }
                else {
                    if ((this.args.owner.errorOccurredHandler != null)) {
                        this.args.owner.errorOccurredHandler(this.args.owner, "ImgEdit", StringResolver.ResolveString(-1070887276), ((e.Error.InnerException != null) ? e.Error.InnerException.Message : e.Error.Message));
                    }
                }
                if ((e.Cancelled && (this.args.owner.errorOccurredHandler != null))) {
                    this.args.owner.errorOccurredHandler(this.args.owner, "ImgEdit", StringResolver.ResolveString(-1070887276), StringResolver.ResolveString(-1070887193));
                }
            }
        }

        /// <summary>
        /// The values an append download needs once it completes, plus the control that receives
        /// the page.
        /// </summary>
        private sealed class AppendPageArgs {
            
            public int pageNumber;
            
            public int pageCount;
            
            public ImgEdit owner;
        }

        /// <summary>
        /// The values an insert download needs, including the position to insert at.
        /// </summary>
        private sealed class InsertPageArgs {
            
            public int position;
            
            public int pageNumber;
            
            public int pageCount;
            
            public ImgEdit owner;
        }

        /// <summary>
        /// The values a replace download needs, including the index of the page to replace.
        /// </summary>
        private sealed class ReplacePageArgs {
            
            public int pageNumber;
            
            public int replacementIndex;
            
            public ImgEdit owner;
        }

        /// <summary>
        /// Delivers the annotations as one XML string.
        /// </summary>
        public delegate void AnnotationsSavedEventHandler(object sender, string XMLAnnotations);

        /// <summary>
        /// Connection states reported through ConnectionStatusChangedEventHandler; this file stores
        /// NotConnected and ConnectionError and announces Reconnecting.
        /// </summary>
        public enum ICConnectionStatus {
            
            NotConnected = 0,
            
            Connecting = 1,
            
            Connected = 2,
            
            ConnectionPing = 3,
            
            ConnectionError = 4,
            
            Reconnecting = 5,
        }

        /// <summary>
        /// UNKNOWN is -1 and DEFAULT is 0, so an unset field of this type reads as DEFAULT.
        /// </summary>
        public enum ICPritaRiaression {
            
            UNKNOWN = -1,
            
            DEFAULT = 0,
            
            NONE = 1,
            
            RLE = 2,
            
            CCITT3 = 3,
            
            CCITT4 = 4,
            
            LZW = 5,
            
            OJPEG = 6,
            
            JPEG = 7,
        }

        /// <summary>
        /// Each member's value is the DPI itself, so casting to int gives the resolution (DPI_300
        /// is 300); the default value 0 is not a member.
        /// </summary>
        public enum ICImageDPISize {
            
            DPI_72 = 72,
            
            DPI_96 = 96,
            
            DPI_100 = 100,
            
            DPI_150 = 150,
            
            DPI_200 = 200,
            
            DPI_300 = 300,
            
            DPI_600 = 600,
            
            DPI_1200 = 1200,
        }

        /// <summary>
        /// None is -1, so an unset field of this type holds 0, which is BestFit.
        /// </summary>
        public enum ICImageFit {
            
            None = -1,
            
            BestFit = 0,
            
            FitToWidth = 1,
            
            FitToHeight = 2,
            
            OriginalSize = 3,
            
            ParentWidth = 4,
            
            ParentHeight = 5,
        }

        /// <summary>
        /// Numbered from 0 to 48 without gaps; SearchText converts a language value by its number,
        /// so the numbering carries the meaning.
        /// </summary>
        public enum ICImageOCRLanguages {
            
            English = 0,
            
            French = 1,
            
            Italian = 2,
            
            German = 3,
            
            Spanish = 4,
            
            Dutch = 5,
            
            Portuguese = 6,
            
            Ukrainian = 7,
            
            Turkish = 8,
            
            Thai = 9,
            
            Swedish = 10,
            
            Swahili = 11,
            
            Serbian = 12,
            
            Albanian = 13,
            
            Slovenian = 14,
            
            Slovakian = 15,
            
            Romanian = 16,
            
            Polish = 17,
            
            Norwegian = 18,
            
            Lithuanian = 19,
            
            Korean = 20,
            
            Kannada = 21,
            
            Icelandic = 22,
            
            Indonesian = 23,
            
            Hindi = 24,
            
            Hungarian = 25,
            
            Croatian = 26,
            
            Hebrew = 27,
            
            Galician = 28,
            
            Finnish = 29,
            
            Basque = 30,
            
            Estonian = 31,
            
            Esperanto = 32,
            
            Greek = 33,
            
            Danish = 34,
            
            Czech = 35,
            
            Catalan = 36,
            
            Bulgarian = 37,
            
            Belarusian = 38,
            
            Azerbaijani = 39,
            
            Arabic = 40,
            
            Afrikaans = 41,
            
            Japanese = 42,
            
            Chinese_Simplified = 43,
            
            Chinese_Traditional = 44,
            
            Russian = 45,
            
            Vietnamese = 46,
            
            Frankish = 47,
            
            Math_Equation = 48,
        }

        public enum ICImageOCRPageType {
            
            AllPages = 0,
            
            SelectedPage = 1,
            
            PageSelection = 2,
            
            ImageZoneOCR = 3,
        }

        public enum ICImageOCRType {
            
            OEM_TESSERACT_ONLY = 0,
            
            OEM_CUBE_ONLY = 1,
            
            OEM_TESSERACT_CUBE_COMBINED = 2,
            
            OEM_DEFAULT = 3,
        }

        /// <summary>
        /// The values have gaps (PNG is 13, TIFF 18), so convert by value, never by position; an
        /// unset field reads as BMP, since DEFAULT is -2.
        /// </summary>
        public enum ICImageOutputFormat {
            
            DEFAULT = -2,
            
            BMP = 0,
            
            ICO = 1,
            
            JPEG = 2,
            
            JNG = 3,
            
            PBM = 7,
            
            PGM = 11,
            
            PNG = 13,
            
            PPM = 14,
            
            TARGA = 17,
            
            TIFF = 18,
            
            WBMP = 19,
            
            XPM = 23,
            
            GIF = 25,
            
            J2K = 30,
            
            PFM = 32,
            
            WEBP = 35,
            
            JXR = 36,
            
            PDF = 40,
        }

        /// <summary>
        /// Starts at 1, so the default value 0 is neither Full nor OnDemand.
        /// </summary>
        public enum ICImagePageLoadCache {
            
            Full = 1,
            
            OnDemand = 2,
        }

        public enum ICImageSavePageOptions {
            
            Page = 0,
            
            Range = 1,
            
            All = 2,
        }

        /// <summary>
        /// Template values run from 1 to 77 without gaps; the sizes they stand for are not defined
        /// in this enum.
        /// </summary>
        public enum ICImageSizeTemplate {
            
            // No template: the image takes the pixel size given.
            Custom = 0,
            
            Template_9x11 = 1,
            
            Template_10x11 = 2,
            
            Template_10x14 = 3,
            
            Template_12x11 = 4,
            
            Template_15x11 = 5,
            
            Template_A0 = 6,
            
            Template_A1 = 7,
            
            Template_A2 = 8,
            
            Template_A3 = 9,
            
            Template_A3_Extra = 10,
            
            Template_A3_Rotated = 11,
            
            Template_A4 = 12,
            
            Template_A4_Extra = 13,
            
            Template_A4_Plus = 14,
            
            Template_A4_Rotated = 15,
            
            Template_A5 = 16,
            
            Template_A5_Extra = 17,
            
            Template_A5_Rotated = 18,
            
            Template_A6 = 19,
            
            Template_A6_Rotated = 20,
            
            Template_B0_ISO_1000x1414mm = 21,
            
            Template_B0_JIS_1030x1456mm = 22,
            
            Template_B1_ISO_707x1000mm = 23,
            
            Template_B1_JIS_728x1030mm = 24,
            
            Template_B2_ISO_500x707mm = 25,
            
            Template_B2_JIS_515x728mm = 26,
            
            Template_B3_ISO_353x500mm = 27,
            
            Template_B3_JIS_364x515mm = 28,
            
            Template_B4_ISO = 29,
            
            Template_B4_JIS = 30,
            
            Template_B4_JIS_Rotated = 31,
            
            Template_B5_JIS = 32,
            
            Template_B5_JIS_Rotated = 33,
            
            Template_B6_JIS = 34,
            
            Template_B6_JIS_Rotated = 35,
            
            Template_C_size_sheet = 36,
            
            Template_D_size_sheet = 37,
            
            Template_E_size_sheet = 38,
            
            Template_Envelope = 39,
            
            Template_Envelope_9 = 40,
            
            Template_Envelope_10 = 41,
            
            Template_Envelope_11 = 42,
            
            Template_Envelope_12 = 43,
            
            Template_Envelope_14 = 44,
            
            Template_Envelope_DL = 45,
            
            Template_Envelope_C3 = 46,
            
            Template_Envelope_C4 = 47,
            
            Template_Envelope_C5 = 48,
            
            Template_Envelope_C6 = 49,
            
            Template_Envelope_C65 = 50,
            
            Template_Envelope_B4 = 51,
            
            Template_Envelope_B5 = 52,
            
            Template_Envelope_B6 = 53,
            
            Template_Envelope_Monarch = 54,
            
            Template_Envelope_Invite = 55,
            
            Template_Executive = 56,
            
            Template_Folio = 57,
            
            Template_F_size_sheet = 58,
            
            Template_Japanese_Postcard = 59,
            
            Template_Japanese_Double_Postcard = 60,
            
            Template_Ledger = 61,
            
            Template_Legal = 62,
            
            Template_Legal_Extra = 63,
            
            Template_Letter = 64,
            
            Template_Letter_Plus = 65,
            
            Template_Letter_Extra = 66,
            
            Template_Quarto = 67,
            
            Template_Square_64x64mm = 68,
            
            Template_Square_128x128mm = 69,
            
            Template_Square_256x256mm = 70,
            
            Template_Square_512x512mm = 71,
            
            Template_Statement = 72,
            
            Template_SuperA = 73,
            
            Template_SuperB = 74,
            
            Template_Tabloid = 75,
            
            Template_Tabloid_Extra = 76,
            
            Template_US_Std_Fanfold = 77,
        }

        /// <summary>
        /// Several names share a value, so turning such a value into text may give any of its
        /// names, and a switch cannot list both None and Default as separate cases.
        /// </summary>
        public enum ICSelectionType {
            
            None = 0,
            
            Selection = 1,
            
            ZoomSelection = 2,
            
            ClearSelection = 3,
            
            CropSelection = 4,
            
            HandPan = 5,
            
            MagnifyingGlass = 6,
            
            AnnotationSelection = 7,
            
            TextSelection = 8,
            
            // The names ImgEdit and ImgAnnotations also use for these modes.
            Default = None,
            
            Dynamic = None,
            
            AnnotationSelect = AnnotationSelection,
            
            Rectangle = AnnotationSelection,
        }

        public delegate void ImageChangedDelegate(object sender);

        public delegate void ImageClosedEventHandler(object sender);

        public delegate void ImageLoadedEventHandler(object sender);

        public delegate void ImageSavedEventHandler(object sender, byte[] ImageOutput);

        /// <summary>
        /// Receives the control name, a method name and a message; this file passes the name of the
        /// reporting method, and both Close and Dispose failures from CloseSession arrive as Close.
        /// </summary>
        public delegate void ErrorOccurredEventHandler(object sender, string ControlName, string MethodName, string ErrorMessage);

        public delegate void OCRCompletedEventHandler(object sender, int PagePosition, ICImageWordList Result);

        public delegate void OCRZoneCompletedEventHandler(object sender, int PagePosition, int ZoneID, ICImageWordList Result);

        public delegate void PageCachedDelegate(object sender, int PagePosition);

        public delegate void PageChangedDelegate(object sender, int PagePosition);

        public delegate void PageDisplayedDelegate(object sender, int PagePosition);

        public delegate void PageLoadedEventHandler(object sender, int PagePosition);

        public delegate void PageNavigatedEventHandler(object sender, int PagePosition);

        public delegate void PageRepaintedEventHandler(object sender);

        public delegate void SelectionEventHandler(object sender, SelectionEventArgs e);

        public delegate void SelectionFinishedEventHandler(object sender, SelectionEventArgs e);

        public delegate void SelectionStartedEventHandler(object sender, SelectionEventArgs e);

        public delegate void ServerFilesListedCompletedEventHandler(object sender, ServerFolderFiles[] FolderFiles);

        /// <summary>
        /// SearchFinished is true in every call this file makes; a null Result marks the end of a
        /// NextTextSeach walk or any call of the word-list overload.
        /// </summary>
        public delegate void TextSearchCompletedEventHandler(object sender, int PagePosition, ICImageWordList Result, bool SearchFinished);

        public delegate void TextSelectionCompletedEventHandler(object sender, ICImageWordList Result);

        public delegate void ConnectionStatusChangedEventHandler(object sender, ICConnectionStatus ServiceStatus);

        public delegate void WorkingFinishedEventHandler(object sender);

        public delegate void WorkingProgressEventHandler(object sender, int Total, int Value);

        public delegate void WorkingStartedEventHandler(object sender);
    }
}
