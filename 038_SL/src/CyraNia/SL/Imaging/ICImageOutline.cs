using System;
using System.Collections.Generic;

namespace CyraNia.SL.Imaging
{
    /// <summary>
    /// Represent an image's Outline.
    /// </summary>
    public class ICImageOutline : IDisposable
    {
        /// <summary>
        /// Outline's Title.
        /// </summary>
        private string m_Title;

        /// <summary>
        /// Outline's Sub-item count.
        /// </summary>
        private int m_Count;

        /// <summary>
        /// which page outline is pointing to.
        /// </summary>
        private ICOutlinePage m_Page;

        /// <summary>
        ///  sub-item
        /// </summary>
        private List<ICImageOutline> m_Item = new List<ICImageOutline>();

        /// <summary>
        /// Outline's Title.
        /// </summary>
        public string Title { get { return m_Title; } set { m_Title = value; } }

        /// <summary>
        /// Outline's Sub-item count.
        /// </summary>
        public int Count { get { return m_Count; } set { m_Count = value; } }

        /// <summary>
        /// which page outline is pointing to.
        /// </summary>
        public ICOutlinePage DestinationPage { get { return m_Page; } set { m_Page = value; } }

        /// <summary>
        /// Outline Sub-item
        /// </summary>
        public List<ICImageOutline> Items { get { return m_Item; } set { m_Item = value; } }

        #region IDisposable Members

        /// <summary>
        /// Release resource
        /// </summary>
        public void Dispose()
        {
            // Items may be null if it was never set or an earlier Dispose already ran, so this
            // check lets Dispose be called more than once.
            if (m_Item != null)
            {
                // This empties the list object itself, so a caller still holding the reference
                // from Items sees it emptied too. Child outlines are only removed, not disposed.
                m_Item.Clear();
                // After this, Items returns null. Count keeps its old value, so it cannot be used
                // to tell whether sub-items remain.
                m_Item = null;
            }
        }

        #endregion
    }
}
