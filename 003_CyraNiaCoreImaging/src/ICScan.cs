using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using CyraNia.Imaging;

namespace CyraNia.Core.Imaging
{
    /// <summary>
    /// Per-page event data for a scan. Only Handled can be written by the client; every other
    /// setter is internal, so only this assembly fills in the page data.
    /// </summary>
    [Obfuscation(Feature = "renaming", ApplyToMembers = true)]
    public class ICScanEventArgs : EventArgs
    {
        /// <summary>
        /// Handled stays null until a handler assigns an ICScanHandled instance. Anything reading
        /// it must treat null as "no action requested".
        /// </summary>
        private ICScanHandled handled;
        private string scannedFilename;
        private byte[] scannedImage;
        private int pagePosition;
        private List<string> barcodeResults;
        private bool scanEnded;
        private string imageID;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ICScanEventArgs()
        {
            this.handled = null;
            // Starts as an empty string rather than null, so callers can test its length without a
            // null check. Outside file mode it keeps this empty value.
            this.scannedFilename = string.Empty;
            // Stays null unless the images are being read in stream mode.
            this.scannedImage = null;
            // -1 means no page position has been assigned yet. Real positions are set by the
            // scanner through the internal setter.
            this.pagePosition = -1;
            // Null, not an empty list, until results are assigned, so callers must check for null
            // before enumerating.
            this.barcodeResults = null;
            // A freshly built instance reports the scan as ended. The scanner has to set this to
            // false explicitly while pages are still coming.
            this.scanEnded = true;
            // Null until an identifier is assigned for the page.
            this.imageID = null;
            return;
        }
        /// <summary>
        /// Gets or sets value indicating whether the current scanned page has to be discarded, 
        /// stop the scanner feeder and reset the current transfer.
        /// </summary>
        public ICScanHandled Handled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.handled;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.handled = value;
                return;
            }
        }
        /// <summary>
        /// Gets the filename of the image being scanned. This field is only set 
        /// when an ICScanner object is scanning in file mode.
        /// </summary>
        public string ScannedFilename
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.scannedFilename;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set
            {
                this.scannedFilename = value;
                return;
            }
        }
        /// <summary>
        /// Gets a reference to the image currently being scanned. This field is only set 
        /// when a client application is reading images from ICScanner in stream mode.
        /// </summary>
        public byte[] ScannedImage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.scannedImage;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set
            {
                this.scannedImage = value;
                return;
            }
        }
        /// <summary>
        /// Gets the page position current being scanned.
        /// </summary>
        public int PagePosition
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.pagePosition;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set
            {
                this.pagePosition = value;
                return;
            }
        }
        /// <summary>
        /// Gets a list with the barcode values of the current page being scanned.
        /// </summary>
        public List<string> BarcodeResults
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.barcodeResults;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set
            {
                this.barcodeResults = value;
                return;
            }
        }
        /// <summary>
        /// Gets a boolean indicating if the scan ended.
        /// </summary>
        public bool ScanEnded
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.scanEnded;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set
            {
                this.scanEnded = value;
                return;
            }
        }
        /// <summary>
        /// Gets the scanned image UID
        /// </summary>
        public string ImageID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.imageID;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set
            {
                this.imageID = value;
                return;
            }
        }
    }

    /// <summary>
    /// Event data for a page that is about to be transferred. CurrentFilename is the target path
    /// and PageRemoved reports a pending removal, so a handler can still react through Handled
    /// before the page is saved.
    /// </summary>
    [Obfuscation(Feature = "renaming", ApplyToMembers = true)]
    public class ICScanStartedEventArgs : EventArgs
    {
        private ICScanHandled handled;
        private byte[] scannedImage;
        private string currentFilename;
        private bool removePage;
        private List<string> barcodeResults;
        private string imageId;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ICScanStartedEventArgs()
        {
            // As in ICScanEventArgs, a null Handled means the handler requested nothing.
            this.handled = null;
            this.scannedImage = null;
            this.currentFilename = string.Empty;
            // By default the page is kept; only the internal setter can mark it for removal.
            this.removePage = false;
            // Null until barcode values are assigned, so callers must check before enumerating.
            this.barcodeResults = null;
            this.imageId = null;
            return;
        }
        /// <summary>
        /// Gets or sets value indicating whether the current scanned page has to be discarded, 
        /// stop the scanner feeder and reset the current transfer.
        /// </summary>
        public ICScanHandled Handled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.handled;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.handled = value;
                return;
            }
        }
        /// <summary>
        /// Gets the bitmap to be scanned.
        /// </summary>
        public byte[] ScannedImage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.scannedImage;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set
            {
                this.scannedImage = value;
                return;
            }
        }
        /// <summary>
        /// Gets to path and filename where the transfer task is going to save the current scanned page.
        /// </summary>
        public string CurrentFilename
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.currentFilename;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set
            {
                this.currentFilename = value;
                return;
            }
        }
        /// <summary>
        /// Gets a value indicating if the current scanned page is going to be removed.
        /// </summary>
        public bool PageRemoved
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.removePage;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set
            {
                this.removePage = value;
                return;
            }
        }
        /// <summary>
        /// Gets a list with the barcode values of the current page being scanned.
        /// </summary>
        public List<string> BarcodeResults
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.barcodeResults;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set
            {
                this.barcodeResults = value;
                return;
            }
        }
        /// <summary>
        /// Gets the scanned image UID
        /// </summary>
        public string ImageID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.imageId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set
            {
                this.imageId = value;
                return;
            }
        }
    }

    /// <summary>
    /// Flags a scan event handler returns to the scanner. The three flags are independent and any
    /// combination may be set.
    /// </summary>
    public class ICScanHandled
    {
        private bool discardScan;
        private bool stopFeeder;
        private bool resetTransfer;

        /// <summary>
        /// Gets or sets a value indicating whether the current scanned page has to be discarded.
        /// </summary>
        public bool DiscardScan
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.discardScan;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.discardScan = value;
                return;
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether the scanner feeder has to be stopped.
        /// </summary>
        public bool StopFeeder
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.stopFeeder;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.stopFeeder = value;
                return;
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether the current transfer has to be reset.
        /// </summary>
        public bool ResetTransfer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.resetTransfer;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.resetTransfer = value;
                return;
            }
        }

        /// <summary>
        /// All flags start false, so a new instance on its own requests no discard, stop or reset.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ICScanHandled()
        {
            this.discardScan = false;
            this.stopFeeder = false;
            this.resetTransfer = false;
            return;
        }
    }
}
