/*
 * Connects annotation editing to an ImgEdit viewer. It listens to the viewer's mouse, page and
 * selection events and passes them to a per-page collection of drawable annotation wrappers. That
 * collection lives in each page's Tag, next to the page's annotation data list in
 * ImageAnnotations. A drag in annotation mode runs SelectionStarted, then one Insert method, then
 * one Add method that makes the new object the selection; SelectionChanged then resizes it and
 * SelectionFinished returns the viewer to pointer mode. Most public methods first call
 * CreateAnnotationsCollection, so the selected page has both the data list and its wrapper before
 * they touch it. SaveAnnotationsStream and LoadAnnotations turn all pages' annotations into one
 * XML document and back, with numbers in one fixed culture, and many failures are reported through
 * ErrorOccurred instead of being thrown.
 */
namespace CyraNia.Win32.Imaging
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Globalization;
	using System.IO;
	using System.Linq;
	using System.Text;
	using System.Windows.Forms;
	using System.Xml;
	using System.Xml.Linq;

	using CyraNia.Environment;
	using CyraNia.Environment.Dialogs.Win32;
	using CyraNia.Win32.Imaging.Annotations;
	using CyraNia.Win32.Imaging.Annotations.Objects;
	using CyraNia.Win32.Utilities;

	/// <summary>
	/// Responsible for add annotation into documents (images).
	/// </summary>
	public class ImgAnnotations : System.ComponentModel.Component, IDisposable
	{
		/// <summary>
		/// Delegate of an annotation selected. On event return the object selected.
		/// </summary>
		/// <param name="sender">Sender of the event.</param>
		/// <param name="AnnotationObject">Annotation selected.</param>
		public delegate void SelectedAnnotationEventHandler(object sender, ICAnnotationObject AnnotationObject);

		/// <summary>
		/// Delegate of an annotation double click. On event return the object selected.
		/// </summary>
		/// <param name="sender">Sender of the event.</param>
		/// <param name="AnnotationObject">Annotation selected.</param>
		public delegate void AnnotationDoubleClickEventHandler(object sender, ICAnnotationObject AnnotationObject);

		/// <summary>
		/// Delegate of an annotation added. On event return the object added.
		/// </summary>
		/// <param name="sender">Sender of the event.</param>
		/// <param name="AnnotationObject">Annotation object added.</param>
		public delegate void AnnotationAddedEventHandler(object sender, ICAnnotationObject AnnotationObject);

		/// <summary>
		/// Delegate of an annotation changed. On event occurs when one annotation position or size changed.
		/// </summary>
		/// <param name="sender">Sender of the event.</param>
		/// <param name="PageIndex">Index of page.</param>
		public delegate void AnnotationChangedEventHandler(object sender, int PageIndex);

		/// <summary>
		/// Delegate of an annotation layout changed. On event occurs when one annotation position or size changed.
		/// </summary>
		/// <param name="sender">Sender of the event.</param>
		/// <param name="AnnotationPosition">Position of annotation.</param>
		/// <param name="AnnotationSize">Size of annotation.</param>
		public delegate void AnnotationLayoutChangedEventHandler(object sender, Point AnnotationPosition, Size AnnotationSize);

		/// <summary>
		/// Delegate of an annotation deleted. On event occurs when one annotation deleted.
		/// </summary>
		/// <param name="sender">Sender of the event.</param>
		public delegate void AnnotationDeletedEventHandler(object sender);

		/// <summary>
		/// Delegate of an error ocurred. On event occurs when one error ocurred in the component processing.
		/// </summary>
		/// <param name="sender">Sender of the event.</param>
		/// <param name="ControlName">Control that throw the exception.</param>
		/// <param name="MethodName">Method that throw the exception.</param>
		/// <param name="ErrorMessage">Thrown exception message.</param>
		public delegate void ErrorOccurredEventHandler(object sender, string ControlName, string MethodName, string ErrorMessage);

		#region enum

		/// <summary>
		/// Types of objects to draw on the canvas.
		/// </summary>
		public enum ObjectsType
		{
			/// <summary>
			/// OCR Zone, Zoom to Zone and Barcode Zone.
			/// </summary>
			AnnotationZones = 2,

			/// <summary>
			/// Annotations except OCR Zone, Zoom to Zone and Barcode Zone.
			/// </summary>
			Annotation = 1,

			/// <summary>
			/// Draw All Annotations.
			/// </summary>
			All = 0,
		}
		#endregion enum

		#region Members
		/// <summary>
		/// The viewer this component drives. Every handler and most methods read the image pages,
		/// the selected page index, the draw canvas and the zoom through it, and most of them
		/// dereference it without a null check.
		/// </summary>
		private ImgEdit iw;
		/// <summary>
		/// The annotation type the next drag creates. iw_SelectionStarted reads it once, inserts
		/// one object of that type and sets it back to None, so each enable yields at most one new
		/// annotation.
		/// </summary>
		private AnnotationType enableAnnotationType;
		/// <summary>
		/// The object the user is working on. The Add methods set it directly, OnSelectedAnnotation
		/// sets it when a wrapper collection reports a selection change, and
		/// ResizeSelectedAnnotation changes its geometry while a drag goes on.
		/// </summary>
		private ICAnnotationObject selectedAnnotationObject;
		/// <summary>
		/// Optional template object. When its AnnotationObjectType matches the type being inserted,
		/// the Insert method moves and sizes this very instance and adds it, instead of building a
		/// new object with default colours.
		/// </summary>
		private ICAnnotationObject addAnnotationPreview;
		/// <summary>
		/// XML bytes last produced by SaveAnnotationsStream, or bytes a caller assigned. The
		/// parameterless LoadAnnotations reads them back. The field stays null until one of these
		/// happens.
		/// </summary>
		private byte[] icImageAnnotations = null;

		/// <summary>
		/// Drawing filter. RedrawAnnotations casts it through its integer value to
		/// ICAnnotationObjects.DrawAnnotationsType, so All = 0, Annotation = 1 and AnnotationZones
		/// = 2 must have the same numbers in that enum. For example, Annotation is passed on as 1.
		/// </summary>
		private ImgAnnotations.ObjectsType drawAnnotationsType;
		/// <summary>
		/// Page index that iw_PageNavigated uses to find the collection whose creation mode it ends
		/// when the viewer changes page.
		/// </summary>
		private int lastSelectedPage;

		#region Events
		/// <summary>
		/// Occurs everytime an annotation is selected.
		/// </summary>
		[Category("ImgAnnotations"), 
		Description("Occurs everytime an annotation is selected.")]
		public event SelectedAnnotationEventHandler SelectedAnnotation = null;
		/// <summary>
		/// Occurrs everytime an annotation is double clicked.
		/// </summary>
		[Category("ImgAnnotations"), 
		Description("Occurrs everytime an annotation is double clicked.")]
		public event AnnotationDoubleClickEventHandler AnnotationDoubleClick = null;
		/// <summary>
		/// Occurs when an annotation is added to the document.
		/// </summary>
		[Category("ImgAnnotations"), 
		Description("Occurs when an annotation is added to the document.")]
		public event AnnotationAddedEventHandler AnnotationAdded = null;
		/// <summary>
		/// Occurs when the properties of one annotation object are changed.
		/// </summary>
		[Category("ImgAnnotations"), 
		Description("Occurs when the properties of one annotation object are changed.")]
		public event AnnotationChangedEventHandler AnnotationChanged = null;
		/// <summary>
		/// Occurs when an annotation position and size is changed.
		/// </summary>
		[Category("ImgAnnotations"), 
		Description("Occurs when an annotation position and size is changed.")]
		public event AnnotationLayoutChangedEventHandler AnnotationLayoutChanged = null;
		/// <summary>
		/// Occurs when an annotation is delete from the document.
		/// </summary>
		[Category("ImgAnnotations"), 
		Description("Occurs when an annotation is delete from the document.")]
		public event AnnotationDeletedEventHandler AnnotationDeleted = null;
		/// <summary>
		/// Occurs every time one error is raised.
		/// </summary>
		[Category("ImgAnnotations"), 
		Description("Occurs every time one error is raised.")]
		public event ErrorOccurredEventHandler ErrorOccurred = null;
		#endregion

		#endregion Members

		#region Properties

		/// <summary>
		/// Gets or sets the ImgEdit container component.
		/// </summary>
		[Category("ImgAnnotations"), 
		Description("Gets or sets the ImgEdit container component.")]
		public ImgEdit ImgEditComponent
		{
			get { return this.iw; }
			set
			{
				// The new viewer is stored before any wiring. Assigning null only clears the
				// reference and changes no subscription.
				this.iw = value;
				if (this.iw != null)
				{
					// Each handler is removed before it is added, so assigning the same viewer
					// twice still leaves one subscription per event. Removing a delegate that was
					// never added does nothing in C#.
					this.iw.MouseDown -= new MouseEventHandler(this.iw_MouseDown);
					this.iw.MouseMove -= new MouseEventHandler(this.iw_MouseMove);
					this.iw.MouseUp -= new MouseEventHandler(this.iw_MouseUp);
					this.iw.MouseDoubleClick -= new MouseEventHandler(this.iw_MouseDoubleClick);
					this.iw.ImageLoaded -= new ImgEdit.ImageLoadedEventHandler(this.iw_ImageLoaded);
					this.iw.PageRepainted -= new ImgEdit.PageRepaintedEventHandler(this.iw_PageRepainted);
					this.iw.PageNavigated -= new ImgEdit.PageNavigatedEventHandler(this.iw_PageNavigated);
					this.iw.SelectionStarted -= new ImgEdit.SelectionStartedEventHandler(this.iw_SelectionStarted);
					this.iw.SelectionChanged -= new ImgEdit.SelectionEventHandler(this.iw_SelectionChanged);
					this.iw.SelectionFinished -= new ImgEdit.SelectionFinishedEventHandler(this.iw_SelectionFinished);

					// The four mouse events drive hit testing, moving and double clicks on
					// existing annotations. ImageLoaded, PageRepainted and PageNavigated keep the
					// wrapper collections and the drawing in step with the document. The three
					// selection events create and resize new annotations.
					this.iw.MouseDown += new MouseEventHandler(this.iw_MouseDown);
					this.iw.MouseMove += new MouseEventHandler(this.iw_MouseMove);
					this.iw.MouseUp += new MouseEventHandler(this.iw_MouseUp);
					this.iw.MouseDoubleClick += new MouseEventHandler(this.iw_MouseDoubleClick);
					this.iw.ImageLoaded += new ImgEdit.ImageLoadedEventHandler(this.iw_ImageLoaded);
					this.iw.PageRepainted += new ImgEdit.PageRepaintedEventHandler(this.iw_PageRepainted);
					this.iw.PageNavigated += new ImgEdit.PageNavigatedEventHandler(this.iw_PageNavigated);
					this.iw.SelectionStarted += new ImgEdit.SelectionStartedEventHandler(this.iw_SelectionStarted);
					this.iw.SelectionChanged += new ImgEdit.SelectionEventHandler(this.iw_SelectionChanged);
					this.iw.SelectionFinished += new ImgEdit.SelectionFinishedEventHandler(this.iw_SelectionFinished);
				}
			}
		}

		/// <summary>
		/// Enables the creation of annotation types by selection.
		/// </summary>
		[Category("ImgAnnotations"), 
		Description("Enables the creation of annotation types by selection.")]
		public AnnotationType EnableAnnotationType
		{
			get { return this.enableAnnotationType; }
			set
			{
				// The field is stored first, so iw_SelectionStarted sees the type even when no
				// viewer is set yet. The ImgEditComponent setter does not read this field.
				this.enableAnnotationType = value;
				// Any type other than None switches the viewer to annotation selection, so the
				// next drag starts a new object instead of acting on existing ones; None switches
				// back to the pointer.
				if (value != AnnotationType.None)
				{
					if (this.iw != null)
					{
						this.iw.EnableSelectionType = ImgEdit.ICSelectionType.ICSelectionAnnotation;
					}
				}
				else
				{
					if (this.iw != null)
					{
						this.iw.EnableSelectionType = ImgEdit.ICSelectionType.ICSelectionPointer;
					}
				}
			}
		}

		/// <summary>
		/// Gets the selected annotation object.
		/// </summary>
		[Category("ImgAnnotations"), 
		Description("Gets the selected annotation object.")]
		public ICAnnotationObject SelectedAnnotationObject { get { return this.selectedAnnotationObject; } }

		/// <summary>
		/// Gets or sets the annotation object before an enable annotation type.
		/// </summary>
		[Category("ImgAnnotations"), 
		Description("Gets or sets the annotation object before an enable annotation type.")]
		public ICAnnotationObject AddAnnotationPreview
		{
			// The object returned here is the same instance the Insert method adds to the page.
			// After an insert, the page collection and this property therefore refer to one object
			// until the caller assigns a new template.
			get { return this.addAnnotationPreview; }
			set { this.addAnnotationPreview = value; }
		}

		/// <summary>
		/// Gets or sets the actual image annotations definition byte array.
		/// </summary>
		[Category("ImgAnnotations"), 
		Description("Gets or sets the actual image annotations definition byte array.")]
		public byte[] ICImageAnnotations
		{
			get { return this.icImageAnnotations; }
			set { this.icImageAnnotations = value; }
		}

		/// <summary>
		/// Gets or sets the draw of annotation zones.
		/// </summary>
		[Category("ImgAnnotations"), 
		Description("Gets or sets the draw of annotation zones.")]
		public ImgAnnotations.ObjectsType DrawAnnotationsType
		{
			get { return this.drawAnnotationsType; }
			set { this.drawAnnotationsType = value; }
		}
		#endregion Properties

		#region Component Designer generated code

		/// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

		/// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			// The designer container is disposed only on an explicit Dispose (disposing true);
			// finalizer calls skip it, as the usual Component pattern requires.
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		#endregion

		#region Canvas Events
		/// <summary>
		/// Registered as every wrapper collection's selection handler. A previous selection that
		/// reports unsaved edits through GetDirty first raises AnnotationChanged, with that object
		/// as sender and its owner's page index, so listeners hear about edits on the object being
		/// left.
		/// </summary>
		private void OnSelectedAnnotation(ICAnnotationObject AnnotationObject)
        {
			if ((this.selectedAnnotationObject != null) && this.selectedAnnotationObject.GetDirty() && (this.AnnotationChanged != null))
			{
				this.AnnotationChanged(this.selectedAnnotationObject, this.selectedAnnotationObject.GetOwner().PageIndex);
			}

            // SelectedAnnotation fires before the field is updated, so a handler that reads
            // SelectedAnnotationObject still gets the previous selection and can compare it with
            // the argument.
            if (this.SelectedAnnotation != null)
            {
                this.SelectedAnnotation(this, AnnotationObject);
            }
            this.selectedAnnotationObject = AnnotationObject;
		}

		/// <summary>
		/// Registered as each collection's activation handler. It only forwards the object, with
		/// this component as sender.
		/// </summary>
		private void OnAnnotationDoubleClick(ICAnnotationObject AnnotationObject)
		{
            if (this.AnnotationDoubleClick != null)
            {
                this.AnnotationDoubleClick(this, AnnotationObject);
            }
		}

		/// <summary>
		/// Unlike the selection and double-click events, the sender here is the annotation object
		/// itself, not this component. The parameterless CreateAnnotationsCollection is the only
		/// place shown that registers this method as a collection's geometry handler.
		/// </summary>
		private void OnAnnotationLayoutChanged(ICAnnotationObject AnnotationObject, Point AnnotationPosition, Size AnnotationSize)
		{
            if (this.AnnotationLayoutChanged != null)
            {
                this.AnnotationLayoutChanged(AnnotationObject, AnnotationPosition, AnnotationSize);
            }
		}

		/// <summary>
		/// Does nothing while the viewer is in annotation selection mode, because that drag creates
		/// a new object through the selection events. PageIsValid makes sure the selected page
		/// already has a Tag before it is cast.
		/// </summary>
		private void iw_MouseDown(object sender, MouseEventArgs e)
		{
			if (this.PageIsValid() && (this.iw.EnableSelectionType != ImgEdit.ICSelectionType.ICSelectionAnnotation))
			{
				ICAnnotationObjects objectsCollection = this.iw.ICActualImage.ImagePages[this.iw.SelectedPage].Tag as ICAnnotationObjects;
				// Order of calls: mouse-up handling is armed, then the collection records its down
				// state, then it gets the press point in the viewer's client coordinates for the
				// later move and release calls.
				objectsCollection.SetActiveMouseUp(true);
				objectsCollection.MouseDownPosition();
				objectsCollection.SetStartMousePosition(new Point(e.X, e.Y));
			}
		}

		private void iw_MouseMove(object sender, MouseEventArgs e)
		{
			// Same mode and page checks as MouseDown. Every pointer move on a valid page is
			// forwarded, pressed button or not, and the collection decides what a move means.
			if (this.PageIsValid() && (this.iw.EnableSelectionType != ImgEdit.ICSelectionType.ICSelectionAnnotation))
			{
				ICAnnotationObjects objectsCollection = this.iw.ICActualImage.ImagePages[this.iw.SelectedPage].Tag as ICAnnotationObjects;
				// The as-cast gives null when Tag holds another type, so the result is checked
				// before use.
				if (objectsCollection != null)
				{
					objectsCollection.MouseMovePosition(new Point(e.X, e.Y));
				}
			}
		}

		private void iw_MouseUp(object sender, MouseEventArgs e)
		{
			// The selected page is read again on release. If the page changed since the press, the
			// release goes to the new page's collection, not to the one that got MouseDown.
			if (this.PageIsValid() && (this.iw.EnableSelectionType != ImgEdit.ICSelectionType.ICSelectionAnnotation))
			{
				ICAnnotationObjects objectsCollection = this.iw.ICActualImage.ImagePages[this.iw.SelectedPage].Tag as ICAnnotationObjects;
				if (objectsCollection != null)
				{
					objectsCollection.MouseUpPosition(new Point(e.X, e.Y));
				}
			}
		}

		private void iw_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			// The double-click position goes to the collection. When the collection reports an
			// activation through the handler set in CreateAnnotationsCollection,
			// OnAnnotationDoubleClick raises AnnotationDoubleClick.
			if (this.PageIsValid() && (this.iw.EnableSelectionType != ImgEdit.ICSelectionType.ICSelectionAnnotation))
			{
				ICAnnotationObjects objectsCollection = this.iw.ICActualImage.ImagePages[this.iw.SelectedPage].Tag as ICAnnotationObjects;
				if (objectsCollection != null)
				{
					objectsCollection.MouseDoubleClickPosition(new Point(e.X, e.Y));
				}
			}
		}
		#endregion Canvas Events

		#region ImgEdit Events
		private void iw_ImageLoaded(object sender)
		{
			// A freshly loaded image rebuilds the wrappers from the annotation data already in its
			// pages and draws the selected page.
			this.PreloadAnnotations();
		}

		private void iw_PageRepainted(object sender, ImgEdit.ImgEditCanvas ImgCanvas)
		{
			// On each repaint of the selected page, this makes sure its collections exist, rebinds
			// the wrappers to the data list by UID, clears what the collection put on the canvas
			// and draws again. Any exception is caught and dropped without raising ErrorOccurred.
			try
			{
				if (this.CreateAnnotationsCollection(this.iw.SelectedPage))
				{
					// The UID check runs before drawing, so data objects removed or replaced
					// elsewhere do not leave stale wrappers on the page.
					this.AnnotationsObjectsIDValidate(this.iw.SelectedPage);

					ICAnnotationObjects collection = this.iw.ICActualImage.ImagePages[this.iw.SelectedPage].Tag as ICAnnotationObjects;
					// The canvas objects the collection added in an earlier pass are cleared
					// first, so RefreshPageAnnotations draws on a canvas without them.
					collection.ClearCanvasObjects(this.iw.DrawCanvas);

					this.RefreshPageAnnotations(this.iw.SelectedPage);
				}
			}
			catch { }
		}

		private void iw_PageNavigated(object sender, int PageIndex)
		{
			// Before the viewer settles on another page, a collection on the page in
			// lastSelectedPage that is still in creation mode has that mode ended.
			// AnnotationChanged is then raised with a null sender and that page index.
			ICAnnotationObjects objectsCollection;
			// CreateAnnotationsCollection(int) returns false for an index outside the page range
			// or when the selected page cannot be prepared; then nothing is ended and no event
			// fires.
			if (this.CreateAnnotationsCollection(this.lastSelectedPage))
			{
                objectsCollection = iw.ICActualImage.ImagePages[this.lastSelectedPage].Tag as ICAnnotationObjects;
                if (objectsCollection.IsInCreationMode())
                {
                    objectsCollection.EndCreationMode();
                    if (AnnotationChanged != null)
                    {
                        AnnotationChanged(null, this.lastSelectedPage);
                    }
                }
			}
		}

		private void iw_SelectionStarted(object sender, SelectionEventArgs e)
		{
			// Runs only at the start of a drag in annotation selection mode. It creates one object
			// of the enabled type at the drag's start point and current size, and resets the
			// field, not the property, to None. The viewer therefore stays in annotation selection
			// until SelectionFinished switches it back.
			if (this.iw.EnableSelectionType == ImgEdit.ICSelectionType.ICSelectionAnnotation)
			{
				switch (this.enableAnnotationType)
				{
					// Stamps take only the start point; InsertStamp sets no width or height.
					case AnnotationType.StampAnnotation:
                        this.InsertStamp(e.StartSelectionLocation);
						this.enableAnnotationType = AnnotationType.None;
						break;
                    // The remaining types take the selection rectangle's start point and its size
                    // at the moment the drag starts. Later SelectionChanged events resize the new
                    // object through ResizeSelectedAnnotation.
                    case AnnotationType.TextAnnotation:
                        this.InsertText(e.StartSelectionLocation, e.SelectionSize);
						this.enableAnnotationType = AnnotationType.None;
						break;
					case AnnotationType.OCRZoneAnnotation:
                        this.InsertOCRZone(e.StartSelectionLocation, e.SelectionSize);
						this.enableAnnotationType = AnnotationType.None;
						break;
					case AnnotationType.BarcodeZoneAnnotation:
                        this.InsertBarcodeZone(e.StartSelectionLocation, e.SelectionSize);
						this.enableAnnotationType = AnnotationType.None;
						break;
					case AnnotationType.ZoomToZoneAnnotation:
                        this.InsertZoomToZone(e.StartSelectionLocation, e.SelectionSize);
						this.enableAnnotationType = AnnotationType.None;
						break;
					case AnnotationType.HighlightAnnotation:
                        this.InsertHighlight(e.StartSelectionLocation, e.SelectionSize);
						this.enableAnnotationType = AnnotationType.None;
						break;
					case AnnotationType.HideAnnotation:
                        this.InsertHide(e.StartSelectionLocation, e.SelectionSize);
						this.enableAnnotationType = AnnotationType.None;
						break;
					case AnnotationType.EllipseAnnotation:
                        this.InsertEllipse(e.StartSelectionLocation, e.SelectionSize);
						this.enableAnnotationType = AnnotationType.None;
						break;
					case AnnotationType.EmbeddedImageAnnotation:
                        this.InsertEmbeddedImage(e.StartSelectionLocation, e.SelectionSize);
						this.enableAnnotationType = AnnotationType.None;
						break;
					case AnnotationType.ArrowAnnotation:
                        this.InsertArrow(e.StartSelectionLocation, e.SelectionSize);
						this.enableAnnotationType = AnnotationType.None;
						break;
					case AnnotationType.LineAnnotation:
                        this.InsertLine(e.StartSelectionLocation, e.SelectionSize);
						this.enableAnnotationType = AnnotationType.None;
						// A type without a case, None included, creates nothing and leaves the
						// field unchanged.
						break;
				}
			}
		}

		private void iw_SelectionChanged(object sender, SelectionEventArgs e)
		{
			// While the drag goes on in annotation mode, each change is applied to the object that
			// the Add method just made the selection.
			if (this.iw.EnableSelectionType == ImgEdit.ICSelectionType.ICSelectionAnnotation)
			{
				this.ResizeSelectedAnnotation(e);
			}
		}

		private void iw_SelectionFinished(object sender, SelectionEventArgs e)
		{
			// At the end of any drag, a selected text annotation is switched into text editing,
			// whatever mode the viewer was in. Other types are left as they are.
			if (this.selectedAnnotationObject != null)
			{
				AnnotationType annotationType = this.selectedAnnotationObject.AnnotationObjectType;

				switch (annotationType)
				{
					case AnnotationType.TextAnnotation:
						ICTextAnnotation textAnnotation = (ICTextAnnotation)this.selectedAnnotationObject;
						textAnnotation.EnableTextEdit();
						break;
				}
			}

			// A drag made in annotation mode puts the viewer back into pointer mode, so the next
			// drag acts on existing objects unless a type is enabled again.
			if (this.iw.EnableSelectionType == ImgEdit.ICSelectionType.ICSelectionAnnotation)
			{
				this.iw.EnableSelectionType = ImgEdit.ICSelectionType.ICSelectionPointer;
			}
		}
		#endregion ImgEdit Events

		#region Methods
		private bool PageIsValid()
		{
			// Returns true only when the selected page exists and already has both its data list
			// and its wrapper in Tag. It never creates them. Any exception, such as a null viewer
			// or a SelectedPage outside the List of pages, gives false.
			try
			{
				if (this.iw.ICActualImage == null)
				{
					return false;
				}

				if (this.iw.ICActualImage.ImagePagesCount == 0)
				{
					return false;
				}

				if (this.iw.ICActualImage.ImagePages[this.iw.SelectedPage] == null)
				{
					return false;
				}

				if (this.iw.ICActualImage.ImagePages[this.iw.SelectedPage].ImageAnnotations == null)
				{
					return false;
				}

				if (this.iw.ICActualImage.ImagePages[this.iw.SelectedPage].Tag == null)
				{
					return false;
				}

				return true;
			}
			catch { return false; }
		}

		/// <summary>
		/// Prepares the selected page: it creates a missing data list in ImageAnnotations and a
		/// missing wrapper collection in Tag, and keeps any that exist, so repeated calls change
		/// nothing. It returns false only when there is no image, no page or a null page entry. It
		/// has no catch, so a null viewer throws to the caller.
		/// </summary>
		private bool CreateAnnotationsCollection()
		{
			if (this.iw.ICActualImage == null)
			{
				return false;
			}

			if (this.iw.ICActualImage.ImagePagesCount == 0)
			{
				return false;
			}

			if (this.iw.ICActualImage.ImagePages[this.iw.SelectedPage] == null)
			{
				return false;
			}

			// The data list is created first because the wrapper built below is bound to it
			// through SetObjects.
			if (this.iw.ICActualImage.ImagePages[this.iw.SelectedPage].ImageAnnotations == null)
			{
                this.iw.ICActualImage.ImagePages[this.iw.SelectedPage].ImageAnnotations = new CyraNia.Imaging.Annotations.ICAnnotationObjects();
			}

			if (this.iw.ICActualImage.ImagePages[this.iw.SelectedPage].Tag == null)
			{
                // Before the wrapper is stored in Tag, it gets the viewer, the selection,
                // activation and geometry handlers that feed this component's events, the data
                // list it mirrors and the page index it belongs to.
                ICAnnotationObjects objects = new ICAnnotationObjects();
                objects.SetImageViewer(this.iw);
                objects.SetSelectionChangedHandler(new ICAnnotationObjects.SelectionChangedHandler(this.OnSelectedAnnotation));
                objects.SetAnnotationActivatedHandler(new ICAnnotationObjects.AnnotationActivatedHandler(this.OnAnnotationDoubleClick));
                objects.SetGeometryChangedHandler(new ICAnnotationObjects.GeometryChangedHandler(this.OnAnnotationLayoutChanged));
                objects.SetObjects(this.iw.ICActualImage.ImagePages[this.iw.SelectedPage].ImageAnnotations);
                objects.SetPageIndex(this.iw.SelectedPage);
                this.iw.ICActualImage.ImagePages[this.iw.SelectedPage].Tag = objects;
			}

			return true;
		}

		/// <summary>
		/// Prepares an arbitrary page the same way, after first preparing the selected page. A
		/// negative index, or one at or beyond ImagePagesCount, returns false. Example: with 3
		/// pages, indexes 0 to 2 pass and 3 fails.
		/// </summary>
		private bool CreateAnnotationsCollection(int PageIndex)
		{
			// The selected page is prepared first, so a document with no image or no pages fails
			// here before PageIndex is checked at all.
			if (!this.CreateAnnotationsCollection())
			{
				return false;
			}

            if (PageIndex < 0)
            {
                return false;
            }

            if (PageIndex >= this.iw.ICActualImage.ImagePagesCount)
            {
                return false;
            }

			if (this.iw.ICActualImage.ImagePages[PageIndex].ImageAnnotations == null)
			{
                this.iw.ICActualImage.ImagePages[PageIndex].ImageAnnotations = new CyraNia.Imaging.Annotations.ICAnnotationObjects();
			}

			// An existing Tag is kept as it is. A wrapper is built only for a page that has none,
			// with its viewer, handlers, data list and page index set before it is stored.
			if (this.iw.ICActualImage.ImagePages[PageIndex].Tag == null)
			{
                ICAnnotationObjects objects = new ICAnnotationObjects();
                objects.SetImageViewer(this.iw);
                objects.SetSelectionChangedHandler(new ICAnnotationObjects.SelectionChangedHandler(this.OnSelectedAnnotation));
                objects.SetAnnotationActivatedHandler(new ICAnnotationObjects.AnnotationActivatedHandler(this.OnAnnotationDoubleClick));
                objects.SetObjects(this.iw.ICActualImage.ImagePages[PageIndex].ImageAnnotations);
                objects.SetPageIndex(PageIndex);
                this.iw.ICActualImage.ImagePages[PageIndex].Tag = objects;
			}

			return true;
		}

		/// <summary>
		/// Rebinds each wrapper on the page to the data object with the same UID, and drops
		/// wrappers whose UID is no longer in the data list. Example: wrappers A, B and C where
		/// only B's UID is gone. A and C are rewrapped, exclude holds 1, and after SetObjects
		/// RemoveDeletedObjects removes position 1.
		/// </summary>
		private void AnnotationsObjectsIDValidate(int PageIndex)
		{
			ICAnnotationObjects objects = this.iw.ICActualImage.ImagePages[PageIndex].Tag as ICAnnotationObjects;
			List<int> exclude = new List<int>();

			if (objects != null)
			{
				// count is each wrapper's position in Items, so exclude holds positions, in
				// ascending order, not UIDs.
				int count = 0;
                CyraNia.Imaging.Annotations.ICAnnotationObject annotation;
                foreach (CyraNia.Win32.Imaging.Annotations.ICAnnotationObject obj in objects.Items)
				{
					// Contains gives back the matching data object, or null when no data object
					// has this UID. It is used as a lookup, not as a boolean test.
					annotation = this.iw.ICActualImage.ImagePages[PageIndex].ImageAnnotations.Contains(obj.UID);

					if (annotation != null)
					{
						obj.SetWrappedObject(annotation);
					}
					else
					{
						exclude.Add(count);
					}
					count++;
				}

                // The collection is bound to the page's data list before the unmatched wrappers
                // are removed. Removal uses the positions collected from the wrapper order above.
                objects.SetObjects(this.iw.ICActualImage.ImagePages[PageIndex].ImageAnnotations);
				this.RemoveDeletedObjects(exclude, objects);
			}
		}

		/// <summary>
		/// After an image loads, this builds a fresh wrapper collection for each page whose data
		/// list is not empty. Each data object is wrapped in the wrapper class for its type, and
		/// the new collection replaces that page's Tag. Pages with an empty or missing list keep
		/// their Tag. Last, the selected page is drawn.
		/// </summary>
		private void PreloadAnnotations()
		{
			ICAnnotationObjects objects;
            CyraNia.Win32.Imaging.Annotations.ICAnnotationObject newObject = null;
			// If the selected page cannot be prepared, for example because no image is loaded, no
			// page is processed at all.
			if (this.CreateAnnotationsCollection())
			{
				foreach (CyraNia.Imaging.ICImage.ICImagePage page in this.iw.ICActualImage.ImagePages)
				{
					if ((page.ImageAnnotations != null) && (page.ImageAnnotations.Count > 0))
					{
						objects = new ICAnnotationObjects();
                        objects.SetSelectionChangedHandler(new ICAnnotationObjects.SelectionChangedHandler(this.OnSelectedAnnotation));
                        objects.SetAnnotationActivatedHandler(new ICAnnotationObjects.AnnotationActivatedHandler(this.OnAnnotationDoubleClick));
						objects.SetImageViewer(this.iw);
						// The new collection replaces any Tag already on the page, so wrappers
						// built earlier for it are dropped along with their selection state.
						page.Tag = objects;

                        foreach (CyraNia.Imaging.Annotations.ICAnnotationObject annotation in page.ImageAnnotations.Items)
						{
                            newObject = null;
                            // Each data object is wrapped by the class for its
                            // AnnotationObjectType and added in data-list order. A type with no
                            // case gets no wrapper and is skipped.
                            switch (annotation.AnnotationObjectType)
                            {
                                case CyraNia.Imaging.AnnotationType.BarcodeZoneAnnotation:
                                    newObject = new ICBarcodeZoneAnnotation();
									newObject.SetWrappedObject(annotation);
									objects.AddObject(newObject);
									break;
                                case CyraNia.Imaging.AnnotationType.EllipseAnnotation:
                                    newObject = new ICEllipseAnnotation();
									newObject.SetWrappedObject(annotation);
									objects.AddObject(newObject);
									break;
                                case CyraNia.Imaging.AnnotationType.EmbeddedImageAnnotation:
                                    newObject = new ICEmbeddedImageAnnotation();
									newObject.SetWrappedObject(annotation);
									objects.AddObject(newObject);
									break;
                                case CyraNia.Imaging.AnnotationType.HideAnnotation:
                                    newObject = new ICHideAnnotation();
									newObject.SetWrappedObject(annotation);
									objects.AddObject(newObject);
									break;
                                case CyraNia.Imaging.AnnotationType.ArrowAnnotation:
                                    newObject = new ICArrowAnnotation();
									newObject.SetWrappedObject(annotation);
									objects.AddObject(newObject);
									break;
                                case CyraNia.Imaging.AnnotationType.LineAnnotation:
                                    newObject = new ICLineAnnotation();
									newObject.SetWrappedObject(annotation);
									objects.AddObject(newObject);
									break;
                                case CyraNia.Imaging.AnnotationType.HighlightAnnotation:
                                    newObject = new ICHighlightAnnotation();
									newObject.SetWrappedObject(annotation);
									objects.AddObject(newObject);
									break;
                                case CyraNia.Imaging.AnnotationType.OCRZoneAnnotation:
                                    newObject = new ICOCRZoneAnnotation();
									newObject.SetWrappedObject(annotation);
									objects.AddObject(newObject);
									break;
                                case CyraNia.Imaging.AnnotationType.StampAnnotation:
                                    newObject = new ICStampAnnotation();
									newObject.SetWrappedObject(annotation);
									objects.AddObject(newObject);
									break;
                                case CyraNia.Imaging.AnnotationType.TextAnnotation:
                                    newObject = new ICTextAnnotation();
									newObject.SetWrappedObject(annotation);
									objects.AddObject(newObject);
									break;
                                case CyraNia.Imaging.AnnotationType.ZoomToZoneAnnotation:
                                    newObject = new ICZoomToZoneAnnotation();
									newObject.SetWrappedObject(annotation);
									objects.AddObject(newObject);
									break;
							}
						}

                        // SetObjects runs after the wrappers are added and binds the collection to
                        // this page's data list.
                        objects.SetObjects(page.ImageAnnotations);
					}
				}
				// RedrawAnnotations draws only the selected page; other pages are drawn when they
				// are repainted.
				this.RedrawAnnotations();
			}
		}

		private void RefreshPageAnnotations(int PageIndex)
		{
			// Prepares both the given page and the selected page, then redraws the selected page.
			// PageIndex itself is used only for the range check and the preparation.
			if (this.CreateAnnotationsCollection(PageIndex))
			{
				this.RedrawAnnotations();
			}
		}

		private void AnnotationChangeState(bool IsActive)
		{
			// Sets IsProtected on every wrapper of every page that already has a wrapper
			// collection. Pages without one are not given one here, so their objects, once
			// wrapped, keep whatever protection they get elsewhere.
			if (this.CreateAnnotationsCollection())
			{
				foreach (CyraNia.Imaging.ICImage.ICImagePage page in this.iw.ICActualImage.ImagePages)
				{
					if (page.Tag != null)
					{
                        ICAnnotationObjects collection = page.Tag as ICAnnotationObjects;
						if (collection != null)
						{
							foreach (CyraNia.Win32.Imaging.Annotations.ICAnnotationObject obj in collection.Items)
							{
                                obj.IsProtected = IsActive;
							}
						}
					}
				}
			}
		}

		private void PageAnnotationChangeState(int PageIndex, bool IsActive)
		{
			// Same for a single page, but the page's collections are created first when missing.
			// An index outside the page range does nothing.
			if (this.CreateAnnotationsCollection(PageIndex) && (this.iw.ICActualImage.ImagePages[PageIndex].Tag != null))
			{
				ICAnnotationObjects collection = this.iw.ICActualImage.ImagePages[PageIndex].Tag as ICAnnotationObjects;
				if (collection != null)
				{
					foreach (CyraNia.Win32.Imaging.Annotations.ICAnnotationObject obj in collection.Items)
					{
                        obj.IsProtected = IsActive;
					}
				}
			}
		}

		private void RemoveDeletedObjects(List<int> PositionList, ICAnnotationObjects AnnotationObjects)
		{
			// Removes from the highest position down so the lower positions still point at the
			// same items. Example: positions 1 and 3 in a five-item collection. Removing 3 first
			// leaves item 1 in place, while removing 1 first would shift the old item 3 to index
			// 2. PositionList must be in ascending order, as AnnotationsObjectsIDValidate builds
			// it.
			for (int i = PositionList.Count - 1; i > -1; i--)
			{
				AnnotationObjects.RemoveObject(PositionList[i]);
			}
		}

		private void ResizeSelectedAnnotation(SelectionEventArgs e)
		{
			// Applies the current drag to the selected object and refreshes the viewer only when
			// some value actually changed. Without a selection it does nothing.
			if (this.selectedAnnotationObject != null)
			{
				bool Update = false;

				AnnotationType annotationType = this.selectedAnnotationObject.AnnotationObjectType;

				switch (annotationType)
				{
					// Lines and arrows keep their start point and take width and height as the
					// offset from it to the drag's end point, which may be negative. Example: X
					// 100 and an end X of 60 give width -40, a line drawn to the left.
					case AnnotationType.ArrowAnnotation:
					case AnnotationType.LineAnnotation:
						double newWidth = e.EndSelectionLocation.X - this.selectedAnnotationObject.X;
						double newHeight = e.EndSelectionLocation.Y - this.selectedAnnotationObject.Y;

						if (this.selectedAnnotationObject.Width != newWidth)
						{
							this.selectedAnnotationObject.Width = newWidth;
							Update = true;
						}


						if (this.selectedAnnotationObject.Height != newHeight)
						{
							this.selectedAnnotationObject.Height = newHeight;
							Update = true;
						}
						break;
					// Stamps are not resized by dragging; their geometry stays as inserted.
					case AnnotationType.StampAnnotation:
						break;
					// Other types, OCR zones included, take the selection rectangle's start and
					// size as given. Example: start (20,30) and size 50x10 set X 20, Y 30, Width
					// 50 and Height 10.
					case AnnotationType.OCRZoneAnnotation:
                    default:
                        {
                            if (this.selectedAnnotationObject.X != e.StartSelectionLocation.X)
                            {
                                this.selectedAnnotationObject.X = e.StartSelectionLocation.X;
								Update = true;
							}

                            if (this.selectedAnnotationObject.Y != e.StartSelectionLocation.Y)
                            {
                                this.selectedAnnotationObject.Y = e.StartSelectionLocation.Y;
								Update = true;
							}

                            if (this.selectedAnnotationObject.Width != e.SelectionSize.Width)
                            {
                                this.selectedAnnotationObject.Width = e.SelectionSize.Width;
								Update = true;
							}

                            if (this.selectedAnnotationObject.Height != e.SelectionSize.Height)
                            {
                                this.selectedAnnotationObject.Height = e.SelectionSize.Height;
								Update = true;
							}
                        }
						break;
				}

				// The refresh happens only when a value changed, so selection events that leave
				// the object as it was cause no repaint.
				if (Update)
				{
					this.iw.ImgEditRefresh(true);
				}
			}
		}

		private void InsertText(Point location, Size size)
		{
			// A matching template is moved and sized to the drag and added as it is. Otherwise a
			// new empty note gets bold text at FontSize 28, yellow line and fill, and
			// FillTransparency 72. Either way AddNote adds it and selects it.
			if ((this.addAnnotationPreview != null) && (this.addAnnotationPreview.AnnotationObjectType == AnnotationType.TextAnnotation))
			{
				ICTextAnnotation textAnnotation = this.addAnnotationPreview as ICTextAnnotation;
				textAnnotation.Width = size.Width;
				textAnnotation.Height = size.Height;
				textAnnotation.X = location.X;
				textAnnotation.Y = location.Y;
				this.AddNote(textAnnotation);
			}
			else
			{
				ICTextAnnotation textAnnotation = new ICTextAnnotation();
				textAnnotation.Width = size.Width;
				textAnnotation.Height = size.Height;
				textAnnotation.Text = string.Empty;
				textAnnotation.TextFont.FontSize = 28;
				textAnnotation.TextFont.IsBold = true;
				textAnnotation.X = location.X;
				textAnnotation.Y = location.Y;
				textAnnotation.LineColor = Color.Yellow;
				textAnnotation.FillColor = Color.Yellow;
				textAnnotation.FillTransparency = 72;
				this.AddNote(textAnnotation);
			}
		}

		private void InsertStamp(Point location)
		{
			// Stamps get only a position, and SetCenteringPending(true) is set on both paths. The
			// new stamp's default text comes from the resource decoder, with TextAngle 310, red
			// text and bold FontSize 32.
			if ((this.addAnnotationPreview != null) && (this.addAnnotationPreview.AnnotationObjectType == AnnotationType.StampAnnotation))
			{
				ICStampAnnotation stampAnnotation = this.addAnnotationPreview as ICStampAnnotation;
				stampAnnotation.X = location.X;
				stampAnnotation.Y = location.Y;
				stampAnnotation.SetCenteringPending(true);
				this.AddStamp(stampAnnotation);
			}
			else
			{
				ICStampAnnotation stampAnnotation = new ICStampAnnotation();
				stampAnnotation.Text = ResourceStringDecoder.DecodeString(-743656597);
				stampAnnotation.TextAngle = 310;
				stampAnnotation.TextColor = Color.Red;
				stampAnnotation.TextFont.FontSize = 32;
				stampAnnotation.TextFont.IsBold = true;
				stampAnnotation.X = location.X;
				stampAnnotation.Y = location.Y;
				stampAnnotation.SetCenteringPending(true);
				this.AddStamp(stampAnnotation);
			}
		}

		private void InsertOCRZone(Point location, Size size)
		{
			// A matching OCR zone template is moved and sized. Otherwise a new zone gets blue line
			// and fill at FillTransparency 72. Both go through AddOCRZone.
			if ((this.addAnnotationPreview != null) && (this.addAnnotationPreview.AnnotationObjectType == AnnotationType.OCRZoneAnnotation))
			{
				ICOCRZoneAnnotation ocrZoneAnnotation = this.addAnnotationPreview as ICOCRZoneAnnotation;
				ocrZoneAnnotation.Width = size.Width;
				ocrZoneAnnotation.Height = size.Height;
				ocrZoneAnnotation.X = location.X;
				ocrZoneAnnotation.Y = location.Y;
				this.AddOCRZone(ocrZoneAnnotation);
			}
			else
			{
				ICOCRZoneAnnotation ocrZoneAnnotation = new ICOCRZoneAnnotation();
				ocrZoneAnnotation.Width = size.Width;
				ocrZoneAnnotation.Height = size.Height;
				ocrZoneAnnotation.X = location.X;
				ocrZoneAnnotation.Y = location.Y;
				ocrZoneAnnotation.LineColor = Color.Blue;
				ocrZoneAnnotation.FillColor = Color.Blue;
				ocrZoneAnnotation.FillTransparency = 72;
				this.AddOCRZone(ocrZoneAnnotation);
			}
		}

		private void InsertBarcodeZone(Point location, Size size)
		{
			// A matching barcode zone template is moved and sized. Otherwise a new zone gets gray
			// line and fill at FillTransparency 72. Both go through AddBarcodeZone.
			if ((this.addAnnotationPreview != null) && (this.addAnnotationPreview.AnnotationObjectType == AnnotationType.BarcodeZoneAnnotation))
			{
				ICBarcodeZoneAnnotation barcodeZoneAnnotation = this.addAnnotationPreview as ICBarcodeZoneAnnotation;
				barcodeZoneAnnotation.Width = size.Width;
				barcodeZoneAnnotation.Height = size.Height;
				barcodeZoneAnnotation.X = location.X;
				barcodeZoneAnnotation.Y = location.Y;
				this.AddBarcodeZone(barcodeZoneAnnotation);
			}
			else
			{
				ICBarcodeZoneAnnotation barcodeZoneAnnotation = new ICBarcodeZoneAnnotation();
				barcodeZoneAnnotation.Width = size.Width;
				barcodeZoneAnnotation.Height = size.Height;
				barcodeZoneAnnotation.X = location.X;
				barcodeZoneAnnotation.Y = location.Y;
				barcodeZoneAnnotation.LineColor = Color.Gray;
				barcodeZoneAnnotation.FillColor = Color.Gray;
				barcodeZoneAnnotation.FillTransparency = 72;
				this.AddBarcodeZone(barcodeZoneAnnotation);
			}
		}

		private void InsertZoomToZone(Point location, Size size)
		{
			// A matching zoom-to-zone template is moved and sized. Otherwise a new zone gets red
			// line and fill at FillTransparency 72.
			if ((this.addAnnotationPreview != null) && (this.addAnnotationPreview.AnnotationObjectType == AnnotationType.ZoomToZoneAnnotation))
			{
				ICZoomToZoneAnnotation zoomToZoneAnnotation = this.addAnnotationPreview as ICZoomToZoneAnnotation;
				zoomToZoneAnnotation.Width = size.Width;
				zoomToZoneAnnotation.Height = size.Height;
				zoomToZoneAnnotation.X = location.X;
				zoomToZoneAnnotation.Y = location.Y;
				this.AddZoomToZone(zoomToZoneAnnotation);
			}
			else
			{
				ICZoomToZoneAnnotation zoomToZoneAnnotation = new ICZoomToZoneAnnotation();
				zoomToZoneAnnotation.Width = size.Width;
				zoomToZoneAnnotation.Height = size.Height;
				zoomToZoneAnnotation.X = location.X;
				zoomToZoneAnnotation.Y = location.Y;
				zoomToZoneAnnotation.LineColor = Color.Red;
				zoomToZoneAnnotation.FillColor = Color.Red;
				zoomToZoneAnnotation.FillTransparency = 72;
				this.AddZoomToZone(zoomToZoneAnnotation);
			}
		}

		private void InsertHighlight(Point location, Size size)
		{
			// A matching highlight template is moved and sized. Otherwise a new highlight gets
			// green line and fill at FillTransparency 72.
			if ((this.addAnnotationPreview != null) && (this.addAnnotationPreview.AnnotationObjectType == AnnotationType.HighlightAnnotation))
			{
				ICHighlightAnnotation highlightAnnotation = this.addAnnotationPreview as ICHighlightAnnotation;
				highlightAnnotation.Width = size.Width;
				highlightAnnotation.Height = size.Height;
				highlightAnnotation.X = location.X;
				highlightAnnotation.Y = location.Y;
				this.AddHighlight(highlightAnnotation);
			}
			else
			{
				ICHighlightAnnotation highlightAnnotation = new ICHighlightAnnotation();
				highlightAnnotation.Width = size.Width;
				highlightAnnotation.Height = size.Height;
				highlightAnnotation.X = location.X;
				highlightAnnotation.Y = location.Y;
				highlightAnnotation.LineColor = Color.Green;
				highlightAnnotation.FillColor = Color.Green;
				highlightAnnotation.FillTransparency = 72;
				this.AddHighlight(highlightAnnotation);
			}
		}

		private void InsertHide(Point location, Size size)
		{
			// A matching hide template is moved and sized. A new hide object gets black line and
			// fill, and unlike the other shapes no FillTransparency is set, so it keeps the
			// class's own default.
			if ((this.addAnnotationPreview != null) && (this.addAnnotationPreview.AnnotationObjectType == AnnotationType.HideAnnotation))
			{
				ICHideAnnotation hideAnnotation = this.addAnnotationPreview as ICHideAnnotation;
				hideAnnotation.Width = size.Width;
				hideAnnotation.Height = size.Height;
				hideAnnotation.X = location.X;
				hideAnnotation.Y = location.Y;
				this.AddHide(hideAnnotation);
			}
			else
			{
				ICHideAnnotation hideAnnotation = new ICHideAnnotation();
				hideAnnotation.Width = size.Width;
				hideAnnotation.Height = size.Height;
				hideAnnotation.X = location.X;
				hideAnnotation.Y = location.Y;
				hideAnnotation.LineColor = Color.Black;
				hideAnnotation.FillColor = Color.Black;
				this.AddHide(hideAnnotation);
			}
		}

		private void InsertEllipse(Point location, Size size)
		{
			// A matching ellipse template is moved and sized. Otherwise a new ellipse gets orange
			// line and fill at FillTransparency 72.
			if ((this.addAnnotationPreview != null) && (this.addAnnotationPreview.AnnotationObjectType == AnnotationType.EllipseAnnotation))
			{
				ICEllipseAnnotation ellipseAnnotation = this.addAnnotationPreview as ICEllipseAnnotation;
				ellipseAnnotation.Width = size.Width;
				ellipseAnnotation.Height = size.Height;
				ellipseAnnotation.X = location.X;
				ellipseAnnotation.Y = location.Y;
				this.AddEllipse(ellipseAnnotation);
			}
			else
			{
				ICEllipseAnnotation ellipseAnnotation = new ICEllipseAnnotation();
				ellipseAnnotation.Width = size.Width;
				ellipseAnnotation.Height = size.Height;
				ellipseAnnotation.X = location.X;
				ellipseAnnotation.Y = location.Y;
				ellipseAnnotation.LineColor = Color.Orange;
				ellipseAnnotation.FillColor = Color.Orange;
				ellipseAnnotation.FillTransparency = 72;
				this.AddEllipse(ellipseAnnotation);
			}
		}

		private void InsertEmbeddedImage(Point location, Size size)
		{
			// The template path keeps whatever image the template holds. The default path loads an
			// image through Helper.GetResourceObject, using two names from the resource decoder.
			if ((this.addAnnotationPreview != null) && (this.addAnnotationPreview.AnnotationObjectType == AnnotationType.EmbeddedImageAnnotation))
			{
				ICEmbeddedImageAnnotation embeddedImageAnnotation = this.addAnnotationPreview as ICEmbeddedImageAnnotation;
				embeddedImageAnnotation.Width = size.Width;
				embeddedImageAnnotation.Height = size.Height;
				embeddedImageAnnotation.X = location.X;
				embeddedImageAnnotation.Y = location.Y;
				this.AddEmbeddedImage(embeddedImageAnnotation);
			}
			else
			{
				ICEmbeddedImageAnnotation embeddedImageAnnotation = new ICEmbeddedImageAnnotation();
				embeddedImageAnnotation.Width = size.Width;
				embeddedImageAnnotation.Height = size.Height;
				embeddedImageAnnotation.X = location.X;
				embeddedImageAnnotation.Y = location.Y;
				embeddedImageAnnotation.SetEmbeddedImage(Helper.GetResourceObject(ResourceStringDecoder.DecodeString(-743656578), ResourceStringDecoder.DecodeString(-743656565)));
				this.AddEmbeddedImage(embeddedImageAnnotation);
			}
		}

		private void InsertArrow(Point location, Size size)
		{
			// A matching arrow template is moved and sized. Otherwise a new arrow gets LineWidth
			// 5, red line and fill, and FillTransparency 72.
			if ((this.addAnnotationPreview != null) && (this.addAnnotationPreview.AnnotationObjectType == AnnotationType.ArrowAnnotation))
			{
				ICArrowAnnotation arrowAnnotation = this.addAnnotationPreview as ICArrowAnnotation;
				arrowAnnotation.Width = size.Width;
				arrowAnnotation.Height = size.Height;
				arrowAnnotation.X = location.X;
				arrowAnnotation.Y = location.Y;
				this.AddArrow(arrowAnnotation);
			}
			else
			{
				ICArrowAnnotation arrowAnnotation = new ICArrowAnnotation();
				arrowAnnotation.Width = size.Width;
				arrowAnnotation.Height = size.Height;
				arrowAnnotation.X = location.X;
				arrowAnnotation.Y = location.Y;
				arrowAnnotation.LineWidth = 5;
				arrowAnnotation.LineColor = Color.Red;
				arrowAnnotation.FillColor = Color.Red;
				arrowAnnotation.FillTransparency = 72;
				this.AddArrow(arrowAnnotation);
			}
		}

		private void InsertLine(Point location, Size size)
		{
			// A matching line template is moved and sized. Otherwise a new line gets LineWidth 5,
			// green line and fill, and FillTransparency 72.
			if ((this.addAnnotationPreview != null) && (this.addAnnotationPreview.AnnotationObjectType == AnnotationType.LineAnnotation))
			{
				ICLineAnnotation lineAnnotation = this.addAnnotationPreview as ICLineAnnotation;
				lineAnnotation.Width = size.Width;
				lineAnnotation.Height = size.Height;
				lineAnnotation.X = location.X;
				lineAnnotation.Y = location.Y;
				this.AddLine(lineAnnotation);
			}
			else
			{
				ICLineAnnotation lineAnnotation = new ICLineAnnotation();
				lineAnnotation.Width = size.Width;
				lineAnnotation.Height = size.Height;
				lineAnnotation.X = location.X;
				lineAnnotation.Y = location.Y;
				lineAnnotation.LineWidth = 5;
				lineAnnotation.LineColor = Color.Green;
				lineAnnotation.FillColor = Color.Green;
				lineAnnotation.FillTransparency = 72;
				this.AddLine(lineAnnotation);
			}
		}

		/// <summary>
		/// Adds a text annotation to the actual page.
		/// </summary>
		/// <param name="textAnnotation">The text annotation to add.</param>
		public void AddNote(ICTextAnnotation textAnnotation)
		{
            try
            {
                // Every Add method follows these steps on the selected page only. It prepares the
                // collections, disarms the collection's mouse-up handling, marks the object
                // selected and stores it as the selection directly, then adds it, refreshes the
                // viewer and raises AnnotationAdded and SelectedAnnotation. When preparation
                // fails, for example with no image loaded, the call does nothing.
                if (this.CreateAnnotationsCollection())
                {
                    ICAnnotationObjects collection = this.iw.ICActualImage.ImagePages[this.iw.SelectedPage].Tag as ICAnnotationObjects;
                    collection.SetActiveMouseUp(false);
                    textAnnotation.SetSelected(true);
                    // The field is set directly rather than through OnSelectedAnnotation, so no
                    // AnnotationChanged is raised for a dirty previous selection on this path.
                    this.selectedAnnotationObject = textAnnotation;
                    collection.AddObject(textAnnotation);
                    this.iw.ImgEditRefresh(true);
                    if (this.AnnotationAdded != null)
                    {
                        // The collection's last item is reported, not the argument. The two are
                        // the same object as long as AddObject appends to the end.
                        this.AnnotationAdded(this, collection.Items[collection.GetCount() - 1]);
                    }
                    if (this.SelectedAnnotation != null)
                    {
                        this.SelectedAnnotation(this, textAnnotation);
                    }
                }
            }
			catch (Exception ex)
			{
				// Any exception in the steps above is reported with two identifiers from the
				// resource decoder and the exception message, and is not rethrown. The add may be
				// half done when this runs.
				if (this.ErrorOccurred != null)
				{
					this.ErrorOccurred(this, ResourceStringDecoder.DecodeString(-743656547), ResourceStringDecoder.DecodeString(-743656537), ex.Message);
				}
			}
		}

		/// <summary>
		/// Adds a stamp annotation to the actual page.
		/// </summary>
		/// <param name="stampAnnotation">The stamp annotation to add.</param>
		public void AddStamp(ICStampAnnotation stampAnnotation)
		{
            try
            {
                // Same steps as AddNote for a stamp. The stamp arrives with its position already
                // set and centring pending, so the refresh below draws it after it is added.
                if (this.CreateAnnotationsCollection())
                {
                    ICAnnotationObjects collection = this.iw.ICActualImage.ImagePages[this.iw.SelectedPage].Tag as ICAnnotationObjects;
                    collection.SetActiveMouseUp(false);
                    stampAnnotation.SetSelected(true);
                    this.selectedAnnotationObject = stampAnnotation;
                    collection.AddObject(stampAnnotation);
                    this.iw.ImgEditRefresh(true);
                    if (this.AnnotationAdded != null)
                    {
                        this.AnnotationAdded(this, collection.Items[collection.GetCount() - 1]);
                    }
                    if (this.SelectedAnnotation != null)
                    {
                        this.SelectedAnnotation(this, stampAnnotation);
                    }
                }
            }
			catch (Exception ex)
			{
				// Failures are reported with the same first identifier as AddNote and a method
				// identifier of its own.
				if (this.ErrorOccurred != null)
				{
					this.ErrorOccurred(this, ResourceStringDecoder.DecodeString(-743656547), ResourceStringDecoder.DecodeString(-743656523), ex.Message);
				}
			}
		}

		/// <summary>
		/// Adds an OCR zone annotation to the actual page.
		/// </summary>
		/// <param name="ocrZoneAnnotation">The OCR zone annotation to add.</param>
		public void AddOCRZone(ICOCRZoneAnnotation ocrZoneAnnotation)
		{
            try
            {
                // Same steps as AddNote for an OCR zone. It is added to the selected page whatever
                // page the caller had in mind.
                if (this.CreateAnnotationsCollection())
                {
                    ICAnnotationObjects collection = this.iw.ICActualImage.ImagePages[this.iw.SelectedPage].Tag as ICAnnotationObjects;
                    collection.SetActiveMouseUp(false);
                    ocrZoneAnnotation.SetSelected(true);
                    this.selectedAnnotationObject = ocrZoneAnnotation;
                    collection.AddObject(ocrZoneAnnotation);
                    this.iw.ImgEditRefresh(true);
                    if (this.AnnotationAdded != null)
                    {
                        this.AnnotationAdded(this, collection.Items[collection.GetCount() - 1]);
                    }
                    if (this.SelectedAnnotation != null)
                    {
                        this.SelectedAnnotation(this, ocrZoneAnnotation);
                    }
                }
            }
			catch (Exception ex)
			{
				if (this.ErrorOccurred != null)
				{
					this.ErrorOccurred(this, ResourceStringDecoder.DecodeString(-743656547), ResourceStringDecoder.DecodeString(-743656508), ex.Message);
				}
			}
		}

		/// <summary>
		/// Adds a barcode zone annotation to the actual page.
		/// </summary>
		/// <param name="barcodeZoneAnnotation">The barcode zone annotation to add.</param>
		public void AddBarcodeZone(ICBarcodeZoneAnnotation barcodeZoneAnnotation)
		{
            try
            {
                // Same steps as AddNote for a barcode zone. Its ZoneID is whatever the object
                // already holds; nothing here assigns one.
                if (this.CreateAnnotationsCollection())
                {
                    ICAnnotationObjects collection = this.iw.ICActualImage.ImagePages[this.iw.SelectedPage].Tag as ICAnnotationObjects;
                    collection.SetActiveMouseUp(false);
                    barcodeZoneAnnotation.SetSelected(true);
                    this.selectedAnnotationObject = barcodeZoneAnnotation;
                    collection.AddObject(barcodeZoneAnnotation);
                    this.iw.ImgEditRefresh(true);
                    if (this.AnnotationAdded != null)
                    {
                        this.AnnotationAdded(this, collection.Items[collection.GetCount() - 1]);
                    }
                    if (this.SelectedAnnotation != null)
                    {
                        this.SelectedAnnotation(this, barcodeZoneAnnotation);
                    }
                }
            }
			catch (Exception ex)
			{
				if (this.ErrorOccurred != null)
				{
					this.ErrorOccurred(this, ResourceStringDecoder.DecodeString(-743656547), ResourceStringDecoder.DecodeString(-743656491), ex.Message);
				}
			}
		}

		/// <summary>
		/// Adds a zoom to zone annotation to the actual page.
		/// </summary>
		/// <param name="zoomToZoneAnnotation">The zoom to zone annotation to add.</param>
		public void AddZoomToZone(ICZoomToZoneAnnotation zoomToZoneAnnotation)
		{
            try
            {
                // Same steps as AddNote for a zoom-to-zone object. GetAnnotation can find it by
                // ZoneID only after it is in this collection.
                if (this.CreateAnnotationsCollection())
                {
                    ICAnnotationObjects collection = this.iw.ICActualImage.ImagePages[this.iw.SelectedPage].Tag as ICAnnotationObjects;
                    collection.SetActiveMouseUp(false);
                    zoomToZoneAnnotation.SetSelected(true);
                    this.selectedAnnotationObject = zoomToZoneAnnotation;
                    collection.AddObject(zoomToZoneAnnotation);
                    this.iw.ImgEditRefresh(true);
                    if (this.AnnotationAdded != null)
                    {
                        this.AnnotationAdded(this, collection.Items[collection.GetCount() - 1]);
                    }
                    if (this.SelectedAnnotation != null)
                    {
                        this.SelectedAnnotation(this, zoomToZoneAnnotation);
                    }
                }
            }
			catch (Exception ex)
			{
				if (this.ErrorOccurred != null)
				{
					this.ErrorOccurred(this, ResourceStringDecoder.DecodeString(-743656547), ResourceStringDecoder.DecodeString(-743656454), ex.Message);
				}
			}
		}

		/// <summary>
		/// Adds a highlight annotation to the actual page.
		/// </summary>
		/// <param name="highlightAnnotation">The highlight annotation to add.</param>
		public void AddHighlight(ICHighlightAnnotation highlightAnnotation)
		{
            try
            {
                // Same steps as AddNote for a highlight. The viewer is refreshed before the events
                // fire, so handlers see it already drawn.
                if (this.CreateAnnotationsCollection())
                {
                    ICAnnotationObjects collection = this.iw.ICActualImage.ImagePages[this.iw.SelectedPage].Tag as ICAnnotationObjects;
                    collection.SetActiveMouseUp(false);
                    highlightAnnotation.SetSelected(true);
                    this.selectedAnnotationObject = highlightAnnotation;
                    collection.AddObject(highlightAnnotation);
                    this.iw.ImgEditRefresh(true);
                    if (this.AnnotationAdded != null)
                    {
                        this.AnnotationAdded(this, collection.Items[collection.GetCount() - 1]);
                    }
                    if (this.SelectedAnnotation != null)
                    {
                        this.SelectedAnnotation(this, highlightAnnotation);
                    }
                }
            }
            catch (Exception ex)
            {
				if (this.ErrorOccurred != null)
				{
					this.ErrorOccurred(this, ResourceStringDecoder.DecodeString(-743656547), ResourceStringDecoder.DecodeString(-743656946), ex.Message);
				}
            }
		}

		/// <summary>
		/// Adds a hide annotation to the actual page.
		/// </summary>
		/// <param name="hideAnnotation">The hide annotation to add.</param>
		public void AddHide(ICHideAnnotation hideAnnotation)
		{
            try
            {
				// Same steps as AddNote for a hide object. Disarming mouse-up first keeps the
				// collection's release handling out of the object being added.
				if (this.CreateAnnotationsCollection())
				{
					ICAnnotationObjects collection = this.iw.ICActualImage.ImagePages[this.iw.SelectedPage].Tag as ICAnnotationObjects;

					collection.SetActiveMouseUp(false);
					hideAnnotation.SetSelected(true);
					this.selectedAnnotationObject = hideAnnotation;
					collection.AddObject(hideAnnotation);
					this.iw.ImgEditRefresh(true);
				    if (this.AnnotationAdded != null)
                    {
                        this.AnnotationAdded(this, collection.Items[collection.GetCount() - 1]);
                    }
                    if (this.SelectedAnnotation != null)
                    {
                        this.SelectedAnnotation(this, hideAnnotation);
                    }
                }
            }
			catch (Exception ex)
			{
				if (this.ErrorOccurred != null)
				{
					this.ErrorOccurred(this, ResourceStringDecoder.DecodeString(-743656547), ResourceStringDecoder.DecodeString(-743656943), ex.Message);
				}
			}
		}

		/// <summary>
		/// Adds an ellipse annotation to the actual page.
		/// </summary>
		/// <param name="ellipseAnnotation">The ellipse annotation to add.</param>
		public void AddEllipse(ICEllipseAnnotation ellipseAnnotation)
		{
            try
            {
                // Same steps as AddNote for an ellipse. SetSelected(true) runs before AddObject,
                // so the object enters the collection already selected.
                if (this.CreateAnnotationsCollection())
                {
                    ICAnnotationObjects collection = this.iw.ICActualImage.ImagePages[this.iw.SelectedPage].Tag as ICAnnotationObjects;
                    collection.SetActiveMouseUp(false);
                    ellipseAnnotation.SetSelected(true);
                    this.selectedAnnotationObject = ellipseAnnotation;
                    collection.AddObject(ellipseAnnotation);
					this.iw.ImgEditRefresh(true);
					if (this.AnnotationAdded != null)
					{
						this.AnnotationAdded(this, collection.Items[collection.GetCount() - 1]);
					}
					if (this.SelectedAnnotation != null)
					{
						this.SelectedAnnotation(this, ellipseAnnotation);
					}
                }
            }
			catch (Exception ex)
			{
				if (this.ErrorOccurred != null)
				{
					this.ErrorOccurred(this, ResourceStringDecoder.DecodeString(-743656547), ResourceStringDecoder.DecodeString(-743656913), ex.Message);
				}
			}
		}

		/// <summary>
		/// Adds an embedded image annotation to the actual page.
		/// </summary>
		/// <param name="embeddedImageAnnotation">The embedded image annotation to add.</param>
		public void AddEmbeddedImage(ICEmbeddedImageAnnotation embeddedImageAnnotation)
		{
            try
            {
                // Same steps as AddNote for an embedded image. The image bytes come with the
                // object; this method does not check them.
                if (this.CreateAnnotationsCollection())
                {
                    ICAnnotationObjects collection = this.iw.ICActualImage.ImagePages[this.iw.SelectedPage].Tag as ICAnnotationObjects;
                    collection.SetActiveMouseUp(false);
                    embeddedImageAnnotation.SetSelected(true);
                    this.selectedAnnotationObject = embeddedImageAnnotation;
                    collection.AddObject(embeddedImageAnnotation);
                    this.iw.ImgEditRefresh(true);
                    if (this.AnnotationAdded != null)
                    {
                        this.AnnotationAdded(this, collection.Items[collection.GetCount() - 1]);
                    }
                    if (this.SelectedAnnotation != null)
                    {
                        this.SelectedAnnotation(this, embeddedImageAnnotation);
                    }
                }
            }
            catch(Exception ex)
            {
                if (this.ErrorOccurred != null)
                {
					this.ErrorOccurred(this, ResourceStringDecoder.DecodeString(-743656547), ResourceStringDecoder.DecodeString(-743656912), ex.Message);
                }
            }
		}

		/// <summary>
		/// Adds a line annotation to the actual page.
		/// </summary>
		/// <param name="lineAnnotation">The line annotation to add.</param>
		public void AddLine(ICLineAnnotation lineAnnotation)
		{
            try
            {
                // Same steps as AddNote for a line. ResizeSelectedAnnotation later treats it as
                // start point plus end offset.
                if (this.CreateAnnotationsCollection())
                {
                    ICAnnotationObjects collection = this.iw.ICActualImage.ImagePages[this.iw.SelectedPage].Tag as ICAnnotationObjects;
                    collection.SetActiveMouseUp(false);
                    lineAnnotation.SetSelected(true);
                    this.selectedAnnotationObject = lineAnnotation;
                    collection.AddObject(lineAnnotation);
                    this.iw.ImgEditRefresh(true);
                    if (this.AnnotationAdded != null)
                    {
                        this.AnnotationAdded(this, collection.Items[collection.GetCount() - 1]);
                    }
                    if (this.SelectedAnnotation != null)
                    {
                        this.SelectedAnnotation(this, lineAnnotation);
                    }
                }
            }
            catch (Exception ex)
            {
				if (this.ErrorOccurred != null)
				{
					this.ErrorOccurred(this, ResourceStringDecoder.DecodeString(-743656547), ResourceStringDecoder.DecodeString(-743656943), ex.Message);
				}
            }
		}

		/// <summary>
		/// Adds an arrow annotation to the actual page.
		/// </summary>
		/// <param name="arrowAnnotation">The arrow annotation to add.</param>
		public void AddArrow(ICArrowAnnotation arrowAnnotation)
		{
            try
            {
                // Same steps as AddNote for an arrow. Like lines, arrows resize by end offset
                // while the drag continues.
                if (this.CreateAnnotationsCollection())
                {
                    ICAnnotationObjects collection = this.iw.ICActualImage.ImagePages[this.iw.SelectedPage].Tag as ICAnnotationObjects;
                    collection.SetActiveMouseUp(false);
                    arrowAnnotation.SetSelected(true);
                    this.selectedAnnotationObject = arrowAnnotation;
                    collection.AddObject(arrowAnnotation);
                    this.iw.ImgEditRefresh(true);
                    if (this.AnnotationAdded != null)
                    {
                        this.AnnotationAdded(this, collection.Items[collection.GetCount() - 1]);
                    }
                    if (this.SelectedAnnotation != null)
                    {
                        this.SelectedAnnotation(this, arrowAnnotation);
                    }
                }
            }
            catch (Exception ex)
            {
				if (this.ErrorOccurred != null)
				{
					this.ErrorOccurred(this, ResourceStringDecoder.DecodeString(-743656547), ResourceStringDecoder.DecodeString(-743656943), ex.Message);
				}
            }
		}

		/// <summary>
		/// Redraw all annotations objects from all document pages.
		/// </summary>
		public void RedrawAnnotations()
		{
            try
            {
                // Draws only the selected page's wrappers at the viewer's current zoom, filtered
                // by DrawAnnotationsType. Nothing is drawn while DrawCanvas.Canvas is null.
                // Exceptions are dropped silently, unlike in the page overload.
                if (this.CreateAnnotationsCollection())
                {
                    ICAnnotationObjects objects = this.iw.ICActualImage.ImagePages[this.iw.SelectedPage].Tag as ICAnnotationObjects;
                    if (objects != null)
                    {
                        if (this.iw.DrawCanvas.Canvas != null)
                        {
                            objects.DrawAnnotations(this.iw.DrawCanvas, this.iw.GetImageZoom, (ICAnnotationObjects.DrawAnnotationsType)Convert.ToInt32(this.drawAnnotationsType));
                        }
                    }
                }
            }
            catch { }
		}

		/// <summary>
		/// Redraw all annotations objects from one document page.
		/// </summary>
		/// <param name="PageIndex">The document page index.</param>
		public void RedrawAnnotations(int PageIndex)
		{
            try
            {
                // Only the selected page is prepared here. A page that has no wrapper yet
                // therefore draws nothing, and an index past the page List throws and is reported
                // through ErrorOccurred.
                if (this.CreateAnnotationsCollection())
                {
                    ICAnnotationObjects objects = this.iw.ICActualImage.ImagePages[PageIndex].Tag as ICAnnotationObjects;
                    if (objects != null)
                    {
                        // Draws the given page's wrappers onto the viewer's single draw canvas at
                        // the current zoom, with no null check on the canvas, and then disarms
                        // that collection's mouse-up handling.
                        objects.DrawAnnotations(this.iw.DrawCanvas, this.iw.GetImageZoom, (ICAnnotationObjects.DrawAnnotationsType)Convert.ToInt32(this.drawAnnotationsType));
                        objects.SetActiveMouseUp(false);
                    }
                }
            }
            catch (Exception ex)
            {
                if (this.ErrorOccurred != null)
                {
					this.ErrorOccurred(this, ResourceStringDecoder.DecodeString(-743656889), ResourceStringDecoder.DecodeString(-743656862), ex.Message);
                }
            }
		}

		/// <summary>
		/// Remove the specified annotation.
		/// </summary>
		/// <param name="AnnotationObject">The specified annotation object.</param>
		public void RemoveAnnotation(ICAnnotationObject AnnotationObject)
		{
            try
            {
                // Searches the pages in order and removes the object from the first wrapper
                // collection that contains it, raising AnnotationDeleted once. The viewer is
                // refreshed even when no page contained the object, and in that case no event
                // fires.
                if (this.CreateAnnotationsCollection())
                {
                    foreach (CyraNia.Imaging.ICImage.ICImagePage page in this.iw.ICActualImage.ImagePages)
                    {
                        ICAnnotationObjects objects = page.Tag as ICAnnotationObjects;
                        if (objects != null)
                        {
                            if (objects.ContainsObject(AnnotationObject))
                            {
                                objects.RemoveObject(AnnotationObject);
                                if (this.AnnotationDeleted != null)
                                {
                                    this.AnnotationDeleted(this);
                                }
                                break;
                            }
                        }
                    }
                    this.iw.ImgEditRefresh(true);
                }
            }
            catch (Exception ex)
            {
                if (this.ErrorOccurred != null)
                {
					this.ErrorOccurred(this, ResourceStringDecoder.DecodeString(-743656547), ResourceStringDecoder.DecodeString(-743656822), ex.Message);
                }
            }
		}

        /// <summary>
        /// Clear all annotations objects.
        /// </summary>
        public void ClearAnnotations()
        {
            try
            {
                // Empties every page's wrapper collection. Only the page whose PagePosition equals
                // SelectedPage also has its canvas objects cleared, because only that page is
                // drawn. Pages without a wrapper collection are passed over.
                if (this.CreateAnnotationsCollection())
                {
                    List<CyraNia.Imaging.ICImage.ICImagePage>.Enumerator en = this.iw.ICActualImage.ImagePages.GetEnumerator();
                    while (en.MoveNext())
                    {
                        CyraNia.Imaging.ICImage.ICImagePage page = en.Current;
                        ICAnnotationObjects objects = page.Tag as ICAnnotationObjects;
                        if (objects != null)
                        {
                            if (page.PagePosition == this.iw.SelectedPage)
                            {
                                objects.ClearCanvasObjects(this.iw.DrawCanvas);
                            }
                            objects.Clear();
                        }
                    }
                    // One refresh after all pages are cleared repaints the selected page without
                    // annotations.
                    this.iw.ImgEditRefresh(true);
                }
            }
            catch (Exception ex)
            {
                if (this.ErrorOccurred != null)
                {
					this.ErrorOccurred(this, ResourceStringDecoder.DecodeString(-743656547), ResourceStringDecoder.DecodeString(-743656815), ex.Message);
                }
            }
        }

        /// <summary>
        /// Clear all annotation objects from one page.
        /// </summary>
        /// <param name="PageIndex">The document page index.</param>
        public void ClearAnnotations(int PageIndex)
		{
            // Creates the page's collections when they are missing, so clearing a page without
            // annotations still succeeds. The viewer is repainted only when the page is the
            // visible one. There is no catch here, so exceptions reach the caller.
            if (this.CreateAnnotationsCollection(PageIndex))
            {
                ICAnnotationObjects objects = this.iw.ICActualImage.ImagePages[PageIndex].Tag as ICAnnotationObjects;
                if (objects != null)
                {
                    objects.Clear();
                }
                if (this.iw.SelectedPage == PageIndex)
                {
                    this.iw.ImgEditRefresh(true);
                }
            }
		}

		/// <summary>
		/// Protect all annotations objects.
		/// </summary>
		/// <param name="IsProtected">If true, unable annotations objects.</param>
		public void ProtectAnnotations(bool IsProtected)
		{
			// Changes protection on every page that already has wrappers, then refreshes once.
			if (this.CreateAnnotationsCollection())
			{
                this.AnnotationChangeState(IsProtected);
				this.iw.ImgEditRefresh(true);
			}
		}

		/// <summary>
		/// Protect all annotations objects from one page.
		/// </summary>
		/// <param name="PageIndex">The document page index.</param>
		/// <param name="IsProtected">If true, unable annotations objects.</param>
		public void ProtectAnnotations(int PageIndex, bool IsProtected)
		{
            // Without a viewer nothing happens. Otherwise one page's wrappers are changed, and the
            // viewer is repainted only when that page is visible.
            if (this.iw != null)
            {
                this.PageAnnotationChangeState(PageIndex, IsProtected);
                if (this.iw.SelectedPage == PageIndex)
                {
                    this.iw.ImgEditRefresh(true);
                }
            }
		}

		/// <summary>
		/// Gets annotation objects from the actual page.
		/// </summary>
		public ICAnnotationObjects GetAnnotations(int PageIndex)
		{
            try
            {
                // Returns the page's own wrapper collection, the same object stored in Tag, so
                // changes made through it act on the page directly. It returns null for an index
                // outside the page range or when the selected page cannot be prepared.
                if (this.CreateAnnotationsCollection(PageIndex))
                {
                    ICAnnotationObjects collection = this.iw.ICActualImage.ImagePages[PageIndex].Tag as ICAnnotationObjects;
                    return collection;
                }
            }
            catch (Exception ex)
            {
                if (this.ErrorOccurred != null)
                {
					this.ErrorOccurred(this, ResourceStringDecoder.DecodeString(-743656547), ResourceStringDecoder.DecodeString(-743656776), ex.Message);
                }
            }

            return null;
        }

        /// <summary>
        /// Gets annotation objects with the specified annotation type  from the entire document.
        /// </summary>
        public ICAnnotationObjects GetAnnotations(AnnotationType AnnotationsType)
        {
            try
            {
                if (this.CreateAnnotationsCollection())
                {
                    // Builds a new collection over a new empty data list and passes each matching
                    // wrapper of every page to AddObject, in page order and item order. It returns
                    // an empty collection when nothing matches, and null when no image is loaded
                    // or an exception occurs.
                    ICAnnotationObjects objects = new ICAnnotationObjects();
                    objects.SetObjects(new CyraNia.Imaging.Annotations.ICAnnotationObjects());
                    foreach (CyraNia.Imaging.ICImage.ICImagePage page in this.iw.ICActualImage.ImagePages)
                    {
                        ICAnnotationObjects collection = page.Tag as ICAnnotationObjects;
                        if (collection != null)
                        {
                            foreach (CyraNia.Win32.Imaging.Annotations.ICAnnotationObject annotation in collection.Items)
                            {
                                if (annotation.AnnotationObjectType == AnnotationsType)
                                {
                                    objects.AddObject(annotation);
                                }
                            }
                        }
                    }
                    return objects;
                }
            }
            catch (Exception ex)
            {
                if (this.ErrorOccurred != null)
                {
					this.ErrorOccurred(this, ResourceStringDecoder.DecodeString(-743656547), ResourceStringDecoder.DecodeString(-743656776), ex.Message);
                }
            }

            return null;
        }

        /// <summary>
        /// Gets annotation objects with the specified annotation type from one document page.
        /// </summary>
        /// <param name="AnnotationsType">Annotation type to search.</param>
        /// <param name="PageIndex">Document page index.</param>
        /// <returns></returns>
        public ICAnnotationObjects GetAnnotations(AnnotationType AnnotationsType, int PageIndex)
        {
            try
            {
                if (this.CreateAnnotationsCollection(PageIndex))
                {
                    // Same filter for one page, which is prepared first. An index outside the page
                    // range returns null, not an empty collection.
                    ICAnnotationObjects objects = new ICAnnotationObjects();
                    objects.SetObjects(new CyraNia.Imaging.Annotations.ICAnnotationObjects());
                    CyraNia.Win32.Imaging.Annotations.ICAnnotationObjects collection = this.iw.ICActualImage.ImagePages[PageIndex].Tag as ICAnnotationObjects;
                    if (collection != null)
                    {
                        foreach (CyraNia.Win32.Imaging.Annotations.ICAnnotationObject annotation in collection.Items)
                        {
                            if (annotation.AnnotationObjectType == AnnotationsType)
                            {
                                objects.AddObject(annotation);
                            }
                        }
                    }
                    return objects;
                }
            }
            catch (Exception ex)
            {
                if (this.ErrorOccurred != null)
                {
					this.ErrorOccurred(this, ResourceStringDecoder.DecodeString(-743656547), ResourceStringDecoder.DecodeString(-743656776), ex.Message);
                }
            }

            return null;
        }

        /// <summary>
        /// Gets annotation object with the specified Zone ID.
        /// </summary>
        /// <param name="ZoneID">ID of zone to search.</param>
        /// <returns></returns>
        public ICAnnotationObject GetAnnotation(int ZoneID)
        {
            try
            {
                // Only barcode, OCR and zoom-to-zone wrappers carry a ZoneID. Pages and items are
                // searched in order and the first match is returned, so duplicate IDs resolve to
                // the earliest one. It returns null when none matches or no image is loaded.
                if (this.CreateAnnotationsCollection())
                {
                    foreach (CyraNia.Imaging.ICImage.ICImagePage page in this.iw.ICActualImage.ImagePages)
                    {
                        CyraNia.Win32.Imaging.Annotations.ICAnnotationObjects collection = page.Tag as CyraNia.Win32.Imaging.Annotations.ICAnnotationObjects;
                        if (collection != null)
                        {
                            foreach (CyraNia.Win32.Imaging.Annotations.ICAnnotationObject annotation in collection.Items)
                            {
                                switch (annotation.AnnotationObjectType)
                                {
                                    case CyraNia.Win32.Imaging.Annotations.AnnotationType.BarcodeZoneAnnotation:
                                        ICBarcodeZoneAnnotation barcodeZone = annotation as ICBarcodeZoneAnnotation;
                                        if (barcodeZone.ZoneID == ZoneID)
                                        {
                                            return annotation;
                                        }
                                        break;
                                    case CyraNia.Win32.Imaging.Annotations.AnnotationType.OCRZoneAnnotation:
                                        ICOCRZoneAnnotation ocrZone = annotation as ICOCRZoneAnnotation;
                                        if (ocrZone.ZoneID == ZoneID)
                                        {
                                            return annotation;
                                        }
                                        break;
                                    case CyraNia.Win32.Imaging.Annotations.AnnotationType.ZoomToZoneAnnotation:
                                        ICZoomToZoneAnnotation zoomToZone = annotation as ICZoomToZoneAnnotation;
                                        if (zoomToZone.ZoneID == ZoneID)
                                        {
                                            return annotation;
                                        }
                                        break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (this.ErrorOccurred != null)
                {
					this.ErrorOccurred(this, ResourceStringDecoder.DecodeString(-743656547), ResourceStringDecoder.DecodeString(-743656776), ex.Message);
                }
            }

            return null;
        }

		/// <summary>
		/// Burn all annotations objects from the actual page or document pages
		/// </summary>
		public void BurnAnnotations()
		{
			// Prepares the selected page and has the image manager burn that page's annotations.
			// It then calls the parameterless ClearAnnotations, which empties the wrapper
			// collections of every page, not only the burned one. There is no catch.
			if (this.CreateAnnotationsCollection(this.iw.SelectedPage))
			{
				this.iw.ImageManager.BurnAnnotations(this.iw.SelectedPage);
				this.ClearAnnotations();
			}
		}

		/// <summary>
		/// Loads annotations from ICImage component meta data.
		/// </summary>
		public void LoadAnnotations()
		{
            try
            {
                // Loads from the ICImageAnnotations bytes. Null or empty bytes do nothing. The
                // bytes are copied into a memory stream that is read from the start.
                if ((this.icImageAnnotations != null) && (this.icImageAnnotations.Length > 0))
                {
                    MemoryStream ImageAnnotationStream = new MemoryStream(this.icImageAnnotations.Length);
                    using (ImageAnnotationStream)
                    {
                        ImageAnnotationStream.Write(this.icImageAnnotations, 0, this.icImageAnnotations.Length);
                        // Write leaves the position at the end, so without this reset the reader
                        // would see no text.
                        ImageAnnotationStream.Position = 0;
                        this.LoadAnnotations(ImageAnnotationStream);
                    }
                }
            }
            catch (Exception ex)
            {
                if (this.ErrorOccurred != null)
                {
					this.ErrorOccurred(this, ResourceStringDecoder.DecodeString(-743656547), ResourceStringDecoder.DecodeString(-743656755), ex.Message);
                }
            }
		}

		/// <summary>
		/// Load the annotation from one Stream.
		/// </summary>
		/// <param name="ImageAnnotation">Stream to load.</param>
		public void LoadAnnotations(Stream ImageAnnotation)
		{
            try
            {
                // Reads the stream from its current position to the end as UTF-8 text and hands
                // the text to the string overload. The stream is then closed and disposed here, so
                // the caller must not use it afterwards.
                StreamReader Reader = new StreamReader(ImageAnnotation, System.Text.Encoding.UTF8);
                using (Reader)
                {
                    string Result = Reader.ReadToEnd();
                    this.LoadAnnotations(Result);
                    if (ImageAnnotation != null)
                    {
                        ImageAnnotation.Close();
                        ImageAnnotation.Dispose();
                        ImageAnnotation = null;
                    }
                    if (Reader != null)
                    {
                        Reader.Close();
                        Reader.Dispose();
                        Reader = null;
                    }
                }
            }
            catch (Exception ex)
            {
                if (this.ErrorOccurred != null)
                {
					this.ErrorOccurred(this, ResourceStringDecoder.DecodeString(-743656547), ResourceStringDecoder.DecodeString(-743656755), ex.Message);
                }
            }
		}

		/// <summary>
		/// Load the annotation from one string.
		/// <example>
		/// Get string with: 'SaveAnnotationsString()' method.
		/// </example>
		/// </summary>
		/// <param name="ImageAnnotation">String to load.</param>
		public void LoadAnnotations(string ImageAnnotation)
		{
            // First checks the runtime licence. When the product is missing, the registration
            // dialog is shown modally and loading goes on after it closes. Null or empty text
            // returns at once, and so does a document whose selected page cannot be prepared.
            try
            {
                //Verify if it is a registered and valid control
                if (!LicenseInstance.LicensePresent || !LicenseInstance.Products.Contains(ResourceStringDecoder.DecodeString(-743656749)))
                {
					RunTimeRegistrationDialog RuntimeLicense = new RunTimeRegistrationDialog(this);
                    RuntimeLicense.IsMethodCall = true;
                    RuntimeLicense.ShowDialog();
                }

                if (String.IsNullOrEmpty(ImageAnnotation)) { return; }
                if (!CreateAnnotationsCollection()) { return; }
				// All doubles are parsed with this one fixed culture, the same one
				// SaveAnnotationsStream formats with, so decimal separators match whatever the
				// machine's culture is.
				CultureInfo oldCulture = new CultureInfo(ResourceStringDecoder.DecodeString(-743656731));

                byte[] xmlBytes = Encoding.UTF8.GetBytes(ImageAnnotation);
                XDocument Xml = null;
                using (MemoryStream stream = new MemoryStream(xmlBytes))
                {
					// DTDs are ignored and the resolver is null, so parsing fetches no external
					// entities or documents.
					XmlReaderSettings readerSettings = new XmlReaderSettings();
					readerSettings.DtdProcessing = DtdProcessing.Ignore;
					readerSettings.XmlResolver = null;
					using (XmlReader reader = XmlReader.Create(stream, readerSettings))
					{
						Xml = XDocument.Load(reader, LoadOptions.SetLineInfo);
					}
                }

				// The outer loop runs once per container element, while the inner loop reads the
				// annotation elements of the whole document. SaveAnnotationsStream writes a single
				// container, so its output is read in one pass.
				using (IEnumerator<XElement> enumerator = Xml.Descendants(ResourceStringDecoder.DecodeString(-743656719)).GetEnumerator())
                {
					while (enumerator.MoveNext())
					{
						using (IEnumerator<XElement> enumerator2 = Xml.Descendants(ResourceStringDecoder.DecodeString(-743657197)).GetEnumerator())
                        {
							while (enumerator2.MoveNext())
							{
								XElement element = enumerator2.Current;
								// The page index element is read first. An annotation for a page
								// outside the document is skipped without error, and a page
								// without collections gets them here.
								if (this.CreateAnnotationsCollection(Convert.ToInt32(element.Element(ResourceStringDecoder.DecodeString(-743657140)).Value)))
								{
									ICAnnotationObject newAnnotation = null;
									// The type is stored as the enum's integer value, as
									// SaveAnnotationsStream writes it.
									AnnotationType annotationType = (AnnotationType)Convert.ToInt32(element.Element(ResourceStringDecoder.DecodeString(-743657124)).Value);
									switch (annotationType)
									{
										case AnnotationType.TextAnnotation:
											newAnnotation = new ICTextAnnotation();
											break;

										case AnnotationType.StampAnnotation:
											newAnnotation = new ICStampAnnotation();
											break;

										case AnnotationType.ZoomToZoneAnnotation:
											newAnnotation = new ICZoomToZoneAnnotation();
											break;

										case AnnotationType.OCRZoneAnnotation:
											newAnnotation = new ICOCRZoneAnnotation();
											break;

										case AnnotationType.HighlightAnnotation:
											newAnnotation = new ICHighlightAnnotation();
											break;

										case AnnotationType.HideAnnotation:
											newAnnotation = new ICHideAnnotation();
											break;

										case AnnotationType.EmbeddedImageAnnotation:
											newAnnotation = new ICEmbeddedImageAnnotation();
											break;

										case AnnotationType.EllipseAnnotation:
											newAnnotation = new ICEllipseAnnotation();
											break;

										case AnnotationType.BarcodeZoneAnnotation:
											newAnnotation = new ICBarcodeZoneAnnotation();
											break;

										case AnnotationType.ArrowAnnotation:
											newAnnotation = new ICArrowAnnotation();
											break;

										case AnnotationType.LineAnnotation:
											newAnnotation = new ICLineAnnotation();
											break;
									}
									// The common elements are read through Element(..).Value, so a
									// missing one throws and ends the whole load; annotations
									// added before that point stay on their pages. Doubles use the
									// fixed culture, and integers and booleans use Convert's
									// defaults.
									newAnnotation.SetAutoSize(Convert.ToBoolean(element.Element(ResourceStringDecoder.DecodeString(-743657119)).Value));
									newAnnotation.Height = Convert.ToDouble(element.Element(ResourceStringDecoder.DecodeString(-743657104)).Value, oldCulture);
									newAnnotation.ID = Convert.ToInt32(element.Element(ResourceStringDecoder.DecodeString(-743657075)).Value);
									newAnnotation.IsProtected = Convert.ToBoolean(element.Element(ResourceStringDecoder.DecodeString(-743657082)).Value);
									newAnnotation.SetRotation(Convert.ToInt32(element.Element(ResourceStringDecoder.DecodeString(-743656660)).Value));
									newAnnotation.IsVisible = Convert.ToBoolean(element.Element(ResourceStringDecoder.DecodeString(-743657048)).Value);
									newAnnotation.Width = Convert.ToDouble(element.Element(ResourceStringDecoder.DecodeString(-743657032)).Value, oldCulture);
									newAnnotation.X = Convert.ToDouble(element.Element(ResourceStringDecoder.DecodeString(-743657036)).Value, oldCulture);
									newAnnotation.Y = Convert.ToDouble(element.Element(ResourceStringDecoder.DecodeString(-743657012)).Value, oldCulture);
									switch (newAnnotation.AnnotationObjectType)
									{
										case AnnotationType.TextAnnotation:
											{
												// Text reads its text, colour and font elements and
												// then the five shape elements. Colours go through
												// Helper.GetColorFromHex, the reverse of the ToHex
												// calls on save.
												ICTextAnnotation text = (ICTextAnnotation)newAnnotation;
												text.Text = element.Element(ResourceStringDecoder.DecodeString(-743657020)).Value;
												text.TextColor = Helper.GetColorFromHex(element.Element(ResourceStringDecoder.DecodeString(-743656993)).Value);
												text.TextFont.FontFamily = element.Element(ResourceStringDecoder.DecodeString(-743656977)).Value;
												text.TextFont.FontSize = Convert.ToDouble(element.Element(ResourceStringDecoder.DecodeString(-743656976)).Value, oldCulture);
												text.TextFont.IsBold = Convert.ToBoolean(element.Element(ResourceStringDecoder.DecodeString(-743657457)).Value);
												text.TextFont.IsItalic = Convert.ToBoolean(element.Element(ResourceStringDecoder.DecodeString(-743657444)).Value);
												text.TextFont.IsStrikeout = Convert.ToBoolean(element.Element(ResourceStringDecoder.DecodeString(-743657429)).Value);
												text.TextFont.IsUnderline = Convert.ToBoolean(element.Element(ResourceStringDecoder.DecodeString(-743657411)).Value);
												text.LineWidth = Convert.ToDouble(element.Element(ResourceStringDecoder.DecodeString(-743657393)).Value, oldCulture);
												text.LineColor = Helper.GetColorFromHex(element.Element(ResourceStringDecoder.DecodeString(-743657377)).Value);
												text.Fill = Convert.ToBoolean(element.Element(ResourceStringDecoder.DecodeString(-743657361)).Value);
												text.FillColor = Helper.GetColorFromHex(element.Element(ResourceStringDecoder.DecodeString(-743657350)).Value);
												// Convert.ToByte throws for values outside 0 to 255
												// or for non-numeric text, and that stops the load
												// for all later annotations.
												text.FillTransparency = Convert.ToByte(element.Element(ResourceStringDecoder.DecodeString(-743657334)).Value);
												(this.iw.ICActualImage.ImagePages[Convert.ToInt32(element.Element(ResourceStringDecoder.DecodeString(-743657140)).Value)].Tag as ICAnnotationObjects).AddObject(text);
												break;
											}

										case AnnotationType.StampAnnotation:
											{
												// Stamps read text, TextAngle and font elements but
												// no shape elements, matching what the save side
												// writes for them.
												ICStampAnnotation stamp = (ICStampAnnotation)newAnnotation;
												stamp.Text = element.Element(ResourceStringDecoder.DecodeString(-743657020)).Value;
												stamp.TextAngle = Convert.ToDouble(element.Element(ResourceStringDecoder.DecodeString(-743657327)).Value, oldCulture);
												stamp.TextColor = Helper.GetColorFromHex(element.Element(ResourceStringDecoder.DecodeString(-743656993)).Value);
												stamp.TextFont.FontFamily = element.Element(ResourceStringDecoder.DecodeString(-743656977)).Value;
												stamp.TextFont.FontSize = Convert.ToDouble(element.Element(ResourceStringDecoder.DecodeString(-743656976)).Value, oldCulture);
												stamp.TextFont.IsBold = Convert.ToBoolean(element.Element(ResourceStringDecoder.DecodeString(-743657457)).Value);
												stamp.TextFont.IsItalic = Convert.ToBoolean(element.Element(ResourceStringDecoder.DecodeString(-743657444)).Value);
												stamp.TextFont.IsStrikeout = Convert.ToBoolean(element.Element(ResourceStringDecoder.DecodeString(-743657429)).Value);
												stamp.TextFont.IsUnderline = Convert.ToBoolean(element.Element(ResourceStringDecoder.DecodeString(-743657411)).Value);
												(this.iw.ICActualImage.ImagePages[Convert.ToInt32(element.Element(ResourceStringDecoder.DecodeString(-743657140)).Value)].Tag as ICAnnotationObjects).AddObject(stamp);
												break;
											}

										case AnnotationType.EllipseAnnotation:
											{
												// Ellipse, hide, highlight, arrow and line read the
												// same five shape elements and differ only in their
												// wrapper class.
												ICEllipseAnnotation ellipse = (ICEllipseAnnotation)newAnnotation;
												ellipse.LineWidth = Convert.ToDouble(element.Element(ResourceStringDecoder.DecodeString(-743657393)).Value, oldCulture);
												ellipse.LineColor = Helper.GetColorFromHex(element.Element(ResourceStringDecoder.DecodeString(-743657377)).Value);
												ellipse.Fill = Convert.ToBoolean(element.Element(ResourceStringDecoder.DecodeString(-743657361)).Value);
												ellipse.FillColor = Helper.GetColorFromHex(element.Element(ResourceStringDecoder.DecodeString(-743657350)).Value);
												ellipse.FillTransparency = Convert.ToByte(element.Element(ResourceStringDecoder.DecodeString(-743657334)).Value);
												(this.iw.ICActualImage.ImagePages[Convert.ToInt32(element.Element(ResourceStringDecoder.DecodeString(-743657140)).Value)].Tag as ICAnnotationObjects).AddObject(ellipse);
												break;
											}

										case AnnotationType.HideAnnotation:
											{
												ICHideAnnotation hide = (ICHideAnnotation)newAnnotation;
												hide.LineWidth = Convert.ToDouble(element.Element(ResourceStringDecoder.DecodeString(-743657393)).Value, oldCulture);
												hide.LineColor = Helper.GetColorFromHex(element.Element(ResourceStringDecoder.DecodeString(-743657377)).Value);
												hide.Fill = Convert.ToBoolean(element.Element(ResourceStringDecoder.DecodeString(-743657361)).Value);
												hide.FillColor = Helper.GetColorFromHex(element.Element(ResourceStringDecoder.DecodeString(-743657350)).Value);
												hide.FillTransparency = Convert.ToByte(element.Element(ResourceStringDecoder.DecodeString(-743657334)).Value);
												(this.iw.ICActualImage.ImagePages[Convert.ToInt32(element.Element(ResourceStringDecoder.DecodeString(-743657140)).Value)].Tag as ICAnnotationObjects).AddObject(hide);
												break;
											}

										case AnnotationType.HighlightAnnotation:
											{
												ICHighlightAnnotation highlight = (ICHighlightAnnotation)newAnnotation;
												highlight.LineWidth = Convert.ToDouble(element.Element(ResourceStringDecoder.DecodeString(-743657393)).Value, oldCulture);
												highlight.LineColor = Helper.GetColorFromHex(element.Element(ResourceStringDecoder.DecodeString(-743657377)).Value);
												highlight.Fill = Convert.ToBoolean(element.Element(ResourceStringDecoder.DecodeString(-743657361)).Value);
												highlight.FillColor = Helper.GetColorFromHex(element.Element(ResourceStringDecoder.DecodeString(-743657350)).Value);
												highlight.FillTransparency = Convert.ToByte(element.Element(ResourceStringDecoder.DecodeString(-743657334)).Value);
												(this.iw.ICActualImage.ImagePages[Convert.ToInt32(element.Element(ResourceStringDecoder.DecodeString(-743657140)).Value)].Tag as ICAnnotationObjects).AddObject(highlight);
												break;
											}

										case AnnotationType.ArrowAnnotation:
											{
												ICArrowAnnotation arrow = (ICArrowAnnotation)newAnnotation;
												arrow.LineWidth = Convert.ToDouble(element.Element(ResourceStringDecoder.DecodeString(-743657393)).Value, oldCulture);
												arrow.LineColor = Helper.GetColorFromHex(element.Element(ResourceStringDecoder.DecodeString(-743657377)).Value);
												arrow.Fill = Convert.ToBoolean(element.Element(ResourceStringDecoder.DecodeString(-743657361)).Value);
												arrow.FillColor = Helper.GetColorFromHex(element.Element(ResourceStringDecoder.DecodeString(-743657350)).Value);
												arrow.FillTransparency = Convert.ToByte(element.Element(ResourceStringDecoder.DecodeString(-743657334)).Value);
												(this.iw.ICActualImage.ImagePages[Convert.ToInt32(element.Element(ResourceStringDecoder.DecodeString(-743657140)).Value)].Tag as ICAnnotationObjects).AddObject(arrow);
												break;
											}

										case AnnotationType.LineAnnotation:
											{
												ICLineAnnotation line = (ICLineAnnotation)newAnnotation;
												line.LineWidth = Convert.ToDouble(element.Element(ResourceStringDecoder.DecodeString(-743657393)).Value, oldCulture);
												line.LineColor = Helper.GetColorFromHex(element.Element(ResourceStringDecoder.DecodeString(-743657377)).Value);
												line.Fill = Convert.ToBoolean(element.Element(ResourceStringDecoder.DecodeString(-743657361)).Value);
												line.FillColor = Helper.GetColorFromHex(element.Element(ResourceStringDecoder.DecodeString(-743657350)).Value);
												line.FillTransparency = Convert.ToByte(element.Element(ResourceStringDecoder.DecodeString(-743657334)).Value);
												(this.iw.ICActualImage.ImagePages[Convert.ToInt32(element.Element(ResourceStringDecoder.DecodeString(-743657140)).Value)].Tag as ICAnnotationObjects).AddObject(line);
												break;
											}

										case AnnotationType.OCRZoneAnnotation:
											{
												ICOCRZoneAnnotation ocrZone = (ICOCRZoneAnnotation)newAnnotation;
												ocrZone.LineWidth = Convert.ToDouble(element.Element(ResourceStringDecoder.DecodeString(-743657393)).Value, oldCulture);
												ocrZone.LineColor = Helper.GetColorFromHex(element.Element(ResourceStringDecoder.DecodeString(-743657377)).Value);
												ocrZone.Fill = Convert.ToBoolean(element.Element(ResourceStringDecoder.DecodeString(-743657361)).Value);
												ocrZone.FillColor = Helper.GetColorFromHex(element.Element(ResourceStringDecoder.DecodeString(-743657350)).Value);
												ocrZone.FillTransparency = Convert.ToByte(element.Element(ResourceStringDecoder.DecodeString(-743657334)).Value);
												// The zone elements are optional. Each one is
												// checked for presence, and a missing one leaves the
												// value the new object started with.
												if (element.Element(ResourceStringDecoder.DecodeString(-743657311)) != null)
												{
													ocrZone.ZoneID = Convert.ToInt32(element.Element(ResourceStringDecoder.DecodeString(-743657311)).Value);
												}
												if (element.Element(ResourceStringDecoder.DecodeString(-743657282)) != null)
												{
													ocrZone.AppendData = Convert.ToBoolean(element.Element(ResourceStringDecoder.DecodeString(-743657282)).Value);
												}
												if (element.Element(ResourceStringDecoder.DecodeString(-743657265)) != null)
												{
													// The OCR type and language are stored as integers
													// and cast back to their enums without a range
													// check.
													ocrZone.OCRType = (ICImageOCRType)Convert.ToInt32(element.Element(ResourceStringDecoder.DecodeString(-743657265)).Value);
												}
												if (element.Element(ResourceStringDecoder.DecodeString(-743657251)) != null)
												{
													ocrZone.OCRLanguage = (ICImageOCRLanguages)Convert.ToInt32(element.Element(ResourceStringDecoder.DecodeString(-743657251)).Value);
												}
												if (element.Element(ResourceStringDecoder.DecodeString(-743657233)) != null)
												{
													ocrZone.ApplyAnnotationOCRSettings = Convert.ToBoolean(element.Element(ResourceStringDecoder.DecodeString(-743657233)).Value);
												}
												(this.iw.ICActualImage.ImagePages[Convert.ToInt32(element.Element(ResourceStringDecoder.DecodeString(-743657140)).Value)].Tag as ICAnnotationObjects).AddObject(ocrZone);
												break;
											}

										case AnnotationType.BarcodeZoneAnnotation:
											{
												ICBarcodeZoneAnnotation barcodeZone = (ICBarcodeZoneAnnotation)newAnnotation;
												barcodeZone.LineWidth = Convert.ToDouble(element.Element(ResourceStringDecoder.DecodeString(-743657393)).Value, oldCulture);
												barcodeZone.LineColor = Helper.GetColorFromHex(element.Element(ResourceStringDecoder.DecodeString(-743657377)).Value);
												barcodeZone.Fill = Convert.ToBoolean(element.Element(ResourceStringDecoder.DecodeString(-743657361)).Value);
												barcodeZone.FillColor = Helper.GetColorFromHex(element.Element(ResourceStringDecoder.DecodeString(-743657350)).Value);
												barcodeZone.FillTransparency = Convert.ToByte(element.Element(ResourceStringDecoder.DecodeString(-743657334)).Value);
												if (element.Element(ResourceStringDecoder.DecodeString(-743657311)) != null)
												{
													barcodeZone.ZoneID = Convert.ToInt32(element.Element(ResourceStringDecoder.DecodeString(-743657311)).Value);
												}
												if (element.Element(ResourceStringDecoder.DecodeString(-743657282)) != null)
												{
													barcodeZone.AppendData = Convert.ToBoolean(element.Element(ResourceStringDecoder.DecodeString(-743657282)).Value);
												}
												// Barcode type and orientation are integers cast
												// back to their enums. Like the other zone fields,
												// they are read only when present.
												if (element.Element(ResourceStringDecoder.DecodeString(-743655680)) != null)
												{
													barcodeZone.BarcodeType = (ICImageBarcodeType)Convert.ToInt32(element.Element(ResourceStringDecoder.DecodeString(-743655680)).Value);
												}
												if (element.Element(ResourceStringDecoder.DecodeString(-743655662)) != null)
												{
													barcodeZone.BarcodeOrientation = (ICImageBarcodeOrientation)Convert.ToInt32(element.Element(ResourceStringDecoder.DecodeString(-743655662)).Value);
												}
												if (element.Element(ResourceStringDecoder.DecodeString(-743655621)) != null)
												{
													barcodeZone.StopOnFirstResult = Convert.ToBoolean(element.Element(ResourceStringDecoder.DecodeString(-743655621)).Value);
												}
												if (element.Element(ResourceStringDecoder.DecodeString(-743655613)) != null)
												{
													barcodeZone.ApplyAnnotationBarcodeSettings = Convert.ToBoolean(element.Element(ResourceStringDecoder.DecodeString(-743655613)).Value);
												}
												
												(this.iw.ICActualImage.ImagePages[Convert.ToInt32(element.Element(ResourceStringDecoder.DecodeString(-743657140)).Value)].Tag as ICAnnotationObjects).AddObject(barcodeZone);
												break;
											}

										case AnnotationType.ZoomToZoneAnnotation:
											{
												ICZoomToZoneAnnotation zoomToZone = (ICZoomToZoneAnnotation)newAnnotation;
												zoomToZone.LineWidth = Convert.ToDouble(element.Element(ResourceStringDecoder.DecodeString(-743657393)).Value, oldCulture);
												zoomToZone.LineColor = Helper.GetColorFromHex(element.Element(ResourceStringDecoder.DecodeString(-743657377)).Value);
												zoomToZone.Fill = Convert.ToBoolean(element.Element(ResourceStringDecoder.DecodeString(-743657361)).Value);
												zoomToZone.FillColor = Helper.GetColorFromHex(element.Element(ResourceStringDecoder.DecodeString(-743657350)).Value);
												zoomToZone.FillTransparency = Convert.ToByte(element.Element(ResourceStringDecoder.DecodeString(-743657334)).Value);
												// Zoom-to-zone has ZoneID as its only optional
												// element.
												if (element.Element(ResourceStringDecoder.DecodeString(-743657311)) != null)
												{
													zoomToZone.ZoneID = Convert.ToInt32(element.Element(ResourceStringDecoder.DecodeString(-743657311)).Value);
												}
												(this.iw.ICActualImage.ImagePages[Convert.ToInt32(element.Element(ResourceStringDecoder.DecodeString(-743657140)).Value)].Tag as ICAnnotationObjects).AddObject(zoomToZone);
												break;
											}

										case AnnotationType.EmbeddedImageAnnotation:
											{
												ICEmbeddedImageAnnotation embeddedImage = (ICEmbeddedImageAnnotation)newAnnotation;
												// The image element holds Base64 text. Invalid
												// Base64 throws a FormatException and stops the
												// load.
												embeddedImage.SetEmbeddedImage(Convert.FromBase64String(element.Element(ResourceStringDecoder.DecodeString(-743655560)).Value));
												(this.iw.ICActualImage.ImagePages[Convert.ToInt32(element.Element(ResourceStringDecoder.DecodeString(-743657140)).Value)].Tag as ICAnnotationObjects).AddObject(embeddedImage);
												break;
											}

										// A type without a case is not added to any page.
										default:
											break;
									}
								}
							}
						}
					}
				}
                // After all pages are filled, the selected page is redrawn and the viewer
                // refreshed once.
                this.RefreshPageAnnotations(this.iw.SelectedPage);
                this.iw.ImgEditRefresh(true);
            }
            catch (Exception ex)
            {
                // Errors from parsing or from any element end the load here. Annotations already
                // added are not removed.
                if (this.ErrorOccurred != null)
                {
					this.ErrorOccurred(this, ResourceStringDecoder.DecodeString(-743656547), ResourceStringDecoder.DecodeString(-743656755), ex.Message);
                }
            }
		}

		/// <summary>
		/// Saves the entire annotations definition as string.
		/// </summary>
		/// <param name="AnnotationsType">Annotation objects type to save.</param>
		public string SaveAnnotationsString(ImgAnnotations.ObjectsType AnnotationsType)
		{
            try
            {
                // Serialises through SaveAnnotationsStream and decodes the bytes as UTF-8. It
                // returns null when nothing passed the filter or on error.
                byte[] Annotations = this.SaveAnnotationsStream(AnnotationsType);
                if (Annotations != null)
                {
                    MemoryStream Stream = new MemoryStream(Annotations.Length);
                    using (Stream)
                    {
                        Stream.Write(Annotations, 0, Annotations.Length);
                        Stream.Position = 0;
                        // The reader decodes UTF-8 and skips a leading byte order mark if there is
                        // one, so the string starts at the XML text.
                        StreamReader Reader = new StreamReader(Stream, System.Text.Encoding.UTF8);
                        string Result = Reader.ReadToEnd();
                        return Result;
                    }
                }
            }
            catch (Exception ex)
            {
                if (this.ErrorOccurred != null)
                {
					this.ErrorOccurred(this, ResourceStringDecoder.DecodeString(-743656547), ResourceStringDecoder.DecodeString(-743655540), ex.Message);
                }
            }

            return null;
		}

		/// <summary>
		/// Saves the entire annotations definition as stream.
		/// </summary>
		/// <param name="AnnotationsType">Annotation objects type to save.</param>
		public byte[] SaveAnnotationsStream(ImgAnnotations.ObjectsType AnnotationsType)
		{
            try
            {
                //Verify if it is a registered and valid control
                if (!LicenseInstance.LicensePresent || !LicenseInstance.Products.Contains(ResourceStringDecoder.DecodeString(-743656749)))
                {
					RunTimeRegistrationDialog RuntimeLicense = new RunTimeRegistrationDialog(this);
                    RuntimeLicense.IsMethodCall = true;
                    RuntimeLicense.ShowDialog();
                }

				// The same fixed culture as the loader, so saved doubles parse back on any
				// machine.
				CultureInfo oldCulture = new CultureInfo(ResourceStringDecoder.DecodeString(-743656731));
				bool ContainsAnnotations = false;

				XDocument Xml = new XDocument();
				XElement AnnotationsContainer = new XElement(ResourceStringDecoder.DecodeString(-743656719));
				Xml.Add(AnnotationsContainer);

				// Walks every page's data list, not the wrappers, and writes one element per
				// annotation that passes the filter under a single container. A missing image
				// throws and is reported through ErrorOccurred.
				foreach (CyraNia.Imaging.ICImage.ICImagePage page in this.iw.ICActualImage.ImagePages)
				{
					CyraNia.Imaging.Annotations.ICAnnotationObjects Annotations = page.ImageAnnotations;
					if (Annotations != null)
					{
						if (Annotations.Count > 0)
						{
							// The page's PagePosition is written into the list's PageIndex before
							// use, so saved page numbers follow the page's position in the
							// document. This changes the data list itself.
							Annotations.PageIndex = page.PagePosition;
							XElement AnnotationElement, AnnotationElementItem = null;

							foreach (CyraNia.Imaging.Annotations.ICAnnotationObject annotation in Annotations.Items)
							{
								bool Add = true;
								// Filter: AnnotationZones keeps only OCR, barcode and zoom-to-zone
								// objects, Annotation keeps every other type, and All keeps
								// everything. Example: a page with one OCR zone and one ellipse
								// saves only the zone for AnnotationZones and only the ellipse for
								// Annotation.
								switch (AnnotationsType)
								{
									case ObjectsType.AnnotationZones:
										if ((annotation.AnnotationObjectType == CyraNia.Imaging.AnnotationType.OCRZoneAnnotation)
											|| (annotation.AnnotationObjectType == CyraNia.Imaging.AnnotationType.BarcodeZoneAnnotation)
											|| (annotation.AnnotationObjectType == CyraNia.Imaging.AnnotationType.ZoomToZoneAnnotation))
										{
											Add = true;
										}
										else
										{
											Add = false;
										}
										break;
									case ObjectsType.Annotation:
										if ((annotation.AnnotationObjectType != CyraNia.Imaging.AnnotationType.OCRZoneAnnotation)
											&& (annotation.AnnotationObjectType != CyraNia.Imaging.AnnotationType.BarcodeZoneAnnotation)
											&& (annotation.AnnotationObjectType != CyraNia.Imaging.AnnotationType.ZoomToZoneAnnotation))
										{
											Add = true;
										}
										else
										{
											Add = false;
										}
										break;
									case ObjectsType.All:
										Add = true;
										break;
								}
								if (Add)
								{
									// Set as soon as one annotation is kept. It decides whether
									// any bytes are produced at all.
									ContainsAnnotations = true;
									AnnotationElement = new XElement(ResourceStringDecoder.DecodeString(-743657197));
									AnnotationsContainer.Add(AnnotationElement);

									// Each kept annotation gets its page index and type first,
									// then the common layout values, in the element names the
									// loader reads. Doubles go through the fixed culture, and
									// XElement writes booleans in XML form as true or false.
									AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743657140), Annotations.PageIndex.ToString());
									AnnotationElement.Add(AnnotationElementItem);

									AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743657124), Convert.ToInt32(annotation.AnnotationObjectType).ToString());
									AnnotationElement.Add(AnnotationElementItem);

									AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743657119), annotation.AutoSize);
									AnnotationElement.Add(AnnotationElementItem);

									AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743657104), Convert.ToString(annotation.Height, oldCulture));
									AnnotationElement.Add(AnnotationElementItem);

									AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743657075), annotation.ID);
									AnnotationElement.Add(AnnotationElementItem);

									AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743657082), annotation.IsProtected);
									AnnotationElement.Add(AnnotationElementItem);

									AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743656660), Convert.ToString(annotation.Rotation, oldCulture));
									AnnotationElement.Add(AnnotationElementItem);

									AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743657048), annotation.IsVisible);
									AnnotationElement.Add(AnnotationElementItem);

									AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743657032), Convert.ToString(annotation.Width, oldCulture));
									AnnotationElement.Add(AnnotationElementItem);

									AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743657036), Convert.ToString(annotation.X, oldCulture));
									AnnotationElement.Add(AnnotationElementItem);

									AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743657012), Convert.ToString(annotation.Y, oldCulture));
									AnnotationElement.Add(AnnotationElementItem);

									// The type-specific elements follow. Text writes text, colour,
									// font and shape values. Stamps write text, colour, angle and
									// font.
									switch (annotation.AnnotationObjectType)
									{
										case CyraNia.Imaging.AnnotationType.TextAnnotation:
											CyraNia.Imaging.Annotations.Objects.ICTextAnnotation text = (CyraNia.Imaging.Annotations.Objects.ICTextAnnotation)annotation;

											AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743657020), text.Text);
											AnnotationElement.Add(AnnotationElementItem);

											AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743656993), text.TextColor.ToHex());
											AnnotationElement.Add(AnnotationElementItem);

											AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743656977), text.TextFont.FontFamily);
											AnnotationElement.Add(AnnotationElementItem);

											AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743656976), Convert.ToString(text.TextFont.FontSize, oldCulture));
											AnnotationElement.Add(AnnotationElementItem);

											AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743657457), text.TextFont.IsBold);
											AnnotationElement.Add(AnnotationElementItem);

											AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743657444), text.TextFont.IsItalic);
											AnnotationElement.Add(AnnotationElementItem);

											AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743657429), text.TextFont.IsStrikeout);
											AnnotationElement.Add(AnnotationElementItem);

											AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743657411), text.TextFont.IsUnderline);
											AnnotationElement.Add(AnnotationElementItem);

											//Shape
											AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743657393), Convert.ToString(text.LineWidth, oldCulture));
											AnnotationElement.Add(AnnotationElementItem);

											AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743657377), text.LineColor.ToHex());
											AnnotationElement.Add(AnnotationElementItem);

											AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743657361), text.Fill);
											AnnotationElement.Add(AnnotationElementItem);

											AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743657350), text.FillColor.ToHex());
											AnnotationElement.Add(AnnotationElementItem);

											AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743657334), text.FillTransparency);
											AnnotationElement.Add(AnnotationElementItem);
											break;
										case CyraNia.Imaging.AnnotationType.StampAnnotation:
											CyraNia.Imaging.Annotations.Objects.ICStampAnnotation stamp = (CyraNia.Imaging.Annotations.Objects.ICStampAnnotation)annotation;

											AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743657020), stamp.Text);
											AnnotationElement.Add(AnnotationElementItem);

											AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743656993), stamp.TextColor.ToHex());
											AnnotationElement.Add(AnnotationElementItem);

											AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743657327), Convert.ToString(stamp.TextAngle, oldCulture));
											AnnotationElement.Add(AnnotationElementItem);

											AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743656977), stamp.TextFont.FontFamily);
											AnnotationElement.Add(AnnotationElementItem);

											AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743656976), Convert.ToString(stamp.TextFont.FontSize, oldCulture));
											AnnotationElement.Add(AnnotationElementItem);

											AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743657457), stamp.TextFont.IsBold);
											AnnotationElement.Add(AnnotationElementItem);

											AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743657444), stamp.TextFont.IsItalic);
											AnnotationElement.Add(AnnotationElementItem);

											AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743657429), stamp.TextFont.IsStrikeout);
											AnnotationElement.Add(AnnotationElementItem);

											AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743657411), stamp.TextFont.IsUnderline);
											AnnotationElement.Add(AnnotationElementItem);
											break;
										case CyraNia.Imaging.AnnotationType.EllipseAnnotation:
										case CyraNia.Imaging.AnnotationType.HideAnnotation:
										case CyraNia.Imaging.AnnotationType.HighlightAnnotation:
											// Ellipse, hide and highlight share the
											// ICShapeAnnotation fields, which the loader reads
											// back for those types.
											CyraNia.Imaging.Annotations.Objects.ICShapeAnnotation shape = (CyraNia.Imaging.Annotations.Objects.ICShapeAnnotation)annotation;

											AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743657393), Convert.ToString(shape.LineWidth, oldCulture));
											AnnotationElement.Add(AnnotationElementItem);

											AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743657377), shape.LineColor.ToHex());
											AnnotationElement.Add(AnnotationElementItem);

											AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743657361), shape.Fill);
											AnnotationElement.Add(AnnotationElementItem);

											AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743657350), shape.FillColor.ToHex());
											AnnotationElement.Add(AnnotationElementItem);

											AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743657334), shape.FillTransparency);
											AnnotationElement.Add(AnnotationElementItem);
											break;
										// OCR zones write the shape fields, ZoneID, AppendData,
										// the OCR type and language as integers, and the settings
										// flag.
										case CyraNia.Imaging.AnnotationType.OCRZoneAnnotation:
											CyraNia.Imaging.Annotations.Objects.ICOCRZoneAnnotation ocrZone = (CyraNia.Imaging.Annotations.Objects.ICOCRZoneAnnotation)annotation;

											//Shape
											AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743657393), Convert.ToString(ocrZone.LineWidth, oldCulture));
											AnnotationElement.Add(AnnotationElementItem);

											AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743657377), ocrZone.LineColor.ToHex());
											AnnotationElement.Add(AnnotationElementItem);

											AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743657361), ocrZone.Fill);
											AnnotationElement.Add(AnnotationElementItem);

											AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743657350), ocrZone.FillColor.ToHex());
											AnnotationElement.Add(AnnotationElementItem);

											AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743657334), ocrZone.FillTransparency);
											AnnotationElement.Add(AnnotationElementItem);

											AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743657311), ocrZone.ZoneID);
											AnnotationElement.Add(AnnotationElementItem);

											AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743657282), ocrZone.AppendData);
											AnnotationElement.Add(AnnotationElementItem);

											AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743657265), Convert.ToInt32(ocrZone.OCRType).ToString());
											AnnotationElement.Add(AnnotationElementItem);

											AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743657251), Convert.ToInt32(ocrZone.OCRLanguage).ToString());
											AnnotationElement.Add(AnnotationElementItem);

											// Convert.ToBoolean(..).ToString() writes True or
											// False; Convert.ToBoolean on load accepts either
											// case.
											AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743657233), Convert.ToBoolean(ocrZone.ApplyAnnotationOCRSettings).ToString());
											AnnotationElement.Add(AnnotationElementItem);
											break;
										// Barcode zones write the shape fields, ZoneID,
										// AppendData, type and orientation as integers, and the
										// two flags. The loader reads these by name, so their
										// order does not matter.
										case CyraNia.Imaging.AnnotationType.BarcodeZoneAnnotation:
											CyraNia.Imaging.Annotations.Objects.ICBarcodeZoneAnnotation barcodeZone = (CyraNia.Imaging.Annotations.Objects.ICBarcodeZoneAnnotation)annotation;

											//Shape
											AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743657393), Convert.ToString(barcodeZone.LineWidth, oldCulture));
											AnnotationElement.Add(AnnotationElementItem);

											AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743657377), barcodeZone.LineColor.ToHex());
											AnnotationElement.Add(AnnotationElementItem);

											AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743657361), barcodeZone.Fill);
											AnnotationElement.Add(AnnotationElementItem);

											AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743657350), barcodeZone.FillColor.ToHex());
											AnnotationElement.Add(AnnotationElementItem);

											AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743657334), barcodeZone.FillTransparency);
											AnnotationElement.Add(AnnotationElementItem);

											AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743657311), barcodeZone.ZoneID);
											AnnotationElement.Add(AnnotationElementItem);

											AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743657282), barcodeZone.AppendData);
											AnnotationElement.Add(AnnotationElementItem);

											AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743655680), Convert.ToInt32(barcodeZone.BarcodeType).ToString());
											AnnotationElement.Add(AnnotationElementItem);

											AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743655662), Convert.ToInt32(barcodeZone.BarcodeOrientation).ToString());
											AnnotationElement.Add(AnnotationElementItem);

											AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743655613), Convert.ToBoolean(barcodeZone.ApplyAnnotationBarcodeSettings).ToString());
											AnnotationElement.Add(AnnotationElementItem);

											AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743655621), Convert.ToBoolean(barcodeZone.StopOnFirstResult).ToString());
											AnnotationElement.Add(AnnotationElementItem);
											break;
										// Zoom-to-zone writes the shape fields and ZoneID only.
										case CyraNia.Imaging.AnnotationType.ZoomToZoneAnnotation:
											CyraNia.Imaging.Annotations.Objects.ICZoomToZoneAnnotation zoomToZone = (CyraNia.Imaging.Annotations.Objects.ICZoomToZoneAnnotation)annotation;

											//Shape
											AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743657393), Convert.ToString(zoomToZone.LineWidth, oldCulture));
											AnnotationElement.Add(AnnotationElementItem);

											AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743657377), zoomToZone.LineColor.ToHex());
											AnnotationElement.Add(AnnotationElementItem);

											AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743657361), zoomToZone.Fill);
											AnnotationElement.Add(AnnotationElementItem);

											AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743657350), zoomToZone.FillColor.ToHex());
											AnnotationElement.Add(AnnotationElementItem);

											AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743657334), zoomToZone.FillTransparency);
											AnnotationElement.Add(AnnotationElementItem);

											AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743657311), zoomToZone.ZoneID);
											AnnotationElement.Add(AnnotationElementItem);
											break;
										case CyraNia.Imaging.AnnotationType.EmbeddedImageAnnotation:
											CyraNia.Imaging.Annotations.Objects.ICEmbeddedImageAnnotation embeddedImage = (CyraNia.Imaging.Annotations.Objects.ICEmbeddedImageAnnotation)annotation;

											// The embedded image bytes are written as Base64 text
											// and decoded with Convert.FromBase64String on load.
											AnnotationElementItem = new XElement(ResourceStringDecoder.DecodeString(-743655560), Convert.ToBase64String(embeddedImage.EmbeddedImage));
											AnnotationElement.Add(AnnotationElementItem);
											break;
									}
								}
							}
						}
					}
				}
				// When no annotation passed the filter, no bytes are produced, ICImageAnnotations
				// keeps its previous value and null is returned.
				if (ContainsAnnotations)
				{
					using (MemoryStream XmlStream = new MemoryStream()) //Stream to save xml.
					{
						XmlWriterSettings XmlSettings = new XmlWriterSettings();
						XmlSettings.Encoding = System.Text.Encoding.UTF8;
						// The XML is UTF-8, indented and without an XML declaration.
						XmlSettings.OmitXmlDeclaration = true;
						// CloseOutput closes XmlStream when the writer is disposed.
						// MemoryStream.ToArray still returns the written bytes after close, so
						// reading them after the writer's using block works.
						XmlSettings.CloseOutput = true;
						XmlSettings.Indent = true;

						XmlWriter Writer = XmlWriter.Create(XmlStream, XmlSettings);
						using (Writer)
						{
							Xml.WriteTo(Writer);
						}
						// The bytes are kept in ICImageAnnotations so the parameterless
						// LoadAnnotations can read them back later.
						this.icImageAnnotations = XmlStream.ToArray();
						return this.icImageAnnotations;
					}
				}
            }
            catch (Exception ex)
            {
                // Any failure while building or writing the XML is reported here, and the method
                // returns null.
                if (this.ErrorOccurred != null)
                {
					this.ErrorOccurred(this, ResourceStringDecoder.DecodeString(-743656547), ResourceStringDecoder.DecodeString(-743655512), ex.Message);
                }
            }

            return null;
		}
		#endregion
	}
}
