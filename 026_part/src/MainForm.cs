using System;
using System.Drawing;
using System.Windows.Forms;

internal sealed partial class MainForm : Form
{
    public delegate string TextProvider();
    private string _prevString;
    public TextProvider textSource;
    private System.ComponentModel.IContainer components;

    public MainForm()
    {
        InitializeComponent();

        _prevString = string.Empty;
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);

        if (textSource != null)
        {
            string s = textSource();
            // Draws on every paint, as the background has just been erased, and keeps the last
            // drawn value. With no provider set, nothing is drawn.
            e.Graphics.DrawString(s, this.Font, new SolidBrush(Color.Black), new Point(3, 3));
            _prevString = s;
        }
    }

    protected override void OnMove(EventArgs e)
    {
        base.OnMove(e);
        // Moving the window forces a repaint, which queries the text provider again.
        this.Invalidate();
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
