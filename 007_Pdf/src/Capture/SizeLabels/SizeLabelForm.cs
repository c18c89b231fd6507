/*
 * A small Form with a labelText field and a public LabelPlacement value. Its drawing goes through
 * the OnPaint override, and its response to its own movement goes through OnMove.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Capture.SizeLabels;

internal partial class SizeLabelForm : Form
{
    private string? labelText;

    public LabelPlacement Placement;

    private IContainer? components;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public SizeLabelForm()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void OnPaint(PaintEventArgs e)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void OnMove(EventArgs e)
    {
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
