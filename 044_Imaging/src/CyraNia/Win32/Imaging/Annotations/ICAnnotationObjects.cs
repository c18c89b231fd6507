#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using System.Xml.Linq;


using CyraNia.Win32.Imaging.Annotations.Objects;
using CyraNia.Win32.Imaging;



using imaging = CyraNia.Imaging.Annotations;


#endregion

namespace CyraNia.Win32.Imaging.Annotations
{
    /// <summary>
    /// Represents an annotation collection.
    /// </summary>
    public class ICAnnotationObjects
    {
        #region Global Variables

        /// <summary>
        /// Gets the annotation objects list.
        /// </summary>
        private List<ICAnnotationObject> annotationObjects;

        /// <summary>
        /// Gets the image view.
        /// </summary>
        private ImgEdit imageView;

        /// <summary>
        /// Gets the annotation objects model.
        /// </summary>
        private imaging.ICAnnotationObjects annotationObjectsModel;

        /// <summary>
        /// Gets the handle of the annotation object hit by the mouse.
        /// </summary>
        private AnnotationHandles.AnnotationHandle hitHandle;

        /// <summary>
        /// Gets the flag indicating whether a mouse edit operation is in progress.
        /// </summary>
        private bool editInProgress;

        /// <summary>
        /// Gets the annotation selected on-demand.
        /// </summary>
        private ICAnnotationObject currentAnnotation;

        /// <summary>
        /// Gets the annotation object's changed flag.
        /// </summary>
        private bool annotationObjectsChanged = false;

        /// <summary>
        /// Gets the selection changed delegate.
        /// </summary>
        private SelectionChangedHandler objectSelectionsChangedDelegate;

        /// <summary>
        /// Gets the size edit delegate.
        /// </summary>
        private GeometryChangedHandler objectSizeEditDelegate;

        /// <summary>
        /// Gets the edit begin delegate.
        /// </summary>
        private AnnotationActivatedHandler objectEditBeginDelegate;

        /// <summary>
        /// Gets the mouse position between cursor and annotation 
        /// object position.
        /// </summary>
        private Point mousePosition = new Point(0, 0);

        /// <summary>
        /// Gets the bounds of the sized annotation object.
        /// </summary>
        private Size hitTestBounds = new Size(0, 0);

        /// <summary>
        /// Gets the cursor state.
        /// </summary>
        private Cursor lastCursor = Cursors.Default;

        /// <summary>
        /// Armed by each mouse down; cleared after an annotation is added, so that the release
        /// ending its creation does not drag it.
        /// </summary>
        private bool activeMouseUp;

        #endregion

        #region Constructors and Destructors

        /// <summary>Constructor.
        /// </summary>
        internal ICAnnotationObjects()
        {
            this.annotationObjects = new List<ICAnnotationObject>();
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="annotationObjects">Annotation collection.</param>
        internal ICAnnotationObjects(ICAnnotationObjects annotationObjects)
        {
            this.annotationObjects = new List<ICAnnotationObject>();
            this.annotationObjectsChanged = false;
            this.AddRange(annotationObjects);
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="annotationObjects">Annotation objects.</param>
        internal ICAnnotationObjects(ICAnnotationObject[] annotationObjects)
        {
            this.annotationObjects = new List<ICAnnotationObject>();
            this.annotationObjectsChanged = false;
            this.AddRange(annotationObjects);
        }

        #endregion

        #region Public Methods and Properties

        /// <summary>
        /// Gets the Image View.
        /// </summary>
        /// <returns>Image View.</returns>
        internal ImgEdit GetImageView()
        {
            return this.imageView;
        }


        /// <summary>
        /// Sets an Image View.
        /// </summary>
        /// <param name="imageView">Image View.</param>
        internal void SetImageViewer(ImgEdit imageView)
        {
            this.imageView = imageView;
        }


        /// <summary>
        /// Gets the annotation objects model.
        /// </summary>
        /// <returns>Annotation objects model.</returns>
        internal imaging.ICAnnotationObjects GetAnnotationObjectsModel()
        {
            return this.annotationObjectsModel;
        }


        /// <summary>
        /// Sets an annotation objects model.
        /// </summary>
        /// <param name="annotationsObjectsModel">Annotation objects model.</param>
        internal void SetObjects(imaging.ICAnnotationObjects annotationsObjectsModel)
        {
            this.annotationObjectsModel = annotationsObjectsModel;
        }


        /// <summary>
        /// Gets the annotation draw horizontal resolution.
        /// </summary>
        [Category("ICAnnotationObjects")]
        [Description("Get or sets the draw horizontal resolution.")]
        public int HorizontalResolution
        {
            get
            {
                return this.annotationObjectsModel.HorizontalResolution;
            }
            set
            {
                this.annotationObjectsModel.HorizontalResolution = value;
            }
        }


        /// <summary>
        /// Gets the annotation draw vertical resolution.
        /// </summary>
        [Category("ICAnnotationObjects")]
        [Description("Get or sets the draw vertical resolution.")]
        public int VerticalResolution
        {
            get
            {
                return this.annotationObjectsModel.VerticalResolution;
            }
            set
            {
                this.annotationObjectsModel.VerticalResolution = value;
            }
        }


        /// <summary>
        /// Gets the annotations objects collection page index.
        /// </summary>
        [Category("ICAnnotationObjects")]
        [Description("Gets the annotations objects collection page index.")]
        public int PageIndex
        {
            get
            {
                return this.annotationObjectsModel.PageIndex;
            }
        }


        /// <summary>
        /// Sets the annotations objects collection page index.
        /// </summary>
        /// <param name="pageIndex">Page index.</param>
        internal void SetPageIndex(int pageIndex)
        {
            this.annotationObjectsModel.PageIndex = pageIndex;
        }

        #endregion

        #region Methods and Properties for (ICAnnotationObject) Item(s)


        /// <summary>
        /// Gets or sets an annotation object item's information by index position.
        /// </summary>
        /// <param name="index">Annotation object item's index.</param>
        [Category("ICAnnotationObjects")]
        [Description("Gets or set the annotation object item by index position.")]
        public ICAnnotationObject this[int index]
        {
            get
            {
                return this.annotationObjects[index];
            }
            set
            {
                this.annotationObjects[index] = value;
            }
        }


        /// <summary>
        /// Returns the number of objects in a collection.
        /// </summary>
        /// <returns>Collection items count.</returns>
        internal int GetCount()
        {
            return this.annotationObjects.Count;
        }


        /// <summary>
        /// Gets or sets the annotation objects collection.
        /// </summary>
        [Category("ICAnnotationObjects")]
        [Description("Gets or sets the annotation objects collection list.")]
        public List<ICAnnotationObject> Items
        {
            get
            {
                return this.annotationObjects;
            }
            set
            {
                this.annotationObjects = value;
            }
        }

        #endregion

        #region Methods and Properties for IsDirty Annotations

        /// <summary>
        /// Gets or sets the value indicating whether the annotations have changed.
        /// </summary>
        [Category("ICAnnotationObjects")]
        [Description("Gets or sets the annotations objects changed flag.")]
        public bool IsDirty
        {
            get
            {
                return this.annotationObjectsChanged;
            }
            set
            {
                this.annotationObjectsChanged = value;
                // Clearing the flag also clears the dirty flag of every annotation object. Setting
                // it to true leaves them unchanged, so IsAnnotationDirty can still report false
                // afterwards.
                if (!value)
                {
                    this.SetIsDirty();
                }
            }
        }

        #endregion

        #region Methods and Properties for (Event) OnItemsSelectionChanged

        /// <summary>
        /// Represents the method that handles the selection changed delegate.
        /// </summary>
        internal delegate void SelectionChangedHandler(ICAnnotationObject annotationObject);

        /// <summary>
        /// Invokes the annotations objects item selected delegate.
        /// </summary>
        /// <param name="annotationObject">Annotation object.</param>
        private void ItemsSelectionChanged(ICAnnotationObject annotationObject)
        {
            // Every selection is cleared before listeners are called, so a listener always sees no
            // object selected.
            this.DeselectAll(false);

            if (this.objectSelectionsChangedDelegate != null)
            {
                this.objectSelectionsChangedDelegate(annotationObject);
            }
        }

        /// <summary>
        /// Inserts the method that handles the selection changed delegate.
        /// </summary>
        /// <param name="delegateMethod">Delegate method.</param>
        internal void SetSelectionChangedHandler(SelectionChangedHandler delegateMethod)
        {
            // The handler chain is replaced with a compare-and-swap loop. When another thread
            // swaps the field between the read and the exchange, the exchange fails, returns the
            // newer chain, and the combine is retried on it, so no handler is lost. The same
            // pattern is used in every add and remove method below.
            SelectionChangedHandler initialDelegate, newDelegate;

            initialDelegate = this.objectSelectionsChangedDelegate;

            do
            {
                newDelegate = initialDelegate;

                SelectionChangedHandler newDelegateMethod = (SelectionChangedHandler)Delegate.Combine(newDelegate, delegateMethod);
                initialDelegate = System.Threading.Interlocked.
                    CompareExchange<SelectionChangedHandler>(ref this.objectSelectionsChangedDelegate, newDelegateMethod, newDelegate);
            }
            while (initialDelegate != newDelegate);
        }

        /// <summary>
        /// Removes the method that handles the selection changed delegate.
        /// </summary>
        /// <param name="delegateMethod">Delegate method.</param>
        internal void RemoveObjectSelectionsChangedDelegate(SelectionChangedHandler delegateMethod)
        {
            SelectionChangedHandler initialDelegate, newDelegate;

            initialDelegate = this.objectSelectionsChangedDelegate;

            do
            {
                newDelegate = initialDelegate;

                SelectionChangedHandler newDelegateMethod = (SelectionChangedHandler)Delegate.Remove(newDelegate, delegateMethod);
                initialDelegate = System.Threading.Interlocked.
                    CompareExchange<SelectionChangedHandler>(ref this.objectSelectionsChangedDelegate, newDelegateMethod, newDelegate);
            }
            while (initialDelegate != newDelegate);
        }

        #endregion

        #region Methods and Properties for (Event) OnObjectSizeEdit

        /// <summary>
        /// Represents the method that handles the size edit delegate.
        /// </summary>
        internal delegate void GeometryChangedHandler(ICAnnotationObject annotationObject, Point location, Size size);


        /// <summary>
        /// Inserts the method that handles the size edit delegate.
        /// </summary>
        /// <param name="delegateMethod">Delegate method.</param>
        internal void SetGeometryChangedHandler(GeometryChangedHandler delegateMethod)
        {
            GeometryChangedHandler initialDelegate, newDelegate;

            initialDelegate = this.objectSizeEditDelegate;

            do
            {
                newDelegate = initialDelegate;

                GeometryChangedHandler newDelegateMethod = (GeometryChangedHandler)Delegate.Combine(newDelegate, delegateMethod);
                initialDelegate = System.Threading.Interlocked.
                    CompareExchange<GeometryChangedHandler>(ref this.objectSizeEditDelegate, newDelegateMethod, newDelegate);
            }
            while (initialDelegate != newDelegate);
        }

        /// <summary>
        /// Removes the method that handles the size edit delegate.
        /// </summary>
        /// <param name="delegateMethod">Delegate method.</param>
        internal void RemoveObjectSizeEditDelegate(GeometryChangedHandler delegateMethod)
        {
            GeometryChangedHandler initialDelegate, newDelegate;

            initialDelegate = this.objectSizeEditDelegate;

            do
            {
                newDelegate = initialDelegate;

                GeometryChangedHandler newDelegateMethod = (GeometryChangedHandler)Delegate.Remove(newDelegate, delegateMethod);
                initialDelegate = System.Threading.Interlocked.
                    CompareExchange<GeometryChangedHandler>(ref this.objectSizeEditDelegate, newDelegateMethod, newDelegate);
            }
            while (initialDelegate != newDelegate);
        }

        #endregion

        #region Methods and Properties for (Event) OnObjectEditBegin

        /// <summary>
        /// Represents the method that handles the OnObjectEditBegin delegate.
        /// </summary>
        internal delegate void AnnotationActivatedHandler(ICAnnotationObject annotationObject);

        /// <summary>
        /// Delegates the annotation object edit begin event.
        /// </summary>
        /// <param name="annotationObject">Annotation object.</param>
        private void ObjectEditBegin(ICAnnotationObject annotationObject)
        {
            if (this.objectEditBeginDelegate != null)
            {
                this.objectEditBeginDelegate(annotationObject);
            }
        }

        /// <summary>
        /// Inserts the method that handles the OnObjectEditBegin delegate.
        /// </summary>
        /// <param name="delegateMethod">Delegate method.</param>
        internal void SetAnnotationActivatedHandler(AnnotationActivatedHandler delegateMethod)
        {
            AnnotationActivatedHandler initialDelegate, newDelegate;

            initialDelegate = this.objectEditBeginDelegate;

            do
            {
                newDelegate = initialDelegate;

                AnnotationActivatedHandler newDelegateMethod = (AnnotationActivatedHandler)Delegate.Combine(newDelegate, delegateMethod);
                initialDelegate = System.Threading.Interlocked.
                    CompareExchange<AnnotationActivatedHandler>(ref this.objectEditBeginDelegate, newDelegateMethod, newDelegate);
            }
            while (initialDelegate != newDelegate);
        }

        /// <summary>
        /// Removes the method that handles the OnObjectEditBegin delegate.
        /// </summary>
        /// <param name="delegateMethod">Delegate method.</param>
        internal void RemoveObjectEditBeginDelegate(AnnotationActivatedHandler delegateMethod)
        {
            AnnotationActivatedHandler initialDelegate, newDelegate;

            initialDelegate = this.objectEditBeginDelegate;

            do
            {
                newDelegate = initialDelegate;

                AnnotationActivatedHandler newDelegateMethod = (AnnotationActivatedHandler)Delegate.Remove(newDelegate, delegateMethod);
                initialDelegate = System.Threading.Interlocked.
                    CompareExchange<AnnotationActivatedHandler>(ref this.objectEditBeginDelegate, newDelegateMethod, newDelegate);
            }
            while (initialDelegate != newDelegate);
        }

        #endregion

        #region Methods and Properties for (Add, AddRange, Contains, CopyTo, IndexOf, Insert, Remove, RemoveAt, Clear) Methods

        /// <summary>
        /// Adds a new annotation object into the list.
        /// </summary>
        /// <param name="annotationObject">Annotation object.</param>
        internal void AddObject(ICAnnotationObject annotationObject)
        {
            // Only Add sets the owner. The AddRange overloads and Insert do not call it.
            annotationObject.SetOwner(this);

            this.annotationObjects.Add(annotationObject);

            if (this.annotationObjectsModel != null)
            {
                this.annotationObjectsModel.Add(annotationObject.GetWrappedObject());
            }
        }


        /// <summary>
        /// Adds the elements of an annotation object collection list.
        /// </summary>
        /// <param name="annotationObjects">Annotation object list.</param>
        internal void AddRange(ICAnnotationObject[] annotationObjects)
        {
            // Items go to the list as given, with no owner set, and each one's wrapped object goes
            // to the model when a model is present.
            for (int loopIndex = 0; loopIndex < annotationObjects.Length; loopIndex++)
            {
                this.annotationObjects.Add(annotationObjects[loopIndex]);

                if (this.annotationObjectsModel != null)
                {
                    this.annotationObjectsModel.Add(annotationObjects[loopIndex].GetWrappedObject());
                }
            }
        }


        /// <summary>
        /// Adds the elements of an annotation objects collection list.
        /// </summary>
        /// <param name="annotationObjects">Annotation objects collection list.</param>
        internal void AddRange(ICAnnotationObjects annotationObjects)
        {
            // Add already puts the wrapped object into the model, and the model add below puts it
            // in again. With a model present, each item goes into the model twice, while the list
            // gets it once.
            for (int loopIndex = 0; loopIndex < annotationObjects.GetCount(); loopIndex++)
            {
                this.AddObject(annotationObjects[loopIndex]);

                if (this.annotationObjectsModel != null)
                {
                    this.annotationObjectsModel.Add(annotationObjects[loopIndex].GetWrappedObject());
                }
            }
        }


        /// <summary>
        /// Indicates whether an annotation object is contained in a collection.
        /// </summary>
        /// <param name="annotationObject">Annotation object.</param>
        /// <returns>Item exists (true, false).</returns>
        internal bool ContainsObject(ICAnnotationObject annotationObject)
        {
            return this.annotationObjects.Contains(annotationObject);
        }


        /// <summary>
        /// Copies the entire collection to a compatible one-dimensional
        /// array, starting at the specified index of the target array.
        /// </summary>
        /// <param name="annotationObject">Annotation object items array.</param>
        /// <param name="arrayIndex">Array index.</param>
        internal void CopyTo(ICAnnotationObject[] annotationObject, int arrayIndex)
        {
            this.annotationObjects.CopyTo(annotationObject, arrayIndex);
        }


        /// <summary>
        /// Returns the given annotation object.
        /// </summary>
        /// <param name="annotationObject">Annotation object.</param>
        /// <returns>Annotation object.</returns>
        internal ICAnnotationObject IndexOf(ICAnnotationObject annotationObject)
        {
            // This returns the argument itself and does not search the collection. Use IndexOf2
            // for a position.
            List<ICAnnotationObject> lst = new List<ICAnnotationObject>();
            lst.Add(annotationObject);
            return lst.ToArray()[0];
        }


        /// <summary>
        /// Returns the position of the specific annotation object item.
        /// </summary>
        /// <param name="annotationObject">Annotation object.</param>
        /// <returns>Index position of an annotation object collection.</returns>
        internal int IndexOf2(ICAnnotationObject annotationObject)
        {
            return this.annotationObjects.IndexOf(annotationObject);
        }


        /// <summary>
        /// Inserts an annotation object item into a certain position to the collection.
        /// </summary>
        /// <param name="index">Index of the annotation object item.</param>
        /// <param name="annotationObject">Annotation object.</param>
        internal void Insert(int index, ICAnnotationObject annotationObject)
        {
            this.annotationObjects.Insert(index, annotationObject);

            if (this.annotationObjectsModel != null)
            {
                // The same index is used for both the list and the model, which assumes the two
                // are in the same order.
                this.annotationObjectsModel.Insert(index, annotationObject.GetWrappedObject());
            }
        }


        /// <summary>
        /// Removes an annotation object from both the annotation object collection 
        /// and a list for annotation object form.
        /// </summary>
        /// <param name="annotationObject">Annotation object.</param>
        internal void RemoveObject(ICAnnotationObject annotationObject)
        {
            this.annotationObjects.Remove(annotationObject);

            if (this.annotationObjectsModel != null)
            {
                this.annotationObjectsModel.Remove(annotationObject.GetWrappedObject());
            }
        }


        /// <summary>
        /// Removes an annotation object item from a whole collection from a certain index position.
        /// </summary>
        /// <param name="index">Index of an annotation object.</param>
        internal void RemoveObject(int index)
        {
            this.annotationObjects.RemoveAt(index);

            if (this.annotationObjectsModel != null)
            {
                // The removal is by position in the model, so this is only correct while the model
                // and the list keep the same order.
                this.annotationObjectsModel.RemoveAt(index);
            }
        }


        /// <summary>
        /// Removes a specific annotation object item from the collection.
        /// </summary>
        /// <param name="annotationObject">Annotation object.</param>
        internal void Remove2(ICAnnotationObject annotationObject)
        {
            // This changes only the list. The model keeps the object, so the two can drift apart
            // and break later index-based calls.
            this.annotationObjects.Remove(annotationObject);
        }


        /// <summary>
        /// Removes a specific annotation object item from the collection.
        /// </summary>
        /// <param name="index">Annotation object index.</param>
        internal void RemoveAt2(int index)
        {
            this.annotationObjects.RemoveAt(index);
        }


        /// <summary>
        /// Clears the entire annotation object collection.
        /// </summary>
        internal void Clear()
        {
            this.annotationObjects.Clear();

            if (this.annotationObjectsModel != null)
            {
                this.annotationObjectsModel.Clear();
            }
        }

        #endregion

        #region Methods and Properties to Draw Annotation

        /// <summary>
        /// Checks if the annotation collection are changed.
        /// </summary>
        /// <returns>Annotation objects collection changes (true, false).</returns>
        internal bool IsAnnotationDirty()
        {
            // An empty or null list counts as not changed. Otherwise the collection counts as
            // changed when any single object reports itself dirty.
            if (this.annotationObjects != null)
            {
                if (this.annotationObjects.Count > 0)
                {
                    foreach (ICAnnotationObject annotationObject in this.annotationObjects)
                    {
                        if (annotationObject.GetDirty())
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Updates each of the annotation objects' changes.
        /// </summary>
        internal void SetIsDirty()
        {
            if (this.annotationObjects != null)
            {
                if (this.annotationObjects.Count > 0)
                {
                    foreach (ICAnnotationObject annotationObject in this.annotationObjects)
                    {
                        annotationObject.SetDirty(false);
                    }
                }
            }
        }

        /// <summary>
        /// Draws the annotation collections to a Device Context (not the image).
        /// </summary>
        /// <param name="drw">Graphics object.</param>
        /// <param name="zoom">Image zoom ratio.</param>
        /// <param name="dra">Annotation draw type.</param>
        internal void DrawAnnotations(ImgEdit.ImgEditCanvas drw, double zoom, DrawAnnotationsType dra)
        {
            this.UpdateResolution(drw);

            // When drw is null, nothing is drawn. The objects are drawn in list order, so later
            // items are painted over earlier ones.
            if (this.annotationObjects != null && this.annotationObjects.Count > 0)
            {
                if (drw != null)
                {
                    foreach (ICAnnotationObject annotationObject in this.annotationObjects)
                    {
                        if (annotationObject.IsVisible)
                        {
                            switch (dra)
                            {
                                case DrawAnnotationsType.AnnotationZones:
                                    // The OCR, barcode and zoom-to zone kinds are only drawn by
                                    // AnnotationZones and All. Annotation draws every other kind,
                                    // so a zone pass and an annotation pass together draw each
                                    // visible object once.
                                    if (annotationObject.AnnotationObjectType == AnnotationType.OCRZoneAnnotation ||
                                        annotationObject.AnnotationObjectType == AnnotationType.BarcodeZoneAnnotation ||
                                        annotationObject.AnnotationObjectType == AnnotationType.ZoomToZoneAnnotation)
                                    {
                                        annotationObject.Render(drw);
                                    }
                                    break;
                                case DrawAnnotationsType.Annotation:
                                    if (annotationObject.AnnotationObjectType != AnnotationType.OCRZoneAnnotation &&
                                        annotationObject.AnnotationObjectType != AnnotationType.BarcodeZoneAnnotation &&
                                        annotationObject.AnnotationObjectType != AnnotationType.ZoomToZoneAnnotation)
                                    {
                                        annotationObject.Render(drw);
                                    }
                                    break;
                                case DrawAnnotationsType.All:
                                    annotationObject.Render(drw);
                                    break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Indicates the type of annotations.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public enum DrawAnnotationsType
        {
            /// <summary>
            /// Annotation zone(s) included.
            /// </summary>
            All = 0,
            /// <summary>
            /// No annotation zone(s).
            /// </summary>
            Annotation = 1,
            /// <summary>
            /// Annotation zone(s) only.
            /// </summary>
            AnnotationZones = 2
        }

        /// <summary>
        /// Updates the resolution based on the canvas.
        /// </summary>
        /// <param name="drw">Image viewer's canvas area.</param>
        internal void UpdateResolution(ImgEdit.ImgEditCanvas drw)
        {
        }


        /// <summary>
        /// Selects an annotation object on-demand.
        /// </summary>
        /// <param name="drw">Image viewer's canvas area.</param>
        /// <param name="annotationObject">Annotation object.</param>
        internal void DrawSelect(ImgEdit.ImgEditCanvas drw, ICAnnotationObject annotationObject)
        {
            if (drw == null)
            {
                return;
            }
        }

    
        /// <summary>
        /// Deselects all the annotation objects on-demand.
        /// </summary>
        /// <param name="selectStatus">Selection status (not used).</param>
        internal void DeselectAll(bool selectStatus)
        {
            // Every item is deselected, but the view is refreshed only if at least one was
            // actually selected. imageView must be set when any item is selected.
            if (this.annotationObjects != null && this.annotationObjects.Count > 0)
            {
                bool dirty = false;

                foreach (ICAnnotationObject annotationObject in this.annotationObjects)
                {
                    if (annotationObject.IsSelected)
                    {
                        dirty = true;
                    }

                    annotationObject.SetSelected(false);
                }

                if (dirty)
                {
                    this.imageView.ImgEditRefresh(true);
                }
            }
        }


        /// <summary>
        /// Renders the editable text annotation object.
        /// </summary>
        /// <summary>
        /// True while a text annotation of the collection is being written in its editor.
        /// </summary>
        internal bool IsInCreationMode()
        {
            foreach (ICAnnotationObject item in this.Items)
            {
                if (item.AnnotationObjectType == AnnotationType.TextAnnotation && (item as ICTextAnnotation).IsTextEditEnabled())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Annotations are painted on the viewer's canvas at each repaint, so a GDI+ canvas keeps
        /// no annotation objects to remove.
        /// </summary>
        internal void ClearCanvasObjects(ImgEdit.ImgEditCanvas drw)
        {
        }

        internal void EndCreationMode()
        {
            foreach (ICAnnotationObject item in this.Items)
            {
                if (item.AnnotationObjectType == AnnotationType.TextAnnotation)
                {
                    // When the type says text annotation but the object is not an
                    // ICTextAnnotation, the as cast gives null and the next line throws.
                    ICTextAnnotation textAnnObj = item as ICTextAnnotation;
                    textAnnObj.DisableTextEdit();
                }
            }
        }

        #endregion

        #region Methods and Properties for Mouse Operations

        /// <summary>
        /// Changes the shape of the mouse cursor.
        /// </summary>
        /// <param name="cursor">Cursor shape.</param>
        private void MouseCursorPosition(HandlePosition cursor)
        {
            // A cursor is saved only when it is not one of ours. This way a sizing cursor never
            // overwrites the saved one, and the default case can bring back the cursor that was
            // active before the mouse went over a handle.
            if (!this.IsMouseCursor(this.imageView.Cursor))
            // Fix for scrollbar when the mouse is within picture box.
            {
                this.lastCursor = this.imageView.Cursor;
            }

            switch (cursor)
            {
                case HandlePosition.TopCenter:
                    if (this.imageView.Cursor != Cursors.SizeAll)
                    {
                        this.imageView.Cursor = Cursors.SizeAll;
                    }
                    break;
                case HandlePosition.MiddleLeft:
                case HandlePosition.MiddleRight:
                    if (this.imageView.Cursor != Cursors.SizeWE)
                    {
                        this.imageView.Cursor = Cursors.SizeWE;
                    }
                    break;
                case HandlePosition.Top:
                case HandlePosition.BottomCenter:
                    if (this.imageView.Cursor != Cursors.SizeNS)
                    {
                        this.imageView.Cursor = Cursors.SizeNS;
                    }
                    break;
                case HandlePosition.TopLeft:
                case HandlePosition.BottomRight:
                    if (this.imageView.Cursor != Cursors.SizeNWSE)
                    {
                        this.imageView.Cursor = Cursors.SizeNWSE;
                    }
                    break;
                case HandlePosition.TopRight:
                case HandlePosition.BottomLeft:
                    if (this.imageView.Cursor != Cursors.SizeNESW)
                    {
                        this.imageView.Cursor = Cursors.SizeNESW;
                    }
                    break;
                default:
                    // The restore only happens when our own sizing cursor is showing. A cursor set
                    // elsewhere, for example over a scrollbar, is left alone.
                    if (this.IsMouseCursor(this.imageView.Cursor))
                    {
                        this.imageView.Cursor = this.lastCursor;
                    }
                    break;
            }
        }

        /// <summary>
        /// Gets the position of the annotation object during the
        /// mouse down method.
        /// </summary>
        /// <param name="mouseDownPoint">Mouse down method position.</param>
        internal void SetActiveMouseUp(bool active)
        {
            this.activeMouseUp = active;
        }

        /// <summary>
        /// A new press ends any edit left from a press whose release was not seen.
        /// </summary>
        internal void MouseDownPosition()
        {
            this.editInProgress = false;
        }

        internal void SetStartMousePosition(Point mouseDownPoint)
        {
            this.hitHandle = null;
            bool dirty = false;

            if (this.annotationObjects != null && this.annotationObjects.Count > 0)
            {
                // Walk the list from the end because the last item is drawn last and so sits on
                // top; the first hit from the end is the one the user sees. Once a handle is hit
                // the loop stops, so hitHandle holds that handle even when its owner is protected.
                for (int loopIndex = this.annotationObjects.Count - 1; loopIndex > -1; loopIndex--)
                {
                    ICAnnotationObject annotationObject = this.annotationObjects[loopIndex];

                    if (annotationObject.IsVisible)
                    {
                        // The hit test runs on the canvas with the raw mouse point, so an
                        // annotation object returns a handle only when the point falls on it or on
                        // one of its handles.
                        this.hitHandle = annotationObject.HitTest(
                            this.imageView.DrawCanvas, mouseDownPoint);

                        if (this.hitHandle != null)
                        {
                            // A protected annotation object is still hit and still becomes the
                            // current one, but no edit starts and it is not selected, so later
                            // mouse moves only update the cursor.
                            if (!annotationObject.IsProtected)
                            {
                                this.editInProgress = true;

                                if (!annotationObject.IsSelected)
                                {
                                    annotationObject.SetSelected(true);
                                    dirty = true;
                                }
                            }
                            break;
                        }
                    }
                }

                if (this.hitHandle != null)
                {
                    // Raise the current annotation object to top.
                    this.RemoveObject(this.hitHandle.GetOwner());
                    this.AddObject(this.hitHandle.GetOwner());
                    
                    // The offset is stored in image units, relative to the annotation's top-left
                    // corner. For example, at zoom 2 with the canvas at (10, 10), a click at (110,
                    // 70) gives image point (50, 30); an annotation at X 40, Y 20 then gives an
                    // offset of (10, 10). A center drag subtracts this offset so the object does
                    // not jump to the cursor.
                    this.mousePosition = this.GetCanvasToImagePoint(mouseDownPoint);

                    // Width and height are cut to whole numbers here, so a fractional size loses
                    // its fraction in hitTestBounds.
                    this.hitTestBounds = new Size((int)this.hitHandle.GetOwner().Width,
                        (int)this.hitHandle.GetOwner().Height);

                    dirty = true;

                    if (this.currentAnnotation == null ||
                        this.hitHandle.GetOwner() != this.currentAnnotation)
                    {
                        this.currentAnnotation = this.hitHandle.GetOwner();
                    }
                }
                else
                {
                    this.currentAnnotation = null;
                }

                // Listeners are told on every mouse down over a non-empty list, even when the
                // current annotation has not changed. When nothing is hit they get null.
                if (this.objectSelectionsChangedDelegate != null)
                {
                    this.objectSelectionsChangedDelegate(this.currentAnnotation);
                }

                // The view is only refreshed when something was hit or when a selection flag
                // changed. A click on empty space does not deselect anything here.
                if (dirty && this.imageView != null)
                {
                    this.imageView.ImgEditRefresh(true);
                }
            }
        }

        /// <summary>
        /// Gets the mouse coordinates during the mouse move method.
        /// </summary>
        /// <param name="mouseMovePoint">Mouse move method position.</param>
        internal void MouseMovePosition(Point mouseMovePoint)
        {
            // With no edit in progress, a mouse move only changes the cursor. Once a mouse down on
            // an unprotected object sets editInProgress, moves change geometry until mouse up
            // clears it.
            if (!this.editInProgress)
            {
                if (this.annotationObjects != null && this.annotationObjects.Count > 0)
                {
                    AnnotationHandles.AnnotationHandle hitTestHandle = null;

                    // This loop runs front to back, the opposite of the mouse down loop. Where two
                    // objects overlap, the cursor can reflect the lower object while a click picks
                    // the upper one.
                    foreach (ICAnnotationObject annotationObject in this.annotationObjects)
                    {
                        if (annotationObject.IsVisible)
                        {
                            hitTestHandle = annotationObject.HitTest(
                                this.imageView.DrawCanvas, mouseMovePoint);

                            if (hitTestHandle != null)
                            {
                                break;
                            }
                        }
                    }

                    if (hitTestHandle != null)
                    {
                        this.MouseCursorPosition(hitTestHandle.GetPosition());
                    }
                    else
                    // When no annotation object is hit, restore the default cursor shape.
                    {
                        this.MouseCursorPosition(HandlePosition.None);
                    }
                }
            }
            else if (this.hitHandle != null && this.activeMouseUp)
            // Resizes the annotation object when mouse operation has begun.
            {
                ICAnnotationObject editedAnnotation = this.hitHandle.GetOwner();
                Point moveCanvasToImagePoint = new Point(0, 0);
                Point moveEditAmount = new Point(0, 0);
                Size moveResizeAmount = new Size(0, 0);

                bool drawStatus = false;

                switch (this.hitHandle.GetPosition())
                {
                    case HandlePosition.TopCenter:
                        // A center handle moves the object. The new corner is the image point
                        // under the cursor minus the offset stored at mouse down.
                        moveCanvasToImagePoint = this.AgjustedAnnotationPoint(mouseMovePoint);

                        // IsHoriRes rejects X values of zero or less. It also rejects positions
                        // where the object, scaled by zoom, would reach the canvas width. Each
                        // axis is checked on its own, so a drag past one edge still moves the
                        // object along the other axis.
                        if (this.IsHoriRes(moveCanvasToImagePoint.X) &&
                            editedAnnotation.X != moveCanvasToImagePoint.X)
                        {
                            editedAnnotation.X = moveCanvasToImagePoint.X;
                            drawStatus = true;
                        }

                        if (this.IsVertRes(moveCanvasToImagePoint.Y) &&
                            editedAnnotation.Y != moveCanvasToImagePoint.Y)
                        {
                            editedAnnotation.Y = moveCanvasToImagePoint.Y;
                            drawStatus = true;
                        }

                        if (drawStatus)
                        {
                            if (this.imageView != null)
                            {
                                this.imageView.ImgEditRefresh(true);
                            }

                            // The size-edit listeners are only called when a value actually
                            // changed, so drags that are clamped or leave the object where it was
                            // raise no event.
                            if (this.objectSizeEditDelegate != null)
                            {
                                this.objectSizeEditDelegate(editedAnnotation,
                                    editedAnnotation.GetLocation(), editedAnnotation.GetSize());
                            }
                        }
                        break;
                    case HandlePosition.MiddleRight:
                        // The edges are resized in absolute image coordinates, with no mouse down
                        // offset. The dragged edge snaps to the cursor.
                        moveCanvasToImagePoint = this.GetMoveCanvasToImagePoint(mouseMovePoint);
                        // For the right edge, the new width is the cursor X minus the left edge.
                        // For example, an object at X 40 with the cursor at image X 100 gets width
                        // 60, and only if that is larger than the handle's scaled length, so the
                        // object can never shrink below one handle.
                        moveResizeAmount.Width = (int)(moveCanvasToImagePoint.X - editedAnnotation.X);

                        if (this.IsHoriRes2(moveCanvasToImagePoint.X) &&
                            moveResizeAmount.Width > this.hitHandle.GetScaledLength() &&
                            editedAnnotation.Width != moveResizeAmount.Width)
                        {
                            editedAnnotation.Width = moveResizeAmount.Width;
                            drawStatus = true;
                        }

                        if (drawStatus)
                        {
                            if (this.imageView != null)
                            {
                                this.imageView.ImgEditRefresh(true);
                            }

                            if (this.objectSizeEditDelegate != null)
                            {
                                this.objectSizeEditDelegate(editedAnnotation,
                                    editedAnnotation.GetLocation(), editedAnnotation.GetSize());
                            }
                        }
                        break;
                    case HandlePosition.MiddleLeft:
                        moveCanvasToImagePoint = this.GetMoveCanvasToImagePoint(mouseMovePoint);
                        // For the left edge, moving right by d shrinks the width by d, so the
                        // right edge stays where it is. For example, X 40, width 60 and cursor 50
                        // give X 50 and width 50.
                        moveEditAmount.X = (int)(moveCanvasToImagePoint.X - editedAnnotation.X);

                        // Checking the width after the change before changing X keeps the right
                        // edge fixed and the width above the handle length. X is set before the
                        // width is reduced because both use moveEditAmount, which was taken from
                        // the old X.
                        if (this.IsHoriRes2(moveCanvasToImagePoint.X) &&
                            editedAnnotation.Width - moveEditAmount.X > this.hitHandle.GetScaledLength() &&
                            editedAnnotation.X != moveCanvasToImagePoint.X)
                        {
                            editedAnnotation.X = moveCanvasToImagePoint.X;
                            editedAnnotation.Width -= moveEditAmount.X;

                            drawStatus = true;
                        }

                        if (drawStatus)
                        {
                            if (this.imageView != null)
                            {
                                this.imageView.ImgEditRefresh(true);
                            }

                            if (this.objectSizeEditDelegate != null)
                            {
                                this.objectSizeEditDelegate(editedAnnotation,
                                    editedAnnotation.GetLocation(), editedAnnotation.GetSize());
                            }
                        }
                        break;
                    case HandlePosition.BottomCenter:
                        moveCanvasToImagePoint = this.GetMoveCanvasToImagePoint(mouseMovePoint);
                        // For the bottom edge this mirrors the right edge: height is the cursor Y
                        // minus the top edge, and it must stay larger than the handle length.
                        moveResizeAmount.Height = (int)(moveCanvasToImagePoint.Y - editedAnnotation.Y);

                        if (this.IsVertRes2(moveCanvasToImagePoint.Y) &&
                            moveResizeAmount.Height > this.hitHandle.GetScaledLength() &&
                            editedAnnotation.Height != moveResizeAmount.Height)
                        {
                            editedAnnotation.Height = moveResizeAmount.Height;
                            drawStatus = true;
                        }

                        if (drawStatus)
                        {
                            if (this.imageView != null)
                            {
                                this.imageView.ImgEditRefresh(true);
                            }

                            if (this.objectSizeEditDelegate != null)
                            {
                                this.objectSizeEditDelegate(editedAnnotation,
                                    editedAnnotation.GetLocation(), editedAnnotation.GetSize());
                            }
                        }
                        break;
                    case HandlePosition.Top:
                        moveCanvasToImagePoint = this.GetMoveCanvasToImagePoint(mouseMovePoint);
                        // For the top edge this mirrors the left edge: Y follows the cursor and
                        // the height shrinks by the same amount, so the bottom edge stays put.
                        moveEditAmount.Y = (int)(moveCanvasToImagePoint.Y - editedAnnotation.Y);

                        if (this.IsVertRes2(moveCanvasToImagePoint.Y) &&
                            editedAnnotation.Height - moveEditAmount.Y > this.hitHandle.GetScaledLength() &&
                            editedAnnotation.Y != moveCanvasToImagePoint.Y)
                        {
                            editedAnnotation.Y = moveCanvasToImagePoint.Y;
                            editedAnnotation.Height -= moveEditAmount.Y;

                            drawStatus = true;
                        }

                        if (drawStatus)
                        {
                            if (this.imageView != null)
                            {
                                this.imageView.ImgEditRefresh(true);
                            }

                            if (this.objectSizeEditDelegate != null)
                            {
                                this.objectSizeEditDelegate(editedAnnotation,
                                    editedAnnotation.GetLocation(), editedAnnotation.GetSize());
                            }
                        }
                        break;
                    case HandlePosition.TopLeft:
                        moveCanvasToImagePoint = this.GetMoveCanvasToImagePoint(mouseMovePoint);
                        moveEditAmount.X = (int)(moveCanvasToImagePoint.X - editedAnnotation.X);
                        moveEditAmount.Y = (int)(moveCanvasToImagePoint.Y - editedAnnotation.Y);

                        // For arrows and lines the minimum-size check is skipped at this corner
                        // and at the bottom-right one. Their width or height may become zero or
                        // negative, so one end can be dragged past the other. The other shapes
                        // keep the handle-length minimum.
                        if (this.IsHoriRes2(moveCanvasToImagePoint.X) &&
                            (editedAnnotation.Width - moveEditAmount.X > this.hitHandle.GetScaledLength() ||
                            editedAnnotation.AnnotationObjectType == AnnotationType.ArrowAnnotation ||
                            editedAnnotation.AnnotationObjectType == AnnotationType.LineAnnotation) &&
                            editedAnnotation.X != moveCanvasToImagePoint.X)
                        {
                            editedAnnotation.X = moveCanvasToImagePoint.X;
                            editedAnnotation.Width -= moveEditAmount.X;

                            drawStatus = true;
                        }

                        if (this.IsVertRes2(moveCanvasToImagePoint.Y) &&
                            (editedAnnotation.Height - moveEditAmount.Y > this.hitHandle.GetScaledLength() ||
                            editedAnnotation.AnnotationObjectType == AnnotationType.ArrowAnnotation ||
                            editedAnnotation.AnnotationObjectType == AnnotationType.LineAnnotation) &&
                            editedAnnotation.Y != moveCanvasToImagePoint.Y)
                        {
                            editedAnnotation.Y = moveCanvasToImagePoint.Y;
                            editedAnnotation.Height -= moveEditAmount.Y;

                            drawStatus = true;
                        }
                        
                        if (drawStatus)
                        {
                            if (this.imageView != null)
                            {
                                this.imageView.ImgEditRefresh(true);
                            }

                            if (this.objectSizeEditDelegate != null)
                            {
                                this.objectSizeEditDelegate(editedAnnotation,
                                    editedAnnotation.GetLocation(), editedAnnotation.GetSize());
                            }
                        }
                        break;
                    case HandlePosition.BottomRight:
                        moveCanvasToImagePoint = this.GetMoveCanvasToImagePoint(mouseMovePoint);
                        moveResizeAmount.Width = (int)(moveCanvasToImagePoint.X - editedAnnotation.X);
                        moveResizeAmount.Height = (int)(moveCanvasToImagePoint.Y - editedAnnotation.Y);

                        // Width and height are checked separately. One axis can be accepted while
                        // the other is refused, and one listener event is still raised if either
                        // changed.
                        if (this.IsHoriRes2(moveCanvasToImagePoint.X) &&
                            (moveResizeAmount.Width > this.hitHandle.GetScaledLength() ||
                            editedAnnotation.AnnotationObjectType == AnnotationType.ArrowAnnotation ||
                            editedAnnotation.AnnotationObjectType == AnnotationType.LineAnnotation) &&
                            editedAnnotation.Width != moveResizeAmount.Width)
                        {
                            editedAnnotation.Width = moveResizeAmount.Width;
                            drawStatus = true;
                        }

                        if (this.IsVertRes2(moveCanvasToImagePoint.Y) &&
                            (moveResizeAmount.Height > this.hitHandle.GetScaledLength() ||
                            editedAnnotation.AnnotationObjectType == AnnotationType.ArrowAnnotation ||
                            editedAnnotation.AnnotationObjectType == AnnotationType.LineAnnotation) &&
                            editedAnnotation.Height != moveResizeAmount.Height)
                        {
                            editedAnnotation.Height = moveResizeAmount.Height;
                            drawStatus = true;
                        }

                        if (drawStatus)
                        {
                            if (this.imageView != null)
                            {
                                this.imageView.ImgEditRefresh(true);
                            }

                            if (this.objectSizeEditDelegate != null)
                            {
                                this.objectSizeEditDelegate(editedAnnotation,
                                    editedAnnotation.GetLocation(), editedAnnotation.GetSize());
                            }
                        }
                        break;
                    case HandlePosition.TopRight:
                        moveCanvasToImagePoint = this.GetMoveCanvasToImagePoint(mouseMovePoint);
                        // The top-right corner combines the top-edge rule (Y moves, height
                        // shrinks) with the right-edge rule (width follows the cursor). Unlike the
                        // top-left and bottom-right corners, it has no exception for arrows or
                        // lines.
                        moveEditAmount.Y = (int)(moveCanvasToImagePoint.Y - editedAnnotation.Y);
                        moveResizeAmount.Width = (int)(moveCanvasToImagePoint.X - editedAnnotation.X);

                        if (this.IsVertRes2(moveCanvasToImagePoint.Y) &&
                            editedAnnotation.Height - moveEditAmount.Y > this.hitHandle.GetScaledLength() &&
                            editedAnnotation.Y != moveCanvasToImagePoint.Y)
                        {
                            editedAnnotation.Y = moveCanvasToImagePoint.Y;
                            editedAnnotation.Height -= moveEditAmount.Y;

                            drawStatus = true;
                        }

                        if (this.IsHoriRes2(moveCanvasToImagePoint.X) &&
                            moveResizeAmount.Width > this.hitHandle.GetScaledLength() &&
                            editedAnnotation.Width != moveResizeAmount.Width)
                        {
                            editedAnnotation.Width = moveResizeAmount.Width;
                            drawStatus = true;
                        }

                        if (drawStatus)
                        {
                            if (this.imageView != null)
                            {
                                this.imageView.ImgEditRefresh(true);
                            }

                            if (this.objectSizeEditDelegate != null)
                            {
                                this.objectSizeEditDelegate(editedAnnotation,
                                    editedAnnotation.GetLocation(), editedAnnotation.GetSize());
                            }
                        }
                        break;
                    case HandlePosition.BottomLeft:
                        moveCanvasToImagePoint = this.GetMoveCanvasToImagePoint(mouseMovePoint);
                        // The bottom-left corner combines the bottom-edge rule with the left-edge
                        // rule, again keeping the handle-length minimum for every annotation type.
                        moveResizeAmount.Height = (int)(moveCanvasToImagePoint.Y - editedAnnotation.Y);
                        moveEditAmount.X = (int)(moveCanvasToImagePoint.X - editedAnnotation.X);

                        if (this.IsVertRes2(moveCanvasToImagePoint.Y) &&
                            moveResizeAmount.Height > this.hitHandle.GetScaledLength() &&
                            editedAnnotation.Height != moveResizeAmount.Height)
                        {
                            editedAnnotation.Height = moveResizeAmount.Height;
                            drawStatus = true;
                        }

                        if (this.IsHoriRes2(moveCanvasToImagePoint.X) &&
                            editedAnnotation.Width - moveEditAmount.X > this.hitHandle.GetScaledLength() &&
                            editedAnnotation.X != moveCanvasToImagePoint.X)
                        {
                            editedAnnotation.X = moveCanvasToImagePoint.X;
                            editedAnnotation.Width -= moveEditAmount.X;

                            drawStatus = true;
                        }

                        if (drawStatus)
                        {
                            if (this.imageView != null)
                            {
                                this.imageView.ImgEditRefresh(true);
                            }

                            if (this.objectSizeEditDelegate != null)
                            {
                                this.objectSizeEditDelegate(editedAnnotation,
                                    editedAnnotation.GetLocation(), editedAnnotation.GetSize());
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Clears the annotation objects filter during the mouse up method.
        /// </summary>
        /// <param name="mouseUpPoint">The position of the mouse up method.</param>
        internal void MouseUpPosition(Point mouseUpPoint)
        {
            // After mouse up hitHandle is null, so a double click that follows with no new mouse
            // down does nothing.
            this.hitHandle = null;
            this.editInProgress = false;
        }


        /// <summary>
        /// Opens the annotation object's clicked event.
        /// </summary>
        /// <param name="mouseClickPoint">Mouse click position.</param>
        internal void MouseDoubleClickPosition(Point mouseClickPoint)
        {
            if (this.hitHandle != null)
            {
                // Text annotations enter text edit before the edit-begin listeners are called, and
                // the view is redrawn to show edit mode.
                if (this.hitHandle.GetOwner().AnnotationObjectType == AnnotationType.TextAnnotation)
                {
                    CyraNia.Win32.Imaging.Annotations.Objects.ICTextAnnotation annotationObject = (this.hitHandle.GetOwner() 
                        as CyraNia.Win32.Imaging.Annotations.Objects.ICTextAnnotation);

                    annotationObject.EnableTextEdit();
                    this.GetImageView().ImgEditRefresh(true);
                }

                if (this.objectEditBeginDelegate != null)
                {
                    this.objectEditBeginDelegate(this.hitHandle.GetOwner());
                }
            }
        }

        /// <summary>
        /// Converts the mouse down drag point from image canvas to image paint area.
        /// </summary>
        /// <param name="dragPoint">Mouse drag point.</param>
        /// <returns>Converted point from image canvas to image paint area.</returns>
        private Point GetCanvasToImagePoint(Point dragPoint)
        {
            int pX = dragPoint.X;
            int pY = dragPoint.Y;

            int dX = this.imageView.DrawCanvas.CanvasPosition.X;
            int dY = this.imageView.DrawCanvas.CanvasPosition.Y;

            int newX, newY;
            int resPX, resPY;

            // Canvas point to image point: remove the canvas offset, then divide by zoom and
            // round. For example, (110 - 10) / 2 gives 50. The result is then made relative to the
            // hit owner, so hitHandle must not be null here.
            newX = Convert.ToInt32((pX - dX)/this.imageView.GetImageZoom);
            newY = Convert.ToInt32((pY - dY)/this.imageView.GetImageZoom);

            resPX = (int)(newX - this.hitHandle.GetOwner().X);
            resPY = (int)(newY - this.hitHandle.GetOwner().Y);

            return new Point(resPX, resPY);
        }

        /// <summary>
        /// Gets the mouse drag amount position.
        /// </summary>
        /// <param name="dragPoint">Mouse drag amount position.</param>
        /// <returns>Mouse drag amount position.</returns>
        private Point GetMoveCanvasToImagePoint(Point dragPoint)
        {
            int dragPointX = dragPoint.X;
            int dragPointY = dragPoint.Y;

            int drawCanvasX = this.imageView.DrawCanvas.CanvasPosition.X;
            int drawCanvasY = this.imageView.DrawCanvas.CanvasPosition.Y;

            int newX, newY;
            // This gives an absolute image point, with no owner offset. The edge and corner resize
            // cases use it directly.
            newX = Convert.ToInt32((dragPointX - drawCanvasX)/imageView.GetImageZoom);
            newY = Convert.ToInt32((dragPointY - drawCanvasY)/this.imageView.GetImageZoom);

            return new Point(newX, newY);
        }

        /// <summary>
        /// Annotation object position while dragging, adjusted by the mouse down offset.
        /// </summary>
        /// <param name="dragPoint">Mouse drag amount position.</param>
        /// <returns>Annotation object drag position.</returns>
        private Point AgjustedAnnotationPoint(Point dragPoint)
        {
            int dragPointX = dragPoint.X;
            int dragPointY = dragPoint.Y;

            int drawCanvasX = this.imageView.DrawCanvas.CanvasPosition.X;
            int drawCanvasY = this.imageView.DrawCanvas.CanvasPosition.Y;

            int newX, newY;

            newX = Convert.ToInt32((dragPointX - drawCanvasX) / imageView.GetImageZoom);
            newY = Convert.ToInt32((dragPointY - drawCanvasY) / imageView.GetImageZoom);

            // The stored mouse down offset is taken away, so the result is where the object's
            // top-left corner should go for it to keep its grip point under the cursor.
            return new Point(newX - this.mousePosition.X, newY - this.mousePosition.Y);
        }

        /// <summary>
        /// Checks the mouse resize accepted horizontal resolution.
        /// </summary>
        /// <param name="value">Mouse drag amount position.</param>
        /// <returns>Accepted horizontal resolution (true, false).</returns>
        private bool IsHoriRes(double value)
        {
            if (value <= 0)
            {
                return false;
            }

            // The value is a new X or Y in image units. The far edge, in canvas pixels, is
            // (position + size) times zoom, and it must stay strictly inside the canvas size.
            double newWidth = value * this.imageView.GetImageZoom +
                (this.hitHandle.GetOwner().Width * this.imageView.GetImageZoom);

            Size paintableArea = this.imageView.DrawCanvas.CanvasSize;

            if (newWidth >= paintableArea.Width)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks the mouse resize accepted vertical resolution.
        /// </summary>
        /// <param name="value">Mouse drag amount position.</param>
        /// <returns>Accepted vertical resolution (true, false).</returns>
        private bool IsVertRes(double value)
        {
            if (value <= 0)
            {
                return false;
            }

            double newHeight = value * this.imageView.GetImageZoom +
                (this.hitHandle.GetOwner().Height * this.imageView.GetImageZoom);

            Size paintableArea = this.imageView.DrawCanvas.CanvasSize;

            if (newHeight >= paintableArea.Height)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks the horizontal paint ability range during resize operation.
        /// </summary>
        /// <param name="value">Mouse drag amount position.</param>
        /// <returns>Result of the paintable width (true, false).</returns>
        private bool IsHoriRes2(double value)
        {
            if (value <= 0)
            {
                return false;
            }

            double newWidth = value;

            Size paintableArea = this.imageView.DrawCanvas.CanvasSize;

            // Here only the point itself is bounded, by the canvas size converted to image units.
            // For example, a canvas 800 wide at zoom 2 allows X up to 400. Zero and negative
            // values are rejected, so a resize cannot reach the canvas origin.
            if (newWidth > paintableArea.Width / this.imageView.GetImageZoom)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Checks the vertical paint ability range during resize operation.
        /// </summary>
        /// <param name="value">Mouse drag amount position.</param>
        /// <returns>Result of the paintable height (true, false).</returns>
        private bool IsVertRes2(double value)
        {
            if (value <= 0)
            {
                return false;
            }

            double newHeight = value;

            Size paintableArea = this.imageView.DrawCanvas.CanvasSize;

            if (newHeight > paintableArea.Height / this.imageView.GetImageZoom)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gets the rectangle size from a given point.
        /// </summary>
        /// <param name="imageTrackPoint">Image mouse down position.</param>
        /// <param name="objectSize">Image size.</param>
        /// <returns>Rectangle object.</returns>
        private Rectangle GetRectangleFromPoint(Point imageTrackPoint, Size objectSize)
        {
            Rectangle rec = new Rectangle();

            if (this.hitHandle.GetOwner().X <= imageTrackPoint.X)
            {
                // The rectangle starts 5 pixels before the lesser of the owner position and the
                // tracked point, scaled by zoom. The 50 added to width and height gives extra
                // margin. The result mixes X and width as an end coordinate plus canvas offset, so
                // it is not a plain size.
                rec.X = (int)(this.hitHandle.GetOwner().X * this.imageView.GetImageZoom) - 5;
            }
            else
            {
                rec.X = (int)(imageTrackPoint.X * this.imageView.GetImageZoom) - 5;
            }

            if (this.hitHandle.GetOwner().Y <= imageTrackPoint.Y)
            {
                rec.Y = (int)(this.hitHandle.GetOwner().Y * this.imageView.GetImageZoom) - 5;
            }
            else
            {
                rec.Y = (int)(imageTrackPoint.Y * this.imageView.GetImageZoom) - 5;
            }

            if (this.hitHandle.GetOwner().Width <= objectSize.Width)
            {
                rec.Width = rec.X + (int)this.hitHandle.GetOwner().Width + 
                    this.imageView.DrawCanvas.CanvasPosition.X + 50;
            }
            else
            {
                rec.Width = (int)(rec.X + objectSize.Width) + this.imageView.DrawCanvas.CanvasPosition.X + 50;
            }

            if (this.hitHandle.GetOwner().Height <= objectSize.Height)
            {
                rec.Height = rec.Y + (int)this.hitHandle.GetOwner().Height +
                    this.imageView.DrawCanvas.CanvasPosition.Y + 50;
            }
            else
            {
                rec.Height = (int)(rec.Y + objectSize.Height) + this.imageView.DrawCanvas.CanvasPosition.Y + 50;
            }

            return rec;
        }

        /// <summary>
        /// Checks the state of the mouse cursor.
        /// </summary>
        /// <param name="cursorType">Cursor type.</param>
        /// <returns>Type of cursor found (true, false).</returns>
        private bool IsMouseCursor(Cursor cursorType)
        {
            // Only the five sizing cursors set in MouseCursorPosition count. Any other cursor is
            // taken as the user's own cursor, to be saved and later restored.
            if (cursorType != Cursors.SizeAll &&
                cursorType != Cursors.SizeWE &&
                cursorType != Cursors.SizeNS &&
                cursorType != Cursors.SizeNWSE &&
                cursorType != Cursors.SizeNESW)
            {
                return false;
            }

            return true;
        }

        #endregion
    }
}
