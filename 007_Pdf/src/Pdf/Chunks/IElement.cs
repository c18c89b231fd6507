/*
 * Element contract: a numeric Type, content and nesting checks, a non-generic chunk list, and
 * Process, which takes a listener and returns a boolean outcome.
 */
using System;
using System.Collections;

namespace Pdf.Chunks
{
  /// <summary>
  /// Processable element contract
  /// </summary>
  internal interface IElement
  {
    int Type { get; }

    bool IsContent();

    bool IsNestable();

    System.Collections.ArrayList Chunks { get; }

    bool Process(Pdf.Listeners.ProcessListener listener);
  }
}
