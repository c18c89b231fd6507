/*
 * COM view of a WIC metadata block writer, which extends the block reader with ways to copy, add,
 * replace and remove metadata writers.
 */
using System;
using System.Runtime.InteropServices;

namespace CyraNia.Imaging.Plugins.WIC
{
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("08fb9676-b444-41e8-8dbe-6a53a542bff1")]
	internal interface IWICMetadataBlockWriter : IWICMetadataBlockReader
	{
		/// <summary>
		/// Base members are redeclared with new so they keep their vtable slots ahead of the writer
		/// methods.
		/// </summary>
		new Guid GetContainerFormat();

		new int GetCount();

		new IWICMetadataReader GetReaderByIndex([In] int nIndex);

		new IEnumUnknown GetEnumerator();

		void InitializeFromBlockReader([In] IWICMetadataBlockReader pIMDBlockReader);

		IWICMetadataWriter GetWriterByIndex([In] int nIndex);

		void AddWriter([In] IWICMetadataWriter pIMetadataWriter);

		void SetWriterByIndex([In] int nIndex, [In] IWICMetadataWriter pIMetadataWriter);

		void RemoveWriterByIndex([In] int nIndex);
	}
}
