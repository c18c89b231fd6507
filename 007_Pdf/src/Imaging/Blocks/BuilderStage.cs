/*
 * Contract for a stage that can be enabled, prepared, finished, and can copy blocks between jagged
 * byte arrays.
 */
namespace Imaging.Blocks
{
  internal interface BuilderStage
  {
    void SetEnabled(bool p0);

    void CopyBlocks(byte[][] p0, int p1, byte[][] p2, int p3, int p4);

    void Prepare();

    void Finish();
  }
}
