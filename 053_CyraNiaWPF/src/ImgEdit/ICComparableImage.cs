/*
 * Bundles the data for one comparable image: raw image bytes, an ID, a fingerprint string, a zone
 * rectangle, a visual-compare flag and an accepted percentage. Every property works in one of two
 * modes, chosen by m_Parent. When a parent object is supplied, reads and writes go by reflection
 * to the parent's property of the same name, so the class acts as a typed view over that object.
 * Otherwise they use the private fields. SaveDefinition and LoadDefinition pair up to turn an
 * instance into a string through Helper's binary serialization and back again.
 */
using System;
using CyraNia.WPF.Utilities;

namespace CyraNia.WPF.ImgEdit
{
    public class ICComparableImage
    {
        public ICComparableImage()
        {
        }

        /// <summary>
        /// The two attributes hide this constructor from property grids and from IntelliSense,
        /// though it stays public and callable.
        /// </summary>
        [System.ComponentModel.Browsable(false)][System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public ICComparableImage(object parent)
        {
            // Once this is set, every property below is redirected to the parent, and the local
            // fields are no longer read or written.
            m_Parent = parent;
        }
		
        /// <summary>
        /// Builds a standalone instance; fingerprint, zone, visual flag and percentage keep their
        /// field defaults (empty string, a 0,0,0,0 rectangle, false and 100).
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
                if (m_Parent != null)
                    return (byte[])ReflectionHelper.GetPropertyValue(m_Parent, "ImageSource");
                else
                    return m_ImageSource;
			}
            set
            {
                if (m_Parent != null)
                    ReflectionHelper.SetPropertyValue(m_Parent, "ImageSource", value);
                else
                    m_ImageSource = value;
            }
		}
		
        public string ImageFingerPrint
		{
			get
			{
                if (m_Parent != null)
                    return (string)ReflectionHelper.GetPropertyValue(m_Parent, "ImageFingerPrint");
                else
                    return m_ReferenceFingerPrint;
			}
            set
            {
                if (m_Parent != null)
                    ReflectionHelper.SetPropertyValue(m_Parent, "ImageFingerPrint", value);
                else
                    m_ReferenceFingerPrint = value;
            }
		}

        public string ImageID
        {
            get
			{
                if (m_Parent != null)
                    return (string)ReflectionHelper.GetPropertyValue(m_Parent, "ImageID");
                else
                    return m_ImageID;
			}
            set
            {
                if (m_Parent != null)
                    ReflectionHelper.SetPropertyValue(m_Parent, "ImageID", value);
                else
                    m_ImageID = value;
            }
        }
		
        public ICRectangle ImageZone
		{
			get
			{
                if (m_Parent != null)
                    return new ICRectangle (ReflectionHelper.GetPropertyValue(m_Parent, "ImageZone"));
                else
                    return m_ImageZone;
			}
            set
            {
                if (m_Parent != null)
                    ReflectionHelper.SetPropertyValue(m_Parent, "ImageZone", value);
                else
                    m_ImageZone = value;
            }

		}

        public bool IsVisualCompare
        {
			get
			{
                // The (bool) cast unboxes the parent's value, so it must be a boxed bool; a null
                // there throws NullReferenceException.
                if (m_Parent != null)
                    return (bool)ReflectionHelper.GetPropertyValue(m_Parent, "IsVisualCompare");
                else
                    return m_IsVisualCompare;
			}
            set
            {
                if (m_Parent != null)
                    ReflectionHelper.SetPropertyValue(m_Parent, "IsVisualCompare", value);
                else
                    m_IsVisualCompare = value;
            }
        }

        public int AcceptedPercent
        {
			get
			{
                // Unlike the casts elsewhere, Convert.ToInt32 accepts any convertible value: a
                // long 80 or the string "80" both become 80, and a null becomes 0.
                if (m_Parent != null)
                    return Convert.ToInt32(ReflectionHelper.GetPropertyValue(m_Parent, "AcceptedPercent"));
                else
                    return m_AcceptedPercent;
		    }
            set
            {
                if (m_Parent != null)
                    ReflectionHelper.SetPropertyValue(m_Parent, "AcceptedPercent", value);
                else
                    m_AcceptedPercent = value;
            }
        }

        public static ICComparableImage LoadDefinition(string value)
        {
            object o = Helper.BinaryDeserialize(value);
            // The exact type match means that an object of a class derived from ICComparableImage
            // comes back as null here, as does an object of any other type.
            if (o.GetType() == typeof(ICComparableImage))
            {
                return (o as ICComparableImage);
            }
            else
                return null;
        }

        public string SaveDefinition()
        {
            ICComparableImage oAct = this;
            return Helper.BinarySerialize(oAct);
        }

        private object m_Parent;
        private byte[] m_ImageSource;
        private bool m_IsVisualCompare;
        private string m_ReferenceFingerPrint = string.Empty;
        private string m_ImageID = string.Empty;
        private ICRectangle m_ImageZone = new ICRectangle(0, 0, 0, 0);
        private int m_AcceptedPercent = 100;
    }
}
