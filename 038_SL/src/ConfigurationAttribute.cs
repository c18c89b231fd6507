/*
 * An attribute usable on nearly any code element and repeatable on the same one, holding four
 * options that can be set: Enabled, Persistent and Required, which all start true, and a Key
 * string.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum |
                AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event |
                AttributeTargets.Interface | AttributeTargets.Parameter | AttributeTargets.Delegate,
                AllowMultiple = true, Inherited = false)]
internal sealed class ConfigurationAttribute : Attribute
{
  private bool _Enabled;
  private bool _Persistent;
  private string _Key;
  private bool _Required;

  public ConfigurationAttribute()
  {
    _Enabled = true;
    _Persistent = true;
    // The default key is resolved when the attribute is constructed, and setting Key replaces it.
    _Key = StringResolver.ResolveString(-1070884644);
    _Required = true;
  }

  public bool Enabled
  {
    get
    {
      return _Enabled;
    }
    set
    {
      _Enabled = value;
    }
  }

  public bool Persistent
  {
    get
    {
      return _Persistent;
    }
    set
    {
      _Persistent = value;
    }
  }

  public string Key
  {
    get
    {
      return _Key;
    }
    set
    {
      _Key = value;
    }
  }

  public bool Required
  {
    get
    {
      return _Required;
    }
    set
    {
      _Required = value;
    }
  }
}
