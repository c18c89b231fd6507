/*
 * Wraps one MemoryStreamBuffer: GetStream returns it, and SetStream passes streams into it.
 */
using System.IO;

internal sealed class FileState : IStreamHolder
{
	private MemoryStreamBuffer buffer = new MemoryStreamBuffer();

	public Stream GetStream()
	{
		return buffer;
	}

	public void SetStream(Stream stream)
	{
		buffer.hyy(stream);
	}
}
