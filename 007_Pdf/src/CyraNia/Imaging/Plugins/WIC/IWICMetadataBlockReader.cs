/*
 * COM view of a WIC metadata block reader; GetCount bounds the indices accepted by
 * GetReaderByIndex, from zero to count minus one.
 */
using System;
using System.Runtime.InteropServices;

namespace CyraNia.Imaging.Plugins.WIC
{
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("feaa2a8d-b3f3-43e4-b25c-d1de990a1ae1")]
	[ComImport]
	internal interface IWICMetadataBlockReader
	{
		Guid GetContainerFormat();

		int GetCount();

		IWICMetadataReader GetReaderByIndex([In] int nIndex);

		IEnumUnknown GetEnumerator();
	}
}
