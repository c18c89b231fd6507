using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace CyraNia.WPF.Imaging.Annotations
{
    /// <summary>
    /// The base of the WPF annotation objects (missing from the first commit, written from its
    /// subclasses and ImgAnnotations). An annotation is a view of an engine annotation
    /// (CyraNia.Imaging.Annotations, its "source"): position, size and the common settings are the
    /// source's, the others stand in a property bag that writes through to the source where it has
    /// a property of that name.
    ///
    /// The subclass files come from builds that named the base's members differently. Each draws
    /// in four steps (draw on a canvas at a zoom, update the drawn container, release, remove) and
    /// raises four events (selected; moved or resized, with the new location and size; double
    /// clicked; edit finished), each build under its own names. The base declares every name a
    /// subclass overrides or calls and joins them onto one: Draw, UpdateVisual, Release and Undraw
    /// run whichever of the step names a subclass overrides (the others are empty here), and the
    /// four events of every build are raised again as AnnotationObjectSelected,
    /// AnnotationObjectLayoutChanged, AnnotationObjectDoubleClicked and AnnotationObjectEdited.
    /// </summary>
    public abstract partial class ICAnnotationObject
    {
        private CyraNia.Imaging.Annotations.ICAnnotationObject m_Source;
        private readonly AnnotationProperties m_Properties;
        private ICAnnotationObjects m_Owner;
        private AnnotationType m_AnnotationType;
        private object m_Container;
        private bool m_IsSelected;
        private bool m_IsChanged;
        private bool m_IsRendered;
        private bool m_DrawAnnotation = true;

        protected ICAnnotationObject()
        {
            m_Properties = new AnnotationProperties(this);
            Type sourceType = typeof(CyraNia.Imaging.Annotations.ICAnnotationObject).Assembly.GetType("CyraNia.Imaging.Annotations.Objects." + GetType().Name);
            if (sourceType != null && !sourceType.IsAbstract)
                m_Source = (CyraNia.Imaging.Annotations.ICAnnotationObject)Activator.CreateInstance(sourceType);
            AnnotationType type;
            if (Enum.TryParse(GetType().Name.Substring(2), out type))
                m_AnnotationType = type;
            SyncSourceType();
            JoinEvents();
        }

        #region The joined steps and events

        internal delegate void SelectedEventHandler(object sender);
        internal delegate void LayoutChangedEventHandler(object sender, Point location, ICSize size);

        /// <summary>Raised when the annotation's container is selected.</summary>
        internal event SelectedEventHandler AnnotationObjectSelected;
        /// <summary>Raised when the annotation was moved or resized.</summary>
        internal event LayoutChangedEventHandler AnnotationObjectLayoutChanged;
        /// <summary>Raised when the annotation's container is double clicked.</summary>
        internal event SelectedEventHandler AnnotationObjectDoubleClicked;
        /// <summary>Raised when an edit of the annotation (move, resize, text, path) is finished.</summary>
        internal event SelectedEventHandler AnnotationObjectEdited;

        private void RaiseSelected(object sender)
        {
            if (AnnotationObjectSelected != null) AnnotationObjectSelected(this);
        }

        private void RaiseLayoutChanged(object sender, Point location, ICSize size)
        {
            if (AnnotationObjectLayoutChanged != null) AnnotationObjectLayoutChanged(this, location, size);
        }

        private void RaiseDoubleClicked(object sender)
        {
            if (AnnotationObjectDoubleClicked != null) AnnotationObjectDoubleClicked(this);
        }

        private void RaiseEdited(object sender)
        {
            m_IsChanged = true;
            if (AnnotationObjectEdited != null) AnnotationObjectEdited(this);
        }

        /// <summary>
        /// Listens once to the events under every build's names; a subclass raises only its own.
        /// </summary>
        private void JoinEvents()
        {
            Selected += RaiseSelected;
            SelectionChanged += RaiseSelected;
            AnnotationSelected += RaiseSelected;
            callSelectedEvent += RaiseSelected;
            Activated += RaiseSelected;
            MouseLeftButtonDown += RaiseSelected;
            AnnotationMouseDown += RaiseSelected;
            ZoomChanged += RaiseSelected;
            __n790aa4d503cc920c6307c03e(new af(RaiseSelected));
            __n790aa4d503cc920c6307c03e(new AnnotationSelectedEventHandler(RaiseSelected));

            SizeChanged += RaiseLayoutChanged;
            AnnotationMoved += RaiseLayoutChanged;
            AnnotationBoundsChanged += RaiseLayoutChanged;
            callLocationChangedEvent += RaiseLayoutChanged;
            Resized += RaiseLayoutChanged;
            AnnotationMouseUp += RaiseLayoutChanged;
            PointChanged += RaiseLayoutChanged;
            __n790aa4d503cc920c6307c03e(new ac(RaiseLayoutChanged));
            __n790aa4d503cc920c6307c03e(new AnnotationMovedEventHandler(RaiseLayoutChanged));

            Moved += RaiseDoubleClicked;
            TextAnnotationEditStarted += RaiseDoubleClicked;
            AnnotationActivated += RaiseDoubleClicked;
            callMouseDownEvent += RaiseDoubleClicked;
            PositionChanged += RaiseDoubleClicked;
            MouseMoveToBounds += RaiseDoubleClicked;
            AnimationRequested += RaiseDoubleClicked;
            __n790aa4d503cc920c6307c03e(new ad(RaiseDoubleClicked));
            __n790aa4d503cc920c6307c03e(new AnnotationUnselectedEventHandler(RaiseDoubleClicked));

            Deleted += RaiseEdited;
            TextAnnotationEditFinished += RaiseEdited;
            AnnotationDeactivated += RaiseEdited;
            callUnSelectedEvent += RaiseEdited;
            Rotated += RaiseEdited;
            Modified += RaiseEdited;
            AnnotationMouseLeave += RaiseEdited;
            StopAnimationsRequested += RaiseEdited;
            __n790aa4d503cc920c6307c03e(new ae(RaiseEdited));
            __n790aa4d503cc920c6307c03e(new AnnotationEventHandler(RaiseEdited));
        }

        /// <summary>
        /// Draws the annotation on the canvas at the zoom, replacing the container drawn before.
        /// </summary>
        internal void Draw(Canvas canvas, double zoom)
        {
            UIElement previous = GetRoot();
            RemoveRoot();
            if (!m_DrawAnnotation)
                return;
            Render(canvas, zoom);
            __n790aa4d503cc920c6307c03e(canvas, zoom);
            AddVisual(canvas, zoom);
            NewAnnotationObject(canvas, zoom);
            DrawObject(canvas, zoom);
            // A subclass that keeps its container only updates it; it goes back on the canvas.
            UIElement current = GetRoot();
            if (current != null && current == previous && VisualTreeHelper.GetParent(current) == null)
                canvas.Children.Add(current);
        }

        /// <summary>
        /// Updates the drawn container from the annotation's size, position and tooltip.
        /// </summary>
        internal void UpdateVisual()
        {
            UpdateContainer();
            __nb31477010b0f53e7214707bb();
            RefreshShapeAnnotation();
            RefreshAnnotationObject();
            UpdateAnnotation();
            Refresh();
        }

        /// <summary>
        /// Takes the settings the annotation keeps apart from its source (the fonts) from the source again.
        /// </summary>
        internal void Release()
        {
            ReleaseContainer();
            ReleaseResources();
            __na586bda54b904d60cb025fbf();
            CopyZoom();
            UpdateAnnotationObject();
            FlattenAnnotation();
            UpdateFont();
        }

        /// <summary>
        /// Takes the drawn annotation off the canvas.
        /// </summary>
        internal void Undraw(Canvas canvas)
        {
            Render(canvas);
            RemoveFrom(canvas);
            __n790aa4d503cc920c6307c03e(canvas);
            RemoveVisual(canvas);
            DisposeAnnotationObject(canvas);
            RemoveAnnotation(canvas);
            DrawObject(canvas);
            RemoveRoot();
        }

        private void RemoveRoot()
        {
            UIElement root = GetRoot();
            Panel parent = root == null ? null : VisualTreeHelper.GetParent(root) as Panel;
            if (parent != null)
                parent.Children.Remove(root);
        }

        internal UIElement GetRoot()
        {
            IAnnotationVisual visual = m_Container as IAnnotationVisual;
            return visual == null ? null : visual.Root;
        }

        /// <summary>
        /// Keeps the container a subclass drew, for selection and removal.
        /// </summary>
        internal void SetContainer(object container)
        {
            m_Container = container;
        }

        // The drawing steps under each build's names.
        internal virtual void Render(Canvas canvas, double zoom) { }
        internal virtual void __n790aa4d503cc920c6307c03e(Canvas canvas, double zoom) { }
        internal virtual void AddVisual(Canvas canvas, double zoom) { }
        internal virtual void NewAnnotationObject(Canvas canvas, double zoom) { }
        internal virtual void DrawObject(Canvas canvas, double zoom) { }

        internal virtual void UpdateContainer() { }
        internal virtual void __nb31477010b0f53e7214707bb() { }
        internal virtual void RefreshShapeAnnotation() { }
        internal virtual void RefreshAnnotationObject() { }
        internal virtual void UpdateAnnotation() { }
        internal virtual void Refresh() { }

        internal virtual void ReleaseContainer() { }
        internal virtual void ReleaseResources() { }
        internal virtual void __na586bda54b904d60cb025fbf() { }
        internal virtual void CopyZoom() { }
        internal virtual void UpdateAnnotationObject() { }
        internal virtual void FlattenAnnotation() { }
        internal virtual void UpdateFont() { }

        internal virtual void Render(Canvas canvas) { }
        internal virtual void RemoveFrom(Canvas canvas) { }
        /// <summary>
        /// The remove step of one build; called on the base with the build's own container (a
        /// canvas too) it keeps that container, as the other builds' names do.
        /// </summary>
        internal virtual void __n790aa4d503cc920c6307c03e(Canvas canvas)
        {
            if (canvas is IAnnotationVisual)
                SetContainer(canvas);
        }
        internal virtual void RemoveVisual(Canvas canvas) { }
        internal virtual void DisposeAnnotationObject(Canvas canvas) { }
        internal virtual void RemoveAnnotation(Canvas canvas) { }
        internal virtual void DrawObject(Canvas canvas) { }

        // The four events under each build's names (delegate types as the builds name them).
        internal delegate void af(object sender);
        internal delegate void ac(object sender, Point location, ICSize size);
        internal delegate void ad(object sender);
        internal delegate void ae(object sender);
        internal delegate void BoundsChangedEventHandler(object sender, Point location, ICSize size);
        internal delegate void ActivatedEventHandler(object sender);
        internal delegate void DeactivatedEventHandler(object sender);
        internal delegate void LocationSizeChangedEventHandler(object sender, Point location, ICSize size);
        internal delegate void MouseDownEventHandler(object sender);
        internal delegate void UnSelectedEventHandler(object sender);
        internal delegate void ResizedEventHandler(object sender, Point location, ICSize size);
        internal delegate void MovedEventHandler(object sender);
        internal delegate void RotatedEventHandler(object sender);
        internal delegate void MouseLeftButtonDownEventHandler(object sender);
        internal delegate void PositionChangedEventHandler(object sender);
        internal delegate void SizeChangedEventHandler(object sender, Point location, ICSize size);
        internal delegate void ModifiedEventHandler(object sender);
        internal delegate void AnnotationMouseDownEventHandler(object sender);
        internal delegate void AnnotationMouseUpEventHandler(object sender, Point location, ICSize size);
        internal delegate void MouseMoveToBoundsEventHandler(object sender);
        internal delegate void AnnotationMouseLeaveEventHandler(object sender);
        internal delegate void ZoomChangedEventHandler(object sender);
        internal delegate void PointChangedEventHandler(object sender, Point location, ICSize size);
        internal delegate void AnimationRequestedEventHandler(object sender);
        internal delegate void StopAnimationsRequestedEventHandler(object sender);
        internal delegate void AnnotationSelectedEventHandler(object sender);
        internal delegate void AnnotationMovedEventHandler(object sender, Point location, ICSize size);
        internal delegate void AnnotationUnselectedEventHandler(object sender);
        internal delegate void AnnotationEventHandler(object sender);

        internal virtual event af Selected;
        internal virtual event af SelectionChanged;
        internal virtual event SelectedEventHandler AnnotationSelected;
        internal virtual event SelectedEventHandler callSelectedEvent;
        internal virtual event ActivatedEventHandler Activated;
        internal virtual event MouseLeftButtonDownEventHandler MouseLeftButtonDown;
        internal virtual event AnnotationMouseDownEventHandler AnnotationMouseDown;
        internal virtual event ZoomChangedEventHandler ZoomChanged;

        internal virtual event SizeChangedEventHandler SizeChanged;
        internal virtual event ac AnnotationMoved;
        internal virtual event BoundsChangedEventHandler AnnotationBoundsChanged;
        internal virtual event LocationSizeChangedEventHandler callLocationChangedEvent;
        internal virtual event ResizedEventHandler Resized;
        internal virtual event AnnotationMouseUpEventHandler AnnotationMouseUp;
        internal virtual event PointChangedEventHandler PointChanged;

        internal virtual event MovedEventHandler Moved;
        internal virtual event ad TextAnnotationEditStarted;
        internal virtual event ActivatedEventHandler AnnotationActivated;
        internal virtual event MouseDownEventHandler callMouseDownEvent;
        internal virtual event PositionChangedEventHandler PositionChanged;
        internal virtual event MouseMoveToBoundsEventHandler MouseMoveToBounds;
        internal virtual event AnimationRequestedEventHandler AnimationRequested;

        internal virtual event ae Deleted;
        internal virtual event ae TextAnnotationEditFinished;
        internal virtual event DeactivatedEventHandler AnnotationDeactivated;
        internal virtual event UnSelectedEventHandler callUnSelectedEvent;
        internal virtual event RotatedEventHandler Rotated;
        internal virtual event ModifiedEventHandler Modified;
        internal virtual event AnnotationMouseLeaveEventHandler AnnotationMouseLeave;
        internal virtual event StopAnimationsRequestedEventHandler StopAnimationsRequested;

        // The builds whose events are add and remove methods (the base keeps none of its own).
        internal virtual void __n790aa4d503cc920c6307c03e(af handler) { }
        internal virtual void __n85f3388168b68b68dccb372b(af handler) { }
        internal virtual void __n790aa4d503cc920c6307c03e(ac handler) { }
        internal virtual void __n85f3388168b68b68dccb372b(ac handler) { }
        internal virtual void __n790aa4d503cc920c6307c03e(ad handler) { }
        internal virtual void __n85f3388168b68b68dccb372b(ad handler) { }
        internal virtual void __n790aa4d503cc920c6307c03e(ae handler) { }
        internal virtual void __n85f3388168b68b68dccb372b(ae handler) { }
        internal virtual void __n790aa4d503cc920c6307c03e(AnnotationSelectedEventHandler handler) { }
        internal virtual void __n85f3388168b68b68dccb372b(AnnotationSelectedEventHandler handler) { }
        internal virtual void __n790aa4d503cc920c6307c03e(AnnotationMovedEventHandler handler) { }
        internal virtual void __n85f3388168b68b68dccb372b(AnnotationMovedEventHandler handler) { }
        internal virtual void __n790aa4d503cc920c6307c03e(AnnotationUnselectedEventHandler handler) { }
        internal virtual void __n85f3388168b68b68dccb372b(AnnotationUnselectedEventHandler handler) { }
        internal virtual void __n790aa4d503cc920c6307c03e(AnnotationEventHandler handler) { }
        internal virtual void __n85f3388168b68b68dccb372b(AnnotationEventHandler handler) { }

        #endregion
    }

    /// <summary>
    /// What the base keeps of a container a subclass drew: its element on the canvas and the
    /// selection switch of its handles.
    /// </summary>
    internal interface IAnnotationVisual
    {
        UIElement Root { get; }
        bool IsContainerEnabled { get; set; }
    }
}
