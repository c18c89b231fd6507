/*
 * Holds the lists of values offered for each image setting: transfer mechanisms, file formats,
 * pixel types, paper sizes, orientations, and X and Y resolutions. Every list field stays null
 * until a caller assigns one, because neither the constructor nor the getters create lists, so a
 * reader must handle null before iterating. The getters return the stored list itself, so changes
 * made through a returned list are seen by every other holder of that list. ImageCapabilities
 * creates one instance on first read of its ICapabilitiesValues property.
 */
using System.Collections.Generic;
using System.Reflection;
using CyraNia.Shared.ImgScan.Twain;

namespace CyraNia.Win32.ImgScan.Twain {
  [System.Reflection.ObfuscationAttribute(Feature="renaming", ApplyToMembers=true)]
  public class TWImageCapabilitiesValues {
    private object m_ParentObject;
    private List<ICAP_XFERMECH> m_ImageXferMechs;

    private List<ICAP_IMAGEFILEFORMAT> m_ImageFormats;

    private List<ICAP_PIXELTYPE> m_PixelTypes;
    private List<ICAP_SUPPORTEDSIZES> m_PaperSizes;
    private List<ICAP_ORIENTATION> m_PaperOrientations;
    /// <summary>
    /// Resolutions are kept per axis, so the X and Y lists can differ in length and content; one
    /// might hold 100, 200 and 300 while the other holds only 300.
    /// </summary>
    private List<float> m_XResolutions;
    private List<float> m_YResolutions;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public TWImageCapabilitiesValues() { }
    
    public List<ICAP_XFERMECH> ImageXferMechs {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return m_ImageXferMechs; }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set { m_ImageXferMechs = value; }
    }

    /// <summary>
    /// Backed by m_ImageFormats. The property name differs from its field's, so a search by name
    /// should use both.
    /// </summary>
    public List<ICAP_IMAGEFILEFORMAT> ImageFileFormats {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return m_ImageFormats; }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set { m_ImageFormats = value; }
    }

    public List<ICAP_SUPPORTEDSIZES> PaperSizes {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return m_PaperSizes; }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set { m_PaperSizes = value; }
    }
    /// <summary>
    /// The returned list is the stored instance, so adding a pixel type through it changes this
    /// object without any setter call.
    /// </summary>
    public List<ICAP_PIXELTYPE> PixelTypes {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get {
        return m_PixelTypes;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set { m_PixelTypes = value; }
    }

    public List<ICAP_ORIENTATION> PaperOrientations {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get {
        return m_PaperOrientations;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set { m_PaperOrientations = value; }
    }

    public List<float> XResolutions {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get {
        return m_XResolutions;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set { m_XResolutions = value; }
    }

    public List<float> YResolutions {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get {
        return m_YResolutions;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set { m_YResolutions = value; }
    }
  }
}
