/*
 * Keeps a list of line segments for an annotation, stores them as text in the base Data property,
 * and draws them through a LineSegmentsContainer placed on a WPF Canvas. The render overload that
 * takes a Canvas and a zoom value builds the container on first use, filling the list from Data
 * when the list is empty. Later calls only refresh styling, unless Data has changed since the last
 * load, in which case it tears everything down and rebuilds. Edits come back through container
 * callbacks, which rewrite Data from the list, recompute whether the shape is closed and notify
 * registered handlers. Handler registration uses compare-and-swap loops on four delegate fields.
 */
namespace CyraNia.WPF.Imaging.Annotations.Objects
{
    using CyraNia.WPF.Utilities;
    using CyraNia.Utilities;
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    public partial class ICLineSegmentsAnnotation : ICShapeAnnotation
    {
        private ICPathValues currentSegment;
        private ICPathValues activeSegment;
        private LineSegmentsContainer container;
        /// <summary>
        /// Index of the segment last added or edited; teardown sets it to -1.
        /// </summary>
        private int currentIndex;
        /// <summary>
        /// Set by sh from sj. When true, the index-based edit method wraps neighbour updates around
        /// the ends of the list.
        /// </summary>
        private bool isClosed;
        private ICAnnotationObject.af selectedHandler;
        private ICAnnotationObject.ac movedHandler;
        private ICAnnotationObject.ad activatedHandler;
        private ICAnnotationObject.ae segmentsChangedHandler;
        /// <summary>
        /// Starts as an empty list, but the Canvas teardown overload sets it to null; the render
        /// path recreates it before use.
        /// </summary>
        private List<ICPathValues> segments = new List<ICPathValues>();
        /// <summary>
        /// Copy of Data as of the last load or edit. A mismatch with base.Data on the next render
        /// means Data was changed elsewhere, and that triggers a rebuild.
        /// </summary>
        private string loadedData = string.Empty;
        /// <summary>
        /// Zoom value stored by the render overload; it divides the closing tolerance in sj, so a
        /// higher zoom gives a tighter snap distance.
        /// </summary>
        private double zoomFactor = 1.0;

        public ICLineSegmentsAnnotation()
        {
            base.em(new CyraNia.Imaging.Annotations.Objects.ICLineSegmentsAnnotation());
            base.em(AnnotationType.LineSegmentsAnnotation);
        }

        internal List<ICPathValues> lw()
        {
            return this.segments;
        }

        internal ICPathValues sd()
        {
            return this.currentSegment;
        }

        internal void lw(ICPathValues e)
        {
            this.currentSegment = e;
        }

        internal int se()
        {
            return this.currentIndex;
        }

        internal void lw(int e)
        {
            this.currentIndex = e;
        }

        internal ICPathValues lx()
        {
            return this.activeSegment;
        }

        internal bool sf()
        {
            return this.isClosed;
        }

        internal void lw(bool e)
        {
            this.isClosed = e;
        }

        internal string sg()
        {
            return this.loadedData;
        }

        internal void lw(string e)
        {
            this.loadedData = e;
        }

        /// <summary>
        /// Adds the handler with a compare-and-swap loop. It combines the delegate with the field's
        /// current value and retries if the field changed between the read and the exchange, so a
        /// concurrent registration is not overwritten.
        /// </summary>
        internal override void __n790aa4d503cc920c6307c03e(ICAnnotationObject.af e)
        {
            ICAnnotationObject.af current;
            while (true)
            {
                current = this.selectedHandler;
                ICAnnotationObject.af objA = (ICAnnotationObject.af) Delegate.Combine(current, e);
                if (ReferenceEquals(Interlocked.CompareExchange<ICAnnotationObject.af>(ref this.selectedHandler, objA, current), current))
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Same loop as the add overloads but with Delegate.Remove; removing a delegate that is not
        /// in the list leaves the field's value as it was.
        /// </summary>
        internal override void __n85f3388168b68b68dccb372b(ICAnnotationObject.af e)
        {
            ICAnnotationObject.af current;
            while (true)
            {
                current = this.selectedHandler;
                ICAnnotationObject.af objA = (ICAnnotationObject.af) Delegate.Remove(current, e);
                if (ReferenceEquals(Interlocked.CompareExchange<ICAnnotationObject.af>(ref this.selectedHandler, objA, current), current))
                {
                    return;
                }
            }
        }

        internal override void __n790aa4d503cc920c6307c03e(ICAnnotationObject.ac e)
        {
            ICAnnotationObject.ac current;
            while (true)
            {
                current = this.movedHandler;
                ICAnnotationObject.ac objA = (ICAnnotationObject.ac) Delegate.Combine(current, e);
                if (ReferenceEquals(Interlocked.CompareExchange<ICAnnotationObject.ac>(ref this.movedHandler, objA, current), current))
                {
                    return;
                }
            }
        }

        internal override void __n85f3388168b68b68dccb372b(ICAnnotationObject.ac e)
        {
            ICAnnotationObject.ac current;
            while (true)
            {
                current = this.movedHandler;
                ICAnnotationObject.ac objA = (ICAnnotationObject.ac) Delegate.Remove(current, e);
                if (ReferenceEquals(Interlocked.CompareExchange<ICAnnotationObject.ac>(ref this.movedHandler, objA, current), current))
                {
                    return;
                }
            }
        }

        internal override void __n790aa4d503cc920c6307c03e(ICAnnotationObject.ad e)
        {
            ICAnnotationObject.ad current;
            while (true)
            {
                current = this.activatedHandler;
                ICAnnotationObject.ad objA = (ICAnnotationObject.ad) Delegate.Combine(current, e);
                if (ReferenceEquals(Interlocked.CompareExchange<ICAnnotationObject.ad>(ref this.activatedHandler, objA, current), current))
                {
                    return;
                }
            }
        }

        internal override void __n85f3388168b68b68dccb372b(ICAnnotationObject.ad e)
        {
            ICAnnotationObject.ad current;
            while (true)
            {
                current = this.activatedHandler;
                ICAnnotationObject.ad objA = (ICAnnotationObject.ad) Delegate.Remove(current, e);
                if (ReferenceEquals(Interlocked.CompareExchange<ICAnnotationObject.ad>(ref this.activatedHandler, objA, current), current))
                {
                    return;
                }
            }
        }

        internal override void __n790aa4d503cc920c6307c03e(ICAnnotationObject.ae e)
        {
            ICAnnotationObject.ae current;
            while (true)
            {
                current = this.segmentsChangedHandler;
                ICAnnotationObject.ae objA = (ICAnnotationObject.ae) Delegate.Combine(current, e);
                if (ReferenceEquals(Interlocked.CompareExchange<ICAnnotationObject.ae>(ref this.segmentsChangedHandler, objA, current), current))
                {
                    return;
                }
            }
        }

        internal override void __n85f3388168b68b68dccb372b(ICAnnotationObject.ae e)
        {
            ICAnnotationObject.ae current;
            while (true)
            {
                current = this.segmentsChangedHandler;
                ICAnnotationObject.ae objA = (ICAnnotationObject.ae) Delegate.Remove(current, e);
                if (ReferenceEquals(Interlocked.CompareExchange<ICAnnotationObject.ae>(ref this.segmentsChangedHandler, objA, current), current))
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Joins each segment's ToString output with the record separator built from 0x3d, then
        /// drops the trailing separator. Three segments give "a&lt;sep&gt;b&lt;sep&gt;c", and a
        /// null or empty list gives an empty string.
        /// </summary>
        private string SerializeSegments(List<ICPathValues> e)
        {
            string str = string.Empty;
            if (e != null)
            {
                foreach (ICPathValues values in e)
                {
                    str = str + values.ToString() + Convert.ToChar(0x3d);
                }
                if (str.Length > 0)
                {
                    str = str.Remove(str.Length - 1, 1);
                }
            }
            return str;
        }

        /// <summary>
        /// Splits on the record separator, then splits each record on the field separator built
        /// from 1. Records with exactly four fields become segments with X1, Y1, X2, Y2 in that
        /// order; empty records and any other field count are skipped. Null or empty input returns
        /// an empty list, never null.
        /// </summary>
        private List<ICPathValues> ParseSegments(string e)
        {
            List<ICPathValues> list = new List<ICPathValues>();
            if (!string.IsNullOrEmpty(e))
            {
                string[] strArray = e.Split(new char[] { Convert.ToChar(0x3d) });
                if (strArray.Length > 0)
                {
                    foreach (string str in strArray)
                    {
                        if (!string.IsNullOrEmpty(str))
                        {
                            string[] strArray2 = str.Split(new char[] { Convert.ToChar(1) });
                            if (strArray2.Length == 4)
                            {
                                ICPathValues item = new ICPathValues {
                                    X1 = strArray2[0].ToSafeInt(),
                                    Y1 = strArray2[1].ToSafeInt(),
                                    X2 = strArray2[2].ToSafeInt(),
                                    Y2 = strArray2[3].ToSafeInt()
                                };
                                list.Add(item);
                            }
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Caches the result of sj in the closed flag.
        /// </summary>
        internal void sh()
        {
            this.lw(this.sj());
        }

        /// <summary>
        /// Treats the shape as closed when there are more than two segments and the end of the last
        /// one, taken as (X1+X2, Y1+Y2), lies strictly within 5/zoomFactor of the first segment's
        /// start on both axes. Example: zoom 2 gives a tolerance of 2.5. A last segment with X1=100
        /// and X2=3 ends at x=103, and a first X1 of 101 accepts x in (98.5, 103.5), so x matches.
        /// </summary>
        internal bool sj()
        {
            if ((this.segments != null) && (this.segments.Count > 2))
            {
                ICPathValues values = this.segments[this.segments.Count - 1];
                ICPathValues values2 = this.segments[0];
                double num = 5.0 / this.zoomFactor;
                if ((((values.X1 + values.X2) > (values2.X1 - num)) && ((values.X1 + values.X2) < (values2.X1 + num))) && (((values.Y1 + values.Y2) > (values2.Y1 - num)) && ((values.Y1 + values.Y2) < (values2.Y1 + num))))
                {
                    return true;
                }
            }
            return false;
        }

        internal override void __n790aa4d503cc920c6307c03e(Canvas e, double x)
        {
            // Does nothing at all when the annotation is not visible.
            if (base.IsVisible)
            {
                this.zoomFactor = x;
                // Data differs from what the existing container was built from. Teardown leaves
                // container and segments null, which sends control into the build branch below.
                if ((this.loadedData != base.Data) && (this.container != null))
                {
                    this.__n790aa4d503cc920c6307c03e(e);
                }
                if (this.container == null)
                {
                    this.container = new LineSegmentsContainer();
                    this.container.io(new LineSegmentsContainer.av(this.OnContainerChanged));
                    this.container.io(new LineSegmentsContainer.aq(this.OnContainerChanged));
                    this.container.io(new LineSegmentsContainer.ar(this.OnContainerActivated));
                    this.container.io(new LineSegmentsContainer.au(this.OnSegmentsEdited));
                    // Handles a first build where Data changed but no container existed yet: the
                    // stale list is cleared so it is reparsed from Data.
                    if ((this.loadedData != base.Data) && (this.segments != null))
                    {
                        this.segments.Clear();
                    }
                    // A non-empty list that still matches Data is kept rather than reparsed, so
                    // segments added before the first render survive.
                    if ((this.segments == null) || (this.segments.Count == 0))
                    {
                        if (!string.IsNullOrEmpty(base.Data))
                        {
                            this.segments = this.ParseSegments(base.Data);
                        }
                        else if (this.segments == null)
                        {
                            this.segments = new List<ICPathValues>();
                        }
                    }
                    // Recording Data here is what lets later renders skip the rebuild until Data
                    // changes again.
                    this.loadedData = base.Data;
                    this.container.io(this);
                    base.__n790aa4d503cc920c6307c03e(this.container);
                    this.container.iq(base.IsProtected);
                    this.container.io(base.ToolTip);
                    this.container.IsContainerEnabled = base.IsSelected;
                    this.container.io(x);
                    this.container.ip(base.LineWidth);
                    Color lineColor = base.LineColor;
                    this.container.ip(new SolidColorBrush(lineColor));
                    Color fillColor = base.FillColor;
                    // The fill brush's alpha comes from FillTransparency, replacing the fill
                    // color's own alpha.
                    fillColor.A = base.FillTransparency;
                    this.container.io(new SolidColorBrush(fillColor));
                    this.container.io((LineSegmentsContainer.at) base.__nf452a52f192428ece66dab06());
                    this.container.ip(!base.__nbbb12196c029806a98d33338());
                    // The container's element is tagged with this annotation before it is added to
                    // the canvas.
                    this.container.io().Tag = this;
                    e.Children.Add(this.container.io());
                    this.__n85f3388168b68b68dccb372b(true);
                }
                else
                {
                    // The container already exists and Data is unchanged, so only style and state
                    // are refreshed.
                    this.__nb31477010b0f53e7214707bb();
                }
            }
        }

        /// <summary>
        /// Reapplies line width, line and fill brushes, zoom and tooltip to an existing container,
        /// and passes the closed state computed directly by sj rather than the cached field. If the
        /// condition read from rw holds and a moved handler is registered, it raises that handler
        /// with two values read from rw.
        /// </summary>
        internal override void __nb31477010b0f53e7214707bb()
        {
            if (this.container != null)
            {
                this.container.ip(base.LineWidth);
                Color lineColor = base.LineColor;
                this.container.ip(new SolidColorBrush(lineColor));
                Color fillColor = base.FillColor;
                fillColor.A = base.FillTransparency;
                this.container.io(new SolidColorBrush(fillColor));
                this.container.io(this.zoomFactor);
                this.container.io(base.ToolTip);
                this.container.ir(this.sj());
                if (this.container.rw().__n7dce6da32b7bd1e60fea1d0a() && (this.movedHandler != null))
                {
                    this.movedHandler(this, this.container.rw().__na883b9eff0a690fd6422a984(), this.container.rw().__ncc263ad953a43aa7d2342347());
                }
            }
        }

        /// <summary>
        /// Appends a segment built from the two points, makes it current at the last index, and
        /// passes it to the container if one exists. The list must be non-null, which holds except
        /// between teardown and the next render.
        /// </summary>
        internal void lw(Point e, Point x)
        {
            this.currentSegment = new ICPathValues(e.X, e.Y, x.X, x.Y);
            this.segments.Add(this.currentSegment);
            this.lw(this.segments.Count - 1);
            if (this.container != null)
            {
                this.container.ir(this.currentSegment);
            }
        }

        /// <summary>
        /// Writes the list into Data, then refreshes the closed flag; the edit and removal paths
        /// call this after changing the list.
        /// </summary>
        internal void sk()
        {
            this.Data = this.SerializeSegments(this.segments);
            this.sh();
        }

        /// <summary>
        /// Linear search comparing all four coordinates by value. It returns the index of the first
        /// match or -1, so among duplicate segments the earliest wins.
        /// </summary>
        internal int si(ICPathValues e)
        {
            int num = 0;
            foreach (ICPathValues current in this.segments)
            {
                if (((current.X1 == e.X1) && (current.X2 == e.X2)) && ((current.Y1 == e.Y1) && (current.Y2 == e.Y2)))
                {
                    return num;
                }
                num++;
            }
            return -1;
        }

        /// <summary>
        /// Replaces the segment at index e and realigns its neighbours. The previous segment gets
        /// fn with the offset from its start to the new start. The next segment gets fm with the
        /// new end (X1+X2, Y1+Y2), then fn with the offset to the segment after it. An index of -1,
        /// as si returns when nothing matches, is ignored.
        /// </summary>
        internal void lw(int e, ICPathValues x)
        {
            if (e != -1)
            {
                this.currentSegment = x;
                this.activeSegment = x;
                this.segments[e] = x;
                this.lw(e);
                // Example: with four segments in a closed shape and e=3, segment 2 is the previous
                // one. e then becomes 4, past the end, so segment 0 receives the end point. Then e
                // becomes 1, and segment 0 gets fn toward segment 1.
                if ((e - 1) > -1)
                {
                    this.segments[e - 1].fn(this.__nbbb12196c029806a98d33338(), this.zoomFactor, x.X1 - this.segments[e - 1].X1, x.Y1 - this.segments[e - 1].Y1);
                }
                else if (this.sf())
                {
                    int index = this.segments.Count - 1;
                    this.segments[index].fn(this.__nbbb12196c029806a98d33338(), this.zoomFactor, x.X1 - this.segments[index].X1, x.Y1 - this.segments[index].Y1);
                }
                e++;
                if (e < this.segments.Count)
                {
                    this.segments[e].fm(this.__nbbb12196c029806a98d33338(), this.zoomFactor, x.X1 + x.X2, x.Y1 + x.Y2);
                }
                else if (this.sf())
                {
                    e = 0;
                    this.segments[e].fm(this.__nbbb12196c029806a98d33338(), this.zoomFactor, x.X1 + x.X2, x.Y1 + x.Y2);
                }
                // After the wrap to 0 above, e becomes 1 here, so the wrapped segment 0 is aligned
                // toward segment 1.
                e++;
                if (e < this.segments.Count)
                {
                    this.segments[e - 1].fn(this.__nbbb12196c029806a98d33338(), this.zoomFactor, this.segments[e].X1 - this.segments[e - 1].X1, this.segments[e].Y1 - this.segments[e - 1].Y1);
                }
                else if (this.sf())
                {
                    e = 0;
                    int num2 = this.segments.Count - 1;
                    this.segments[num2].fn(this.__nbbb12196c029806a98d33338(), this.zoomFactor, this.segments[e].X1 - this.segments[num2].X1, this.segments[e].Y1 - this.segments[num2].Y1);
                }
            }
        }

        /// <summary>
        /// Removes the last segment after passing it to container.ip, then makes the new last
        /// segment current and active. It expects the container to exist whenever the list is
        /// non-empty. Data is rewritten even when nothing was removed, and if the list becomes
        /// empty, the current segment and index keep their old values.
        /// </summary>
        internal void ly()
        {
            if ((this.segments != null) && (this.segments.Count > 0))
            {
                ICPathValues item = this.segments[this.segments.Count - 1];
                this.container.ip(item);
                this.segments.Remove(item);
                if (this.segments.Count > 0)
                {
                    this.currentSegment = this.segments[this.segments.Count - 1];
                    this.lw(this.segments.Count - 1);
                    this.activeSegment = this.currentSegment;
                    this.container.io(this.currentSegment);
                }
            }
            this.sk();
        }

        internal override void __na586bda54b904d60cb025fbf()
        {
        }

        /// <summary>
        /// Unsubscribes the four callbacks with new delegates that compare equal to those added at
        /// build time. It then empties the container's element, removes it from the canvas and
        /// disposes the container. Finally it resets the fields, leaving segments null rather than
        /// empty.
        /// </summary>
        internal override void __n790aa4d503cc920c6307c03e(Canvas e)
        {
            if (this.container != null)
            {
                this.container.ip(new LineSegmentsContainer.av(this.OnContainerChanged));
                this.container.ip(new LineSegmentsContainer.aq(this.OnContainerChanged));
                this.container.ip(new LineSegmentsContainer.ar(this.OnContainerActivated));
                this.container.ip(new LineSegmentsContainer.au(this.OnSegmentsEdited));
                this.container.io().Children.Clear();
                e.Children.Remove(this.container.io());
                this.container.Dispose();
                this.container = null;
            }
            if (this.segments != null)
            {
                this.segments.Clear();
                this.segments = null;
            }
            this.currentSegment = null;
            this.lw(-1);
            this.activeSegment = null;
            this.loadedData = string.Empty;
            this.container = null;
            this.zoomFactor = 1.0;
            this.lw(false);
        }

        /// <summary>
        /// Registered for two container callbacks at build time; it calls en(true) before notifying
        /// the selected handler.
        /// </summary>
        private void OnContainerChanged(object e)
        {
            this.en(true);
            if (this.selectedHandler != null)
            {
                this.selectedHandler(this);
            }
        }

        private void OnContainerActivated(object e)
        {
            if (this.activatedHandler != null)
            {
                this.activatedHandler(this);
            }
        }

        /// <summary>
        /// Forwards the container's arguments to the moved handler in swapped order: the point
        /// first, then the size.
        /// </summary>
        private void OnContainerChanged(object e, ICSize x, Point y)
        {
            if (this.movedHandler != null)
            {
                this.movedHandler(this, y, x);
            }
        }

        /// <summary>
        /// Saves the edited list into Data and copies Data to loadedData at once, so the next
        /// render sees no outside change and keeps the current container instead of rebuilding.
        /// </summary>
        private void OnSegmentsEdited(object e)
        {
            this.sk();
            this.loadedData = base.Data;
            if (this.segmentsChangedHandler != null)
            {
                this.segmentsChangedHandler(this);
            }
        }
    }
}
