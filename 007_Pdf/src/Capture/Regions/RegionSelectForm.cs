/*
 * A Form subclass that holds the state of a mouse-drag selection: start, current and end points,
 * an isSelecting flag, and a companion SizeLabelForm for size text. Three handlers with WinForms
 * mouse-event signatures (down, move, up) share this state. GetSizeText builds the label text, and
 * Rect is the read-only property through which callers read the chosen rectangle.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using Capture.SizeLabels;

namespace Capture.Regions;

internal class RegionSelectForm : Form
{
    private Point startPoint;

    private Point currentPoint;

    private Point endPoint;

    private bool isSelecting;

    private SizeLabelForm sizeLabel;

    private IContainer? components;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public RegionSelectForm()
    {
    }

    public Rectangle Rect
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return default;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnSelectionMouseDown(object? sender, MouseEventArgs? e)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnSelectionMouseMove(object? sender, MouseEventArgs? e)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnSelectionMouseUp(object? sender, MouseEventArgs? e)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private string GetSizeText()
    {
        return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void Dispose(bool disposing)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void InitializeComponent()
    {
    }
}
