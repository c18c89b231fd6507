/*
 * Groups one TWCapabilities and one ImageCapabilities so a whole configuration can be passed
 * around or replaced as a unit; Settings keeps two such groups. Both getters create their object
 * on first read when the field is null. A fresh TwainValues therefore yields usable,
 * default-filled capability objects without any setup. Assigning null resets that part, and the
 * next read builds a new, empty instance.
 */
using System.ComponentModel;
using System.Reflection;

namespace CyraNia.Win32.ImgScan.Twain {
  [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Never)]
  [System.ComponentModel.BrowsableAttribute(false)]
  [System.Reflection.ObfuscationAttribute(Feature="renaming", ApplyToMembers=true)]
  public class TwainValues {
    private TWCapabilities m_TwainCapabilities;

    private ImageCapabilities m_TwainICapabilities;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public TwainValues() { }

    public TWCapabilities TwainCapabilities {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get {
        if (m_TwainCapabilities == null)
          m_TwainCapabilities = new TWCapabilities();
        return m_TwainCapabilities;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set { m_TwainCapabilities = value; }
    }

    public ImageCapabilities TwainICapabilities {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get {
        if (m_TwainICapabilities == null)
          m_TwainICapabilities = new ImageCapabilities();

        return m_TwainICapabilities;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set { m_TwainICapabilities = value; }
    }
  }
}
