/*
 * Keeps an ordered list of ThumbnailObject items for an owning ImgThumbnails. The public mutators
 * first ask owner.CanModifyItems() and return quietly when it refuses. Otherwise they change the
 * list and raise the internal CollectionChanged event with an action, an index and the item. The
 * internal "Silently" variants skip both the owner check and the event. Add and Insert also write
 * the position into the wrapped Thumbnail through SetIndex. Exceptions inside the mutators are
 * swallowed, and the indexers return null rather than throwing.
 */
using System;
using System.Windows.Documents;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

namespace CyraNia.WPF.Imaging
{
    /// <summary>
    /// This is ThumbnailObject collection class.
    /// </summary>
    public class ThumbnailObjectCollection
        : System.Collections.IEnumerable
    {
        #region "Variable Declarations"
        /// <summary>
        /// The public mutators and Clear dereference this. An instance built with the parameterless
        /// constructor therefore supports only AppendItem, the silent methods, RemoveIndex and
        /// reads.
        /// </summary>
        private ImgThumbnails owner;
        private List<ThumbnailObject> items = new List<ThumbnailObject>();
        #endregion
        #region "Events"

        /// <summary>
        /// Index is -1 when no position applies: Add, Remove by item, and the Refresh raised by
        /// Clear. Item is null for Refresh.
        /// </summary>
        internal delegate void CollectionChangedHandler(object sender, CollectionChangeAction e, int Index, ThumbnailObject Item);
        private CollectionChangedHandler collectionChanged = null;
        internal event CollectionChangedHandler CollectionChanged
        {
            add { AddCollectionChanged(value); }
            remove { RemoveCollectionChanged(value); }
        }

        #endregion
        #region "Constructors"

        internal ThumbnailObjectCollection()
        {
        }
        internal ThumbnailObjectCollection(ImgThumbnails owner)
        {
            this.owner = owner;
        }

        #endregion
        #region "Internal Methods"
        internal void AddCollectionChanged(CollectionChangedHandler value)
        {
            CollectionChangedHandler tmp;
            CollectionChangedHandler tmp2;

            // Lock-free subscribe. Take a snapshot, combine it with the new handler, and install
            // the result only if the field still equals the snapshot. If another thread changed
            // the field in between, CompareExchange returns the newer value and the loop retries,
            // so no subscription is lost.
            tmp = collectionChanged;
            do
            {
                tmp2 = tmp;
                CollectionChangedHandler tmp3 = (CollectionChangedHandler)System.Delegate.Combine(tmp2, value);
                tmp = System.Threading.Interlocked.CompareExchange(ref collectionChanged, tmp3, tmp2);
            } while (tmp != tmp2);
        }
        internal void RemoveCollectionChanged(CollectionChangedHandler value)
        {
            CollectionChangedHandler tmp;
            CollectionChangedHandler tmp2;

            tmp = collectionChanged;
            do
            {
                tmp2 = tmp;
                // Delegate.Remove yields null once the last handler is gone. The field then
                // returns to null, and the raising code skips the call.
                CollectionChangedHandler tmp3 = (CollectionChangedHandler)System.Delegate.Remove(tmp2, value);
                tmp = System.Threading.Interlocked.CompareExchange(ref collectionChanged, tmp3, tmp2);
            } while (tmp != tmp2);
        }

        #endregion
        #region "Public Methods"

        #region "Properties"

        /// <summary>
        /// The number of ThumbnailObject instances in this collection.
        /// </summary>
        public int Count
        {
            get
            {
                return items.Count;
            }
        }

        /// <summary>
        /// Gets a ThumbnailObject based on its index value.
        /// </summary>
        public ThumbnailObject this[int Index]
        {
            get
            {
                try
                {
                    // Out-of-range indexes yield null instead of an exception. For example, with
                    // Count 3, this[3] and this[-1] both return null.
                    if (Index >= 0 && Index < items.Count)
                    {
                        return items[Index];
                    }
                }
                catch
                {
                }

                return null;
            }
        }

        /// <summary>
        /// Gets a ThumbnailObject based on its file path.
        /// </summary>
        public ThumbnailObject this[string ThumbnailFilePath]
        {
            get
            {
                IEnumerable<ThumbnailObject> filterObjs = null;
                try
                {
                    if (items != null && items.Count > 0)
                    {
                        // Matches on the object's file path, case-sensitively.
                        filterObjs = items.Where(item => item.ThumbnailFilePath == ThumbnailFilePath);

                        // When several items share a path, First returns the earliest one in list
                        // order.
                        if (filterObjs != null && filterObjs.Count() > 0)
                        {
                            return filterObjs.First();

                        }
                    }
                }
                catch
                {
                }

                // Also reached when the list is empty or no path matches.
                return null;
            }
        }

        #endregion
        #region "Other Methods"

        /// <summary>
        /// Adds without an owner check, an event or SetIndex, so the thumbnail's index is left as
        /// it was.
        /// </summary>
        internal void AppendItem(ThumbnailObject Thumbnail)
        {
            items.Add(Thumbnail);
        }
        internal void Clear()
        {
            // A refused clear leaves the list untouched. A permitted clear raises Refresh with
            // index -1 and a null item.
            if (!owner.CanModifyItems()) return;

            items.Clear();

            if (null != collectionChanged)
            {
                collectionChanged(this, CollectionChangeAction.Refresh, -1, null);
            }
        }
        internal void ClearSilently()
        {
            items.Clear();
        }

        #endregion

        #region "Add New Method"

        /// <summary>
        /// Adds a ThumbnailObject to this collection
        /// and displays it in the container.
        /// </summary>
        public void Add(ThumbnailObject Thumbnail)
        {
            if (!owner.CanModifyItems()) return;

            try
            {
                items.Add(Thumbnail);
                // The index written is the new position. With two items present, adding a third
                // calls SetIndex(2). If the object has no thumbnail, this line throws after the
                // item is already in the list; the catch swallows the exception and no event is
                // raised.
                Thumbnail.GetThumbnail().SetIndex(items.Count - 1);

                if (null != collectionChanged)
                {
                    // The event carries -1 rather than the new position, so handlers must take the
                    // item's place from the thumbnail or the list.
                    collectionChanged(this, CollectionChangeAction.Add, -1, Thumbnail);
                }
            }
            catch
            {
            }
        }
        internal void AddSilently(ThumbnailObject Thumbnail)
        {
            try
            {
                items.Add(Thumbnail);
                Thumbnail.GetThumbnail().SetIndex(items.Count - 1);
            }
            catch
            {
            }
        }
        #endregion
        #region "Insert"

        /// <summary>
        /// This inserts a ThumbnailObject at a certain index and updates
        /// the container if the index is between 0 and the number of
        /// items in the collection.
        /// </summary>
        public void Insert(int Index, ThumbnailObject Thumbnail)
        {
            if (!owner.CanModifyItems()) return;

            try
            {
                // Index must be below Count, so inserting at the end is ignored. For example, with
                // Count 3, Insert(3, x) does nothing, and an empty collection accepts no inserts.
                if (Index >= 0 && Index < items.Count)
                {
                    items.Insert(Index, Thumbnail);
                    // Only the inserted item's thumbnail index is written; items shifted after it
                    // are not renumbered here.
                    Thumbnail.GetThumbnail().SetIndex(Index);
                    if (null != collectionChanged)
                    {
                        // Unlike Add, the event passes the actual insertion index.
                        collectionChanged(this, CollectionChangeAction.Add, Index, Thumbnail);
                    }
                }
            }
            catch
            {
            }
        }
        internal void InsertSilently(int Index, ThumbnailObject Thumbnail)
        {
            try
            {
                if (Index >= 0 && Index < items.Count)
                {
                    items.Insert(Index, Thumbnail);
                    Thumbnail.GetThumbnail().SetIndex(Index);
                }
            }
            catch
            {
            }
        }
        #endregion
        #region "Remove"

        /// <summary>
        /// Removes a ThumbnailObject from this collection
        /// and updates the container.
        /// </summary>
        public void Remove(ThumbnailObject Thumbnail)
        {
            if (!owner.CanModifyItems()) return;

            try
            {
                // List.Remove drops only the first equal occurrence and returns false when the
                // item is absent. That result is ignored, so the Remove event fires either way.
                items.Remove(Thumbnail);
                if (null != collectionChanged)
                {
                    collectionChanged(this, CollectionChangeAction.Remove, -1, Thumbnail);
                }
            }
            catch
            {
            }
        }
        #endregion
        #region "RemoveAt"
        /// <summary>
        /// This removes the ThumbnailObject at an index position
        /// and updates the container.  Nothing is removed if
        /// the index is an invalid value.
        /// </summary>
        public void RemoveAt(int Index)
        {
            if (!owner.CanModifyItems()) return;

            // The owner check happens here. RemoveIndex itself skips that check but still raises
            // the event, unlike the silent methods.
            RemoveIndex(Index);
        }
        internal void RemoveIndex(int Index)
        {
            ThumbnailObject value = null;
            try
            {
                if (Index >= 0 && Index < items.Count)
                {
                    // Captured before removal so the event can report which item left that index.
                    value = items[Index];
                    items.RemoveAt(Index);
                    if (null != collectionChanged)
                    {
                        collectionChanged(this, CollectionChangeAction.Remove, Index, value);
                    }
                }
            }
            catch
            {
            }
        }
        #endregion
        #region "GetEnumerator"

        /// <summary>
        /// Required method for any class that implements IEnumerator
        /// this makes the collection's contents available to for each.
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator()
        {
            // Returns the list's own enumerator. Adding or removing items during a foreach makes
            // the next MoveNext throw InvalidOperationException.
            return items.GetEnumerator();
        }

        #endregion
        #endregion
    }
}
