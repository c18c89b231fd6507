/*
 * Adds a newly created annotation to the annotation collection of the page currently selected in
 * ImgEditComponent and makes it that page's selection. Every adder follows the same sequence:
 * check IsAnnotationsEnabled, fetch the page's ImageAnnotationsCache as ICAnnotationObjects, clear
 * the existing selection, mark the new object selected and store it in _selectedAnnotation, add
 * it, redraw, then raise annotationAddedHandler and selectedAnnotationHandler. The five public
 * shape adders redraw through RenderShapeIcAnnotations with the current zoom and draw mode. The
 * internal line-segment and free-draw adders call ImgEditRefresh(true) instead. Exceptions are
 * caught and passed to errorOccurredHandler rather than reaching the caller.
 */
using CyraNia.Imaging;
using System;
using CyraNia.WPF.Imaging.Annotations;
using static CyraNia.Imaging.ICImage;
using CyraNia.WPF.Imaging.Annotations.Objects;

namespace CyraNia.WPF.Imaging
{
    public partial class ImgAnnotations
    {
        /// <summary>
        /// Add hide annotation object
        /// </summary>
        public void AddHide(ICHideAnnotation hideAnnotation)
        {
            // The collection is looked up again on every call, so if SelectedPage changes between
            // calls, the next annotation goes to the newly selected page.
            ICAnnotationObjects _annotationsObjects;
            try
            {
                // When annotations are disabled, the call returns without adding, rendering or
                // raising any event.
                if (IsAnnotationsEnabled())
                {
                    // The as cast gives null when the cache holds something other than
                    // ICAnnotationObjects; ClearSelected then throws and the catch below reports
                    // it.
                    _annotationsObjects = ImgEditComponent.ImageManager.ICImage.ImagePages[ImgEditComponent.SelectedPage].ImageAnnotationsCache as ICAnnotationObjects;
                    // Clearing first and selecting afterwards makes the new object the page's
                    // selection in place of any earlier one.
                    _annotationsObjects.ClearSelected(false);
                    hideAnnotation.SetSelected(true);
                    // _selectedAnnotation is shared state that RemoveAnnotation and the
                    // ClearAnnotations overloads reset to null.
                    _selectedAnnotation = hideAnnotation;
                    _annotationsObjects.AddAnnotationObject(hideAnnotation);
                    // Rendering comes after the add so the new shape is part of the redraw. The
                    // component's DrawAnnotationsType is mapped to
                    // ICAnnotationObjects.DrawAnnotationsType by its integer value, so both enums
                    // must keep matching numbers: a value of 2 becomes whichever member is 2 in
                    // the target enum.
                    _annotationsObjects.RenderShapeIcAnnotations(ImgEditComponent.ImageEditCanvas, ImgEditComponent.GetImageZoom, (ICAnnotationObjects.DrawAnnotationsType)Convert.ToInt32(DrawAnnotationsType));

                    // The added handler receives the last element of Items rather than the
                    // argument; this is the new object when AddAnnotationObject appends it.
                    if (null != annotationAddedHandler)
                        annotationAddedHandler(this, _annotationsObjects.Items[_annotationsObjects.Count - 1]);

                    // _objectSelected is set only when a selection handler is subscribed; with
                    // none, the flag keeps its previous value.
                    if (null != selectedAnnotationHandler)
                    {
                        selectedAnnotationHandler(this, hideAnnotation);
                        _objectSelected = true;
                    }

                }
            }
            catch (Exception ex)
            {
                // Failures are never rethrown. Only ex.Message is forwarded, and with no error
                // handler subscribed the exception is dropped.
                if (null != errorOccurredHandler)
                    errorOccurredHandler(this, LocalAppResources.Error_Title,
                        LocalAppResources.Error_UnknownError, ex.Message);
            }
        }

        /// <summary>
        /// Add ellipse annotation object
        /// </summary>
        public void AddEllipse(ICEllipseAnnotation ellipseAnnotation)
        {
            // Same sequence as AddHide; only the annotation type passed in differs.
            ICAnnotationObjects _annotationsObjects;
            try
            {
                if (IsAnnotationsEnabled())
                {
                    // The target page is read from SelectedPage at call time, not from anything
                    // stored on the ellipse.
                    _annotationsObjects = ImgEditComponent.ImageManager.ICImage.ImagePages[ImgEditComponent.SelectedPage].ImageAnnotationsCache as ICAnnotationObjects;
                    _annotationsObjects.ClearSelected(false);
                    ellipseAnnotation.SetSelected(true);
                    _selectedAnnotation = ellipseAnnotation;
                    _annotationsObjects.AddAnnotationObject(ellipseAnnotation);
                    // The redraw uses GetImageZoom as it is now, so the ellipse is drawn at the
                    // zoom level shown when it was added.
                    _annotationsObjects.RenderShapeIcAnnotations(ImgEditComponent.ImageEditCanvas, ImgEditComponent.GetImageZoom, (ICAnnotationObjects.DrawAnnotationsType)Convert.ToInt32(DrawAnnotationsType));

                    if (null != annotationAddedHandler)
                        annotationAddedHandler(this, _annotationsObjects.Items[_annotationsObjects.Count - 1]);

                    if (null != selectedAnnotationHandler)
                    {
                        selectedAnnotationHandler(this, ellipseAnnotation);
                        _objectSelected = true;
                    }
                }

            }
            catch (Exception ex)
            {
                if (null != errorOccurredHandler)
                    errorOccurredHandler(this, LocalAppResources.Error_Title,
                        LocalAppResources.Error_UnknownError, ex.Message);
            }
        }

        /// <summary>
        /// Add line annotation object
        /// </summary>
        public void AddLine(ICLineAnnotation lineAnnotation)
        {
            // Same add-select-render-notify sequence as the other public shape adders, applied to
            // a line annotation.
            ICAnnotationObjects _annotationsObjects;
            try
            {
                if (IsAnnotationsEnabled())
                {
                    _annotationsObjects = ImgEditComponent.ImageManager.ICImage.ImagePages[ImgEditComponent.SelectedPage].ImageAnnotationsCache as ICAnnotationObjects;
                    _annotationsObjects.ClearSelected(false);
                    lineAnnotation.SetSelected(true);
                    _selectedAnnotation = lineAnnotation;
                    _annotationsObjects.AddAnnotationObject(lineAnnotation);
                    // Redraws the whole collection of the page, not just the new line, so earlier
                    // annotations are drawn again with their selection cleared.
                    _annotationsObjects.RenderShapeIcAnnotations(ImgEditComponent.ImageEditCanvas, ImgEditComponent.GetImageZoom, (ICAnnotationObjects.DrawAnnotationsType)Convert.ToInt32(DrawAnnotationsType));

                    if (null != annotationAddedHandler)
                        annotationAddedHandler(this, _annotationsObjects.Items[_annotationsObjects.Count - 1]);

                    if (null != selectedAnnotationHandler)
                    {
                        selectedAnnotationHandler(this, lineAnnotation);
                        _objectSelected = true;
                    }
                }

            }
            catch (Exception ex)
            {
                if (null != errorOccurredHandler)
                    errorOccurredHandler(this, LocalAppResources.Error_Title,
                        LocalAppResources.Error_UnknownError, ex.Message);
            }
        }

        /// <summary>
        /// Add arrow annotation object
        /// </summary>
        public void AddArrow(ICArrowAnnotation arrowAnnotation)
        {
            // Same sequence as the other public shape adders, applied to an arrow annotation.
            ICAnnotationObjects _annotationsObjects;
            try
            {
                if (IsAnnotationsEnabled())
                {
                    // A page without an annotations cache of the expected type makes this add fail
                    // into the catch; no arrow is added.
                    _annotationsObjects = ImgEditComponent.ImageManager.ICImage.ImagePages[ImgEditComponent.SelectedPage].ImageAnnotationsCache as ICAnnotationObjects;
                    _annotationsObjects.ClearSelected(false);
                    arrowAnnotation.SetSelected(true);
                    _selectedAnnotation = arrowAnnotation;
                    _annotationsObjects.AddAnnotationObject(arrowAnnotation);
                    _annotationsObjects.RenderShapeIcAnnotations(ImgEditComponent.ImageEditCanvas, ImgEditComponent.GetImageZoom, (ICAnnotationObjects.DrawAnnotationsType)Convert.ToInt32(DrawAnnotationsType));

                    if (null != annotationAddedHandler)
                        annotationAddedHandler(this, _annotationsObjects.Items[_annotationsObjects.Count - 1]);

                    if (null != selectedAnnotationHandler)
                    {
                        selectedAnnotationHandler(this, arrowAnnotation);
                        // Set after the selection handler has run, so the handler still sees the
                        // flag's previous value.
                        _objectSelected = true;
                    }
                }

            }
            catch (Exception ex)
            {
                if (null != errorOccurredHandler)
                    errorOccurredHandler(this, LocalAppResources.Error_Title,
                        LocalAppResources.Error_UnknownError, ex.Message);
            }
        }

        /// <summary>
        /// Add embedded image annotation object
        /// </summary>
        public void AddEmbeddedImage(ICEmbeddedImageAnnotation embeddedImageAnnotation)
        {
            // Same sequence as the other public shape adders, applied to an embedded image
            // annotation.
            ICAnnotationObjects _annotationsObjects;
            try
            {
                if (IsAnnotationsEnabled())
                {
                    _annotationsObjects = ImgEditComponent.ImageManager.ICImage.ImagePages[ImgEditComponent.SelectedPage].ImageAnnotationsCache as ICAnnotationObjects;
                    _annotationsObjects.ClearSelected(false);
                    embeddedImageAnnotation.SetSelected(true);
                    _selectedAnnotation = embeddedImageAnnotation;
                    // The object is added after it is marked selected, so it enters the collection
                    // already selected.
                    _annotationsObjects.AddAnnotationObject(embeddedImageAnnotation);
                    _annotationsObjects.RenderShapeIcAnnotations(ImgEditComponent.ImageEditCanvas, ImgEditComponent.GetImageZoom, (ICAnnotationObjects.DrawAnnotationsType)Convert.ToInt32(DrawAnnotationsType));

                    if (null != annotationAddedHandler)
                        annotationAddedHandler(this, _annotationsObjects.Items[_annotationsObjects.Count - 1]);

                    if (null != selectedAnnotationHandler)
                    {
                        selectedAnnotationHandler(this, embeddedImageAnnotation);
                        _objectSelected = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception from any step, including a handler, is reported with
                // Error_UnknownError; steps already done, such as the add, are not undone.
                if (null != errorOccurredHandler)
                    errorOccurredHandler(this, LocalAppResources.Error_Title,
                        LocalAppResources.Error_UnknownError, ex.Message);
            }
        }


        /// <summary>
        /// Internal adder for segmented lines. It redraws through ImgEditRefresh(true) instead of
        /// rendering the collection directly, and it reports failures with the Error_InvalidImage
        /// text.
        /// </summary>
        internal void AddLineSegments(ICLineSegmentsAnnotation lineSegmentAnnotation)
        {
            ICAnnotationObjects _annotationsObjects;
            try
            {
                if (IsAnnotationsEnabled())
                {
                    _annotationsObjects = ImgEditComponent.ImageManager.ICImage.ImagePages[ImgEditComponent.SelectedPage].ImageAnnotationsCache as ICAnnotationObjects;
                    _annotationsObjects.ClearSelected( false);
                    lineSegmentAnnotation.SetSelected(true);
                    _selectedAnnotation = lineSegmentAnnotation;
                    _annotationsObjects.AddAnnotationObject(lineSegmentAnnotation);
                    // The refresh runs before the handlers, so subscribers are notified after the
                    // view already shows the new segments.
                    ImgEditComponent.ImgEditRefresh(true);
                    if (null != annotationAddedHandler)
                        annotationAddedHandler(this, _annotationsObjects.Items[_annotationsObjects.Count - 1]);

                    // Here the selection handler is raised without changing _objectSelected.
                    if (null != selectedAnnotationHandler)
                    {
                        selectedAnnotationHandler(this, lineSegmentAnnotation);
                    }
                }
            }
            catch (Exception ex)
            {
                if (null != errorOccurredHandler)
                    errorOccurredHandler(this, LocalAppResources.Error_Title,
                        LocalAppResources.Error_InvalidImage, ex.Message);
            }
        }

        /// <summary>
        /// Internal adder for freehand drawings. Like AddLineSegments it refreshes through
        /// ImgEditRefresh(true), but like the public adders it sets _objectSelected and reports
        /// Error_UnknownError.
        /// </summary>
        internal void AddFreeDraw(ICFreeDrawAnnotation freeDrawAnnotation)
        {
            ICAnnotationObjects _annotationsObjects;
            try
            {
                if (IsAnnotationsEnabled())
                {
                    _annotationsObjects = ImgEditComponent.ImageManager.ICImage.ImagePages[ImgEditComponent.SelectedPage].ImageAnnotationsCache as ICAnnotationObjects;
                    _annotationsObjects.ClearSelected( false);
                    freeDrawAnnotation.SetSelected(true);
                    _selectedAnnotation = freeDrawAnnotation;
                    _annotationsObjects.AddAnnotationObject(freeDrawAnnotation);
                    // ImgEditRefresh(true) takes the place of RenderShapeIcAnnotations, so the
                    // draw-mode conversion used by the shape adders is not applied here.
                    ImgEditComponent.ImgEditRefresh(true);
                    if (null != annotationAddedHandler)
                        annotationAddedHandler(this, _annotationsObjects.Items[_annotationsObjects.Count - 1]);

                    if (null != selectedAnnotationHandler)
                    {
                        selectedAnnotationHandler(this, freeDrawAnnotation);
                        _objectSelected = true;
                    }
                }

            }
            catch (Exception ex)
            {
                if (null != errorOccurredHandler)
                    errorOccurredHandler(this, LocalAppResources.Error_Title,
                        LocalAppResources.Error_UnknownError, ex.Message);
            }
        }
    }
}
