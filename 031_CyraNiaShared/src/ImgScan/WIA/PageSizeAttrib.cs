/*
 * Attaches a width and height to PageSize enum members and reads them back by reflection. Both
 * static helpers look up the enum field whose name matches the value, take the first
 * PageSizeAttrib on it, and return null if there is none. One returns that attribute as is, the
 * other a copy with both sides divided by 1000.
 */
using System;

namespace CyraNia.Shared.ImgScan.WIA
{
  public partial class PageSizeAttrib : Attribute
  {
    private float width;
    private float height;

    public float Width
    {
      get
      {
        return this.width;
      }
      set
      {
        this.width = value;
      }
    }

    public float Height
    {
      get
      {
        return this.height;
      }
      set
      {
        this.height = value;
      }
    }

    public static PageSizeAttrib GetPageSizeValue(PageSize value)
    {
      PageSizeAttrib[] attributes = value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof (PageSizeAttrib), false) as PageSizeAttrib[];
      if (attributes.Length != 0)
        return attributes[0];
      return (PageSizeAttrib) null;
    }

    /// <summary>
    /// Dividing by 1000 means a member tagged 8500 by 11000 yields 8.5 by 11; the result is a new
    /// instance, not the stored attribute.
    /// </summary>
    public static PageSizeAttrib GetPageInchesSizeValue(PageSize value)
    {
      PageSizeAttrib[] attributes = value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof (PageSizeAttrib), false) as PageSizeAttrib[];
      if (attributes.Length == 0)
        return (PageSizeAttrib) null;
      return new PageSizeAttrib(attributes[0].Width / 1000f, attributes[0].Height / 1000f);
    }
  }
}
