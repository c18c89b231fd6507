/*
 * Image transfer modes, with Native as the default zero value.
 */
using System;

namespace CyraNia.Imaging
{
	public 	enum ICImageTransferMode
	{
		Native,
		File,
		Memory		
	}
}
