/*
 * Stores general scanner session options as plain properties: deskew, border detection, rotation,
 * feeder, auto-feed, auto-scan, duplex and its type, progress display, abort on no paper, image
 * transfer count and a custom data-source flag. Most options are bool?, so null can mean "never
 * set". AbortWhenNoPaperDetected, CustomDSData and ImageXferCount are not nullable and start as
 * false, false and 0. No setter checks its input or touches another field, so the options do not
 * constrain one another; for example, DuplexTypeValue can hold a value while IsDuplexEnabled is
 * false. TwainValues creates one instance on first read.
 */
using System.ComponentModel;
using System.Reflection;
using CyraNia.Shared.ImgScan.Twain;

namespace CyraNia.Win32.ImgScan.Twain {
  [System.Reflection.ObfuscationAttribute(Feature="renaming", ApplyToMembers=true)]
  public class TWCapabilities {
    private object m_ParentObject;

    /// <summary>
    /// Nullable flags: null stands for "no choice made", which differs from an explicit false.
    /// </summary>
    private bool? m_IsAutoDeskewEnabled;

    private bool? m_IsAutoBorderDetectionEnabled;

    private bool? m_IsAutoRotationEnabled;

    private bool? m_IsFeederEnabled;

    private bool? m_IsAutoFeedEnabled;

    private bool? m_IsAutoScanEnabled;

    private bool? m_IsDuplexEnabled;

    /// <summary>
    /// Not nullable, so it reads false until assigned.
    /// </summary>
    private bool m_AbortWhenNoPaperDetected;

    /// <summary>
    /// Null when no duplex type has been recorded; it is stored independently of m_IsDuplexEnabled.
    /// </summary>
    private CAP_DUPLEX? m_DuplexTypeValue;

    private bool? m_ShowProgressIndicator;

    /// <summary>
    /// Plain int with no range check, so any value, negatives included, is stored as given; it
    /// starts at 0.
    /// </summary>
    private int m_ImageXferCount;

    private bool m_CustomDSData;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public TWCapabilities() {  }

    public bool? IsAutoDeskewEnabled {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return m_IsAutoDeskewEnabled; }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set {
        m_IsAutoDeskewEnabled = value;
      }
    }

    public bool? IsAutoBorderDetectionEnabled {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return m_IsAutoBorderDetectionEnabled; }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set {
        m_IsAutoBorderDetectionEnabled = value;
      }
    }

    public bool? IsAutoRotationEnabled {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return m_IsAutoRotationEnabled; }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set {
        m_IsAutoRotationEnabled = value;
      }
    }

    public bool? IsDuplexEnabled {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return m_IsDuplexEnabled; }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set {
        m_IsDuplexEnabled = value;
      }
    }

    /// <summary>
    /// ReadOnlyAttribute only changes how designers such as property grids show this property. The
    /// public setter still accepts assignments from code.
    /// </summary>
    [System.ComponentModel.ReadOnlyAttribute(true)]
    public CAP_DUPLEX? DuplexTypeValue {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return m_DuplexTypeValue; }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set {
        m_DuplexTypeValue = value;
      }
    }

    public bool? IsFeederEnabled {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return m_IsFeederEnabled; }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set {
        m_IsFeederEnabled = value;
      }
    }

    public bool? IsAutoFeedEnabled {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return m_IsAutoFeedEnabled; }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set {
        m_IsAutoFeedEnabled = value;
      }
    }

    /// <summary>
    /// The setter is declared before the getter here; accessor order has no effect on behaviour.
    /// </summary>
    public bool? IsAutoScanEnabled {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set {
        m_IsAutoScanEnabled = value ;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return m_IsAutoScanEnabled; }
    }

    public bool AbortWhenNoPaperDetected {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return m_AbortWhenNoPaperDetected; }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set { m_AbortWhenNoPaperDetected = value; }
    }

    public bool? ShowProgressIndicator {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return m_ShowProgressIndicator; }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set {
        m_ShowProgressIndicator = value;
      }
    }

    /// <summary>
    /// Whatever count is assigned is returned unchanged. Nothing in this class counts transfers or
    /// updates the value.
    /// </summary>
    public int ImageXferCount {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return m_ImageXferCount; }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set { m_ImageXferCount = value; }
    }

    /// <summary>
    /// A plain flag with no side effects; it stays false until assigned.
    /// </summary>
    public bool CustomDSData {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get {
        return m_CustomDSData;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set {
        m_CustomDSData = value;
      }
    }
  }
}
