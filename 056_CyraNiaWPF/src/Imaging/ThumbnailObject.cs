/*
 * Wraps one Thumbnail element together with its own position, display index, selection flag,
 * source bytes and a GUID key. The internal getters and setters let ImgThumbnails and
 * ThumbnailObjectCollection manage that state. The public caption, appearance and Tag properties
 * do not store anything here; they forward to the wrapped Thumbnail when one is attached. With no
 * thumbnail attached, the getters fall back to null, -1 or an all-zero Thickness, and the setters
 * drop the value. A position reaches the screen only when SetLocation is followed by
 * UpdateLocation, after SetThumbnail has attached a thumbnail.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace CyraNia.WPF.Imaging
{
    /// <summary>
    /// This is a thumbnail object that is used in a thumbnail collection to 
    /// represent an individual thumbnail that can be displayed on a container. 
    /// This class can only be created through a corresponding collection class. 
    /// </summary>
    public partial class ThumbnailObject
    {
        #region "Variable Declarations"

        /// <summary>
        /// Null until SetThumbnail is called. Every public property below checks it before
        /// forwarding, but UpdateLocation does not.
        /// </summary>
        private Thumbnail thumbnail;
        /// <summary>
        /// Kept only on this object. SetLocation changes nothing visible until UpdateLocation
        /// copies it to the thumbnail.
        /// </summary>
        private Point location = new Point();
        /// <summary>
        /// Stored separately from the index returned by ThumbnailIndex, which comes from the
        /// thumbnail itself; nothing in this class keeps the two in step.
        /// </summary>
        private int displayIndex;
        private bool selected = false;
        /// <summary>
        /// Held here, not on the thumbnail. It is read publicly through ThumbnailSource and written
        /// only by SetThumbnailSource; ThumbnailFileSource is a different array obtained from the
        /// thumbnail.
        /// </summary>
        private byte[] thumbnailSource;
        private string key = string.Empty;
        #endregion
        #region "Constructors"

        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        public ThumbnailObject()
        {
            // Every instance gets a fresh 36-character GUID string, so keys differ between objects
            // even when they share a file path. No setter exists, so the key never changes for the
            // object's lifetime.
            key = Guid.NewGuid().ToString();
        }

        #endregion
        #region "Internal Methods"
        internal string GetKey()
        {
            return key;
        }
        internal Thumbnail GetThumbnail()
        {
            return thumbnail;
        }
        /// <summary>
        /// Replacing the thumbnail redirects every forwarding property to the new instance. Passing
        /// null makes those properties fall back to their defaults.
        /// </summary>
        internal void SetThumbnail(Thumbnail value)
        {
            thumbnail = value;
        }
        internal Point GetLocation()
        {
            return location;
        }
        /// <summary>
        /// Only stores the point; call UpdateLocation afterwards to apply it.
        /// </summary>
        internal void SetLocation(Point value)
        {
            location = value;
        }
        internal int GetDisplayIndex()
        {
            return displayIndex;
        }
        internal void SetDisplayIndex(int value)
        {
            displayIndex = value;
        }
        internal bool IsSelected()
        {
            return selected;
        }
        internal void SetSelected(bool value)
        {
            selected = value;
        }

        #endregion
        #region "Public Methods"

        #region "Properties"

        /// <summary>
        /// Gets the index value.
        /// </summary>
        [
        DefaultValue(-1),
        Category("ThumbnailObject"),
        Description("Gets the thumbnail index value.")
        ]
        public int ThumbnailIndex
        {
            // Returns -1 while no thumbnail is attached, which matches the declared DefaultValue.
            get
            {
                if (GetThumbnail() != null)
                {
                    return GetThumbnail().GetIndex();
                }

                return -1;

            }
        }

        /// <summary>
        /// Gets the thumbnail bytes.
        /// </summary>
        [
Category("ThumbnailObject"),
Description("Gets the thumbnail byte array.")
]
        public byte[] ThumbnailSource
        {
            // Returns the stored array reference as set by SetThumbnailSource, or null if it was
            // never set.
            get { return thumbnailSource; }
        }
        internal void SetThumbnailSource(byte[] value)
        {
            thumbnailSource = value;
        }

        /// <summary>
        /// Gets the file path.
        /// </summary>
        [
Category("ThumbnailObject"),
Description("Gets the thumbnail file path.")
]
        public string ThumbnailFilePath
        {
            // Null while unattached. The collection's string indexer compares against this value,
            // so an unattached object matches only a null path.
            get
            {
                if (GetThumbnail() != null)
                {
                    return GetThumbnail().GetFilePath();
                }

                return null;

            }
        }

        /// <summary>
        /// Get the file content.
        /// </summary>
        [
Category("ThumbnailObject"),
Description("Gets thumbnail file byte array.")
]
        public byte[] ThumbnailFileSource
        {
            get
            {
                if (GetThumbnail() != null)
                {
                    return GetThumbnail().GetFileSource();
                }

                return null;

            }
        }

        /// <summary>
        /// Gets or sets the caption.
        /// </summary>
        [
        DefaultValue(""),
        Category("ThumbnailObject"),
        Description("Gets or sets the thumbnail caption.")
        ]
        public string ThumbnailCaption
        {
            // Returns null, not the empty string named in DefaultValue, when no thumbnail is
            // attached.
            get
            {
                if (GetThumbnail() != null)
                {
                    return GetThumbnail().GetCaption();
                }

                return null;

            }
            // With no thumbnail attached the value is discarded, not kept for later, so attaching
            // a thumbnail afterwards does not apply it.
            set
            {
                if (GetThumbnail() != null)
                {
                    GetThumbnail().SetCaption(value);
                }

            }
        }

        /// <summary>
        /// Gets or sets the highlighted image color.
        /// </summary>
        [
        Category("ThumbnailObject Appearance"),
        Description("Gets or sets the highlight color brush.")
        ]
        public SolidColorBrush HighLightColorBrush
        {
            get
            {
                if (GetThumbnail() != null)
                {
                    return GetThumbnail().HighLightColorBrush;
                }

                return null;

            }
            // Same forwarding pattern as the caption: the brush is set on the thumbnail, or
            // silently ignored while none is attached.
            set
            {
                if (GetThumbnail() != null)
                {
                    GetThumbnail().HighLightColorBrush = value;
                }

            }
        }

        /// <summary>
        /// Gets or sets the back color.
        /// </summary>
        [
        Category("ThumbnailObject Appearance"),
        Description("Gets or sets the thumbnail back color.")
        ]
        public SolidColorBrush BackColor
        {
            get
            {
                if (GetThumbnail() != null)
                {
                    return GetThumbnail().BackColor;
                }

                return null;

            }
            set
            {
                if (GetThumbnail() != null)
                {
                    GetThumbnail().BackColor = value;
                }

            }
        }

        /// <summary>
        /// Gets or sets the selection border thickness.
        /// </summary>
        [
        Category("ThumbnailObject Appearance"),
        Description("Gets or sets the thumbnail back color.")
        ]
        public Thickness SelectionThickness
        {
            // Thickness is a struct and cannot be null, so the unattached fallback is a new
            // Thickness with all four sides 0.
            get
            {
                if (GetThumbnail() != null)
                {
                    return GetThumbnail().SelectionThickness;
                }

                return new Thickness();

            }
            set
            {
                if (GetThumbnail() != null)
                {
                    GetThumbnail().SelectionThickness = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the selection border color.
        /// </summary>
        [
        Category("ThumbnailObject Appearance"),
        Description("Gets or sets the thumbnail selection border color.")
        ]
        public SolidColorBrush SelectionBorderColor
        {
            get
            {
                if (GetThumbnail() != null)
                {
                    return GetThumbnail().SelectionBorderColor;
                }

                return null;

            }
            set
            {
                if (GetThumbnail() != null)
                {
                    GetThumbnail().SelectionBorderColor = value;
                }

            }
        }

        /// <summary>
        /// Gets or sets the border color.
        /// </summary>
        [
        Category("ThumbnailObject Appearance"),
        Description("Gets or sets the thumbnail border color.")
        ]
        public SolidColorBrush BorderColor
        {
            get
            {
                if (GetThumbnail() != null)
                {
                    return GetThumbnail().BorderColor;
                }

                return null;

            }
            set
            {
                if (GetThumbnail() != null)
                {
                    GetThumbnail().BorderColor = value;
                }

            }
        }

        /// <summary>
        /// Gets or sets the caption foreground.
        /// </summary>
        [
        Category("ThumbnailObject Appearance"),
        Description("Gets or sets the thumbnail caption foreground.")
        ]
        public SolidColorBrush CaptionForeground
        {
            get
            {
                if (GetThumbnail() != null)
                {
                    return GetThumbnail().CaptionForeground;
                }

                return null;

            }
            set
            {
                if (GetThumbnail() != null)
                {
                    GetThumbnail().CaptionForeground = value;
                }

            }
        }

        /// <summary>
        /// Gets or sets the your individual data.
        /// </summary>
        [
        DefaultValue(null),
        Category("ThumbnailObject"),
        Description("Get or sets the thumbnail tag value.")
        ]
        public Object Tag
        {
            // The value lives on the thumbnail. After SetThumbnail swaps thumbnails, the Tag read
            // here is the new thumbnail's Tag, not the one set earlier.
            get
            {
                if (GetThumbnail() != null)
                {
                    return GetThumbnail().Tag;
                }

                return null;

            }
            set
            {
                if (GetThumbnail() != null)
                {
                    GetThumbnail().Tag = value;
                }

            }
        }

        #endregion
        #region "Other Methods"

        /// <summary>
        /// Requires an attached thumbnail, because GetThumbnail() is dereferenced without a null
        /// check. For a location of (120, 40), the margin becomes left 120, top 40, right 0, bottom
        /// 0.
        /// </summary>
        internal void UpdateLocation()
        {
            Point pos = GetLocation();

            GetThumbnail().Margin = new Thickness(pos.X, pos.Y, 0, 0);
            // Also passes the same point to the thumbnail's own SetLocation, so the thumbnail is
            // told its position as well as being offset by the margin.
            GetThumbnail().SetLocation(GetLocation());
        }

        #endregion

        #endregion
    }
}
