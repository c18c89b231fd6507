/*
 * Binds WIC's fast metadata encoder over COM; edits made through its query writer take effect on
 * Commit.
 */
using System;
using System.Runtime.InteropServices;

namespace CyraNia.Imaging.Plugins.WIC
{
	[Guid("b84e2c09-78c9-4ac4-8bd3-524ae1663a2f")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[ComImport]
	internal interface IWICFastMetadataEncoder
	{
		void Commit();

		IWICMetadataQueryWriter GetMetadataQueryWriter();
	}
}
