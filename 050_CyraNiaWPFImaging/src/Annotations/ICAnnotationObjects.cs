using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace CyraNia.WPF.Imaging.Annotations
{
    /// <summary>
    /// The annotations of one page as ImgAnnotations shows them (missing from the first commit,
    /// written from its callers): the WPF annotation objects over the page's engine annotations
    /// (the source collection, CyraNia.Imaging.Annotations.ICAnnotationObjects, which the page keeps
    /// and the engine saves and burns). New annotations join the source as well; the collection
    /// draws its annotations on the editor's canvas and passes their events on to the control.
    /// </summary>
    public class ICAnnotationObjects
    {
        /// <summary>The z-order counter the line containers raise a clicked annotation with.</summary>
        internal static int GLOBAL_Z_INDEX;
        /// <summary>The z-order counter the freehand containers raise a pressed stroke with.</summary>
        internal static int objectPriority;

        private readonly List<ICAnnotationObject> items = new List<ICAnnotationObject>();
        private CyraNia.Imaging.Annotations.ICAnnotationObjects source = new CyraNia.Imaging.Annotations.ICAnnotationObjects();
        private int pageIndex;
        private bool isDirty;
        private DependencyObject owner;
        private Canvas canvas;
        private ProtectAnnotationsHandler protectAnnotations;
        private RedrawPageHandler redrawPage;
        private ProtectPageAnnotationsHandler protectPageAnnotations;
        private RefreshHandler refresh;

        internal delegate void ProtectAnnotationsHandler(bool isProtected);
        internal delegate void RedrawPageHandler(int pageIndex);
        internal delegate void ProtectPageAnnotationsHandler(int pageIndex, bool isProtected);
        internal delegate void RefreshHandler();

        /// <summary>Which annotations are drawn (ImgAnnotations.ObjectsType).</summary>
        public enum DrawAnnotationsType
        {
            All = 0,
            Annotation = 1,
            AnnotationZones = 2
        }

        /// <summary>Raised when one of the annotations is selected, moved or resized, double clicked or edited.</summary>
        internal event ICAnnotationObject.SelectedEventHandler AnnotationSelected;
        internal event ICAnnotationObject.LayoutChangedEventHandler AnnotationLayoutChanged;
        internal event ICAnnotationObject.SelectedEventHandler AnnotationDoubleClicked;
        internal event ICAnnotationObject.SelectedEventHandler AnnotationEdited;

        [Category("ICAnnotationObjects"), Description("Gets the annotation objects.")]
        public List<ICAnnotationObject> Items
        {
            get { return items; }
        }

        [Category("ICAnnotationObjects"), Description("Gets the number of annotation objects.")]
        public int Count
        {
            get { return items.Count; }
        }

        [Category("ICAnnotationObjects"), Description("Gets the page index.")]
        public int PageIndex
        {
            get { return pageIndex; }
        }

        [Category("ICAnnotationObjects"), Description("Gets or sets the annotations changed since they were last reported.")]
        public bool IsDirty
        {
            get { return isDirty; }
            set { isDirty = value; }
        }

        #region Source and owner

        internal void SetSource(CyraNia.Imaging.Annotations.ICAnnotationObjects value)
        {
            if (value != null)
                source = value;
        }

        internal void SetAnnotationObject(CyraNia.Imaging.Annotations.ICAnnotationObjects value)
        {
            SetSource(value);
        }

        internal CyraNia.Imaging.Annotations.ICAnnotationObjects GetSourceAnnotations()
        {
            return source;
        }

        internal void SetPageIndex(int value)
        {
            pageIndex = value;
        }

        /// <summary>The element the annotations are shown over (the editor's canvas).</summary>
        internal void SetOwner(DependencyObject value)
        {
            owner = value;
        }

        internal void AddToCanvas(UIElement value)
        {
            canvas = value as Canvas;
        }

        internal Canvas GetCanvas()
        {
            return canvas;
        }

        internal void SetHandler(ProtectAnnotationsHandler handler) { protectAnnotations = handler; }
        internal void SetHandler(RedrawPageHandler handler) { redrawPage = handler; }
        internal void SetHandler(ProtectPageAnnotationsHandler handler) { protectPageAnnotations = handler; }
        internal void SetHandler(RefreshHandler handler) { refresh = handler; }

        #endregion

        #region Items

        /// <summary>
        /// Takes an annotation already in the source (the cache being built from the source).
        /// </summary>
        internal void AddItem(ICAnnotationObject annotation)
        {
            annotation.SetOwner(this);
            items.Add(annotation);
            Join(annotation);
        }

        /// <summary>
        /// Adds a new annotation, to the source as well.
        /// </summary>
        public void Add(ICAnnotationObject annotation)
        {
            AddItem(annotation);
            if (!source.Contains(annotation.GetSource()))
                source.Add(annotation.GetSource());
            isDirty = true;
        }

        internal void AddAnnotationObject(ICAnnotationObject annotation)
        {
            Add(annotation);
        }

        internal void RemoveItemAt(int index)
        {
            Leave(items[index]);
            items.RemoveAt(index);
        }

        /// <summary>
        /// Removes the annotation, from the source as well; false when it is not one of these.
        /// </summary>
        internal bool DeleteAnnotationObject(ICAnnotationObject annotation)
        {
            if (!items.Remove(annotation))
                return false;
            Leave(annotation);
            source.Remove(annotation.GetSource());
            isDirty = true;
            return true;
        }

        /// <summary>The annotation with the unique identifier, or null.</summary>
        internal ICAnnotationObject Contains(string uid)
        {
            return items.Find(item => item.UID == uid);
        }

        #endregion

        #region Drawing

        /// <summary>
        /// Draws the annotations of the kind asked for on the canvas at the zoom; the others are taken off it.
        /// </summary>
        internal void Draw(Canvas target, double zoom, DrawAnnotationsType type)
        {
            canvas = target;
            foreach (ICAnnotationObject annotation in items)
            {
                if (IsDrawn(annotation, type))
                    annotation.Draw(target, zoom);
                else
                    annotation.Undraw(target);
            }
        }

        internal void RenderShapeIcAnnotations(Canvas target, double zoom, DrawAnnotationsType type)
        {
            Draw(target, zoom, type);
        }

        /// <summary>Takes one annotation off the canvas.</summary>
        internal void RenderShapeIcAnnotations(ICAnnotationObject annotation, Canvas target)
        {
            annotation.Undraw(target);
        }

        /// <summary>Takes every annotation off the canvas.</summary>
        internal void ClearShapeIcAnnotations(Canvas target)
        {
            foreach (ICAnnotationObject annotation in items)
                annotation.Undraw(target);
        }

        /// <summary>Takes every annotation off the canvas and removes them, from the source as well.</summary>
        internal void ClearAnnotationsObjects(Canvas target)
        {
            ClearShapeIcAnnotations(target);
            foreach (ICAnnotationObject annotation in items)
                Leave(annotation);
            items.Clear();
            source.Clear();
            isDirty = true;
        }

        private static bool IsDrawn(ICAnnotationObject annotation, DrawAnnotationsType type)
        {
            bool zone = annotation.AnnotationObjectType == AnnotationType.OCRZoneAnnotation || annotation.AnnotationObjectType == AnnotationType.BarcodeZoneAnnotation
                || annotation.AnnotationObjectType == AnnotationType.ZoomToZoneAnnotation;
            return type == DrawAnnotationsType.All || (type == DrawAnnotationsType.AnnotationZones) == zone;
        }

        /// <summary>
        /// Unselects every annotation; with update, their containers are updated at once.
        /// </summary>
        internal void DeselectAll(bool update)
        {
            foreach (ICAnnotationObject annotation in items)
            {
                annotation.SetSelected(false);
                if (update)
                    annotation.UpdateVisual();
            }
        }

        internal void ClearSelected(bool update) { DeselectAll(update); }
        internal void ResetSelectedAnnotation(bool update) { DeselectAll(update); }

        /// <summary>Asks the control to redraw the annotations.</summary>
        internal void Refresh()
        {
            if (refresh != null)
                refresh();
        }

        #endregion

        #region Changes

        internal bool HasChanges()
        {
            return isDirty || items.Exists(item => item.HasChanged());
        }

        internal void AcceptChanges()
        {
            foreach (ICAnnotationObject annotation in items)
                annotation.SetChangedState(false);
            isDirty = false;
        }

        #endregion

        #region The annotations' events

        /// <summary>
        /// Listens to the events of every annotation once (annotations may join Items directly).
        /// </summary>
        internal void Subscribe()
        {
            foreach (ICAnnotationObject annotation in items)
            {
                Leave(annotation);
                Join(annotation);
            }
        }

        private void Join(ICAnnotationObject annotation)
        {
            annotation.AnnotationObjectSelected += OnSelected;
            annotation.AnnotationObjectLayoutChanged += OnLayoutChanged;
            annotation.AnnotationObjectDoubleClicked += OnDoubleClicked;
            annotation.AnnotationObjectEdited += OnEdited;
        }

        private void Leave(ICAnnotationObject annotation)
        {
            annotation.AnnotationObjectSelected -= OnSelected;
            annotation.AnnotationObjectLayoutChanged -= OnLayoutChanged;
            annotation.AnnotationObjectDoubleClicked -= OnDoubleClicked;
            annotation.AnnotationObjectEdited -= OnEdited;
        }

        private void OnSelected(object sender)
        {
            foreach (ICAnnotationObject annotation in items)
                if (annotation != sender && annotation.IsSelected)
                    annotation.SetSelected(false);
            if (AnnotationSelected != null) AnnotationSelected(sender);
        }

        private void OnLayoutChanged(object sender, Point location, ICSize size)
        {
            if (AnnotationLayoutChanged != null) AnnotationLayoutChanged(sender, location, size);
        }

        private void OnDoubleClicked(object sender)
        {
            if (AnnotationDoubleClicked != null) AnnotationDoubleClicked(sender);
        }

        private void OnEdited(object sender)
        {
            isDirty = true;
            if (AnnotationEdited != null) AnnotationEdited(sender);
        }

        #endregion
    }
}
