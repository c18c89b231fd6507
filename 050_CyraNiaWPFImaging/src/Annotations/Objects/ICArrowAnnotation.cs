/*
 * Draws an arrow annotation on a WPF canvas by building a LineContainer from the annotation's
 * size, transformation, line style and colour, then relays the container's selection, activation,
 * deactivation and bounds events as annotation events. Render must run first, because
 * UpdateContainer does nothing while no container exists. ShowBothPointers is kept in the shared
 * Properties store and reaches the container only when Render builds it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;

namespace CyraNia.WPF.Imaging.Annotations.Objects {
    /// <summary>
    ///  Represents an Arrow annotation.
    /// </summary>
    public class ICArrowAnnotation : ICShapeAnnotation {

        #region private fields
        /// <summary>
        /// Key under which ShowBothPointers is stored in Properties; the getter casts the stored
        /// value to Boolean.
        /// </summary>
        private const string ShowBothPointersKey = "ShowBothPointers";

        /// <summary>
        /// Null until the first visible Render. Each Render replaces it, so only the newest
        /// container raises events into this annotation.
        /// </summary>
        private LineContainer lineContainer = null;
        #endregion

        #region properties
        /// <summary>
        /// Get or sets the arrow has both pointers or not.
        /// </summary>
        [Category("ICArrowAnnotation")]
        [Description("Get or sets the arrow has both pointers or not.")]
        public Boolean ShowBothPointers {
            get { return (Boolean)Properties[ShowBothPointersKey]; }
            set {
                // Marks the annotation modified only once it has been rendered and only when the
                // new value differs from the stored one. Repeating a value, or setting any value
                // before rendering, leaves IsModified untouched.
                if (IsRendered && !value.Equals(Properties[ShowBothPointersKey])) {
                    IsModified = true;
                }
                Properties[ShowBothPointersKey] = value;
            }
        }
        #endregion

        #region events
        internal override event ICAnnotationObject.SelectedEventHandler AnnotationSelected;

        internal override event ICAnnotationObject.BoundsChangedEventHandler AnnotationBoundsChanged;

        internal override event ICAnnotationObject.ActivatedEventHandler AnnotationActivated;

        internal override event ICAnnotationObject.DeactivatedEventHandler AnnotationDeactivated;
        #endregion

        #region internal methods
        internal override void Render(Canvas cnvParent, double zIndex) {
            // A hidden annotation is not drawn, and any container from an earlier Render is left
            // as it was.
            if (!IsVisible) return;

            // Unsubscribing before dropping the old container stops it from still raising events
            // into this annotation.
            if (lineContainer != null) {
                lineContainer.ContainerSelected -= OnContainerSelected;
                lineContainer.ContainerBoundsChanged -= OnContainerBoundsChanged;
                lineContainer.ContainerActivated -= OnContainerActivated;
                lineContainer.ContainerDeactivated -= OnContainerDeactivated;
                lineContainer.Container.Children.Clear();
                lineContainer = null;
            }

            lineContainer = new LineContainer();

            lineContainer.IsArrow = true;
            lineContainer.ContainerSelected += OnContainerSelected;
            lineContainer.ContainerBoundsChanged += OnContainerBoundsChanged;
            lineContainer.ContainerActivated += OnContainerActivated;
            lineContainer.ContainerDeactivated += OnContainerDeactivated;
            RegisterContainer(lineContainer);
            lineContainer.IsProtected = IsProtected;

            lineContainer.ToolTip = ToolTip;
            lineContainer.IsContainerEnabled = IsSelected;
            lineContainer.ZIndex = zIndex;
            lineContainer.Transformation = Transformation;
            lineContainer.Size = new ICSize(Width, Height);
            lineContainer.LineWidth = LineWidth;
            // Color is a struct, so changing its alpha alters only this local copy and not
            // LineColor. With Fill set, a FillTransparency of 128 gives a half-transparent line
            // brush.
            Color c = LineColor;
            if (Fill) {
                c.A = FillTransparency;
            }
            lineContainer.LineBrush = new SolidColorBrush(c);
            // The cast goes through int, so the two dash-style enums are matched by numeric value
            // rather than by name.
            lineContainer.DashStyle = (LineContainer.LineDashStyle)(int)LineDashStyle;
            lineContainer.IsResizable = !IsReadOnly;
            lineContainer.Container.Tag = this;
            lineContainer.ShowBothPointers = ShowBothPointers;

            cnvParent.Children.Add(lineContainer.Container);
            IsRendered = true;
        }

        internal override void UpdateContainer() {
            if (lineContainer == null) return;

            // Only size, transformation and tooltip are pushed here. Colour, width, dash style and
            // ShowBothPointers change only on a new Render.
            lineContainer.Size = new ICSize(this.Width, Height);
            lineContainer.Transformation = Transformation;
            lineContainer.ToolTip = ToolTip;
            lineContainer.Refresh();
        }

        internal override void ReleaseContainer() {
        }

        internal override void Render(Canvas cnvParent) {
        }
        #endregion

        #region events handling
        private void OnContainerSelected(object sender) {
            // Selection is recorded on the annotation before subscribers are notified.
            SetSelected(true);
            if (AnnotationSelected != null) {
                AnnotationSelected(this);
            }
        }

        private void OnContainerActivated(object sender) {
            if (AnnotationActivated != null) {
                AnnotationActivated(this);
            }
        }

        private void OnContainerBoundsChanged(object sender, ICSize size, Point location) {
            // Location is stored before size, and subscribers receive the location first and then
            // the size.
            SetLocation(location);
            SetSize(size);
            if (AnnotationBoundsChanged != null) {
                AnnotationBoundsChanged(this, location, size);
            }
        }

        private void OnContainerDeactivated(object sender) {
            if (AnnotationDeactivated != null) {
                AnnotationDeactivated(this);
            }
        }
        #endregion
    }
}
