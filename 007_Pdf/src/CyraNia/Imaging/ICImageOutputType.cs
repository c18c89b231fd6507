/*
 * Output destinations: a file, a byte array or a memory stream.
 */
namespace CyraNia.Imaging
{
	public enum ICImageOutputType
	{
		FileSystem,
		ByteArray,
		MemoryStream	
	}
}
