using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;

namespace CyraNia.SL.Imaging.Annotations.Objects
{
    /// <summary>
    /// class represents the Hide annotation
    /// </summary>
    public class ICHideAnnotation : ICShapeAnnotation
    {
        /// <summary>
        /// Container that draws this annotation; it is replaced on every construction and stays
        /// null until the first visible construction.
        /// </summary>
        AnnotationContainer owner;

        internal override event ICAnnotationObject.ICAnnotationObject_LeftMouseHandler OnLeftMouseButtonDown;
        internal override event ICAnnotationObject.ICAnnotationObject_LeftMouseMoveHandler OnLeftMouseMove;
        internal override event ICAnnotationObject.ICAnnotationObject_OnLeftMouseHandler OnLeftMouseButtonUp;
        internal override event ICAnnotationObject.ICAnnotationObject_OnDoubleClickHandler OnDoubleClick;

        #region ICAnnotation Members

        /// <summary>
        /// Builds a new container from the current properties and adds it to dest. Each call
        /// replaces the previous container.
        /// </summary>
        internal override void FrameworkElementConstruction(Canvas dest, double scale, bool drawAsBitmapEffect)
        {
            // Hidden annotations are skipped, so any earlier container and its handlers are left
            // in place.
            if (!this.IsVisible) return;

            // Unhook the old container before replacing it so it stops forwarding mouse events to
            // this annotation. Otherwise a move on a stale visual would still update it.
            if (owner != null)
            {
                owner.OnLeftMouseDown -= new AnnotationContainer.AnnotationContainer_OnLeftMouse(this.OnOwner_LeftMouseButtonDown);
                owner.OnLeftMouseUp -= new AnnotationContainer.AnnotationContainer_OnLeftMouseUp(this.OnOwner_LeftMouseButtonUp);
                owner.OnLeftMouseMove -= new AnnotationContainer.AnnotationContainer_OnLeftMouseMove(this.OnOwner_LeftMouseMove);
                owner.OnDoubleClick -= new AnnotationContainer.AnnotationContainer_OnDoubleClick(this.OnOwner_DoubleClick);
                owner.Owner.Children.Clear();
                owner = null;
            }

            // Handlers are attached before BaseClassConstruction and the property setup, so the
            // new container is wired from the start.
            owner = new AnnotationContainer();
            owner.OnLeftMouseDown += new AnnotationContainer.AnnotationContainer_OnLeftMouse(this.OnOwner_LeftMouseButtonDown);
            owner.OnLeftMouseUp += new AnnotationContainer.AnnotationContainer_OnLeftMouseUp(this.OnOwner_LeftMouseButtonUp);
            owner.OnLeftMouseMove += new AnnotationContainer.AnnotationContainer_OnLeftMouseMove(this.OnOwner_LeftMouseMove);
            owner.OnDoubleClick += new AnnotationContainer.AnnotationContainer_OnDoubleClick(this.OnOwner_DoubleClick);


            this.BaseClassConstruction(owner);

            //visual parameters
            owner.IsProtected = this.IsProtected;
            owner.ToolTip = this.ToolTip;
            owner.IsSelected = this.IsSelected;

            //construct annotation
            owner.ImageScale = scale;
            owner.Size = new ICSize(this.Width, this.Height);
            owner.Location = GetPoint();
            owner.LineWidth = this.LineWidth;
            owner.LineBrush = new SolidColorBrush(this.LineColor);
            Color c = this.FillColor;
            // Alpha is forced to 255, so the box always hides the page beneath it whatever
            // transparency FillColor carries.
            c.A = (byte)255;
            owner.FillBrush = new SolidColorBrush(c);
            owner.Kind = (AnnotationContainer.ContainerKind)this.GetAnnotationKind();
            owner.ShowOwner = !this.ExcludeOwner;

            (owner.get()).Tag = this;

            //add visual shape to canvas
            if (!drawAsBitmapEffect) dest.Children.Add(owner.get());
            else dest.Children.Add(owner.getAsBitmapEffect());

            // Runs after the visual is on the canvas.
            UpdateAnnotationAppearance(true);
            return;
        }

        /// <summary>
        /// Pushes only size, location and tooltip to the existing container. Does nothing before
        /// the first construction.
        /// </summary>
        internal override void FrameworkElementRebuild()
        {

            if (this.owner != null)
            {
                owner.Size = new ICSize(this.Width, this.Height);
                owner.Location = GetPoint();
                owner.ToolTip = this.ToolTip;
                owner.rebuild();
            }
        }

        internal override void writeAttribute()
        {
        }

        #endregion

        private void OnOwner_LeftMouseButtonDown(AnnotationContainer sender)
        {
            // While selected, a press is neither forwarded nor switches pointer mode.
            if (this.IsSelected) return;

            SetPointerMode(true);
            if (OnLeftMouseButtonDown != null) OnLeftMouseButtonDown(this);
        }

        private void OnOwner_LeftMouseButtonUp(AnnotationContainer sender)
        {
            if (OnLeftMouseButtonUp != null) OnLeftMouseButtonUp(this);
        }

        private void OnOwner_DoubleClick(AnnotationContainer sender)
        {
            if (OnDoubleClick != null) OnDoubleClick(this);
        }

        private void OnOwner_LeftMouseMove(AnnotationContainer sender, ICSize s, Point d)
        {
            // The model takes the new location and size before listeners run, so they read the
            // updated values.
            this.SetPoint(d); this.Size = s;
            if (OnLeftMouseMove != null) OnLeftMouseMove(this, d, s);
        }
    }
}
