/// <summary>
/// Collects single bytes into a caller-supplied array, starting at a given offset, and passes a
/// full array to the subclass's FlushBuffer. SetBuffer must run before any WriteByte.
/// </summary>
internal abstract class ByteWriterBase
{
  private byte[] buffer;

  private int position;

  private int remaining;

  public abstract void Reset();

  protected void SetBuffer(byte[] target, int offset)
  {
    buffer = target;
    remaining = target.Length - offset;
    position = offset;
  }

  protected int GetRemaining()
  {
    return remaining;
  }

  public virtual bool WriteByte(int value)
  {
    buffer[position] = (byte)value;
    position++;
    remaining--;
    // A failed flush is only reported on the write that filled the last slot.
    if (remaining == 0 && !FlushBuffer())
    {
      return false;
    }
    return true;
  }

  public abstract bool FlushBuffer();

  public abstract void Finish();
}
