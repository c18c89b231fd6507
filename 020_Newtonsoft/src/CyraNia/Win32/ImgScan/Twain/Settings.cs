/*
 * Keeps process-wide scanner settings in static state. That state is two separate TwainValues
 * instances, CurrentValues and Values, each created on first read if null, plus a list of
 * CapabilityValues. Because every member is static, all callers in the process share the same
 * objects. Replacing CurrentValues or Values through a setter therefore changes what every later
 * reader sees. CustomCapabilities returns the list itself, not a copy, so adding to it changes the
 * shared state directly.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using CyraNia.Win32.ImgScan.Twain;
using System.Xml.Serialization;

namespace CyraNia.Win32.ImgScan.Twain {
  [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Never)]
  [System.ComponentModel.BrowsableAttribute(false)]
  [System.Reflection.ObfuscationAttribute(Feature="renaming", ApplyToMembers=true)]
  public class Settings {
    /// <summary>
    /// Created once during type initialisation and never replaced, since the property has no
    /// setter; callers change it in place.
    /// </summary>
    static List<CapabilityValues> m_CustomCapabilities = new List<CapabilityValues>();

    private static TwainValues m_CurrentValues;

    [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Never)]
    [System.ComponentModel.BrowsableAttribute(false)]
    [System.ComponentModel.ReadOnlyAttribute(true)]
    public static TwainValues CurrentValues {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get {
        // Assigning null through the setter makes the next read create a new, empty TwainValues.
        if (m_CurrentValues == null)
          m_CurrentValues = new TwainValues();
        return m_CurrentValues;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set { m_CurrentValues = value; }
    }

    private static TwainValues m_Values;
    [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Never)]
    [System.ComponentModel.BrowsableAttribute(false)]
    public static TwainValues Values {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get {
        // Separate from m_CurrentValues: the two properties never share an instance unless a
        // caller assigns the same object to both.
        if (m_Values == null)
          m_Values = new TwainValues();
        return m_Values;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set { m_Values = value; }
    }

    public static List<CapabilityValues> CustomCapabilities {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return m_CustomCapabilities; }
    }
  }
}
