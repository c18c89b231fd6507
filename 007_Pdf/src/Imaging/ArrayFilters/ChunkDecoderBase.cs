/*
 * Contract that takes a palette sink and filters three-level byte arrays, with TryFilter returning
 * a success flag.
 */
namespace Imaging.ArrayFilters
{
  internal interface ChunkDecoderBase
  {
    void SetPalette(bfg.ChunkSink p0);

    bool TryFilter(byte[][][] p0);
  }
}
