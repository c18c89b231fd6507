using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace CyraNia.SL.Imaging.Annotations.Objects
{
    /// <summary>
    /// Line note shown on the drawing canvas. Draw rebuilds its LineContainer from the current
    /// properties, and the container's callbacks are turned into this object's events.
    /// </summary>
    public class ICLineAnnotation : ICShapeAnnotation
    {
        #region Members

        private LineContainer _lineContainer = null;

        #endregion

        #region Events

        internal override event ICAnnotationObject.Selected OnSelected = null;
        internal override event ICAnnotationObject.Resized OnResized = null;
        internal override event ICAnnotationObject.Moved OnMoved = null;
        internal override event ICAnnotationObject.Hit OnHit = null;

        #endregion

        #region Methods

        private void _bIncrSelectCount(FrameworkElement e)
        {
            if(this.OnResized != null)
                this.OnResized(this);
        }

        #endregion

        #region Methods

        internal override void Draw(Canvas canvas, double nZoom, bool readOnly)
        {
            // An invisible note adds nothing to the canvas, and any container from an earlier Draw
            // is left as it was.
            if (!this.IsVisible)
                return;

            // Handlers come off the old container before it is dropped, so it cannot keep raising
            // events for this note. The new delegates compare equal to the ones subscribed,
            // because they share the same target and method.
            if (_lineContainer != null)
            {
                _lineContainer.Unsubscribe(new LineContainer.ClickHandler(_bIncrSelectCount));
                _lineContainer.Unsubscribe(new LineContainer.SelectHandler(_bIncrSelectCount));
                _lineContainer.Unsubscribe(new LineContainer.ResizeHandler(_bOnResized));
                _lineContainer.Unsubscribe(new LineContainer.HitHandler(_bOnHit));
                _lineContainer.GetContainer().Children.Clear();
                _lineContainer = null;
            }

            _lineContainer = new LineContainer();
            _lineContainer.SetAutoSize(false);
            _lineContainer.Subscribe(new LineContainer.ClickHandler(_bIncrSelectCount));
            _lineContainer.Subscribe(new LineContainer.SelectHandler(_bIncrSelectCount));
            _lineContainer.Subscribe(new LineContainer.ResizeHandler(_bOnResized));
            _lineContainer.Subscribe(new LineContainer.HitHandler(_bOnHit));
            this.SetContainer(_lineContainer);
            _lineContainer.SetProtected(this.IsProtected);
            _lineContainer.SetToolTip(this.ToolTip);
            _lineContainer.SetSelected(this.IsSelected);
            _lineContainer.SetZoom(nZoom);
            _lineContainer.SetLocation(this.GetLocation());
            _lineContainer.SetSize(new ICSize(this.Width, this.Height));
            _lineContainer.SetLineWidth(LineWidth);
            // Color is a struct, so changing the alpha here leaves LineColor untouched. With Fill
            // set, only the drawn line takes FillTransparency as its alpha.
            Color cLineColor = LineColor;
            if (Fill)
                cLineColor.A = FillTransparency;
            else
                FillColor = Colors.Transparent;
            _lineContainer.SetLineBrush(new SolidColorBrush(cLineColor));
            _lineContainer.SetLineStyle((LineContainer.LineStyle)GetLineStyle());
            _lineContainer.SetMovable(!this.IsLocked());

            // The Tag lets code that finds the element on the canvas get back to this note.
            _lineContainer.GetContainer().Tag = this;

            // Read-only mode adds the container's read-only element instead of the container
            // itself.
            if (!readOnly)
            {
                canvas.Children.Add(_lineContainer.GetContainer());
            }
            else
            {
                canvas.Children.Add( _lineContainer.GetReadOnlyElement());
            }

            this.IsVisible = true;
        }

        internal override void Update()
        {
            // Before the first Draw this does nothing. Zoom, colour and style change only on the
            // next Draw.
            if (_lineContainer != null)
            {
                _lineContainer.SetSize(new ICSize(this.Width, this.Height));
                _lineContainer.SetLocation(this.GetLocation());
                _lineContainer.SetToolTip(this.ToolTip);
                _lineContainer.Refresh();
            }
        }

        internal override void Detach()
        {
        }

        void _bOnSelected(object e)
        {
            SetSelectedBeforeResizeOrMoveOrPoint(true);
            if (this.OnSelected != null)
                this.OnSelected(this);
        }

        void _bOnResized(object e)
        {
            if (this.OnResized != null)
                this.OnResized(this);
        }

        void _bOnMoved(object e, ICSize eSize, Point ePoint)
        {
            // Location and size are stored before OnMoved fires, so listeners read the new values.
            SetLocation(ePoint);
            SetSize(eSize);
            if (this.OnMoved != null)
                this.OnMoved(this, ePoint, eSize);
        }

        void _bOnHit(object e)
        {
            if (this.OnHit != null)
                this.OnHit(this);
        }

        #endregion
    }
}
