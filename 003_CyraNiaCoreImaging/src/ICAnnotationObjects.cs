/*
 * Wraps the annotation collection type from CyraNia.Imaging.Annotations, which has the same simple
 * name as this class and is therefore imported under the alias AnnotationObjectCollection. Every
 * property and list method forwards straight to the wrapped instance held in annotationObjects and
 * adds no checks of its own. That instance is supplied only through SetAnnotationObjects, because
 * none of the constructors assign it, so SetAnnotationObjects must run before any other member or
 * the first access throws a NullReferenceException. Most list operations are internal, which
 * leaves the resolutions, PageIndex reads, the indexer, Items and the UID lookup as the public
 * surface.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using CyraNia.Imaging.Annotations;
using AnnotationObjectCollection = CyraNia.Imaging.Annotations.ICAnnotationObjects;

namespace CyraNia.Core.Imaging
{
    public class ICAnnotationObjects
    {
        /// <summary>
        /// Filled by the constructors, but every forwarding member below reads annotationObjects
        /// instead of this list.
        /// </summary>
        private List<ICAnnotationObject> annotationList;
        /// <summary>
        /// The wrapped collection that does the real work; it is null until SetAnnotationObjects is
        /// called.
        /// </summary>
        private AnnotationObjectCollection annotationObjects;
        /// <summary>
        /// Public, but EditorBrowsable(Never) keeps it out of IntelliSense listings; code can still
        /// name its three values.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public enum DrawAnnotationsType
        {
            All,
            Annotation,
            AnnotationZones
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ICAnnotationObjects()
        {
            this.annotationList = new List<ICAnnotationObject>();
            return;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ICAnnotationObjects(ICAnnotationObjects value)
        {
            this.annotationList = new List<ICAnnotationObject>();
            // Takes the source's list reference rather than its contents, so both instances share
            // one List and a change made through either is visible in both. The source's
            // annotationObjects is not carried over, so this new instance still needs
            // SetAnnotationObjects.
            this.annotationList = value.annotationList;
            return;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ICAnnotationObjects(ICAnnotationObject[] value)
        {
            this.annotationList = new List<ICAnnotationObject>();
            // Copies the array's elements into the new list and does not keep the array itself; a
            // null array makes List.AddRange throw ArgumentNullException.
            this.annotationList.AddRange(value);
            return;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        internal AnnotationObjectCollection GetAnnotationObjects()
        {
            // Returns the wrapped instance itself, which AddRange(ICAnnotationObjects) uses to
            // unwrap another wrapper.
            return this.annotationObjects;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        internal void SetAnnotationObjects(AnnotationObjectCollection annotations)
        {
            // Replaces the wrapped instance, and every property and list method afterwards acts on
            // the new object; passing null puts the wrapper back in its unusable starting state.
            this.annotationObjects = annotations;
            return;
        }
        /// <summary>
        /// Get or sets the draw horizontal resolution.
        /// </summary>
        [Description("Get or sets the draw horizontal resolution.")]
        [Category("ICAnnotationObjects")]
        public Int32 HorizontalResolution
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Values pass straight through with no range check here, so the wrapped collection
                // decides what is accepted.
                return this.annotationObjects.HorizontalResolution;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.annotationObjects.HorizontalResolution = value;
                return;
            }
        }
        /// <summary>
        /// Get or sets the draw vertical resolution.
        /// </summary>
        [Category("ICAnnotationObjects")]
        [Description("Get or sets the draw vertical resolution.")]
        public Int32 VerticalResolution
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.annotationObjects.VerticalResolution;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.annotationObjects.VerticalResolution = value;
                return;
            }
        }
        /// <summary>
        /// Gets the annotations objects collection page index.
        /// </summary>
        [Category("ICAnnotationObjects")]
        [Description("Gets the annotations objects collection page index.")]
        public Int32 PageIndex
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.annotationObjects.PageIndex;
            }
            // Internal setter, so code outside this assembly can only read the page index.
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set
            {
                this.annotationObjects.PageIndex = value;
                return;
            }
        }
        /// <summary>
        /// Gets or set the annotation object item by index position.
        /// </summary>
        [Category("ICAnnotationObjects")]
        [Description("Gets or set the annotation object item by index position.")]
        public ICAnnotationObject this[Int32 index]
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Reads index into the list returned by Items, while writes go through SetItem;
                // both paths end at the wrapped collection.
                return this.Items[index];
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.SetItem(index, value);
                return;
            }
        }
        /// <summary>
        /// Gets the annotations objects collection count.
        /// </summary>
        [Category("ICAnnotationObjects")]
        [Description("Gets the annotations objects collection count.")]
        internal Int32 Count
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Internal; outside code can get the same figure through Items.Count.
                return this.annotationObjects.Count;
            }
        }
        /// <summary>
        /// Gets or sets the annotation objects collection list.
        /// </summary>
        [Category("ICAnnotationObjects")]
        [Description("Gets or sets the annotation objects collection list.")]
        public List<ICAnnotationObject> Items
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.annotationObjects.Items;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Hands the caller's list to the wrapped collection's Items setter; this wrapper
                // keeps no reference of its own.
                this.annotationObjects.Items = value;
                return;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void Add(ICAnnotationObject item)
        {
            this.annotationObjects.Add(item);
            return;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void AddRange(ICAnnotationObject[] items)
        {
            this.annotationObjects.AddRange(items);
            return;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void AddRange(ICAnnotationObjects items)
        {
            // Unwraps the other wrapper so that the inner AddRange receives the inner collection
            // type; a wrapper whose annotationObjects was never set passes null along.
            this.annotationObjects.AddRange(items.GetAnnotationObjects());
            return;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Boolean Contains(ICAnnotationObject item)
        {
            return this.annotationObjects.Contains(item);
        }
        /// <summary>
        /// The only public lookup: it searches by UID string and returns an ICAnnotationObject
        /// rather than the Boolean that the internal Contains(item) returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ICAnnotationObject Contains(String UID)
        {
            return this.annotationObjects.Contains(UID);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void CopyTo(ICAnnotationObject[] array, Int32 arrayIndex)
        {
            this.annotationObjects.CopyTo(array, arrayIndex);
            return;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ICAnnotationObject Find(ICAnnotationObject item)
        {
            return this.annotationObjects.Find(item);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Int32 IndexOf(ICAnnotationObject item)
        {
            return this.annotationObjects.IndexOf(item);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void SetItem(Int32 index, ICAnnotationObject item)
        {
            this.annotationObjects.SetItem(index, item);
            return;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void Remove(ICAnnotationObject item)
        {
            this.annotationObjects.Remove(item);
            return;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void RemoveAt(Int32 index)
        {
            this.annotationObjects.RemoveAt(index);
            return;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void Update(ICAnnotationObject item)
        {
            this.annotationObjects.Update(item);
            return;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void UpdateAt(Int32 index)
        {
            this.annotationObjects.UpdateAt(index);
            return;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void Clear()
        {
            // Clears the wrapped collection only; annotationList is left as it was.
            this.annotationObjects.Clear();
            return;
        }
    }
}
