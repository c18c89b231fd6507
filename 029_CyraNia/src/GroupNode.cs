/*
 * Composite filter whose ApplyKernel passes its arguments unchanged to each added child, in the
 * order they were added.
 */
using System.Collections;

internal sealed class GroupNode : IKernelFilter
{
    protected ArrayList Children = new ArrayList();

    public GroupNode()
    {
    }

    public void AddChild(IKernelFilter child)
    {
        this.Children.Add(child);
    }

    public void ApplyKernel(ImageKernel param, float[][] colorMatrix, float[] palette, int height, int y, BrushBase[] colorScale)
    {
        // A null child or one that throws ends the loop, so the children after it are skipped.
        foreach (var plugin in this.Children)
        {
            ((IKernelFilter)plugin).ApplyKernel(param, colorMatrix, palette, height, y, colorScale);
        }
    }
}
