using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace CyraNia.WPF.Imaging.Annotations
{
    /// <summary>
    /// The names the line and arrow annotation builds give the line container's members, joined to
    /// the members LineContainer.xaml.cs holds.
    /// </summary>
    internal sealed partial class LineContainer : IAnnotationVisual
    {
        UIElement IAnnotationVisual.Root { get { return this; } }

        bool IAnnotationVisual.IsContainerEnabled
        {
            get { return IsContainerEnabled; }
            set { IsContainerEnabled = value; }
        }

        // Arrow annotation: a click focuses the line, a move updates it, a double click and
        // putting the line in place are reported.
        internal event ICLineAnnotationFocusEvent ContainerSelected { add { AddFocusAnnotationDelegate(value); } remove { RemoveFocusAnnotationDelegate(value); } }
        internal event ICLineAnnotationUpdatedEvent ContainerBoundsChanged { add { AddUpdatedAnnotationDelegate(value); } remove { RemoveUpdatedAnnotationDelegate(value); } }
        internal event ICLineAnnotationRemovedEvent ContainerActivated { add { AddRemoveAnnotationDelegate(value); } remove { RemoveRemoveAnnotationDelegate(value); } }
        internal event ICLineAnnotationLocationSet ContainerDeactivated { add { AddSetLocationAnnotationDelegate(value); } remove { RemoveSetLocationAnnotationDelegate(value); } }

        internal Canvas Container { get { return this; } }

        /// <summary>An arrow draws the marker paths at its end point.</summary>
        internal bool IsArrow { get { return HandleEnabled; } set { HandleEnabled = value; } }

        /// <summary>Both pointers: the marker paths at the start point as well.</summary>
        internal bool ShowBothPointers { get { return BiskEnabled; } set { BiskEnabled = value; } }

        internal bool IsProtected { get { return !EnableAnnotationMove; } set { EnableAnnotationMove = !value; } }
        internal bool IsResizable { get { return EnableAnnotationMove; } set { EnableAnnotationMove = value; } }
        internal string ToolTip { get { return ToolTipText; } set { ToolTipText = value; } }

        /// <summary>The arrow build passes the zoom under this name.</summary>
        internal double ZIndex { get { return Zoom; } set { Zoom = value; } }

        /// <summary>The annotation's transformation carries the start point (the offset).</summary>
        internal Transform Transformation { set { Location = new Point(value.Value.OffsetX, value.Value.OffsetY); } }

        /// <summary>The signed offset from the start to the end point.</summary>
        internal ICSize Size { get { return Dimensions; } set { Dimensions = value; } }

        internal double LineWidth { get { return GetLineWidth(); } set { SetLineWidth(value); } }
        internal SolidColorBrush LineBrush { get { return GetLineColor(); } set { SetLineColor(value); } }
        internal LineDashStyle DashStyle { get { return (LineDashStyle)(int)Rotation; } set { Rotation = (RotationAngle)(int)value; } }
        internal void Refresh() { RefreshLocation(); }
        internal enum LineDashStyle { Degrees0, Degrees90, Degrees180, Degrees270 }

        // Line annotation.
        internal void AddSelectedEventHandler(ICLineAnnotationFocusEvent handler) { AddFocusAnnotationDelegate(handler); }
        internal void RemoveSelectedEventHandler(ICLineAnnotationFocusEvent handler) { RemoveFocusAnnotationDelegate(handler); }
        internal void AddEndPointChangedEventHandler(ICLineAnnotationUpdatedEvent handler) { AddUpdatedAnnotationDelegate(handler); }
        internal void RemoveEndPointChangedEventHandler(ICLineAnnotationUpdatedEvent handler) { RemoveUpdatedAnnotationDelegate(handler); }
        internal void AddStartPointChangedEventHandler(ICLineAnnotationRemovedEvent handler) { AddRemoveAnnotationDelegate(handler); }
        internal void RemoveStartPointChangedEventHandler(ICLineAnnotationRemovedEvent handler) { RemoveRemoveAnnotationDelegate(handler); }
        internal void AddUnSelectedEventHandler(ICLineAnnotationLocationSet handler) { AddSetLocationAnnotationDelegate(handler); }
        internal void RemoveUnSelectedEventHandler(ICLineAnnotationLocationSet handler) { RemoveSetLocationAnnotationDelegate(handler); }
        /// <summary>A plain line (no marker paths).</summary>
        internal void SetInitialState(bool value) { HandleEnabled = value; }
        internal Canvas AddMainContainer() { return this; }
        internal void AddIsProtected(bool value) { IsProtected = value; }
        internal void AddToolTipObject(string value) { ToolTipText = value; }
        internal void AddPointObject(double value) { Zoom = value; }
        internal void AddTransformObject(Transform value) { Transformation = value; }
        internal void AddSizeObject(ICSize value) { Dimensions = value; }
        internal void AddLineWidthObject(double value) { SetLineWidth(value); }
        internal void AddBrushColor(SolidColorBrush value) { SetLineColor(value); }
        internal void AddBehaviorObject(LineBehavior value) { Rotation = (RotationAngle)(int)value; }
        internal void AddEnableDisable(bool value) { IsResizable = value; }
        internal void RefreshObject() { RefreshLocation(); }
        internal enum LineBehavior { Degrees0, Degrees90, Degrees180, Degrees270 }
    }
}
