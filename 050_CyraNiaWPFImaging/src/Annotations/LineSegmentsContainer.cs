using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using CyraNia.WPF.Imaging.Annotations.Objects;

namespace CyraNia.WPF.Imaging.Annotations
{
    /// <summary>
    /// The canvas a line-segments annotation draws in (missing from the first commit, written from
    /// its calls): one polyline through the annotation's segments at the zoom, closed into a
    /// filled polygon once the last segment ends at the first. A press selects it, a double click
    /// is reported, a drag moves every segment and its release reports the edit. The annotation
    /// calls its members by the short names of its build.
    /// </summary>
    internal sealed class LineSegmentsContainer : Canvas, IAnnotationVisual, IDisposable
    {
        private readonly Polyline line = new Polyline();
        private ICLineSegmentsAnnotation annotation;
        private av selected;
        private aq moved;
        private ar activated;
        private au edited;
        private double zoom = 1.0;
        private bool isProtected;
        private bool isMovable = true;
        private bool isClosed;
        private bool isEnabled;
        private bool isDragging;
        private Point dragPoint;
        private int rotation;

        internal delegate void av(object sender);
        internal delegate void aq(object sender, ICSize size, Point position);
        internal delegate void ar(object sender);
        internal delegate void au(object sender);
        internal enum at { Degrees0, Degrees90, Degrees180, Degrees270 }

        internal LineSegmentsContainer()
        {
            line.StrokeLineJoin = PenLineJoin.Round;
            line.Cursor = Cursors.SizeAll;
            line.MouseLeftButtonDown += OnMouseLeftButtonDown;
            line.MouseMove += OnMouseMove;
            line.MouseLeftButtonUp += OnMouseLeftButtonUp;
            Children.Add(line);
        }

        UIElement IAnnotationVisual.Root { get { return this; } }

        public bool IsContainerEnabled
        {
            get { return isEnabled; }
            set { isEnabled = value; }
        }

        #region The annotation's names

        internal void io(av handler) { selected += handler; }
        internal void ip(av handler) { selected -= handler; }
        internal void io(aq handler) { moved += handler; }
        internal void ip(aq handler) { moved -= handler; }
        internal void io(ar handler) { activated += handler; }
        internal void ip(ar handler) { activated -= handler; }
        internal void io(au handler) { edited += handler; }
        internal void ip(au handler) { edited -= handler; }

        /// <summary>The annotation whose segments are drawn.</summary>
        internal void io(ICLineSegmentsAnnotation value) { annotation = value; Draw(); }
        internal ICLineSegmentsAnnotation rw() { return annotation; }
        /// <summary>The element put on the page canvas.</summary>
        internal LineSegmentsContainer io() { return this; }
        internal void iq(bool value) { isProtected = value; }
        internal void io(string value) { ToolTip = string.IsNullOrEmpty(value) ? null : value; }
        internal void io(double value) { zoom = value > 0 ? value : 1.0; Draw(); }
        internal void ip(double value) { line.StrokeThickness = value * zoom; }
        internal void ip(SolidColorBrush value) { line.Stroke = value; }
        internal void io(SolidColorBrush value) { line.Tag = value; Draw(); }
        internal void io(at value) { rotation = (int)value; }
        internal void ip(bool value) { isMovable = value; }
        /// <summary>Whether the last segment closes the shape (then it is filled).</summary>
        internal void ir(bool value) { isClosed = value; Draw(); }
        /// <summary>A segment was added or changed.</summary>
        internal void ir(ICPathValues value) { Draw(); }
        /// <summary>A segment was removed.</summary>
        internal void ip(ICPathValues value) { Draw(); }
        /// <summary>The segment being drawn.</summary>
        internal void io(ICPathValues value) { Draw(); }

        #endregion

        private void Draw()
        {
            PointCollection points = new PointCollection();
            List<ICPathValues> segments = annotation == null ? null : annotation.lw();
            if (segments != null)
            {
                foreach (ICPathValues segment in segments)
                {
                    if (points.Count == 0)
                        points.Add(new Point(segment.X1 * zoom, segment.Y1 * zoom));
                    points.Add(new Point((segment.X1 + segment.X2) * zoom, (segment.Y1 + segment.Y2) * zoom));
                }
            }
            line.Points = points;
            line.Fill = isClosed ? line.Tag as Brush : null;
        }

        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount > 1)
            {
                if (activated != null) activated(this);
                return;
            }
            if (selected != null) selected(this);
            if (isEnabled && isMovable && !isProtected)
            {
                isDragging = true;
                dragPoint = e.GetPosition(this);
                line.CaptureMouse();
            }
            e.Handled = true;
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (!isDragging || annotation == null)
                return;
            Point point = e.GetPosition(this);
            double dx = (point.X - dragPoint.X) / zoom;
            double dy = (point.Y - dragPoint.Y) / zoom;
            dragPoint = point;
            foreach (ICPathValues segment in annotation.lw())
            {
                segment.X1 += dx;
                segment.Y1 += dy;
            }
            Draw();
            if (moved != null)
                moved(this, new ICSize(annotation.Width, annotation.Height), new Point(annotation.X + dx, annotation.Y + dy));
        }

        private void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (!isDragging)
                return;
            isDragging = false;
            line.ReleaseMouseCapture();
            if (edited != null) edited(this);
        }

        public void Dispose()
        {
            line.MouseLeftButtonDown -= OnMouseLeftButtonDown;
            line.MouseMove -= OnMouseMove;
            line.MouseLeftButtonUp -= OnMouseLeftButtonUp;
            selected = null;
            moved = null;
            activated = null;
            edited = null;
        }
    }
}
