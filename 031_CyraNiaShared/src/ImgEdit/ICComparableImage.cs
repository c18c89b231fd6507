/*
 * Describes an image to compare against: raw bytes, an ID, a fingerprint string, a rectangular
 * zone, a visual-compare flag and an accepted percentage. Each property either uses its local
 * field or, when a parent object was given, reads and writes the parent's member of the same name
 * by reflection. Most properties go through parent fields, but ImageZone goes through a parent
 * property. LoadDefinition and SaveDefinition round-trip an instance through the helper's binary
 * serialization as a string.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using CyraNia.Utilities;

namespace CyraNia.Shared.ImgEdit
{
  [DataContractAttribute]
  public class ICComparableImage
  {
    /// <summary>
    /// When set, every property bypasses the local fields below.
    /// </summary>
    private object m_ParentObject;

    private byte[] m_ImageSource;
    private string m_ImageID = string.Empty;
    private string m_ImageFingerPrint = string.Empty;
    private ICRectangle m_ImageZone = new ICRectangle(0, 0, 0, 0);
    private string m_ImageZoneFingerPrint = string.Empty;
    private bool m_IsVisualCompare = false;
    private int m_AcceptedPercent = 100;

    public ICComparableImage()
    {
    }

    /// <summary>
    /// Hidden from designers and IntelliSense. The parent must carry fields named ImageSource,
    /// ImageFingerPrint, ImageID, IsVisualCompare and AcceptedPercent, and a property named
    /// ImageZone, because each accessor looks up exactly that member kind.
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public ICComparableImage(object parent)
    {
      m_ParentObject = parent;
    }

    /// <summary>
    /// Standalone form; the array reference is stored as given, without a copy, and may be null.
    /// </summary>
    public ICComparableImage(byte[] ImageSource, string ImageID)
    {
      m_ImageSource = ImageSource;
      m_ImageID = ImageID;
    }

    public byte[] ImageSource
    {
      get
      {
        if (m_ParentObject != null)
          return (byte[])m_ParentObject.GetType().InvokeMember("ImageSource", System.Reflection.BindingFlags.GetField, null, m_ParentObject, null);
        else
          return m_ImageSource;
      }
      set
      {
        if (m_ParentObject != null)
          m_ParentObject.GetType().InvokeMember("ImageSource", System.Reflection.BindingFlags.SetField, null, m_ParentObject, new object[] { value });
        else
          m_ImageSource = value;
      }
    }

    public string ImageFingerPrint
    {
      get
      {
        if (m_ParentObject != null)
          return (string)m_ParentObject.GetType().InvokeMember("ImageFingerPrint", System.Reflection.BindingFlags.GetField, null, m_ParentObject, null);
        else
          return m_ImageFingerPrint;
      }
      set
      {
        if (m_ParentObject != null)
          m_ParentObject.GetType().InvokeMember("ImageFingerPrint", System.Reflection.BindingFlags.SetField, null, m_ParentObject, new object[] { value });
        else
          m_ImageFingerPrint = value;
      }
    }

    public string ImageID
    {
      get
      {
        if (m_ParentObject != null)
          return (string)m_ParentObject.GetType().InvokeMember("ImageID", System.Reflection.BindingFlags.GetField, null, m_ParentObject, null);
        else
          return m_ImageID;
      }
      set
      {
        if (m_ParentObject != null)
          m_ParentObject.GetType().InvokeMember("ImageID", System.Reflection.BindingFlags.SetField, null, m_ParentObject, new object[] { value });
        else
          m_ImageID = value;
      }
    }

    public ICRectangle ImageZone
    {
      get
      {
        // Builds a new ICRectangle from whatever the parent's ImageZone property returns. The
        // setter hands the ICRectangle to the parent unchanged, so the parent property must accept
        // that type.
        if (m_ParentObject != null)
          return new ICRectangle(m_ParentObject.GetType().InvokeMember("ImageZone", System.Reflection.BindingFlags.GetProperty, null, m_ParentObject, null));
        else
          return m_ImageZone;
      }
      set
      {
        if (m_ParentObject != null)
          m_ParentObject.GetType().InvokeMember("ImageZone", System.Reflection.BindingFlags.SetProperty, null, m_ParentObject, new object[] { value });
        else
          m_ImageZone = value;
      }
    }

    public bool IsVisualCompare
    {
      get
      {
        if (m_ParentObject != null)
          return (bool)m_ParentObject.GetType().InvokeMember("IsVisualCompare", System.Reflection.BindingFlags.GetField, null, m_ParentObject, null);
        else
          return m_IsVisualCompare;
      }
      set
      {
        if (m_ParentObject != null)
          m_ParentObject.GetType().InvokeMember("IsVisualCompare", System.Reflection.BindingFlags.SetField, null, m_ParentObject, new object[] { value });
        else
          m_IsVisualCompare = value;
      }
    }

    public int AcceptedPercent
    {
      get
      {
        // Convert.ToInt32 accepts any convertible value in the parent field, so a short 80 or a
        // string "80" both read as 80, unlike the strict casts in the other getters.
        if (m_ParentObject != null)
          return System.Convert.ToInt32(m_ParentObject.GetType().InvokeMember("AcceptedPercent", 
            System.Reflection.BindingFlags.GetField, null, m_ParentObject, null));
        else
          return m_AcceptedPercent;
      }
      set
      {
        // The setter passes a boxed int without conversion.
        if (m_ParentObject != null)
          m_ParentObject.GetType().InvokeMember("AcceptedPercent", System.Reflection.BindingFlags.SetField, null, m_ParentObject, new object[] { value });
        else
          m_AcceptedPercent = value;
      }
    }

    public static ICComparableImage LoadDefinition(string value)
    {
      object obj = CyraNia.Utilities.Helper.BinaryDeserialize(value);
      // This is an exact type comparison, so a deserialized object of a derived type or any other
      // type gives null instead of a cast result.
      if (obj.GetType() == typeof(ICComparableImage))
        return obj as ICComparableImage;
      else return null;
    }

    public string SaveDefinition()
    {
      // The returned string is the input LoadDefinition expects.
      return CyraNia.Utilities.Helper.BinarySerialize(this);
    }

  }
}
