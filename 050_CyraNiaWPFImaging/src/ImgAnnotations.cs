/*
 * Connects annotation editing to an ImgEdit image viewer by turning the viewer's mouse, selection
 * and page events into annotation actions. A selection start creates an annotation of the armed
 * currentAnnotationType at the dragged spot, or extends the selected line-segments or free-draw
 * annotation. Selection changes redraw it, and selection finish completes it and takes the viewer
 * out of annotation-selection mode. On page navigation and repaint, pending edits on the page
 * being left are accepted and reported through AnnotationChanged, and the newly selected page's
 * annotation collection is attached to the canvas, shown, subscribed and restored. The fields
 * previousPage, pageChangePending, skipAnnotationRestore and previousSelectionType carry state
 * from one event to the next, so the handlers depend on each other's side effects.
 */
using CyraNia.WPF.AppResources;
using CyraNia.WPF.Imaging.Annotations;
using CyraNia.WPF.Imaging.Annotations.Objects;
using CyraNia.WPF.ImgEdit;
using CyraNia.WPF.Utilities;
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace CyraNia.WPF.Imaging
{
  public partial class ImgAnnotations : Control, IDisposable
  {
    /// <summary>
    /// Required template part; OnApplyTemplate throws when the applied template does not supply it.
    /// </summary>
    private Grid annotationsGrid;
    /// <summary>
    /// Optional template part; when present it is given the stamp image from the assembly
    /// resources.
    /// </summary>
    private System.Windows.Controls.Image stampImage;
    /// <summary>
    /// The viewer whose events drive this control. Most handlers dereference it without a null
    /// check, and HasImage guards only some of them.
    /// </summary>
    private ImgEdit imageEdit;
    /// <summary>
    /// The annotation type used by the next selection start. Single-shot types return to None after
    /// one annotation is added. Line-segments and free-draw stay armed so that later selections
    /// keep extending the same annotation.
    /// </summary>
    private AnnotationType currentAnnotationType;
    /// <summary>
    /// Last value accepted by OnAnnotationSelected. Its type decides whether a selection start adds
    /// a new line-segments or free-draw annotation or extends this one.
    /// </summary>
    private ICAnnotationObject selectedAnnotation;
    private ICAnnotationObject copiedAnnotation;
    private byte[] copiedAnnotationData;
    private ImgAnnotations.ObjectsType objectsType;
    /// <summary>
    /// Page whose annotation collection is currently on the canvas. Leaving it triggers a commit of
    /// its changes, and the repaint handler compares it with SelectedPage to detect a page switch.
    /// </summary>
    private int previousPage;
    /// <summary>
    /// When true, the next repaint is consumed without touching annotations. Selection finish and a
    /// right-button press during free drawing fire the pending page-changed event and clear the
    /// flag.
    /// </summary>
    private bool pageChangePending;
    /// <summary>
    /// Viewer selection type saved when an annotation becomes selected and put back when the
    /// selection is cleared.
    /// </summary>
    private ICSelectionType previousSelectionType;
    private static readonly object syncRoot;
    /// <summary>
    /// Set when the image closes so that exactly one following repaint skips
    /// RestorePageAnnotations; the repaint handler clears it again.
    /// </summary>
    private bool skipAnnotationRestore;
    /// <summary>
    /// Backing delegates for the public events below; the raise helpers read them and the event
    /// accessors update them.
    /// </summary>
    private ImgAnnotations.SelectedAnnotationEventHandler selectedAnnotationHandler;
    private ImgAnnotations.AnnotationDoubleClickEventHandler annotationDoubleClickHandler;
    private ImgAnnotations.AnnotationAddedEventHandler annotationAddedHandler;
    private ImgAnnotations.AnnotationChangedEventHandler annotationChangedHandler;
    private ImgAnnotations.AnnotationLayoutChangedEventHandler annotationLayoutChangedHandler;
    private ImgAnnotations.AnnotationDeletedEventHandler annotationDeletedHandler;
    private ImgAnnotations.ErrorOccurredEventHandler errorOccurredHandler;

    /// <summary>
    /// Creates the shared lock object once per type and registers ImgAnnotations as its own default
    /// style key, so WPF looks up the control's theme style by this type.
    /// </summary>
    static ImgAnnotations()
    {
      ImgAnnotations.syncRoot = new object();
      FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof (ImgAnnotations), (PropertyMetadata) new FrameworkPropertyMetadata((object) typeof (ImgAnnotations)));
    }

    /// <summary>
    /// Standard dispose pattern: runs the managed cleanup, then tells the garbage collector no
    /// finalizer run is needed.
    /// </summary>
    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize((object) this);
    }

    /// <summary>
    /// Cleanup runs only when disposing. It always detaches Loaded, and detaches the viewer
    /// handlers only if a viewer is set. Each removal builds a new delegate, which still matches
    /// the subscribed one because delegate equality compares target and method.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      if (!disposing)
        return;
      this.Loaded -= new RoutedEventHandler(this.ImgAnnotations_Loaded);
      if (this.imageEdit == null)
        return;
      this.imageEdit.MouseLeftButtonDown -= new MouseButtonEventHandler(this.ImageEdit_MouseLeftButtonDown);
      this.imageEdit.ImageLoaded -= new ImgEdit.ImageLoadedEventHandler(this.ImageEdit_ImageLoaded);
      this.imageEdit.PageRepainted -= new ImgEdit.PageRepaintedEventHandler(this.ImageEdit_PageRepainted);
      this.imageEdit.PageNavigated -= new ImgEdit.PageNavigatedEventHandler(this.ImageEdit_PageNavigated);
      this.imageEdit.SelectionStarted -= new ImgEdit.SelectionStartedEventHandler(this.ImageEdit_SelectionStarted);
      this.imageEdit.SelectionChanged -= new ImgEdit.SelectionEventHandler(this.ImageEdit_SelectionChanged);
      this.imageEdit.SelectionFinished -= new ImgEdit.SelectionFinishedEventHandler(this.ImageEdit_SelectionFinished);
      this.imageEdit.SelectionMouseDown -= new ImgEdit.SelectionMouseDownEventHandler(this.ImageEdit_SelectionMouseDown);
      this.imageEdit.SelectionMouseMove -= new ImgEdit.SelectionMouseMoveEventHandler(this.ImageEdit_SelectionMouseMove);
    }

    /// <summary>
    /// Forces left-to-right layout. Outside the designer it collapses the control, so it stays
    /// visible at design time but takes no space at run time.
    /// </summary>
    protected void ImgAnnotations_Loaded(object sender, RoutedEventArgs e)
    {
      this.FlowDirection = FlowDirection.LeftToRight;
      if (Helper.IsInDesignMode)
        return;
      this.Visibility = Visibility.Collapsed;
    }

    /// <summary>
    /// Looks up the template parts after the base template is applied. A missing grid is fatal,
    /// while a missing stamp image is simply skipped.
    /// </summary>
    public override void OnApplyTemplate()
    {
      base.OnApplyTemplate();
      this.annotationsGrid = this.GetTemplateChild("PART_AnnotationsGrid") as Grid;
      if (this.annotationsGrid == null)
        throw new Exception("Template is missing the PART_AnnotationsGrid Grid element!");
      this.stampImage = this.GetTemplateChild("PART_StampImage") as System.Windows.Controls.Image;
      if (this.stampImage == null)
        return;
      this.stampImage.Source = (ImageSource) Helper.GetResourceImage("/Resources/generic_stamp.png", "CyraNia.WPF.ImgAnnotations");
    }

    /// <summary>
    /// Returns early when the selection is not changing (both null, or equal), so a repeated
    /// selection does not overwrite the saved viewer selection type. A non-null annotation saves
    /// the viewer's type and switches it to None so that viewer selections do not compete with the
    /// annotation; clearing the selection restores the saved type. Handlers run before the field is
    /// updated, so during the callback selectedAnnotation still holds the old value.
    /// </summary>
    private void OnAnnotationSelected(ICAnnotationObject annotation)
    {
      if (this.selectedAnnotation == null && annotation == null || this.selectedAnnotation != null && annotation != null && this.selectedAnnotation.Equals((object) annotation))
        return;
      if (this.imageEdit != null)
      {
        if (annotation != null)
        {
          this.previousSelectionType = this.imageEdit.EnableSelectionType;
          this.imageEdit.EnableSelectionType = ICSelectionType.None;
        }
        else
          this.imageEdit.EnableSelectionType = this.previousSelectionType;
      }
      if (this.selectedAnnotationHandler != null)
        this.selectedAnnotationHandler((object) this, annotation);
      this.selectedAnnotation = annotation;
    }

    /// <summary>
    /// Raises AnnotationDoubleClick only when a handler is attached.
    /// </summary>
    private void OnAnnotationDoubleClick(ICAnnotationObject annotation)
    {
      if (this.annotationDoubleClickHandler == null)
        return;
      this.annotationDoubleClickHandler((object) this, annotation);
    }

    /// <summary>
    /// Forwards the new location and size to AnnotationLayoutChanged subscribers; unlike the other
    /// helpers, the annotation itself is passed as the sender.
    /// </summary>
    private void OnAnnotationLayoutChanged(ICAnnotationObject annotation, Point location, ICSize size)
    {
      if (this.annotationLayoutChangedHandler == null)
        return;
      this.annotationLayoutChangedHandler(annotation, location, size);
    }

    /// <summary>
    /// Acts only for a loaded image and an annotation that reports changes. It fires the
    /// page-changed event for the selected page and clears that page's dirty flag before notifying
    /// subscribers with the owner's page index.
    /// </summary>
    private void OnAnnotationEdited(ICAnnotationObject annotation)
    {
      if (!this.HasImage() || annotation == null || !annotation.HasChanged())
        return;
      this.imageEdit.ImageManager.FirePageChangedEvent(this.imageEdit.SelectedPage);
      this.GetAnnotations(this.imageEdit.SelectedPage).IsDirty = false;
      if (this.annotationChangedHandler == null)
        return;
      this.annotationChangedHandler((object) annotation, annotation.GetOwner().PageIndex);
    }

    /// <summary>
    /// A left click on the viewer outside annotation-selection mode deselects every annotation on
    /// the current page and redraws them. The null-conditional calls skip pages whose cache is not
    /// an annotation collection.
    /// </summary>
    private void ImageEdit_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      if (!this.HasImage() || this.imageEdit.EnableSelectionType == ICSelectionType.AnnotationSelection)
        return;
      ICAnnotationObjects annotationObjects = this.imageEdit.ImageManager.ICImage.ImagePages[this.imageEdit.SelectedPage].ImageAnnotationsCache as ICAnnotationObjects;
      annotationObjects?.DeselectAll(true);
      annotationObjects?.Refresh();
    }

    /// <summary>
    /// State is reset before the refresh, so the new image's annotations do not inherit selection
    /// or copy state from the previous image.
    /// </summary>
    private void ImageEdit_ImageLoaded(object sender)
    {
      this.ResetState();
      this.RefreshAnnotations();
    }

    /// <summary>
    /// A pending page change uses up this repaint and does nothing else. Otherwise, edits on the
    /// page being left are accepted and reported with a null annotation, and then the selected page
    /// is set up. Example: previousPage 2, SelectedPage 3: page 2's changes are accepted and the
    /// handler gets (null, 2); page 3's collection is given the canvas as owner and added to it;
    /// previousPage becomes 3. A later repaint of page 3 skips SetOwner and AddToCanvas but still
    /// shows, subscribes and restores.
    /// </summary>
    private void ImageEdit_PageRepainted(object sender)
    {
      if (this.pageChangePending)
      {
        this.pageChangePending = false;
      }
      else
      {
        if (this.IsValidPage(this.previousPage) && (this.imageEdit.ImageManager.ICImage.ImagePages[this.previousPage].ImageAnnotationsCache as ICAnnotationObjects)?.HasChanges() == true)
        {
          (this.imageEdit.ImageManager.ICImage.ImagePages[this.previousPage].ImageAnnotationsCache as ICAnnotationObjects)?.AcceptChanges();
          if (this.annotationChangedHandler != null)
            this.annotationChangedHandler((object) null, this.previousPage);
        }
        // Nothing is shown for an out-of-range page, and previousPage then keeps its old value.
        if (!this.IsValidPage(this.imageEdit.SelectedPage))
          return;
        ICAnnotationObjects annotationObjects = this.imageEdit.ImageManager.ICImage.ImagePages[this.imageEdit.SelectedPage].ImageAnnotationsCache as ICAnnotationObjects;
        // The collection is attached to the canvas only on a real page switch, so repeated
        // repaints of the same page do not add it again.
        if (this.previousPage != this.imageEdit.SelectedPage)
        {
          annotationObjects?.SetOwner((DependencyObject) this.imageEdit.ImageEditCanvas);
          annotationObjects?.AddToCanvas((UIElement) this.imageEdit.ImageEditCanvas);
        }
        this.ShowPageAnnotations(this.imageEdit.SelectedPage);
        this.previousPage = this.imageEdit.SelectedPage;
        this.SubscribeAnnotations(annotationObjects, this.imageEdit.ImageManager.ICImage.ImagePages[this.imageEdit.SelectedPage]);
        if (!this.skipAnnotationRestore)
          this.RestorePageAnnotations(this.imageEdit.SelectedPage);
        // Cleared unconditionally so that the skip requested by ImageEdit_ImageClosed lasts for
        // one repaint only.
        this.skipAnnotationRestore = false;
      }
    }

    /// <summary>
    /// Uses previousPage, which only the repaint handler advances, to name the page being left. It
    /// returns unless that page is valid and its annotation collection reports changes.
    /// </summary>
    private void ImageEdit_PageNavigated(object sender, int page)
    {
      if (!this.IsValidPage(this.previousPage) || (this.imageEdit.ImageManager.ICImage.ImagePages[this.previousPage].ImageAnnotationsCache as ICAnnotationObjects)?.HasChanges() != true)
        return;
      (this.imageEdit.ImageManager.ICImage.ImagePages[this.previousPage].ImageAnnotationsCache as ICAnnotationObjects)?.AcceptChanges();
      // The page-changed event, the dirty reset and the handler all apply to the previous page.
      this.imageEdit.ImageManager.FirePageChangedEvent(this.previousPage);
      this.GetAnnotations(this.previousPage).IsDirty = false;
      if (this.annotationChangedHandler == null)
        return;
      this.annotationChangedHandler((object) null, this.previousPage);
    }

    /// <summary>
    /// Acts only in annotation-selection mode and dispatches on the armed type. Box-shaped types
    /// take the start point and the selection size converted to ICSize, while the stamp takes only
    /// the start point. Each of these disarms the type so the next drag goes back to normal
    /// selection.
    /// </summary>
    private void ImageEdit_SelectionStarted(object sender, SelectionEventArgs e)
    {
      if (this.imageEdit.EnableSelectionType != ICSelectionType.AnnotationSelection)
        return;
      switch (this.currentAnnotationType)
      {
        case AnnotationType.StampAnnotation:
          this.AddStampAnnotation(e.StartSelectionLocation);
          this.currentAnnotationType = AnnotationType.None;
          break;
        case AnnotationType.TextAnnotation:
          this.AddTextAnnotation(e.StartSelectionLocation, e.SelectionSize.ToICSize());
          this.currentAnnotationType = AnnotationType.None;
          break;
        case AnnotationType.OCRZoneAnnotation:
          this.AddOcrZoneAnnotation(e.StartSelectionLocation, e.SelectionSize.ToICSize());
          this.currentAnnotationType = AnnotationType.None;
          break;
        case AnnotationType.BarcodeZoneAnnotation:
          this.AddBarcodeZoneAnnotation(e.StartSelectionLocation, e.SelectionSize.ToICSize());
          this.currentAnnotationType = AnnotationType.None;
          break;
        case AnnotationType.ZoomToZoneAnnotation:
          this.AddZoomToZoneAnnotation(e.StartSelectionLocation, e.SelectionSize.ToICSize());
          this.currentAnnotationType = AnnotationType.None;
          break;
        case AnnotationType.HighlightAnnotation:
          this.AddHighlightAnnotation(e.StartSelectionLocation, e.SelectionSize.ToICSize());
          this.currentAnnotationType = AnnotationType.None;
          break;
        case AnnotationType.HideAnnotation:
          this.AddHideAnnotation(e.StartSelectionLocation, e.SelectionSize.ToICSize());
          this.currentAnnotationType = AnnotationType.None;
          break;
        case AnnotationType.EllipseAnnotation:
          this.AddEllipseAnnotation(e.StartSelectionLocation, e.SelectionSize.ToICSize());
          this.currentAnnotationType = AnnotationType.None;
          break;
        case AnnotationType.LineAnnotation:
          this.AddLineAnnotation(e.StartSelectionLocation, e.SelectionSize.ToICSize());
          this.currentAnnotationType = AnnotationType.None;
          break;
        case AnnotationType.ArrowAnnotation:
          this.AddArrowAnnotation(e.StartSelectionLocation, e.SelectionSize.ToICSize());
          this.currentAnnotationType = AnnotationType.None;
          break;
        case AnnotationType.EmbeddedImageAnnotation:
          this.AddEmbeddedImageAnnotation(e.StartSelectionLocation, e.SelectionSize.ToICSize());
          this.currentAnnotationType = AnnotationType.None;
          break;
        case AnnotationType.LineSegmentsAnnotation:
          // Line segments: a selection rejected by IsValidSelection is ignored. Without a selected
          // line-segments annotation a new one is started; otherwise the drag appends a segment to
          // it. The type stays armed for further segments.
          if (!this.IsValidSelection(e.StartSelectionLocation, e.EndSelectionLocation))
            break;
          if (this.selectedAnnotation == null || this.selectedAnnotation.AnnotationObjectType != AnnotationType.LineSegmentsAnnotation)
          {
            // The viewer property is set by name through the reflection helper, so this string
            // must match the property's name on ImgEdit.
            Utilities.Reflection.Helper.SetPropertyValue((object) this.imageEdit, "HasOnGoingTransaction", (object) true);
            this.AddLineSegmentsAnnotation(e.StartSelectionLocation, e.SelectionSize.ToICSize());
            break;
          }
          // This call receives the raw selection size, not the ICSize conversion used by the other
          // types.
          this.AddLineSegment(this.selectedAnnotation as ICLineSegmentsAnnotation, e.StartSelectionLocation, e.SelectionSize);
          break;
        // Free draw follows the same pattern as line segments: start a new annotation, or add the
        // start point to the selected one.
        case AnnotationType.FreeDrawAnnotation:
          if (!this.IsValidSelection(e.StartSelectionLocation, e.EndSelectionLocation))
            break;
          if (this.selectedAnnotation == null || this.selectedAnnotation.AnnotationObjectType != AnnotationType.FreeDrawAnnotation)
          {
            this.AddFreeDrawAnnotation(e.StartSelectionLocation, true);
            break;
          }
          this.AddFreeDrawPoint(this.selectedAnnotation as ICFreeDrawAnnotation, e.StartSelectionLocation);
          break;
      }
    }

    /// <summary>
    /// Outside annotation-selection mode, selection drags belong to the viewer and are not
    /// forwarded to UpdateDrawing.
    /// </summary>
    private void ImageEdit_SelectionChanged(object sender, SelectionEventArgs e)
    {
      if (this.imageEdit.EnableSelectionType != ICSelectionType.AnnotationSelection)
        return;
      this.UpdateDrawing(e);
    }

    /// <summary>
    /// Finishing a drag finalizes the selected annotation. Text becomes editable, and a
    /// line-segments annotation completes its line and fires page-changed. Free draw ends its
    /// stroke, fires page-changed and returns at once, so annotation-selection mode stays on and
    /// further strokes can be drawn. In the other cases a pending page change is flushed and the
    /// viewer leaves annotation-selection mode.
    /// </summary>
    private void ImageEdit_SelectionFinished(object sender, SelectionEventArgs e)
    {
      if (this.selectedAnnotation != null)
      {
        switch (this.selectedAnnotation.AnnotationObjectType)
        {
          case AnnotationType.TextAnnotation:
            ((ICTextAnnotation) this.selectedAnnotation).EnableAnnotationEdit();
            break;
          case AnnotationType.LineSegmentsAnnotation:
            ((ICLineSegmentsAnnotation) this.selectedAnnotation).CompleteLine();
            this.imageEdit.ImageManager.FirePageChangedEvent(this.imageEdit.SelectedPage);
            break;
          case AnnotationType.FreeDrawAnnotation:
            ((ICFreeDrawAnnotation) this.selectedAnnotation).EndStroke();
            this.imageEdit.ImageManager.FirePageChangedEvent(this.imageEdit.SelectedPage);
            return;
        }
        if (this.pageChangePending)
        {
          this.imageEdit.ImageManager.FirePageChangedEvent(this.imageEdit.SelectedPage);
          this.pageChangePending = false;
        }
      }
      if (this.imageEdit.EnableSelectionType != ICSelectionType.AnnotationSelection)
        return;
      this.imageEdit.EnableSelectionType = ICSelectionType.None;
    }

    /// <summary>
    /// A right-button press during free drawing is what ends free-draw mode, because
    /// ImageEdit_SelectionFinished returns without switching the selection type off. It flushes any
    /// pending page change, then sets the selection type to None.
    /// </summary>
    private void ImageEdit_SelectionMouseDown(object sender, Point location)
    {
      if (this.selectedAnnotation == null || this.selectedAnnotation.AnnotationObjectType != AnnotationType.FreeDrawAnnotation || Mouse.RightButton != MouseButtonState.Pressed)
        return;
      if (this.pageChangePending)
      {
        this.imageEdit.ImageManager.FirePageChangedEvent(this.imageEdit.SelectedPage);
        this.pageChangePending = false;
      }
      if (this.imageEdit.EnableSelectionType != ICSelectionType.AnnotationSelection)
        return;
      this.imageEdit.EnableSelectionType = ICSelectionType.None;
    }

    /// <summary>
    /// While free drawing, a move with the left button held adds the pointer location as a point; a
    /// move without it ends the current stroke.
    /// </summary>
    private void ImageEdit_SelectionMouseMove(object sender, Point location)
    {
      if (this.selectedAnnotation == null || this.selectedAnnotation.AnnotationObjectType != AnnotationType.FreeDrawAnnotation)
        return;
      if (Mouse.LeftButton == MouseButtonState.Pressed)
        this.AddFreeDrawPoint(this.selectedAnnotation as ICFreeDrawAnnotation, location);
      else
        (this.selectedAnnotation as ICFreeDrawAnnotation).EndStroke();
    }

    /// <summary>
    /// Clears the selection and copy references directly, without OnAnnotationSelected, so no
    /// SelectedAnnotation event is raised and the saved viewer selection type is not restored here.
    /// The skip flag stops the next repaint from restoring annotations from the closed image.
    /// </summary>
    private void ImageEdit_ImageClosed(object sender)
    {
      if (this.selectedAnnotation != null)
        this.selectedAnnotation = (ICAnnotationObject) null;
      if (this.copiedAnnotation != null)
        this.copiedAnnotation = (ICAnnotationObject) null;
      if (this.copiedAnnotationData != null)
        this.copiedAnnotationData = (byte[]) null;
      this.ResetEditingState();
      this.skipAnnotationRestore = true;
    }

    /// <summary>
    /// Lock-free add: it reads the current delegate, builds the combined list, and stores it only
    /// if the field still holds what was read; if another thread changed the field, the loop
    /// retries with the newer value. Subscribers receive this control and the annotation, or null
    /// when the selection is cleared.
    /// </summary>
    [Category("ImgAnnotations")]
    [Description("Occurs every time an annotation is selected.")]
    public event ImgAnnotations.SelectedAnnotationEventHandler SelectedAnnotation
    {
      add
      {
        ImgAnnotations.SelectedAnnotationEventHandler selectedAnnotationEventHandler1 = this.selectedAnnotationHandler;
        ImgAnnotations.SelectedAnnotationEventHandler selectedAnnotationEventHandler2;
        do
        {
          selectedAnnotationEventHandler2 = selectedAnnotationEventHandler1;
          selectedAnnotationEventHandler1 = Interlocked.CompareExchange<ImgAnnotations.SelectedAnnotationEventHandler>(ref this.selectedAnnotationHandler, (ImgAnnotations.SelectedAnnotationEventHandler) Delegate.Combine((Delegate) selectedAnnotationEventHandler2, (Delegate) value), selectedAnnotationEventHandler2);
        }
        while (selectedAnnotationEventHandler1 != selectedAnnotationEventHandler2);
      }
      // Same retry loop using Delegate.Remove. Removing the last handler leaves the field null,
      // which the raise helper checks before invoking.
      remove
      {
        ImgAnnotations.SelectedAnnotationEventHandler selectedAnnotationEventHandler1 = this.selectedAnnotationHandler;
        ImgAnnotations.SelectedAnnotationEventHandler selectedAnnotationEventHandler2;
        do
        {
          selectedAnnotationEventHandler2 = selectedAnnotationEventHandler1;
          selectedAnnotationEventHandler1 = Interlocked.CompareExchange<ImgAnnotations.SelectedAnnotationEventHandler>(ref this.selectedAnnotationHandler, (ImgAnnotations.SelectedAnnotationEventHandler) Delegate.Remove((Delegate) selectedAnnotationEventHandler2, (Delegate) value), selectedAnnotationEventHandler2);
        }
        while (selectedAnnotationEventHandler1 != selectedAnnotationEventHandler2);
      }
    }

    /// <summary>
    /// Raised through OnAnnotationDoubleClick; the accessors use the same compare-and-swap loop as
    /// SelectedAnnotation.
    /// </summary>
    [Description("Occurs every time an annotation is double clicked.")]
    [Category("ImgAnnotations")]
    public event ImgAnnotations.AnnotationDoubleClickEventHandler AnnotationDoubleClick
    {
      add
      {
        ImgAnnotations.AnnotationDoubleClickEventHandler clickEventHandler1 = this.annotationDoubleClickHandler;
        ImgAnnotations.AnnotationDoubleClickEventHandler clickEventHandler2;
        do
        {
          clickEventHandler2 = clickEventHandler1;
          clickEventHandler1 = Interlocked.CompareExchange<ImgAnnotations.AnnotationDoubleClickEventHandler>(ref this.annotationDoubleClickHandler, (ImgAnnotations.AnnotationDoubleClickEventHandler) Delegate.Combine((Delegate) clickEventHandler2, (Delegate) value), clickEventHandler2);
        }
        while (clickEventHandler1 != clickEventHandler2);
      }
      remove
      {
        ImgAnnotations.AnnotationDoubleClickEventHandler clickEventHandler1 = this.annotationDoubleClickHandler;
        ImgAnnotations.AnnotationDoubleClickEventHandler clickEventHandler2;
        do
        {
          clickEventHandler2 = clickEventHandler1;
          clickEventHandler1 = Interlocked.CompareExchange<ImgAnnotations.AnnotationDoubleClickEventHandler>(ref this.annotationDoubleClickHandler, (ImgAnnotations.AnnotationDoubleClickEventHandler) Delegate.Remove((Delegate) clickEventHandler2, (Delegate) value), clickEventHandler2);
        }
        while (clickEventHandler1 != clickEventHandler2);
      }
    }

    /// <summary>
    /// Backed by annotationAddedHandler; subscription uses the same compare-and-swap retry, so
    /// concurrent adds and removes are not lost.
    /// </summary>
    [Description("Occurs when an annotation is added to the document.")]
    [Category("ImgAnnotations")]
    public event ImgAnnotations.AnnotationAddedEventHandler AnnotationAdded
    {
      add
      {
        ImgAnnotations.AnnotationAddedEventHandler addedEventHandler1 = this.annotationAddedHandler;
        ImgAnnotations.AnnotationAddedEventHandler addedEventHandler2;
        do
        {
          addedEventHandler2 = addedEventHandler1;
          addedEventHandler1 = Interlocked.CompareExchange<ImgAnnotations.AnnotationAddedEventHandler>(ref this.annotationAddedHandler, (ImgAnnotations.AnnotationAddedEventHandler) Delegate.Combine((Delegate) addedEventHandler2, (Delegate) value), addedEventHandler2);
        }
        while (addedEventHandler1 != addedEventHandler2);
      }
      remove
      {
        ImgAnnotations.AnnotationAddedEventHandler addedEventHandler1 = this.annotationAddedHandler;
        ImgAnnotations.AnnotationAddedEventHandler addedEventHandler2;
        do
        {
          addedEventHandler2 = addedEventHandler1;
          addedEventHandler1 = Interlocked.CompareExchange<ImgAnnotations.AnnotationAddedEventHandler>(ref this.annotationAddedHandler, (ImgAnnotations.AnnotationAddedEventHandler) Delegate.Remove((Delegate) addedEventHandler2, (Delegate) value), addedEventHandler2);
        }
        while (addedEventHandler1 != addedEventHandler2);
      }
    }

    /// <summary>
    /// Raised with the edited annotation and its owner's page index after an edit, and with a null
    /// annotation and the page index when a page's pending changes are accepted on navigation or
    /// repaint.
    /// </summary>
    [Description("Occurs when the properties of one annotation object are changed.")]
    [Category("ImgAnnotations")]
    public event ImgAnnotations.AnnotationChangedEventHandler AnnotationChanged
    {
      add
      {
        ImgAnnotations.AnnotationChangedEventHandler changedEventHandler1 = this.annotationChangedHandler;
        ImgAnnotations.AnnotationChangedEventHandler changedEventHandler2;
        do
        {
          changedEventHandler2 = changedEventHandler1;
          changedEventHandler1 = Interlocked.CompareExchange<ImgAnnotations.AnnotationChangedEventHandler>(ref this.annotationChangedHandler, (ImgAnnotations.AnnotationChangedEventHandler) Delegate.Combine((Delegate) changedEventHandler2, (Delegate) value), changedEventHandler2);
        }
        while (changedEventHandler1 != changedEventHandler2);
      }
      remove
      {
        ImgAnnotations.AnnotationChangedEventHandler changedEventHandler1 = this.annotationChangedHandler;
        ImgAnnotations.AnnotationChangedEventHandler changedEventHandler2;
        do
        {
          changedEventHandler2 = changedEventHandler1;
          changedEventHandler1 = Interlocked.CompareExchange<ImgAnnotations.AnnotationChangedEventHandler>(ref this.annotationChangedHandler, (ImgAnnotations.AnnotationChangedEventHandler) Delegate.Remove((Delegate) changedEventHandler2, (Delegate) value), changedEventHandler2);
        }
        while (changedEventHandler1 != changedEventHandler2);
      }
    }

    /// <summary>
    /// Subscribers receive the annotation as sender together with its new location and size, as
    /// forwarded by OnAnnotationLayoutChanged.
    /// </summary>
    [Category("ImgAnnotations")]
    [Description("Occurs when an annotation position and size is changed.")]
    public event ImgAnnotations.AnnotationLayoutChangedEventHandler AnnotationLayoutChanged
    {
      add
      {
        ImgAnnotations.AnnotationLayoutChangedEventHandler changedEventHandler1 = this.annotationLayoutChangedHandler;
        ImgAnnotations.AnnotationLayoutChangedEventHandler changedEventHandler2;
        do
        {
          changedEventHandler2 = changedEventHandler1;
          changedEventHandler1 = Interlocked.CompareExchange<ImgAnnotations.AnnotationLayoutChangedEventHandler>(ref this.annotationLayoutChangedHandler, (ImgAnnotations.AnnotationLayoutChangedEventHandler) Delegate.Combine((Delegate) changedEventHandler2, (Delegate) value), changedEventHandler2);
        }
        while (changedEventHandler1 != changedEventHandler2);
      }
      remove
      {
        ImgAnnotations.AnnotationLayoutChangedEventHandler changedEventHandler1 = this.annotationLayoutChangedHandler;
        ImgAnnotations.AnnotationLayoutChangedEventHandler changedEventHandler2;
        do
        {
          changedEventHandler2 = changedEventHandler1;
          changedEventHandler1 = Interlocked.CompareExchange<ImgAnnotations.AnnotationLayoutChangedEventHandler>(ref this.annotationLayoutChangedHandler, (ImgAnnotations.AnnotationLayoutChangedEventHandler) Delegate.Remove((Delegate) changedEventHandler2, (Delegate) value), changedEventHandler2);
        }
        while (changedEventHandler1 != changedEventHandler2);
      }
    }

    /// <summary>
    /// Backed by annotationDeletedHandler, with add and remove done through the same atomic retry
    /// loop as the other events.
    /// </summary>
    [Category("ImgAnnotations")]
    [Description("Occurs when an annotation is delete from the document.")]
    public event ImgAnnotations.AnnotationDeletedEventHandler AnnotationDeleted
    {
      add
      {
        ImgAnnotations.AnnotationDeletedEventHandler deletedEventHandler1 = this.annotationDeletedHandler;
        ImgAnnotations.AnnotationDeletedEventHandler deletedEventHandler2;
        do
        {
          deletedEventHandler2 = deletedEventHandler1;
          deletedEventHandler1 = Interlocked.CompareExchange<ImgAnnotations.AnnotationDeletedEventHandler>(ref this.annotationDeletedHandler, (ImgAnnotations.AnnotationDeletedEventHandler) Delegate.Combine((Delegate) deletedEventHandler2, (Delegate) value), deletedEventHandler2);
        }
        while (deletedEventHandler1 != deletedEventHandler2);
      }
      remove
      {
        ImgAnnotations.AnnotationDeletedEventHandler deletedEventHandler1 = this.annotationDeletedHandler;
        ImgAnnotations.AnnotationDeletedEventHandler deletedEventHandler2;
        do
        {
          deletedEventHandler2 = deletedEventHandler1;
          deletedEventHandler1 = Interlocked.CompareExchange<ImgAnnotations.AnnotationDeletedEventHandler>(ref this.annotationDeletedHandler, (ImgAnnotations.AnnotationDeletedEventHandler) Delegate.Remove((Delegate) deletedEventHandler2, (Delegate) value), deletedEventHandler2);
        }
        while (deletedEventHandler1 != deletedEventHandler2);
      }
    }
  }
}
