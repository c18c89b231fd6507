/*
 * Wraps imaging-library metadata, paper size and page property objects so their values can be
 * read, and for metadata edited, through plain properties tagged with System.ComponentModel
 * description, category and read-only attributes for tools that display them. Each wrapper keeps
 * one reference to the underlying object and forwards every get and set to it on each call, so
 * nothing is cached, and an internal Set method rebinds a wrapper to another object without
 * creating a new wrapper. Selection event data derives its end point from a start point and a
 * size. The two remaining classes are plain holders: one for a file's name parts, one pairing a
 * push data receiver and processor with a connection identifier.
 */
namespace CyraNia.SL.Imaging
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Controls;
    using CyraNia.SL.AppResources;
    using System.Runtime.Serialization.Json;
    using CyraNia.SL.Utilities;
    using System.Windows.Ink;
    using CyraNia.SL.Imaging.Messages;

    #region class PageMetadata
    public class PageMetadata
    {
        /// <summary>
        /// The wrapped metadata object is stored by reference, so every setter below writes
        /// straight into it and changes are seen by anything else holding that object; if it is
        /// null, every property access throws NullReferenceException because no accessor checks it.
        /// </summary>
        private CyraNia.Imaging.ICImageMetadata mData;

        public PageMetadata(CyraNia.Imaging.ICImageMetadata ImageMetadata)
        {
            this.mData = ImageMetadata;
        }

        /// <summary>
        /// ReadOnlyAttribute(false) marks this and the other metadata properties as editable for
        /// attribute-aware tools, which matches the setters that forward each value unchanged to
        /// the wrapped object.
        /// </summary>
        [DescriptionAttribute("Image page artist information.")]
        [CategoryAttribute("Image Metadata")]
        [ReadOnlyAttribute(false)]
        public string Artist
        {
            get
            {
                return (this.mData.Artist);
            }
            set
            {
                this.mData.Artist = value;
            }
        }

        [DescriptionAttribute("Image page equipment maker information.")]
        [CategoryAttribute("Image Metadata")]
        [ReadOnlyAttribute(false)]
        public string EquipmentMaker
        {
            get
            {
                return (this.mData.EquipmentMaker);
            }
            set
            {
                this.mData.EquipmentMaker = value;
            }
        }

        [DescriptionAttribute("Image page equipment model information.")]
        [CategoryAttribute("Image Metadata")]
        [ReadOnlyAttribute(false)]
        public string EquipmentModel
        {
            get
            {
                return (this.mData.EquipmentModel);
            }
            set
            {
                this.mData.EquipmentModel = value;
            }
        }

        [DescriptionAttribute("Image page used software information.")]
        [CategoryAttribute("Image Metadata")]
        [ReadOnlyAttribute(false)]
        public string SoftwareUsed
        {
            get
            {
                return (this.mData.SoftwareUsed);
            }
            set
            {
                this.mData.SoftwareUsed = value;
            }
        }

        /// <summary>
        /// The three date properties return DateTime values read from the wrapped object on each
        /// call, so editing a returned value does not change the metadata unless it is assigned
        /// back through the setter.
        /// </summary>
        [DescriptionAttribute("Image page last modified date time information.")]
        [CategoryAttribute("Image Metadata")]
        [ReadOnlyAttribute(false)]
        public DateTime DateTimeLastModified
        {
            get
            {
                return (this.mData.DateTimeLastModified);
            }
            set
            {
                this.mData.DateTimeLastModified = value;
            }
        }

        [DescriptionAttribute("Image page original date time information.")]
        [CategoryAttribute("Image Metadata")]
        [ReadOnlyAttribute(false)]
        public DateTime DateTimeOriginal
        {
            get
            {
                return (this.mData.DateTimeOriginal);
            }
            set
            {
                this.mData.DateTimeOriginal = value;
            }
        }

        [DescriptionAttribute("Image page digitized date time information.")]
        [CategoryAttribute("Image Metadata")]
        [ReadOnlyAttribute(false)]
        public DateTime DateTimeDigitized
        {
            get
            {
                return (this.mData.DateTimeDigitized);
            }
            set
            {
                this.mData.DateTimeDigitized = value;
            }
        }

        [DescriptionAttribute("Image page title information.")]
        [CategoryAttribute("Image Metadata")]
        [ReadOnlyAttribute(false)]
        public string ImageTitle
        {
            get
            {
                return (this.mData.ImageTitle);
            }
            set
            {
                this.mData.ImageTitle = value;
            }
        }

        [DescriptionAttribute("Image page comment information.")]
        [CategoryAttribute("Image Metadata")]
        [ReadOnlyAttribute(false)]
        public string UserComment
        {
            get
            {
                return (this.mData.UserComment);
            }
            set
            {
                this.mData.UserComment = value;
            }
        }

        [DescriptionAttribute("Image page description information.")]
        [CategoryAttribute("Image Metadata")]
        [ReadOnlyAttribute(false)]
        public string ImageDescription
        {
            get
            {
                return (this.mData.ImageDescription);
            }
            set
            {
                this.mData.ImageDescription = value;
            }
        }

        [DescriptionAttribute("Image page copyright information.")]
        [CategoryAttribute("Image Metadata")]
        [ReadOnlyAttribute(false)]
        public string ImageCopyright
        {
            get
            {
                return (this.mData.ImageCopyright);
            }
            set
            {
                this.mData.ImageCopyright = value;
            }
        }

        [DescriptionAttribute("Image page document name information.")]
        [CategoryAttribute("Image Metadata")]
        [ReadOnlyAttribute(false)]
        public string DocumentName
        {
            set
            {
                this.mData.DocumentName = value;
            }
            get
            {
                return (this.mData.DocumentName);
            }
        }

        [DescriptionAttribute("Image page name information.")]
        [CategoryAttribute("Image Metadata")]
        [ReadOnlyAttribute(false)]
        public string PageName
        {
            get
            {
                return (this.mData.PageName);
            }
            set
            {
                this.mData.PageName = value;
            }
        }

        /// <summary>
        /// Rebinds the wrapper so later gets and sets go to the new object; the old object is no
        /// longer touched, and a null argument is stored as is, which makes the next property
        /// access throw.
        /// </summary>
        internal void SetMetadata(CyraNia.Imaging.ICImageMetadata data)
        {
            this.mData = data;
        }
    }
    #endregion

    #region class PagePaperSize
    public class PagePaperSize
    {
        /// <summary>
        /// Paper size data is exposed read-only: each property below has only a getter, consistent
        /// with ReadOnlyAttribute(true).
        /// </summary>
        private CyraNia.Imaging.ICImagePaperSize mData;

        public PagePaperSize(CyraNia.Imaging.ICImagePaperSize ImagePaperSize)
        {
            this.mData = ImagePaperSize; 
        }

        [DescriptionAttribute("Image page X paper inches information.")]
        [CategoryAttribute("Image Page Paper Information")]
        [ReadOnlyAttribute(true)]
        public double PaperInchesX
        {
            get
            {
                return(this.mData.PaperInchesX);
            }
        }

        [DescriptionAttribute("Image page Y paper inches information.")]
        [CategoryAttribute("Image Page Paper Information")]
        [ReadOnlyAttribute(true)]
        public double PaperInchesY
        {
            get
            {
                return(this.mData.PaperInchesY);
            }
        }

        /// <summary>
        /// The name and the two centimeter values are read through the nested PaperSizeValue of the
        /// wrapped object, while the inch values come directly from the wrapped object itself.
        /// </summary>
        [DescriptionAttribute("Image page paper name information.")]
        [CategoryAttribute("Image Page Paper Information")]
        [ReadOnlyAttribute(true)]
        public string PaperName
        {
            get
            {
                return(this.mData.PaperSizeValue.Name);
            }
        }

        [DescriptionAttribute("Image page X paper centimeters information.")]
        [CategoryAttribute("Image Page Paper Information")]
        [ReadOnlyAttribute(true)]
        public double PaperCmX
        {
            get
            {
                return (this.mData.PaperSizeValue.cmX);
            }
        }

        [DescriptionAttribute("Image page Y paper centimeters information.")]
        [CategoryAttribute("Image Page Paper Information")]
        [ReadOnlyAttribute(true)]
        public double PaperCmY
        {
            get
            {
                return(this.mData.PaperSizeValue.cmY);
            }
        }

        /// <summary>
        /// Rebinds the wrapper to another paper size object in the same way as SetMetadata; no null
        /// check is made.
        /// </summary>
        internal void SetPaperSize(CyraNia.Imaging.ICImagePaperSize data)
        {
            this.mData = data;
        }
    }
    #endregion

    #region class PageProperties
    public class PageProperties
    {
        /// <summary>
        /// Holds the wrapped page properties object; every getter below reads from it on each call,
        /// so after SetProperties the same wrapper reports the new page's values.
        /// </summary>
        private CyraNia.Imaging.ICImageProperties mData;

        public PageProperties(CyraNia.Imaging.ICImageProperties ImageProperties)
        {
            this.mData = ImageProperties;
        }

        /// <summary>
        /// Width and height are pixel counts as ints, while the two resolutions are doubles, all
        /// passed through unchanged.
        /// </summary>
        [DescriptionAttribute("Image page width value in pixels.")]
        [CategoryAttribute("Image Page Properties")]
        [ReadOnlyAttribute(true)]
        public int Width
        {
            get
            {
                return (this.mData.Width);
            }
        }

        [DescriptionAttribute("Image page height value in pixels.")]
        [CategoryAttribute("Image Page Properties")]
        [ReadOnlyAttribute(true)]
        public int Height
        {
            get
            {
                return(this.mData.Height);
            }
        }

        [DescriptionAttribute("Image page horizontal resolution.")]
        [CategoryAttribute("Image Page Properties")]
        [ReadOnlyAttribute(true)]
        public double XResolution
        {
            get
            {
                return(this.mData.XResolution);
            }
        }

        [DescriptionAttribute("Image page vertical resolution.")]
        [CategoryAttribute("Image Page Properties")]
        [ReadOnlyAttribute(true)]
        public double YResolution
        {
            get
            {
                return(this.mData.YResolution);
            }
        }

        [DescriptionAttribute("Image page bits per sample.")]
        [CategoryAttribute("Image Page Properties")]
        [ReadOnlyAttribute(true)]
        public int BitsPerSample
        {
            get
            {
                return(this.mData.BitsPerSample);
            }
        }

        [DescriptionAttribute("Image page samples per pixel.")]
        [CategoryAttribute("Image Page Properties")]
        [ReadOnlyAttribute(true)]
        public int SamplesPerPixel
        {
            get
            {
                return(this.mData.SamplesPerPixel);
            }
        }

        [DescriptionAttribute("Image page compression.")]
        [CategoryAttribute("Image Page Properties")]
        [ReadOnlyAttribute(true)]
        public PageProperties.ICPritaRiaression Compression
        {
            get
            {
                // The underlying compression value is cast to the nested enum, e.g. a raw 5
                // becomes LZW; a raw value with no matching member still converts without error
                // and yields an unnamed enum value rather than UNKNOWN.
                return((PageProperties.ICPritaRiaression)this.mData.Compression);
            }
        }

        internal void SetProperties(CyraNia.Imaging.ICImageProperties data)
        {
            this.mData = data;
        }

        #region enum ICPritaRiaression
        /// <summary>Compression method enumeration.</summary>
        public enum ICPritaRiaression
        {
            /// <summary>
            /// UNKNOWN is the only negative member; the members after it take implicit values
            /// counting up from it.
            /// </summary>
            UNKNOWN = -1,
            /// <summary>
            /// DEFAULT follows UNKNOWN and so is implicitly 0, which makes NONE 1, RLE 2, CCITT3 3,
            /// CCITT4 4, LZW 5, OJPEG 6 and JPEG 7.
            /// </summary>
            DEFAULT,

            NONE,

            RLE,

            CCITT3,

            CCITT4,

            LZW,

            OJPEG,

            JPEG,

            NEXT = 32766,

            CCITTRLEW = 32771,

            PACKBITS = 32773,

            THUNDERSCAN = 32809,

            IT8CTPAD = 32895,

            /// <summary>
            /// IT8LW follows the explicit 32895 and so is 32896, with IT8MP 32897 and IT8BL 32898.
            /// </summary>
            IT8LW,

            IT8MP,

            IT8BL,

            PIXARFILM = 32908,

            /// <summary>
            /// PIXARLOG takes the next value after PIXARFILM's 32908, which is 32909.
            /// </summary>
            PIXARLOG,

            DEFLATE = 32946,

            /// <summary>
            /// ADOBE_DEFLATE is set explicitly to 8 although it sits among the large values; DCS
            /// after it is explicit too, so the ordering does not shift any other member.
            /// </summary>
            ADOBE_DEFLATE = 8,

            DCS = 32947,

            JBIG = 34661,

            SGILOG = 34676,

            /// <summary>
            /// SGILOG24 follows SGILOG's 34676 and is 34677.
            /// </summary>
            SGILOG24,

            JP2000 = 34712
        }
        #endregion
    }
    #endregion

    #region class SelectionEventArgs
    /// <summary>Provides access to data about selection events</summary>
    public class SelectionEventArgs : System.EventArgs, IDisposable
    {
        /// <summary>
        /// Both fields start at zero, so the one-argument constructor yields a selection of size 0
        /// by 0 at the given point.
        /// </summary>
        private Point mStartSelectionLocation = new Point(0.0, 0.0);
        private Size mSelectionSize = new Size(0.0, 0.0);

        /// <summary>Sets start selection location.</summary>
        /// <param name="StartSelectionLocation" type="Point">
        ///     <para>Selection start location.</para>
        /// </param>
        public SelectionEventArgs(Point StartSelectionLocation)
        {
            // Size stays at its 0 by 0 default here; note that IsEmpty reports false for a 0 by 0
            // size, since Size.IsEmpty is true only for Size.Empty.
            this.mStartSelectionLocation = StartSelectionLocation;
        }

        /// <summary>Sets start selection location and selection size.</summary>
        /// <param name="StartSelectionLocation" type="Point">
        ///     <para>Selection start location.</para>
        /// </param>
        /// <param name="SelectionSize" type="Size">
        ///     <para>Selection size.</para>
        /// </param>
        public SelectionEventArgs(Point StartSelectionLocation, Size SelectionSize)
        {
            this.mStartSelectionLocation = StartSelectionLocation;
            this.mSelectionSize = SelectionSize;
        }

        /// <summary>Selection start location.</summary>
        public Point StartSelectionLocation
        {
            get
            {
                return (this.mStartSelectionLocation);
            }
            set
            {
                this.mStartSelectionLocation = value;
            }
        }

        /// <summary>Selection size.</summary>
        public Size SelectionSize
        {
            get
            {
                return (this.mSelectionSize);
            }
            set
            {
                this.mSelectionSize = value;
            }
        }

        /// <summary>Selection end location (read only).</summary>
        public Point EndSelectionLocation
        {
            get
            {
                // The end point is computed on each read as start plus size, e.g. start (10, 20)
                // with size (30, 40) gives (40, 60); it is never stored, so changing
                // StartSelectionLocation or SelectionSize moves it.
                return (new Point(this.mStartSelectionLocation.X + this.mSelectionSize.Width, this.mStartSelectionLocation.Y + this.mSelectionSize.Height));
            }
        }

        /// <summary>Indicates whether current selection size is empty or not (read only).</summary>
        public bool IsEmpty
        {
            get
            {
                // Size.IsEmpty is true only for Size.Empty, which this class gets from Dispose,
                // not for a zero width or height, so a caller testing for an empty selection after
                // the one-argument constructor gets false.
                return this.mSelectionSize.IsEmpty;
            }
        }

        /// <summary>Disposes all kept data.</summary>
        public void Dispose()
        {
            // Dispose only replaces the size with Size.Empty so IsEmpty becomes true; the start
            // location is kept and the object can still be read.
            this.mSelectionSize = Size.Empty;
        }
    }
    #endregion

    #region class ServerFolderFiles
    /// <summary>
    /// Plain holder for a file's name, full name and extension; the three values are set
    /// independently and nothing here derives one from another or checks that they agree.
    /// </summary>
    public class ServerFolderFiles
    {
        private string mName;
        private string mFullName;
        private string mExtension;

        public string Name
        {
            get{return(this.mName);}
            set{this.mName = value;}
        }

        public string FullName
        {
            get{return(this.mFullName);}
            set{this.mFullName = value;}
        }

        public string Extension
        {
            get{return(this.mExtension);}
            set{this.mExtension = value;}
        }
    }
    #endregion

    #region class WSConnectionManager
    /// <summary>
    /// Groups a push data receiver, a push data processor and a connection identifier as
    /// independently settable values; nothing in this class creates, connects or checks them, so
    /// any of them may be null until a caller assigns it.
    /// </summary>
    public class WSConnectionManager
    {
        private PushDataReceiver mDataReceiver;
        private PushDataProcessor mDataProcessor;
        /// <summary>
        /// Stored as given, with no format or uniqueness check, and returned unchanged by
        /// ConnectionIdentifier.
        /// </summary>
        private string mConnectionIdentifier;

        public PushDataReceiver DataReceiver
        {
            get
            {
                return (this.mDataReceiver);
            }
            set
            {
                 this.mDataReceiver = value;
            }
        }

        public PushDataProcessor DataProcessor
        {
            get
            {
                return (this.mDataProcessor);
            }
            set
            {
                 this.mDataProcessor = value;
            }
        }

        public string ConnectionIdentifier
        {
            get
            {
                return (this.mConnectionIdentifier);
            }
            set
            {
                 this.mConnectionIdentifier = value;
            }
        }
    }
    #endregion
}
