/*
 * Holds the corner points of a snip region on a maximized cross-cursor form and feeds the region's
 * size to a MainForm caption window, whose paint handler calls showPreview for its text.
 */
using System.Drawing;
using System.Windows.Forms;

internal sealed partial class CropForm : Form
{
    private Point _startPoint;
    private Point _snipStart;
    private Point _snipEnd;
    private bool _cancelSnip;
    private MainForm _toolForm = null;
    private System.ComponentModel.IContainer components;

    public CropForm()
    {
        InitializeComponent();

        _snipStart = new Point();
        _snipEnd = new Point();
        WindowState = FormWindowState.Maximized;
        _cancelSnip = false;
        
        this.Cursor = Cursors.Cross;

        _toolForm = new MainForm();
        // The caption reads the points only when it paints, so it shows their values as of its
        // last repaint.
        _toolForm.textSource = new MainForm.TextProvider(showPreview);
    }

    // Status text of the caption window: the size of the region being snipped.
    private string showPreview()
    {
        // Abs keeps drags in any direction positive: start (10,40) and end (4,100) give "6 x 60".
        return string.Format("{0} x {1}", System.Math.Abs(_snipEnd.X - _snipStart.X), System.Math.Abs(_snipEnd.Y - _snipStart.Y));
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
}
