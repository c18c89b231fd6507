using System;

internal sealed class BufferLoader : ByteStreamBase {
  /// <summary>
  /// The source the buffer is read from.
  /// </summary>
  protected ByteReader Source;

  /// <summary>
  /// Constructs a new BufferLoader with an empty buffer.
  /// </summary>
  /// <param name="filter">
  ///    <para> The source the buffer is read from.</para>
  /// </param>
  public BufferLoader(ByteReader filter) {
    // Starts with a null buffer of length zero until LoadData runs.
    SetValue(null, 0);
    Source = filter;
  }

  /// <summary>
  /// Intentionally does nothing.
  /// </summary>
  public override void Reset() {

  }

  /// <summary>
  /// Reads the whole source into the buffer.
  /// </summary>
  /// <returns>
  ///    <para>
  ///       <see cref="System.Boolean" />
  ///       <see langword="true" />.
  ///    </para>
  /// </returns>
  public override bool LoadData() {
    ExecutionContext engine = Source.GetEngine();
    byte[] values = null;
    uint cch = 0;
    if (!Source.OpenReadStream(out values, out cch)) {
      ExecutionContext.Log(engine, engine.ErrorLevel, StringTable.GetString(-1510116102), StringTable.GetString(-1510116108), new object[0]);
    }
    // Stores whatever the open call left in values and cch even when it failed, so a failed open
    // can leave the buffer null with length zero; cch is a uint cast to int.
    base.SetValue(values, (int) cch);
    // Returns true even when the source could not be opened; failure shows only in the log.
    return true;
  }

  /// <summary>
  /// Logs that the request is not supported.
  /// </summary>
  public override void ReportFailure(int count) {
    var engine = Source.GetEngine();
    ExecutionContext.Log(engine, engine.ErrorLevel, StringTable.GetString(-1510116102), StringTable.GetString(-1510116331), new object[0]);
  }

  /// <summary>
  /// Logs that the request is not supported.
  /// </summary>
  public override bool Reject(ReadContext context, int count) {
    var engine = Source.GetEngine();
    ExecutionContext.Log(engine, engine.ErrorLevel, StringTable.GetString(-1510116102), StringTable.GetString(-1510116331), new object[0]);
    // Always false: reading into a caller's context is not supported.
    return false;
  }

  public override void Finish() {

  }
}
