/*
 * Hosts one layer's content on a Canvas and lets the user move it with a move thumb and resize it
 * with eight resize thumbs, keeping the visible box inside the parent Canvas under four
 * quarter-turn rotations. Size and top-left are stored in zoomed canvas units (m_Size, m_TopLeft),
 * and the getters divide by the zoom factor so listeners receive unzoomed values.
 * CreateContainerGird runs once the layout root loads and builds the border, the handles and the
 * first placement. UpdateMoveThumbLayout later re-derives the container's layout size, rotation
 * and Canvas offset from the stored values. Each accepted move or resize raises PositionChanged
 * and each drag end raises LayerReleased; the events are private, so subscribers use the
 * Add/Remove methods.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using CyraNia.SL.Utilities;

namespace CyraNia.SL.ImgEdit.Controls
{
    /// <summary>
    /// Contains an element and provides moving and resizing functionality, taking its rotation into account
    /// </summary>
    internal sealed partial class LayerContainer : UserControl
    {
        /// <summary>
        /// Represents the method that will handle the layer position changed event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="size"></param>
        /// <param name="point"></param>
        internal delegate void PositionChangedHandler(LayerContainer sender, Size size, Point point);
        /// <summary>
        /// Occurs when the position or size of the element inside the container has changed
        /// </summary>
        private event PositionChangedHandler PositionChanged;

        /// <summary>
        /// Represents the method that will handle the layer released event
        /// </summary>
        /// <param name="sender"></param>
        internal delegate void DragCompletedHandler(LayerContainer sender);
        /// <summary>
        /// Occurs when dragging the layer thumb or one of the resize thumbs has completed
        /// </summary>
        private event DragCompletedHandler LayerReleased;

        /// <summary>
        /// Represents the method that will handle the layer mouse down event
        /// </summary>
        /// <param name="sender"></param>
        internal delegate void MouseDownHandler(LayerContainer sender);
        /// <summary>
        /// Occurs when the left mouse button is pressed over the layer
        /// </summary>
        private event MouseDownHandler LayerDropped;

        /// <summary>
        /// Represents the method that will handle the layer selected event
        /// </summary>
        /// <param name="sender"></param>
        internal delegate void LoadedHandler(LayerContainer sender);
        /// <summary>
        /// Occurs when the layer is double clicked
        /// </summary>
        private event LoadedHandler LayerSelected;

        /// <summary>
        /// Current border around m_ElementPanel. CreateBorderedGrid replaces it, and the replaced
        /// border loses its child.
        /// </summary>
        Border m_Border;
        Grid m_LayoutRoot;
        /// <summary>
        /// The move thumb is the element placed on the parent Canvas. It is sized to m_RotatedSize
        /// and carries the rotation transform, and its drag events move the layer.
        /// </summary>
        Thumb m_Container = new Thumb();
        Grid m_ElementPanel = new Grid();
        /// <summary>
        /// The eight resize handles in creation order: the top and bottom lines, the left and right
        /// lines, then the top-left, top-right, bottom-left and bottom-right corners.
        /// </summary>
        List<Thumb> m_thumbs = new List<Thumb>();
        /// <summary>
        /// Shared by all instances. Each unlocked drag start increments it, so the most recently
        /// dragged layer gets the highest Canvas.ZIndex; with the counter at 5, the next dragged
        /// layer gets 6.
        /// </summary>
        internal static int zIndexCounter = 0;
        bool m_Locked = false;
        /// <summary>
        /// Canvas that holds the move thumb. ValidateLeft and ValidateTop read its ActualWidth and
        /// ActualHeight, so it must be set before any drag or resize.
        /// </summary>
        Canvas m_Parent;
        /// <summary>
        /// Tracks handle visibility so that thumbs created later by CreateThumb start in the same
        /// state.
        /// </summary>
        bool m_ThumbVisible = false;
        bool m_enableResize = true;
        bool m_Suspended = false;
        /// <summary>
        /// Zoom factor applied to the stored size and position; at 1, stored and unzoomed values
        /// are equal.
        /// </summary>
        double m_ContainerScale = 1;
        string m_ToolTipText = string.Empty;
        double m_ContainerBorderThickness = 1;
        SolidColorBrush m_ContainerBorderBrush = new SolidColorBrush(Colors.Black);
        SolidColorBrush m_ContainerBorderBackground = new SolidColorBrush(Colors.White);

        /// <summary>
        /// Layout size given to the move thumb. It equals m_Size for None and Flipped, and has
        /// width and height swapped for Left and Right, where the container is turned a quarter
        /// turn.
        /// </summary>
        Size m_RotatedSize = new Size(0, 0);
        /// <summary>
        /// Size of the visible box in zoomed canvas units, or the size exactly as given while
        /// suspended.
        /// </summary>
        Size m_Size = new Size(0, 0);
        /// <summary>
        /// Top-left of the visible, rotated box in canvas coordinates. The drag and resize code
        /// keeps it in step with the move thumb's Canvas position.
        /// </summary>
        Point m_TopLeft = new Point(0, 0);
        /// <summary>
        /// Translation from m_TopLeft to the move thumb's Canvas.Left/Top. Only its Y is ever
        /// assigned, by CalculateContainerSize, so X stays 0.
        /// </summary>
        Point m_OffsetPos = new Point(0, 0);
        Degrees m_Rotation = Degrees.None;

        /// <summary>
        /// Initializes a new instance of the LayerContainer class
        /// </summary>
        internal LayerContainer()
        {
            this.InitializeComponent();
            m_Container.DragDelta += new DragDeltaEventHandler(Container_DragDelta);
            m_Container.DragStarted += new DragStartedEventHandler(Container_DragStarted);
            m_Container.DragCompleted += new DragCompletedEventHandler(m_Container_DragCompleted);

            // The style is looked up in this control's own resources; a missing key leaves the
            // as-cast result null.
            m_Container.Style = Resources["LayerContainer"] as Style;
            // These 10-pixel minimums are the floor that the resize methods clamp to through
            // ActualHeight - MinHeight and ActualWidth - MinWidth.
            m_Container.MinHeight = 10;
            m_Container.MinWidth = 10;
        }

        /// <summary>
        /// Returns the move thumb. Its parent must be a Canvas by the time the layout root loads,
        /// because LayoutRoot_Loaded casts that parent to Canvas.
        /// </summary>
        internal Thumb GetMoveThumb()
        {
            return m_Container;
        }

        public Grid GetInnerGrid()
        {
            // This is the panel placed inside the border, with a margin of one pixel times the
            // zoom.
            return m_ElementPanel;
        }

        /// <summary>
        /// When suspended is false the stored size is scaled by the zoom factor, otherwise it is used as it is
        /// </summary>
        internal bool GetSuspended()
        {
            return m_Suspended;
        }

        /// <summary>
        /// Set this before calling SetBaseSize, because the flag decides whether the zoom is
        /// applied when the size is stored. It has no effect on position, which is always divided
        /// by the zoom.
        /// </summary>
        internal void SetSuspended(bool value)
        {
            m_Suspended = value;
        }

        /// <summary>
        /// The unscaled size of the contained element
        /// </summary>
        internal Size GetScaledSize()
        {
            // With zoom 2 and a stored width of 200 the result is 100; while suspended the stored
            // 200 is returned unchanged. A zoom of 0 would make the division yield infinity or
            // NaN.
            if (GetSuspended() == false)
                return new Size(m_Size.Width / m_ContainerScale, m_Size.Height / m_ContainerScale);
            else
                return new Size(m_Size.Width, m_Size.Height); 
        }

        /// <summary>
        /// Inverse of GetScaledSize: with zoom 1.5 and not suspended, a width of 100 is stored as
        /// 150. The zoom in force at the call is baked in, and the move thumb changes only when
        /// UpdateMoveThumbLayout next runs.
        /// </summary>
        internal void SetBaseSize(Size value)
        {
            if (GetSuspended() == false)
            {
                m_Size.Width = value.Width * m_ContainerScale;
                m_Size.Height = value.Height * m_ContainerScale;
            }
            else
            {
                m_Size.Width = value.Width;
                m_Size.Height = value.Height;
            }
        }

        /// <summary>
        /// The unscaled offset(TopLeft) of the contained element inside the container
        /// </summary>
        internal Point GetScaledPosition()
        {
            // Unlike GetScaledSize, this always divides by the zoom, even when suspended.
            return new Point(m_TopLeft.X / m_ContainerScale, m_TopLeft.Y / m_ContainerScale);
        }

        internal void SetPosition(Point value)
        {
            // Stores the position multiplied by the current zoom, so set the zoom first. The move
            // thumb itself moves only on the next UpdateMoveThumbLayout.
            m_TopLeft = new Point(value.X * m_ContainerScale, value.Y * m_ContainerScale);
        }

        /// <summary>
        /// The scaling factor which represent the zoom percentage of the Document
        /// </summary>
        internal double GetZoom()
        {
            return m_ContainerScale;
        }

        internal void SetZoom(double value)
        {
            // Only stores the factor. The stored size and position keep their old zoomed values
            // until SetBaseSize and SetPosition are called again, and the border thickness and
            // panel margin pick up the new factor only when a border is built.
            m_ContainerScale = value;
        }

        /// <summary>
        /// Gets a value indicating whether the resize thumbs are visible
        /// </summary>
        internal bool GetHandlesVisible()
        {
            return m_ThumbVisible;
        }

        /// <summary>
        /// Sets a value indicating whether the resize thumbs are visible
        /// </summary>
        internal void SetHandlesVisible(bool value)
        {
            // Goes through SetThumbVisibility so that m_ThumbVisible stays in step with the
            // thumbs.
            if (value)
                SetThumbVisibility(Visibility.Visible);
            else
                SetThumbVisibility(Visibility.Collapsed);
        }

        /// <summary>
        /// Gets or sets a double value indicating the border thickness of the container grid
        /// </summary>
        internal double GetBorderThickness()
        {
            return m_ContainerBorderThickness;
        }

        internal void SetBorderThickness(double value)
        {
            // The border setters only store values. The values reach the screen when
            // CreateContainerGird or CreateBorderedGrid next builds a border.
            m_ContainerBorderThickness = value;
        }

        /// <summary>
        /// Gets or sets a SolidBrush value indicating the border brush of the container grid 
        /// </summary>
        internal SolidColorBrush GetBorderBrush()
        {
            return m_ContainerBorderBrush;
        }

        internal void SetBorderBrush(SolidColorBrush value)
        {
            m_ContainerBorderBrush = value;
        }

        /// <summary>
        /// Gets or sets a SolidBrush value indicating the background of the container grid
        /// </summary>
        internal SolidColorBrush GetBackground()
        {
            return m_ContainerBorderBackground;
        }

        internal void SetBackground(SolidColorBrush value)
        {
            m_ContainerBorderBackground = value;
        }

        /// <summary>
        /// Gets or sets a boolean value indicating whether the size with resizing is enabled
        /// </summary>
        internal bool GetResizeEnabled()
        {
            return m_enableResize;
        }

        internal void SetResizeEnabled(bool value)
        {
            // Checked only in ResizeThumb_DragDelta; moving is governed separately by the lock.
            m_enableResize = value;
        }

        /// <summary>
        /// Gets or sets how the container should be rotated along with the contained element
        /// Can be one of the following 4 options => Degrees.None,Degrees.Right,Degrees.Flipped,Degrees.Left
        /// </summary>
        internal Degrees GetRotation()
        {
            return m_Rotation;
        }

        internal void SetRotation(Degrees value)
        {
            // A full turn is folded into None so that the rotation switches, which handle only
            // None, Right, Flipped and Left, still match. Any other value makes the drag and
            // resize switches do nothing.
            if (value == Degrees._360)
                m_Rotation = Degrees.None;
            else
                m_Rotation = value;
        }

        /// <summary>
        /// Gets or sets a boolean value indicating whether moving the container with dragging is disabled
        /// </summary>
        internal bool GetLocked()
        {
            return m_Locked;
        }

        internal void SetLocked(bool value)
        {
            // Locking stops moves and the handle reveal on drag start. Resizing still depends only
            // on GetResizeEnabled, and LayerReleased still fires when a drag ends.
            m_Locked = value;
        }

        internal string GetToolTip()
        {
            return m_ToolTipText;
        }

        internal void SetToolTip(string value)
        {
            m_ToolTipText = value;
            // A null or empty text removes the tooltip from the move thumb rather than showing an
            // empty one.
            if (string.IsNullOrEmpty(m_ToolTipText))
                ToolTipService.SetToolTip(m_Container, null);
            else
                ToolTipService.SetToolTip(m_Container, m_ToolTipText);
        }

        /// <summary>
        /// Runs when the layout root loads. It takes the parent Canvas from the move thumb, wires
        /// double-click to LayerSelected and left button down to LayerDropped, then builds the
        /// border and handles. Each further load would add another border and another eight thumbs
        /// to the layout root.
        /// </summary>
        private void LayoutRoot_Loaded(object sender, RoutedEventArgs e)
        {
            m_LayoutRoot = sender as Grid;

            // Enable double click
            new DoubleClickHelper(m_LayoutRoot).DoubleClicked += new DoubleClickHelper.DoubleClickedEventHandler(m_DoubleClick);
            // Without a parent, m_Parent stays null and the bounds checks would throw on their
            // first use. A parent that is not a Canvas makes this cast throw.
            if (m_Container.Parent != null)
            {
                m_Parent = (Canvas)m_Container.Parent;
            }
            m_LayoutRoot.MouseLeftButtonDown += new MouseButtonEventHandler(m_LayoutRoot_MouseLeftButtonDown);
            CreateContainerGird(m_LayoutRoot);
        }

        void m_DoubleClick(FrameworkElement sender)
        {
            if (LayerSelected != null)
                LayerSelected(this);
        }

        void m_LayoutRoot_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (LayerDropped != null)
                LayerDropped(this);
        }
               
        void Container_DragStarted(object sender, DragStartedEventArgs e)
        {
            // When unlocked, this shows the handles and lifts the move thumb above the other
            // layers. It reports the current size and position before any movement has happened.
            if (GetLocked() == false)
            {
                SetThumbVisibility(Visibility.Visible);

                zIndexCounter++;
                Canvas.SetZIndex(m_Container, zIndexCounter);

                if (PositionChanged != null)
                    PositionChanged(this, this.GetScaledSize(), this.GetScaledPosition());
            }
        }

        void Container_DragDelta(object sender, DragDeltaEventArgs e)
        {
            if (GetLocked() == false)
            {
                // The visible box differs from the thumb's Canvas box for the quarter turns, so
                // each rotation needs its own move arithmetic.
                switch (GetRotation())
                {
                    case Degrees.None:
                        DragNoRotation(sender, e);
                        break;
                    case Degrees.Right:
                        DragRightRotation(sender, e);
                        break;
                    case Degrees.Flipped:
                        DragFlippedRotation(sender, e);
                        break;
                    case Degrees.Left:
                        DragLeftRotation(sender, e);
                        break;
                }
            }
        }

        void m_Container_DragCompleted(object sender, DragCompletedEventArgs e)
        {         
            // Fires even when the layer is locked and nothing moved.
            if (LayerReleased != null)
                LayerReleased(this);
        }

        private void DragNoRotation(object sender, DragDeltaEventArgs e)
        {
            // Each axis is checked and applied separately, so a drag that would cross one edge of
            // the parent still moves along the other axis. At Left 2 with a horizontal change of
            // -5, the X step is refused while Y still moves.
            bool positionChanged = false;
            if (ValidateLeft(Canvas.GetLeft(m_Container) + e.HorizontalChange, m_Container.ActualWidth))
            {
                positionChanged = true;
                m_TopLeft.X = Canvas.GetLeft(m_Container) + e.HorizontalChange;
                Canvas.SetLeft(m_Container, m_TopLeft.X);
            }

            if (ValidateTop(Canvas.GetTop(m_Container) + e.VerticalChange, m_Container.ActualHeight))
            {
                positionChanged = true;
                m_TopLeft.Y = Canvas.GetTop(m_Container) + e.VerticalChange;
                Canvas.SetTop(m_Container, m_TopLeft.Y);
            }

            if (positionChanged && PositionChanged != null)
                PositionChanged(this, this.GetScaledSize(), this.GetScaledPosition());
        }

        private void DragRightRotation(object sender, DragDeltaEventArgs e)
        {
            bool positionChanged = false;
            // For this rotation the code treats the visible box as spanning Left to Left +
            // ActualHeight horizontally and starting at Top + ActualHeight vertically for
            // ActualWidth. That is why width and height are swapped in these checks.
            if (ValidateLeft(Canvas.GetLeft(m_Container) + e.HorizontalChange, m_Container.ActualHeight))
            {
                positionChanged = true;
                m_TopLeft.X = Canvas.GetLeft(m_Container) + e.HorizontalChange;
                Canvas.SetLeft(m_Container, m_TopLeft.X);
            }

            // With Top 50, ActualHeight 80 and a change of 10, the visible top becomes 140, which
            // is stored in m_TopLeft.Y, and the Canvas top becomes 140 - 80 = 60.
            if (ValidateTop(Canvas.GetTop(m_Container) + m_Container.ActualHeight + e.VerticalChange, m_Container.ActualWidth))
            {
                positionChanged = true;
                m_TopLeft.Y = Canvas.GetTop(m_Container) + m_Container.ActualHeight + e.VerticalChange;
                Canvas.SetTop(m_Container, m_TopLeft.Y - m_Container.ActualHeight);
            }

            if (positionChanged && PositionChanged != null)
                PositionChanged(this, this.GetScaledSize(), this.GetScaledPosition());
        }

        private void DragLeftRotation(object sender, DragDeltaEventArgs e)
        {
            bool positionChanged = false;
            // Here the visible box is taken to run vertically from Top - ActualWidth down to Top,
            // and horizontally for ActualHeight.
            if (ValidateLeft(Canvas.GetLeft(m_Container) + e.HorizontalChange, m_Container.ActualHeight))
            {
                positionChanged = true;
                m_TopLeft.X = Canvas.GetLeft(m_Container) + e.HorizontalChange;
                Canvas.SetLeft(m_Container, m_TopLeft.X);
            }

            // With Top 300, ActualWidth 120 and a change of -10, the visible top is 170, and the
            // Canvas top is recovered as 170 + 120 = 290.
            if (ValidateTop(Canvas.GetTop(m_Container) - m_Container.ActualWidth + e.VerticalChange, m_Container.ActualWidth))
            {
                positionChanged = true;
                m_TopLeft.Y = Canvas.GetTop(m_Container) - m_Container.ActualWidth + e.VerticalChange;
                Canvas.SetTop(m_Container, m_TopLeft.Y + m_Container.ActualWidth);
            }                

            if (positionChanged && PositionChanged != null)
                PositionChanged(this, this.GetScaledSize(), this.GetScaledPosition());
        }

        private void DragFlippedRotation(object sender, DragDeltaEventArgs e)
        {
            bool positionChanged = false;
            // The visible box is treated as identical to the thumb's Canvas box, so these steps
            // match DragNoRotation.
            if (ValidateLeft(Canvas.GetLeft(m_Container) + e.HorizontalChange, m_Container.ActualWidth))
            {
                positionChanged = true;
                m_TopLeft.X = Canvas.GetLeft(m_Container) + e.HorizontalChange;
                Canvas.SetLeft(m_Container, m_TopLeft.X);
            }
            
            if (ValidateTop(Canvas.GetTop(m_Container) + e.VerticalChange, m_Container.ActualHeight))
            {
                positionChanged = true;
                m_TopLeft.Y = Canvas.GetTop(m_Container) + e.VerticalChange;
                Canvas.SetTop(m_Container, m_TopLeft.Y);
            }
            
            if(positionChanged && PositionChanged != null)
                PositionChanged(this, this.GetScaledSize(), this.GetScaledPosition());
        }

        private void ResizeThumb_DragStarted(object sender, DragStartedEventArgs e)
        {
        }

        private void ResizeThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            // The sender's alignments tell which edge it controls. A corner thumb sets both
            // alignments, so both switches in the chosen routine act on it; a line thumb is Center
            // on one axis and matches no case there.
            if (GetResizeEnabled() == false)
                return;

            switch (GetRotation())
            {
                case Degrees.None:
                    ResizeNoRotation(sender, e);
                    break;
                case Degrees.Right:
                    ResizeRightRotation(sender, e);
                    break;
                case Degrees.Flipped:
                    RezizeFlipped(sender, e);
                    break;
                case Degrees.Left:
                    ResizeLeftRotation(sender, e);
                    break;
            }
        }

        private void ResizeThumb_DragCompleted(object sender, DragCompletedEventArgs e)
        {           
            if (LayerReleased != null)
                LayerReleased(this);
        }

        private void ResizeNoRotation(object sender, DragDeltaEventArgs e)
        {
            // Each amount is measured as shrinkage and clamped so the container never falls below
            // its minimum, while a negative amount grows it. A bottom thumb dragged up 50 with
            // ActualHeight 40 and MinHeight 10 gives min(50, 30) = 30, leaving a height of 10; a
            // drag down of 20 gives -20 and adds 20.
            Thumb resizeControl = sender as Thumb;
            double size, actualSize;
            bool positionChanged = false;
            switch (resizeControl.VerticalAlignment)
            {
                case VerticalAlignment.Bottom:
                    size = Math.Min(-e.VerticalChange, m_Container.ActualHeight - m_Container.MinHeight);
                    // Bottom edge: the top stays where it is, so only the new bottom, the
                    // unchanged top plus the reduced height, is checked against the parent.
                    if (size < m_Container.Height && ValidateTop(m_TopLeft.Y, m_Container.Height - size))
                    {
                        positionChanged = true;
                        m_Container.Height -= size;
                        m_Size.Height = m_Container.Height;
                    }
                    break;
                case VerticalAlignment.Top:
                    size = Math.Min(e.VerticalChange, m_Container.ActualHeight - m_Container.MinHeight);
                    // Top edge: the Canvas top moves down by size while the height shrinks by the
                    // same amount, which keeps the bottom fixed.
                    if (size < m_Container.Height && ValidateTop(m_TopLeft.Y + size, m_Container.Height))
                    {
                        positionChanged = true;
                        Canvas.SetTop(m_Container, Canvas.GetTop(m_Container) + size);
                        m_Container.Height -= size;
                        m_TopLeft.Y += size;
                        m_Size.Height = m_Container.Height;
                    }
                    break;
            }
            switch (resizeControl.HorizontalAlignment)
            {
                case HorizontalAlignment.Left:
                    actualSize = Math.Min(e.HorizontalChange, m_Container.ActualWidth - m_Container.MinWidth);
                    // Left edge, mirroring the top edge on the X axis: the left moves by
                    // actualSize and the width shrinks, so the right edge stays put.
                    if (actualSize < m_Container.Width && ValidateLeft(m_TopLeft.X + actualSize, m_Container.Width))
                    {
                        positionChanged = true;
                        Canvas.SetLeft(m_Container, Canvas.GetLeft(m_Container) + actualSize);
                        m_Container.Width -= actualSize;
                        m_TopLeft.X += actualSize;
                        m_Size.Width = m_Container.Width;
                    }
                    break;
                case HorizontalAlignment.Right:
                    actualSize = Math.Min(-e.HorizontalChange, m_Container.ActualWidth - m_Container.MinWidth);
                    // Right edge, mirroring the bottom edge: only the width changes.
                    if (actualSize < m_Container.Width && ValidateLeft(m_TopLeft.X, m_Container.Width - actualSize))
                    {
                        positionChanged = true;
                        m_Container.Width -= actualSize;
                        m_Size.Width = m_Container.Width;
                    }
                    break;
            }

            if (positionChanged && PositionChanged != null)
                PositionChanged(this, this.GetScaledSize(), this.GetScaledPosition());
        }

        private void ResizeRightRotation(object sender, DragDeltaEventArgs e)
        {
            // In this rotation the thumbs' local edges map to other screen edges. Local bottom is
            // the visible left, local top the visible right, local left the visible top and local
            // right the visible bottom, and m_Size takes the container's height as its width and
            // its width as its height.
            Thumb resizeControl = sender as Thumb;
            double size, actualSize;
            bool positionChanged=false;
            switch (resizeControl.VerticalAlignment)
            {
                case VerticalAlignment.Bottom:
                    size = Math.Min(e.VerticalChange*-1, m_Container.ActualHeight - m_Container.MinHeight);
                    // Moving Top and Left by the same size while Height shrinks keeps both Top +
                    // Height (the pivot row) and the right edge Left + Height fixed. With Left
                    // 100, Top 50, Height 80 and size 10, the result is Left 110, Top 60, Height
                    // 70, and the sums stay 180 and 130.
                    if (size < m_Container.Height && ValidateLeft(Canvas.GetLeft(m_Container) + size, m_Container.ActualHeight))
                    {
                        positionChanged = true;
                        Canvas.SetTop(m_Container, Canvas.GetTop(m_Container) + size);
                        Canvas.SetLeft(m_Container, Canvas.GetLeft(m_Container) + size);
                        m_Container.Height -= size;
                        m_TopLeft.X += size;
                        m_Size.Width = m_Container.Height;
                    }
                    break;
                case VerticalAlignment.Top:
                    size = Math.Min( e.VerticalChange, m_Container.ActualHeight - m_Container.MinHeight);
                    // Raising Top while Height shrinks keeps the pivot row and the Canvas left in
                    // place, so only the visible right edge moves in.
                    if (size < m_Container.Height && ValidateLeft(Canvas.GetLeft(m_Container), m_Container.ActualHeight - size))
                    {
                        positionChanged = true;
                        Canvas.SetTop(m_Container, Canvas.GetTop(m_Container) + size);
                        m_Container.Height -= size;
                        m_Size.Width = m_Container.Height;
                    }
                    break;
            }
            switch (resizeControl.HorizontalAlignment)
            {
                case HorizontalAlignment.Left:
                    actualSize = Math.Min(e.HorizontalChange, m_Container.ActualWidth - m_Container.MinWidth);
                    // Moving Top down by actualSize shifts the pivot row, and with it the visible
                    // top, by that amount. The width shrinks by the same amount, so the visible
                    // bottom (pivot row plus width) stays in place.
                    if (actualSize < m_Container.Height && ValidateTop(m_TopLeft.Y + actualSize, m_Container.Height))
                    {
                        positionChanged = true;
                        Canvas.SetTop(m_Container, Canvas.GetTop(m_Container) + actualSize);
                        m_Container.Width -= actualSize;
                        m_TopLeft.Y += actualSize;
                        m_Size.Height = m_Container.Width;
                    }
                    break;
                case HorizontalAlignment.Right:
                    actualSize = Math.Min(e.HorizontalChange, m_Container.ActualWidth - m_Container.MinWidth);
                    // Here a positive change grows the width, which extends the visible bottom
                    // downward; the visible top at m_TopLeft.Y is untouched.
                    if (m_Container.Width+actualSize > m_Container.MinWidth && ValidateTop(m_TopLeft.Y, m_Container.Width + actualSize))
                    {
                        positionChanged = true;
                        m_Container.Width += actualSize;
                        m_Size.Height = m_Container.Width;
                    }
                    break;
            }
            if (positionChanged && PositionChanged != null)
                PositionChanged(this, this.GetScaledSize(), this.GetScaledPosition());
        }

        private void ResizeLeftRotation(object sender, DragDeltaEventArgs e)
        {
            // In this rotation local bottom is the visible right, local top the visible left,
            // local left the visible bottom and local right the visible top. As in the other
            // quarter turn, m_Size swaps the container's width and height.
            Thumb resizeControl = sender as Thumb;
            double size, actualSize;
            bool positionChanged = false;
            switch (resizeControl.VerticalAlignment)
            {
                case VerticalAlignment.Bottom:
                    size = Math.Min(e.VerticalChange, m_Container.ActualHeight - m_Container.MinHeight);
                    // A positive change grows the height and pushes the visible right edge
                    // outward. The left stays, so only the new right edge is checked.
                    if (size < m_Container.Height && ValidateLeft(Canvas.GetLeft(m_Container), m_Container.ActualHeight+size))
                    {
                        positionChanged = true;
                        m_Container.Height += size;
                        m_Size.Width = m_Container.Height;
                    }
                    break;
                case VerticalAlignment.Top:
                    size = Math.Min(e.VerticalChange, m_Container.ActualHeight - m_Container.MinHeight);
                    // The left moves right by size while the height shrinks, so the visible right
                    // edge, Left + Height, stays where it was.
                    if (size < m_Container.Height && ValidateLeft(Canvas.GetLeft(m_Container)+size, m_Container.ActualHeight))
                    {
                        positionChanged = true;
                        Canvas.SetLeft(m_Container, Canvas.GetLeft(m_Container) + size);
                        m_Container.Height -= size;
                        m_TopLeft.X += size;
                        m_Size.Width = m_Container.Height;
                    }
                    break;
            }
            switch (resizeControl.HorizontalAlignment)
            {
                case HorizontalAlignment.Left:
                    actualSize = Math.Min(e.HorizontalChange, m_Container.ActualWidth - m_Container.MinWidth);
                    // The visible bottom is the Canvas top. Raising it by actualSize while the
                    // width shrinks by the same amount leaves the visible top, Top - Width, in
                    // place; Top 300, Width 120 and actualSize 10 give 290 and 110, and the top
                    // stays at 180.
                    if(m_Container.Width+actualSize > m_Container.MinWidth && ValidateTop(m_TopLeft.Y, m_Container.Width - actualSize))
                    {
                        positionChanged = true;
                        Canvas.SetTop(m_Container, Canvas.GetTop(m_Container) - actualSize);
                        m_Container.Width -= actualSize;
                        m_Size.Height = m_Container.Width;
                    }
                    break;
                case HorizontalAlignment.Right:
                    actualSize = Math.Min(e.HorizontalChange, m_Container.ActualWidth - m_Container.MinWidth);
                    // Growing the width moves the visible top, Top - Width, up by actualSize, so
                    // m_TopLeft.Y follows it. The Canvas top and the visible bottom stay where
                    // they are.
                    if (actualSize < m_Container.Height && ValidateTop(m_TopLeft.Y - actualSize, m_Container.Height))
                    {
                        positionChanged = true;
                        m_Container.Width += actualSize;
                        m_TopLeft.Y -= actualSize;
                        m_Size.Height = m_Container.Width;
                    }
                    break;
            }
            if (positionChanged && PositionChanged != null)
                PositionChanged(this, this.GetScaledSize(), this.GetScaledPosition());
        }

        private void RezizeFlipped(object sender, DragDeltaEventArgs e)
        {
            // For Flipped the transform origin is the centre and the visible box stays on the
            // Canvas box, but opposite edges swap. Local bottom is the visible top, local top the
            // visible bottom, local left the visible right and local right the visible left.
            Thumb resizeControl = sender as Thumb;
            double size, actualSize;
            bool positionChanged = false;
            switch (resizeControl.VerticalAlignment)
            {
                case VerticalAlignment.Bottom:
                    size = Math.Min(e.VerticalChange*-1, m_Container.ActualHeight - m_Container.MinHeight);
                    if (size < m_Container.Height && ValidateTop(m_TopLeft.Y + size, m_Container.Height))
                    {
                        positionChanged = true;
                        Canvas.SetTop(m_Container, Canvas.GetTop(m_Container) + size);
                        m_Container.Height -= size;
                        m_TopLeft.Y += size;
                        m_Size.Height = m_Container.Height;
                    }
                    break;
                case VerticalAlignment.Top:
                    // -VerticalChange * -1 is just VerticalChange, so a positive change shrinks
                    // the height, moving the visible bottom up while the top stays.
                    size = Math.Min(-e.VerticalChange*-1, m_Container.ActualHeight - m_Container.MinHeight);
                    if (size < m_Container.Height && ValidateTop(m_TopLeft.Y, m_Container.Height - size))
                    {
                        positionChanged = true;
                        m_Container.Height -= size;
                        m_Size.Height = m_Container.Height;
                    }
                    break;
            }
            switch (resizeControl.HorizontalAlignment)
            {
                case HorizontalAlignment.Left:
                    // As above, the double negation leaves HorizontalChange, so a positive change
                    // pulls the visible right edge in.
                    actualSize = Math.Min(-e.HorizontalChange*-1, m_Container.ActualWidth - m_Container.MinWidth);
                    if (actualSize < m_Container.Width && ValidateLeft(m_TopLeft.X, m_Container.Width - actualSize))
                    {
                        positionChanged = true;
                        m_Container.Width -= actualSize;
                        m_Size.Width = m_Container.Width;
                    }
                    break;
                case HorizontalAlignment.Right:
                    actualSize = Math.Min(e.HorizontalChange*-1, m_Container.ActualWidth - m_Container.MinWidth);
                    if (actualSize < m_Container.Width && ValidateLeft(m_TopLeft.X + actualSize, m_Container.Width))
                    {
                        positionChanged = true;
                        Canvas.SetLeft(m_Container, Canvas.GetLeft(m_Container) + actualSize);
                        m_Container.Width -= actualSize;
                        m_TopLeft.X += actualSize;
                        m_Size.Width = m_Container.Width;
                    }
                    break;
            }
            if (positionChanged && PositionChanged != null)
                PositionChanged(this, this.GetScaledSize(), this.GetScaledPosition());
        }

        /// <summary>
        /// Adds a subscriber without a lock by combining against a snapshot and retrying if another
        /// thread replaced LayerDropped between the read and the swap, so concurrent adds are not
        /// lost. Every Add/Remove pair below uses the same pattern.
        /// </summary>
        internal void AddMouseDownHandler(MouseDownHandler handler)
        {
            MouseDownHandler prevHandler;
            MouseDownHandler newHandler;
            do
            {
                prevHandler = LayerDropped;
                newHandler = (MouseDownHandler)Delegate.Combine(prevHandler, handler);
            } while (System.Threading.Interlocked.CompareExchange<MouseDownHandler>(ref LayerDropped, newHandler, prevHandler) != prevHandler);
        }

        /// <summary>
        /// Removing a handler that was never added leaves the list unchanged, and removing the last
        /// one sets the event back to null.
        /// </summary>
        internal void RemoveMouseDownHandler(MouseDownHandler handler)
        {
            MouseDownHandler prevHandler;
            MouseDownHandler newHandler;
            do
            {
                prevHandler = LayerDropped;
                newHandler = (MouseDownHandler)Delegate.Remove(prevHandler, handler);
            } while (System.Threading.Interlocked.CompareExchange<MouseDownHandler>(ref LayerDropped, newHandler, prevHandler) != prevHandler);
        }

        /// <summary>
        /// PositionChanged listeners receive the size and position already divided by the zoom.
        /// </summary>
        internal void AddPositionChangedHandler(PositionChangedHandler handler)
        {
            PositionChangedHandler prevHandler;
            PositionChangedHandler newHandler;
            do
            {
                prevHandler = PositionChanged;
                newHandler = (PositionChangedHandler)Delegate.Combine(prevHandler, handler);
            } while (System.Threading.Interlocked.CompareExchange<PositionChangedHandler>(ref PositionChanged, newHandler, prevHandler) != prevHandler);
        }

        internal void RemovePositionChangedHandler(PositionChangedHandler handler)
        {
            PositionChangedHandler prevHandler;
            PositionChangedHandler newHandler;
            do
            {
                prevHandler = PositionChanged;
                newHandler = (PositionChangedHandler)Delegate.Remove(prevHandler, handler);
            } while (System.Threading.Interlocked.CompareExchange<PositionChangedHandler>(ref PositionChanged, newHandler, prevHandler) != prevHandler);
        }

        /// <summary>
        /// Subscribes to LayerSelected, which is raised through the double-click hookup made in
        /// LayoutRoot_Loaded.
        /// </summary>
        internal void AddLoadedHandler(LoadedHandler handler)
        {
            LoadedHandler prevHandler;
            LoadedHandler newHandler;
            do
            {
                prevHandler = LayerSelected;
                newHandler = (LoadedHandler)Delegate.Combine(prevHandler, handler);
            } while (System.Threading.Interlocked.CompareExchange<LoadedHandler>(ref LayerSelected, newHandler, prevHandler) != prevHandler);
        }

        internal void RemoveLoadedHandler(LoadedHandler handler)
        {
            LoadedHandler prevHandler;
            LoadedHandler newHandler;
            do
            {
                prevHandler = LayerSelected;
                newHandler = (LoadedHandler)Delegate.Remove(prevHandler, handler);
            } while (System.Threading.Interlocked.CompareExchange<LoadedHandler>(ref LayerSelected, newHandler, prevHandler) != prevHandler);
        }

        /// <summary>
        /// Subscribes to LayerReleased, which is raised at the end of both move drags and resize
        /// drags.
        /// </summary>
        internal void AddDragCompletedHandler(DragCompletedHandler handler)
        {
            DragCompletedHandler prevHandler;
            DragCompletedHandler newHandler;
            do
            {
                prevHandler = LayerReleased;
                newHandler = (DragCompletedHandler)Delegate.Combine(prevHandler, handler);
            } while (System.Threading.Interlocked.CompareExchange<DragCompletedHandler>(ref LayerReleased, newHandler, prevHandler) != prevHandler);
        }

        internal void RemoveDragCompletedHandler(DragCompletedHandler handler)
        {
            DragCompletedHandler prevHandler;
            DragCompletedHandler newHandler;
            do
            {
                prevHandler = LayerReleased;
                newHandler = (DragCompletedHandler)Delegate.Remove(prevHandler, handler);
            } while (System.Threading.Interlocked.CompareExchange<DragCompletedHandler>(ref LayerReleased, newHandler, prevHandler) != prevHandler);
        }

        /// <summary>
        /// Create the container grid which contains the element and grip line thumbs for resizing
        /// </summary>
        /// <param name="parent"></param>
        private void CreateContainerGird(Grid parent) 
        {
            m_Border = new Border();
            m_Border.Background = m_ContainerBorderBackground;
            m_Border.BorderBrush = m_ContainerBorderBrush;
            // The border thickness and content margin are multiplied by the zoom in force now;
            // later zoom changes do not update them.
            m_Border.BorderThickness = new Thickness(m_ContainerBorderThickness * m_ContainerScale);

            m_ElementPanel.Margin = new Thickness(1 * m_ContainerScale);
            m_Border.Child = m_ElementPanel;
            parent.Children.Add(m_Border);

            // Computes m_RotatedSize and m_OffsetPos for the placement at the end of this method
            // and applies the rotation to the move thumb.
            CalculateContainerSize();

            Cursor cr = Cursors.Arrow;
            // The top and bottom line thumbs lie horizontally on screen only without a quarter
            // turn. For Left and Right they lie along the visible left and right edges, hence the
            // horizontal resize cursor.
            if (m_Rotation == Degrees.None || m_Rotation == Degrees.Flipped)
                cr = Cursors.SizeNS;
            else if (m_Rotation == Degrees.Left || m_Rotation == Degrees.Right)
                cr = Cursors.SizeWE;
            else
                cr = Cursors.Arrow;

            // Each Add is followed by a fixed index lookup, so this sequence assumes m_thumbs is
            // empty on entry. The -4 margins push the 3-pixel lines outward across the border.
            m_thumbs.Add(CreateThumb(3, null, cr, new Thickness(0, -4, 0, 0), VerticalAlignment.Top, HorizontalAlignment.Center)); //resizing line thumb
            parent.Children.Add(m_thumbs[0]);
            m_thumbs.Add(CreateThumb(3, null, cr, new Thickness(0, 0, 0, -4), VerticalAlignment.Bottom, HorizontalAlignment.Center));  //resizing line thumb
            parent.Children.Add(m_thumbs[1]);
            if (m_Rotation == Degrees.None || m_Rotation == Degrees.Flipped)
                cr = Cursors.SizeWE;
            else if (m_Rotation == Degrees.Left || m_Rotation == Degrees.Right)
                cr = Cursors.SizeNS;
            else
                cr = Cursors.Arrow;
            m_thumbs.Add(CreateThumb(null,3, cr, new Thickness(-4, 0, 0, 0), VerticalAlignment.Center, HorizontalAlignment.Left)); //resizing line thumb
            parent.Children.Add(m_thumbs[2]);
            m_thumbs.Add(CreateThumb(null,3, cr, new Thickness(0, 0, -4, 0), VerticalAlignment.Center, HorizontalAlignment.Right));   //resizing line thumb
            parent.Children.Add(m_thumbs[3]);

            // The corner thumbs are 12 by 12 and pushed 7 pixels outward. They carry both
            // alignments, so one drag resizes two edges.
            m_thumbs.Add(CreateThumb(12, 12, Cursors.Arrow, new Thickness(-7, -7, 0, 0), VerticalAlignment.Top, HorizontalAlignment.Left)); //resizing thumb
            parent.Children.Add(m_thumbs[4]);
            m_thumbs.Add(CreateThumb(12, 12, Cursors.Arrow, new Thickness(0, -7, -7, 0), VerticalAlignment.Top, HorizontalAlignment.Right)); //resizing thumb
            parent.Children.Add(m_thumbs[5]);
            m_thumbs.Add(CreateThumb(12, 12, Cursors.Arrow, new Thickness(-7, 0, 0, -7), VerticalAlignment.Bottom, HorizontalAlignment.Left)); //resizing thumb
            parent.Children.Add(m_thumbs[6]);
            m_thumbs.Add(CreateThumb(12, 12, Cursors.Arrow, new Thickness(0, 0, -7, -7), VerticalAlignment.Bottom, HorizontalAlignment.Right)); //resizing thumb
            parent.Children.Add(m_thumbs[7]);

            // The Canvas position is the visible top-left plus the rotation offset, and the layout
            // size is the rotated size.
            Canvas.SetLeft(m_Container, m_TopLeft.X + m_OffsetPos.X);
            Canvas.SetTop(m_Container, m_TopLeft.Y + m_OffsetPos.Y);
            m_Container.Width = m_RotatedSize.Width;
            m_Container.Height = m_RotatedSize.Height;
        }

        /// <summary>
        /// Builds a standalone grid, without handles, that shows the content with the same border,
        /// rotation and placement as the container. The content panel is moved into it, so the
        /// container's old border is left empty and m_Border now refers to this grid's border.
        /// </summary>
        internal Grid CreateBorderedGrid()
        {
            Grid newGrid = new Grid();
            // An element can have only one parent, so the panel is detached from the current
            // border before the new border adopts it.
            if (m_Border != null)
                m_Border.Child = null;
            m_Border = new Border();
            m_Border.Background = m_ContainerBorderBackground;
            m_Border.BorderBrush = m_ContainerBorderBrush;
            m_Border.BorderThickness = new Thickness(m_ContainerBorderThickness * m_ContainerScale);

            m_ElementPanel.Margin = new Thickness(1 * m_ContainerScale);
            m_Border.Child = m_ElementPanel;
            newGrid.Children.Add(m_Border);
            // The rotation transform and its render origin go on the new grid.
            CalculateContainerSize(newGrid);
            // Uses the same placement rule as the move thumb, so the grid lands where the layer is
            // shown.
            Canvas.SetLeft(newGrid, m_TopLeft.X + m_OffsetPos.X);
            Canvas.SetTop(newGrid, m_TopLeft.Y + m_OffsetPos.Y);
            newGrid.Width = m_RotatedSize.Width;
            newGrid.Height = m_RotatedSize.Height;
            return newGrid;
        }

        /// <summary>
        /// Create a thumb (line or point) which is use to indicate that the container is resizable
        /// </summary>
        /// <param name="height"></param>
        /// <param name="width"></param>
        /// <param name="cursor"></param>
        /// <param name="margine"></param>
        /// <param name="ver"></param>
        /// <param name="hor"></param>
        /// <returns></returns>
        private Thumb CreateThumb(double? height,double? width,Cursor cursor, Thickness margine, VerticalAlignment ver, HorizontalAlignment hor)
        {
            Thumb thumb = new Thumb();
            // A null height or width leaves that dimension unset. Every thumb gets the same three
            // resize handlers.
            if (height.HasValue)
                thumb.Height = Convert.ToDouble(height);
            if (width.HasValue)
                thumb.Width = Convert.ToDouble(width);

            thumb.Margin = margine;
            thumb.VerticalAlignment = ver;
            thumb.HorizontalAlignment = hor;
            thumb.Cursor = cursor;
            thumb.DragStarted += new DragStartedEventHandler(ResizeThumb_DragStarted);
            thumb.DragDelta += new DragDeltaEventHandler(ResizeThumb_DragDelta);
            thumb.DragCompleted += new DragCompletedEventHandler(ResizeThumb_DragCompleted);

            // New thumbs follow the current flag, so thumbs made while handles are shown appear at
            // once.
            if (m_ThumbVisible == true)
            {
                thumb.Visibility = Visibility.Visible;
            }
            else
            {
                thumb.Visibility = Visibility.Collapsed;
            }
            return thumb;
        }

        /// <summary>
        /// Derives the layout size and Canvas offset for the current rotation and installs a new
        /// transform whose angle is the Degrees value taken as degrees. For Right with m_Size
        /// 200x100, the thumb becomes 100 wide and 200 high with offset Y -200, placing its Canvas
        /// top 200 above m_TopLeft.Y; for Left the offset is +100.
        /// </summary>
        private void CalculateContainerSize()
        {
            // Reset so that None and Flipped place the thumb exactly at m_TopLeft.
            m_OffsetPos.Y = 0;
            switch (GetRotation())
            {
                case Degrees.Left:
                    m_Container.RenderTransformOrigin = new Point(0, 0);
                    m_RotatedSize.Width = m_Size.Height;
                    m_RotatedSize.Height = m_Size.Width;
                    m_OffsetPos.Y = m_RotatedSize.Width;
                    break;
                // None does not set RenderTransformOrigin, so the origin left by an earlier
                // rotation stays.
                case Degrees.None:
                    m_RotatedSize.Width = m_Size.Width;
                    m_RotatedSize.Height = m_Size.Height;
                    break;
                case Degrees.Right:
                    m_Container.RenderTransformOrigin = new Point(0, 1);
                    m_RotatedSize.Width = m_Size.Height;
                    m_RotatedSize.Height = m_Size.Width;
                    m_OffsetPos.Y = -m_RotatedSize.Height;
                    break;
                case Degrees.Flipped:
                    m_Container.RenderTransformOrigin = new Point(0.5, 0.5);
                    m_RotatedSize.Width = m_Size.Width;
                    m_RotatedSize.Height = m_Size.Height;
                   break;
            }

            RotateTransform rt = new RotateTransform();
            rt.Angle = (double)GetRotation();
            m_Container.RenderTransform = rt;
        }

        /// <summary>
        /// Variant for a grid made by CreateBorderedGrid: it computes the same sizes and offset but
        /// puts the rotation transform on that grid instead of the move thumb.
        /// </summary>
        private void CalculateContainerSize(Grid clone_grid)
        {
            m_OffsetPos.Y = 0;
            switch (GetRotation())
            {
                case Degrees.Left:
                    m_Container.RenderTransformOrigin = new Point(0, 0);
                    m_RotatedSize.Width = m_Size.Height;
                    m_RotatedSize.Height = m_Size.Width;
                    m_OffsetPos.Y = m_RotatedSize.Width;
                    break;
                case Degrees.None:
                    m_RotatedSize.Width = m_Size.Width;
                    m_RotatedSize.Height = m_Size.Height;
                    break;
                case Degrees.Right:
                    clone_grid.RenderTransformOrigin = new Point(0, 1);
                    m_RotatedSize.Width = m_Size.Height;
                    m_RotatedSize.Height = m_Size.Width;
                    m_OffsetPos.Y = -m_RotatedSize.Height;
                    break;
                case Degrees.Flipped:
                    clone_grid.RenderTransformOrigin = new Point(0.5, 0.5);
                    m_RotatedSize.Width = m_Size.Width;
                    m_RotatedSize.Height = m_Size.Height;
                    break;
            }

            RotateTransform rt = new RotateTransform();
            rt.Angle = (double)GetRotation();
            clone_grid.RenderTransform = rt;
        }

        /// <summary>
        /// Applies one visibility to all eight thumbs and records it; any value other than
        /// Collapsed counts as visible.
        /// </summary>
        private void SetThumbVisibility(Visibility visibility)
        {
            foreach (Thumb thumb in m_thumbs)
            {
                thumb.Visibility = visibility;
            }

            if (visibility == Visibility.Collapsed)
                m_ThumbVisible = false;
            else
                m_ThumbVisible = true;
        }

        /// <summary>
        /// Accepts a horizontal span only if it lies strictly inside the parent Canvas, with left
        /// above 0 and right edge below ActualWidth. For a parent 500 wide, left 480 with width 30
        /// reaches 510 and is refused, and left 0 is refused as well.
        /// </summary>
        private bool ValidateLeft(double left, double width)
        {
            if (left <= 0)
                return false;
            if (left + width >= m_Parent.ActualWidth)
                return false;
            return true;
        }

        /// <summary>
        /// Vertical counterpart of ValidateLeft, checked against the parent's ActualHeight;
        /// touching either edge is rejected.
        /// </summary>
        private bool ValidateTop(double top, double height)
        {
            if (top <= 0)
                return false;
            if (top + height >= m_Parent.ActualHeight)
                return false;
            return true;
        }

        /// <summary>
        /// Call after changing rotation, size or position so that the move thumb's transform,
        /// Canvas position and layout size match the stored values. It does not rebuild the border
        /// or handles, so their cursors keep the rotation they were created with.
        /// </summary>
        internal void UpdateMoveThumbLayout()
        {
            CalculateContainerSize();
            Canvas.SetLeft(m_Container, m_TopLeft.X + m_OffsetPos.X);
            Canvas.SetTop(m_Container, m_TopLeft.Y + m_OffsetPos.Y);
            m_Container.Width = m_RotatedSize.Width;
            m_Container.Height = m_RotatedSize.Height;
        }
    }
}
