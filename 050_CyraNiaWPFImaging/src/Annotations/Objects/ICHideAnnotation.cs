/*
 * Shows a rectangle on a WPF Canvas filled with FillColor made fully opaque, using an
 * AnnotationContainer sized and placed from the annotation's Width, Height and position. AddVisual
 * unhooks and drops any earlier container and builds a new one on each call.
 * RefreshShapeAnnotation updates size, position and tooltip on the current container. Container
 * callbacks feed back into this object, which stores the new position and size and relays each
 * callback through its own MouseLeftButtonDown, PositionChanged, SizeChanged and Modified events.
 */
using CyraNia.Imaging.Annotations;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace CyraNia.WPF.Imaging.Annotations.Objects
{
    public class ICHideAnnotation : ICShapeAnnotation
    {

        #region Private Members

        /// <summary>
        /// Current visual; it is replaced on every visible AddVisual and is null before the first
        /// one.
        /// </summary>
        private AnnotationContainer _annotationContainer;

        /// <summary>
        /// Backing stores for the overridden events below; only the container handlers at the end
        /// of the class raise them.
        /// </summary>
        private event ICAnnotationObject.MouseLeftButtonDownEventHandler _MouseLeftButtonDown;

        private event ICAnnotationObject.PositionChangedEventHandler _PositionChanged;

        private event ICAnnotationObject.SizeChangedEventHandler _SizeChanged;

        private event ICAnnotationObject.ModifiedEventHandler _Modified;

        #endregion

        #region Internal Methods

        /// <summary>
        /// The accessors only add to or remove from the private backing event.
        /// </summary>
        internal override event ICAnnotationObject.MouseLeftButtonDownEventHandler MouseLeftButtonDown
        {

            add
            {
                _MouseLeftButtonDown += value;
            }

            remove
            {
                _MouseLeftButtonDown -= value;
            }
        }

        internal override event ICAnnotationObject.PositionChangedEventHandler PositionChanged
        {

            add
            {
                _PositionChanged += value;
            }

            remove
            {
                _PositionChanged -= value;
            }
        }

        internal override event ICAnnotationObject.SizeChangedEventHandler SizeChanged
        {

            add
            {
                _SizeChanged += value;
            }

            remove
            {
                _SizeChanged -= value;
            }
        }

        internal override event ICAnnotationObject.ModifiedEventHandler Modified
        {

            add
            {
                _Modified += value;
            }

            remove
            {
                _Modified -= value;
            }
        }

        /// <summary>
        /// Hidden annotations add nothing. An earlier container has its four handlers removed and
        /// its canvas children cleared before a fresh one is built, so repeated calls do not leave
        /// old handlers attached to this object.
        /// </summary>
        internal override void AddVisual(Canvas e, double zoom)
        {

            if (!IsVisible)
            {
                return;
            }

            if (_annotationContainer != null)
            {
                _annotationContainer.RemoveContainerSizeChanged(ContainerSizeChanged);
                _annotationContainer.RemoveContainerPositionChanged(ContainerMouseLeftButtonDown);
                _annotationContainer.RemoveContainerPreviewMouseLeftButtonDown(ContainerPreviewMouseLeftButtonDown);
                _annotationContainer.RemoveContainerModified(ContainerModified);
                _annotationContainer.GetContainerCanvas().Children.Clear();
                _annotationContainer = null;
            }

            _annotationContainer = new AnnotationContainer();
            _annotationContainer.SetContainerSizeChanged(ContainerSizeChanged);
            // The position-changed callback is wired to the handler named
            // ContainerMouseLeftButtonDown, which raises PositionChanged.
            _annotationContainer.SetContainerPositionChanged(ContainerMouseLeftButtonDown);
            _annotationContainer.SetContainerPreviewMouseLeftButtonDown(ContainerPreviewMouseLeftButtonDown);
            _annotationContainer.SetContainerModified(ContainerModified);
            SetContainerData(_annotationContainer);
            _annotationContainer.SetContainerIsProtected(IsProtected);
            _annotationContainer.SetContainerToolTip(ToolTip);
            _annotationContainer.IsContainerEnabled = IsSelected;
            _annotationContainer.SetContainerZoom(zoom);
            _annotationContainer.SetContainerSize(new ICSize(Width, Height));
            _annotationContainer.SetContainerPosition(GetPosition());
            _annotationContainer.SetContainerLineWidth(LineWidth);
            _annotationContainer.SetContainerBorderBrush(new SolidColorBrush(LineColor));
            Color color = FillColor;
            // Alpha is forced to 255, so the area behind is fully covered whatever transparency
            // FillColor carries.
            color.A = (byte)255;
            _annotationContainer.SetContainerBackground(new SolidColorBrush(color));
            // The rotation is cast through int to an AnnotationContainer.RotationAngles member.
            _annotationContainer.SetContainerRotationAngle((AnnotationContainer.RotationAngles)(int)RotationAngle());
            _annotationContainer.SetContainerAllowResizeAndChangePosition(!isDrawingShape());
            _annotationContainer.GetContainer().Tag = this;
            e.Children.Add(_annotationContainer.GetContainer());
            SetIsModified(true);


        }

        /// <summary>
        /// Pushes the current Width, Height, position and tooltip to an existing container. Nothing
        /// happens before AddVisual has built one.
        /// </summary>
        internal override void RefreshShapeAnnotation()
        {
            if (_annotationContainer != null)
            {
                _annotationContainer.SetContainerSize(new ICSize(Width, Height));
                _annotationContainer.SetContainerPosition(GetPosition());
                _annotationContainer.SetContainerToolTip(ToolTip);
                _annotationContainer.RefreshContainerSize();
            }


        }

        internal override void CopyZoom()
        {
        }

        internal override void RemoveVisual(Canvas e)
        {
        }

        /// <summary>
        /// Acts only on an unselected annotation, marking it modified and raising
        /// MouseLeftButtonDown. Presses on a selected annotation are ignored here.
        /// </summary>
        private void ContainerPreviewMouseLeftButtonDown(object sender)
        {
            if (!IsSelected)
            {
                SetIsModified(true);

                if (this._MouseLeftButtonDown != null)
                {
                    this._MouseLeftButtonDown(this);
                }
            }
        }

        private void ContainerModified(object sender)
        {

            if (this._Modified != null)
            {
                this._Modified(this);
            }

        }

        /// <summary>
        /// Writes the container's new position and size back onto the annotation before raising
        /// SizeChanged, so subscribers read the updated values.
        /// </summary>
        private void ContainerSizeChanged(object sender, ICSize size, Point e)
        {
            this.SetPosition(e);
           this.SetContainerSize(size);

            if (this._SizeChanged != null)
            {

                this._SizeChanged(this, e, size);

            }
        }

        /// <summary>
        /// This is the position-changed callback wired in AddVisual, and it raises PositionChanged.
        /// </summary>
        private void ContainerMouseLeftButtonDown(object sender)
        {

            if (this._PositionChanged != null)
            {

                this._PositionChanged(this);

            }

        }

        #endregion

    }

}
