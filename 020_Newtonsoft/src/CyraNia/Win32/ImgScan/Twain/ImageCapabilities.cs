/*
 * Holds the image-related choices for one scan: transfer mechanism, file format, pixel type, paper
 * orientation and size, X and Y resolution, brightness, contrast, blank-page discarding, units and
 * a scan area. Most properties are a plain get and set over their own backing field. The
 * exceptions are ICapabilitiesValues, which creates its TWImageCapabilitiesValues on first read,
 * and BrightnessValue and ContrastValue, which report 0 instead of null. Nullable fields keep "not
 * chosen" apart from any real value, while the non-nullable enum fields start at their enum's
 * default. TwainValues owns one instance and creates it on first read.
 */
using System.Reflection;
using CyraNia.Shared.ImgScan.Twain;

namespace CyraNia.Win32.ImgScan.Twain {
  [System.Reflection.ObfuscationAttribute(Feature="renaming", ApplyToMembers=true)]
  public class ImageCapabilities {
    private object m_ParentObject;
    private TWImageCapabilitiesValues m_ICapabilitiesValues;

    /// <summary>
    /// Not nullable, so until assigned it holds the enum's default, numeric zero, rather than an
    /// unset marker.
    /// </summary>
    private ICAP_XFERMECH m_ImageXferMech;

    private ICAP_IMAGEFILEFORMAT m_ImageFileFormatValue;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public ImageCapabilities() { }

    /// <summary>
    /// A null field is replaced with a new, empty TWImageCapabilitiesValues on the first read, so a
    /// read never yields null. Assigning null makes the next read build a fresh instance, and
    /// whatever lists the old one held are dropped.
    /// </summary>
    public TWImageCapabilitiesValues ICapabilitiesValues {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get {
        if (m_ICapabilitiesValues == null)
          m_ICapabilitiesValues = new TWImageCapabilitiesValues();

        return m_ICapabilitiesValues;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set { m_ICapabilitiesValues = value; }
    }

    public ICAP_XFERMECH ImageXferMech {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get {
        // The getter yields the stored mechanism in every case, NativeTransfer included.
        if (m_ImageXferMech == ICAP_XFERMECH.NativeTransfer)
          return ICAP_XFERMECH.NativeTransfer;

        return m_ImageXferMech;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set { m_ImageXferMech = value; }
    }

    public ICAP_IMAGEFILEFORMAT ImageFileFormatValue {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get {
        return m_ImageFileFormatValue;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set { m_ImageFileFormatValue = value; }
    }

    private ICAP_PIXELTYPE m_PixelTypeValue;

    public ICAP_PIXELTYPE PixelTypeValue {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get {
        return m_PixelTypeValue;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set { m_PixelTypeValue = value; }
    }

    /// <summary>
    /// Null stands for "no orientation set" and is kept apart from every ICAP_ORIENTATION member.
    /// </summary>
    private ICAP_ORIENTATION? m_PaperOrientationValue;
    public ICAP_ORIENTATION? PaperOrientationValue {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get {
        return m_PaperOrientationValue;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set { m_PaperOrientationValue = value; }
    }

    /// <summary>
    /// Null stands for "no paper size set"; any assigned ICAP_SUPPORTEDSIZES value is stored as
    /// given.
    /// </summary>
    private ICAP_SUPPORTEDSIZES? m_PaperSizeValue;
    public ICAP_SUPPORTEDSIZES? PaperSizeValue {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get {
        return m_PaperSizeValue;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set { m_PaperSizeValue = value; }
    }

    /// <summary>
    /// Resolution is stored per axis as float?, so X and Y can differ or be left unset
    /// independently, for example X at 300 with Y still null.
    /// </summary>
    private float? m_XResolutionValue;
    public float? XResolutionValue {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get {
        return m_XResolutionValue;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set { m_XResolutionValue = value; }
    }

    private float? m_YResolutionValue;
    public float? YResolutionValue {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get {
        return m_YResolutionValue;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set { m_YResolutionValue = value; }
    }

    //Brightness
    private bool? m_IsAutoBrightEnabled;
    /// <summary>
    /// Null means auto brightness was never chosen, which differs from an explicit false.
    /// </summary>
    public bool? IsAutoBrightEnabled {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get {
        return m_IsAutoBrightEnabled;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set { m_IsAutoBrightEnabled = value; }
    }

    private int? m_BrightnessValue;
    public int? BrightnessValue {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get {
        // Null is reported as 0, so this getter never yields null even though the type is int?.
        // Through this property an unset brightness looks the same as an explicit 0.
        if (m_BrightnessValue == null)
          return 0;

        return m_BrightnessValue;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set { m_BrightnessValue = value; }
    }

    //Contrast
    private int? m_ContrastValue;
    public int? ContrastValue {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get {
        // Same rule as brightness: an unset contrast reads as 0, so null never reaches the caller.
        if (m_ContrastValue == null)
          return 0;

        return m_ContrastValue;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set { m_ContrastValue = value; }
    }

    //Auto Remove Blank pahes
    private ICAP_AUTODISCARDBLANKPAGES? m_IsAutoRemoveBlankPagesEnabled;
    /// <summary>
    /// Typed as an ICAP_AUTODISCARDBLANKPAGES enum rather than a bool, so the value is one of that
    /// enum's members, or null when unset.
    /// </summary>
    public ICAP_AUTODISCARDBLANKPAGES? IsAutoRemoveBlankPagesEnabled {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get {
        return m_IsAutoRemoveBlankPagesEnabled;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set { m_IsAutoRemoveBlankPagesEnabled = value; }
    }

    /// <summary>
    /// Not nullable, so it starts at the default ICAP_UNITS value, numeric zero.
    /// </summary>
    private ICAP_UNITS m_UnitsValue;
    public ICAP_UNITS UnitsValue {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get {
        return m_UnitsValue;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set { m_UnitsValue = value; }
    }

    /// <summary>
    /// Unlike ICapabilitiesValues, this field is not created on read. It holds whatever was last
    /// assigned, starting from AreaSettings' default.
    /// </summary>
    private AreaSettings m_AreaSettings;
    public AreaSettings AreaRegion {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get {
        return m_AreaSettings;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set { m_AreaSettings = value; }
    }
  }
}
