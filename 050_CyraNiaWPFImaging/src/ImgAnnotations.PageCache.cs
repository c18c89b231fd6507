/*
 * Keeps the annotation layer of an image editor in step with the pages of the loaded image. Each
 * page holds a source collection of stored annotations and a separate display cache of WPF
 * annotation wrappers. EnsureCurrentPageCache and EnsurePageCache create these on demand.
 * RebuildAnnotationsCache, SyncPageCache and AddMissingCacheObjects rebuild, rebind or extend the
 * wrappers from the sources, matching objects by UID. The remaining members react to the editor:
 * they subscribe to its events, resize the selected annotation from a mouse selection, toggle
 * protection and clear annotation controls off the editor canvas. Almost every path goes through
 * imageEdit.ImageManager.ICImage, so an editor must be assigned before these members are used.
 */
namespace CyraNia.WPF.Imaging
{
    public partial class ImgAnnotations : System.Windows.Controls.Control, System.IDisposable
    {
        /// <summary>
        /// Custom accessors forward subscriptions to the errorOccurredHandler field, which the rest
        /// of the control invokes when it reports an error.
        /// </summary>
        [System.ComponentModel.Description("Occurs every time one error is raised.")]
        [System.ComponentModel.Category("ImgAnnotations")]
        public event ImgAnnotations.ErrorOccurredEventHandler ErrorOccurred
        {
            add
            {
                this.errorOccurredHandler += value;
            }

            remove
            {
                this.errorOccurredHandler -= value;
            }
        }
        /// <summary>
        /// The editor that hosts the annotations; every cache, drawing and event method here reads
        /// pages, canvas and zoom through it.
        /// </summary>
        [System.ComponentModel.Description("Gets or sets the ImgEdit container component.")]
        [System.ComponentModel.Category("ImgAnnotations")]
        public ImgEdit ImgEditComponent
        {
            get
            {
                return this.imageEdit;
            }

            // The editor is stored before AttachEditorEvents runs because that method subscribes
            // through the field. A non-null value is expected, since the field is dereferenced
            // there.
            set
            {
                this.imageEdit = value;
                this.AttachEditorEvents();
            }
        }
        /// <summary>
        /// Chooses which annotation kind a new selection will create, and switches the editor's
        /// selection mode to match.
        /// </summary>
        [System.ComponentModel.Category("ImgAnnotations")]
        [System.ComponentModel.Description("Enables the creation of annotation types by selection.")]
        public CyraNia.WPF.Imaging.Annotations.AnnotationType EnableAnnotationType
        {
            get
            {
                return this.currentAnnotationType;
            }

            // The value is stored even when no editor is attached. In that case the editor's
            // selection mode is left unchanged until a later set.
            set
            {
                this.currentAnnotationType = value;
                // Any type other than None puts the editor into annotation selection, so mouse
                // drags produce selections that can become annotations. None turns selection off.
                if (value != CyraNia.WPF.Imaging.Annotations.AnnotationType.None)
                {
                    if (this.imageEdit != null)
                    {
                        this.imageEdit.EnableSelectionType = CyraNia.WPF.ImgEdit.ICSelectionType.AnnotationSelection;
                    }
                }
                else if (this.imageEdit != null)
                {
                    this.imageEdit.EnableSelectionType = CyraNia.WPF.ImgEdit.ICSelectionType.None;
                }
            }
        }
        /// <summary>
        /// Read-only here; the field is cleared by ResetState and RebuildAnnotationsCache.
        /// </summary>
        [System.ComponentModel.Description("Gets the selected annotation object.")]
        [System.ComponentModel.Category("ImgAnnotations")]
        public CyraNia.WPF.Imaging.Annotations.ICAnnotationObject SelectedAnnotationObject
        {
            get
            {
                return this.selectedAnnotation;
            }
        }
        /// <summary>
        /// A template annotation the caller can set before an annotation type is enabled. This
        /// accessor only stores and returns it.
        /// </summary>
        [System.ComponentModel.Description("Gets or sets the annotation object before an enable annotation type.")]
        [System.ComponentModel.Category("ImgAnnotations")]
        public CyraNia.WPF.Imaging.Annotations.ICAnnotationObject AddAnnotationPreview
        {
            get
            {
                return this.annotationPreview;
            }

            set
            {
                this.annotationPreview = value;
            }
        }
        /// <summary>
        /// The raw bytes are held as given. No copy is made and nothing is parsed here, and
        /// ResetState sets the field back to null.
        /// </summary>
        [System.ComponentModel.Description("Gets or sets the actual image annotations definition byte array.")]
        [System.ComponentModel.Category("ImgAnnotations")]
        public byte[] ICImageAnnotations
        {
            get
            {
                return this.savedAnnotations;
            }

            set
            {
                this.savedAnnotations = value;
            }
        }
        /// <summary>
        /// Which annotation zones are drawn. ResetState restores it to All.
        /// </summary>
        [System.ComponentModel.Category("ImgAnnotations")]
        [System.ComponentModel.Description("Gets or sets the draw of annotation zones.")]
        public ImgAnnotations.ObjectsType DrawAnnotationsType
        {
            get
            {
                return this.objectsType;
            }

            set
            {
                this.objectsType = value;
            }
        }
        [System.ComponentModel.Category("ImgAnnotations")]
        [System.ComponentModel.Description("Gets the annotation objects of the current page.")]
        public CyraNia.WPF.Imaging.Annotations.ICAnnotationObjects AnnotationObjects
        {
            // Both cache checks must pass, and the second repeats the first. The cache for the
            // selected page is then returned only if it is a WPF ICAnnotationObjects; any other
            // stored type yields null through the as cast.
            get
            {
                if (this.EnsureCurrentPageCache() && this.EnsurePageCache(this.imageEdit.SelectedPage) && this.imageEdit.ImageManager.ICImage.ImagePages[this.imageEdit.SelectedPage].ImageAnnotationsCache != null)
                {
                    return this.imageEdit.ImageManager.ICImage.ImagePages[this.imageEdit.SelectedPage].ImageAnnotationsCache as CyraNia.WPF.Imaging.Annotations.ICAnnotationObjects;
                }

                return null;
            }
        }
        /// <summary>
        /// Returns false, creating nothing, when there is no image, no pages, no page array, a
        /// negative selected page or an empty slot at the selected page. Otherwise it guarantees
        /// that the selected page has both a source collection and a display cache and returns
        /// true. The page count is checked before the page array, so an image reporting zero pages
        /// returns false even if an array exists.
        /// </summary>
        private bool EnsureCurrentPageCache()
        {
            if (this.imageEdit.ImageManager.ICImage == null)
            {
                return false;
            }

            if (this.imageEdit.ImageManager.ICImage.ImagePagesCount == 0)
            {
                return false;
            }

            if (this.imageEdit.ImageManager.ICImage.ImagePages == null)
            {
                return false;
            }

            if (this.imageEdit.SelectedPage < 0)
            {
                return false;
            }

            if (this.imageEdit.ImageManager.ICImage.ImagePages[this.imageEdit.SelectedPage] == null)
            {
                return false;
            }

            // An empty source collection is created first so the cache built below always has
            // something to bind to.
            if (this.imageEdit.ImageManager.ICImage.ImagePages[this.imageEdit.SelectedPage].ImageAnnotations == null)
            {
                this.imageEdit.ImageManager.ICImage.ImagePages[this.imageEdit.SelectedPage].ImageAnnotations = new CyraNia.Imaging.Annotations.ICAnnotationObjects();
            }

            // An existing cache is kept as is, so repeated calls are cheap and do not discard
            // wrappers or their state.
            if (this.imageEdit.ImageManager.ICImage.ImagePages[this.imageEdit.SelectedPage].ImageAnnotationsCache == null)
            {
                CyraNia.WPF.Imaging.Annotations.ICAnnotationObjects cache = new CyraNia.WPF.Imaging.Annotations.ICAnnotationObjects();
                // The four handlers let the cache call back into this control to protect every
                // page, protect one page, redraw a page and redraw everything.
                cache.SetHandler(new CyraNia.WPF.Imaging.Annotations.ICAnnotationObjects.ProtectAnnotationsHandler(this.SetAnnotationsProtected));
                cache.SetHandler(new CyraNia.WPF.Imaging.Annotations.ICAnnotationObjects.RedrawPageHandler(this.RedrawPageAnnotations));
                cache.SetHandler(new CyraNia.WPF.Imaging.Annotations.ICAnnotationObjects.ProtectPageAnnotationsHandler(this.SetPageAnnotationsProtected));
                cache.SetHandler(new CyraNia.WPF.Imaging.Annotations.ICAnnotationObjects.RefreshHandler(this.RedrawAnnotations));
                // The cache is bound to the page's source collection and told its page index
                // before it is stored on the page. Readers that find the cache therefore see it
                // fully wired.
                cache.SetSource(this.imageEdit.ImageManager.ICImage.ImagePages[this.imageEdit.SelectedPage].ImageAnnotations);
                cache.SetPageIndex(this.imageEdit.SelectedPage);
                this.imageEdit.ImageManager.ICImage.ImagePages[this.imageEdit.SelectedPage].ImageAnnotationsCache = cache;
            }

            return true;
        }

        /// <summary>
        /// Same lazy creation as EnsureCurrentPageCache, but for any page index. It first requires
        /// the selected page to be valid, then requires 0 &lt;= pageIndex &lt; ImagePagesCount. For
        /// example, with 3 pages, index 3 returns false and index 2 proceeds.
        /// </summary>
        private bool EnsurePageCache(int pageIndex)
        {
            if (this.EnsureCurrentPageCache() == false)
            {
                return false;
            }

            if (pageIndex < 0)
            {
                return false;
            }

            if (pageIndex >= this.imageEdit.ImageManager.ICImage.ImagePagesCount)
            {
                return false;
            }

            if (this.imageEdit.ImageManager.ICImage.ImagePages[pageIndex].ImageAnnotations == null)
            {
                this.imageEdit.ImageManager.ICImage.ImagePages[pageIndex].ImageAnnotations = new CyraNia.Imaging.Annotations.ICAnnotationObjects();
            }

            // Caches made here register the protect-all, redraw-page and refresh handlers, then
            // bind the source and page index.
            if (this.imageEdit.ImageManager.ICImage.ImagePages[pageIndex].ImageAnnotationsCache == null)
            {
                CyraNia.WPF.Imaging.Annotations.ICAnnotationObjects cache = new CyraNia.WPF.Imaging.Annotations.ICAnnotationObjects();
                cache.SetHandler(new CyraNia.WPF.Imaging.Annotations.ICAnnotationObjects.ProtectAnnotationsHandler(this.SetAnnotationsProtected));
                cache.SetHandler(new CyraNia.WPF.Imaging.Annotations.ICAnnotationObjects.RedrawPageHandler(this.RedrawPageAnnotations));
                cache.SetHandler(new CyraNia.WPF.Imaging.Annotations.ICAnnotationObjects.RefreshHandler(this.RedrawAnnotations));
                cache.SetSource(this.imageEdit.ImageManager.ICImage.ImagePages[pageIndex].ImageAnnotations);
                cache.SetPageIndex(pageIndex);
                this.imageEdit.ImageManager.ICImage.ImagePages[pageIndex].ImageAnnotationsCache = cache;
            }

            return true;
        }

        /// <summary>
        /// Returns the control's fields to their starting values: no selection or preview, no saved
        /// bytes, all zones drawn, page 0 and no pending page change. The annotation type is
        /// written to the field, not the property, so the editor's selection mode is not touched.
        /// </summary>
        private void ResetState()
        {
            this.selectedAnnotation = null;
            this.annotationPreview = null;
            this.savedAnnotations = null;
            this.objectsType = ImgAnnotations.ObjectsType.All;
            this.previousPage = 0;
            this.pageChangePending = false;
            this.currentAnnotationType = CyraNia.WPF.Imaging.Annotations.AnnotationType.None;
        }

        /// <summary>
        /// Rebinds the page's existing display wrappers to the current source objects after the
        /// sources may have been replaced. Each wrapper is looked up by UID in the page's source
        /// collection. Wrappers with a match are pointed at the new source, and those without one
        /// are removed. Any exception is caught and discarded, so a failure part way leaves the
        /// cache partly synced.
        /// </summary>
        private void SyncPageCache(int pageIndex)
        {
            try
            {
                CyraNia.Imaging.ICImage.ICImagePage page = this.imageEdit.ImageManager.ICImage.ImagePages[pageIndex];
                CyraNia.WPF.Imaging.Annotations.ICAnnotationObjects cache = page.ImageAnnotationsCache as CyraNia.WPF.Imaging.Annotations.ICAnnotationObjects;
                System.Collections.Generic.List<int> removedIndexes = new System.Collections.Generic.List<int>();
                // A page whose cache is missing or not a WPF collection is left alone; nothing is
                // created here.
                if (cache != null)
                {
                    int index = 0;
                    foreach (CyraNia.WPF.Imaging.Annotations.ICAnnotationObject cacheObject in cache.Items)
                    {
                        // Contains returns the matching source object or null, so this check
                        // doubles as the lookup.
                        CyraNia.Imaging.Annotations.ICAnnotationObject source = page.ImageAnnotations.Contains(cacheObject.UID);
                        if (source != null)
                        {
                            cacheObject.SetSource(source);
                        }
                        else
                        {
                            // Removal is deferred until after the loop so the collection being
                            // enumerated is not changed mid-iteration. Indexes are collected in
                            // ascending order, which RemoveCacheItems relies on.
                            removedIndexes.Add(index);
                        }

                        index++;
                    }

                    // The cache is rebound to the page's current source collection before stale
                    // wrappers are dropped.
                    cache.SetSource(page.ImageAnnotations);
                    this.RemoveCacheItems(removedIndexes, cache);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Creates wrappers for source annotations that the given cache does not yet hold, matched
        /// by UID, so existing wrappers keep their state. The guard checks only the selected page.
        /// Source types with no case below get no wrapper.
        /// </summary>
        private void AddMissingCacheObjects(CyraNia.WPF.Imaging.Annotations.ICAnnotationObjects cacheAnnotations, CyraNia.Imaging.ICImage.ICImagePage icImagePage)
        {
            if (this.EnsureCurrentPageCache())
            {
                // The source count is read again on each pass. Adding wrappers changes only the
                // cache's Items, not the source, so the bound stays the same throughout the loop.
                for (int index = 0; index < cacheAnnotations.GetSourceAnnotations().Count; index++)
                {
                    CyraNia.Imaging.Annotations.ICAnnotationObject source = cacheAnnotations.GetSourceAnnotations().Items[index];
                    if (cacheAnnotations.Contains(source.UID) == null)
                    {
                        CyraNia.WPF.Imaging.Annotations.ICAnnotationObject annotation = null;
                        // The stored type number is read as the shared AnnotationType enum to pick
                        // the matching WPF wrapper class.
                        switch ((CyraNia.Shared.ImgAnnotations.AnnotationType)source.AnnotationObjectType)
                        {
                            case CyraNia.Shared.ImgAnnotations.AnnotationType.BarcodeZoneAnnotation:
                                {
                                    // Each new wrapper gets its owner, then its source, before it
                                    // joins Items directly. This mirrors the state a wrapper has
                                    // when added by the cache itself.
                                    annotation = new CyraNia.WPF.Imaging.Annotations.Objects.ICBarcodeZoneAnnotation();
                                    annotation.SetOwner(cacheAnnotations);
                                    annotation.SetSource(source);
                                    cacheAnnotations.Items.Add(annotation);
                                    break;
                                }

                            case CyraNia.Shared.ImgAnnotations.AnnotationType.EllipseAnnotation:
                                {
                                    annotation = new CyraNia.WPF.Imaging.Annotations.Objects.ICEllipseAnnotation();
                                    annotation.SetOwner(cacheAnnotations);
                                    annotation.SetSource(source);
                                    cacheAnnotations.Items.Add(annotation);
                                    break;
                                }

                            case CyraNia.Shared.ImgAnnotations.AnnotationType.EmbeddedImageAnnotation:
                                {
                                    annotation = new CyraNia.WPF.Imaging.Annotations.Objects.ICEmbeddedImageAnnotation();
                                    annotation.SetOwner(cacheAnnotations);
                                    annotation.SetSource(source);
                                    cacheAnnotations.Items.Add(annotation);
                                    break;
                                }

                            case CyraNia.Shared.ImgAnnotations.AnnotationType.HideAnnotation:
                                {
                                    annotation = new CyraNia.WPF.Imaging.Annotations.Objects.ICHideAnnotation();
                                    annotation.SetOwner(cacheAnnotations);
                                    annotation.SetSource(source);
                                    cacheAnnotations.Items.Add(annotation);
                                    break;
                                }

                            case CyraNia.Shared.ImgAnnotations.AnnotationType.ArrowAnnotation:
                                {
                                    annotation = new CyraNia.WPF.Imaging.Annotations.Objects.ICArrowAnnotation();
                                    annotation.SetOwner(cacheAnnotations);
                                    annotation.SetSource(source);
                                    cacheAnnotations.Items.Add(annotation);
                                    break;
                                }

                            case CyraNia.Shared.ImgAnnotations.AnnotationType.LineAnnotation:
                                {
                                    annotation = new CyraNia.WPF.Imaging.Annotations.Objects.ICLineAnnotation();
                                    annotation.SetOwner(cacheAnnotations);
                                    annotation.SetSource(source);
                                    cacheAnnotations.Items.Add(annotation);
                                    break;
                                }

                            case CyraNia.Shared.ImgAnnotations.AnnotationType.LineSegmentsAnnotation:
                                {
                                    annotation = new CyraNia.WPF.Imaging.Annotations.Objects.ICLineSegmentsAnnotation();
                                    annotation.SetOwner(cacheAnnotations);
                                    annotation.SetSource(source);
                                    cacheAnnotations.Items.Add(annotation);
                                    break;
                                }

                            case CyraNia.Shared.ImgAnnotations.AnnotationType.FreeDrawAnnotation:
                                {
                                    annotation = new CyraNia.WPF.Imaging.Annotations.Objects.ICFreeDrawAnnotation();
                                    annotation.SetOwner(cacheAnnotations);
                                    annotation.SetSource(source);
                                    cacheAnnotations.Items.Add(annotation);
                                    break;
                                }

                            case CyraNia.Shared.ImgAnnotations.AnnotationType.HighlightAnnotation:
                                {
                                    annotation = new CyraNia.WPF.Imaging.Annotations.Objects.ICHighlightAnnotation();
                                    annotation.SetOwner(cacheAnnotations);
                                    annotation.SetSource(source);
                                    cacheAnnotations.Items.Add(annotation);
                                    break;
                                }

                            case CyraNia.Shared.ImgAnnotations.AnnotationType.OCRZoneAnnotation:
                                {
                                    annotation = new CyraNia.WPF.Imaging.Annotations.Objects.ICOCRZoneAnnotation();
                                    annotation.SetOwner(cacheAnnotations);
                                    annotation.SetSource(source);
                                    cacheAnnotations.Items.Add(annotation);
                                    break;
                                }

                            case CyraNia.Shared.ImgAnnotations.AnnotationType.StampAnnotation:
                                {
                                    annotation = new CyraNia.WPF.Imaging.Annotations.Objects.ICStampAnnotation();
                                    annotation.SetOwner(cacheAnnotations);
                                    annotation.SetSource(source);
                                    cacheAnnotations.Items.Add(annotation);
                                    break;
                                }

                            case CyraNia.Shared.ImgAnnotations.AnnotationType.TextAnnotation:
                                {
                                    annotation = new CyraNia.WPF.Imaging.Annotations.Objects.ICTextAnnotation();
                                    annotation.SetOwner(cacheAnnotations);
                                    annotation.SetSource(source);
                                    cacheAnnotations.Items.Add(annotation);
                                    break;
                                }

                            case CyraNia.Shared.ImgAnnotations.AnnotationType.ZoomToZoneAnnotation:
                                {
                                    annotation = new CyraNia.WPF.Imaging.Annotations.Objects.ICZoomToZoneAnnotation();
                                    annotation.SetOwner(cacheAnnotations);
                                    annotation.SetSource(source);
                                    cacheAnnotations.Items.Add(annotation);
                                    break;
                                }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Discards the selection and builds a fresh cache for every page that has at least one
        /// source annotation, then redraws. Pages whose source collection is null or empty keep
        /// whatever cache they already had. The whole rebuild is skipped if the selected page fails
        /// the current-page check.
        /// </summary>
        private void RebuildAnnotationsCache()
        {
            this.selectedAnnotation = null;
            if (this.EnsureCurrentPageCache())
            {
                foreach (CyraNia.Imaging.ICImage.ICImagePage page in this.imageEdit.ImageManager.ICImage.ImagePages)
                {
                    if (page.ImageAnnotations == null)
                    {
                        continue;
                    }

                    if (page.ImageAnnotations.Count > 0)
                    {
                        CyraNia.WPF.Imaging.Annotations.ICAnnotationObjects cache = new CyraNia.WPF.Imaging.Annotations.ICAnnotationObjects();
                        cache.SetHandler(new CyraNia.WPF.Imaging.Annotations.ICAnnotationObjects.ProtectAnnotationsHandler(this.SetAnnotationsProtected));
                        cache.SetHandler(new CyraNia.WPF.Imaging.Annotations.ICAnnotationObjects.RedrawPageHandler(this.RedrawPageAnnotations));
                        cache.SetHandler(new CyraNia.WPF.Imaging.Annotations.ICAnnotationObjects.RefreshHandler(this.RedrawAnnotations));
                        // The new cache is stored on the page before it is filled, replacing any
                        // previous cache and its wrappers.
                        page.ImageAnnotationsCache = cache;
                        foreach (CyraNia.Imaging.Annotations.ICAnnotationObject source in page.ImageAnnotations.Items)
                        {
                            CyraNia.WPF.Imaging.Annotations.ICAnnotationObject annotation = null;
                            // Each source object is wrapped by the WPF class for its stored type
                            // and added through AddItem. Types with no case are left out of the
                            // cache.
                            switch ((CyraNia.Shared.ImgAnnotations.AnnotationType)source.AnnotationObjectType)
                            {
                                case CyraNia.Shared.ImgAnnotations.AnnotationType.BarcodeZoneAnnotation:
                                    {
                                        annotation = new CyraNia.WPF.Imaging.Annotations.Objects.ICBarcodeZoneAnnotation();
                                        annotation.SetSource(source);
                                        cache.AddItem(annotation);
                                        break;
                                    }

                                case CyraNia.Shared.ImgAnnotations.AnnotationType.EllipseAnnotation:
                                    {
                                        annotation = new CyraNia.WPF.Imaging.Annotations.Objects.ICEllipseAnnotation();
                                        annotation.SetSource(source);
                                        cache.AddItem(annotation);
                                        break;
                                    }

                                case CyraNia.Shared.ImgAnnotations.AnnotationType.EmbeddedImageAnnotation:
                                    {
                                        annotation = new CyraNia.WPF.Imaging.Annotations.Objects.ICEmbeddedImageAnnotation();
                                        annotation.SetSource(source);
                                        cache.AddItem(annotation);
                                        break;
                                    }

                                case CyraNia.Shared.ImgAnnotations.AnnotationType.HideAnnotation:
                                    {
                                        annotation = new CyraNia.WPF.Imaging.Annotations.Objects.ICHideAnnotation();
                                        annotation.SetSource(source);
                                        cache.AddItem(annotation);
                                        break;
                                    }

                                case CyraNia.Shared.ImgAnnotations.AnnotationType.HighlightAnnotation:
                                    {
                                        annotation = new CyraNia.WPF.Imaging.Annotations.Objects.ICHighlightAnnotation();
                                        annotation.SetSource(source);
                                        cache.AddItem(annotation);
                                        break;
                                    }

                                case CyraNia.Shared.ImgAnnotations.AnnotationType.LineAnnotation:
                                    {
                                        annotation = new CyraNia.WPF.Imaging.Annotations.Objects.ICLineAnnotation();
                                        annotation.SetSource(source);
                                        cache.AddItem(annotation);
                                        break;
                                    }

                                case CyraNia.Shared.ImgAnnotations.AnnotationType.LineSegmentsAnnotation:
                                    {
                                        annotation = new CyraNia.WPF.Imaging.Annotations.Objects.ICLineSegmentsAnnotation();
                                        annotation.SetSource(source);
                                        cache.AddItem(annotation);
                                        break;
                                    }

                                case CyraNia.Shared.ImgAnnotations.AnnotationType.FreeDrawAnnotation:
                                    {
                                        annotation = new CyraNia.WPF.Imaging.Annotations.Objects.ICFreeDrawAnnotation();
                                        annotation.SetSource(source);
                                        cache.AddItem(annotation);
                                        break;
                                    }

                                case CyraNia.Shared.ImgAnnotations.AnnotationType.ArrowAnnotation:
                                    {
                                        annotation = new CyraNia.WPF.Imaging.Annotations.Objects.ICArrowAnnotation();
                                        annotation.SetSource(source);
                                        cache.AddItem(annotation);
                                        break;
                                    }

                                case CyraNia.Shared.ImgAnnotations.AnnotationType.OCRZoneAnnotation:
                                    {
                                        annotation = new CyraNia.WPF.Imaging.Annotations.Objects.ICOCRZoneAnnotation();
                                        annotation.SetSource(source);
                                        cache.AddItem(annotation);
                                        break;
                                    }

                                case CyraNia.Shared.ImgAnnotations.AnnotationType.StampAnnotation:
                                    {
                                        annotation = new CyraNia.WPF.Imaging.Annotations.Objects.ICStampAnnotation();
                                        annotation.SetSource(source);
                                        cache.AddItem(annotation);
                                        break;
                                    }

                                case CyraNia.Shared.ImgAnnotations.AnnotationType.TextAnnotation:
                                    {
                                        annotation = new CyraNia.WPF.Imaging.Annotations.Objects.ICTextAnnotation();
                                        annotation.SetSource(source);
                                        cache.AddItem(annotation);
                                        break;
                                    }

                                case CyraNia.Shared.ImgAnnotations.AnnotationType.ZoomToZoneAnnotation:
                                    {
                                        annotation = new CyraNia.WPF.Imaging.Annotations.Objects.ICZoomToZoneAnnotation();
                                        annotation.SetSource(source);
                                        cache.AddItem(annotation);
                                        break;
                                    }
                            }
                        }

                        // The source collection is bound only after all wrappers are added.
                        cache.SetSource(page.ImageAnnotations);
                    }
                }

                // Runs once after every page is rebuilt, not per page.
                this.RedrawAnnotations();
            }
        }

        /// <summary>
        /// Each handler is removed from the current editor before it is added. Calling this twice
        /// for the same editor therefore leaves one subscription per event, not two. Removing a
        /// handler that is not subscribed does nothing.
        /// </summary>
        private void AttachEditorEvents()
        {
            this.imageEdit.MouseLeftButtonDown -= new System.Windows.Input.MouseButtonEventHandler(this.ImageEdit_MouseLeftButtonDown);
            this.imageEdit.ImageLoaded -= new ImgEdit.ImageLoadedEventHandler(this.ImageEdit_ImageLoaded);
            this.imageEdit.MouseLeftButtonDown -= new System.Windows.Input.MouseButtonEventHandler(this.ImageEdit_MouseLeftButtonDown);
            this.imageEdit.PageRepainted -= new ImgEdit.PageRepaintedEventHandler(this.ImageEdit_PageRepainted);
            this.imageEdit.PageNavigated -= new ImgEdit.PageNavigatedEventHandler(this.ImageEdit_PageNavigated);
            this.imageEdit.SelectionStarted -= new ImgEdit.SelectionStartedEventHandler(this.ImageEdit_SelectionStarted);
            this.imageEdit.SelectionChanged -= new ImgEdit.SelectionEventHandler(this.ImageEdit_SelectionChanged);
            this.imageEdit.SelectionFinished -= new ImgEdit.SelectionFinishedEventHandler(this.ImageEdit_SelectionFinished);
            this.imageEdit.SelectionMouseDown -= new ImgEdit.SelectionMouseDownEventHandler(this.ImageEdit_SelectionMouseDown);
            this.imageEdit.SelectionMouseMove -= new ImgEdit.SelectionMouseMoveEventHandler(this.ImageEdit_SelectionMouseMove);
            this.imageEdit.ImageClosed -= new ImgEdit.ImageClosedEventHandler(this.ImageEdit_ImageClosed);
            this.imageEdit.ImageLoaded += new ImgEdit.ImageLoadedEventHandler(this.ImageEdit_ImageLoaded);
            this.imageEdit.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.ImageEdit_MouseLeftButtonDown);
            this.imageEdit.PageRepainted += new ImgEdit.PageRepaintedEventHandler(this.ImageEdit_PageRepainted);
            this.imageEdit.PageNavigated += new ImgEdit.PageNavigatedEventHandler(this.ImageEdit_PageNavigated);
            this.imageEdit.SelectionStarted += new ImgEdit.SelectionStartedEventHandler(this.ImageEdit_SelectionStarted);
            this.imageEdit.SelectionChanged += new ImgEdit.SelectionEventHandler(this.ImageEdit_SelectionChanged);
            this.imageEdit.SelectionFinished += new ImgEdit.SelectionFinishedEventHandler(this.ImageEdit_SelectionFinished);
            this.imageEdit.SelectionMouseDown += new ImgEdit.SelectionMouseDownEventHandler(this.ImageEdit_SelectionMouseDown);
            this.imageEdit.SelectionMouseMove += new ImgEdit.SelectionMouseMoveEventHandler(this.ImageEdit_SelectionMouseMove);
            this.imageEdit.ImageClosed += new ImgEdit.ImageClosedEventHandler(this.ImageEdit_ImageClosed);
        }

        /// <summary>
        /// Installed on caches as their redraw-page callback. A valid index only makes sure that
        /// page has a cache; the redraw that follows covers all annotations, not just that page. An
        /// out-of-range index redraws nothing.
        /// </summary>
        private void RedrawPageAnnotations(int pageIndex)
        {
            if (this.EnsurePageCache(pageIndex))
            {
                this.RedrawAnnotations();
            }
        }

        /// <summary>
        /// Applies a selection drag from the editor to the selected annotation, in image
        /// coordinates. Does nothing with no selected annotation, and redraws it only when a value
        /// actually changed.
        /// </summary>
        private void UpdateSelectedAnnotation(SelectionEventArgs selection)
        {
            if (this.selectedAnnotation != null)
            {
                bool changed = false;
                // The start point is clamped so it is never negative. The end point is clamped so
                // that, scaled by zoom, it stays inside the canvas.
                System.Windows.Point startPoint = this.ClampToOrigin(selection.StartSelectionLocation);
                System.Windows.Point endPoint = this.ClampToCanvas(selection.EndSelectionLocation);
                switch (this.selectedAnnotation.AnnotationObjectType)
                {
                    case CyraNia.WPF.Imaging.Annotations.AnnotationType.ArrowAnnotation:
                    case CyraNia.WPF.Imaging.Annotations.AnnotationType.LineAnnotation:
                        {
                            // Lines and arrows keep X,Y as one end and Width,Height as a signed
                            // offset to the other. The offset normally runs to the end point. If
                            // the drag started away from X, truncated to whole pixels, the start
                            // point is used instead. For example, with X=10, a start of 10.4 and
                            // an end of 50, the width is 40; with a start of 30, the width is 20.
                            double width = endPoint.X - this.selectedAnnotation.X;
                            if ((int)startPoint.X != (int)this.selectedAnnotation.X)
                            {
                                width = startPoint.X - this.selectedAnnotation.X;
                            }

                            double height = endPoint.Y - this.selectedAnnotation.Y;
                            if ((int)startPoint.Y != (int)this.selectedAnnotation.Y)
                            {
                                height = startPoint.Y - this.selectedAnnotation.Y;
                            }

                            if (this.selectedAnnotation.Width != width)
                            {
                                this.selectedAnnotation.Width = width;
                                changed = true;
                            }

                            if (this.selectedAnnotation.Height != height)
                            {
                                this.selectedAnnotation.Height = height;
                                changed = true;
                            }

                            break;
                        }

                    // Stamps and free drawings are not reshaped by a selection drag.
                    case CyraNia.WPF.Imaging.Annotations.AnnotationType.StampAnnotation:
                    case CyraNia.WPF.Imaging.Annotations.AnnotationType.FreeDrawAnnotation:
                        {
                            break;
                        }

                    case CyraNia.WPF.Imaging.Annotations.AnnotationType.LineSegmentsAnnotation:
                        {
                            // Only the segment currently being edited is changed. If there is
                            // none, the method returns before any redraw.
                            CyraNia.WPF.Imaging.Annotations.Objects.ICLineSegmentsAnnotation lineSegments = this.selectedAnnotation as CyraNia.WPF.Imaging.Annotations.Objects.ICLineSegmentsAnnotation;
                            if (lineSegments.CurrentSegment() == null)
                            {
                                return;
                            }

                            // Same rule as for lines, applied to the segment: X2,Y2 is the offset
                            // from X1,Y1, taken from the end point unless the start point's
                            // whole-pixel value differs from X1 or Y1.
                            double segmentX = endPoint.X - lineSegments.CurrentSegment().X1;
                            if ((int)startPoint.X != (int)lineSegments.CurrentSegment().X1)
                            {
                                segmentX = (int)(startPoint.X - lineSegments.CurrentSegment().X1);
                            }

                            double segmentY = endPoint.Y - lineSegments.CurrentSegment().Y1;
                            if ((int)startPoint.Y != (int)lineSegments.CurrentSegment().Y1)
                            {
                                segmentY = startPoint.Y - lineSegments.CurrentSegment().Y1;
                            }

                            if (lineSegments.CurrentSegment().X2 != segmentX)
                            {
                                lineSegments.CurrentSegment().X2 = segmentX;
                                changed = true;
                            }

                            if (lineSegments.CurrentSegment().Y2 != segmentY)
                            {
                                lineSegments.CurrentSegment().Y2 = segmentY;
                                changed = true;
                            }

                            break;
                        }

                    // Rectangular annotations take position and size straight from the selection.
                    // The clamped points are not used here, so the raw start location and
                    // selection size are copied as they are.
                    default:
                        {
                            if (this.selectedAnnotation.X != selection.StartSelectionLocation.X)
                            {
                                this.selectedAnnotation.X = selection.StartSelectionLocation.X;
                                changed = true;
                            }

                            if (this.selectedAnnotation.Y != selection.StartSelectionLocation.Y)
                            {
                                this.selectedAnnotation.Y = selection.StartSelectionLocation.Y;
                                changed = true;
                            }

                            if (this.selectedAnnotation.Width != selection.SelectionSize.Width)
                            {
                                this.selectedAnnotation.Width = selection.SelectionSize.Width;
                                changed = true;
                            }

                            if (this.selectedAnnotation.Height != selection.SelectionSize.Height)
                            {
                                this.selectedAnnotation.Height = selection.SelectionSize.Height;
                                changed = true;
                            }

                            break;
                        }
                }

                if (changed)
                {
                    this.selectedAnnotation.RedrawAnnotation();
                }
            }
        }

        /// <summary>
        /// Installed on caches as their protect-all callback. It sets IsProtected on every wrapper
        /// of every page that has a WPF cache. Pages without a cache are skipped, not created.
        /// Nothing happens if the selected page fails the current-page check.
        /// </summary>
        private void SetAnnotationsProtected(bool isProtected)
        {
            if (this.EnsureCurrentPageCache())
            {
                foreach (CyraNia.Imaging.ICImage.ICImagePage page in this.imageEdit.ImageManager.ICImage.ImagePages)
                {
                    if (page.ImageAnnotationsCache == null)
                    {
                        continue;
                    }

                    CyraNia.WPF.Imaging.Annotations.ICAnnotationObjects cache = page.ImageAnnotationsCache as CyraNia.WPF.Imaging.Annotations.ICAnnotationObjects;
                    if (cache == null)
                    {
                        continue;
                    }

                    foreach (CyraNia.WPF.Imaging.Annotations.ICAnnotationObject annotation in cache.Items)
                    {
                        annotation.IsProtected = isProtected;
                    }
                }
            }
        }

        /// <summary>
        /// Installed as the per-page protect callback. It creates the page's cache if needed, then
        /// sets IsProtected on every wrapper in it. An out-of-range index changes nothing.
        /// </summary>
        private void SetPageAnnotationsProtected(int pageIndex, bool isProtected)
        {
            if (this.EnsurePageCache(pageIndex) && this.imageEdit.ImageManager.ICImage.ImagePages[pageIndex].ImageAnnotationsCache != null)
            {
                CyraNia.WPF.Imaging.Annotations.ICAnnotationObjects cache = this.imageEdit.ImageManager.ICImage.ImagePages[pageIndex].ImageAnnotationsCache as CyraNia.WPF.Imaging.Annotations.ICAnnotationObjects;
                if (cache != null)
                {
                    foreach (CyraNia.WPF.Imaging.Annotations.ICAnnotationObject annotation in cache.Items)
                    {
                        annotation.IsProtected = isProtected;
                    }
                }
            }
        }

        /// <summary>
        /// Removes from the end of the index list backwards so earlier removals do not shift the
        /// positions still to be removed. For example, [1, 3] removes item 3 first and then item 1.
        /// Going forward would remove what was item 4 second. The list must be in ascending order.
        /// </summary>
        private void RemoveCacheItems(System.Collections.Generic.List<int> removedIndex, CyraNia.WPF.Imaging.Annotations.ICAnnotationObjects cacheAnnotations)
        {
            for (int index = removedIndex.Count - 1; index > -1; index--)
            {
                cacheAnnotations.RemoveItemAt(removedIndex[index]);
            }
        }

        /// <summary>
        /// Clears the visual parts of annotations from the editor canvas and leaves other children
        /// in place. Iteration runs from the last child down so RemoveAt does not shift the
        /// children still to be visited. A child matches only if its exact type is Thumb,
        /// LineContainer or LineSegmentsContainer and its Tag is an instance of a class derived
        /// from ICAnnotationObject. Since a child has one exact type, at most one of the three
        /// checks can remove it.
        /// </summary>
        private void RemoveAnnotationControls()
        {
            if (this.imageEdit.ImageEditCanvas != null)
            {
                for (int index = this.imageEdit.ImageEditCanvas.Children.Count - 1; index > -1; index--)
                {
                    System.Type childType = this.imageEdit.ImageEditCanvas.Children[index].GetType();
                    // IsSubclassOf is true only for derived types, so a Tag whose type is exactly
                    // ICAnnotationObject does not match.
                    if (childType.Equals(typeof(System.Windows.Controls.Primitives.Thumb)) && ((System.Windows.Controls.Primitives.Thumb)this.imageEdit.ImageEditCanvas.Children[index]).Tag.GetType().IsSubclassOf(typeof(CyraNia.WPF.Imaging.Annotations.ICAnnotationObject)))
                    {
                        this.imageEdit.ImageEditCanvas.Children.RemoveAt(index);
                    }

                    if (childType.Equals(typeof(CyraNia.WPF.Imaging.Annotations.LineContainer)) && ((CyraNia.WPF.Imaging.Annotations.LineContainer)this.imageEdit.ImageEditCanvas.Children[index]).Tag.GetType().IsSubclassOf(typeof(CyraNia.WPF.Imaging.Annotations.ICAnnotationObject)))
                    {
                        this.imageEdit.ImageEditCanvas.Children.RemoveAt(index);
                    }

                    if (childType.Equals(typeof(CyraNia.WPF.Imaging.Annotations.LineSegmentsContainer)) && ((CyraNia.WPF.Imaging.Annotations.LineSegmentsContainer)this.imageEdit.ImageEditCanvas.Children[index]).Tag.GetType().IsSubclassOf(typeof(CyraNia.WPF.Imaging.Annotations.ICAnnotationObject)))
                    {
                        this.imageEdit.ImageEditCanvas.Children.RemoveAt(index);
                    }
                }
            }
        }

        /// <summary>
        /// Raises negative coordinates to zero separately on each axis. For example, (-5, 12)
        /// becomes (0, 12).
        /// </summary>
        private System.Windows.Point ClampToOrigin(System.Windows.Point pt)
        {
            System.Windows.Point result = pt;
            if (pt.X < 0.0d)
            {
                result.X = 0.0d;
            }

            if (pt.Y < 0.0d)
            {
                result.Y = 0.0d;
            }

            return result;
        }

        /// <summary>
        /// Compares the point scaled by zoom against the canvas's rendered size, and pulls it back
        /// to the edge in image units. For example, at zoom 2 with a canvas 800 wide, X=450 gives
        /// 900 &gt; 800, so X becomes 400. Each axis is clamped on its own, and points inside the
        /// canvas are returned unchanged.
        /// </summary>
        private System.Windows.Point ClampToCanvas(System.Windows.Point pt)
        {
            System.Windows.Point result = pt;
            if (pt.Y * this.imageEdit.GetImageZoom > this.imageEdit.ImageEditCanvas.ActualHeight)
            {
                result.Y = this.imageEdit.ImageEditCanvas.ActualHeight / this.imageEdit.GetImageZoom;
            }

            if (pt.X * this.imageEdit.GetImageZoom > this.imageEdit.ImageEditCanvas.ActualWidth)
            {
                result.X = this.imageEdit.ImageEditCanvas.ActualWidth / this.imageEdit.GetImageZoom;
            }

            return result;
        }
    }
}
