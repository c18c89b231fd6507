/*
 * Declares the WCF service contract for a session-bound duplex image service. Every operation is
 * one-way and takes a raw SOAP Message. Because no operation returns anything, each result or
 * error has to come back through the IImageManagerClient callback contract named on the interface.
 * A client therefore has to hold a session and keep its callback channel open for any reply to
 * reach it. The operations fall into groups: session setup, loading, editing, paging, undo,
 * filters, OCR, saving, barcode, annotations, layers and folder listing.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using CyraNia.Imaging.Contracts;

namespace CyraNia.WS.Imaging
{
    /// <summary>
    /// SessionMode.Required means the binding must support sessions; the callback channel that
    /// belongs to a session is what the service uses to reach this client later.
    /// </summary>
    [ServiceContract(Namespace = "CyraNia", CallbackContract = typeof(IImageManagerClient), SessionMode = SessionMode.Required)]
    public interface IImageManagerService
    {
        #region Tests

        /// <summary>
        /// This is the only operation without a Message parameter, so the call carries no request
        /// data at all.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void TestDuplex();

        #endregion

        #region Initialization

        /// <summary>
        /// Receives the opening request of a duplex exchange; since it is one-way, the caller
        /// learns of the outcome only from a later callback message.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void InitiateDuplex(Message receivedMessage);

        /// <summary>
        /// Being one-way, this call gives the caller no confirmation on the call itself.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void FinalizeDuplex(Message message);
        #endregion

        #region Image Loading

        /// <summary>
        /// Each loading operation reads its parameters from the Message body rather than from typed
        /// arguments, so the request shape is set by the serializer that reads that body, not by
        /// this signature.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void NewImage(Message message);

        [OperationContract(IsOneWay = true)]
        void LoadImage(Message message);

        [OperationContract(IsOneWay = true)]
        void LoadRemoteImage(Message message);

        [OperationContract(IsOneWay = true)]
        void LoadImagePage(Message message);

        /// <summary>
        /// CancelLoadPageRange is its own one-way call, so it travels independently of any page
        /// load it refers to.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void CancelLoadPageRange(Message message);

        #endregion

        #region Image Manipulation

        /// <summary>
        /// Manipulation operations return nothing; whatever the service sends back about the edit
        /// can only arrive through the callback contract.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void RotateLeft(Message message);

        [OperationContract(IsOneWay = true)]
        void RotateRight(Message message);

        [OperationContract(IsOneWay = true)]
        void Rotate(Message message);

        [OperationContract(IsOneWay = true)]
        void Flip(Message message);

        [OperationContract(IsOneWay = true)]
        void Mirror(Message message);

        [OperationContract(IsOneWay = true)]
        void ResizeImageByPercentage(Message message);

        [OperationContract(IsOneWay = true)]
        void ResizeImageBySize(Message message);

        [OperationContract(IsOneWay = true)]
        void CropImage(Message message);

        [OperationContract(IsOneWay = true)]
        void ClearSelection(Message message);
        #endregion

        #region Pages Management

        [OperationContract(IsOneWay = true)]
        void AppendPage(Message message);

        [OperationContract(IsOneWay = true)]
        void InsertPage(Message message);

        [OperationContract(IsOneWay = true)]
        void DeletePage(Message message);

        [OperationContract(IsOneWay = true)]
        void MovePage(Message message);

        [OperationContract(IsOneWay = true)]
        void ReplacePage(Message message);

        #endregion

        #region Undo/Redo

        /// <summary>
        /// Undo and Redo take no typed arguments; which step they act on has to be carried in the
        /// message body or kept by the service for the session.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void Undo(Message message);

        [OperationContract(IsOneWay = true)]
        void Redo(Message message);
        #endregion

        #region Filters

        /// <summary>
        /// Each filter is a separate operation rather than one call with a filter id, so adding a
        /// filter means adding an operation here and its handler in ImageManagerService.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void FilterMedian(Message message);

        [OperationContract(IsOneWay = true)]
        void FilterBlackAndWhite(Message message);

        [OperationContract(IsOneWay = true)]
        void FilterInvert(Message message);

        [OperationContract(IsOneWay = true)]
        void FilterGrayScale(Message message);

        [OperationContract(IsOneWay = true)]
        void FilterSmooth(Message message);

        [OperationContract(IsOneWay = true)]
        void FilterBrightness(Message message);

        [OperationContract(IsOneWay = true)]
        void FilterContrast(Message message);

        [OperationContract(IsOneWay = true)]
        void FilterGamma(Message message);

        [OperationContract(IsOneWay = true)]
        void FilterColor(Message message);

        [OperationContract(IsOneWay = true)]
        void FilterGaussianBlur(Message message);

        [OperationContract(IsOneWay = true)]
        void FilterMeanRemoval(Message message);

        [OperationContract(IsOneWay = true)]
        void FilterSharpen(Message message);

        [OperationContract(IsOneWay = true)]
        void FilterEmbossLaplacian(Message message);

        [OperationContract(IsOneWay = true)]
        void FilterEdgeDetectQuick(Message message);

        [OperationContract(IsOneWay = true)]
        void FilterRandomJitter(Message message);

        [OperationContract(IsOneWay = true)]
        void FilterMoire(Message message);

        [OperationContract(IsOneWay = true)]
        void FilterEdgeHorizontal(Message message);

        [OperationContract(IsOneWay = true)]
        void FilterEdgeVertical(Message message);

        [OperationContract(IsOneWay = true)]
        void FilterEdgeKirsh(Message message);

        [OperationContract(IsOneWay = true)]
        void FilterEdgePrewitt(Message message);

        [OperationContract(IsOneWay = true)]
        void FilterEdgeSobell(Message message);

        [OperationContract(IsOneWay = true)]
        void FilterEdgeHomogenity(Message message);

        [OperationContract(IsOneWay = true)]
        void FilterCharImprovement(Message message);

        [OperationContract(IsOneWay = true)]
        void FilterEdgeDifference(Message message);

        [OperationContract(IsOneWay = true)]
        void FilterEdgeEnhance(Message message);

        [OperationContract(IsOneWay = true)]
        void FilterSwirl(Message message);

        [OperationContract(IsOneWay = true)]
        void FilterSphere(Message message);

        [OperationContract(IsOneWay = true)]
        void FilterTimeWarp(Message message);

        [OperationContract(IsOneWay = true)]
        void FilterWater(Message message);

        [OperationContract(IsOneWay = true)]
        void FilterPixelate(Message message);

        [OperationContract(IsOneWay = true)]
        void RemoveBorders(Message message);

        [OperationContract(IsOneWay = true)]
        void AutoCropImage(Message message);

        [OperationContract(IsOneWay = true)]
        void DeskewImage(Message message);

        [OperationContract(IsOneWay = true)]
        void OCRImagePage(Message message);

        /// <summary>
        /// OCRImageAbort, like AbortBarcodeRead, is a separate one-way call and cannot report on
        /// the call itself whether the work it targets was still running.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void OCRImageAbort(Message message);

        [OperationContract(IsOneWay = true)]
        void PasteIntoImage(Message message);

        [OperationContract(IsOneWay = true)]
        void SearchText(Message message);
        #endregion

        #region Image Saving

        /// <summary>
        /// Saving and closing are one-way as well, so a client cannot tell from the call alone that
        /// a file was written or a page closed.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void SaveImage(Message message);

        [OperationContract(IsOneWay = true)]
        void ClosePage(Message message);

        [OperationContract(IsOneWay = true)]
        void CloseImage(Message message);


        #endregion

        #region Barcode

        [OperationContract(IsOneWay = true)]
        void ImageBarcodeRead(Message message);

        [OperationContract(IsOneWay = true)]
        void AbortBarcodeRead(Message message);


        [OperationContract(IsOneWay = true)]
        void LoadImageThumbnails(Message message);

        [OperationContract(IsOneWay = true)]
        void LoadThumbnailPage(Message message);

        [OperationContract(IsOneWay = true)]
        void ImageBarcodeEncode(Message message);


        #endregion

        #region Annotations

        [OperationContract(IsOneWay = true)]
        void BurnAnnotations(Message message);

        [OperationContract(IsOneWay = true)]
        void LoadImageAnnotations(Message message);

        [OperationContract(IsOneWay = true)]
        void UpdateImagePageAnnotations(Message message);
        #endregion

        #region Layers
        [OperationContract(IsOneWay = true)]
        void LoadImageLayers(Message message);

        [OperationContract(IsOneWay = true)]
        void UpdateImagePageLayers(Message message);
        #endregion

        #region Folder manipulatio

        /// <summary>
        /// Implemented in ImageManagerService.Messaging.cs: it reads a MessageData body, lists
        /// image files in a folder kept inside the configured folder, and replies through the
        /// caller's callback with either the file list or an error.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void ListFolderFiles(Message message);

        #endregion
    }
}
