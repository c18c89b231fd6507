/*
 * Stores a page width and height as an attribute on PageSize members and reads it back by
 * reflection. Each lookup finds the enum field named by the value and uses the first
 * PageSizeAttrib on it, returning null when the field has none.
 */
using System;
using CyraNia.WPF.ImgScan.WIA;
namespace CyraNia.WPF.ImgScan.WIA;

public partial class PageSizeAttrib : Attribute
{
	private float width;

	private float height;

	public float Width
	{
		get
		{
			return width;
		}
		set
		{
			width = value;
		}
	}

	public float Height
	{
		get
		{
			return height;
		}
		set
		{
			height = value;
		}
	}

	public static PageSizeAttrib GetPageSizeValue(PageSize value)
	{
		PageSizeAttrib[] array = value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(PageSizeAttrib), inherit: false) as PageSizeAttrib[];
		if (array.Length != 0)
		{
			return array[0];
		}
		return null;
	}

	public static PageSizeAttrib GetPageInchesSizeValue(PageSize value)
	{
		PageSizeAttrib[] array = value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(PageSizeAttrib), inherit: false) as PageSizeAttrib[];
		if (array.Length != 0)
		{
			// Builds a new attribute with both stored dimensions divided by 1000; for example,
			// 8500 by 11000 becomes 8.5 by 11.
			return new PageSizeAttrib(array[0].Width / 1000f, array[0].Height / 1000f);
		}
		return null;
	}
}
