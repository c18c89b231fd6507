/*
 * Public operations on the annotations of the image held by ImgEditComponent: zooming to a zone,
 * redrawing, removing and clearing annotations, clearing the selection, setting protection and
 * querying annotations. Each operation first checks IsAnnotationsEnabled, either in general or for
 * a given page index. It then reaches a page's annotations through
 * ImagePages[...].ImageAnnotationsCache cast to ICAnnotationObjects. Methods that change the
 * selected page's annotations reset _selectedAnnotation, raise FirePageChangedEvent for
 * SelectedPage, call RedrawAnnotations and move the edit component out of AnnotationSelection
 * mode. Most methods route exceptions to errorOccurredHandler; ZoomToAnnotation, both
 * ProtectAnnotations overloads and ClearAnnotations(int) have no catch of their own, so their
 * failures can reach the caller.
 */
using System;
using System.Windows.Controls;
using CyraNia.Imaging;
using System.Windows;
using static CyraNia.Imaging.ICImage;
using CyraNia.WPF.Imaging.Annotations;
using CyraNia.WPF.Imaging.Annotations.Objects;
using CyraNia.WPF.ImgEdit;


namespace CyraNia.WPF.Imaging
{
    public partial class ImgAnnotations
    {
        #region Public Methods

        /// <summary>
        /// Zoom to specific annotation zone
        /// </summary>
        public void ZoomToAnnotation(ICZoomToZoneAnnotation zoomToZoneAnnotation)
        {
            if (IsAnnotationsEnabled())
            {
                // The page's annotation selection is cleared before the view moves to the zone.
                ClearAnnotationsSelection();
                // The (int) casts drop any fractional part. For example, X = 40.8 becomes 40, so
                // the rectangle can begin just before the zone's exact edge.
                ImgEditComponent.SetSelectionRectangle((int)zoomToZoneAnnotation.X, (int)zoomToZoneAnnotation.Y, (int)zoomToZoneAnnotation.Width, (int)zoomToZoneAnnotation.Height);
                // ZoomToSelection works from the rectangle set on the previous line, so the two
                // calls must stay in this order.
                ImgEditComponent.ZoomToSelection();
                
            }
        }
        
        /// <summary>
        /// re-Draws the annotations on the selected image page
        /// </summary>
        public void RedrawAnnotations()
        {
            ICAnnotationObjects _annotationsObjects;
            try
            {
                if (IsAnnotationsEnabled())
                {
                    // Only the page shown in ImgEditComponent is drawn. A missing or differently
                    // typed cache is skipped without an error.
                    _annotationsObjects = ImgEditComponent.ImageManager.ICImage.ImagePages[ImgEditComponent.SelectedPage].ImageAnnotationsCache as ICAnnotationObjects;
                    if (null != _annotationsObjects)
                        _annotationsObjects.RenderShapeIcAnnotations(ImgEditComponent.ImageEditCanvas, ImgEditComponent.GetImageZoom, (ICAnnotationObjects.DrawAnnotationsType)Convert.ToInt32(DrawAnnotationsType));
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
        /// Re-Draws the annotations on the specific image page
        /// </summary>
        /// <param name="PageIndex"> Image page zero based index</param>
        public void RedrawAnnotations(int PageIndex)
        {
            ICAnnotationObjects _annotationsObjects;
            try
            {
                if (IsAnnotationsEnabled())
                {
                    // PageIndex goes straight into ImagePages. An out-of-range index throws and is
                    // reported through errorOccurredHandler. The shapes are drawn onto the same
                    // ImageEditCanvas used for the selected page, at the current zoom.
                    _annotationsObjects = ImgEditComponent.ImageManager.ICImage.ImagePages[PageIndex].ImageAnnotationsCache as ICAnnotationObjects;
                    if (null != _annotationsObjects)
                        _annotationsObjects.RenderShapeIcAnnotations(ImgEditComponent.ImageEditCanvas, ImgEditComponent.GetImageZoom, (ICAnnotationObjects.DrawAnnotationsType)Convert.ToInt32(DrawAnnotationsType));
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
        /// Remove the specifed annotation from annotations collection
        /// </summary>
        public void RemoveAnnotation(ICAnnotationObject AnnotationObject)
        {
            ICAnnotationObjects _annotationsObjects;
            try
            {
                if (IsAnnotationsEnabled())
                {
                    // Pages are scanned in collection order, and the loop breaks at the first page
                    // whose delete succeeds, so at most one page loses the object.
                    foreach (ICImagePage _imagePage in ImgEditComponent.ImageManager.ICImage.ImagePages)
                    {
                        _annotationsObjects = _imagePage.ImageAnnotationsCache as ICAnnotationObjects;
                        if (null != _annotationsObjects)
                        {
                            if (_annotationsObjects.DeleteAnnotationObject(AnnotationObject))
                            {
                                // Ensures _selectedAnnotation no longer refers to the removed
                                // object.
                                if (_selectedAnnotation == AnnotationObject) _selectedAnnotation = null;

                                // This overload takes the removed object along with the canvas and
                                // runs before the full redraw below.
                                _annotationsObjects.RenderShapeIcAnnotations(AnnotationObject, ImgEditComponent.ImageEditCanvas);
                                // The page-changed event and the final RedrawAnnotations both use
                                // SelectedPage, whichever page the object was removed from.
                                ImgEditComponent.ImageManager.FirePageChangedEvent(ImgEditComponent.SelectedPage);
                                if (null != annotationDeletedHandler)
                                    annotationDeletedHandler(this);
                                // Only AnnotationSelection is switched to None; any other
                                // selection mode is left as it was.
                                if (ImgEditComponent.EnableSelectionType == ICSelectionType.AnnotationSelection)
                                    ImgEditComponent.EnableSelectionType=ICSelectionType.None;
                                RedrawAnnotations();
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (null != errorOccurredHandler)
                    errorOccurredHandler(this, LocalAppResources.Error_Title,
                        LocalAppResources.Error_DeleteAnnotation, ex.Message);
            }
        }

        /// <summary>
        /// Clear all the annotations from the selected image page within the image document
        /// </summary>
        public void ClearAnnotations()
        {
            ICAnnotationObjects _annotationsObjects;
            try
            {
                if (IsAnnotationsEnabled())
                {
                    // Pages are matched by PagePosition rather than by their index in ImagePages.
                    // Every page is visited, so all pages that carry the selected position are
                    // cleared.
                    foreach (ICImagePage _imagePage in ImgEditComponent.ImageManager.ICImage.ImagePages)
                    {
                        if (_imagePage.PagePosition == ImgEditComponent.SelectedPage)
                        {
                            _annotationsObjects = _imagePage.ImageAnnotationsCache as ICAnnotationObjects;
                            if (null != _annotationsObjects)
                            {
                                // The canvas shapes are cleared before the objects themselves. The
                                // page-changed event and a redraw of the emptied page follow.
                                _annotationsObjects.ClearShapeIcAnnotations(ImgEditComponent.ImageEditCanvas);
                                _annotationsObjects.ClearAnnotationsObjects(ImgEditComponent.ImageEditCanvas);
                                _selectedAnnotation = null;
                                ImgEditComponent.ImageManager.FirePageChangedEvent(ImgEditComponent.SelectedPage);
                                RedrawAnnotations();
                                if (ImgEditComponent.EnableSelectionType == ICSelectionType.AnnotationSelection)
                                    ImgEditComponent.EnableSelectionType=ICSelectionType.None;
                            }
                        }                        
                    }
                }
            }
            catch (Exception ex)
            {
                if (null != errorOccurredHandler)
                    errorOccurredHandler(this, LocalAppResources.Error_Title,
                        LocalAppResources.Error_DeleteAnnotation, ex.Message);
            }
        }

        /// <summary>
        /// Clear all the annotations from the specific image page within the image document
        /// </summary>
        /// <param name="PageIndex">The zero based index of the image page</param>
        public void ClearAnnotations(int PageIndex)
        {
            ICAnnotationObjects _annotationsObjects;
            // This overload uses the page-specific enabled check and has no try/catch, so an
            // out-of-range PageIndex or any other failure propagates to the caller.
            if (IsAnnotationsEnabled(PageIndex))
            {
                _annotationsObjects = ImgEditComponent.ImageManager.ICImage.ImagePages[PageIndex].ImageAnnotationsCache as ICAnnotationObjects;
                if (null != _annotationsObjects)
                    _annotationsObjects.ClearAnnotationsObjects(ImgEditComponent.ImageEditCanvas);
                // The event, redraw, selection reset and mode change happen only when the cleared
                // page is the selected one. Clearing another page leaves _selectedAnnotation and
                // the selection mode unchanged.
                if (ImgEditComponent.SelectedPage == PageIndex)
                {
                    ImgEditComponent.ImageManager.FirePageChangedEvent(ImgEditComponent.SelectedPage);
                    RedrawAnnotations();
                    _selectedAnnotation = null;
                    if (ImgEditComponent.EnableSelectionType == ICSelectionType.AnnotationSelection)
                        ImgEditComponent.EnableSelectionType=ICSelectionType.None;
                }
            }
        }

        /// <summary>
        /// Clear all Annotations Selections
        /// </summary>
        public void ClearAnnotationsSelection()
        {
            try
            {
                // Only the selected page's collection is affected. The as-cast result is used
                // directly, so a missing cache throws and is reported with the
                // Error_DeleteAnnotation text.
                if (IsAnnotationsEnabled())
                {
                    (ImgEditComponent.ImageManager.ICImage.ImagePages[ImgEditComponent.SelectedPage].ImageAnnotationsCache as ICAnnotationObjects).ClearSelected(false);

                }
            }
            catch (Exception ex)
            {
                if (null != errorOccurredHandler)
                    errorOccurredHandler(this, LocalAppResources.Error_Title,
                        LocalAppResources.Error_DeleteAnnotation, ex.Message);
            }
        }

        
        /// <summary>
        /// Protect/UnProtect all the annotations within the image document
        /// Protected annotations can not be edited
        /// </summary>
        /// <param name="IsProtected">True to protect annotations and false to unprotect then</param>
        public void ProtectAnnotations(bool IsProtected)
        {
            if (IsAnnotationsEnabled())
            {
                // SetAnnotationsProtection applies the flag, then the selected page is redrawn so
                // the canvas reflects the new state.
                SetAnnotationsProtection(IsProtected);
                RedrawAnnotations();
            }
        }

        /// <summary>
        /// Protect/UnProtect all the annotations within the specific image page
        /// Protected annotations can not be edited
        /// </summary>
        /// <param name="PageIndex">The zero based index of the image page</param>
        /// <param name="IsProtected"> True to protect annotations and false to unprotect then</param>
        public void ProtectAnnotations(int PageIndex, bool IsProtected)
        {
            if (IsAnnotationsEnabled(PageIndex))
            {
                SetAnnotationsProtection(PageIndex, IsProtected);

                // Protection changes on other pages do not trigger a redraw, because
                // RedrawAnnotations only draws the selected page.
                if (ImgEditComponent.SelectedPage == PageIndex)
                    RedrawAnnotations();
            }
        }

        
        /// <summary>
        /// Retrive all the annotations from the specific image page
        /// </summary>
        /// <param name="PageIndex">The zero based index of the image page</param>
        /// <returns>Current state of annotations items with the specified image page</returns>
        public ICAnnotationObjects GetAnnotations(int PageIndex)
        {
            ICAnnotationObjects _annotationsObjects;
            try
            {
                if (IsAnnotationsEnabled(PageIndex))
                {
                    // The page's cache object itself is returned, not a copy, so changes made
                    // through it are changes to that page's annotations.
                    _annotationsObjects=ImgEditComponent.ImageManager.ICImage.ImagePages[PageIndex].ImageAnnotationsCache as ICAnnotationObjects;
                    return _annotationsObjects;
                }
            }
            catch (Exception ex)
            {
                if (null != errorOccurredHandler)
                    errorOccurredHandler(this, LocalAppResources.Error_Title,
                        LocalAppResources.Error_UnknownError, ex.Message);
            }
            // Reached when annotations are not enabled for the page or an exception was caught. A
            // cache of another type also yields null, through the as cast above.
            return null;
        }

        /// <summary>
        /// Retrive specific annotation type for all the annotations within the image
        /// </summary>
        /// <param name="AnnotationsType">Specefic annotation type</param>
        /// <returns>Current state of annotations items within all the image document</returns>
        public ICAnnotationObjects GetAnnotations(AnnotationType AnnotationsType)
        {
            ICAnnotationObjects _returnValue;
            ICAnnotationObjects _originalAnnotationObjects;
            try
            {
                if (IsAnnotationsEnabled())
                {
                    // The result is a new wrapper backed by a new, empty collection, separate from
                    // every page cache. The annotation objects added to it are the same instances
                    // held by the pages.
                    _returnValue = new ICAnnotationObjects();
                    _returnValue.SetAnnotationObject(new CyraNia.Imaging.Annotations.ICAnnotationObjects());
                    // Matches are gathered from every page in page order. For example, two arrows
                    // on page 0 and one on page 2 give three items, with page 0's first.
                    foreach (ICImagePage _page in ImgEditComponent.ImageManager.ICImage.ImagePages)
                    {
                        _originalAnnotationObjects = _page.ImageAnnotationsCache as ICAnnotationObjects;
                        if (null != _originalAnnotationObjects)
                        {
                            foreach (ICAnnotationObject _annotation in _originalAnnotationObjects.Items)
                            {
                                // Equals compares each object's AnnotationObjectType with the
                                // requested type. A type with no matches yields an empty
                                // collection, not null.
                                if (_annotation.AnnotationObjectType.Equals(AnnotationsType))
                                    _returnValue.AddAnnotationObject(_annotation);
                            }
                        }
                    }
                    return _returnValue;
                }
            }
            catch (Exception ex)
            {
                if (null != errorOccurredHandler)
                    errorOccurredHandler(this, LocalAppResources.Error_Title,
                        LocalAppResources.Error_UnknownError, ex.Message);
            }
            // null means annotations are disabled or the search threw.
            return null;
        }

        /// <summary>
        /// Retrive specific annotation type from the specified image page
        /// </summary>
        /// <param name="AnnotationsType">Specefic annotation type</param>
        /// <param name="PageIndex">The zero based index of the image page</param>
        /// <returns>Current state of specific annotations type within the specified image page</returns>
        public ICAnnotationObjects GetAnnotations(AnnotationType AnnotationsType, int PageIndex)
        {
            ICAnnotationObjects _returnValue, _originalAnnotationObjects;
            try
            {
                // Same filtering as the overload above, limited to one page. An out-of-range
                // PageIndex throws inside the try, is reported, and the method returns null.
                if (IsAnnotationsEnabled(PageIndex))
                {
                    _returnValue = new ICAnnotationObjects();
                    _returnValue.SetAnnotationObject(new CyraNia.Imaging.Annotations.ICAnnotationObjects());
                    _originalAnnotationObjects = ImgEditComponent.ImageManager.ICImage.ImagePages[PageIndex].ImageAnnotationsCache as ICAnnotationObjects;
                    // A missing or differently typed cache on the page gives an empty result
                    // rather than null.
                    if (null != _originalAnnotationObjects)
                    {
                        foreach (ICAnnotationObject _annotation in _originalAnnotationObjects.Items)
                        {
                            if (_annotation.AnnotationObjectType.Equals(AnnotationsType))
                                _returnValue.AddAnnotationObject(_annotation);
                        }
                    }
                    return _returnValue;
                }
            }
            catch (Exception ex)
            {
                if (null != errorOccurredHandler)
                    errorOccurredHandler(this, LocalAppResources.Error_Title,
                        LocalAppResources.Error_UnknownError, ex.Message);
            }
            return null;
        }
        #endregion
    }
}
