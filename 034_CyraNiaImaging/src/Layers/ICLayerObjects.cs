/*
 * Ordered list of the layer objects for one page, serialized together with its page index. Add,
 * and AddRange when it takes another collection, set each item's Container to this list. AddRange
 * taking an array, Insert and the indexer setter store the item without touching Container.
 * Lookups go either by reference, through the list's own equality, or by UID.
 */
namespace CyraNia.Imaging.Layers
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    [KnownType(typeof(ICLayerObject))]
    public class ICLayerObjects
    {
        #region Fields

        /// <summary>
        /// Replaced wholesale by the Items setter, including when the serializer restores the list,
        /// since the constructor does not run then.
        /// </summary>
        List<ICLayerObject> m_InnerList = new List<ICLayerObject>();

        private int m_PageIndex;
        private ICImageLoadPageOptions m_ImageLoadPageOptions;
        #endregion

        #region Constructors

        public ICLayerObjects()
        {
            m_InnerList = new List<ICLayerObject>();
        }

        #endregion

        #region Properties

        [DataMember]
        public Int32 PageIndex
        {
            get
            {
                return m_PageIndex;
            }
            set
            {
                m_PageIndex = value;
            }
        }

        [DataMember]
        public List<ICLayerObject> Items
        {
            get
            {
                return m_InnerList;
            }
            set
            {
                m_InnerList = value;
            }
        }

        public ICLayerObject this[Int32 index]
        {
            get
            {
                return m_InnerList[index];
            }
            set
            {
                m_InnerList[index] = value;
            }
        }

        public Int32 Count
        {
            get
            {
                return m_InnerList.Count;
            }
        }

        internal ICImageLoadPageOptions ImageLoadPageOptions
        {
            get
            {
                return m_ImageLoadPageOptions;
            }
            set
            {
                m_ImageLoadPageOptions = value;
            }
        }
        #endregion

        #region Methods

        public void Add(ICLayerObject value)
        {
            // Sets the back link that ICLayerObject.Container exposes. An item already held by
            // another collection is repointed here but stays in the other list.
            value.Container = this;
            m_InnerList.Add(value);
        }

        public void AddRange(ICLayerObject[] value)
        {
            // Adds the items as they are and leaves Container untouched. A null array throws.
            for (int i = 0; i < value.Length; i++)
                m_InnerList.Add(value[i]);
        }

        public void AddRange(ICLayerObjects value)
        {
            for (int i = 0; i < value.Count; i++)
                Add(value[i]);
        }

        public void Clear()
        {
            m_InnerList.Clear();
        }
        public Boolean Contains(ICLayerObject value)
        {
            return m_InnerList.Contains(value);
        }

        /// <summary>
        /// Linear search that returns the first item whose UID equals the argument by ordinal
        /// comparison, or null when none does. A null argument matches an item whose UID is null.
        /// Example: with items whose UIDs are "a", "b" and "b", the argument "b" returns the second
        /// item.
        /// </summary>
        public ICLayerObject Contains(String UID)
        {
            ICLayerObject res = null;
            foreach (ICLayerObject lo in m_InnerList)
            {
                if (lo.UID == UID)
                {
                    res = lo;
                    break;
                }
            }
            return res;
        }

        public void CopyTo(ICLayerObject[] array, Int32 index)
        {
            m_InnerList.CopyTo(array, index);
        }

        public Int32 IndexOf(ICLayerObject value)
        {
            return m_InnerList.IndexOf(value);
        }

        public void Insert(Int32 index, ICLayerObject value)
        {
            m_InnerList.Insert(index, value);
        }


        public void Remove(ICLayerObject value)
        {
            // Removes only the first occurrence and ignores an item that is not present. The
            // removed item keeps its Container.
            Boolean suc = m_InnerList.Remove(value);
        }

        public void RemoveAt(Int32 index)
        {
            m_InnerList.RemoveAt(index);
        }

        #endregion
    }
}
