/*
 * Describes one capability as attribute metadata: whether it is read-only, its TWON container
 * type, its TWTY value type and an enum type for its values. The constructor fills all four
 * fields. Each property reads or replaces exactly one of them, so an instance can still be changed
 * after it is obtained through reflection. A static lookup takes a CAPABILITIES value and returns
 * a CapAttrib.
 */
using System;
using System.Windows.Forms;
using CyraNia.Shared.ImgScan.Twain;

namespace CyraNia.Win32.ImgScan.Twain {
  public class CapAttrib : Attribute {
    bool isReadOnly;
    TWON conType;
    TWTY valuetype;
    Type enumType;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public CapAttrib(bool readOnly, TWON containerType, TWTY valueType, Type enumType) {
      isReadOnly = readOnly;
      conType = containerType;
      valuetype = valueType;
      this.enumType = enumType;
    }

    public bool ReadOnly {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get {
        return isReadOnly;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set { isReadOnly = value; }
    }

    public TWON ContainerType {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get {
        return conType;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set { conType = value; }
    }

    public TWTY ValueType {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get {
        return valuetype;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set { valuetype = value; }
    }

    public System.Type EnumType {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return enumType; }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set { enumType = value; }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static CapAttrib GetCapabilityValue(CAPABILITIES value) {
      return default(CapAttrib);
    }
  }
}
