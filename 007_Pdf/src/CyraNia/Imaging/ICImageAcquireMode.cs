/*
 * Image acquisition modes, with Auto as the default zero value.
 */
using System;
using System.Drawing.Drawing2D;

namespace CyraNia.Imaging
{
	public enum ICImageAcquireMode
	{
		Auto,
		Single,
		Append,
		Insert	
	}
}
