/*
 * Which pages a save covers: one page, a range, or all of them.
 */
using System;

namespace CyraNia.Imaging
{
	public enum ICImageSavePageOptions
	{
		Page,
		Range,
		All	
	}
}
