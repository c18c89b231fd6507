using System;
using System.Collections;
using System.Drawing;
using CyraNia.Shared.ImgScan.Twain;

namespace CyraNia.ScanEngine
{
    /// <summary>
    /// What a scan engine (TWAIN: Twain, WIA: WIAquisition) offers its caller.
    /// </summary>
    public interface IScanManager : IDisposable
    {
        event EventHandler<ScanningCompleteEventArgs> ScanningComplete;
        event EventHandler<NativeScanFinishedEventArgs> NativeScanFinished;
        event EventHandler<FileScanFinishedEventArgs> FileScanFinished;
        event EventHandler<ErrorMessageEventArgs> ErrorMessageRaised;
        event TransferMessageStartedHandler TransferMessageStarted;
        event CloseMessageRequestedHandler CloseMessageRequested;

        void Initialize(IScanSettings Settings);
        string DefaultSourceName { get; }
        ArrayList SourceNames { get; }
        IScanSettings ActiveProfile { get; set; }
        bool IsDuplexEnabled { get; }
        bool Acquire(IScanSettings settings);
        string SelectSource();
        bool SelectSource(string SourceName);
        void CloseDSM();
    }

    /// <summary>
    /// The settings of one acquisition (ScanSettings for TWAIN, WIAScanSettings for WIA).
    /// </summary>
    public interface IScanSettings
    {
        bool Blocking { get; set; }
        bool ShowUi { get; set; }
        bool ShowProgressIndicator { get; set; }
        bool RaiseFeederEmptyError { get; set; }
        string OutputDirectory { get; set; }
    }

    /// <summary>A transfer is ready (MSG_XFERREADY).</summary>
    public delegate void TransferMessageStartedHandler(object sender);

    /// <summary>The source finished or asks to be closed; message is the TWAIN message, if any.</summary>
    public delegate void CloseMessageRequestedHandler(object sender, MSG? message);

    /// <summary>The acquisition ended; Exception is set when it ended in an error.</summary>
    public class ScanningCompleteEventArgs : EventArgs
    {
        public ScanningCompleteEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; private set; }
    }

    /// <summary>
    /// One page has arrived. The handler may stop the scan (ContinueScanning false) and ask for
    /// the feeder to be stopped (StopFeeder).
    /// </summary>
    public class NativeScanFinishedEventArgs : EventArgs
    {
        public NativeScanFinishedEventArgs(Bitmap image, ImageInfo imageInfo, bool morePending)
        {
            Image = image;
            ImageInfo = imageInfo;
            MorePending = morePending;
            ContinueScanning = true;
        }

        public Bitmap Image { get; private set; }
        public ImageInfo ImageInfo { get; private set; }
        public bool MorePending { get; private set; }
        public bool ContinueScanning { get; set; }
        public bool StopFeeder { get; set; }
    }

    /// <summary>One page has been written to FileName by the source.</summary>
    public class FileScanFinishedEventArgs : EventArgs
    {
        public FileScanFinishedEventArgs(string fileName, ImageInfo imageInfo, bool morePending)
        {
            FileName = fileName;
            ImageInfo = imageInfo;
            MorePending = morePending;
            ContinueScanning = true;
        }

        public string FileName { get; private set; }
        public ImageInfo ImageInfo { get; private set; }
        public bool MorePending { get; private set; }
        public bool ContinueScanning { get; set; }
        public bool StopFeeder { get; set; }
    }

    /// <summary>
    /// A message of the engine: Level 1 error, 2 warning, 3 information (ErrInfo codes for WIA).
    /// </summary>
    public class ErrorMessageEventArgs : EventArgs
    {
        public ErrorMessageEventArgs(int level, string message)
        {
            Level = level;
            Message = message;
        }

        public int Level { get; private set; }
        public string Message { get; private set; }
    }

    /// <summary>The WIA engine's error codes, reported as ErrorMessageEventArgs.Level.</summary>
    public static class ErrInfo
    {
        public const int WIA_SERVICE_IS_NOT_RUNNING = 101;
        public const int WIA_OTHER_ERROR = 102;
    }
}
