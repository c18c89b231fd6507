using System.Linq;

namespace CyraNia.WPF.ImgThumbnails
{
    /// <summary>
    /// This is the display layout direction enum.
    /// Controlling the horizontal and vertical direction.
    /// Or Auto selecting by thumbnail layout control.
    /// </summary>
    public enum DisplayLayout
    {
        /// <summary>
        /// The direction is selected automatically by the thumbnail layout control.
        /// </summary>
        Auto = -1,

        /// <summary>
        /// This is vertical scrolling arrangement. 
        /// Like watching a waterfall, with vertical seeping down. 
        /// At this point, if the height can not maintain a constant
        /// level, would have to move, that is, stacking method, 
        /// the third thumbnail will appear in the second below.
        /// </summary>
        Vertical = 0,

        /// <summary>
        /// These are similar to the above movement direction of
        /// the first method. The difference is first add up a layer,
        /// and then add down. If there is only one, then adding down.
        /// If only two, although still stacked, however, that not
        /// stacking, Because in direction and Vertical Stacking that contrary. 
        /// Horizontal stacking shows from from left to right. 
        /// </summary>
        Horizontal = 1,

        /// <summary>
        /// In addition to stacking direction control, and have automatic 
        /// line breaks feature, that is, if the total width of two thumbnails 
        /// more than you browse the region width, so there will have 
        /// a line-feed to the third thumbnail. Horizontal direction control
        /// is similar, it can assign follow the limitation of the display area height, so
        /// the thumbnail will be forwarded to the next column to show when first column reach display limitation.
        /// </summary>
        Wrap = 2,
    }
}
