using System.Collections.Generic;
using System.Windows;

namespace CyraNia.WPF.Imaging.Annotations.Objects
{
    // The names ImgAnnotations and the containers give members of three annotations, joined to the
    // members their files hold.

    public partial class ICFreeDrawAnnotation
    {
        internal List<ICPathValues> GetFreeDrawPathValues() { return PathValues(); }
        internal void AddPoint(Point value) { AddFreeDrawPoint(value); }
        internal void EndStroke() { EndDrawing(); }

        /// <summary>
        /// No close icon is made for the strokes: nothing in the tree shows or handles one.
        /// </summary>
        internal void CreateCloseUIElement()
        {
        }
    }

    public partial class ICLineSegmentsAnnotation
    {
        internal ICPathValues CurrentSegment() { return sd(); }
        internal void AddPoint(Point start, Point offset) { lw(start, offset); }
        /// <summary>Keeps the segments drawn so far (and whether they close the shape).</summary>
        internal void CompleteLine() { sk(); }
    }

    public partial class ICStampAnnotation
    {
        /// <summary>Set, the next draw centres the stamp on its position.</summary>
        internal bool StampAlignment
        {
            get { return UpdateTextLocation(); }
            set { UpdateTextLocation(value); }
        }
    }
}
