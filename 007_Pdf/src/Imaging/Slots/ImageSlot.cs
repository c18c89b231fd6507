/*
 * Pairs an integer index and count with a renderer reference.
 */
namespace Imaging.Slots
{
  internal struct ImageSlot
  {
    public int Index;
    public int Count;
    public App.Rendering.Renderer Renderer;
  }
}
