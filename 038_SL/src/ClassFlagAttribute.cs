/*
 * An assembly-level attribute, allowed once per assembly, with an enabled flag fixed by the
 * constructor and a visible flag that starts true and can be changed.
 */
using System;
using System.Runtime.InteropServices;

[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false, Inherited = false)]
[ComVisible(true)]
internal sealed class ClassFlagAttribute : Attribute
{
  private bool _Enabled;
  private bool _Visible;

  public ClassFlagAttribute(bool enabled)
  {
    _Enabled = enabled;
    _Visible = true;
  }

  public bool IsEnabled()
  {
    return _Enabled;
  }

  public bool Visible
  {
    get
    {
      return _Visible;
    }
    set
    {
      _Visible = value;
    }
  }
}
