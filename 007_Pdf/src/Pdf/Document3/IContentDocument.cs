/*
 * Document contract that extends ProcessListener, so any implementation also accepts elements
 * through Add. Beside that it handles open and close, margins, compression and encryption flags,
 * page count and its reset, commit, reset, and adding or removing row-source handlers.
 */
using System.ComponentModel;

namespace Pdf.Document3
{
  internal interface IContentDocument : Pdf.Listeners.ProcessListener
  {
    void Open();
    void Close();

    bool HasContent();

    bool ApplyContainer(aom.Container p0);

    bool SetMargins(float p0, float p1, float p2, float p3);

    bool SetCompressed(bool p0);

    bool SetEncrypted(bool p0);

    void SetPageCount(int p0);

    void Commit();

    void AddChunkHandler(ano.IRowSource p0);

    void Reset();

    void RemoveChunkHandler(ano.IRowSource p0);

    void ResetPageCount();
  }
}
