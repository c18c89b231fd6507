/*
 * Wraps a page's core annotation collection with a list of drawable annotation objects, and most
 * add, insert and remove methods mirror each change into the core collection, while CommitChanges
 * copies the whole list back. Each object added through AddObject has its selection, change, paste
 * and delete notices wired to this collection, which records the selected object, passes the
 * notice to internal subscribers and, unless suspended, raises a public event for ImgAnnotations.
 * Drawing removes the annotation elements from a canvas and redraws the visible objects of the
 * requested kind, restoring the selection mark. Printing filters the same way but passes true as
 * Draw's last argument. Resolution, page index and page size are read from and written to the core
 * collection, so it must be attached before they are used.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;

using CyraNia.SL.Imaging.Annotations.Objects;

namespace CyraNia.SL.Imaging.Annotations
{
    /// <summary>
    /// Instances are created only inside this assembly, since the constructor is internal. The core
    /// collection starts unset and is attached through CloneTo or the AnnotationObjects property.
    /// </summary>
    public class ICAnnotationObjects
    {
		#region Delegates
		/// <summary>
		/// Signatures of the internal notices this collection passes on to its own subscribers
		/// after an annotation object reports them.
		/// </summary>
		internal delegate void SelectionChangedEventHandler(ICAnnotationObject abstractedObj);
		internal delegate void ObjectChangedEventHandler(ICAnnotationObject abstractedObj, Point pointPos, ICSize sizePos);
        internal delegate void ObjectDeletedEventHandler(ICAnnotationObject abstractedObj);
        internal delegate void ObjectPasteEventHandler(ICAnnotationObject abstractedObj);
		#endregion Delegates

		#region Enums
		/// <summary>
		/// Draw Annotations Type
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public enum DrawAnnotationsType
		{
			/// <summary>
			/// DesignMode shares Annotation's value, so the Annotation case in DrawObjects and
			/// PrintObjects also handles DesignMode. All draws every visible object, and
			/// AnnotationZones draws only OCR, barcode and zoom-to zones.
			/// </summary>
			All,
			Annotation,
			AnnotationZones,
			// The annotations as the page shows them (no zones), as printing names them.
			DesignMode = Annotation
		}
		#endregion

		#region Internal Variables

		/// <summary>
		/// Ordered list of drawable objects. AddObject, Insert, Remove, RemoveAt and Clear mirror
		/// each change into m_AnnotationObjects, and the ones that work by position use the same
		/// position, so index-based RemoveAt depends on both lists staying aligned.
		/// </summary>
		private List<ICAnnotationObject> m_Items;
		/// <summary>
		/// Core annotation data for the page. While it is null, list changes touch only m_Items and
		/// the pass-through properties throw a NullReferenceException.
		/// </summary>
		private CyraNia.Imaging.Annotations.ICAnnotationObjects m_AnnotationObjects;
		/// <summary>
		/// Last object reported as selected. OnSelectionChanged(bool) clears it, and DrawObjects
		/// uses it to put the selection mark back after redrawing.
		/// </summary>
		private ICAnnotationObject m_selectedObject;
		/// <summary>
		/// Collection-level flag that changes only through IsDirty; it is not computed from the
		/// items, which is what IsChanged does.
		/// </summary>
		private bool m_Dirty = false;

		// Events
		private SelectionChangedEventHandler SelectionChanged;
		/// <summary>
		/// Internal multicast lists built with Delegate.Combine. They are null while nobody is
		/// subscribed, which is why each On* method checks before calling them.
		/// </summary>
		private ObjectChangedEventHandler ObjectChanged;
        private ObjectDeletedEventHandler m_objectDeleted;
        private ObjectPasteEventHandler m_objectPaste;
		#endregion Internal Variables

		#region Constructor
		internal ICAnnotationObjects()
        {
			m_Items = new List<ICAnnotationObject>();
        }
        #endregion

		#region Properties

		#region AnnotationObjects

		internal CyraNia.Imaging.Annotations.ICAnnotationObjects AnnotationObjects
		{
			get { return m_AnnotationObjects;  }
			set { m_AnnotationObjects = value; }
		}
		#endregion AnnotationObjects

		#region HorizontalResolution

		/// <summary>
		/// Get or sets the draw horizontal resolution.
		/// </summary>
		[Category("ICAnnotationObjects")]
		[DescriptionAttribute("Get or sets the draw horizontal resolution.")]
		public int HorizontalResolution
		{
			// Passes straight through to the core collection, as do the other resolution, page
			// index and page size members, so a read or write before it is attached throws.
			get
			{
				return m_AnnotationObjects.HorizontalResolution;
			}
			set
			{
				m_AnnotationObjects.HorizontalResolution = value;
			}
		}

		#endregion HorizontalResolution

		#region VerticalResolution

		/// <summary>
		/// Get or sets the draw vertical resolution.
		/// </summary>
        [Category("ICAnnotationObjects")]
		[DescriptionAttribute("Get or sets the draw vertical resolution.")]
		public int VerticalResolution
		{
			get
			{
				return m_AnnotationObjects.VerticalResolution;
			}
			set
			{
				m_AnnotationObjects.VerticalResolution = value;
			}
		}

		#endregion VerticalResolution

		#region PageIndex

		/// <summary>
		/// Gets the annotations objects collection page index.
		/// </summary>
		[Category("ICAnnotationObjects")]
		[DescriptionAttribute("Gets the annotations objects collection page index.")]
		public int PageIndex
		{
			get
			{
				return m_AnnotationObjects.PageIndex;
			}
			set
			{
				m_AnnotationObjects.PageIndex = value;
			}
		}

		/// <summary>
		/// Performs the same write as the PageIndex setter, for callers inside the assembly.
		/// </summary>
		internal void SetPageIndex(int pageIndex)
		{
			m_AnnotationObjects.PageIndex = pageIndex;
		}
		#endregion PageIndex

		#region PageSize

		/// <summary>
		/// Gets the Annotation objects original page size.
		/// </summary>
        [Category("ICAnnotationObjects")]
		[DescriptionAttribute("Gets the Annotation objects original page size.")]
        [Browsable(false)]
		public string PageSize
		{
			get
			{
				return m_AnnotationObjects.PageSize;
			}
			set
			{
				m_AnnotationObjects.PageSize = value;
			}
		}

		internal void SetPageSize(string pageSize)
		{
			m_AnnotationObjects.PageSize = pageSize;
		}
		#endregion PageSize

		#region Indexer
		/// <summary>
		/// Gets or set the annotation object item by index position.
		/// </summary>
        [Category("ICAnnotationObjects")]
		[DescriptionAttribute("Gets or set the annotation object item by index position.")]
		public ICAnnotationObject this[int index]  
		{    
			get 
			{  
				return m_Items[index];   
			}    
			// The setter replaces the list entry only: the new object gets no notice wiring and
			// the core collection is not updated.
			set 
			{   
				m_Items[index] = value;   
			}  
		}
		#endregion Indexer

		#region Count

		internal int Count
		{
			get
			{
				return m_Items.Count;
			} 
		}
		#endregion Count

		#region Items

		/// <summary>
		/// Gets or sets the annotation objects collection list.
		/// </summary>
		[Category("ICAnnotationObjects")]
		[DescriptionAttribute("Gets or sets the annotation objects collection list.")]
		public List<ICAnnotationObject> Items
		{
			get
			{
				return m_Items;
			}
			// Replacing the list wires none of its objects' notices and leaves the core collection
			// unchanged.
			set
			{
				m_Items = value;
			}
		}
		#endregion

		#region IsDirty

		/// <summary>
		/// Gets or sets the annotations objects changed flag.
		/// </summary>
		[Category("ICAnnotationObjects")]
		[DescriptionAttribute("Gets or sets the annotations objects changed flag.")]
		public bool IsDirty
		{
			get
			{
				return m_Dirty;
			}
			// Setting false also clears each item's dirty flag through SetIsDirty. Setting true
			// marks only the collection and leaves the items untouched.
			set
			{
				m_Dirty = value;
				if (!value)
					SetIsDirty();
			}
		}
		#endregion IsDirty

		#endregion Properties
		
		#region Deligates
		/// <summary>
		/// Runs when an object reports being selected. Everything is deselected first, and that
		/// must happen before the new object is stored, because OnSelectionChanged(false) resets
		/// m_selectedObject to null. Internal subscribers are then told, and SelectedAnnotation is
		/// raised unless events are suspended.
		/// </summary>
		private void OnSelectionChanged(ICAnnotationObject abstractedObj)
		{
			OnSelectionChanged(false);

			// Gets the selected object instance
			m_selectedObject = abstractedObj;

			if (SelectionChanged != null)
				SelectionChanged(abstractedObj);
			if (!m_EventsSuspended && SelectedAnnotation != null)
				SelectedAnnotation(abstractedObj);
		}

		/// <summary>
		/// Forwards a move or resize notice with the new position and size. Internal subscribers
		/// always hear it, while ImgAnnotations hears it only when events are not suspended.
		/// </summary>
		private void OnObjectChanged(ICAnnotationObject abstractedObj, Point pointPos, ICSize sizePos)
		{
			if (ObjectChanged != null)
				ObjectChanged(abstractedObj, pointPos, sizePos);
			if (!m_EventsSuspended && AnnotationLayoutChanged != null)
				AnnotationLayoutChanged(abstractedObj, pointPos, sizePos);
		}

        /// <summary>
        /// Internal subscribers are called whether or not events are suspended; the public event is
        /// skipped while they are.
        /// </summary>
        private void OnObjectDeleted(ICAnnotationObject abstractedObj)
        {
            if (m_objectDeleted != null)
                m_objectDeleted(abstractedObj);
            if (!m_EventsSuspended && AnnotationDoubleClick != null)
                AnnotationDoubleClick(abstractedObj);
        }

        private void OnObjectPaste(ICAnnotationObject abstractedObj)
        {
            if (m_objectPaste != null)
                m_objectPaste(abstractedObj);
            if (!m_EventsSuspended && AnnotationLoaded != null)
                AnnotationLoaded(abstractedObj);
        }
		#region Events
		/// <summary>
		/// Adding the same handler twice makes it run twice, and each Remove takes off one
		/// occurrence. Removing a handler that was never added leaves the list unchanged.
		/// </summary>
		internal void AddSelectionChangedEvent(SelectionChangedEventHandler changed)
		{
			SelectionChanged = (SelectionChangedEventHandler)Delegate.Combine(SelectionChanged, changed);
		}

		internal void RemoveSelectionChangedEvent(SelectionChangedEventHandler changed)
		{
			SelectionChanged = (SelectionChangedEventHandler)Delegate.Remove(SelectionChanged, changed);
		}

		internal void AddObjectChangedEvent(ObjectChangedEventHandler changed)
		{
			ObjectChanged = (ObjectChangedEventHandler)Delegate.Combine(ObjectChanged, changed);
		}

		internal void RemoveObjectChangedEvent(ObjectChangedEventHandler changed)
		{
			ObjectChanged = (ObjectChangedEventHandler)Delegate.Remove(ObjectChanged, changed);
		}

        internal void AddObjectDeletedEvent(ObjectDeletedEventHandler deleted)
        {
            m_objectDeleted = (ObjectDeletedEventHandler)Delegate.Combine(m_objectDeleted, deleted);
        }

        internal void RemoveObjectDeletedEvent(ObjectDeletedEventHandler deleted)
        {
            m_objectDeleted = (ObjectDeletedEventHandler)Delegate.Remove(m_objectDeleted, deleted);
        }

        internal void AddObjectPasteEvent(ObjectPasteEventHandler paste)
        {
            m_objectPaste = (ObjectPasteEventHandler)Delegate.Combine(m_objectPaste, paste);
        }

        internal void RemoveObjectPasteEvent(ObjectPasteEventHandler paste)
        {
            m_objectPaste = (ObjectPasteEventHandler)Delegate.Remove(m_objectPaste, paste);
        }
		#endregion Events

		#endregion Deligates

		#region ImgAnnotations side

		/// <summary>
		/// What ImgAnnotations hears from a page's annotations.
		/// </summary>
		public delegate void SelectedAnnotationEventHandler(ICAnnotationObject AnnotationObject);
		public delegate void AnnotationDoubleClickEventHandler(ICAnnotationObject AnnotationObject);
		public delegate void AnnotationLayoutChangedEventHandler(ICAnnotationObject AnnotationObject, Point AnnotationPosition, ICSize AnnotationSize);
		public delegate void AnnotationLoadedEventHandler(ICAnnotationObject AnnotationObject);

		public event SelectedAnnotationEventHandler SelectedAnnotation;
		public event AnnotationDoubleClickEventHandler AnnotationDoubleClick;
		public event AnnotationLayoutChangedEventHandler AnnotationLayoutChanged;
		public event AnnotationLoadedEventHandler AnnotationLoaded;

		/// <summary>
		/// Gates only the public events; the internal delegates are called whether or not this is
		/// set.
		/// </summary>
		private bool m_EventsSuspended;

		/// <summary>
		/// While suspended, the annotations' notices are not handed on to ImgAnnotations.
		/// </summary>
		internal void SuspendAnnotationEvents(bool suspend)
		{
			m_EventsSuspended = suspend;
		}

		/// <summary>
		/// A press on the page outside the annotations: none stays selected.
		/// </summary>
		internal void ReorderAnnotationEvents()
		{
			// Passing false clears every selection mark and m_selectedObject without sending the
			// internal SelectionChanged notice.
			OnSelectionChanged(false);
		}

		internal void Add(ICAnnotationObject o)
		{
			AddObject(o);
		}

		/// <summary>
		/// Draws the annotations of the given kind on the page's canvas at the given zoom.
		/// </summary>
		internal void InvalidateAnnotations(Canvas DrawCanvas, double Scale, DrawAnnotationsType AnnotationsType)
		{
			DrawObjects(DrawCanvas, Scale, AnnotationsType);
		}

		/// <summary>
		/// Keeps the page's annotation data (the core collection) behind these annotations; what
		/// is added or removed here is added to or removed from it.
		/// </summary>
		internal void CloneTo(CyraNia.Imaging.Annotations.ICAnnotationObjects annotationObjects)
		{
			// Only stores the reference and copies no items, so m_Items and the core collection
			// can differ until CommitChanges rebuilds the latter.
			m_AnnotationObjects = annotationObjects;
		}

		/// <summary>
		/// Writes these annotations back to the page's annotation data and marks them unchanged.
		/// </summary>
		internal void CommitChanges()
		{
			if (m_AnnotationObjects != null)
			{
				// Clearing and re-adding rebuilds the core collection in m_Items order, dropping
				// anything it held that is not in the list, such as entries left behind by
				// DomainRemove.
				m_AnnotationObjects.Clear();
				foreach (ICAnnotationObject item in m_Items)
					m_AnnotationObjects.Add(item.GetAnnotationObject());
			}
			// Setting IsDirty to false also clears every item's dirty flag.
			IsDirty = false;
		}

		/// <summary>
		/// Takes off the canvas what was drawn for an annotation that is not (or no longer) one of
		/// these, such as the preview of an annotation being added.
		/// </summary>
		internal void RemoveAnnotationPreview(Canvas DrawCanvas)
		{
			if (DrawCanvas == null)
				return;

			// Walks backwards so that RemoveAt does not shift elements still to be visited.
			for (int h = DrawCanvas.Children.Count - 1; h > -1; h--)
			{
				FrameworkElement element = DrawCanvas.Children[h] as FrameworkElement;
				ICAnnotationObject owner = element != null ? element.Tag as ICAnnotationObject : null;
				// Elements without an annotation tag are kept, as are elements tagged with an
				// object still in the list; only those tagged with an outside object are removed.
				if (owner != null && !m_Items.Contains(owner))
					DrawCanvas.Children.RemoveAt(h);
			}
		}

		#endregion

		#region add_remove_Methods

		#region AddObject
		/// <summary>
		/// Wires the four notices to this collection, tells the object which collection owns it,
		/// and then appends it to the list. If a core collection is attached, its core annotation
		/// goes to the end of that collection, so both keep the same order.
		/// </summary>
		internal void AddObject(ICAnnotationObject o)
		{
			o.AddSelectionChangedEvent(new ICAnnotationObject.SelectionChangedEventHandler(this.OnSelectionChanged));
			o.AddObjectChangedEvent(new ICAnnotationObject.ObjectChangedEventHandler(this.OnObjectChanged));
            o.AddObjectPasteEvent(new ICAnnotationObject.ObjectPasteEventHandler(this.OnObjectPaste));
			o.AddObjectDeletedEvent(new ICAnnotationObject.ObjectDeletedEventHandler(this.OnObjectDeleted));
			
			o.SetAnnotationsObjectsCollection(this);

			m_Items.Add(o);

			if (m_AnnotationObjects != null)
				m_AnnotationObjects.Add(o.GetAnnotationObject());
		}
		#endregion AddObject

		#region AddObjects

		/// <summary>
		/// Wires the four notices for each array entry and appends it, in array order. If a core
		/// collection is attached, the entry is mirrored there too.
		/// </summary>
		internal void AddObjects(ICAnnotationObject[] objects)
		{
			for (int i = 0; i < objects.Length; i++)
			{
				objects[i].AddSelectionChangedEvent(new ICAnnotationObject.SelectionChangedEventHandler(this.OnSelectionChanged));
				objects[i].AddObjectChangedEvent(new ICAnnotationObject.ObjectChangedEventHandler(this.OnObjectChanged));
				objects[i].AddObjectPasteEvent(new ICAnnotationObject.ObjectPasteEventHandler(this.OnObjectPaste));
                objects[i].AddObjectDeletedEvent(new ICAnnotationObject.ObjectDeletedEventHandler(this.OnObjectDeleted));

				m_Items.Add(objects[i]);

				if (m_AnnotationObjects != null)
					m_AnnotationObjects.Add(objects[i].GetAnnotationObject());
			}
		}
		#endregion AddObjects

		#region AddObjects

		/// <summary>
		/// Takes every object of another collection in order. Nothing is removed from the source
		/// collection, so the objects remain in its list as well.
		/// </summary>
		internal void AddObjects(ICAnnotationObjects objects)
		{
			for (int i = 0; i < objects.Count; i++)
			{
				objects[i].AddSelectionChangedEvent(new ICAnnotationObject.SelectionChangedEventHandler(this.OnSelectionChanged));
                objects[i].AddObjectChangedEvent(new ICAnnotationObject.ObjectChangedEventHandler(this.OnObjectChanged));
                objects[i].AddObjectPasteEvent(new ICAnnotationObject.ObjectPasteEventHandler(this.OnObjectPaste));
				objects[i].AddObjectDeletedEvent(new ICAnnotationObject.ObjectDeletedEventHandler(this.OnObjectDeleted));

                objects[i].SetAnnotationsObjectsCollection(this);
                m_Items.Add(objects[i]);

				if (m_AnnotationObjects != null)
					m_AnnotationObjects.Add(objects[i].GetAnnotationObject());
			}
		}
		#endregion AddObjects

		#region Contains

		internal bool Contains(ICAnnotationObject item)
		{
			return m_Items.Contains(item);
		}
		
		#endregion Contains

		#region CopyTo

		internal void CopyTo(ICAnnotationObject[] array, int arrayIndex)
		{
			m_Items.CopyTo(array, arrayIndex);
		}

		#endregion CopyTo

		#region Decode

		internal ICAnnotationObject Decode(ICAnnotationObject obj)
		{
			List<ICAnnotationObject> objs = new List<ICAnnotationObject>();

			objs.Add(obj);

			return objs.ToArray()[0];
		}
		#endregion Decode

		#region IndexOf

		internal int IndexOf(ICAnnotationObject item)
		{
			return m_Items.IndexOf(item);
		}

		#endregion IndexOf

		#region Insert
		/// <summary>
		/// Inserts at the same index in both lists, which keeps positions aligned for RemoveAt.
		/// </summary>
		internal void Insert(int index, ICAnnotationObject item)
		{
			m_Items.Insert(index, item);

			if (m_AnnotationObjects != null)
				m_AnnotationObjects.Insert(index, item.GetAnnotationObject());
		}
		#endregion Insert

		#region Remove
		/// <summary>
		/// A new delegate built over the same method and this instance compares equal to the one
		/// added in AddObject, which is what lets these Remove calls match it. The core entry is
		/// found through GetAnnotationObject, not by position.
		/// </summary>
		internal void Remove(ICAnnotationObject item)
		{
			item.RemoveSelectionChangedEvent(new ICAnnotationObject.SelectionChangedEventHandler(this.OnSelectionChanged));
            item.RemoveObjectChangedEvent(new ICAnnotationObject.ObjectChangedEventHandler(this.OnObjectChanged));
            item.RemoveObjectPasteEvent(new ICAnnotationObject.ObjectPasteEventHandler(this.OnObjectPaste));
            item.RemoveObjectDeletedEvent(new ICAnnotationObject.ObjectDeletedEventHandler(this.OnObjectDeleted));
			
            m_Items.Remove(item);

			if (m_AnnotationObjects != null)
				m_AnnotationObjects.Remove(item.GetAnnotationObject());
		}

		/// <summary>
		/// Removes by position from both lists, so it relies on their entries matching index for
		/// index. An index out of range throws at the first line, before anything is unhooked.
		/// </summary>
		internal void RemoveAt(int index)
		{
            m_Items[index].RemoveSelectionChangedEvent(new ICAnnotationObject.SelectionChangedEventHandler(this.OnSelectionChanged));
            m_Items[index].RemoveObjectChangedEvent(new ICAnnotationObject.ObjectChangedEventHandler(this.OnObjectChanged));
            m_Items[index].RemoveObjectPasteEvent(new ICAnnotationObject.ObjectPasteEventHandler(this.OnObjectPaste));
            m_Items[index].RemoveObjectDeletedEvent(new ICAnnotationObject.ObjectDeletedEventHandler(this.OnObjectDeleted));

			m_Items.RemoveAt(index);

			if (m_AnnotationObjects != null)
				m_AnnotationObjects.RemoveAt(index);
		}

        /// <summary>
        /// Unhooks the object and drops it from m_Items only, leaving the core collection as it is.
        /// A later CommitChanges rebuild removes the object's entry there.
        /// </summary>
        internal void DomainRemove(ICAnnotationObject item)
        {
            item.RemoveSelectionChangedEvent(new ICAnnotationObject.SelectionChangedEventHandler(this.OnSelectionChanged));
            item.RemoveObjectChangedEvent(new ICAnnotationObject.ObjectChangedEventHandler(this.OnObjectChanged));
            item.RemoveObjectPasteEvent(new ICAnnotationObject.ObjectPasteEventHandler(this.OnObjectPaste));
            item.RemoveObjectDeletedEvent(new ICAnnotationObject.ObjectDeletedEventHandler(this.OnObjectDeleted));
            
            m_Items.Remove(item);
        }

        /// <summary>
        /// Works like DomainRemove but by position. Afterwards, positions in m_Items and the core
        /// collection no longer line up until CommitChanges rebuilds the core collection.
        /// </summary>
        internal void DomainRemoveAt(int index)
        {
            m_Items[index].RemoveSelectionChangedEvent(new ICAnnotationObject.SelectionChangedEventHandler(this.OnSelectionChanged));
            m_Items[index].RemoveObjectChangedEvent(new ICAnnotationObject.ObjectChangedEventHandler(this.OnObjectChanged));
            m_Items[index].RemoveObjectPasteEvent(new ICAnnotationObject.ObjectPasteEventHandler(this.OnObjectPaste));
            m_Items[index].RemoveObjectDeletedEvent(new ICAnnotationObject.ObjectDeletedEventHandler(this.OnObjectDeleted));

            m_Items.RemoveAt(index);
        }

		/// <summary>
		/// Unhooks every item before emptying the list, then empties the core collection if one is
		/// attached. On an empty list, only the core collection is cleared.
		/// </summary>
		internal void Clear()
		{			
			for (int i = 0; i < m_Items.Count; i++)
			{
                m_Items[i].RemoveSelectionChangedEvent(new ICAnnotationObject.SelectionChangedEventHandler(this.OnSelectionChanged));
                m_Items[i].RemoveObjectChangedEvent(new ICAnnotationObject.ObjectChangedEventHandler(this.OnObjectChanged));
                m_Items[i].RemoveObjectPasteEvent(new ICAnnotationObject.ObjectPasteEventHandler(this.OnObjectPaste));
                m_Items[i].RemoveObjectDeletedEvent(new ICAnnotationObject.ObjectDeletedEventHandler(this.OnObjectDeleted));
			}
			
			m_Items.Clear();

			if (m_AnnotationObjects != null)
				m_AnnotationObjects.Clear();
		}
		#endregion Remove

		#endregion add_remove_Methods

        #region SetIsChanged

        /// <summary>
        /// Returns true at the first item reporting a change; a null or empty list gives false.
        /// </summary>
        internal bool IsChanged()
		{
			if (m_Items != null && m_Items.Count > 0)
			{
				foreach (ICAnnotationObject item in m_Items)
				{
					if (item.IsChanged())
						return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Clears the dirty flag on each item but leaves m_Dirty as it is.
		/// </summary>
		internal void SetIsDirty()
		{
			if (m_Items != null && m_Items.Count > 0)
			{
				foreach (ICAnnotationObject item in m_Items)
				{
					item.SetIsDirty(false);
				}
			}
		}
		#endregion SetIsChanged

		#region DrawObjects
		/// <summary>
		/// Removes earlier annotation elements first, then draws each visible object that matches
		/// the requested kind, passing false as Draw's last argument. For example, with kind
		/// AnnotationZones an OCR zone is drawn and a text annotation is skipped. The selected
		/// object gets its selection mark back whenever it is visible, even if its kind was
		/// filtered out.
		/// </summary>
		internal void DrawObjects(Canvas DrawCanvas, double Scale, DrawAnnotationsType AnnotationsType)
		{
			// This call comes before the null check; ClearAnnoCanvas ignores a null canvas on its
			// own.
			ClearAnnoCanvas(DrawCanvas);

			if (m_Items != null && m_Items.Count > 0 && DrawCanvas != null)
			{
				foreach (ICAnnotationObject obj in m_Items)
				{
					if (!obj.IsVisible)
						continue;

					switch (AnnotationsType)
					{
						case DrawAnnotationsType.AnnotationZones:
							if (obj.AnnotationObjectType == AnnotationType.OCRZoneAnnotation ||
								obj.AnnotationObjectType == AnnotationType.BarcodeZoneAnnotation ||
								obj.AnnotationObjectType == AnnotationType.ZoomToZoneAnnotation)
							{
								obj.Draw(DrawCanvas, Scale, false);
							}
							break;

						case DrawAnnotationsType.Annotation:
							if(obj.AnnotationObjectType != AnnotationType.OCRZoneAnnotation &&
							   obj.AnnotationObjectType != AnnotationType.BarcodeZoneAnnotation &&
							   obj.AnnotationObjectType != AnnotationType.ZoomToZoneAnnotation)
							{
								obj.Draw(DrawCanvas, Scale, false);
							}
							break;

						case DrawAnnotationsType.All:
							obj.Draw(DrawCanvas, Scale, false);
							break;

						default:
						break;
					}

					if (m_selectedObject != null && obj.Equals(m_selectedObject))
						obj.SetAnnotationSelection(true);
				}
			}
		}

		/// <summary>
		///     Draw Objects
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void PrintObjects(Canvas DrawCanvas, double Scale, DrawAnnotationsType AnnotationsType)
		{
			// Uses the same filtering as DrawObjects but passes true as Draw's last argument and
			// sets no selection mark. The canvas is cleared only when there are items, so with no
			// items it is left as it is.
			if (m_Items != null && m_Items.Count > 0 && DrawCanvas != null)
			{
				ClearAnnoCanvas(DrawCanvas);

				foreach (ICAnnotationObject obj in m_Items)
				{
					if (!obj.IsVisible)
						continue;

					switch (AnnotationsType)
					{
						case DrawAnnotationsType.AnnotationZones:
							if (obj.AnnotationObjectType == AnnotationType.OCRZoneAnnotation ||
								obj.AnnotationObjectType == AnnotationType.BarcodeZoneAnnotation ||
								obj.AnnotationObjectType == AnnotationType.ZoomToZoneAnnotation)
							{
								obj.Draw(DrawCanvas, Scale, true);
							}
							break;

						case DrawAnnotationsType.Annotation:
							if (obj.AnnotationObjectType != AnnotationType.OCRZoneAnnotation &&
								obj.AnnotationObjectType != AnnotationType.BarcodeZoneAnnotation &&
								obj.AnnotationObjectType != AnnotationType.ZoomToZoneAnnotation)
							{
								obj.Draw(DrawCanvas, Scale, true);
							}
							break;

						case DrawAnnotationsType.All:
							obj.Draw(DrawCanvas, Scale, true);
							break;

						default:
							break;
					}
				}
			}
		}
		#endregion DrawObjects

		#region PaintObjects
		/// <summary>
		/// Draws one item without clearing the canvas first; a null item draws nothing.
		/// </summary>
		internal void PaintObjects(Canvas DrawCanvas, ICAnnotationObject item, float penThickness)
		{
			if (item != null)
				item.Draw(DrawCanvas, penThickness, false);
		}
		#endregion PaintObjects

		#region ClearAnnoCanvas
		/// <summary>
		/// Walks backwards so that removals do not skip elements. Only children whose exact type is
		/// Thumb or LineContainer can be removed, and only when their Tag's type is a strict
		/// subclass of ICAnnotationObject; all other children are kept.
		/// </summary>
		internal void ClearAnnoCanvas(Canvas DrawCanvas)
		{
			if (DrawCanvas != null)
			{
				for (int h = DrawCanvas.Children.Count - 1; h > -1; h--)
				{
					Type type = DrawCanvas.Children[h].GetType();
					if(type.Equals(typeof(Thumb)))
					{
						object thumbTag = ((Thumb) DrawCanvas.Children[h]).Tag;
						if( thumbTag != null && thumbTag.GetType().IsSubclassOf(typeof(ICAnnotationObject)) == true)
							DrawCanvas.Children.RemoveAt(h);
					}

					if(type.Equals(typeof(LineContainer)))
					{
						object lineTag = ((LineContainer) DrawCanvas.Children[h]).Tag;
						if( lineTag != null && lineTag.GetType().IsSubclassOf(typeof(ICAnnotationObject)) == true)
							DrawCanvas.Children.RemoveAt(h);
					}
				}
			}
		}

		/// <summary>
		/// Removes only the first matching element, searching from the end, whose tag has the same
		/// UID as the item, and then returns. The item must not be null once a tagged element is
		/// reached.
		/// </summary>
		internal void ClearAnnoCanvas(Canvas DrawCanvas, ICAnnotationObject item)
		{
			if (DrawCanvas != null)
			{
				for (int h = DrawCanvas.Children.Count - 1; h > -1; h--)
				{
					Type type = DrawCanvas.Children[h].GetType();
					if (type.Equals(typeof(Thumb)))
					{
						Thumb thumb = (Thumb) DrawCanvas.Children[h];

						if (thumb.Tag != null)
						{
							if (thumb.Tag.GetType().IsSubclassOf(typeof(ICAnnotationObject)) &&
								(thumb.Tag as ICAnnotationObject).UID == item.UID)
							{
								DrawCanvas.Children.RemoveAt(h);
								return;
							}
						}
					}

					if (type.Equals(typeof(LineContainer)))
					{
						LineContainer lineContainer = (LineContainer) DrawCanvas.Children[h];

						if (lineContainer.Tag != null && 
							lineContainer.Tag.GetType().IsSubclassOf(typeof(ICAnnotationObject)) &&
							(lineContainer.Tag as ICAnnotationObject).UID == item.UID)
						{
							DrawCanvas.Children.RemoveAt(h);
							return;
						}
					}
				}
			}
		}
		#endregion ClearAnnoCanvas

		#region AnnotationObjectsIsChanged

		/// <summary>
		/// Deselects every item, clearing both its flag and its drawn container, and forgets the
		/// selected object. With fireEvent true, internal subscribers are sent null; the public
		/// SelectedAnnotation event is never raised here.
		/// </summary>
		internal void OnSelectionChanged(bool fireEvent)
		{
			ICAnnotationObject obj;

			foreach (ICAnnotationObject item in Items)
			{
                obj = item;

				obj.SetSelected(false);

				// AnnotationContainer elements are cleared here and skipped, so the LineContainer
				// cast below only deals with the remaining element kinds.
				// An annotation not drawn yet has no visual to deselect.
				if (obj.GetAnnotationElement() == null)
					continue;
				if (obj.GetAnnotationElement().GetType() == typeof(AnnotationContainer))
				{
					AnnotationContainer annoContainer = obj.GetAnnotationElement() as AnnotationContainer;

					if (annoContainer != null)
					{
						annoContainer.SetAnnotationSelection(false);
					}

					continue;
				}

				LineContainer arrowContainer = obj.GetAnnotationElement() as LineContainer;
				
				if(arrowContainer != null)
					arrowContainer.SetAnnotationSelection(false);
			}

			m_selectedObject = null;

			if (fireEvent && SelectionChanged != null)
				SelectionChanged(null);
		}

		/// <summary>
		/// Turns off text editing on every text annotation and leaves all other kinds untouched.
		/// </summary>
		internal void OnTextCanvasEditChanged()
		{
            ICAnnotationObject item;

			foreach (ICAnnotationObject obj in Items)
			{                
                item = obj;

				if (item.AnnotationObjectType != AnnotationType.TextAnnotation)
					continue;

                (item as ICTextAnnotation).DisableTextEdit();
			}
		}
		#endregion AnnotationObjectsIsChanged
	}
}
