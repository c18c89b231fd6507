/*
 * Plain serializable record for one image block: X, Y, Width and Height, the four edge values Top,
 * Left, Bottom and Right, a list of paragraphs, and an untyped Tag. The contract namespace and
 * name are fixed, so renaming the class or its namespace does not change the serialized form.
 * Nothing keeps the edges consistent with the position and size; each value is stored as set.
 */
using System.Runtime.Serialization;

namespace CyraNia.Shared.ImgEdit
{
  [DataContractAttribute(Namespace = "urn:icm.cyrania.net", Name = "ICImageBlockItem")]
  public class ICImageBlockItem
  {
    
    int m_x;
    int m_y;
    int m_Width;
    int m_Height;
    int m_Top;
    int m_Left;
    int m_Bottom;
    int m_Right;

    /// <summary>
    /// Not a data member, so Tag is dropped on serialization and is null after deserialization.
    /// </summary>
    object m_Tag;
    /// <summary>
    /// New instances start with an empty list. Deserialization skips this initializer and the
    /// setter accepts null, so the value is null when the data lacks it or a caller assigns null.
    /// </summary>
    ICImageParagraphList m_ImageParagraphList = new ICImageParagraphList();

    public ICImageBlockItem()
    {

    }

    [DataMemberAttribute]
    public int X
    {
      get
      {
        return m_x;
      }
      set
      {
        m_x = value;
      }
    }

    [DataMemberAttribute]
    public int Y
    {
      get
      {
        return m_y;
      }
      set
      {
        m_y = value;
      }
    }

    [DataMemberAttribute]
    public int Width
    {
      get
      {
        return m_Width;
      }
      set
      {
        m_Width = value;
      }
    }

    [DataMemberAttribute]
    public int Height
    {
      get
      {
        return m_Height;
      }
      set
      {
        m_Height = value;
      }
    }

    [DataMemberAttribute]
    public int Top
    {
      get
      {
        return m_Top;
      }
      set
      {
        m_Top = value;
      }
    }

    [DataMemberAttribute]
    public int Left
    {
      get
      {
        return m_Left;
      }
      set
      {
        m_Left = value;
      }
    }

    [DataMemberAttribute]
    public int Right
    {
      get
      {
        return m_Right;
      }
      set
      {
        m_Right = value;
      }
    }

    [DataMemberAttribute]
    public int Bottom
    {
      get
      {
        return m_Bottom;
      }
      set
      {
        m_Bottom = value;
      }
    }

    public object Tag
    {
      get
      {
        return m_Tag;
      }
      set
      {
        m_Tag = value; 
      }
    }

    [DataMemberAttribute]
    public ICImageParagraphList ImageParagraphList
    {
      get
      {
        return m_ImageParagraphList;
      }
      set
      {
        m_ImageParagraphList = value; 
      }
    }

  }

}
