using System.Windows;

namespace CyraNia.WPF.Imaging
{
    public partial class ImgEdit
    {
        // The event handler types of ImgEdit's events (written from the events, their raisers and
        // their subscribers in the editor; the set of the Silverlight ImgEdit, 038, where it has them).
        // Their word lists are the control's own model (CyraNia.WPF.ImgEdit), as its text selection
        // hands it.

        public delegate void ErrorOccurredEventHandler(object sender, string ControlName, string MethodName, string ErrorMessage);

        public delegate void ImageChangedEventHandler(object sender);

        public delegate void ImageClosedEventHandler(object sender);

        public delegate void ImageLoadedEventHandler(object sender);

        public delegate void ImageSavedEventHandler(object sender, ImageSavedOutputEventArgs e);

        public delegate void OCRCompletedEventHandler(object sender, int PagePosition, CyraNia.WPF.ImgEdit.ICImageWordList Result);

        public delegate void OCRZoneCompletedEventHandler(object sender, int PagePosition, int ZoneID, CyraNia.WPF.ImgEdit.ICImageWordList Result);

        public delegate void PageChangedEventHandler(object sender, int PagePosition);

        public delegate void PageDisplayedEventHandler(object sender, int PagePosition);

        public delegate void PageLoadedEventHandler(object sender, int PagePosition);

        public delegate void PageNavigatedEventHandler(object sender, int PagePosition);

        public delegate void PageRepaintedEventHandler(object sender);

        public delegate void PageSavedEventHandler(object sender, int PagePosition);

        public delegate void PageRequestedEventHandler(object sender, ImageRequestedEventArgs e);

        public delegate void PagePreviewRequestedEventHandler(object sender, ImageRequestedEventArgs e);

        public delegate void ScreenCaptureCompletedEventHandler(object sender, bool CaptureActive);

        public delegate void SelectionEventHandler(object sender, SelectionEventArgs e);

        public delegate void SelectionFinishedEventHandler(object sender, SelectionEventArgs e);

        public delegate void SelectionStartedEventHandler(object sender, SelectionEventArgs e);

        public delegate void SelectionMouseDownEventHandler(object sender, Point ImagePoint);

        public delegate void SelectionMouseMoveEventHandler(object sender, Point ImagePoint);

        public delegate void SelectionMouseUpEventHandler(object sender, Point ImagePoint);

        public delegate void TextSearchCompletedEventHandler(object sender, int PagePosition, CyraNia.WPF.ImgEdit.ICImageWordList Result, bool SearchFinished);

        public delegate void TextSelectionCompletedEventHandler(object sender, CyraNia.WPF.ImgEdit.ICImageWordList Result);

        public delegate void WorkingFinishedEventHandler(object sender);

        public delegate void WorkingProgressEventHandler(object sender, int Total, int Value);

        public delegate void WorkingStartedEventHandler(object sender);
    }
}
