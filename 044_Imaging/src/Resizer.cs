using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using CyraNia.Win32.Imaging;
using CyraNia.Win32.Imaging.Annotations;
using static CyraNia.Win32.Imaging.ImgEdit;
using CyraNia.Win32.Utilities;

/// <summary>
/// Draws and hit-tests the handles of an annotation object.
/// </summary>
internal sealed class AnnotationHandles
{
    #region Private fields

    private List<AnnotationHandle> sides = new List<AnnotationHandle>();
    private ICAnnotationObject annotationObject = null;
    private AnnotationHandles.HandleState side = HandleState.None;

    #endregion

    #region Constructor
    /// <summary>
    /// Creates a new instance of AnnotationHandles class.
    /// </summary>
    /// <param name="annotation">Annotation object</param>
    public AnnotationHandles(ICAnnotationObject annotation)
    {
        // Order matters: HitTest returns the first handle containing the point, so the edge strips
        // and corner squares listed here win over TopCenter, which is added last and covers the
        // whole object rectangle.
        sides.Add(new AnnotationHandle(annotation, HandlePosition.MiddleLeft));
        sides.Add(new AnnotationHandle(annotation, HandlePosition.Top));
        sides.Add(new AnnotationHandle(annotation, HandlePosition.MiddleRight));
        sides.Add(new AnnotationHandle(annotation, HandlePosition.BottomCenter));
        sides.Add(new AnnotationHandle(annotation, HandlePosition.TopLeft));
        sides.Add(new AnnotationHandle(annotation, HandlePosition.TopRight));
        sides.Add(new AnnotationHandle(annotation, HandlePosition.BottomLeft));
        sides.Add(new AnnotationHandle(annotation, HandlePosition.BottomRight));
        // TopCenter is sized to the full object bounds, so it must stay last or it would shadow
        // every other handle in HitTest.
        sides.Add(new AnnotationHandle(annotation, HandlePosition.TopCenter));
        this.annotationObject = annotation;
    }
    #endregion

    #region Internal methods

    /// <summary>
    /// Gets the aassociated annotation object.
    /// </summary>
    /// <returns>Annotation object.</returns>
    internal ICAnnotationObject GetAnnotation()
    {
        return this.annotationObject;
    }

    /// <summary>
    /// Gets the current state of the handles.
    /// </summary>
    /// <returns>Handle state.</returns>
    internal AnnotationHandles.HandleState GetState()
    {
        return side;
    }

    /// <summary>
    /// Sets the state of the handles.
    /// </summary>
    /// <param name="sideToSet">State to set.</param>
    internal void SetState(AnnotationHandles.HandleState sideToSet)
    {
        this.side = sideToSet;
    }

    /// <summary>
    /// Draws the handles of the annotation object as per zoom.
    /// </summary>
    /// <param name="canvas">Destination canvas.</param>
    /// <param name="zoom">Zoom.</param>
    internal void DrawHandles(ImgEditCanvas canvas, double zoom, Point objLocation, Size objSize, bool isSelectedAnnot)
    {

        // A handle is drawn only when it passes two filters: TopCenter always passes the first
        // filter, the others pass it only when the annotation is selected. The second filter keeps
        // every handle in the None state, only TopCenter in the TextAnnotation state, and only
        // TopLeft and BottomRight in the RectAnnotation state.
        foreach (AnnotationHandle _side in sides)
        {
            bool toResize = false;
            if (_side.GetPosition() == HandlePosition.TopCenter)
            {
                toResize = true;
            }
            else if (isSelectedAnnot)
            {
                toResize = true;
            }

            if (toResize)
            {
                // Reset so that the state switch alone decides whether the handle is drawn.
                toResize = false;

                switch (GetState())
                {
                    case AnnotationHandles.HandleState.None:
                        toResize = true;
                        break;
                    case AnnotationHandles.HandleState.TextAnnotation:
                        if (_side.GetPosition() == HandlePosition.TopCenter)
                        {
                            toResize = true;
                        }
                        break;
                    case AnnotationHandles.HandleState.RectAnnotation:
                        if (_side.GetPosition() == HandlePosition.TopLeft || _side.GetPosition() == HandlePosition.BottomRight)
                        {
                            toResize = true;
                        }
                        break;
                    default:
                        break;
                }

                if (toResize)
                {
                    // The canvas must be set before Render, which reads it through GetCanvas.
                    _side.SetCanvas(canvas);
                    _side.Render(zoom, objLocation, objSize);

                }
            }
        }
    }

    /// <summary>
    /// Gives the handle at specified location.
    /// </summary>
    /// <param name="pointToTest">Location.</param>
    /// <returns>Handle at the location, or null.</returns>
    internal AnnotationHandle HitTest(Point pointToTest)
    {
        // Returns null when no handle contains the point. Handles that were never rendered keep a
        // default location and size.
        AnnotationHandle side = null;
        foreach (AnnotationHandle _side in sides)
        {
            if (_side.ContainsPoint(pointToTest))
            {
                side = _side;
                break;
            }
        }
        return side;
    }
    #endregion

    #region Side class

    /// <summary>
    /// A single handle of an annotation object.
    /// </summary>
    internal sealed class AnnotationHandle
    {
        #region Fields

        private ICAnnotationObject annotationObject = null;
        private HandlePosition position;
        private Point containerLocation;
        private Size containerSize;
        private ImgEditCanvas canvas;
        private double zoom = 0f;
        private Color bkColor = Color.White;
        private Color borderColor = Helper.GetColorFromHex(StringConstants.SelectionBorderColor);

        /// <summary>
        /// The unscaled base sizes. Render multiplies them by the zoom into SIDE_HEIGHT and
        /// SIDE_WIDTH.
        /// </summary>
        private int getSideHeight = 4;
        private int getSideWidth = 14;

        /// <summary>
        /// These hold the scaled sizes from the last Render and are overwritten on every call. For
        /// example, at zoom 1.5 they become 6 and 21.
        /// </summary>
        private int SIDE_HEIGHT = 4;
        private int SIDE_WIDTH = 14;
        #endregion

        #region Constructor
        /// <summary>
        /// Creates a new instance of AnnotationHandle class.
        /// </summary>
        /// <param name="associatedAnnotation">Associated annotation object.</param>
        /// <param name="position">Position of side.</param>
        public AnnotationHandle(ICAnnotationObject associatedAnnotation, HandlePosition position)
        {
            this.annotationObject = associatedAnnotation;
            SetPosition(position);
        }
        #endregion

        #region Getters and Setters

        /// <summary>
        /// Gets the associated annotation object.
        /// </summary>
        /// <returns>Annotation object.</returns>
        internal ICAnnotationObject GetOwner()
        {
            return this.annotationObject;
        }

        /// <summary>
        /// Gets the unscaled thickness of the side.
        /// </summary>
        /// <returns>Thickness.</returns>
        public int GetThickness()
        {
            return this.getSideHeight;
        }

        /// <summary>
        /// Gets the unscaled length of the side.
        /// </summary>
        /// <returns>Length.</returns>
        public int GetLength()
        {
            return this.getSideWidth;
        }

        /// <summary>
        /// Gets the SIDE_HEIGHT.
        /// </summary>
        /// <returns>SIDE_HEIGHT</returns>
        public int GetScaledThickness()
        {
            return this.SIDE_HEIGHT;
        }

        /// <summary>
        /// Gets the SIDE_WIDTH.
        /// </summary>
        /// <returns>SIDE_WIDTH</returns>
        public int GetScaledLength()
        {
            return this.SIDE_WIDTH;
        }

        /// <summary>
        /// Gets the position of side.
        /// </summary>
        /// <returns>Position.</returns>
        public HandlePosition GetPosition()
        {
            return position;
        }

        /// <summary>
        /// Sets the position of side.
        /// </summary>
        /// <param name="position">Position.</param>
        public void SetPosition(HandlePosition position)
        {
            this.position = position;
        }

        /// <summary>
        /// Gets the container location.
        /// </summary>
        /// <returns>Location.</returns>
        public Point GetLocation()
        {
            return containerLocation;
        }

        /// <summary>
        /// Sets the container location.
        /// </summary>
        /// <param name="containerLocation">Location.</param>
        public void SetLocation(Point containerLocation)
        {
            this.containerLocation = containerLocation;
        }

        /// <summary>
        /// Gets the container size.
        /// </summary>
        /// <returns>Size.</returns>
        public Size GetSize()
        {
            return containerSize;
        }

        /// <summary>
        /// Sets the container size.
        /// </summary>
        /// <param name="containerSize">Size.</param>
        public void SetSize(Size containerSize)
        {
            this.containerSize = containerSize;
        }

        /// <summary>
        /// Gets the canvas.
        /// </summary>
        /// <returns>Canvas.</returns>
        public ImgEditCanvas GetCanvas()
        {
            return canvas;
        }

        /// <summary>
        /// Sets the canvas.
        /// </summary>
        /// <param name="canvas">Canvas.</param>
        public void SetCanvas(ImgEditCanvas canvas)
        {
            this.canvas = canvas;
        }

        /// <summary>
        /// Gets zoom.
        /// </summary>
        /// <returns>Zoom.</returns>
        public double GetScale()
        {
            return zoom;
        }

        /// <summary>
        /// Sets zoom.
        /// </summary>
        /// <param name="zoom">Zoom.</param>
        public void SetScale(double zoom)
        {
            this.zoom = zoom;
        }
        #endregion

        #region Internal methods

        /// <summary>
        /// Positions and draws the side as per zoom.
        /// </summary>
        /// <param name="zoom">Zoom.</param>
        internal void Render(double zoom, Point objLocation, Size objSize)
        {
            this.zoom = zoom;
            // Drawing is wrapped in a graphics container so that changes to the canvas state are
            // undone by EndContainer.
            System.Drawing.Drawing2D.GraphicsContainer state = GetCanvas().Canvas.BeginContainer();
            Matrix mat = GetCanvas().Canvas.Transform;

            // The cast truncates toward zero. At zoom 0.2 the thickness becomes 0, which makes the
            // edge strips zero-high or zero-wide.
            SIDE_HEIGHT = (int)(getSideHeight  * zoom);
            SIDE_WIDTH = (int)(getSideWidth * zoom);

            #region Side positioning

            switch (GetPosition())
            {
                case HandlePosition.Top:
                    // With SIDE_WIDTH 14 the strip starts 7 pixels in from the left and is 14
                    // shorter than the object. SIDE_WIDTH * 2 / 2 equals SIDE_WIDTH.
                    SetLocation(new Point(objLocation.X + SIDE_WIDTH / 2, objLocation.Y - SIDE_HEIGHT));
                    // The width goes negative when the object is narrower than SIDE_WIDTH.
                    SetSize(new Size(objSize.Width - SIDE_WIDTH * 2 / 2, SIDE_HEIGHT));
                    break;
                case HandlePosition.BottomCenter:
                    SetLocation(new Point(objLocation.X + SIDE_WIDTH / 2, objLocation.Y + objSize.Height));
                    SetSize(new Size(objSize.Width - SIDE_WIDTH * 2 / 2, SIDE_HEIGHT));
                    break;
                case HandlePosition.MiddleLeft:
                    // The vertical strips sit just outside the left and right edges, shortened in
                    // the same way as the horizontal ones.
                    SetLocation(new Point(objLocation.X - SIDE_HEIGHT, objLocation.Y + SIDE_WIDTH / 2));
                    SetSize(new Size(SIDE_HEIGHT, objSize.Height - SIDE_WIDTH * 2 / 2));
                    break;
                case HandlePosition.MiddleRight:
                    SetLocation(new Point(objLocation.X + objSize.Width, objLocation.Y + SIDE_WIDTH / 2));
                    SetSize(new Size(SIDE_HEIGHT, objSize.Height - SIDE_WIDTH * 2 / 2));
                    break;
                case HandlePosition.TopLeft:
                    // Each corner square is centred on its corner. For example, a corner at (100,
                    // 50) with SIDE_WIDTH 14 gives a square from (93, 43) with size 14 by 14.
                    SetLocation(new Point(objLocation.X - SIDE_WIDTH / 2, objLocation.Y - SIDE_WIDTH / 2));
                    SetSize(new Size(SIDE_WIDTH, SIDE_WIDTH));
                    break;
                case HandlePosition.TopRight:
                    SetLocation(new Point(objLocation.X - SIDE_WIDTH / 2 + objSize.Width, objLocation.Y - SIDE_WIDTH / 2));
                    SetSize(new Size(SIDE_WIDTH, SIDE_WIDTH));
                    break;
                case HandlePosition.BottomLeft:
                    SetLocation(new Point(objLocation.X - SIDE_WIDTH / 2, objLocation.Y - SIDE_WIDTH / 2 + objSize.Height));
                    SetSize(new Size(SIDE_WIDTH, SIDE_WIDTH));
                    break;
                case HandlePosition.BottomRight:
                    SetLocation(new Point(objLocation.X - SIDE_WIDTH / 2 + objSize.Width, objLocation.Y - SIDE_WIDTH / 2 + objSize.Height));
                    SetSize(new Size(SIDE_WIDTH, SIDE_WIDTH));
                    break;
                case HandlePosition.TopCenter:
                    // TopCenter covers the whole object and is given a fully transparent fill.
                    // Once set, bkColor stays transparent for this handle.
                    SetLocation(new Point(objLocation.X, objLocation.Y));
                    SetSize(new Size(objSize.Width, objSize.Height));
                    this.bkColor = Color.FromArgb(0, Color.White);
                    break;
            }

            #endregion

            Point containerLocation = GetLocation();
            Point location = new Point(containerLocation.X, containerLocation.Y);
            Size containerSize = GetSize();
            Size size = new Size(containerSize.Width, containerSize.Height);

            Rectangle rect = new Rectangle(location.X, location.Y, size.Width, size.Height);
            // The new SolidBrush is not disposed here.
            GetCanvas().Canvas.FillRectangle(new SolidBrush(this.bkColor), rect);

            Pen penTempSqOutLn;

            // TopCenter draws its outline in the transparent background colour, so only the other
            // handles show the selection border.
            if (GetPosition() == HandlePosition.TopCenter)
            {
                penTempSqOutLn = new Pen(this.bkColor, 1);
            }
            else
            {
                penTempSqOutLn = new Pen(this.borderColor, 1);
            }

            GetCanvas().Canvas.DrawRectangle(penTempSqOutLn, rect);
            GetCanvas().Canvas.EndContainer(state);
            // The pen is disposed after EndContainer. It is still needed by DrawRectangle before
            // that.
            penTempSqOutLn.Dispose();
        }

        /// <summary>
        /// Checks whether given location is side.
        /// </summary>
        /// <param name="pointToCheck">Location.</param>
        /// <returns>True if the location lies on the side.</returns>
        internal bool ContainsPoint(Point pointToCheck)
        {
            // The bounds are inclusive on all sides, so a point on the right or bottom edge counts
            // as inside. This means the hit area is one pixel larger than the size in each
            // direction.
            if (pointToCheck.X >= GetLocation().X && pointToCheck.Y >= GetLocation().Y)
            {

                if (pointToCheck.X <= GetLocation().X + GetSize().Width &&
                    pointToCheck.Y <= GetLocation().Y + GetSize().Height)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion
    }

    #endregion

    #region Enumerations
    /// <summary>
    /// Defines the state of the handles.
    /// </summary>
    internal enum HandleState
    {
        /// <summary>
        /// None draws every handle allowed by the selection filter. TextAnnotation draws only
        /// TopCenter. RectAnnotation draws only the TopLeft and BottomRight corners.
        /// </summary>
        None,
        TextAnnotation,
        RectAnnotation,
        Line
    }
    #endregion
}

/// <summary>
/// Defines the sides position.
/// </summary>
enum HandlePosition
{
    /// <summary>
    /// Top, BottomCenter, MiddleLeft and MiddleRight are edge strips, the four corners are squares,
    /// and TopCenter is the full object area.
    /// </summary>
    Top,
    BottomCenter,
    MiddleLeft,
    MiddleRight,
    TopLeft,
    TopRight,
    BottomLeft,
    BottomRight,
    TopCenter,
    None,
    Line
}
