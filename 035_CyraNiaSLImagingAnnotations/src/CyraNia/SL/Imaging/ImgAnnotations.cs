/*
 * Layers editable annotations over the pages shown by an ImgEdit component. It listens to that
 * component's mouse, selection, page and image events and keeps, for each page, a cache of UI
 * annotation objects beside the page's core annotation collection. It reports what happens through
 * its own events. IsValidAnnotation creates a page's cache when it is first needed,
 * BuildAnnotationsCache fills the caches when an image loads, and ReLoadAnnotations reconciles
 * them on repaint. A dirty cache is committed when the user leaves its page. Creating by mouse
 * runs EnableAnnotationType, then SelectionStarted, SelectionChanged and SelectionFinished, and
 * annotations round-trip through an XML AnnotationSet written and read with the same "de" culture.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using CyraNia.Environment;
using CyraNia.SL.Utilities;
using CyraNia.Imaging;
using static CyraNia.Imaging.ICImage;
using CyraNia.SL.Imaging.Annotations;
using CyraNia.SL.Imaging.Annotations.Objects;
using CoreAnnotations = CyraNia.Imaging.Annotations;
using CoreObjects = CyraNia.Imaging.Annotations.Objects;
using SharedAnnotations = CyraNia.Shared.ImgAnnotations;
using AnnotationType = CyraNia.SL.Imaging.Annotations.AnnotationType;
using ICImageOCRType = CyraNia.SL.Imaging.Annotations.ICImageOCRType;
using ICImageOCRLanguages = CyraNia.SL.Imaging.Annotations.ICImageOCRLanguages;
using ICImageBarcodeType = CyraNia.SL.Imaging.Annotations.ICImageBarcodeType;
using ICImageBarcodeOrientation = CyraNia.SL.Imaging.Annotations.ICImageBarcodeOrientation;

namespace CyraNia.SL.Imaging
{
	/// <summary>
	/// Has no visual content of its own at run time and works through the ImgEdit component, which
	/// must be assigned before most members are used, because IsValidAnnotation and the methods
	/// built on it dereference that component without a null check. Most public methods catch their
	/// exceptions and pass only the message to ErrorOccurred, so callers see no exception.
	/// </summary>
	public class ImgAnnotations : Control, IDisposable
	{
		#region privates

		/// <summary>
		/// Template root; OnApplyTemplate refuses to continue without it.
		/// </summary>
		private Grid m_LayoutRoot;
		private Image m_PageImage;
		/// <summary>
		/// The viewer all annotation work goes through; the ImgEditComponent setter assigns it and
		/// hooks its events, and Dispose unhooks them and clears it.
		/// </summary>
		private ImgEdit m_ImgEditComponent;
		/// <summary>
		/// Annotation type armed for the next drag; SelectionStarted consumes it and resets it to
		/// None so one drag creates exactly one annotation.
		/// </summary>
		private AnnotationType m_AddAnnotationType = AnnotationType.None;
		/// <summary>
		/// Last annotation reported as selected or added; ChangeAnnotationPreview reshapes it
		/// during drags, and SelectionFinished reads it when a drag ends.
		/// </summary>
		private ICAnnotationObject m_SelectedAnnotationObject;
		/// <summary>
		/// Optional template object supplied by the host; a Create helper uses it instead of
		/// default properties when its type matches the armed type.
		/// </summary>
		private ICAnnotationObject m_AddAnnotationPreview;
		/// <summary>
		/// XML bytes produced by the last SaveAnnotationsStream that wrote something, or assigned
		/// by the host; the parameterless LoadAnnotations reads them and ImageClosed clears them.
		/// </summary>
		private Byte[] m_ImageAnnotations;
		/// <summary>
		/// Which group of annotations InvalidateAnnotations draws; before the first image load it
		/// holds the first enum value, All, and ClearMemberVariables resets it to All on every
		/// load.
		/// </summary>
		private ObjectsType m_NewDrawAnnotationsType;
		/// <summary>
		/// Page whose cache PageRepainted last drew; when the page changes, this page's dirty cache
		/// is committed before the index moves on.
		/// </summary>
		private Int32 m_CurrentPageIndex;
		/// <summary>
		/// Set by the Add methods only when an AnnotationAdded handler exists; SelectionFinished
		/// turns it into one page-changed call and clears it.
		/// </summary>
		private Boolean m_FireAnnotationChangeEvent;

		// selected annotation event
		private SelectedAnnotationEventHandler m_SelectedAnnotationEvent;

		// double click annotation event
		private AnnotationDoubleClickEventHandler m_AnnotationDoubleClickEvent;

		// annotation added event
		private AnnotationAddedEventHandler m_AnnotationAddedEvent;

		// property changed event
		private AnnotationChangedEventHandler m_AnnotationChangedEvent;

		// layout changed event
		private AnnotationLayoutChangedEventHandler m_AnnotationLayoutChangedEvent;

		// remove annotation event
		private AnnotationDeletedEventHandler m_AnnotationDeletedEvent;

		// error event
		private ErrorOccurredEventHandler m_ErrorOccurredEvent;

		#endregion

		#region control events

		/// <summary>
		/// Forces left-to-right layout and, outside the designer, collapses the control;
		/// annotations are drawn on the ImgEdit canvas passed to InvalidateAnnotations, not inside
		/// this control.
		/// </summary>
		protected void ImgAnnotations_Loaded(Object sender, RoutedEventArgs e)
		{
			this.FlowDirection = FlowDirection.LeftToRight;
			if (!Helper.IsInDesignMode)
			{
				this.Visibility = Visibility.Collapsed;
			}
		}

		#endregion

		#region overrides

		/// <summary>
		/// Looks up the template parts after the base template has been applied. LayoutRoot is
		/// mandatory, while m_PageImage is optional and only receives an embedded icon.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			this.m_LayoutRoot = GetTemplateChild("LayoutRoot") as Grid;
			// A missing root throws here, at template time, instead of failing later during
			// drawing.
			if (null == this.m_LayoutRoot) { throw new Exception("Please re-install the CyraNia control."); }
			this.m_PageImage = GetTemplateChild("m_PageImage") as Image;
			if (null != m_PageImage) { m_PageImage.Source = Helper.GetResourceImage("m_PageImage", "CyraNia.Resources.Images.bar_nav_buttons_annotation_add.png"); }
		}

		#endregion

		#region event functions

		/// <summary>
		/// Forwards a cache's selection to subscribers and only then records it, so handlers still
		/// see the previous object through SelectedAnnotationObject while they run.
		/// </summary>
		private void RaiseSelectedAnnotationEvent(ICAnnotationObject AnnotationObject)
		{
			if (null != m_SelectedAnnotationEvent)
			{
				m_SelectedAnnotationEvent(this, AnnotationObject);
			}
			m_SelectedAnnotationObject = AnnotationObject;
		}

		/// <summary>
		/// Relays a double click from a page cache unchanged; it keeps no state.
		/// </summary>
		private void RaiseAnnotationDoubleClickEvent(ICAnnotationObject AnnotationObject)
		{
			if (null != m_AnnotationDoubleClickEvent)
			{
				m_AnnotationDoubleClickEvent(this, AnnotationObject);
			}
		}

		/// <summary>
		/// Relays a cache's layout change to AnnotationLayoutChanged, passing the annotation itself
		/// as sender together with its new position and size.
		/// </summary>
		private void RaiseAnnotationChangedEvent(ICAnnotationObject AnnotationObject, Point AnnotationPosition, ICSize AnnotationSize)
		{
			if (null != m_AnnotationLayoutChangedEvent)
			{
				m_AnnotationLayoutChangedEvent(AnnotationObject, AnnotationPosition, AnnotationSize);
			}
		}

		/// <summary>
		/// Runs when a cache reports a loaded annotation and acts only if that annotation is dirty.
		/// It then tells the image that the selected page changed, clears the selected page cache's
		/// dirty flag so the change is reported once, and raises AnnotationChanged.
		/// </summary>
		private void RaiseAnnotationPropertyLoadedEvent(ICAnnotationObject AnnotationObject)
		{
			// The checks short-circuit in order: IsValidAnnotation also guarantees the selected
			// page has a cache, and a null or unchanged annotation ends the method without any
			// notification.
			if ((IsValidAnnotation() == true) && (null != AnnotationObject) && (AnnotationObject.IsDirty == true))
			{
				m_ImgEditComponent.ICActualImage.FireSLPageChangedEvent(m_ImgEditComponent.SelectedPage);
				// The flag is cleared on the selected page's cache, which the IsValidAnnotation
				// call above guaranteed to exist.
				GetAnnotations(m_ImgEditComponent.SelectedPage).IsDirty = false;

				if (m_AnnotationChangedEvent != null)
				{
					// The page index comes from the annotation's own parent collection, not from
					// SelectedPage.
					m_AnnotationChangedEvent(AnnotationObject, AnnotationObject.Parent.PageIndex);
				}
			}
		}

		#endregion

		#region imgeditcomponent events

		// important: this event is always raise before all the imgedit control events
		private void m_ImgEditComponent_MouseLeftButtonDown(Object sender, MouseButtonEventArgs e)
		{
			// Runs before ImgEdit handles the press. It suspends the selected page cache's
			// annotation events and reorders them, and RedrawAnnotations and the Add methods
			// resume them later with SuspendAnnotationEvents(false).
			if (IsValidAnnotation() == true)
			{
				// Any exception while preparing the cache is swallowed here and is not reported
				// through ErrorOccurred.
				try
				{
					// The as-cast yields null for a missing cache or one of another type, and the
					// step is then skipped.
					ICAnnotationObjects annotationObjects = m_ImgEditComponent.ICActualImage.ImagePages[m_ImgEditComponent.SelectedPage].ImageAnnotationsCache as ICAnnotationObjects;
					if (null != annotationObjects)
					{
						annotationObjects.SuspendAnnotationEvents(true);
						annotationObjects.ReorderAnnotationEvents();
					}
				}
				catch { }
			}
		}

		/// <summary>
		/// Runs after ImgEdit repaints. It first commits the page that was shown before, then
		/// reconciles and redraws the page now selected. m_CurrentPageIndex is read before it is
		/// overwritten, which is how the commit reaches the old page.
		/// </summary>
		private void m_ImgEditComponent_PageRepainted(Object sender)
		{
			// IsValidAnnotation(Int32) returns false for an index outside 0 to Count-1, and
			// otherwise guarantees that the page has a cache, so previousAnnotations is not null
			// here.
			if (true == IsValidAnnotation(m_CurrentPageIndex))
			{
				ICAnnotationObjects previousAnnotations = m_ImgEditComponent.ICActualImage.ImagePages[m_CurrentPageIndex].ImageAnnotationsCache as ICAnnotationObjects;
				if (true == previousAnnotations.IsDirty)
				{
					previousAnnotations.CommitChanges();
					// A null annotation tells AnnotationChanged subscribers that a whole page was
					// committed rather than one object.
					if (m_AnnotationChangedEvent != null)
						m_AnnotationChangedEvent(null, m_CurrentPageIndex);
				}
			}

			// The selected page is handled even when it equals the page just committed, so a
			// repaint of the same page still reconciles and redraws it.
			if (true == IsValidAnnotation(m_ImgEditComponent.SelectedPage))
			{
				// ReLoadAnnotations refreshes cache items from the core collection and drops those
				// the core no longer holds, before the preview is removed or anything is drawn.
				ReLoadAnnotations(m_ImgEditComponent.SelectedPage);
				(m_ImgEditComponent.ICActualImage.ImagePages[m_ImgEditComponent.SelectedPage].ImageAnnotationsCache as ICAnnotationObjects).RemoveAnnotationPreview(m_ImgEditComponent.ImageEditCanvas);
				// Recorded here so the next repaint or navigation commits this page.
				m_CurrentPageIndex = m_ImgEditComponent.SelectedPage;
				// RefreshAnnotations draws through RedrawAnnotations, which also resumes the
				// cache's annotation events.
				RefreshAnnotations(m_ImgEditComponent.SelectedPage);
			}
		}

		/// <summary>
		/// Runs when ImgEdit moves to another page. It only commits the page being left and
		/// notifies listeners, and it leaves m_CurrentPageIndex for PageRepainted to update.
		/// </summary>
		private void m_ImgEditComponent_PageNavigated(Object sender, int e)
		{
			if (true == IsValidAnnotation(m_CurrentPageIndex))
			{
				ICAnnotationObjects previousAnnotations = m_ImgEditComponent.ICActualImage.ImagePages[m_CurrentPageIndex].ImageAnnotationsCache as ICAnnotationObjects;
				if (true == previousAnnotations.IsDirty)
				{
					previousAnnotations.CommitChanges();
					// The notification and the dirty-flag reset use SelectedPage, while
					// CommitChanges used m_CurrentPageIndex; the two differ whenever PageRepainted
					// has not yet run for the new page.
					m_ImgEditComponent.ICActualImage.FireSLPageChangedEvent(m_ImgEditComponent.SelectedPage);
					GetAnnotations(m_ImgEditComponent.SelectedPage).IsDirty = false;

					// As in PageRepainted, AnnotationChanged carries a null object and the index
					// of the committed page.
					if (m_AnnotationChangedEvent != null)
						m_AnnotationChangedEvent(null, m_CurrentPageIndex);
				}
			}
		}

		/// <summary>
		/// Turns the start of a drag into a new annotation when EnableAnnotationType has armed a
		/// type. Each branch hands the drag start, plus the size where the type uses one, to a
		/// Create helper, then disarms the type so later drags select instead of create.
		/// </summary>
		private void m_ImgEditComponent_SelectionStarted(Object sender, SelectionEventArgs e)
		{
			// Only annotation selection mode creates objects; in any other mode an armed type
			// stays pending.
			if (m_ImgEditComponent.EnableSelectionType == ImgEdit.ICSelectionType.AnnotationSelect)
			{
				// A value with no case, such as None, leaves both the armed type and the selection
				// mode unchanged.
				switch (m_AddAnnotationType)
				{
					// A stamp needs only a point and sizes itself, so ImgEdit goes straight back
					// to dynamic selection and later SelectionChanged events leave it alone.
					case AnnotationType.StampAnnotation:
						// add the stamp annotation
						CreateStampAnnotation(e.StartSelectionLocation);

						m_AddAnnotationType = AnnotationType.None;
						m_ImgEditComponent.EnableSelectionType = ImgEdit.ICSelectionType.Dynamic;
						break;

					// The remaining types keep AnnotationSelect until SelectionFinished, so each
					// SelectionChanged keeps reshaping the annotation just added, which the Add
					// method has made the selected object.
					case AnnotationType.TextAnnotation:
						// add the note annotation
						CreateNoteAnnotation(e.StartSelectionLocation, e.SelectionSize);

						m_AddAnnotationType = AnnotationType.None;
						break;

					// Zone types created here are the ones GetAnnotation can later find by ZoneID.
					case AnnotationType.OCRZoneAnnotation:
						// add the ocr zone annotation
						CreateOCRZoneAnnotation(e.StartSelectionLocation, e.SelectionSize);

						m_AddAnnotationType = AnnotationType.None;
						break;

					case AnnotationType.BarcodeZoneAnnotation:
						// add the barcode zone annotation
						CreateBarcodeZoneAnnotation(e.StartSelectionLocation, e.SelectionSize);

						m_AddAnnotationType = AnnotationType.None;
						break;

					case AnnotationType.ZoomToZoneAnnotation:
						// add the zoom to zone annotation
						CreateZoomToZoneAnnotation(e.StartSelectionLocation, e.SelectionSize);

						m_AddAnnotationType = AnnotationType.None;
						break;

					case AnnotationType.HighlightAnnotation:
						// add the highlight annotation
						CreateHighlightAnnotation(e.StartSelectionLocation, e.SelectionSize);

						m_AddAnnotationType = AnnotationType.None;
						break;

					// A new hide annotation is drawn black; see CreateHideAnnotation for its
					// defaults.
					case AnnotationType.HideAnnotation:
						// add the hide annotation
						CreateHideAnnotation(e.StartSelectionLocation, e.SelectionSize);

						m_AddAnnotationType = AnnotationType.None;
						break;

					case AnnotationType.EllipseAnnotation:
						// add the ellipse annotation
						CreateEllipseAnnotation(e.StartSelectionLocation, e.SelectionSize);

						m_AddAnnotationType = AnnotationType.None;
						break;

					// Lines and arrows are reshaped during the drag by their own end-point rule in
					// ChangeAnnotationPreview, not by the rectangle rule.
					case AnnotationType.LineAnnotation:
						// add the line annotation
						CreateLineAnnotation(e.StartSelectionLocation, e.SelectionSize);

						m_AddAnnotationType = AnnotationType.None;
						break;

					case AnnotationType.ArrowAnnotation:
						// add the arrow annotation
						CreateArrowAnnotation(e.StartSelectionLocation, e.SelectionSize);

						m_AddAnnotationType = AnnotationType.None;
						break;

					// The embedded image starts with a bundled picture unless a matching preview
					// object was supplied.
					case AnnotationType.EmbeddedImageAnnotation:
						// add the embedded image annotation
						CreateEmbeddedImageAnnotation(e.StartSelectionLocation, e.SelectionSize);

						m_AddAnnotationType = AnnotationType.None;
						break;
				}
			}
		}

		/// <summary>
		/// While an annotation is being created, each drag update reshapes the selected annotation;
		/// in other modes ImgEdit's own selection handling is left alone.
		/// </summary>
		private void m_ImgEditComponent_SelectionChanged(Object sender, SelectionEventArgs e)
		{
			if (m_ImgEditComponent.EnableSelectionType == ImgEdit.ICSelectionType.AnnotationSelect)
			{
				// The event arguments carry the current drag start, end and size, which
				// ChangeAnnotationPreview compares with the selected object.
				ChangeAnnotationPreview(e);
			}
		}

		/// <summary>
		/// Ends a drag. A selected text annotation becomes editable, a pending add notification
		/// becomes one page-changed call, and a creation drag returns ImgEdit to dynamic selection.
		/// </summary>
		private void m_ImgEditComponent_SelectionFinished(Object sender, SelectionEventArgs e)
		{
			// This part runs after every drag, not only after creation drags, whenever an
			// annotation is selected.
			if (null != m_SelectedAnnotationObject)
			{
				AnnotationType annotationObjectType = m_SelectedAnnotationObject.AnnotationObjectType;
				if (annotationObjectType == AnnotationType.TextAnnotation)
				{
					// if I have selected the note object
					(m_SelectedAnnotationObject as ICTextAnnotation).EnableTextEdit();
				}

				// The flag limits the page-changed call to one per added annotation, and only when
				// AnnotationAdded had a subscriber at the time of adding.
				if (true == m_FireAnnotationChangeEvent)
				{
					m_FireAnnotationChangeEvent = false;
					m_ImgEditComponent.ICActualImage.FireSLPageChangedEvent(m_ImgEditComponent.SelectedPage);
				}
			}

			// Stamps were already switched back in SelectionStarted; every other creation drag
			// switches back here.
			if (m_ImgEditComponent.EnableSelectionType == ImgEdit.ICSelectionType.AnnotationSelect)
			{
				m_ImgEditComponent.EnableSelectionType = ImgEdit.ICSelectionType.Dynamic;
			}
		}

		/// <summary>
		/// Drops the references that belong to the closed image; the remaining per-image state is
		/// reset by ClearMemberVariables on the next load.
		/// </summary>
		private void m_ImgEditComponent_ImageClosed(Object sender)
		{
			m_SelectedAnnotationObject = null;
			m_AddAnnotationPreview = null;
			m_ImageAnnotations = null;
		}

		#endregion

		#region ImgEdit events

		/// <summary>
		/// Occurs every time an annotation is selected.
		/// </summary>
		[Category("ImgAnnotations"), Description("Occurs every time an annotation is selected.")]
		public event SelectedAnnotationEventHandler SelectedAnnotation
		{
			// Subscribes without a lock. Delegate.Combine builds a new invocation list from the
			// value last read, and CompareExchange stores it only if the field still holds that
			// value. If another thread changed the field in between, the loop retries with the
			// newer list, so no subscription is lost.
			add
			{
				SelectedAnnotationEventHandler handler_new = m_SelectedAnnotationEvent;
				SelectedAnnotationEventHandler handler_original;

				do
				{
					// After each pass handler_new holds what CompareExchange found in the field,
					// and equality with handler_original means the swap took place.
					handler_original = handler_new;
					SelectedAnnotationEventHandler handler_combined = (SelectedAnnotationEventHandler)Delegate.Combine(handler_original, value);
					handler_new = Interlocked.CompareExchange<SelectedAnnotationEventHandler>(ref m_SelectedAnnotationEvent, handler_combined, handler_original);
				}
				while (handler_new != handler_original);
			}
			// Unsubscribes with the same compare-and-swap retry loop. Removing a handler that was
			// never added leaves the list unchanged, and the swap still succeeds on the first
			// pass.
			remove
			{
				SelectedAnnotationEventHandler handler_new = m_SelectedAnnotationEvent;
				SelectedAnnotationEventHandler handler_original;

				do
				{
					handler_original = handler_new;
					SelectedAnnotationEventHandler handler_removed = (SelectedAnnotationEventHandler)Delegate.Remove(handler_original, value);
					handler_new = Interlocked.CompareExchange<SelectedAnnotationEventHandler>(ref m_SelectedAnnotationEvent, handler_removed, handler_original);
				}
				while (handler_new != handler_original);
			}
		}

		/// <summary>
		/// Occurs every time an annotation is double clicked.
		/// </summary>
		[Category("ImgAnnotations"), Description("Occurs every time an annotation is double clicked.")]
		public event AnnotationDoubleClickEventHandler AnnotationDoubleClick
		{
			// Same lock-free combine loop, for the handlers RaiseAnnotationDoubleClickEvent calls.
			add
			{
				AnnotationDoubleClickEventHandler handler_new = m_AnnotationDoubleClickEvent;
				AnnotationDoubleClickEventHandler handler_original;

				do
				{
					handler_original = handler_new;
					AnnotationDoubleClickEventHandler handler_combined = (AnnotationDoubleClickEventHandler)Delegate.Combine(handler_original, value);
					handler_new = Interlocked.CompareExchange<AnnotationDoubleClickEventHandler>(ref m_AnnotationDoubleClickEvent, handler_combined, handler_original);
				}
				while (handler_new != handler_original);
			}
			// Same lock-free removal loop as for SelectedAnnotation.
			remove
			{
				AnnotationDoubleClickEventHandler handler_new = m_AnnotationDoubleClickEvent;
				AnnotationDoubleClickEventHandler handler_original;

				do
				{
					handler_original = handler_new;
					AnnotationDoubleClickEventHandler handler_removed = (AnnotationDoubleClickEventHandler)Delegate.Remove(handler_original, value);
					handler_new = Interlocked.CompareExchange<AnnotationDoubleClickEventHandler>(ref m_AnnotationDoubleClickEvent, handler_removed, handler_original);
				}
				while (handler_new != handler_original);
			}
		}

		/// <summary>
		/// Occurs when an annotation is added to the document.
		/// </summary>
		[Category("ImgAnnotations"), Description("Occurs when an annotation is added to the document.")]
		public event AnnotationAddedEventHandler AnnotationAdded
		{
			// Whether this list is empty matters: the Add methods set m_FireAnnotationChangeEvent
			// only when it has subscribers, so SelectionFinished sends its page-changed call only
			// then.
			add
			{
				AnnotationAddedEventHandler handler_new = m_AnnotationAddedEvent;
				AnnotationAddedEventHandler handler_original;

				do
				{
					handler_original = handler_new;
					AnnotationAddedEventHandler handler_combined = (AnnotationAddedEventHandler)Delegate.Combine(handler_original, value);
					handler_new = Interlocked.CompareExchange<AnnotationAddedEventHandler>(ref m_AnnotationAddedEvent, handler_combined, handler_original);
				}
				while (handler_new != handler_original);
			}
			// Lock-free removal; removing the last handler also stops the deferred page-changed
			// call for later additions.
			remove
			{
				AnnotationAddedEventHandler handler_new = m_AnnotationAddedEvent;
				AnnotationAddedEventHandler handler_original;

				do
				{
					handler_original = handler_new;
					AnnotationAddedEventHandler handler_removed = (AnnotationAddedEventHandler)Delegate.Remove(handler_original, value);
					handler_new = Interlocked.CompareExchange<AnnotationAddedEventHandler>(ref m_AnnotationAddedEvent, handler_removed, handler_original);
				}
				while (handler_new != handler_original);
			}
		}

		/// <summary>
		/// Occurs when the properties of one annotation object are changed.
		/// </summary>
		[Category("ImgAnnotations"), Description("Occurs when the properties of one annotation object are changed.")]
		public event AnnotationChangedEventHandler AnnotationChanged
		{
			// AnnotationChanged is raised with a null object after a page commit, and with the
			// annotation after a dirty annotation reports it was loaded.
			add
			{
				AnnotationChangedEventHandler handler_new = m_AnnotationChangedEvent;
				AnnotationChangedEventHandler handler_original;

				do
				{
					handler_original = handler_new;
					AnnotationChangedEventHandler handler_combined = (AnnotationChangedEventHandler)Delegate.Combine(handler_original, value);
					handler_new = Interlocked.CompareExchange<AnnotationChangedEventHandler>(ref m_AnnotationChangedEvent, handler_combined, handler_original);
				}
				while (handler_new != handler_original);
			}
			// Lock-free removal using Delegate.Remove, retried until the field was not changed
			// concurrently.
			remove
			{
				AnnotationChangedEventHandler handler_new = m_AnnotationChangedEvent;
				AnnotationChangedEventHandler handler_original;

				do
				{
					handler_original = handler_new;
					AnnotationChangedEventHandler handler_removed = (AnnotationChangedEventHandler)Delegate.Remove(handler_original, value);
					handler_new = Interlocked.CompareExchange<AnnotationChangedEventHandler>(ref m_AnnotationChangedEvent, handler_removed, handler_original);
				}
				while (handler_new != handler_original);
			}
		}

		/// <summary>
		/// Occurs when an annotation position and size is changed.
		/// </summary>
		[Category("ImgAnnotations"), Description("Occurs when an annotation position and size is changed.")]
		public event AnnotationLayoutChangedEventHandler AnnotationLayoutChanged
		{
			// Subscribers get the annotation itself as sender, not this control, because
			// RaiseAnnotationChangedEvent passes it that way.
			add
			{
				AnnotationLayoutChangedEventHandler handler_new = m_AnnotationLayoutChangedEvent;
				AnnotationLayoutChangedEventHandler handler_original;

				do
				{
					handler_original = handler_new;
					AnnotationLayoutChangedEventHandler handler_combined = (AnnotationLayoutChangedEventHandler)Delegate.Combine(handler_original, value);
					handler_new = Interlocked.CompareExchange<AnnotationLayoutChangedEventHandler>(ref m_AnnotationLayoutChangedEvent, handler_combined, handler_original);
				}
				while (handler_new != handler_original);
			}
			// Same lock-free removal pattern.
			remove
			{
				AnnotationLayoutChangedEventHandler handler_new = m_AnnotationLayoutChangedEvent;
				AnnotationLayoutChangedEventHandler handler_original;

				do
				{
					handler_original = handler_new;
					AnnotationLayoutChangedEventHandler handler_removed = (AnnotationLayoutChangedEventHandler)Delegate.Remove(handler_original, value);
					handler_new = Interlocked.CompareExchange<AnnotationLayoutChangedEventHandler>(ref m_AnnotationLayoutChangedEvent, handler_removed, handler_original);
				}
				while (handler_new != handler_original);
			}
		}

		/// <summary>
		/// Occurs when an annotation is deleted from the document.
		/// </summary>
		[Category("ImgAnnotations"), Description("Occurs when an annotation is delete from the document.")]
		public event AnnotationDeletedEventHandler AnnotationDeleted
		{
			// Only RemoveAnnotation raises this event, with this control as sender and no
			// annotation; the ClearAnnotations methods do not raise it.
			add
			{
				AnnotationDeletedEventHandler handler_new = m_AnnotationDeletedEvent;
				AnnotationDeletedEventHandler handler_original;

				do
				{
					handler_original = handler_new;
					AnnotationDeletedEventHandler handler_combined = (AnnotationDeletedEventHandler)Delegate.Combine(handler_original, value);
					handler_new = Interlocked.CompareExchange<AnnotationDeletedEventHandler>(ref m_AnnotationDeletedEvent, handler_combined, handler_original);
				}
				while (handler_new != handler_original);
			}
			// Same lock-free removal pattern.
			remove
			{
				AnnotationDeletedEventHandler handler_new = m_AnnotationDeletedEvent;
				AnnotationDeletedEventHandler handler_original;

				do
				{
					handler_original = handler_new;
					AnnotationDeletedEventHandler handler_removed = (AnnotationDeletedEventHandler)Delegate.Remove(handler_original, value);
					handler_new = Interlocked.CompareExchange<AnnotationDeletedEventHandler>(ref m_AnnotationDeletedEvent, handler_removed, handler_original);
				}
				while (handler_new != handler_original);
			}
		}

		/// <summary>
		/// Occurs every time one error is raised.
		/// </summary>
		[Category("ImgAnnotations"), Description("Occurs every time one error is raised.")]
		public event ErrorOccurredEventHandler ErrorOccurred
		{
			// ErrorOccurred receives this control, a fixed control name, the method name and the
			// exception message; when it has no subscriber, caught exceptions are dropped
			// silently.
			add
			{
				ErrorOccurredEventHandler handler_new = m_ErrorOccurredEvent;
				ErrorOccurredEventHandler handler_original;

				do
				{
					handler_original = handler_new;
					ErrorOccurredEventHandler handler_combined = (ErrorOccurredEventHandler)Delegate.Combine(handler_original, value);
					handler_new = Interlocked.CompareExchange<ErrorOccurredEventHandler>(ref m_ErrorOccurredEvent, handler_combined, handler_original);
				}
				while (handler_new != handler_original);
			}
			// Same lock-free removal pattern; after the last handler goes, errors are no longer
			// visible at all.
			remove
			{
				ErrorOccurredEventHandler handler_new = m_ErrorOccurredEvent;
				ErrorOccurredEventHandler handler_original;

				do
				{
					handler_original = handler_new;
					ErrorOccurredEventHandler handler_removed = (ErrorOccurredEventHandler)Delegate.Remove(handler_original, value);
					handler_new = Interlocked.CompareExchange<ErrorOccurredEventHandler>(ref m_ErrorOccurredEvent, handler_removed, handler_original);
				}
				while (handler_new != handler_original);
			}
		}

		#endregion

		#region public properties

		/// <summary>
		/// Gets or sets the ImgEdit container component.
		/// </summary>
		[Category("ImgAnnotations"), Description("Gets or sets the ImgEdit container component.")]
		public ImgEdit ImgEditComponent
		{
			get { return m_ImgEditComponent; }
			// Assigning a component also hooks its events; assigning null throws inside
			// SubscribeImgEditEvents, because that method dereferences the component.
			set
			{
				m_ImgEditComponent = value;
				SubscribeImgEditEvents();
			}
		}

		/// <summary>
		/// Enables the creation of annotation types by selection.
		/// </summary>
		[Category("ImgAnnotations"), Description("Enables the creation of annotation types by selection.")]
		public AnnotationType EnableAnnotationType
		{
			get { return this.m_AddAnnotationType; }
			// Any type other than None switches ImgEdit to annotation selection so the next drag
			// creates that type.
			set
			{
				this.m_AddAnnotationType = value;

				if (value != AnnotationType.None)
				{
					// Without a component only the type is stored, and assigning a component later
					// does not switch its selection mode.
					if (m_ImgEditComponent != null)
					{
						m_ImgEditComponent.EnableSelectionType = ImgEdit.ICSelectionType.AnnotationSelect;
					}
				}
				else
				{
					// None returns ImgEdit to dynamic selection, which also cancels a type armed
					// before any drag happened.
					if (m_ImgEditComponent != null)
					{
						m_ImgEditComponent.EnableSelectionType = ImgEdit.ICSelectionType.Dynamic;
					}
				}
			}
		}

		/// <summary>
		/// Gets the selected annotation object.
		/// </summary>
		[Category("ImgAnnotations"), Description("Gets the selected annotation object.")]
		public ICAnnotationObject SelectedAnnotationObject
		{
			get { return this.m_SelectedAnnotationObject; }
		}

		/// <summary>
		/// Gets or sets the annotation object before an enable annotation type.
		/// </summary>
		[Category("ImgAnnotations"), Description("Gets or sets the annotation object before an enable annotation type.")]
		public ICAnnotationObject AddAnnotationPreview
		{
			// Read by the Create helpers whenever the armed type matches this object's type; they
			// take its position and size from the drag.
			get { return this.m_AddAnnotationPreview; }
			set { this.m_AddAnnotationPreview = value; }
		}

		/// <summary>
		/// Gets or sets the actual image annotations definition byte array.
		/// </summary>
		[Category("ImgAnnotations"), Description("Gets or sets the actual image annotations definition byte array.")]
		public Byte[] ICImageAnnotations
		{
			// SaveAnnotationsStream replaces this with its output whenever it writes at least one
			// annotation.
			get { return this.m_ImageAnnotations; }
			set { this.m_ImageAnnotations = value; }
		}

		/// <summary>
		/// Gets or sets the draw of annotation zones.
		/// </summary>
		[Category("ImgAnnotations"), Description("Gets or sets the draw of annotation zones.")]
		public ObjectsType DrawAnnotationsType
		{
			// The value is cast by number to the cache's DrawAnnotationsType in every
			// InvalidateAnnotations call, so the member order of the two enums has to match.
			get { return this.m_NewDrawAnnotationsType; }
			set { this.m_NewDrawAnnotationsType = value; }
		}

		#endregion

		#region private functions

		/// <summary>
		/// Checks that an image with pages is loaded and, as a side effect, makes sure the selected
		/// page has a core annotation collection and a UI cache wired to this control's handlers.
		/// Nearly every other method calls it first, so whenever it returns true the selected
		/// page's cache exists.
		/// </summary>
		private Boolean IsValidAnnotation()
		{
			// check if there is a valid image loaded
			if (m_ImgEditComponent.ICActualImage == null) { return false; }
			// An image with zero pages is rejected before SelectedPage is used as a list index.
			if (m_ImgEditComponent.ICActualImage.ImagePages.Count == 0) { return false; }

			// A page loaded without annotations gets an empty core collection, so the cache below
			// always has one to pass to CloneTo.
			if (m_ImgEditComponent.ICActualImage.ImagePages[m_ImgEditComponent.SelectedPage].ImageAnnotations == null)
			{
				// create the actual image annotations object
				m_ImgEditComponent.ICActualImage.ImagePages[m_ImgEditComponent.SelectedPage].ImageAnnotations = new CoreAnnotations.ICAnnotationObjects();
			}

			if (m_ImgEditComponent.ICActualImage.ImagePages[m_ImgEditComponent.SelectedPage].ImageAnnotationsCache == null)
			{
				// A fresh cache subscribes to the four cache events this control relays, is passed
				// the page's core collection through CloneTo, and records its page index for later
				// notifications.
				ICAnnotationObjects newAnnotationObjects = new ICAnnotationObjects();
				newAnnotationObjects.SelectedAnnotation += new ICAnnotationObjects.SelectedAnnotationEventHandler(RaiseSelectedAnnotationEvent);
				newAnnotationObjects.AnnotationDoubleClick += new ICAnnotationObjects.AnnotationDoubleClickEventHandler(RaiseAnnotationDoubleClickEvent);
				newAnnotationObjects.AnnotationLayoutChanged += new ICAnnotationObjects.AnnotationLayoutChangedEventHandler(RaiseAnnotationChangedEvent);
				newAnnotationObjects.AnnotationLoaded += new ICAnnotationObjects.AnnotationLoadedEventHandler(RaiseAnnotationPropertyLoadedEvent);
				newAnnotationObjects.CloneTo(m_ImgEditComponent.ICActualImage.ImagePages[m_ImgEditComponent.SelectedPage].ImageAnnotations);
				newAnnotationObjects.PageIndex = m_ImgEditComponent.SelectedPage;
				// Stored on the page so later calls reuse this cache instead of building another
				// one and subscribing again.
				m_ImgEditComponent.ICActualImage.ImagePages[m_ImgEditComponent.SelectedPage].ImageAnnotationsCache = newAnnotationObjects;
			}

			return true;
		}

		/// <summary>
		/// Same lazy creation for an arbitrary page. It validates the selected page first, so both
		/// that page and PageIndex have caches when it returns true; for example, with three pages,
		/// indexes 0 to 2 pass and -1 or 3 return false.
		/// </summary>
		private Boolean IsValidAnnotation(Int32 PageIndex)
		{
			if (false == IsValidAnnotation()) { return false; }
			if (PageIndex < 0) { return false; }
			if (PageIndex >= m_ImgEditComponent.ICActualImage.ImagePages.Count) { return false; }

			if (m_ImgEditComponent.ICActualImage.ImagePages[PageIndex].ImageAnnotations == null)
			{
				// create the actual image annotations object
				m_ImgEditComponent.ICActualImage.ImagePages[PageIndex].ImageAnnotations = new CoreAnnotations.ICAnnotationObjects();
			}

			// This cache relays selection, double click and loaded events to this control.
			if (m_ImgEditComponent.ICActualImage.ImagePages[PageIndex].ImageAnnotationsCache == null)
			{
				ICAnnotationObjects newAnnotationObjects = new ICAnnotationObjects();
				newAnnotationObjects.SelectedAnnotation += new ICAnnotationObjects.SelectedAnnotationEventHandler(RaiseSelectedAnnotationEvent);
				newAnnotationObjects.AnnotationDoubleClick += new ICAnnotationObjects.AnnotationDoubleClickEventHandler(RaiseAnnotationDoubleClickEvent);
				newAnnotationObjects.AnnotationLoaded += new ICAnnotationObjects.AnnotationLoadedEventHandler(RaiseAnnotationPropertyLoadedEvent);
				newAnnotationObjects.CloneTo(m_ImgEditComponent.ICActualImage.ImagePages[PageIndex].ImageAnnotations);
				newAnnotationObjects.PageIndex = PageIndex;
				m_ImgEditComponent.ICActualImage.ImagePages[PageIndex].ImageAnnotationsCache = newAnnotationObjects;
			}

			return true;
		}

		/// <summary>
		/// Returns per-image state to its defaults and keeps the component and event subscribers;
		/// ImageLoadedEvent calls it before building caches so nothing from the previous image
		/// carries over.
		/// </summary>
		private void ClearMemberVariables()
		{
			m_SelectedAnnotationObject = null;
			m_AddAnnotationPreview = null;
			m_ImageAnnotations = null;
			m_NewDrawAnnotationsType = ObjectsType.All;
			m_CurrentPageIndex = 0;
			m_FireAnnotationChangeEvent = false;
			m_AddAnnotationType = AnnotationType.None;
		}

		/// <summary>
		/// Brings a page's cache in line with the page's core collection. Cache items whose UID the
		/// core still holds are refreshed with CloneFrom, and the positions of the rest are
		/// collected. The loop only records positions, because removing from Items while the
		/// foreach enumerates it would break the enumeration.
		/// </summary>
		private void ReLoadAnnotations(Int32 PageIndex)
		{
			ICAnnotationObjects cachePageAnnotations = m_ImgEditComponent.ICActualImage.ImagePages[PageIndex].ImageAnnotationsCache as ICAnnotationObjects;
			List<Int32> deletedIndex = new List<int>();

			if (null != cachePageAnnotations)
			{
				Int32 annotationIndex = 0;
				foreach (ICAnnotationObject tmpAnnotation in cachePageAnnotations.Items)
				{
					// if the annotation still exist in the actual image
					CoreAnnotations.ICAnnotationObject refAnnotation = m_ImgEditComponent.ICActualImage.ImagePages[PageIndex].ImageAnnotations.Contains(tmpAnnotation.UID);
					if (null != refAnnotation)
					{
						tmpAnnotation.CloneFrom(refAnnotation);
					}
					else
					{
						// Positions are collected in ascending order, which RemoveAnnotations
						// relies on when it walks the list backwards.
						deletedIndex.Add(annotationIndex);
					}

					annotationIndex++;
				}

				// The stale entries leave the cache only: the core collection no longer holds them, so
				// removing them there by index would take out other annotations.
				RemoveAnnotations(deletedIndex, cachePageAnnotations);
				// Once the stale entries are gone, the cache is passed to CloneTo with the page's
				// core collection again, as when the cache was first created.
				cachePageAnnotations.CloneTo(m_ImgEditComponent.ICActualImage.ImagePages[PageIndex].ImageAnnotations);
			}
		}

		/// <summary>
		/// Builds the UI caches for a freshly loaded image. For each page whose core collection has
		/// items it creates a cache wired to this control, converts each core annotation into the
		/// matching UI type with CloneFrom, and finally redraws the selected page.
		/// </summary>
		private void BuildAnnotationsCache()
		{
			// A selection from the previous image cannot apply to the new pages.
			m_SelectedAnnotationObject = null;

			if (IsValidAnnotation() == true)
			{
				foreach (ICImagePage bitmapPage in m_ImgEditComponent.ICActualImage.ImagePages)
				{
					// Pages without a core collection are skipped, and pages with an empty one
					// keep whatever cache they already had, such as the one IsValidAnnotation just
					// created for the selected page.
					if (bitmapPage.ImageAnnotations == null) { continue; }
					if (bitmapPage.ImageAnnotations.Count > 0)
					{
						ICAnnotationObjects actualAnnotations = new ICAnnotationObjects();
						actualAnnotations.SelectedAnnotation += new ICAnnotationObjects.SelectedAnnotationEventHandler(RaiseSelectedAnnotationEvent);
						actualAnnotations.AnnotationDoubleClick += new ICAnnotationObjects.AnnotationDoubleClickEventHandler(RaiseAnnotationDoubleClickEvent);
						actualAnnotations.AnnotationLoaded += new ICAnnotationObjects.AnnotationLoadedEventHandler(RaiseAnnotationPropertyLoadedEvent);

						// The cache is attached to the page before it is filled and replaces any
						// cache created earlier for that page.
						bitmapPage.ImageAnnotationsCache = actualAnnotations;
						foreach (CoreAnnotations.ICAnnotationObject annotation in bitmapPage.ImageAnnotations.Items)
						{
							ICAnnotationObject newAnnotation = null;
							// The core type value is read through the shared enum; a value with no
							// case here is skipped and does not appear in the cache.
							switch ((SharedAnnotations.AnnotationType)annotation.AnnotationObjectType)
							{
								case SharedAnnotations.AnnotationType.BarcodeZoneAnnotation:
									newAnnotation = new ICBarcodeZoneAnnotation();
									newAnnotation.CloneFrom(annotation);
									actualAnnotations.Add(newAnnotation);
									break;

								case SharedAnnotations.AnnotationType.EllipseAnnotation:
									newAnnotation = new ICEllipseAnnotation();
									newAnnotation.CloneFrom(annotation);
									actualAnnotations.Add(newAnnotation);
									break;

								case SharedAnnotations.AnnotationType.EmbeddedImageAnnotation:
									newAnnotation = new ICEmbeddedImageAnnotation();
									newAnnotation.CloneFrom(annotation);
									actualAnnotations.Add(newAnnotation);
									break;

								case SharedAnnotations.AnnotationType.HideAnnotation:
									newAnnotation = new ICHideAnnotation();
									newAnnotation.CloneFrom(annotation);
									actualAnnotations.Add(newAnnotation);
									break;

								case SharedAnnotations.AnnotationType.HighlightAnnotation:
									newAnnotation = new ICHighlightAnnotation();
									newAnnotation.CloneFrom(annotation);
									actualAnnotations.Add(newAnnotation);
									break;

								case SharedAnnotations.AnnotationType.LineAnnotation:
									newAnnotation = new ICLineAnnotation();
									newAnnotation.CloneFrom(annotation);
									actualAnnotations.Add(newAnnotation);
									break;

								case SharedAnnotations.AnnotationType.ArrowAnnotation:
									newAnnotation = new ICArrowAnnotation();
									newAnnotation.CloneFrom(annotation);
									actualAnnotations.Add(newAnnotation);
									break;

								case SharedAnnotations.AnnotationType.OCRZoneAnnotation:
									newAnnotation = new ICOCRZoneAnnotation();
									newAnnotation.CloneFrom(annotation);
									actualAnnotations.Add(newAnnotation);
									break;

								case SharedAnnotations.AnnotationType.StampAnnotation:
									newAnnotation = new ICStampAnnotation();
									newAnnotation.CloneFrom(annotation);
									actualAnnotations.Add(newAnnotation);
									break;

								case SharedAnnotations.AnnotationType.TextAnnotation:
									newAnnotation = new ICTextAnnotation();
									newAnnotation.CloneFrom(annotation);
									actualAnnotations.Add(newAnnotation);
									break;

								case SharedAnnotations.AnnotationType.ZoomToZoneAnnotation:
									newAnnotation = new ICZoomToZoneAnnotation();
									newAnnotation.CloneFrom(annotation);
									actualAnnotations.Add(newAnnotation);
									break;
							}
						}

						// to avoid original values be altered
						actualAnnotations.CloneTo(bitmapPage.ImageAnnotations);
					}
				}

				// Only the selected page is drawn now; other pages are drawn when PageRepainted
				// shows them.
				RedrawAnnotations();
			}
		}

		/// <summary>
		/// Hooks every ImgEdit event this control reacts to. Each handler is removed before it is
		/// added, so assigning the same component twice does not register it twice; removal with a
		/// new delegate works because delegates for the same method on the same object compare
		/// equal. The removals act on the newly assigned component.
		/// </summary>
		private void SubscribeImgEditEvents()
		{
			m_ImgEditComponent.MouseLeftButtonDown -= new MouseButtonEventHandler(m_ImgEditComponent_MouseLeftButtonDown);
			this.m_ImgEditComponent.ImageLoaded -= new ImgEdit.ImageLoadedEventHandler(ImageLoadedEvent);
			m_ImgEditComponent.MouseLeftButtonDown -= new MouseButtonEventHandler(m_ImgEditComponent_MouseLeftButtonDown);
			m_ImgEditComponent.PageRepainted -= new ImgEdit.PageRepaintedEventHandler(m_ImgEditComponent_PageRepainted);
			m_ImgEditComponent.PageNavigated -= new ImgEdit.PageNavigatedEventHandler(m_ImgEditComponent_PageNavigated);
			m_ImgEditComponent.SelectionStarted -= new ImgEdit.SelectionStartedEventHandler(m_ImgEditComponent_SelectionStarted);
			m_ImgEditComponent.SelectionChanged -= new ImgEdit.SelectionEventHandler(m_ImgEditComponent_SelectionChanged);
			m_ImgEditComponent.SelectionFinished -= new ImgEdit.SelectionFinishedEventHandler(m_ImgEditComponent_SelectionFinished);
			m_ImgEditComponent.ImageClosed -= new ImgEdit.ImageClosedEventHandler(m_ImgEditComponent_ImageClosed);

			// ImageLoaded builds the caches, MouseLeftButtonDown suspends cache events,
			// PageRepainted and PageNavigated commit pages, the three selection events drive
			// creation, and ImageClosed drops references.
			m_ImgEditComponent.ImageLoaded += new ImgEdit.ImageLoadedEventHandler(ImageLoadedEvent);
			m_ImgEditComponent.MouseLeftButtonDown += new MouseButtonEventHandler(m_ImgEditComponent_MouseLeftButtonDown);
			m_ImgEditComponent.PageRepainted += new ImgEdit.PageRepaintedEventHandler(m_ImgEditComponent_PageRepainted);
			m_ImgEditComponent.PageNavigated += new ImgEdit.PageNavigatedEventHandler(m_ImgEditComponent_PageNavigated);
			m_ImgEditComponent.SelectionStarted += new ImgEdit.SelectionStartedEventHandler(m_ImgEditComponent_SelectionStarted);
			m_ImgEditComponent.SelectionChanged += new ImgEdit.SelectionEventHandler(m_ImgEditComponent_SelectionChanged);
			m_ImgEditComponent.SelectionFinished += new ImgEdit.SelectionFinishedEventHandler(m_ImgEditComponent_SelectionFinished);
			m_ImgEditComponent.ImageClosed += new ImgEdit.ImageClosedEventHandler(m_ImgEditComponent_ImageClosed);
		}

		/// <summary>
		/// Makes sure PageIndex has a cache and then redraws; RedrawAnnotations without an argument
		/// draws the selected page, and the callers pass SelectedPage.
		/// </summary>
		private void RefreshAnnotations(Int32 PageIndex)
		{
			if (IsValidAnnotation(PageIndex) == true)
			{
				RedrawAnnotations();
			}
		}

		/// <summary>
		/// Applies the current drag to the selected annotation and raises PropertyChanged once,
		/// only if some value really changed. Lines and arrows keep X and Y and get a signed width
		/// and height toward the drag point, stamps are left alone, and every other type takes the
		/// drag rectangle as its bounds.
		/// </summary>
		private void ChangeAnnotationPreview(SelectionEventArgs e)
		{
			// add the changes to the selected annotation
			if (m_SelectedAnnotationObject != null)
			{
				Boolean modified = false;
				switch (m_SelectedAnnotationObject.AnnotationObjectType)
				{
					case AnnotationType.ArrowAnnotation:
					case AnnotationType.LineAnnotation:
						// The width is measured from the fixed start point and can be negative
						// when the drag goes left: with X at 100 and the drag end at 60, toWidth
						// is -40.
						Double toWidth = e.EndSelectionLocation.X - m_SelectedAnnotationObject.X;
						// When the selection start differs from X after both are truncated to
						// whole units, so that 100.7 and 100 count as equal, the start rather than
						// the end is the far point: X 100 with a start of 300 gives a width of
						// 200.
						if ((Int32)e.StartSelectionLocation.X != (Int32)m_SelectedAnnotationObject.X)
						{
							toWidth = e.StartSelectionLocation.X - m_SelectedAnnotationObject.X;
						}

						Double toHeight = e.EndSelectionLocation.Y - m_SelectedAnnotationObject.Y;
						// The same rule gives the vertical extent, measured from Y.
						if ((Int32)e.StartSelectionLocation.Y != (Int32)m_SelectedAnnotationObject.Y)
						{
							toHeight = e.StartSelectionLocation.Y - m_SelectedAnnotationObject.Y;
						}

						// Values are written only when they differ, so an update that changes
						// nothing raises no PropertyChanged.
						if (m_SelectedAnnotationObject.Width != toWidth)
						{
							m_SelectedAnnotationObject.Width = toWidth;
							modified = true;
						}
						if (m_SelectedAnnotationObject.Height != toHeight)
						{
							m_SelectedAnnotationObject.Height = toHeight;
							modified = true;
						}
						break;

					// Stamps size themselves through AutoSize, so a drag does not reshape them.
					case AnnotationType.StampAnnotation:
						break;

					// Box-shaped types copy the drag rectangle directly: a start of 40,50 with a
					// size of 120 by 80 gives X 40, Y 50, Width 120 and Height 80.
					default:
						if (m_SelectedAnnotationObject.X != e.StartSelectionLocation.X)
						{
							m_SelectedAnnotationObject.X = e.StartSelectionLocation.X;
							modified = true;
						}
						if (m_SelectedAnnotationObject.Y != e.StartSelectionLocation.Y)
						{
							m_SelectedAnnotationObject.Y = e.StartSelectionLocation.Y;
							modified = true;
						}
						if (m_SelectedAnnotationObject.Width != e.SelectionSize.Width)
						{
							m_SelectedAnnotationObject.Width = e.SelectionSize.Width;
							modified = true;
						}
						if (m_SelectedAnnotationObject.Height != e.SelectionSize.Height)
						{
							m_SelectedAnnotationObject.Height = e.SelectionSize.Height;
							modified = true;
						}
						break;
				}

				if (true == modified)
				{
					// One notification covers all four values, however many changed.
					m_SelectedAnnotationObject.RaisePropertyChanged();
				}
			}
		}

		/// <summary>
		/// Resets per-image state and then rebuilds caches for the new image; the order matters
		/// because BuildAnnotationsCache draws with the draw type that ClearMemberVariables has
		/// just reset to All.
		/// </summary>
		private void ImageLoadedEvent(Object sender)
		{
			ClearMemberVariables();
			BuildAnnotationsCache();
		}

		#endregion

		#region public functions

		#region add annotations

		/// <summary>
		/// Adds an ICNoteAnnotation object to the image container.
		/// </summary>
		/// <param name="textAnnotation">The ICNoteAnnotation object that is going to be added.</param>
		public void AddNote(ICTextAnnotation textAnnotation)
		{
			ICAnnotationObjects actualAnnotations = null;
			// Adds to the selected page's cache only; IsValidAnnotation guarantees that cache
			// exists, so the as-cast result is used without a null check.
			try
			{
				if (IsValidAnnotation() == true)
				{
					actualAnnotations = m_ImgEditComponent.ICActualImage.ImagePages[m_ImgEditComponent.SelectedPage].ImageAnnotationsCache as ICAnnotationObjects;
					// Resumes the cache's annotation events, which MouseLeftButtonDown suspends at
					// the start of every press.
					actualAnnotations.SuspendAnnotationEvents(false);

					// set the annotation to be visible
					textAnnotation.IsVisible = true;
					// Recorded before the Add so that a drag still running after SelectionStarted
					// reshapes this object through ChangeAnnotationPreview.
					m_SelectedAnnotationObject = textAnnotation;

					// add the annotation
					actualAnnotations.Add(textAnnotation);

					// if the page is selected then draw it on the canvas
					actualAnnotations.InvalidateAnnotations(m_ImgEditComponent.ImageEditCanvas, m_ImgEditComponent.GetImageZoom, (ICAnnotationObjects.DrawAnnotationsType)Convert.ToInt32(this.m_NewDrawAnnotationsType));

					// fire the annotation added event
					if (m_AnnotationAddedEvent != null)
					{
						// The last cache item is passed as the added object, and the flag makes
						// SelectionFinished send one page-changed call when the drag ends.
						m_AnnotationAddedEvent(this, actualAnnotations.Items[actualAnnotations.Count - 1]);
						m_FireAnnotationChangeEvent = true;
					}

					// fire the selected annotation event
					if (m_SelectedAnnotationEvent != null)
					{
						// The selection handlers are called directly, because
						// m_SelectedAnnotationObject was already set above.
						m_SelectedAnnotationEvent(this, textAnnotation);
					}
				}
			}
			catch (Exception ex)
			{
				// A null argument fails at IsVisible and lands here; without an ErrorOccurred
				// subscriber the caller cannot see the failure.
				if (m_ErrorOccurredEvent != null)
					m_ErrorOccurredEvent(this, "ImgAnnotations", "AddNote", ex.Message);
			}
		}

		/// <summary>
		/// Adds an ICStampAnnotation object to the image container.
		/// </summary>
		/// <param name="stampAnnotation">The ICStampAnnotation object that is going to be added.</param>
		public void AddStamp(ICStampAnnotation stampAnnotation)
		{
			ICAnnotationObjects actualAnnotations = null;
			// Same sequence as AddNote; a stamp created by a drag is not reshaped afterwards,
			// because CreateStampAnnotation's caller has already returned ImgEdit to dynamic
			// selection.
			try
			{
				if (IsValidAnnotation() == true)
				{
					actualAnnotations = m_ImgEditComponent.ICActualImage.ImagePages[m_ImgEditComponent.SelectedPage].ImageAnnotationsCache as ICAnnotationObjects;
					actualAnnotations.SuspendAnnotationEvents(false);

					// set the annotation to be visible
					stampAnnotation.IsVisible = true;
					// Still recorded as selected, so SelectionFinished and later lookups see the
					// stamp.
					m_SelectedAnnotationObject = stampAnnotation;

					// add the annotation
					actualAnnotations.Add(stampAnnotation);

					// if the page is selected then draw it on the canvas
					actualAnnotations.InvalidateAnnotations(m_ImgEditComponent.ImageEditCanvas, m_ImgEditComponent.GetImageZoom, (ICAnnotationObjects.DrawAnnotationsType)Convert.ToInt32(this.m_NewDrawAnnotationsType));

					// fire the annotation added event
					if (m_AnnotationAddedEvent != null)
					{
						// The added event reports the cache's last item, and the flag defers one
						// page-changed call to SelectionFinished.
						m_AnnotationAddedEvent(this, actualAnnotations.Items[actualAnnotations.Count - 1]);
						m_FireAnnotationChangeEvent = true;
					}

					// fire the selected annotation event
					if (m_SelectedAnnotationEvent != null)
					{
						m_SelectedAnnotationEvent(this, stampAnnotation);
					}
				}
			}
			catch (Exception ex)
			{
				// Reported under the method name AddStamp, so subscribers can tell which add
				// failed.
				if (m_ErrorOccurredEvent != null)
					m_ErrorOccurredEvent(this, "ImgAnnotations", "AddStamp", ex.Message);
			}
		}

		/// <summary>
		/// Adds an ICOCRZoneAnnotation object to the image container.
		/// </summary>
		/// <param name="ocrZoneAnnotation">The ICOCRZoneAnnotation object that is going to be added.</param>
		public void AddOCRZone(ICOCRZoneAnnotation ocrZoneAnnotation)
		{
			ICAnnotationObjects actualAnnotations = null;
			// Same sequence as AddNote; OCR zones added here are what GetAnnotation finds by
			// ZoneID and what the AnnotationZones save filter keeps.
			try
			{
				if (IsValidAnnotation() == true)
				{
					actualAnnotations = m_ImgEditComponent.ICActualImage.ImagePages[m_ImgEditComponent.SelectedPage].ImageAnnotationsCache as ICAnnotationObjects;
					actualAnnotations.SuspendAnnotationEvents(false);

					// set the annotation to be visible
					ocrZoneAnnotation.IsVisible = true;
					// Selected before the Add, so the ongoing creation drag resizes the zone.
					m_SelectedAnnotationObject = ocrZoneAnnotation;

					// add the annotation
					actualAnnotations.Add(ocrZoneAnnotation);

					// if the page is selected then draw it on the canvas
					actualAnnotations.InvalidateAnnotations(m_ImgEditComponent.ImageEditCanvas, m_ImgEditComponent.GetImageZoom, (ICAnnotationObjects.DrawAnnotationsType)Convert.ToInt32(this.m_NewDrawAnnotationsType));

					// fire the annotation added event
					if (m_AnnotationAddedEvent != null)
					{
						// The added event reports the cache's last item, and the flag defers one
						// page-changed call to SelectionFinished.
						m_AnnotationAddedEvent(this, actualAnnotations.Items[actualAnnotations.Count - 1]);
						m_FireAnnotationChangeEvent = true;
					}

					// fire the selected annotation event
					if (m_SelectedAnnotationEvent != null)
					{
						m_SelectedAnnotationEvent(this, ocrZoneAnnotation);
					}
				}
			}
			catch (Exception ex)
			{
				if (m_ErrorOccurredEvent != null)
					m_ErrorOccurredEvent(this, "ImgAnnotations", "AddOCRZone", ex.Message);
			}
		}

		/// <summary>
		/// Adds an ICBarcodeZoneAnnotation object to the image container.
		/// </summary>
		/// <param name="barcodeZoneAnnotation">The ICBarcodeZoneAnnotation object that is going to be added.</param>
		public void AddBarcodeZone(ICBarcodeZoneAnnotation barcodeZoneAnnotation)
		{
			ICAnnotationObjects actualAnnotations = null;
			// Same sequence as AddNote for a barcode zone, which is also a ZoneID type kept by the
			// AnnotationZones filter.
			try
			{
				if (IsValidAnnotation() == true)
				{
					actualAnnotations = m_ImgEditComponent.ICActualImage.ImagePages[m_ImgEditComponent.SelectedPage].ImageAnnotationsCache as ICAnnotationObjects;
					actualAnnotations.SuspendAnnotationEvents(false);

					// set the annotation to be visible
					barcodeZoneAnnotation.IsVisible = true;
					// Selected before the Add, so the ongoing creation drag resizes the zone.
					m_SelectedAnnotationObject = barcodeZoneAnnotation;

					// add the annotation
					actualAnnotations.Add(barcodeZoneAnnotation);

					// if the page is selected then draw it on the canvas
					actualAnnotations.InvalidateAnnotations(m_ImgEditComponent.ImageEditCanvas, m_ImgEditComponent.GetImageZoom, (ICAnnotationObjects.DrawAnnotationsType)Convert.ToInt32(this.m_NewDrawAnnotationsType));

					// fire the annotation added event
					if (m_AnnotationAddedEvent != null)
					{
						m_AnnotationAddedEvent(this, actualAnnotations.Items[actualAnnotations.Count - 1]);
						// Set only because an AnnotationAdded subscriber exists; without one, no
						// page-changed call follows the drag.
						m_FireAnnotationChangeEvent = true;
					}

					// fire the selected annotation event
					if (m_SelectedAnnotationEvent != null)
					{
						m_SelectedAnnotationEvent(this, barcodeZoneAnnotation);
					}
				}
			}
			catch (Exception ex)
			{
				if (m_ErrorOccurredEvent != null)
					m_ErrorOccurredEvent(this, "ImgAnnotations", "AddBarcodeZone", ex.Message);
			}
		}

		/// <summary>
		/// Adds an ICZoomToZoneAnnotation object to the image container.
		/// </summary>
		/// <param name="zoomToZoneAnnotation">The ICZoomToZoneAnnotation object that is going to be added.</param>
		public void AddZoomToZone(ICZoomToZoneAnnotation zoomToZoneAnnotation)
		{
			ICAnnotationObjects actualAnnotations = null;
			// Same sequence as AddNote for a zoom-to-zone annotation, the third ZoneID type.
			try
			{
				if (IsValidAnnotation() == true)
				{
					actualAnnotations = m_ImgEditComponent.ICActualImage.ImagePages[m_ImgEditComponent.SelectedPage].ImageAnnotationsCache as ICAnnotationObjects;
					actualAnnotations.SuspendAnnotationEvents(false);

					// set the annotation to be visible
					zoomToZoneAnnotation.IsVisible = true;
					// Selected before the Add, so the ongoing creation drag resizes the zone.
					m_SelectedAnnotationObject = zoomToZoneAnnotation;

					// add the annotation
					actualAnnotations.Add(zoomToZoneAnnotation);

					// if the page is selected then draw it on the canvas
					actualAnnotations.InvalidateAnnotations(m_ImgEditComponent.ImageEditCanvas, m_ImgEditComponent.GetImageZoom, (ICAnnotationObjects.DrawAnnotationsType)Convert.ToInt32(this.m_NewDrawAnnotationsType));

					// fire the annotation added event
					if (m_AnnotationAddedEvent != null)
					{
						m_AnnotationAddedEvent(this, actualAnnotations.Items[actualAnnotations.Count - 1]);
						// Defers one page-changed call to SelectionFinished, as in the other add
						// methods.
						m_FireAnnotationChangeEvent = true;
					}

					// fire the selected annotation event
					if (m_SelectedAnnotationEvent != null)
					{
						m_SelectedAnnotationEvent(this, zoomToZoneAnnotation);
					}
				}
			}
			catch (Exception ex)
			{
				if (m_ErrorOccurredEvent != null)
					m_ErrorOccurredEvent(this, "ImgAnnotations", "AddZoomToZone", ex.Message);
			}
		}

		/// <summary>
		/// Adds an ICHighlightAnnotation object to the image container.
		/// </summary>
		/// <param name="highlightAnnotation">The ICHighlightAnnotation object that is going to be added.</param>
		public void AddHighlight(ICHighlightAnnotation highlightAnnotation)
		{
			ICAnnotationObjects actualAnnotations = null;
			// Follows AddNote's steps: resume events, make visible, select, add, draw at the
			// current zoom and draw type, then notify.
			try
			{
				if (IsValidAnnotation() == true)
				{
					actualAnnotations = m_ImgEditComponent.ICActualImage.ImagePages[m_ImgEditComponent.SelectedPage].ImageAnnotationsCache as ICAnnotationObjects;
					actualAnnotations.SuspendAnnotationEvents(false);

					// set the annotation to be visible
					highlightAnnotation.IsVisible = true;
					// Selected before the Add, so the ongoing creation drag resizes the highlight.
					m_SelectedAnnotationObject = highlightAnnotation;

					// add the annotation
					actualAnnotations.Add(highlightAnnotation);

					// if the page is selected then draw it on the canvas
					actualAnnotations.InvalidateAnnotations(m_ImgEditComponent.ImageEditCanvas, m_ImgEditComponent.GetImageZoom, (ICAnnotationObjects.DrawAnnotationsType)Convert.ToInt32(this.m_NewDrawAnnotationsType));

					// fire the annotation added event
					if (m_AnnotationAddedEvent != null)
					{
						m_AnnotationAddedEvent(this, actualAnnotations.Items[actualAnnotations.Count - 1]);
						// Defers one page-changed call to SelectionFinished.
						m_FireAnnotationChangeEvent = true;
					}

					// fire the selected annotation event
					if (m_SelectedAnnotationEvent != null)
					{
						m_SelectedAnnotationEvent(this, highlightAnnotation);
					}
				}
			}
			catch (Exception ex)
			{
				if (m_ErrorOccurredEvent != null)
					m_ErrorOccurredEvent(this, "ImgAnnotations", "AddHighlight", ex.Message);
			}
		}

		/// <summary>
		/// Adds an ICHideAnnotation object to the image container.
		/// </summary>
		/// <param name="hideAnnotation">The ICHideAnnotation object that is going to be added.</param>
		public void AddHide(ICHideAnnotation hideAnnotation)
		{
			ICAnnotationObjects actualAnnotations = null;
			// Same steps as AddNote for a hide annotation.
			try
			{
				if (IsValidAnnotation() == true)
				{
					actualAnnotations = m_ImgEditComponent.ICActualImage.ImagePages[m_ImgEditComponent.SelectedPage].ImageAnnotationsCache as ICAnnotationObjects;
					actualAnnotations.SuspendAnnotationEvents(false);

					// set the annotation to be visible
					hideAnnotation.IsVisible = true;
					// Selected before the Add, so the ongoing creation drag resizes it.
					m_SelectedAnnotationObject = hideAnnotation;

					// add the annotation
					actualAnnotations.Add(hideAnnotation);

					// if the page is selected then draw it on the canvas
					actualAnnotations.InvalidateAnnotations(m_ImgEditComponent.ImageEditCanvas, m_ImgEditComponent.GetImageZoom, (ICAnnotationObjects.DrawAnnotationsType)Convert.ToInt32(this.m_NewDrawAnnotationsType));

					// fire the annotation added event
					if (m_AnnotationAddedEvent != null)
					{
						m_AnnotationAddedEvent(this, actualAnnotations.Items[actualAnnotations.Count - 1]);
						// Defers one page-changed call to SelectionFinished.
						m_FireAnnotationChangeEvent = true;
					}

					// fire the selected annotation event
					if (m_SelectedAnnotationEvent != null)
					{
						m_SelectedAnnotationEvent(this, hideAnnotation);
					}
				}
			}
			catch (Exception ex)
			{
				if (m_ErrorOccurredEvent != null)
					m_ErrorOccurredEvent(this, "ImgAnnotations", "AddHide", ex.Message);
			}
		}

		/// <summary>
		/// Adds an ICEllipseAnnotation object to the image container.
		/// </summary>
		/// <param name="ellipseAnnotation">The ICEllipseAnnotation object that is going to be added.</param>
		public void AddEllipse(ICEllipseAnnotation ellipseAnnotation)
		{
			ICAnnotationObjects actualAnnotations = null;
			// Same steps as AddNote for an ellipse, which a creation drag then reshapes with the
			// rectangle rule.
			try
			{
				if (IsValidAnnotation() == true)
				{
					actualAnnotations = m_ImgEditComponent.ICActualImage.ImagePages[m_ImgEditComponent.SelectedPage].ImageAnnotationsCache as ICAnnotationObjects;
					actualAnnotations.SuspendAnnotationEvents(false);

					// set the annotation to be visible
					ellipseAnnotation.IsVisible = true;
					// Selected before the Add, so the ongoing creation drag resizes it.
					m_SelectedAnnotationObject = ellipseAnnotation;

					// add the annotation
					actualAnnotations.Add(ellipseAnnotation);

					// if the page is selected then draw it on the canvas
					actualAnnotations.InvalidateAnnotations(m_ImgEditComponent.ImageEditCanvas, m_ImgEditComponent.GetImageZoom, (ICAnnotationObjects.DrawAnnotationsType)Convert.ToInt32(this.m_NewDrawAnnotationsType));

					// fire the annotation added event
					if (m_AnnotationAddedEvent != null)
					{
						m_AnnotationAddedEvent(this, actualAnnotations.Items[actualAnnotations.Count - 1]);
						// Defers one page-changed call to SelectionFinished.
						m_FireAnnotationChangeEvent = true;
					}

					// fire the selected annotation event
					if (m_SelectedAnnotationEvent != null)
					{
						m_SelectedAnnotationEvent(this, ellipseAnnotation);
					}
				}
			}
			catch (Exception ex)
			{
				if (m_ErrorOccurredEvent != null)
					m_ErrorOccurredEvent(this, "ImgAnnotations", "AddEllipse", ex.Message);
			}
		}

		/// <summary>
		/// Adds an ICLineAnnotation object to the image container.
		/// </summary>
		/// <param name="lineAnnotation">The ICLineAnnotation object that is going to be added.</param>
		public void AddLine(ICLineAnnotation lineAnnotation)
		{
			ICAnnotationObjects actualAnnotations = null;
			// Same steps as AddNote; a line added during a drag is then reshaped with the
			// end-point rule in ChangeAnnotationPreview rather than the rectangle rule.
			try
			{
				if (IsValidAnnotation() == true)
				{
					actualAnnotations = m_ImgEditComponent.ICActualImage.ImagePages[m_ImgEditComponent.SelectedPage].ImageAnnotationsCache as ICAnnotationObjects;
					actualAnnotations.SuspendAnnotationEvents(false);

					// set the annotation to be visible
					lineAnnotation.IsVisible = true;
					// Selected before the Add, so the drag updates its end point.
					m_SelectedAnnotationObject = lineAnnotation;

					// add the annotation
					actualAnnotations.Add(lineAnnotation);

					// if the page is selected then draw it on the canvas
					actualAnnotations.InvalidateAnnotations(m_ImgEditComponent.ImageEditCanvas, m_ImgEditComponent.GetImageZoom, (ICAnnotationObjects.DrawAnnotationsType)Convert.ToInt32(this.m_NewDrawAnnotationsType));

					// fire the annotation added event
					if (m_AnnotationAddedEvent != null)
					{
						m_AnnotationAddedEvent(this, actualAnnotations.Items[actualAnnotations.Count - 1]);
						// Defers one page-changed call to SelectionFinished.
						m_FireAnnotationChangeEvent = true;
					}

					// fire the selected annotation event
					if (m_SelectedAnnotationEvent != null)
					{
						m_SelectedAnnotationEvent(this, lineAnnotation);
					}
				}
			}
			catch (Exception ex)
			{
				if (m_ErrorOccurredEvent != null)
					m_ErrorOccurredEvent(this, "ImgAnnotations", "AddLine", ex.Message);
			}
		}

		/// <summary>
		/// Adds an ICArrowAnnotation object to the image container.
		/// </summary>
		/// <param name="arrowAnnotation">The ICArrowAnnotation object that is going to be added.</param>
		public void AddArrow(ICArrowAnnotation arrowAnnotation)
		{
			ICAnnotationObjects actualAnnotations = null;
			// Same steps as AddNote; an arrow is reshaped like a line during the drag.
			try
			{
				if (IsValidAnnotation() == true)
				{
					actualAnnotations = m_ImgEditComponent.ICActualImage.ImagePages[m_ImgEditComponent.SelectedPage].ImageAnnotationsCache as ICAnnotationObjects;
					actualAnnotations.SuspendAnnotationEvents(false);

					// set the annotation to be visible
					arrowAnnotation.IsVisible = true;
					// Selected before the Add, so the drag updates its end point.
					m_SelectedAnnotationObject = arrowAnnotation;

					// add the annotation
					actualAnnotations.Add(arrowAnnotation);

					// if the page is selected then draw it on the canvas
					actualAnnotations.InvalidateAnnotations(m_ImgEditComponent.ImageEditCanvas, m_ImgEditComponent.GetImageZoom, (ICAnnotationObjects.DrawAnnotationsType)Convert.ToInt32(this.m_NewDrawAnnotationsType));

					// fire the annotation added event
					if (m_AnnotationAddedEvent != null)
					{
						m_AnnotationAddedEvent(this, actualAnnotations.Items[actualAnnotations.Count - 1]);
						// Defers one page-changed call to SelectionFinished.
						m_FireAnnotationChangeEvent = true;
					}

					// fire the selected annotation event
					if (m_SelectedAnnotationEvent != null)
					{
						m_SelectedAnnotationEvent(this, arrowAnnotation);
					}
				}
			}
			catch (Exception ex)
			{
				if (m_ErrorOccurredEvent != null)
					m_ErrorOccurredEvent(this, "ImgAnnotations", "AddArrow", ex.Message);
			}
		}

		/// <summary>
		/// Adds an ICEmbeddedImageAnnotation object to the image container.
		/// </summary>
		/// <param name="embeddedImageAnnotation">The ICEmbeddedImageAnnotation object that is going to be added.</param>
		public void AddEmbeddedImage(ICEmbeddedImageAnnotation embeddedImageAnnotation)
		{
			ICAnnotationObjects actualAnnotations = null;
			// Same steps as AddNote for an embedded image, which a creation drag reshapes with the
			// rectangle rule.
			try
			{
				if (IsValidAnnotation() == true)
				{
					actualAnnotations = m_ImgEditComponent.ICActualImage.ImagePages[m_ImgEditComponent.SelectedPage].ImageAnnotationsCache as ICAnnotationObjects;
					actualAnnotations.SuspendAnnotationEvents(false);

					// set the annotation to be visible
					embeddedImageAnnotation.IsVisible = true;
					// Selected before the Add, so the ongoing creation drag resizes it.
					m_SelectedAnnotationObject = embeddedImageAnnotation;

					// add the annotation
					actualAnnotations.Add(embeddedImageAnnotation);

					// if the page is selected then draw it on the canvas
					actualAnnotations.InvalidateAnnotations(m_ImgEditComponent.ImageEditCanvas, m_ImgEditComponent.GetImageZoom, (ICAnnotationObjects.DrawAnnotationsType)Convert.ToInt32(this.m_NewDrawAnnotationsType));

					// fire the annotation added event
					if (m_AnnotationAddedEvent != null)
					{
						m_AnnotationAddedEvent(this, actualAnnotations.Items[actualAnnotations.Count - 1]);
						// Defers one page-changed call to SelectionFinished.
						m_FireAnnotationChangeEvent = true;
					}

					// fire the selected annotation event
					if (m_SelectedAnnotationEvent != null)
					{
						m_SelectedAnnotationEvent(this, embeddedImageAnnotation);
					}
				}
			}
			catch (Exception ex)
			{
				if (m_ErrorOccurredEvent != null)
					m_ErrorOccurredEvent(this, "ImgAnnotations", "AddEmbeddedImage", ex.Message);
			}
		}

		#endregion

		#region redraw annotations

		/// <summary>
		/// Forces a redraw of the annotation zones in the title.
		/// </summary>
		public void RedrawAnnotations()
		{
			// Redraws the selected page's cache on the ImgEdit canvas at the current zoom,
			// filtered by DrawAnnotationsType, and then resumes the cache events a mouse press
			// suspended. Many methods end with this call so that the canvas matches the cache.
			try
			{
				if (IsValidAnnotation() == true)
				{
					ICAnnotationObjects actualAnnotations = m_ImgEditComponent.ICActualImage.ImagePages[m_ImgEditComponent.SelectedPage].ImageAnnotationsCache as ICAnnotationObjects;
					if (null != actualAnnotations)
					{
						actualAnnotations.InvalidateAnnotations(m_ImgEditComponent.ImageEditCanvas, m_ImgEditComponent.GetImageZoom, (ICAnnotationObjects.DrawAnnotationsType)Convert.ToInt32(this.m_NewDrawAnnotationsType));
						actualAnnotations.SuspendAnnotationEvents(false);
					}
				}
			}
			catch (Exception ex)
			{
				if (m_ErrorOccurredEvent != null)
					m_ErrorOccurredEvent(this, "ImgAnnotations", "RedrawAnnotations", ex.Message);
			}
		}

		/// <summary>
		/// Forces a redraw of the annotation zones in the title.
		/// </summary>
		public void RedrawAnnotations(Int32 PageIndex)
		{
			// Draws a chosen page's cache on the same canvas. Only the selected page is validated,
			// so an out-of-range PageIndex throws and is reported through ErrorOccurred, and a
			// page with no cache draws nothing.
			try
			{
				if (IsValidAnnotation() == true)
				{
					ICAnnotationObjects actualAnnotations = m_ImgEditComponent.ICActualImage.ImagePages[PageIndex].ImageAnnotationsCache as ICAnnotationObjects;
					if (null != actualAnnotations)
					{
						actualAnnotations.InvalidateAnnotations(m_ImgEditComponent.ImageEditCanvas, m_ImgEditComponent.GetImageZoom, (ICAnnotationObjects.DrawAnnotationsType)Convert.ToInt32(this.m_NewDrawAnnotationsType));
						actualAnnotations.SuspendAnnotationEvents(false);
					}
				}
			}
			catch (Exception ex)
			{
				if (m_ErrorOccurredEvent != null)
					m_ErrorOccurredEvent(this, "ImgAnnotations", "RedrawAnnotations", ex.Message);
			}
		}

		#endregion

		#region remove annotations

		/// <summary>
		/// Remove an annotation object from the image container.
		/// </summary>
		/// <param name="AnnotationObject">The ICAnnotationObject object that is going to be removed.</param>
		public void RemoveAnnotation(ICAnnotationObject AnnotationObject)
		{
			// Searches the caches of all pages in order and removes the object from the first
			// cache that holds it, then redraws the selected page; an object found nowhere changes
			// nothing and raises no event.
			try
			{
				if (IsValidAnnotation() == true)
				{
					foreach (ICImagePage imagePage in m_ImgEditComponent.ICActualImage.ImagePages)
					{
						ICAnnotationObjects actualAnnotations = imagePage.ImageAnnotationsCache as ICAnnotationObjects;
						if (null == actualAnnotations) { continue; }

						if (actualAnnotations.Contains(AnnotationObject))
						{
							actualAnnotations.Remove(AnnotationObject);
							// The page-changed call names the selected page, even when the object
							// came from another page's cache.
							m_ImgEditComponent.ICActualImage.FireSLPageChangedEvent(m_ImgEditComponent.SelectedPage);

							// fire the annotation deleted event
							if (m_AnnotationDeletedEvent != null)
							{
								// Subscribers learn only that a deletion happened, not which
								// annotation went.
								m_AnnotationDeletedEvent(this);
							}
							// The search ends with the first cache that held the object.
							break;
						}
					}

					RedrawAnnotations();
				}
			}
			catch (Exception ex)
			{
				if (m_ErrorOccurredEvent != null)
					m_ErrorOccurredEvent(this, "ImgAnnotations", "RemoveAnnotation", ex.Message);
			}
		}

		/// <summary>
		/// Clear all the annotations in the image container.
		/// </summary>
		public void ClearAnnotations()
		{
			// Empties every page's cache, removes the add preview only for the page on screen,
			// sends one page-changed call for the selected page and redraws; no deleted events are
			// raised.
			try
			{
				if (IsValidAnnotation() == true)
				{
					foreach (ICImagePage imagePage in m_ImgEditComponent.ICActualImage.ImagePages)
					{
						ICAnnotationObjects actualAnnotations = imagePage.ImageAnnotationsCache as ICAnnotationObjects;
						if (null != actualAnnotations)
						{
							// PagePosition is compared with SelectedPage to find the page
							// currently drawn on the shared canvas, the only one with a preview to
							// remove.
							if (imagePage.PagePosition == m_ImgEditComponent.SelectedPage)
							{
								actualAnnotations.RemoveAnnotationPreview(m_ImgEditComponent.ImageEditCanvas);
							}

							actualAnnotations.Clear();
						}
					}
					m_ImgEditComponent.ICActualImage.FireSLPageChangedEvent(m_ImgEditComponent.SelectedPage);
					RedrawAnnotations();
				}
			}
			catch (Exception ex)
			{
				if (m_ErrorOccurredEvent != null)
					m_ErrorOccurredEvent(this, "ImgAnnotations", "ClearAnnotations", ex.Message);
			}
		}

		/// <summary>
		/// Clear all the annotations in the image container.
		/// </summary>
		public void ClearAnnotations(Int32 PageIndex)
		{
			// Validates the index, which creates the cache if it is missing, empties it, and
			// notifies and redraws only when that page is on screen. Unlike the other overload it
			// has no try block, so exceptions reach the caller, and the add preview stays on the
			// canvas.
			if (IsValidAnnotation(PageIndex))
			{
				ICAnnotationObjects actualAnnotations = m_ImgEditComponent.ICActualImage.ImagePages[PageIndex].ImageAnnotationsCache as ICAnnotationObjects;
				if (null != actualAnnotations)
				{
					actualAnnotations.Clear();
				}

				// if the page index is thee current page then refresh what is being displayed
				if (m_ImgEditComponent.SelectedPage == PageIndex)
				{
					m_ImgEditComponent.ICActualImage.FireSLPageChangedEvent(m_ImgEditComponent.SelectedPage);
					RedrawAnnotations();
				}
			}
		}

		#endregion

		#region protect annotations

		/// <summary>
		/// Mark all the annotations as protected in the image container.
		/// </summary>
		public void ProtectAnnotations(Boolean IsProtected)
		{
			// Sets IsProtected on every annotation in every existing cache and redraws so the
			// change shows; pages that never got a cache are not touched.
			if (IsValidAnnotation() == true)
			{
				SetProtectionAnnotation(IsProtected);
				RedrawAnnotations();
			}
		}

		/// <summary>
		/// Mark all the annotations as protected in the image container.
		/// </summary>
		public void ProtectAnnotations(Int32 PageIndex, Boolean IsProtected)
		{
			// Only the component is checked here; SetProtectionAnnotation validates the page, and
			// the redraw is skipped for pages that are not on screen.
			if (null != m_ImgEditComponent)
			{
				SetProtectionAnnotation(PageIndex, IsProtected);

				if (m_ImgEditComponent.SelectedPage == PageIndex)
				{
					RedrawAnnotations();
				}
			}
		}

		#endregion

		#region get annotations

		/// <summary>
		/// Returns the ICAnnotationObjects object within the image container.
		/// </summary>
		public ICAnnotationObjects GetAnnotations(Int32 PageIndex)
		{
			try
			{
				// Returns the page's live cache rather than a copy, so changes made through the
				// returned object change the page; an invalid index returns null.
				if (IsValidAnnotation(PageIndex) == true)
				{
					ICAnnotationObjects returnObjects = m_ImgEditComponent.ICActualImage.ImagePages[PageIndex].ImageAnnotationsCache as ICAnnotationObjects;
					return returnObjects;
				}
			}
			catch (Exception ex)
			{
				if (m_ErrorOccurredEvent != null)
					m_ErrorOccurredEvent(this, "ImgAnnotations", "GetAnnotations", ex.Message);
			}

			return null;
		}

		/// <summary>
		/// Returns the ICAnnotationObjects object within the image container based on its annotation type.
		/// </summary>
		public ICAnnotationObjects GetAnnotations(AnnotationType AnnotationsType)
		{
			try
			{
				if (IsValidAnnotation() == true)
				{
					// The result is a new collection whose CloneTo target is a fresh core
					// collection, not a page's.
					ICAnnotationObjects returnAnnotations = new ICAnnotationObjects();
					returnAnnotations.CloneTo(new CoreAnnotations.ICAnnotationObjects());
					// Matches are gathered from every page in page order, so the result can mix
					// pages; a caller learns nothing about matches when null comes back on
					// failure.
					foreach (ICImagePage imagePage in m_ImgEditComponent.ICActualImage.ImagePages)
					{
						ICAnnotationObjects actualAnnotations = imagePage.ImageAnnotationsCache as ICAnnotationObjects;
						if (null == actualAnnotations) { continue; }

						foreach (ICAnnotationObject annotation in actualAnnotations.Items)
						{
							// Types are compared exactly, so one call returns a single annotation
							// type.
							if (annotation.AnnotationObjectType == AnnotationsType)
							{
								returnAnnotations.Add(annotation);
							}
						}
					}

					return returnAnnotations;
				}
			}
			catch (Exception ex)
			{
				if (m_ErrorOccurredEvent != null)
					m_ErrorOccurredEvent(this, "ImgAnnotations", "GetAnnotations", ex.Message);
			}

			return null;
		}

		/// <summary>
		/// Returns the ICAnnotationObjects object within the image container based on its annotation type.
		/// </summary>
		public ICAnnotationObjects GetAnnotations(AnnotationType AnnotationsType, Int32 PageIndex)
		{
			try
			{
				if (IsValidAnnotation(PageIndex) == true)
				{
					// Same construction as the type-only overload, limited to one page; an invalid
					// page returns null rather than an empty collection.
					ICAnnotationObjects returnAnnotations = new ICAnnotationObjects();
					returnAnnotations.CloneTo(new CoreAnnotations.ICAnnotationObjects());

					ICAnnotationObjects actualAnnotations = m_ImgEditComponent.ICActualImage.ImagePages[PageIndex].ImageAnnotationsCache as ICAnnotationObjects;
					if (null != actualAnnotations)
					{
						foreach (ICAnnotationObject annotation in actualAnnotations.Items)
						{
							if (annotation.AnnotationObjectType == AnnotationsType)
							{
								returnAnnotations.Add(annotation);
							}
						}
					}

					return returnAnnotations;
				}
			}
			catch (Exception ex)
			{
				if (m_ErrorOccurredEvent != null)
					m_ErrorOccurredEvent(this, "ImgAnnotations", "GetAnnotations", ex.Message);
			}

			return null;
		}

		/// <summary>
		/// Returns the zone annotation object within the image container.
		/// </summary>
		public ICAnnotationObject GetAnnotation(Int32 ZoneID)
		{
			try
			{
				// Finds the first OCR, barcode or zoom-to-zone annotation with the given ZoneID,
				// searching pages in order and items in cache order. Other types are passed over,
				// and no match returns null.
				if (IsValidAnnotation() == true)
				{
					foreach (ICImagePage imagePage in m_ImgEditComponent.ICActualImage.ImagePages)
					{
						ICAnnotationObjects actualAnnotations = imagePage.ImageAnnotationsCache as ICAnnotationObjects;
						if (null == actualAnnotations) { continue; }

						foreach (ICAnnotationObject annotation in actualAnnotations.Items)
						{
							switch (annotation.AnnotationObjectType)
							{
								case AnnotationType.BarcodeZoneAnnotation:
									if ((annotation as ICBarcodeZoneAnnotation).ZoneID == ZoneID) { return annotation; }
									break;

								case AnnotationType.OCRZoneAnnotation:
									if ((annotation as ICOCRZoneAnnotation).ZoneID == ZoneID) { return annotation; }
									break;

								case AnnotationType.ZoomToZoneAnnotation:
									if ((annotation as ICZoomToZoneAnnotation).ZoneID == ZoneID) { return annotation; }
									break;
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Errors here are reported under the name GetAnnotations.
				if (m_ErrorOccurredEvent != null)
					m_ErrorOccurredEvent(this, "ImgAnnotations", "GetAnnotations", ex.Message);
			}

			return null;
		}

		#endregion

		#region load and save annotations

		/// <summary>
		/// Overloading LoadAnnotations method to read the ICAnnotationObjects object using a string.
		/// </summary>
		/// <param name="ImageAnnotation">The annotations definition.</param>
		public void LoadAnnotations(string ImageAnnotation)
		{
			// Parses an XML AnnotationSet and adds each described annotation to the cache of the
			// page given by its PageIndex, rescaling geometry when the stored page size differs
			// from the loaded page. A missing required element or an unparsable value throws,
			// stops the load and reaches ErrorOccurred, while annotations read before the failure
			// stay in their caches.
			try
			{
				// When the license check fails, the load stops here and the message is reported
				// through ErrorOccurred.
				if ((LicenseInstance.LicensePresent == false) || (!LicenseInstance.Products.Contains(Helper.RetainProducts)))
				{
					throw new Exception("Unlicensed control (error code: #k32X)");
				}

				// Null or empty text is a quiet no-op.
				if (String.IsNullOrEmpty(ImageAnnotation))
				{
					return;
				}

				if (IsValidAnnotation() == false) { return; }
				// Numbers are read with the same "de" culture that SaveAnnotationsStream writes
				// them with, so decimal values round-trip whatever the machine's own culture is.
				CultureInfo culture = new CultureInfo("de");

				// The text is turned into UTF-8 bytes only to feed XDocument.Load through a
				// stream.
				Byte[] ImageAnnotationBytes = UTF8Encoding.UTF8.GetBytes(ImageAnnotation);
				XDocument xdoc = null;

				Int32 newImageIndex = 0;
				AnnotationType newObjectType = AnnotationType.None;
				using (MemoryStream str = new MemoryStream(ImageAnnotationBytes))
				{
					xdoc = XDocument.Load(str, LoadOptions.SetLineInfo);
				}

				// For each AnnotationSet element the inner loop reads every Annotation element in
				// the whole document; SaveAnnotationsStream writes a single AnnotationSet root, so
				// its output is read once.
				foreach (XElement Annotations in xdoc.Descendants("AnnotationSet"))
				{
					foreach (XElement el in xdoc.Descendants("Annotation"))
					{
						// IMPORTANT: read this before anything else
						newImageIndex = Convert.ToInt32(el.Element("PageIndex").Value);
						// A page index outside the loaded image skips this element; for a valid
						// one, IsValidAnnotation(Int32) also creates the page cache used below.
						if (false == IsValidAnnotation(newImageIndex)) { continue; }

						ICImagePage bitmapPage = m_ImgEditComponent.ICActualImage.ImagePages[newImageIndex];
						// Type holds the numeric AnnotationType value that SaveAnnotationsStream
						// writes.
						newObjectType = (AnnotationType)Convert.ToInt32(el.Element("Type").Value);
						ICAnnotationObject tmpAnnotation = null;
						// A number with no case leaves tmpAnnotation null; the first property
						// assignment below then throws and the whole load stops.
						switch (newObjectType)
						{
							case AnnotationType.TextAnnotation: tmpAnnotation = new ICTextAnnotation(); break;
							case AnnotationType.StampAnnotation: tmpAnnotation = new ICStampAnnotation(); break;
							case AnnotationType.ZoomToZoneAnnotation: tmpAnnotation = new ICZoomToZoneAnnotation(); break;
							case AnnotationType.OCRZoneAnnotation: tmpAnnotation = new ICOCRZoneAnnotation(); break;
							case AnnotationType.HighlightAnnotation: tmpAnnotation = new ICHighlightAnnotation(); break;
							case AnnotationType.HideAnnotation: tmpAnnotation = new ICHideAnnotation(); break;
							case AnnotationType.EmbeddedImageAnnotation: tmpAnnotation = new ICEmbeddedImageAnnotation(); break;
							case AnnotationType.EllipseAnnotation: tmpAnnotation = new ICEllipseAnnotation(); break;
							case AnnotationType.LineAnnotation: tmpAnnotation = new ICLineAnnotation(); break;
							case AnnotationType.ArrowAnnotation: tmpAnnotation = new ICArrowAnnotation(); break;

							case AnnotationType.BarcodeZoneAnnotation: tmpAnnotation = new ICBarcodeZoneAnnotation(); break;
						}

						// load this, so I can do the scale of the annotation, if needed
						var pageSize = new CoreAnnotations.ICSize();
						// Also kept as text, because a page that is not loaded yet stores the raw
						// string for later scaling.
						string imagePageSize = string.Empty;
						if (el.Element("PageSize") != null)
						{
							imagePageSize = el.Element("PageSize").Value;
							if (!string.IsNullOrEmpty(imagePageSize))
							{
								// PageSize has the form WIDTHxHEIGHT, for example "1000x2000"; any
								// other number of parts leaves pageSize at its default.
								string[] imageSizeNative = imagePageSize.Split(Convert.ToChar("x"));
								if (imageSizeNative.Length == 2)
								{
									Double imageWidth = 0;
									// TryParse uses the current culture here, unlike the element
									// values below; a part that does not parse leaves that
									// dimension unset.
									if (Double.TryParse(imageSizeNative[0], out imageWidth))
									{
										pageSize.Width = imageWidth;
									}
									var imageHeight = 0d;
									if (Double.TryParse(imageSizeNative[1], out imageHeight))
									{
										pageSize.Height = imageHeight;
									}

									// A size that fails IsValid is replaced by a default one,
									// which turns the rescaling below off.
									if (false == pageSize.IsValid)
									{
										pageSize = new CoreAnnotations.ICSize();
									}
								}
							}
						}

						// These elements are required: a missing one makes Element return null and
						// the Value access throw.
						tmpAnnotation.AutoSize = Convert.ToBoolean(el.Element("AutoSize").Value);
						tmpAnnotation.ID = Convert.ToInt32(el.Element("ID").Value);
						// UID, ToolTip and Tag are optional; without a UID element the annotation
						// keeps its default UID, which ReLoadAnnotations later uses for matching.
						if (el.Element("UID") != null)
						{
							tmpAnnotation.UID = el.Element("UID").Value;
						}
						tmpAnnotation.IsProtected = Convert.ToBoolean(el.Element("IsProtected").Value);
						tmpAnnotation.Rotation = Convert.ToInt32(el.Element("Rotation").Value);
						if (el.Element("ToolTip") != null)
						{
							tmpAnnotation.ToolTip = el.Element("ToolTip").Value;
						}
						if (el.Element("Tag") != null)
						{
							tmpAnnotation.Tag = el.Element("Tag").Value;
						}
						tmpAnnotation.IsVisible = Convert.ToBoolean(el.Element("IsVisible").Value);
						// Geometry is stored in the coordinate space of the page size written
						// beside it.
						tmpAnnotation.Height = Convert.ToDouble(el.Element("Height").Value, culture);
						tmpAnnotation.Width = Convert.ToDouble(el.Element("Width").Value, culture);
						tmpAnnotation.X = Convert.ToDouble(el.Element("X").Value, culture);
						tmpAnnotation.Y = Convert.ToDouble(el.Element("Y").Value, culture);

						// Rescaling needs both a valid stored size and a loaded page: with a
						// stored size of 1000x2000 and a loaded page 500 wide and 1000 high, X 100
						// becomes 100*500/1000 = 50 and Height 300 becomes 300*1000/2000 = 150.
						if ((pageSize.IsValid == true) && (bitmapPage.ImagePageLoaded == true))
						{
							tmpAnnotation.X = (tmpAnnotation.X * bitmapPage.ImagePageProperties.Width) / pageSize.Width;
							tmpAnnotation.Y = (tmpAnnotation.Y * bitmapPage.ImagePageProperties.Height) / pageSize.Height;
							tmpAnnotation.Width = (tmpAnnotation.Width * bitmapPage.ImagePageProperties.Width) / pageSize.Width;
							tmpAnnotation.Height = (tmpAnnotation.Height * bitmapPage.ImagePageProperties.Height) / pageSize.Height;
						}

						// cache annotation
						ICAnnotationObjects cachedAnnotations = m_ImgEditComponent.ICActualImage.ImagePages[newImageIndex].ImageAnnotationsCache as ICAnnotationObjects;

						// The real size of a page that is not loaded yet is unknown, so the raw
						// size string is kept on the cache; SaveAnnotationsStream writes it back
						// for pages whose size reads as zero.
						if (false == bitmapPage.ImagePageLoaded)
						{
							// this was done so that the annotation can be correctly scaled if necessary
							cachedAnnotations.PageSize = imagePageSize;
						}

						// Type-specific elements come next; each branch adds the finished object
						// to the page cache, and a missing required element aborts the load.
						switch (tmpAnnotation.AnnotationObjectType)
						{
							case AnnotationType.TextAnnotation:
								var textAnnotation = (tmpAnnotation as ICTextAnnotation);
								textAnnotation.Text = el.Element("Text").Value;
								// Colours arrive as the hex text that SaveAnnotationsStream writes
								// with ToHex.
								textAnnotation.TextColor = Helper.GetColorFromHex(el.Element("TextColor").Value);
								textAnnotation.TextFont.FontFamily = el.Element("TextFontFamily").Value;
								textAnnotation.TextFont.FontSize = Convert.ToDouble(el.Element("TextFontSize").Value, culture);
								textAnnotation.TextFont.IsBold = Convert.ToBoolean(el.Element("TextFontIsBold").Value);
								textAnnotation.TextFont.IsItalic = Convert.ToBoolean(el.Element("TextFontIsItalic").Value);
								textAnnotation.TextFont.IsStrikeout = Convert.ToBoolean(el.Element("TextFontIsStrikeout").Value);
								textAnnotation.TextFont.IsUnderline = Convert.ToBoolean(el.Element("TextFontIsUnderline").Value);
								textAnnotation.LineWidth = Convert.ToDouble(el.Element("LineWidth").Value, culture);
								textAnnotation.LineColor = Helper.GetColorFromHex(el.Element("LineColor").Value);
								textAnnotation.Fill = Convert.ToBoolean(el.Element("ShapeFill").Value);
								textAnnotation.FillColor = Helper.GetColorFromHex(el.Element("ShapeFillColor").Value);
								// Transparency is read as an integer and narrowed to a byte.
								textAnnotation.FillTransparency = (Byte)Convert.ToInt32(el.Element("ShapeFillTransparency").Value);
								cachedAnnotations.Add(textAnnotation);
								break;

							// Stamps carry text and a text angle but no line or fill elements.
							case AnnotationType.StampAnnotation:
								var stampAnnotation = (tmpAnnotation as ICStampAnnotation);
								stampAnnotation.Text = el.Element("Text").Value;
								stampAnnotation.TextAngle = Convert.ToDouble(el.Element("TextAngle").Value, culture);
								stampAnnotation.TextColor = Helper.GetColorFromHex(el.Element("TextColor").Value);
								stampAnnotation.TextFont.FontFamily = el.Element("TextFontFamily").Value;
								stampAnnotation.TextFont.FontSize = Convert.ToDouble(el.Element("TextFontSize").Value, culture);
								stampAnnotation.TextFont.IsBold = Convert.ToBoolean(el.Element("TextFontIsBold").Value);
								stampAnnotation.TextFont.IsItalic = Convert.ToBoolean(el.Element("TextFontIsItalic").Value);
								stampAnnotation.TextFont.IsStrikeout = Convert.ToBoolean(el.Element("TextFontIsStrikeout").Value);
								stampAnnotation.TextFont.IsUnderline = Convert.ToBoolean(el.Element("TextFontIsUnderline").Value);
								cachedAnnotations.Add(stampAnnotation);
								break;

							// Ellipse, hide, line, arrow and highlight all read the same five line
							// and fill elements.
							case AnnotationType.EllipseAnnotation:
								var ellipseAnnotation = (tmpAnnotation as ICEllipseAnnotation);
								ellipseAnnotation.LineWidth = Convert.ToDouble(el.Element("LineWidth").Value, culture);
								ellipseAnnotation.LineColor = Helper.GetColorFromHex(el.Element("LineColor").Value);
								ellipseAnnotation.Fill = Convert.ToBoolean(el.Element("ShapeFill").Value);
								ellipseAnnotation.FillColor = Helper.GetColorFromHex(el.Element("ShapeFillColor").Value);
								ellipseAnnotation.FillTransparency = (Byte)Convert.ToInt32(el.Element("ShapeFillTransparency").Value);
								cachedAnnotations.Add(ellipseAnnotation);
								break;

							case AnnotationType.HideAnnotation:
								var hideAnnotation = (tmpAnnotation as ICHideAnnotation);
								hideAnnotation.LineWidth = Convert.ToDouble(el.Element("LineWidth").Value, culture);
								hideAnnotation.LineColor = Helper.GetColorFromHex(el.Element("LineColor").Value);
								hideAnnotation.Fill = Convert.ToBoolean(el.Element("ShapeFill").Value);
								hideAnnotation.FillColor = Helper.GetColorFromHex(el.Element("ShapeFillColor").Value);
								hideAnnotation.FillTransparency = (Byte)Convert.ToInt32(el.Element("ShapeFillTransparency").Value);
								cachedAnnotations.Add(hideAnnotation);
								break;

							case AnnotationType.LineAnnotation:
								var lineAnnotation = (tmpAnnotation as ICLineAnnotation);
								lineAnnotation.LineWidth = Convert.ToDouble(el.Element("LineWidth").Value, culture);
								lineAnnotation.LineColor = Helper.GetColorFromHex(el.Element("LineColor").Value);
								lineAnnotation.Fill = Convert.ToBoolean(el.Element("ShapeFill").Value);
								lineAnnotation.FillColor = Helper.GetColorFromHex(el.Element("ShapeFillColor").Value);
								lineAnnotation.FillTransparency = (Byte)Convert.ToInt32(el.Element("ShapeFillTransparency").Value);
								cachedAnnotations.Add(lineAnnotation);
								break;

							case AnnotationType.ArrowAnnotation:
								var arrowAnnotation = (tmpAnnotation as ICArrowAnnotation);
								arrowAnnotation.LineWidth = Convert.ToDouble(el.Element("LineWidth").Value, culture);
								arrowAnnotation.LineColor = Helper.GetColorFromHex(el.Element("LineColor").Value);
								arrowAnnotation.Fill = Convert.ToBoolean(el.Element("ShapeFill").Value);
								arrowAnnotation.FillColor = Helper.GetColorFromHex(el.Element("ShapeFillColor").Value);
								arrowAnnotation.FillTransparency = (Byte)Convert.ToInt32(el.Element("ShapeFillTransparency").Value);
								cachedAnnotations.Add(arrowAnnotation);
								break;

							case AnnotationType.HighlightAnnotation:
								var highlightAnnotation = (tmpAnnotation as ICHighlightAnnotation);
								highlightAnnotation.LineWidth = Convert.ToDouble(el.Element("LineWidth").Value, culture);
								highlightAnnotation.LineColor = Helper.GetColorFromHex(el.Element("LineColor").Value);
								highlightAnnotation.Fill = Convert.ToBoolean(el.Element("ShapeFill").Value);
								highlightAnnotation.FillColor = Helper.GetColorFromHex(el.Element("ShapeFillColor").Value);
								highlightAnnotation.FillTransparency = (Byte)Convert.ToInt32(el.Element("ShapeFillTransparency").Value);
								cachedAnnotations.Add(highlightAnnotation);
								break;

							case AnnotationType.OCRZoneAnnotation:
								var ocrZoneAnnotation = (tmpAnnotation as ICOCRZoneAnnotation);
								ocrZoneAnnotation.LineWidth = Convert.ToDouble(el.Element("LineWidth").Value, culture);
								ocrZoneAnnotation.LineColor = Helper.GetColorFromHex(el.Element("LineColor").Value);
								ocrZoneAnnotation.Fill = Convert.ToBoolean(el.Element("ShapeFill").Value);
								ocrZoneAnnotation.FillColor = Helper.GetColorFromHex(el.Element("ShapeFillColor").Value);
								ocrZoneAnnotation.FillTransparency = (Byte)Convert.ToInt32(el.Element("ShapeFillTransparency").Value);
								// The OCR settings after the shape elements are optional; any that
								// are left out keep the object's defaults.
								if (el.Element("ZoneID") != null)
								{
									ocrZoneAnnotation.ZoneID = Convert.ToInt32(el.Element("ZoneID").Value);
								}
								if (el.Element("AppendData") != null)
								{
									ocrZoneAnnotation.AppendData = Convert.ToBoolean(el.Element("AppendData").Value);
								}
								if (el.Element("OCRType") != null)
								{
									// Enum settings are stored as integers and cast back to the
									// local enum types.
									ocrZoneAnnotation.OCRType = (ICImageOCRType)Convert.ToInt32(el.Element("OCRType").Value);
								}
								if (el.Element("OCRLanguage") != null)
								{
									ocrZoneAnnotation.OCRLanguage = (ICImageOCRLanguages)Convert.ToInt32(el.Element("OCRLanguage").Value);
								}
								if (el.Element("ApplyAnnotationOCRSettings") != null)
								{
									ocrZoneAnnotation.ApplyAnnotationOCRSettings = Convert.ToBoolean(el.Element("ApplyAnnotationOCRSettings").Value);
								}
								if (el.Element("BlackList") != null)
								{
									ocrZoneAnnotation.BlackList = el.Element("BlackList").Value;
								}
								if (el.Element("WhiteList") != null)
								{
									ocrZoneAnnotation.WhiteList = el.Element("WhiteList").Value;
								}
								cachedAnnotations.Add(ocrZoneAnnotation);
								break;

							// Barcode zones read the shape elements plus their own optional
							// settings, each guarded by a null check.
							case AnnotationType.BarcodeZoneAnnotation:
								var barcodeZoneAnnotation = (tmpAnnotation as ICBarcodeZoneAnnotation);
								barcodeZoneAnnotation.LineWidth = Convert.ToDouble(el.Element("LineWidth").Value, culture);
								barcodeZoneAnnotation.LineColor = Helper.GetColorFromHex(el.Element("LineColor").Value);
								barcodeZoneAnnotation.Fill = Convert.ToBoolean(el.Element("ShapeFill").Value);
								barcodeZoneAnnotation.FillColor = Helper.GetColorFromHex(el.Element("ShapeFillColor").Value);
								barcodeZoneAnnotation.FillTransparency = (Byte)Convert.ToInt32(el.Element("ShapeFillTransparency").Value);
								if (el.Element("ZoneID") != null)
								{
									barcodeZoneAnnotation.ZoneID = Convert.ToInt32(el.Element("ZoneID").Value);
								}
								if (el.Element("AppendData") != null)
								{
									barcodeZoneAnnotation.AppendData = Convert.ToBoolean(el.Element("AppendData").Value);
								}
								if (el.Element("BarcodeType") != null)
								{
									barcodeZoneAnnotation.BarcodeType = (ICImageBarcodeType)Convert.ToInt32(el.Element("BarcodeType").Value);
								}
								if (el.Element("BarcodeOrientation") != null)
								{
									barcodeZoneAnnotation.BarcodeOrientation = (ICImageBarcodeOrientation)Convert.ToInt32(el.Element("BarcodeOrientation").Value);
								}
								if (el.Element("StopOnFirstResult") != null)
								{
									barcodeZoneAnnotation.StopOnFirstResult = Convert.ToBoolean(el.Element("StopOnFirstResult").Value);
								}
								if (el.Element("ApplyAnnotationBarcodeSettings") != null)
								{
									barcodeZoneAnnotation.ApplyAnnotationBarcodeSettings = Convert.ToBoolean(el.Element("ApplyAnnotationBarcodeSettings").Value);
								}
								cachedAnnotations.Add(barcodeZoneAnnotation);
								break;

							// Zoom-to-zone annotations add only an optional ZoneID to the shape
							// elements.
							case AnnotationType.ZoomToZoneAnnotation:
								var zoomToZoneAnnotation = (tmpAnnotation as ICZoomToZoneAnnotation);
								zoomToZoneAnnotation.LineWidth = Convert.ToDouble(el.Element("LineWidth").Value, culture);
								zoomToZoneAnnotation.LineColor = Helper.GetColorFromHex(el.Element("LineColor").Value);
								zoomToZoneAnnotation.Fill = Convert.ToBoolean(el.Element("ShapeFill").Value);
								zoomToZoneAnnotation.FillColor = Helper.GetColorFromHex(el.Element("ShapeFillColor").Value);
								zoomToZoneAnnotation.FillTransparency = (Byte)Convert.ToInt32(el.Element("ShapeFillTransparency").Value);
								if (el.Element("ZoneID") != null)
								{
									zoomToZoneAnnotation.ZoneID = Convert.ToInt32(el.Element("ZoneID").Value);
								}
								cachedAnnotations.Add(zoomToZoneAnnotation);
								break;

							case AnnotationType.EmbeddedImageAnnotation:
								var embeddedImageAnnotation = (tmpAnnotation as ICEmbeddedImageAnnotation);
								// Transparency is optional, but the picture below is required.
								if (el.Element("IsTransparent") != null)
								{
									embeddedImageAnnotation.IsTransparent = Convert.ToBoolean(el.Element("IsTransparent").Value);
								}
								// The picture is stored as Base64 text; invalid Base64 throws
								// FormatException and ends the load.
								embeddedImageAnnotation.EmbeddedImage = Convert.FromBase64String(el.Element("EmbeddedImage").Value);
								cachedAnnotations.Add(embeddedImageAnnotation);
								break;
						}
					}
				}

				// invalidate the annotations on the selected page
				RefreshAnnotations(m_ImgEditComponent.SelectedPage);
				// The viewer refresh comes last, after all caches have been filled and the
				// selected page redrawn.
				m_ImgEditComponent.ImgEditRefresh(false);
			}
			catch (Exception ex)
			{
				if (m_ErrorOccurredEvent != null)
					m_ErrorOccurredEvent(this, "ImgAnnotations", "LoadAnnotations", ex.Message);
			}
		}

		/// <summary>
		/// Overloading LoadAnnotations method to read the ICAnnotationObjects object using a stream.
		/// </summary>
		/// <param name="ImageAnnotation">The stream holding the annotations definition.</param>
		public void LoadAnnotations(Stream ImageAnnotation)
		{
			// Reads the whole stream as text and loads it through the string overload. The stream
			// passed in is closed and disposed afterwards, so the caller cannot reuse it; a null
			// stream makes the StreamReader constructor throw, and that is reported through
			// ErrorOccurred.
			try
			{
				// StreamReader decodes as UTF-8 unless a byte order mark says otherwise.
				StreamReader sr = new StreamReader(ImageAnnotation);
				String objectString = sr.ReadToEnd();
				LoadAnnotations(objectString);

				if (null != ImageAnnotation)
				{
					ImageAnnotation.Close();
					ImageAnnotation.Dispose();
					// Setting the parameter to null only affects this method's local copy.
					ImageAnnotation = null;
				}

				if (null != sr)
				{
					sr.Close();
					sr.Dispose();
					sr = null;
				}
			}
			catch (Exception ex)
			{
				if (m_ErrorOccurredEvent != null)
					m_ErrorOccurredEvent(this, "ImgAnnotations", "LoadAnnotations", ex.Message);
			}
		}

		public void LoadAnnotations()
		{
			// Loads from the ICImageAnnotations bytes, for example those kept from the last save;
			// null or empty bytes do nothing.
			try
			{
				if ((null != this.m_ImageAnnotations) && (m_ImageAnnotations.Length > 0))
				{
					using (MemoryStream msImageAnnotation = new MemoryStream(this.m_ImageAnnotations.Length))
					{
						msImageAnnotation.Write(this.m_ImageAnnotations, 0, this.m_ImageAnnotations.Length);
						// The position is rewound because writing left it at the end, where the
						// reader would find nothing.
						msImageAnnotation.Position = 0;
						LoadAnnotations(msImageAnnotation);
					}
				}
			}
			catch (Exception ex)
			{
				if (m_ErrorOccurredEvent != null)
					m_ErrorOccurredEvent(this, "ImgAnnotations", "LoadAnnotations", ex.Message);
			}
		}

		public String SaveAnnotationsString(ObjectsType AnnotationsType)
		{
			// Returns the same XML as SaveAnnotationsStream as text, or null when nothing was
			// written or the save failed; through that call it also updates ICImageAnnotations.
			try
			{
				Byte[] ImageAnnotationsBytes = SaveAnnotationsStream(AnnotationsType);
				if (null != ImageAnnotationsBytes)
				{
					using (MemoryStream msImageAnnotations = new MemoryStream(ImageAnnotationsBytes.Length))
					{
						msImageAnnotations.Write(ImageAnnotationsBytes, 0, ImageAnnotationsBytes.Length);
						msImageAnnotations.Position = 0;
						// StreamReader turns the UTF-8 bytes back into a string.
						return new StreamReader(msImageAnnotations).ReadToEnd();
					}
				}
			}
			catch (Exception ex)
			{
				if (m_ErrorOccurredEvent != null)
					m_ErrorOccurredEvent(this, "ImgAnnotations", "SaveAnnotationsString", ex.Message);
			}

			return null;
		}

		public Byte[] SaveAnnotationsStream(ObjectsType AnnotationsType)
		{
			// Serializes the core annotation collections of all pages into one AnnotationSet,
			// filtered by AnnotationsType. Each Annotation element records its page index and page
			// size so LoadAnnotations can place and rescale it. When at least one annotation is
			// written, the bytes are stored in ICImageAnnotations and returned; otherwise null
			// comes back and the stored bytes stay as they were.
			try
			{
				// A failed license check throws, and the catch below reports it and returns null.
				if ((LicenseInstance.LicensePresent == false) || (!LicenseInstance.Products.Contains(Helper.RetainProducts)))
				{
					throw new Exception("Unlicensed control (error code: #k32X)");
				}

				// Decimals are written with the "de" culture so that LoadAnnotations, which uses
				// the same culture, reads them back unchanged.
				CultureInfo culture = new CultureInfo("de");
				Boolean annotationsPresent = false;

				// create the new annotation definition
				XDocument DocumentXML = new XDocument();

				// add the annotation set element
				XElement ElementXML = new XElement("AnnotationSet"); DocumentXML.AddFirst(ElementXML);

				// Each page's core collection is read here, not its UI cache.
				foreach (ICImagePage imagePage in m_ImgEditComponent.ICActualImage.ImagePages)
				{
					CoreAnnotations.ICAnnotationObjects pageAnnotations = imagePage.ImageAnnotations;
					if (pageAnnotations == null) { continue; }

					if (pageAnnotations.Count > 0)
					{
						// The page index is taken from the page's position before it is written
						// out.
						pageAnnotations.PageIndex = imagePage.PagePosition;

						XElement ElementXMLSub = null;
						XElement NextElementData = null;
						foreach (CoreAnnotations.ICAnnotationObject annotation in pageAnnotations.Items)
						{
							Boolean saveIt = true;
							// AnnotationZones keeps only OCR, barcode and zoom-to-zone
							// annotations, Annotation keeps every other type, and All keeps
							// everything.
							switch (AnnotationsType)
							{
								case ObjectsType.AnnotationZones:
									if (((SharedAnnotations.AnnotationType)annotation.AnnotationObjectType == SharedAnnotations.AnnotationType.OCRZoneAnnotation) ||
										((SharedAnnotations.AnnotationType)annotation.AnnotationObjectType == SharedAnnotations.AnnotationType.BarcodeZoneAnnotation) ||
										((SharedAnnotations.AnnotationType)annotation.AnnotationObjectType == SharedAnnotations.AnnotationType.ZoomToZoneAnnotation))
									{
										saveIt = true;
									}
									else
									{
										saveIt = false;
									}
									break;

								case ObjectsType.Annotation:
									if (((SharedAnnotations.AnnotationType)annotation.AnnotationObjectType != SharedAnnotations.AnnotationType.OCRZoneAnnotation) &&
										((SharedAnnotations.AnnotationType)annotation.AnnotationObjectType != SharedAnnotations.AnnotationType.BarcodeZoneAnnotation) &&
										((SharedAnnotations.AnnotationType)annotation.AnnotationObjectType != SharedAnnotations.AnnotationType.ZoomToZoneAnnotation))
									{
										saveIt = true;
									}
									else
									{
										saveIt = false;
									}
									break;

								case ObjectsType.All:
									saveIt = true;
									break;
							}

							if (true == saveIt)
							{
								// A single written annotation is enough to produce output.
								annotationsPresent = true;

								ElementXMLSub = new XElement("Annotation"); ElementXML.Add(ElementXMLSub);
								NextElementData = new XElement("PageIndex", pageAnnotations.PageIndex); ElementXMLSub.Add(NextElementData);

								// A page with zero width or height uses the size string kept from
								// loading, with any "PX" removed so it parses as WIDTHxHEIGHT;
								// without such a string no PageSize is written, and the annotation
								// later loads unscaled.
								if ((imagePage.ImagePageProperties.Width == 0) || (imagePage.ImagePageProperties.Height == 0))
								{
									if (!String.IsNullOrEmpty(pageAnnotations.PageSize))
									{
										NextElementData = new XElement("PageSize", pageAnnotations.PageSize.Replace("PX", String.Empty)); ElementXMLSub.Add(NextElementData);
									}
								}
								else
								{
									// Otherwise the real size is written, for example "1000x2000",
									// which LoadAnnotations divides by when rescaling.
									NextElementData = new XElement("PageSize", imagePage.ImagePageProperties.Width + "x" + imagePage.ImagePageProperties.Height); ElementXMLSub.Add(NextElementData);
								}

								// The common elements follow in a fixed order, but LoadAnnotations
								// finds them by name and does not depend on that order.
								NextElementData = new XElement("Type", Convert.ToInt32(annotation.AnnotationObjectType)); ElementXMLSub.Add(NextElementData);
								NextElementData = new XElement("AutoSize", annotation.AutoSize); ElementXMLSub.Add(NextElementData);
								NextElementData = new XElement("Height", Convert.ToString(annotation.Height, culture)); ElementXMLSub.Add(NextElementData);
								NextElementData = new XElement("ID", annotation.ID); ElementXMLSub.Add(NextElementData);
								NextElementData = new XElement("UID", annotation.UID); ElementXMLSub.Add(NextElementData);
								NextElementData = new XElement("IsProtected", annotation.IsProtected); ElementXMLSub.Add(NextElementData);
								NextElementData = new XElement("Rotation", Convert.ToString(annotation.Rotation, culture)); ElementXMLSub.Add(NextElementData);
								NextElementData = new XElement("ToolTip", annotation.ToolTip); ElementXMLSub.Add(NextElementData);
								NextElementData = new XElement("Tag", annotation.Tag); ElementXMLSub.Add(NextElementData);
								NextElementData = new XElement("IsVisible", annotation.IsVisible); ElementXMLSub.Add(NextElementData);
								NextElementData = new XElement("Width", Convert.ToString(annotation.Width, culture)); ElementXMLSub.Add(NextElementData);
								NextElementData = new XElement("X", Convert.ToString(annotation.X, culture)); ElementXMLSub.Add(NextElementData);
								NextElementData = new XElement("Y", Convert.ToString(annotation.Y, culture)); ElementXMLSub.Add(NextElementData);
								// Type-specific elements use the names LoadAnnotations reads.
								switch ((SharedAnnotations.AnnotationType)annotation.AnnotationObjectType)
								{
									case SharedAnnotations.AnnotationType.TextAnnotation:
										var textAnnotation = annotation as CoreObjects.ICTextAnnotation;
										NextElementData = new XElement("Text", textAnnotation.Text); ElementXMLSub.Add(NextElementData);
										NextElementData = new XElement("TextColor", textAnnotation.TextColor.ToHex()); ElementXMLSub.Add(NextElementData);
										NextElementData = new XElement("TextFontFamily", textAnnotation.TextFont.FontFamily); ElementXMLSub.Add(NextElementData);
										NextElementData = new XElement("TextFontSize", Convert.ToString(textAnnotation.TextFont.FontSize, culture)); ElementXMLSub.Add(NextElementData);
										NextElementData = new XElement("TextFontIsBold", textAnnotation.TextFont.IsBold); ElementXMLSub.Add(NextElementData);
										NextElementData = new XElement("TextFontIsItalic", textAnnotation.TextFont.IsItalic); ElementXMLSub.Add(NextElementData);
										NextElementData = new XElement("TextFontIsStrikeout", textAnnotation.TextFont.IsStrikeout); ElementXMLSub.Add(NextElementData);
										NextElementData = new XElement("TextFontIsUnderline", textAnnotation.TextFont.IsUnderline); ElementXMLSub.Add(NextElementData);
										NextElementData = new XElement("LineWidth", Convert.ToString(textAnnotation.LineWidth, culture)); ElementXMLSub.Add(NextElementData);
										NextElementData = new XElement("LineColor", textAnnotation.LineColor.ToHex()); ElementXMLSub.Add(NextElementData);
										NextElementData = new XElement("ShapeFill", textAnnotation.Fill); ElementXMLSub.Add(NextElementData);
										NextElementData = new XElement("ShapeFillColor", textAnnotation.FillColor.ToHex()); ElementXMLSub.Add(NextElementData);
										NextElementData = new XElement("ShapeFillTransparency", textAnnotation.FillTransparency); ElementXMLSub.Add(NextElementData);
										break;

									case SharedAnnotations.AnnotationType.StampAnnotation:
										var stampAnnotation = annotation as CoreObjects.ICStampAnnotation;
										NextElementData = new XElement("Text", stampAnnotation.Text); ElementXMLSub.Add(NextElementData);
										NextElementData = new XElement("TextColor", stampAnnotation.TextColor.ToHex()); ElementXMLSub.Add(NextElementData);
										NextElementData = new XElement("TextAngle", Convert.ToString(stampAnnotation.TextAngle, culture)); ElementXMLSub.Add(NextElementData);
										NextElementData = new XElement("TextFontFamily", stampAnnotation.TextFont.FontFamily); ElementXMLSub.Add(NextElementData);
										NextElementData = new XElement("TextFontSize", Convert.ToString(stampAnnotation.TextFont.FontSize, culture)); ElementXMLSub.Add(NextElementData);
										NextElementData = new XElement("TextFontIsBold", stampAnnotation.TextFont.IsBold); ElementXMLSub.Add(NextElementData);
										NextElementData = new XElement("TextFontIsItalic", stampAnnotation.TextFont.IsItalic); ElementXMLSub.Add(NextElementData);
										NextElementData = new XElement("TextFontIsStrikeout", stampAnnotation.TextFont.IsStrikeout); ElementXMLSub.Add(NextElementData);
										NextElementData = new XElement("TextFontIsUnderline", stampAnnotation.TextFont.IsUnderline); ElementXMLSub.Add(NextElementData);
										break;

									// These five types share the shape base class and write the
									// same elements.
									case SharedAnnotations.AnnotationType.ArrowAnnotation:
									case SharedAnnotations.AnnotationType.HighlightAnnotation:
									case SharedAnnotations.AnnotationType.EllipseAnnotation:
									case SharedAnnotations.AnnotationType.HideAnnotation:
									case SharedAnnotations.AnnotationType.LineAnnotation:
										var shapeAnnotation = annotation as CoreObjects.ICShapeAnnotation;
										NextElementData = new XElement("LineWidth", Convert.ToString(shapeAnnotation.LineWidth, culture)); ElementXMLSub.Add(NextElementData);
										NextElementData = new XElement("LineColor", shapeAnnotation.LineColor.ToHex()); ElementXMLSub.Add(NextElementData);
										NextElementData = new XElement("ShapeFill", shapeAnnotation.Fill); ElementXMLSub.Add(NextElementData);
										NextElementData = new XElement("ShapeFillColor", shapeAnnotation.FillColor.ToHex()); ElementXMLSub.Add(NextElementData);
										NextElementData = new XElement("ShapeFillTransparency", shapeAnnotation.FillTransparency); ElementXMLSub.Add(NextElementData);
										break;

									case SharedAnnotations.AnnotationType.OCRZoneAnnotation:
										var ocrZoneAnnotation = annotation as CoreObjects.ICOCRZoneAnnotation;
										NextElementData = new XElement("LineWidth", Convert.ToString(ocrZoneAnnotation.LineWidth, culture)); ElementXMLSub.Add(NextElementData);
										NextElementData = new XElement("LineColor", ocrZoneAnnotation.LineColor.ToHex()); ElementXMLSub.Add(NextElementData);
										NextElementData = new XElement("ShapeFill", ocrZoneAnnotation.Fill); ElementXMLSub.Add(NextElementData);
										NextElementData = new XElement("ShapeFillColor", ocrZoneAnnotation.FillColor.ToHex()); ElementXMLSub.Add(NextElementData);
										NextElementData = new XElement("ShapeFillTransparency", ocrZoneAnnotation.FillTransparency); ElementXMLSub.Add(NextElementData);
										NextElementData = new XElement("ZoneID", ocrZoneAnnotation.ZoneID); ElementXMLSub.Add(NextElementData);
										NextElementData = new XElement("AppendData", ocrZoneAnnotation.AppendData); ElementXMLSub.Add(NextElementData);
										NextElementData = new XElement("OCRType", Convert.ToInt32(ocrZoneAnnotation.OCRType).ToString()); ElementXMLSub.Add(NextElementData);
										NextElementData = new XElement("OCRLanguage", Convert.ToInt32(ocrZoneAnnotation.OCRLanguage).ToString()); ElementXMLSub.Add(NextElementData);
										NextElementData = new XElement("ApplyAnnotationOCRSettings", Convert.ToBoolean(ocrZoneAnnotation.ApplyAnnotationOCRSettings).ToString()); ElementXMLSub.Add(NextElementData);
										NextElementData = new XElement("BlackList", ocrZoneAnnotation.BlackList); ElementXMLSub.Add(NextElementData);
										NextElementData = new XElement("WhiteList", ocrZoneAnnotation.WhiteList); ElementXMLSub.Add(NextElementData);
										break;

									case SharedAnnotations.AnnotationType.BarcodeZoneAnnotation:
										var barcodeZoneAnnotation = annotation as CoreObjects.ICBarcodeZoneAnnotation;
										NextElementData = new XElement("LineWidth", Convert.ToString(barcodeZoneAnnotation.LineWidth, culture)); ElementXMLSub.Add(NextElementData);
										NextElementData = new XElement("LineColor", barcodeZoneAnnotation.LineColor.ToHex()); ElementXMLSub.Add(NextElementData);
										NextElementData = new XElement("ShapeFill", barcodeZoneAnnotation.Fill); ElementXMLSub.Add(NextElementData);
										NextElementData = new XElement("ShapeFillColor", barcodeZoneAnnotation.FillColor.ToHex()); ElementXMLSub.Add(NextElementData);
										NextElementData = new XElement("ShapeFillTransparency", barcodeZoneAnnotation.FillTransparency); ElementXMLSub.Add(NextElementData);
										NextElementData = new XElement("ZoneID", barcodeZoneAnnotation.ZoneID); ElementXMLSub.Add(NextElementData);
										NextElementData = new XElement("AppendData", barcodeZoneAnnotation.AppendData); ElementXMLSub.Add(NextElementData);
										NextElementData = new XElement("BarcodeType", Convert.ToInt32(barcodeZoneAnnotation.BarcodeType).ToString()); ElementXMLSub.Add(NextElementData);
										NextElementData = new XElement("BarcodeOrientation", Convert.ToInt32(barcodeZoneAnnotation.BarcodeOrientation).ToString()); ElementXMLSub.Add(NextElementData);
										NextElementData = new XElement("ApplyAnnotationBarcodeSettings", Convert.ToBoolean(barcodeZoneAnnotation.ApplyAnnotationBarcodeSettings).ToString()); ElementXMLSub.Add(NextElementData);
										NextElementData = new XElement("StopOnFirstResult", Convert.ToBoolean(barcodeZoneAnnotation.StopOnFirstResult).ToString()); ElementXMLSub.Add(NextElementData);
										NextElementData = new XElement("EnableCheckDigit", Convert.ToBoolean(barcodeZoneAnnotation.EnableCheckDigit).ToString()); ElementXMLSub.Add(NextElementData);
										break;

									case SharedAnnotations.AnnotationType.ZoomToZoneAnnotation:
										var zoomToZoneAnnotation = annotation as CoreObjects.ICZoomToZoneAnnotation;
										NextElementData = new XElement("LineWidth", Convert.ToString(zoomToZoneAnnotation.LineWidth, culture)); ElementXMLSub.Add(NextElementData);
										NextElementData = new XElement("LineColor", zoomToZoneAnnotation.LineColor.ToHex()); ElementXMLSub.Add(NextElementData);
										NextElementData = new XElement("ShapeFill", zoomToZoneAnnotation.Fill); ElementXMLSub.Add(NextElementData);
										NextElementData = new XElement("ShapeFillColor", zoomToZoneAnnotation.FillColor.ToHex()); ElementXMLSub.Add(NextElementData);
										NextElementData = new XElement("ShapeFillTransparency", zoomToZoneAnnotation.FillTransparency); ElementXMLSub.Add(NextElementData);
										NextElementData = new XElement("ZoneID", zoomToZoneAnnotation.ZoneID); ElementXMLSub.Add(NextElementData);
										break;

									case SharedAnnotations.AnnotationType.EmbeddedImageAnnotation:
										var embeddedImageAnnotation = annotation as CoreObjects.ICEmbeddedImageAnnotation;
										NextElementData = new XElement("IsTransparent", embeddedImageAnnotation.IsTransparent); ElementXMLSub.Add(NextElementData);
										NextElementData = new XElement("EmbeddedImage", Convert.ToBase64String(embeddedImageAnnotation.EmbeddedImage)); ElementXMLSub.Add(NextElementData);
										break;
								}
							}
						}
					}
				}

				if (true == annotationsPresent)
				{
					using (MemoryStream memoryStream = new MemoryStream())
					{
						XmlWriterSettings xws = new XmlWriterSettings();
						xws.Encoding = UTF8Encoding.UTF8;
						// No XML declaration is written; CloseOutput closes the memory stream when
						// the writer is disposed, and ToArray still works on a closed
						// MemoryStream.
						xws.OmitXmlDeclaration = true;
						xws.CloseOutput = true;
						xws.Indent = true;

						using (XmlWriter xmlWriter = XmlWriter.Create(memoryStream, xws))
						{
							DocumentXML.WriteTo(xmlWriter);
						}

						m_ImageAnnotations = memoryStream.ToArray();
						return m_ImageAnnotations;
					}
				}

			}
			catch (Exception ex)
			{
				// Save errors are reported under the name SaveAnnotations.
				if (m_ErrorOccurredEvent != null)
					m_ErrorOccurredEvent(this, "ImgAnnotations", "SaveAnnotations", ex.Message);
			}

			return null;
		}

		#endregion

		#region dispose

		/// <summary>
		/// Dispose any resources hold by this class.
		/// </summary>
		public void Dispose()
		{
			// Removes every handler SubscribeImgEditEvents added and forgets the component; a
			// second call, or a call with no component set, does nothing. Page caches keep their
			// subscriptions to this control's relay methods.
			if (null != m_ImgEditComponent)
			{
				m_ImgEditComponent.ImageLoaded -= new ImgEdit.ImageLoadedEventHandler(ImageLoadedEvent);
				m_ImgEditComponent.MouseLeftButtonDown -= new MouseButtonEventHandler(m_ImgEditComponent_MouseLeftButtonDown);
				m_ImgEditComponent.PageRepainted -= new ImgEdit.PageRepaintedEventHandler(m_ImgEditComponent_PageRepainted);
				m_ImgEditComponent.PageNavigated -= new ImgEdit.PageNavigatedEventHandler(m_ImgEditComponent_PageNavigated);
				m_ImgEditComponent.SelectionStarted -= new ImgEdit.SelectionStartedEventHandler(m_ImgEditComponent_SelectionStarted);
				m_ImgEditComponent.SelectionChanged -= new ImgEdit.SelectionEventHandler(m_ImgEditComponent_SelectionChanged);
				m_ImgEditComponent.SelectionFinished -= new ImgEdit.SelectionFinishedEventHandler(m_ImgEditComponent_SelectionFinished);
				m_ImgEditComponent.ImageClosed -= new ImgEdit.ImageClosedEventHandler(m_ImgEditComponent_ImageClosed);

				m_ImgEditComponent = null;
			}
		}

		#endregion

		#endregion

		#region protection functions

		/// <summary>
		/// Sets IsProtected on each annotation of each page cache; pages without a cache, or with a
		/// cache of another type, are skipped.
		/// </summary>
		private void SetProtectionAnnotation(Boolean IsProtected)
		{
			if (IsValidAnnotation() == true)
			{
				foreach (ICImagePage imagePage in m_ImgEditComponent.ICActualImage.ImagePages)
				{
					if (imagePage.ImageAnnotationsCache == null) { continue; }

					ICAnnotationObjects actualAnnotations = imagePage.ImageAnnotationsCache as ICAnnotationObjects;
					if (null == actualAnnotations) { continue; }
					foreach (ICAnnotationObject annotation in actualAnnotations.Items)
					{
						annotation.IsProtected = IsProtected;
					}
				}
			}
		}

		/// <summary>
		/// Single-page version; IsValidAnnotation(Int32) already creates the cache, so the extra
		/// checks only drop a cache of another type.
		/// </summary>
		private void SetProtectionAnnotation(Int32 PageIndex, Boolean IsProtected)
		{
			if ((IsValidAnnotation(PageIndex) == true) &&
				(m_ImgEditComponent.ICActualImage.ImagePages[PageIndex].ImageAnnotationsCache != null))
			{
				ICAnnotationObjects actualAnnotations = m_ImgEditComponent.ICActualImage.ImagePages[PageIndex].ImageAnnotationsCache as ICAnnotationObjects;
				if (null != actualAnnotations)
				{
					foreach (ICAnnotationObject annotation in actualAnnotations.Items)
					{
						annotation.IsProtected = IsProtected;
					}
				}
			}
		}
		#endregion

		#region helper functions

		/// <summary>
		/// Removes cache items at the given positions from the highest down, so each removal leaves
		/// the remaining positions valid: for positions 1 and 3 among five items, 3 goes first and
		/// 1 still names the same item.
		/// </summary>
		private void RemoveAnnotations(List<Int32> InexedList, ICAnnotationObjects item)
		{
			for (Int32 indexAnnotation = InexedList.Count - 1; indexAnnotation > -1; indexAnnotation--)
			{
				item.DomainRemoveAt(InexedList[indexAnnotation]);
			}
		}

		#endregion

		#region helpme menu

		/// <summary>
		/// Builds the text annotation for a drag start. A matching AddAnnotationPreview object is
		/// reused with only its bounds taken from the drag; otherwise a new one gets defaults of
		/// empty bold 28-point text, yellow line and fill, and transparency 72. Both paths end in
		/// AddNote.
		/// </summary>
		private void CreateNoteAnnotation(Point selectionLocation, ICSize selectionSize)
		{
			if ((m_AddAnnotationPreview != null) && (m_AddAnnotationPreview.AnnotationObjectType == AnnotationType.TextAnnotation))
			{
				var cachedAnnotation = m_AddAnnotationPreview as ICTextAnnotation;

				// set properties
				cachedAnnotation.Width = selectionSize.Width;
				cachedAnnotation.Height = selectionSize.Height;
				cachedAnnotation.X = selectionLocation.X;
				cachedAnnotation.Y = selectionLocation.Y;

				// add the annotation
				AddNote(cachedAnnotation);
			}
			else
			{
				// create a new note annotation
				var newAnnotation = new ICTextAnnotation();

				// set properties
				newAnnotation.Width = selectionSize.Width;
				newAnnotation.Height = selectionSize.Height;
				newAnnotation.Text = String.Empty;
				newAnnotation.TextFont.FontSize = 28;
				newAnnotation.TextFont.IsBold = true;
				newAnnotation.X = selectionLocation.X;
				newAnnotation.Y = selectionLocation.Y;
				newAnnotation.LineColor = Colors.Yellow;
				newAnnotation.FillColor = Colors.Yellow;
				newAnnotation.FillTransparency = 72;

				// add the annotation
				AddNote(newAnnotation);
			}
		}

		/// <summary>
		/// Places a stamp at the drag start only; both the reused preview and a new stamp get
		/// AutoSize, so their size follows the text rather than the drag.
		/// </summary>
		private void CreateStampAnnotation(Point selectionLocation)
		{
			if ((m_AddAnnotationPreview != null) && (m_AddAnnotationPreview.AnnotationObjectType == AnnotationType.StampAnnotation))
			{
				var cachedAnnotation = m_AddAnnotationPreview as ICStampAnnotation;
				cachedAnnotation.X = selectionLocation.X;
				cachedAnnotation.Y = selectionLocation.Y;
				cachedAnnotation.AutoSize = true;
				AddStamp(cachedAnnotation);
			}
			else
			{
				// create a new stamp annotation
				var newAnnotation = new ICStampAnnotation();

				// set properties
				newAnnotation.Text = "Sample Text";
				// The new stamp gets sample text in red, bold and 32 point, drawn at a text angle
				// of 310.
				newAnnotation.TextAngle = 310;
				newAnnotation.TextColor = Colors.Red;
				newAnnotation.TextFont.FontSize = 32;
				newAnnotation.TextFont.IsBold = true;
				newAnnotation.X = selectionLocation.X;
				newAnnotation.Y = selectionLocation.Y;
				newAnnotation.AutoSize = true;

				// add the annotation
				AddStamp(newAnnotation);
			}
		}

		/// <summary>
		/// OCR zone from the drag rectangle; a matching preview keeps its own settings and only
		/// takes its bounds, while a new zone is blue with transparency 72.
		/// </summary>
		private void CreateOCRZoneAnnotation(Point selectionLocation, ICSize selectionSize)
		{
			if ((m_AddAnnotationPreview != null) && (m_AddAnnotationPreview.AnnotationObjectType == AnnotationType.OCRZoneAnnotation))
			{
				var cachedAnnotation = m_AddAnnotationPreview as ICOCRZoneAnnotation;

				// set properties
				cachedAnnotation.Width = selectionSize.Width;
				cachedAnnotation.Height = selectionSize.Height;
				cachedAnnotation.X = selectionLocation.X;
				cachedAnnotation.Y = selectionLocation.Y;

				// add the annotation
				AddOCRZone(cachedAnnotation);
			}
			else
			{
				// create a new ocr zone annotation
				var newAnnotation = new ICOCRZoneAnnotation();

				// set properties
				newAnnotation.Width = selectionSize.Width;
				newAnnotation.Height = selectionSize.Height;
				newAnnotation.X = selectionLocation.X;
				newAnnotation.Y = selectionLocation.Y;
				newAnnotation.LineColor = Colors.Blue;
				newAnnotation.FillColor = Colors.Blue;
				newAnnotation.FillTransparency = 72;

				// add the annotation
				AddOCRZone(newAnnotation);
			}
		}

		/// <summary>
		/// Barcode zone from the drag rectangle; a new one is grey with transparency 72.
		/// </summary>
		private void CreateBarcodeZoneAnnotation(Point selectionLocation, ICSize selectionSize)
		{
			if ((m_AddAnnotationPreview != null) && (m_AddAnnotationPreview.AnnotationObjectType == AnnotationType.BarcodeZoneAnnotation))
			{
				var cachedAnnotation = m_AddAnnotationPreview as ICBarcodeZoneAnnotation;

				// set properties
				cachedAnnotation.Width = selectionSize.Width;
				cachedAnnotation.Height = selectionSize.Height;
				cachedAnnotation.X = selectionLocation.X;
				cachedAnnotation.Y = selectionLocation.Y;

				// add the annotation
				AddBarcodeZone(cachedAnnotation);
			}
			else
			{
				// create a new barcode annotation
				var newAnnotation = new ICBarcodeZoneAnnotation();

				// set properties
				newAnnotation.Width = selectionSize.Width;
				newAnnotation.Height = selectionSize.Height;
				newAnnotation.X = selectionLocation.X;
				newAnnotation.Y = selectionLocation.Y;
				newAnnotation.LineColor = Colors.Gray;
				newAnnotation.FillColor = Colors.Gray;
				newAnnotation.FillTransparency = 72;

				// add the annotation
				AddBarcodeZone(newAnnotation);
			}
		}

		/// <summary>
		/// Zoom-to-zone from the drag rectangle; a new one is red with transparency 72.
		/// </summary>
		private void CreateZoomToZoneAnnotation(Point selectionLocation, ICSize selectionSize)
		{
			if ((m_AddAnnotationPreview != null) && (m_AddAnnotationPreview.AnnotationObjectType == AnnotationType.ZoomToZoneAnnotation))
			{
				var cachedAnnotation = m_AddAnnotationPreview as ICZoomToZoneAnnotation;

				// set properties
				cachedAnnotation.Width = selectionSize.Width;
				cachedAnnotation.Height = selectionSize.Height;
				cachedAnnotation.X = selectionLocation.X;
				cachedAnnotation.Y = selectionLocation.Y;

				// add the annotation
				AddZoomToZone(cachedAnnotation);
			}
			else
			{
				// create a new zoom to zone annotation
				var newAnnotation = new ICZoomToZoneAnnotation();

				// set properties
				newAnnotation.Width = selectionSize.Width;
				newAnnotation.Height = selectionSize.Height;
				newAnnotation.X = selectionLocation.X;
				newAnnotation.Y = selectionLocation.Y;
				newAnnotation.LineColor = Colors.Red;
				newAnnotation.FillColor = Colors.Red;
				newAnnotation.FillTransparency = 72;

				// add the annotation
				AddZoomToZone(newAnnotation);
			}
		}

		/// <summary>
		/// Highlight from the drag rectangle; a new one is green with transparency 72.
		/// </summary>
		private void CreateHighlightAnnotation(Point selectionLocation, ICSize selectionSize)
		{
			if ((m_AddAnnotationPreview != null) && (m_AddAnnotationPreview.AnnotationObjectType == AnnotationType.HighlightAnnotation))
			{
				var cachedAnnotation = m_AddAnnotationPreview as ICHighlightAnnotation;

				// set properties
				cachedAnnotation.Width = selectionSize.Width;
				cachedAnnotation.Height = selectionSize.Height;
				cachedAnnotation.X = selectionLocation.X;
				cachedAnnotation.Y = selectionLocation.Y;

				// add the annotation
				AddHighlight(m_AddAnnotationPreview as ICHighlightAnnotation);
			}
			else
			{
				// create a new highlight annotation
				var newAnnotation = new ICHighlightAnnotation();

				// set properties
				newAnnotation.Width = selectionSize.Width;
				newAnnotation.Height = selectionSize.Height;
				newAnnotation.X = selectionLocation.X;
				newAnnotation.Y = selectionLocation.Y;
				newAnnotation.LineColor = Colors.Green;
				newAnnotation.FillColor = Colors.Green;
				newAnnotation.FillTransparency = 72;

				// add the annotation
				AddHighlight(newAnnotation);
			}
		}

		/// <summary>
		/// Hide area from the drag rectangle; a new one is black and, unlike the other box types,
		/// keeps its class default fill transparency.
		/// </summary>
		private void CreateHideAnnotation(Point selectionLocation, ICSize selectionSize)
		{
			if ((m_AddAnnotationPreview != null) && (m_AddAnnotationPreview.AnnotationObjectType == AnnotationType.HideAnnotation))
			{
				var cachedAnnotation = m_AddAnnotationPreview as ICHideAnnotation;

				// set properties
				cachedAnnotation.Width = selectionSize.Width;
				cachedAnnotation.Height = selectionSize.Height;
				cachedAnnotation.X = selectionLocation.X;
				cachedAnnotation.Y = selectionLocation.Y;

				// add the annotation
				AddHide(m_AddAnnotationPreview as ICHideAnnotation);
			}
			else
			{
				// create a new hide annotation
				var newAnnotation = new ICHideAnnotation();

				// set properties
				newAnnotation.Width = selectionSize.Width;
				newAnnotation.Height = selectionSize.Height;
				newAnnotation.X = selectionLocation.X;
				newAnnotation.Y = selectionLocation.Y;
				newAnnotation.LineColor = Colors.Black;
				newAnnotation.FillColor = Colors.Black;

				// add the annotation
				AddHide(newAnnotation);
			}
		}

		/// <summary>
		/// Ellipse from the drag rectangle; a new one is orange with transparency 72.
		/// </summary>
		private void CreateEllipseAnnotation(Point selectionLocation, ICSize selectionSize)
		{
			if ((m_AddAnnotationPreview != null) && (m_AddAnnotationPreview.AnnotationObjectType == AnnotationType.EllipseAnnotation))
			{
				var cachedAnnotation = m_AddAnnotationPreview as ICEllipseAnnotation;

				// set properties
				cachedAnnotation.Width = selectionSize.Width;
				cachedAnnotation.Height = selectionSize.Height;
				cachedAnnotation.X = selectionLocation.X;
				cachedAnnotation.Y = selectionLocation.Y;

				// add the annotation
				AddEllipse(m_AddAnnotationPreview as ICEllipseAnnotation);
			}
			else
			{
				// create a new ellipse annotation
				var newAnnotation = new ICEllipseAnnotation();

				// set properties
				newAnnotation.Width = selectionSize.Width;
				newAnnotation.Height = selectionSize.Height;
				newAnnotation.X = selectionLocation.X;
				newAnnotation.Y = selectionLocation.Y;
				newAnnotation.LineColor = Colors.Orange;
				newAnnotation.FillColor = Colors.Orange;
				newAnnotation.FillTransparency = 72;

				// add the annotation
				AddEllipse(newAnnotation);
			}
		}

		/// <summary>
		/// Line whose width and height from the drag are its extent from X and Y; a new line is
		/// green with transparency 255 rather than the 72 used for areas.
		/// </summary>
		private void CreateLineAnnotation(Point selectionLocation, ICSize selectionSize)
		{
			if ((m_AddAnnotationPreview != null) && (m_AddAnnotationPreview.AnnotationObjectType == AnnotationType.LineAnnotation))
			{
				var cachedAnnotation = m_AddAnnotationPreview as ICLineAnnotation;

				// set properties
				cachedAnnotation.Width = selectionSize.Width;
				cachedAnnotation.Height = selectionSize.Height;
				cachedAnnotation.X = selectionLocation.X;
				cachedAnnotation.Y = selectionLocation.Y;

				// add the annotation
				AddLine(m_AddAnnotationPreview as ICLineAnnotation);
			}
			else
			{
				// create a new line annotation
				var newAnnotation = new ICLineAnnotation();

				// set properties
				newAnnotation.Width = selectionSize.Width;
				newAnnotation.Height = selectionSize.Height;
				newAnnotation.X = selectionLocation.X;
				newAnnotation.Y = selectionLocation.Y;
				newAnnotation.LineColor = Colors.Green;
				newAnnotation.FillColor = Colors.Green;
				newAnnotation.FillTransparency = 255;

				// add the annotation
				AddLine(newAnnotation);
			}
		}

		/// <summary>
		/// Arrow built like the line; a new arrow is red with transparency 255.
		/// </summary>
		private void CreateArrowAnnotation(Point selectionLocation, ICSize selectionSize)
		{
			if ((m_AddAnnotationPreview != null) && (m_AddAnnotationPreview.AnnotationObjectType == AnnotationType.ArrowAnnotation))
			{
				var cachedAnnotation = m_AddAnnotationPreview as ICArrowAnnotation;

				// set properties
				cachedAnnotation.Width = selectionSize.Width;
				cachedAnnotation.Height = selectionSize.Height;
				cachedAnnotation.X = selectionLocation.X;
				cachedAnnotation.Y = selectionLocation.Y;

				// add the annotation
				AddArrow(m_AddAnnotationPreview as ICArrowAnnotation);
			}
			else
			{
				// create a new arrow annotation
				var newAnnotation = new ICArrowAnnotation();

				// set properties
				newAnnotation.Width = selectionSize.Width;
				newAnnotation.Height = selectionSize.Height;
				newAnnotation.X = selectionLocation.X;
				newAnnotation.Y = selectionLocation.Y;
				newAnnotation.LineColor = Colors.Red;
				newAnnotation.FillColor = Colors.Red;
				newAnnotation.FillTransparency = 255;

				// add the annotation
				AddArrow(newAnnotation);
			}
		}

		/// <summary>
		/// Embedded image from the drag rectangle; a new one takes its picture bytes from an
		/// embedded resource through Helper.GetResourceObject.
		/// </summary>
		private void CreateEmbeddedImageAnnotation(Point selectionLocation, ICSize selectionSize)
		{
			if ((m_AddAnnotationPreview != null) && (m_AddAnnotationPreview.AnnotationObjectType == AnnotationType.EmbeddedImageAnnotation))
			{
				var cachedAnnotation = m_AddAnnotationPreview as ICEmbeddedImageAnnotation;

				// set properties
				cachedAnnotation.Width = selectionSize.Width;
				cachedAnnotation.Height = selectionSize.Height;
				cachedAnnotation.X = selectionLocation.X;
				cachedAnnotation.Y = selectionLocation.Y;

				// add the annotation
				AddEmbeddedImage(m_AddAnnotationPreview as ICEmbeddedImageAnnotation);
			}
			else
			{
				// create a new embedded image annotation
				var newAnnotation = new ICEmbeddedImageAnnotation();

				// set properties
				newAnnotation.Width = selectionSize.Width;
				newAnnotation.Height = selectionSize.Height;
				newAnnotation.X = selectionLocation.X;
				newAnnotation.Y = selectionLocation.Y;
				newAnnotation.EmbeddedImage = Helper.GetResourceObject("CyraNia.Resources.Images.bar_nav_buttons_annotation_add.png", "CreateEmbeddedImageAnnotation");

				// add the annotation
				AddEmbeddedImage(newAnnotation);
			}
		}
		#endregion

		/// <summary>
		/// Selects annotation groups for drawing and saving; its numeric values, All 0, Annotation
		/// 1 and AnnotationZones 2, are cast directly to the cache's DrawAnnotationsType.
		/// </summary>
		public enum ObjectsType
		{
			/// <summary>
			/// Represents the All ICAnnotationObjects type settings.
			/// </summary>
			All,
			/// <summary>
			/// Represents the Annotation ICAnnotationObjects type settings.
			/// </summary>
			Annotation,
			/// <summary>
			/// Represents the Annotation Zone ICAnnotationObjects type settings.
			/// </summary>
			AnnotationZones
		}

		#region event delegates
		/// <summary>
		/// When occurs when an annotation is selected on the ImageEditComponent UI container.
		/// </summary>
		/// <param name="AnnotationObject">The annotation object selected.</param>
		public delegate void SelectedAnnotationEventHandler(Object sender, ICAnnotationObject AnnotationObject);

		/// <summary>
		/// Occurs every time an annotation is double clicked.
		/// </summary>
		/// <param name="AnnotationObject">The annotation object to be selected.</param>
		public delegate void AnnotationDoubleClickEventHandler(Object sender, ICAnnotationObject AnnotationObject);

		/// <summary>
		/// Occurs when an annotation is added to the ImageEditComponent UI container.
		/// </summary>
		/// <param name="AnnotationObject">The annotation object to add.</param>
		public delegate void AnnotationAddedEventHandler(Object sender, ICAnnotationObject AnnotationObject);

		/// <summary>
		/// Occurs when the properties of an ICAnnotationObject class is changed.
		/// </summary>
		/// <param name="sender">The changed annotation object, if any.</param>
		/// <param name="PageIndex">The image index of the annotation parent page.</param>
		public delegate void AnnotationChangedEventHandler(Object sender, Int32 PageIndex);

		/// <summary>
		/// Occurs when an annotation loses focus (mouse up) on the ImageEditComponent UI container.
		/// </summary>
		/// <param name="sender">The annotation object being layout.</param>
		/// <param name="AnnotationPosition">The new annotation position (X,Y).</param>
		/// <param name="AnnotationSize">The new annotation size (Width,Height).</param>
		public delegate void AnnotationLayoutChangedEventHandler(Object sender, Point AnnotationPosition, ICSize AnnotationSize);

		/// <summary>
		/// Occurs when an annotation is deleted on the ImageEditComponent UI container.
		/// </summary>
		/// <param name="sender">The component that removed the annotation.</param>
		public delegate void AnnotationDeletedEventHandler(Object sender);

		/// <summary>
		/// Occurs when an error exists in the assembly.
		/// </summary>
		/// <param name="ControlName">The component that raised this exception</param>
		/// <param name="MethodName">The method that raised this exception.</param>
		/// <param name="ErrorMessage">The description of the error.</param>
		public delegate void ErrorOccurredEventHandler(Object sender, String ControlName, String MethodName, String ErrorMessage);
		#endregion
	}
}
