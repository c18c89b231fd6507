/*
 * Page edits (rotations, flips, resizes, crops, selection clears and page append, insert, delete,
 * move and replace) are sent as SOAP 1.2 WS-Addressing messages through pushReceiver, and each
 * method returns without waiting for a reply. Each request is a MessageData carrying the security
 * values and, for most operations, a page index, the annotations of a page and an ICRequestValues
 * or ICImageManagement payload; the resolved action string picks the operation. Most methods first
 * pass IsReadyToSelect or null checks, call ResetSelection, send, then raise
 * workingStartedHandler. Stream overloads read the whole stream into bytes for the byte overloads,
 * while Uri overloads start a WebClient download whose completion handler receives an args object
 * naming this control as owner.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.ServiceModel.Channels;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using CyraNia.Imaging;
using CyraNia.Imaging.Contracts;
using CyraNia.SL.Imaging.Messages;

namespace CyraNia.SL.Imaging
{
    public partial class ImgEdit : Control, IDisposable
    {

        /// <summary>
        /// Sends a request holding only the security values: no page, annotations or payload. It
        /// also skips the readiness check, ResetSelection and the workingStartedHandler
        /// notification that the edit methods use.
        /// </summary>
        public void CancelLoadPageRange()
        {

            MessageData oMessageData = new MessageData();
            oMessageData.SecurityValues = securityValues;
            Message oMessage = null;
            // Every method builds its message the same way: SOAP 1.2 with WS-Addressing 1.0, a
            // resolved action string and a DataContractSerializer for MessageData. Only the action
            // and the filled-in fields differ between operations.
            oMessage = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, StringResolver.ResolveString(-1070888813), oMessageData, new DataContractSerializer(typeof(MessageData)));

            pushReceiver.Send(oMessage);
        }


        //Transformations ---START
        public void RotateLeft()
        {

            // When IsReadyToSelect is false the call does nothing and raises no error, so a caller
            // cannot tell a skipped rotation from a sent one.
            if (IsReadyToSelect())
            {
                // The selection is reset before the request is built, so a rectangle drawn on the
                // page is not left over a page whose layout the rotation changes.
                ResetSelection();

                MessageData oMessageData = new MessageData();
                oMessageData.SelectedPage = currentPage;
                oMessageData.SecurityValues = securityValues;
                // The annotation objects of the page being changed go with the request, next to
                // the page index in SelectedPage.
                oMessageData.ImagePageAnnotationObjects = image.ImagePages[currentPage].ImageAnnotations;
                Message oMessage = null;
                oMessage = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, StringResolver.ResolveString(-1070888878), oMessageData, new DataContractSerializer(typeof(MessageData)));

                // Send only queues the request. The handler below tells listeners that work has
                // started, and the finished result arrives later through the receiver.
                pushReceiver.Send(oMessage);

                // The handler is optional, so it is null-checked before each invocation here and
                // in every method below.
                if (workingStartedHandler != null)
                {
                    workingStartedHandler(this);
                }
            }
        }


        /// <summary>
        /// Identical to RotateLeft except for the action string, so both directions follow the same
        /// readiness, reset and notify sequence.
        /// </summary>
        public void RotateRight()
        {

            if (IsReadyToSelect())
            {
                ResetSelection();

                MessageData oMessageData = new MessageData();
                oMessageData.SelectedPage = currentPage;
                oMessageData.SecurityValues = securityValues;
                oMessageData.ImagePageAnnotationObjects = image.ImagePages[currentPage].ImageAnnotations;
                Message oMessage = null;
                oMessage = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, StringResolver.ResolveString(-1070888956), oMessageData, new DataContractSerializer(typeof(MessageData)));

                pushReceiver.Send(oMessage);

                if (workingStartedHandler != null)
                {
                    workingStartedHandler(this);
                }
            }
        }

        /// <summary>
        /// Defaults to the current page and PreserveEdges = false, then uses the full four-argument
        /// Rotate.
        /// </summary>
        public void Rotate(float Angle)
        {

            Rotate(currentPage, Angle, false);

        }

        /// <summary>
        /// Defaults only the page to currentPage; the caller chooses whether edges are preserved.
        /// </summary>
        public void Rotate(float Angle, bool PreserveEdges)
        {

            Rotate(currentPage, Angle, PreserveEdges);

        }

        /// <summary>
        /// Defaults PreserveEdges to false for an explicit page.
        /// </summary>
        public void Rotate(int PageNumber, float Angle)
        {

            Rotate(PageNumber, Angle, false);

        }

        /// <summary>
        /// PageNumber serves both as SelectedPage and as the index into ImagePages for the
        /// annotations, so the same page identifies the target and the annotations sent.
        /// </summary>
        public void Rotate(int PageNumber, float Angle, bool PreserveEdges)
        {

            if (IsReadyToSelect())
            {
                ResetSelection();

                // ICRequestValues is a general carrier whose slots mean different things per
                // action. Here Angle goes in FloatValue and PreserveEdges in BooleanValue; for
                // example Rotate(2, 90f, true) sends SelectedPage 2, FloatValue 90 and
                // BooleanValue true.
                ICRequestValues oICRequestValues = new ICRequestValues();
                oICRequestValues.FloatValue = Angle;
                oICRequestValues.BooleanValue = PreserveEdges;

                MessageData oMessageData = new MessageData();
                oMessageData.SelectedPage = PageNumber;
                oMessageData.RequestValues = oICRequestValues;
                oMessageData.SecurityValues = securityValues;
                oMessageData.ImagePageAnnotationObjects = image.ImagePages[PageNumber].ImageAnnotations;
                Message oMessage = null;
                oMessage = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, StringResolver.ResolveString(-1070888897), oMessageData, new DataContractSerializer(typeof(MessageData)));

                pushReceiver.Send(oMessage);

                if (workingStartedHandler != null)
                {
                    workingStartedHandler(this);
                }
            }
        }

        /// <summary>
        /// Flip takes no parameters and always acts on currentPage; the request differs from Mirror
        /// only in its action string.
        /// </summary>
        public void Flip()
        {

            if (IsReadyToSelect())
            {
                ResetSelection();

                MessageData oMessageData = new MessageData();
                oMessageData.SelectedPage = currentPage;
                oMessageData.SecurityValues = securityValues;
                oMessageData.ImagePageAnnotationObjects = image.ImagePages[currentPage].ImageAnnotations;
                Message oMessage = null;
                oMessage = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, StringResolver.ResolveString(-1070888467), oMessageData, new DataContractSerializer(typeof(MessageData)));

                pushReceiver.Send(oMessage);

                if (workingStartedHandler != null)
                {
                    workingStartedHandler(this);
                }
            }
        }

        /// <summary>
        /// Same shape as Flip: current page, its annotations, no ICRequestValues, and a different
        /// action string.
        /// </summary>
        public void Mirror()
        {

            if (IsReadyToSelect())
            {
                ResetSelection();

                MessageData oMessageData = new MessageData();
                oMessageData.SelectedPage = currentPage;
                oMessageData.SecurityValues = securityValues;
                oMessageData.ImagePageAnnotationObjects = image.ImagePages[currentPage].ImageAnnotations;
                Message oMessage = null;
                oMessage = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, StringResolver.ResolveString(-1070888547), oMessageData, new DataContractSerializer(typeof(MessageData)));

                pushReceiver.Send(oMessage);

                if (workingStartedHandler != null)
                {
                    workingStartedHandler(this);
                }
            }
        }

        /// <summary>
        /// Forwards to the page-specific overload with currentPage.
        /// </summary>
        public void ResizeImage(float Value)
        {

            ResizeImage(currentPage, Value);

        }

        /// <summary>
        /// Only FloatValue of ICRequestValues is filled; Width, Height and BooleanValue stay at
        /// their defaults, which is what separates this request from the size-based resize.
        /// </summary>
        public void ResizeImage(int PageNumber, float Value)
        {

            if (IsReadyToSelect())
            {
                ResetSelection();

                ICRequestValues oICRequestValues = new ICRequestValues();
                oICRequestValues.FloatValue = Value;

                MessageData oMessageData = new MessageData();
                oMessageData.SelectedPage = PageNumber;
                oMessageData.RequestValues = oICRequestValues;
                oMessageData.SecurityValues = securityValues;
                oMessageData.ImagePageAnnotationObjects = image.ImagePages[PageNumber].ImageAnnotations;
                Message oMessage = null;
                oMessage = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, StringResolver.ResolveString(-1070888621), oMessageData, new DataContractSerializer(typeof(MessageData)));

                pushReceiver.Send(oMessage);

                if (workingStartedHandler != null)
                {
                    workingStartedHandler(this);
                }
            }
        }

        /// <summary>
        /// Forwards to the page-specific size overload with currentPage.
        /// </summary>
        public void ResizeImage(int Width, int Height, bool MaintainRatio)
        {

            ResizeImage(currentPage, Width, Height, MaintainRatio);

        }

        /// <summary>
        /// Width and Height go in their own slots and MaintainRatio in BooleanValue, so
        /// ResizeImage(0, 800, 600, true) sends Width 800, Height 600, BooleanValue true for page
        /// 0.
        /// </summary>
        public void ResizeImage(int PageNumber, int Width, int Height, bool MaintainRatio)
        {

            if (IsReadyToSelect())
            {
                ResetSelection();

                ICRequestValues oICRequestValues = new ICRequestValues();
                oICRequestValues.Width = Width;
                oICRequestValues.Height = Height;
                oICRequestValues.BooleanValue = MaintainRatio;

                MessageData oMessageData = new MessageData();
                oMessageData.SelectedPage = PageNumber;
                oMessageData.RequestValues = oICRequestValues;
                oMessageData.SecurityValues = securityValues;
                oMessageData.ImagePageAnnotationObjects = image.ImagePages[PageNumber].ImageAnnotations;
                Message oMessage = null;
                oMessage = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, StringResolver.ResolveString(-1070888682), oMessageData, new DataContractSerializer(typeof(MessageData)));

                pushReceiver.Send(oMessage);

                if (workingStartedHandler != null)
                {
                    workingStartedHandler(this);
                }
            }
        }
        //Transformations ---END



        public void CropImage()
        {

            // Cropping needs a loaded image and a drawn selection shape; IsReadyToSelect is not
            // consulted. Without both, the method returns without sending anything.
            if ((this.image != null) && (this.selectionShape != null))
            {
                // The rectangle is copied out of selectionArgs before ResetSelection and
                // ClearSelectionRectangle run, because ClearSelectionRectangle later sets
                // selectionArgs to null. A selection starting at (10, 20) with size 100 x 50
                // becomes X 10, Y 20, Width 100, Height 50.
                ICRectangle iCRectangle = new ICRectangle();
                iCRectangle.X = this.selectionArgs.StartSelectionLocation.X;
                iCRectangle.Y = this.selectionArgs.StartSelectionLocation.Y;
                iCRectangle.Width = this.selectionArgs.SelectionSize.Width;
                iCRectangle.Height = this.selectionArgs.SelectionSize.Height;
                this.ResetSelection();

                MessageData oMessageData = new MessageData();
                oMessageData.SelectedPage = this.currentPage;
                oMessageData.SelectionRectangle = iCRectangle;
                oMessageData.SecurityValues = this.securityValues;
                oMessageData.ImagePageAnnotationObjects = this.image.ImagePages[this.currentPage].ImageAnnotations;
                Message oMessage = null;
                oMessage = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, StringResolver.ResolveString(-1070889261), oMessageData, new DataContractSerializer(typeof(MessageData)));

                this.pushReceiver.Send(oMessage);

                if (this.workingStartedHandler != null)
                {
                    this.workingStartedHandler(this);
                }

                // Removes the drawn rectangle from the canvas and resets selectionType,
                // selectionArgs and hasSelection once the request has been sent.
                this.ClearSelectionRectangle();
            }
        }

        /// <summary>
        /// Built exactly like CropImage, from the same selection rectangle and current page; only
        /// the action string differs, so the receiver decides what is done with that region.
        /// </summary>
        public void ClearSelection()
        {
            if ((this.image != null) && (this.selectionShape != null))
            {
                ICRectangle iCRectangle = new ICRectangle();
                iCRectangle.X = this.selectionArgs.StartSelectionLocation.X;
                iCRectangle.Y = this.selectionArgs.StartSelectionLocation.Y;
                iCRectangle.Width = this.selectionArgs.SelectionSize.Width;
                iCRectangle.Height = this.selectionArgs.SelectionSize.Height;
                this.ResetSelection();

                MessageData oMessageData = new MessageData();
                oMessageData.SelectedPage = this.currentPage;
                oMessageData.SelectionRectangle = iCRectangle;
                oMessageData.SecurityValues = this.securityValues;
                oMessageData.ImagePageAnnotationObjects = this.image.ImagePages[this.currentPage].ImageAnnotations;
                Message oMessage = null;
                oMessage = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, StringResolver.ResolveString(-1070889340), oMessageData, new DataContractSerializer(typeof(MessageData)));

                this.pushReceiver.Send(oMessage);

                if (this.workingStartedHandler != null)
                {
                    this.workingStartedHandler(this);
                }

                // As in CropImage, the on-screen rectangle and selection state are cleared only
                // after the message and notification.
                this.ClearSelectionRectangle();
            }
        }

        /// <summary>
        /// Finds the selection rectangle among imageCanvas children by comparing each child's
        /// runtime type name and its Name property against resolved strings, and removes the first
        /// match.
        /// </summary>
        public void ClearSelectionRectangle()
        {
            if (this.selectionShape != null)
            {
                foreach (UIElement oUIElement2 in this.imageCanvas.Children)
                {
                    // The && short-circuits, so the as-cast to Rectangle and the Name lookup run
                    // only for children whose type name already matched.
                    if ((oUIElement2.GetType().ToString() == StringResolver.ResolveString(-1070889406)) && ((oUIElement2 as Rectangle).GetValue(FrameworkElement.NameProperty).ToString() == StringResolver.ResolveString(-1070887906)))
                    {
                        this.imageCanvas.Children.Remove(oUIElement2);
                        // Enumeration stops right after Remove because the foreach enumerator
                        // cannot continue over a collection that was changed during the loop.
                        break;
                    }
                }
                // selectionShape is cleared even when no matching child was found, so later calls
                // treat the control as having no shape.
                this.selectionShape = null;
            }
            // These three resets run whether or not a shape existed, so calling this method always
            // leaves the control with no selection type, no args and hasSelection false.
            this.selectionType = ICSelectionType.None;
            this.selectionArgs = null;
            this.hasSelection = false;
        }

        /// <summary>
        /// Replaces any current selection with one at the given pixel position and size, for
        /// example (5, 5, 40, 30) gives start (5, 5) and size 40 x 30.
        /// </summary>
        public void SetSelectionRectangle(int x, int y, int width, int height)
        {

            // The old rectangle is removed first; otherwise a second rectangle with the same name
            // could stay on the canvas.
            this.ClearSelectionRectangle();
            System.Windows.Point start = new System.Windows.Point((double)x, (double)y);
            // System.Windows.Size rejects negative dimensions with an ArgumentException, so a
            // negative width or height fails here before any selection is created.
            System.Windows.Size size = new System.Windows.Size((double)width, (double)height);
            this.selectionArgs = new SelectionEventArgs(start, size);
            // CreateSelectionRectangle is called only after selectionArgs has been set from the
            // new values.
            this.CreateSelectionRectangle();

        }

        public void AppendPage(FileStream ImageFileStream)
        {

            // Passes -1 for both StartPage and EndPage; how -1 is read is left to the receiving
            // side.
            this.AppendPage(ImageFileStream, -1, -1);

        }

        public void AppendPage(FileStream ImageFileStream, int StartPage, int EndPage)
        {

            // A null image, a null stream or an empty stream makes the call a silent no-op.
            if ((this.image != null) && (ImageFileStream != null))
            {
                if (ImageFileStream.Length > 0)
                {
                    this.ResetSelection();
                    // ReadBytes reads from the stream's current position, so a stream not
                    // positioned at its start yields fewer bytes than Length.
                    BinaryReader oBinaryReader = new BinaryReader(ImageFileStream);

                    byte[] arrImage = new byte[ImageFileStream.Length];
                    arrImage = oBinaryReader.ReadBytes((int)ImageFileStream.Length);

                    // The caller's stream is closed and disposed here, so it cannot be reused
                    // after the call; setting the parameter to null affects only the local copy.
                    oBinaryReader.Close();
                    ImageFileStream.Close();
                    ImageFileStream.Dispose();
                    ImageFileStream = null;
                    // The byte overload calls ResetSelection again, so the selection is reset
                    // twice on this path.
                    this.AppendPage(arrImage, StartPage, EndPage);
                }
            }
        }

        public void AppendPage(byte[] ImageByteArray)
        {

            // Forwards with -1 for both range bounds, matching the stream and Uri overloads.
            this.AppendPage(ImageByteArray, -1, -1);

        }

        public void AppendPage(byte[] ImageByteArray, int StartPage, int EndPage)
        {

            // Null or empty byte arrays are ignored without an error, and no IsReadyToSelect check
            // is made on this path.
            if ((this.image != null) && (ImageByteArray != null))
            {
                if (ImageByteArray.Length > 0)
                {
                    this.ResetSelection();

                    // ICImageManagement carries the image bytes in TransformImage together with
                    // the StartPage and EndPage range.
                    ICImageManagement iCImageManagement = new ICImageManagement();
                    iCImageManagement.StartPage = StartPage;
                    iCImageManagement.EndPage = EndPage;
                    iCImageManagement.TransformImage = ImageByteArray;

                    MessageData oMessageData = new MessageData();
                    // SelectedPage and the annotations come from currentPage, not from the
                    // appended pages.
                    oMessageData.SelectedPage = this.currentPage;
                    oMessageData.ImageManagement = iCImageManagement;
                    oMessageData.SecurityValues = this.securityValues;
                    oMessageData.ImagePageAnnotationObjects = this.image.ImagePages[this.currentPage].ImageAnnotations;
                    Message oMessage = null;
                    oMessage = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, StringResolver.ResolveString(-1070889372), oMessageData, new DataContractSerializer(typeof(MessageData)));

                    this.pushReceiver.Send(oMessage);

                    if (this.workingStartedHandler != null)
                    {
                        this.workingStartedHandler(this);
                    }
                }
            }
        }

        public void AppendPage(Uri ImageUri)
        {

            // Forwards with -1 for both range bounds.
            this.AppendPage(ImageUri, -1, -1);

        }

        public void AppendPage(Uri ImageUri, int StartPage, int EndPage)
        {

            // The args object carries the owner control and the page range into the download
            // handler; StartPage is stored in pageNumber and EndPage in pageCount.
            AppendPageArgs oArgs = new AppendPageArgs();
            oArgs.owner = this;
            oArgs.pageNumber = StartPage;
            oArgs.pageCount = EndPage;
            try
            {
                // The downloader bundles the args, its WebClient and the completion delegate, so
                // OnAppendPageDownloaded receives everything it needs when the download finishes.
                AppendDownloader oDownloader = new AppendDownloader();
                oDownloader.args = oArgs;
                oDownloader.webClient = new WebClient();
                oDownloader.completedHandler = new OpenReadCompletedEventHandler(oDownloader.OnAppendPageDownloaded);
                // The handler is attached before OpenReadAsync starts, so the completion event
                // cannot be missed.
                oDownloader.webClient.OpenReadCompleted += oDownloader.completedHandler;
                // The call returns as soon as the download starts; the append request itself
                // depends on OnAppendPageDownloaded.
                oDownloader.webClient.OpenReadAsync(ImageUri);
            }
            catch (Exception ex)
            {
                if (this.errorOccurredHandler != null)
                {
                    // The error is raised with two resolved strings and the exception message; the
                    // first string is shared with the insert and replace Uri overloads, and the
                    // second differs for each.
                    this.errorOccurredHandler(this, StringResolver.ResolveString(-1070887226), StringResolver.ResolveString(-1070887210), ex.Message);
                }
            }

        }

        public void InsertPage(FileStream ImageFileStream, int BeginPosition)
        {

            // Forwards with -1 for both range bounds while keeping the caller's BeginPosition.
            this.InsertPage(ImageFileStream, BeginPosition, -1, -1);

        }

        public void InsertPage(FileStream ImageFileStream, int BeginPosition, int StartPage, int EndPage)
        {

            // Same stream handling as AppendPage: the whole stream is read, then closed and
            // disposed, before the byte overload runs.
            if ((this.image != null) && (ImageFileStream != null))
            {
                if (ImageFileStream.Length > 0)
                {
                    this.ResetSelection();
                    BinaryReader oBinaryReader = new BinaryReader(ImageFileStream);

                    byte[] arrImage = new byte[ImageFileStream.Length];
                    arrImage = oBinaryReader.ReadBytes((int)ImageFileStream.Length);

                    oBinaryReader.Close();
                    ImageFileStream.Close();
                    ImageFileStream.Dispose();
                    ImageFileStream = null;
                    // BeginPosition and the page range pass through unchanged to the byte
                    // overload.
                    this.InsertPage(arrImage, BeginPosition, StartPage, EndPage);
                }
            }
        }

        public void InsertPage(byte[] ImageByteArray, int BeginPosition)
        {

            this.InsertPage(ImageByteArray, BeginPosition, -1, -1);

        }

        public void InsertPage(byte[] ImageByteArray, int BeginPosition, int StartPage, int EndPage)
        {

            // Null or empty byte arrays are ignored silently, with no readiness check.
            if ((this.image != null) && (ImageByteArray != null))
            {
                if (ImageByteArray.Length > 0)
                {
                    this.ResetSelection();
                    ICImageManagement iCImageManagement = new ICImageManagement();
                    // BeginPosition is the only field that separates this payload from the append
                    // payload; StartPage, EndPage and the image bytes are set the same way.
                    iCImageManagement.BeginPosition = BeginPosition;
                    iCImageManagement.StartPage = StartPage;
                    iCImageManagement.EndPage = EndPage;
                    iCImageManagement.TransformImage = ImageByteArray;

                    MessageData oMessageData = new MessageData();
                    oMessageData.SelectedPage = this.currentPage;
                    oMessageData.ImageManagement = iCImageManagement;
                    oMessageData.SecurityValues = this.securityValues;
                    oMessageData.ImagePageAnnotationObjects = this.image.ImagePages[this.currentPage].ImageAnnotations;
                    Message oMessage = null;
                    oMessage = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, StringResolver.ResolveString(-1070889442), oMessageData, new DataContractSerializer(typeof(MessageData)));

                    this.pushReceiver.Send(oMessage);

                    if (this.workingStartedHandler != null)
                    {
                        this.workingStartedHandler(this);
                    }
                }
            }
        }

        public void InsertPage(Uri ImageUri, int BeginPosition)
        {

            // Forwards with -1 for both range bounds.
            this.InsertPage(ImageUri, BeginPosition, -1, -1);

        }

        public void InsertPage(Uri ImageUri, int BeginPosition, int StartPage, int EndPage)
        {

            // BeginPosition is stored in position, StartPage in pageNumber and EndPage in
            // pageCount for OnInsertPageDownloaded.
            InsertPageArgs oArgs = new InsertPageArgs();
            oArgs.owner = this;
            oArgs.position = BeginPosition;
            oArgs.pageNumber = StartPage;
            oArgs.pageCount = EndPage;
            try
            {
                InsertDownloader oDownloader = new InsertDownloader();
                oDownloader.args = oArgs;
                oDownloader.webClient = new WebClient();
                oDownloader.completedHandler = new OpenReadCompletedEventHandler(oDownloader.OnInsertPageDownloaded);
                oDownloader.webClient.OpenReadCompleted += oDownloader.completedHandler;
                // Returns immediately; the insert request depends on the downloader's completion
                // handler.
                oDownloader.webClient.OpenReadAsync(ImageUri);
            }
            catch (Exception ex)
            {
                if (this.errorOccurredHandler != null)
                {
                    // Only synchronous start-up failures reach this error report; its second
                    // resolved string differs from the append one.
                    this.errorOccurredHandler(this, StringResolver.ResolveString(-1070887226), StringResolver.ResolveString(-1070887289), ex.Message);
                }
            }
        }

        public void DeletePage()
        {

            // Deletes the current page through the indexed overload.
            this.DeletePage(this.currentPage);

        }

        /// <summary>
        /// ResetSelection runs even when the page index is later rejected, so a rejected delete
        /// still clears the selection.
        /// </summary>
        public void DeletePage(int Page)
        {

            if (IsReadyToSelect())
            {
                ResetSelection();

                // Valid pages are 0 to pageCount - 1: with pageCount 3, Page 2 is accepted and
                // Page 3 or -1 is ignored.
                if ((Page >= 0) && (Page < this.pageCount))
                {
                    // A document is never reduced to zero pages here: with pageCount 1 the request
                    // is dropped without an error.
                    if (this.pageCount > 1)
                    {
                        ICImageManagement iCImageManagement = new ICImageManagement();
                        iCImageManagement.Page = Page;

                        // Only ImageManagement.Page names the page to delete; SelectedPage is not
                        // set, while the annotations still come from currentPage.
                        MessageData oMessageData = new MessageData();
                        oMessageData.ImageManagement = iCImageManagement;
                        oMessageData.SecurityValues = securityValues;
                        oMessageData.ImagePageAnnotationObjects = image.ImagePages[currentPage].ImageAnnotations;
                        Message oMessage = null;
                        oMessage = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, StringResolver.ResolveString(-1070889008), oMessageData, new DataContractSerializer(typeof(MessageData)));

                        pushReceiver.Send(oMessage);

                        if (workingStartedHandler != null)
                        {
                            workingStartedHandler(this);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Only SourcePage is range-checked and at least two pages are required; TargetPage is
        /// passed on as given.
        /// </summary>
        public void MovePage(int SourcePage, int TargetPage)
        {

            if (IsReadyToSelect())
            {
                ResetSelection();

                if ((SourcePage >= 0) && (SourcePage < this.pageCount))
                {
                    if (this.pageCount > 1)
                    {
                        ICImageManagement iCImageManagement = new ICImageManagement();
                        // With pageCount 4, MovePage(0, 3) sends SourcePage 0 and TargetPage 3,
                        // while MovePage(4, 0) is ignored because 4 is not below pageCount.
                        iCImageManagement.SourcePage = SourcePage;
                        iCImageManagement.TargetPage = TargetPage;

                        MessageData oMessageData = new MessageData();
                        oMessageData.SelectedPage = currentPage;
                        oMessageData.ImageManagement = iCImageManagement;
                        oMessageData.SecurityValues = securityValues;
                        oMessageData.ImagePageAnnotationObjects = image.ImagePages[currentPage].ImageAnnotations;
                        Message oMessage = null;
                        oMessage = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, StringResolver.ResolveString(-1070889078), oMessageData, new DataContractSerializer(typeof(MessageData)));

                        pushReceiver.Send(oMessage);

                        if (workingStartedHandler != null)
                        {
                            workingStartedHandler(this);
                        }
                    }
                }
            }
        }

        public void ReplacePage(FileStream ImageFileStream, int SourcePage)
        {

            // TargetPage defaults to currentPage.
            this.ReplacePage(ImageFileStream, SourcePage, this.currentPage);

        }

        public void ReplacePage(FileStream ImageFileStream, int SourcePage, int TargetPage)
        {

            // Same stream handling as append and insert: empty or null input is ignored, and the
            // stream is consumed and disposed.
            if ((this.image != null) && (ImageFileStream != null))
            {
                if (ImageFileStream.Length > 0)
                {
                    this.ResetSelection();

                    BinaryReader oBinaryReader = new BinaryReader(ImageFileStream);
                    byte[] arrImage = new byte[ImageFileStream.Length];
                    arrImage = oBinaryReader.ReadBytes((int)ImageFileStream.Length);
                    oBinaryReader.Close();
                    ImageFileStream.Close();
                    ImageFileStream.Dispose();
                    ImageFileStream = null;
                    this.ReplacePage(arrImage, SourcePage, TargetPage);
                }
            }
        }

        public void ReplacePage(byte[] ImageByteArray, int SourcePage)
        {

            // TargetPage defaults to currentPage.
            this.ReplacePage(ImageByteArray, SourcePage, this.currentPage);

        }

        public void ReplacePage(byte[] ImageByteArray, int SourcePage, int TargetPage)
        {

            // Null or empty input is ignored silently, with no readiness or page range check.
            if ((this.image != null) && (ImageByteArray != null))
            {
                if (ImageByteArray.Length > 0)
                {
                    this.ResetSelection();

                    ICImageManagement iCImageManagement = new ICImageManagement();
                    // SourcePage, TargetPage and the new image bytes travel together in
                    // ICImageManagement, while SelectedPage keeps currentPage.
                    iCImageManagement.SourcePage = SourcePage;
                    iCImageManagement.TargetPage = TargetPage;
                    iCImageManagement.TransformImage = ImageByteArray;

                    MessageData oMessageData = new MessageData();
                    oMessageData.SelectedPage = this.currentPage;
                    oMessageData.ImageManagement = iCImageManagement;
                    oMessageData.SecurityValues = this.securityValues;
                    oMessageData.ImagePageAnnotationObjects = this.image.ImagePages[this.currentPage].ImageAnnotations;
                    Message oMessage = null;
                    oMessage = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, StringResolver.ResolveString(-1070889026), oMessageData, new DataContractSerializer(typeof(MessageData)));

                    this.pushReceiver.Send(oMessage);

                    if (this.workingStartedHandler != null)
                    {
                        this.workingStartedHandler(this);
                    }
                }
            }
        }

        public void ReplacePage(Uri ImageUri, int SourcePage)
        {

            // TargetPage defaults to currentPage.
            this.ReplacePage(ImageUri, SourcePage, this.currentPage);

        }

        public void ReplacePage(Uri ImageUri, int SourcePage, int TargetPage)
        {

            // SourcePage is stored in pageNumber and TargetPage in replacementIndex for
            // OnReplacePageDownloaded.
            ReplacePageArgs oArgs = new ReplacePageArgs();
            oArgs.owner = this;
            oArgs.pageNumber = SourcePage;
            oArgs.replacementIndex = TargetPage;
            try
            {
                ReplaceDownloader oDownloader = new ReplaceDownloader();
                oDownloader.args = oArgs;
                oDownloader.webClient = new WebClient();
                oDownloader.completedHandler = new OpenReadCompletedEventHandler(oDownloader.OnReplacePageDownloaded);
                oDownloader.webClient.OpenReadCompleted += oDownloader.completedHandler;
                // Returns as soon as the download starts; the replace request depends on the
                // completion handler.
                oDownloader.webClient.OpenReadAsync(ImageUri);
            }
            catch (Exception ex)
            {
                if (this.errorOccurredHandler != null)
                {
                    // Only synchronous start-up failures are reported here, with the same first
                    // resolved string as the other Uri overloads and a replace-specific second
                    // one.
                    this.errorOccurredHandler(this, StringResolver.ResolveString(-1070887226), StringResolver.ResolveString(-1070887276), ex.Message);
                }
            }

        }
    }
}
