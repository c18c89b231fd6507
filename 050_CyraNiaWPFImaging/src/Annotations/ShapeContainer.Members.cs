using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CyraNia.WPF.Imaging.Annotations.Objects;

namespace CyraNia.WPF.Imaging.Annotations
{
    /// <summary>
    /// The names the freehand annotation gives the freehand container's members, joined to the
    /// members ShapeContainer.cs holds.
    /// </summary>
    internal sealed partial class ShapeContainer : IAnnotationVisual
    {
        private int rotation;

        UIElement IAnnotationVisual.Root { get { return this; } }

        bool IAnnotationVisual.IsContainerEnabled
        {
            get { return IsContainerEnabled; }
            set { IsContainerEnabled = value; }
        }

        // A press on a stroke starts editing, a double click, the strokes' selection change and the
        // release are reported.
        internal void SetContainerPreviewMouseLeftButtonDown(StartedEditingFreeDrawContainerCallBack handler) { AddPathEditingStartedHandler(handler); }
        internal void RemoveContainerPreviewMouseLeftButtonDown(StartedEditingFreeDrawContainerCallBack handler) { RemovePathEditingStartedHandler(handler); }
        internal void SetContainerModified(SelectedStateCallBack handler) { AddSelectedStateCallBackHandler(handler); }
        internal void RemoveContainerModified(SelectedStateCallBack handler) { RemoveSelectedStateCallBackHandler(handler); }
        internal void SetContainerPreviewMouseLeftButtonUp(PathResizedEventHandler handler) { AddPathResizedHandler(handler); }
        internal void RemoveContainerPreviewMouseLeftButtonUp(PathResizedEventHandler handler) { RemovePathResizedHandler(handler); }
        internal void SetContainerMouseLeftButtonDown(FreeDrawSelectionChangedEventHandler handler) { AddFreeDrawSelectionChangedHandler(handler); }
        internal void RemoveContainerMouseLeftButtonDown(FreeDrawSelectionChangedEventHandler handler) { RemoveFreeDrawSelectionChangedHandler(handler); }

        internal void SetContainerShapeObject(ICFreeDrawAnnotation value) { SetControlModel(value); }
        internal Canvas GetContainer() { return this; }
        internal void SetContainerIsProtected(bool value) { SetDrawingEnabled(!value); }
        internal void SetContainerToolTip(string value) { ToolTip = string.IsNullOrEmpty(value) ? null : value; }
        internal void SetContainerZoom(double value) { SetRealScale(value); }
        internal void SetContainerLineWidth(double value) { SetStrokeThickness(value); }
        internal void SetContainerFill(SolidColorBrush value) { SetStroke(value); }
        /// <summary>The annotation's quarter turn; kept with the container, the strokes are drawn as stored.</summary>
        internal void SetContainerRotationAngle(RotationAngles value) { rotation = (int)value; }
        internal void SetContainerAllowResizeAndChangePosition(bool value) { SetSelectionEnabled(value); }
        internal void SetIsModified(bool value) { SetNeedToRecalculatePath(value); }
        /// <summary>The strokes are drawn once the container is loaded.</summary>
        internal bool IsContainerCreated() { return IsInChangeState(); }
        internal void AddContainerShapePoint(ICPathValues value) { AddFreeDrawPointReceivedHandler(value); }
        internal void RefreshContainerShapePoints() { ClearContainerCanvas(); }
        /// <summary>Ends the stroke: later points start a new line.</summary>
        internal void EndDrawContainer() { AddNewPolyline(); }
        internal enum RotationAngles { Degrees0, Degrees90, Degrees180, Degrees270 }
    }
}
