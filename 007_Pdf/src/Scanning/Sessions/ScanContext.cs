/*
 * Session contract with an active flag, a message-filter result, a native handle, and a Dispose
 * method.
 */
using System;

namespace Scanning.Sessions
{
  internal interface ScanContext
  {
    bool GetIsActive();

    void SetIsActive(bool p0);

    bjy.MessageFilter GetResult();

    void SetResult(bjy.MessageFilter p0);

    IntPtr GetHandle(); 

    void Dispose();
  }
}
