using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CyraNia.Win32.Controls
{
    /// <summary>
    /// Represents a Panel that paints a vertical gradient inside a rounded border, with a drop shadow and an image.
    /// </summary>
    public class GradientPanel : Panel
    {
        #region Variables

        private Color borderColor = Color.FromArgb(105, 144, 255);
        private Color gradientStartColor = Color.White;
        private Color gradientEndColor = Color.White;
        private Image image;
        private Point imageLocation = new Point(4, 4);
        private int roundCornerRadius = 4;
        private int shadowOffSet = 5;

        #endregion Variables

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public GradientPanel()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
                     ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
            // The corners and the shadow's edge show what lies behind the panel.
            BackColor = Color.Transparent;
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Gets or sets the color of the rounded border.
        /// </summary>
        [Category("Appearance")]
        public Color BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; Invalidate(); }
        }

        /// <summary>
        /// Gets or sets the color at the top of the gradient.
        /// </summary>
        [Category("Appearance")]
        public Color GradientStartColor
        {
            get { return gradientStartColor; }
            set { gradientStartColor = value; Invalidate(); }
        }

        /// <summary>
        /// Gets or sets the color at the bottom of the gradient.
        /// </summary>
        [Category("Appearance")]
        public Color GradientEndColor
        {
            get { return gradientEndColor; }
            set { gradientEndColor = value; Invalidate(); }
        }

        /// <summary>
        /// Gets or sets the image drawn over the gradient at ImageLocation, or null for none.
        /// </summary>
        [Category("Appearance")]
        public Image Image
        {
            get { return image; }
            set { image = value; Invalidate(); }
        }

        /// <summary>
        /// Gets or sets the upper-left corner of the image.
        /// </summary>
        [Category("Appearance")]
        public Point ImageLocation
        {
            get { return imageLocation; }
            set { imageLocation = value; Invalidate(); }
        }

        /// <summary>
        /// Gets or sets the radius of the corners; 0 draws square corners.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(4)]
        public int RoundCornerRadius
        {
            get { return roundCornerRadius; }
            set { roundCornerRadius = value; Invalidate(); }
        }

        /// <summary>
        /// Gets or sets how far the shadow lies to the right of and below the panel; 0 draws no shadow.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(5)]
        public int ShadowOffSet
        {
            get { return shadowOffSet; }
            set { shadowOffSet = value; Invalidate(); }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Paints the shadow, the gradient, the border and the image.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // The shadow takes ShadowOffSet pixels on the right and at the bottom.
            int width = ClientSize.Width - shadowOffSet - 1;
            int height = ClientSize.Height - shadowOffSet - 1;

            if (width > 0 && height > 0)
            {
                Graphics g = e.Graphics;
                g.SmoothingMode = SmoothingMode.AntiAlias;

                if (shadowOffSet > 0)
                {
                    using (GraphicsPath shadow = GetRoundedRectangle(new Rectangle(shadowOffSet, shadowOffSet, width, height)))
                    using (Brush shadowBrush = new SolidBrush(Color.FromArgb(64, Color.Black)))
                        g.FillPath(shadowBrush, shadow);
                }

                Rectangle bounds = new Rectangle(0, 0, width, height);
                using (GraphicsPath path = GetRoundedRectangle(bounds))
                {
                    using (LinearGradientBrush brush = new LinearGradientBrush(bounds, gradientStartColor, gradientEndColor, LinearGradientMode.Vertical))
                        g.FillPath(brush, path);
                    using (Pen pen = new Pen(borderColor))
                        g.DrawPath(pen, path);
                }

                if (image != null)
                    g.DrawImage(image, imageLocation.X, imageLocation.Y, image.Width, image.Height);
            }

            base.OnPaint(e);
        }

        /// <summary>
        /// Returns the outline of the rectangle with corners of RoundCornerRadius.
        /// </summary>
        private GraphicsPath GetRoundedRectangle(Rectangle bounds)
        {
            GraphicsPath path = new GraphicsPath();
            int diameter = System.Math.Min(roundCornerRadius * 2, System.Math.Min(bounds.Width, bounds.Height));

            if (diameter <= 0)
            {
                path.AddRectangle(bounds);
                return path;
            }

            path.AddArc(bounds.X, bounds.Y, diameter, diameter, 180, 90);
            path.AddArc(bounds.Right - diameter, bounds.Y, diameter, diameter, 270, 90);
            path.AddArc(bounds.Right - diameter, bounds.Bottom - diameter, diameter, diameter, 0, 90);
            path.AddArc(bounds.X, bounds.Bottom - diameter, diameter, diameter, 90, 90);
            path.CloseFigure();
            return path;
        }

        #endregion Methods
    }
}
