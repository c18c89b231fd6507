/*
 * Four image acquisition modes, numbered 0 to 3 in declaration order.
 */
namespace CyraNia.WPF.ImgScan;

public enum ICImageAcquireMode
{
	Auto,
	Single,
	Append,
	Insert
}
