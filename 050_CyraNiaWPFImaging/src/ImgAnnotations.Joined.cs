using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Xml.Linq;
using CyraNia.WPF.ImgEdit;
using CyraNia.WPF.Imaging.Annotations;
using CyraNia.WPF.Imaging.Annotations.Objects;
using static CyraNia.Imaging.ICImage;

namespace CyraNia.WPF.Imaging
{
    /// <summary>
    /// ImgAnnotations' partial files come from three builds: ImgAnnotations.cs, .PageCache and
    /// .Drawing name the control's state plainly, .Methods and .Public by a third set
    /// (_selectedAnnotation, IsAnnotationsEnabled, ...). Here the other names are
    /// joined onto ImgAnnotations.cs's fields and the methods one build calls under the name
    /// another build gave them; the members no build holds are written from their callers.
    /// </summary>
    public partial class ImgAnnotations
    {
        /// <summary>The annotation a draw uses instead of a new one (AddAnnotationPreview).</summary>
        private ICAnnotationObject annotationPreview;

        /// <summary>The annotations definition last saved (ICImageAnnotations).</summary>
        private byte[] savedAnnotations;

        #region The other builds' names of the control's state

        private ICAnnotationObject _selectedAnnotation { get { return selectedAnnotation; } set { selectedAnnotation = value; } }
        private bool _objectSelected { get { return pageChangePending; } set { pageChangePending = value; } }

        #endregion

        #region The other builds' names of its methods

        private bool IsAnnotationsEnabled() { return HasImage(); }
        private bool IsAnnotationsEnabled(int pageIndex) { return IsValidPage(pageIndex); }
        private bool UpdateAnnotations() { return HasImage(); }
        private void SetAnnotationsProtection(bool isProtected) { SetAnnotationsProtected(isProtected); }
        private void SetAnnotationsProtection(int pageIndex, bool isProtected) { SetPageAnnotationsProtected(pageIndex, isProtected); }
        private void UpdateDrawing(SelectionEventArgs selection) { UpdateSelectedAnnotation(selection); }
        private bool IsValidSelection(Point start, Point end) { return IsInside(start, end); }
        private void ResetEditingState() { ResetState(); }
        private void RefreshAnnotations() { RebuildAnnotationsCache(); }

        private void AddStampAnnotation(Point location) { DrawStamp(location); }
        private void AddTextAnnotation(Point location, ICSize size) { DrawNotes(location, size); }
        private void AddOcrZoneAnnotation(Point location, ICSize size) { DrawOCRZone(location, size); }
        private void AddBarcodeZoneAnnotation(Point location, ICSize size) { DrawBarcodeZone(location, size); }
        private void AddZoomToZoneAnnotation(Point location, ICSize size) { DrawZoomToZone(location, size); }
        private void AddHighlightAnnotation(Point location, ICSize size) { DrawHighlight(location, size); }
        private void AddHideAnnotation(Point location, ICSize size) { DrawHide(location, size); }
        private void AddEllipseAnnotation(Point location, ICSize size) { DrawEllipse(location, size); }
        private void AddLineAnnotation(Point location, ICSize size) { DrawLine(location, size); }
        private void AddArrowAnnotation(Point location, ICSize size) { DrawArrow(location, size); }
        private void AddEmbeddedImageAnnotation(Point location, ICSize size) { DrawEmbeddedImage(location, size); }
        private void AddLineSegmentsAnnotation(Point location, ICSize size) { DrawLineSegments(location, size); }
        private void AddLineSegment(ICLineSegmentsAnnotation annotation, Point location, Size size) { ResetLineSegments(annotation, location, size); }
        private void AddFreeDrawAnnotation(Point location, bool addPoint) { DrawFreeDraw(location, addPoint); }
        private void AddFreeDrawPoint(ICFreeDrawAnnotation annotation, Point location) { ResetFreeDrawPoints(annotation, location); }
        /// <summary>.Drawing's one-argument form: the annotation joins the current page.</summary>
        private void ResetLineSegments(ICLineSegmentsAnnotation annotation) { AddLineSegments(annotation); }
        private void ResetFreeDrawPoints(ICFreeDrawAnnotation annotation) { AddFreeDraw(annotation); }

        #endregion

        #region Pages

        /// <summary>An image with pages and a selected page (its annotation cache is made when missing).</summary>
        private bool HasImage()
        {
            if (imageEdit == null || imageEdit.ImageManager == null || !EnsureCurrentPageCache())
                return false;
            ICImagePage page = imageEdit.ImageManager.ICImage.ImagePages[imageEdit.SelectedPage];
            SubscribeAnnotations(page.ImageAnnotationsCache as ICAnnotationObjects, page);
            return true;
        }

        private bool IsValidPage(int pageIndex)
        {
            return imageEdit != null && imageEdit.ImageManager != null && EnsurePageCache(pageIndex);
        }

        /// <summary>Draws the page's annotations on the editor's canvas.</summary>
        private void ShowPageAnnotations(int pageIndex)
        {
            RedrawAnnotations(pageIndex);
        }

        /// <summary>
        /// Brings the page's annotation objects in line with the annotations the page stores (a
        /// load or the engine may have changed them) and draws them again.
        /// </summary>
        private void RestorePageAnnotations(int pageIndex)
        {
            SyncPageCache(pageIndex);
            ICImagePage page = imageEdit.ImageManager.ICImage.ImagePages[pageIndex];
            ICAnnotationObjects cache = page.ImageAnnotationsCache as ICAnnotationObjects;
            if (cache == null)
                return;
            AddMissingCacheObjects(cache, page);
            SubscribeAnnotations(cache, page);
            RedrawAnnotations(pageIndex);
        }

        /// <summary>
        /// The events of the page's annotations reach the control's handlers (once each).
        /// </summary>
        private void SubscribeAnnotations(ICAnnotationObjects annotations, ICImagePage page)
        {
            if (annotations == null)
                return;
            annotations.Subscribe();
            annotations.AnnotationSelected -= Annotations_AnnotationSelected;
            annotations.AnnotationSelected += Annotations_AnnotationSelected;
            annotations.AnnotationLayoutChanged -= Annotations_AnnotationLayoutChanged;
            annotations.AnnotationLayoutChanged += Annotations_AnnotationLayoutChanged;
            annotations.AnnotationDoubleClicked -= Annotations_AnnotationDoubleClicked;
            annotations.AnnotationDoubleClicked += Annotations_AnnotationDoubleClicked;
            annotations.AnnotationEdited -= Annotations_AnnotationEdited;
            annotations.AnnotationEdited += Annotations_AnnotationEdited;
        }

        private void Annotations_AnnotationSelected(object sender)
        {
            OnAnnotationSelected(sender as ICAnnotationObject);
        }

        private void Annotations_AnnotationLayoutChanged(object sender, Point location, ICSize size)
        {
            OnAnnotationLayoutChanged(sender as ICAnnotationObject, location, size);
        }

        private void Annotations_AnnotationDoubleClicked(object sender)
        {
            OnAnnotationDoubleClick(sender as ICAnnotationObject);
        }

        private void Annotations_AnnotationEdited(object sender)
        {
            OnAnnotationEdited(sender as ICAnnotationObject);
        }

        #endregion

        #region Loading

        /// <summary>
        /// Loads the annotations of an annotations definition (the XML SaveAnnotationsString and
        /// SaveAnnotationsStream write) onto the pages of the image, in place of their annotations.
        /// </summary>
        public void LoadAnnotations(string AnnotationsString)
        {
            try
            {
                if (string.IsNullOrEmpty(AnnotationsString) || !HasImage())
                    return;
                XDocument document = XDocument.Parse(AnnotationsString);
                List<ICImagePage> pages = imageEdit.ImageManager.ICImage.ImagePages;
                foreach (ICImagePage page in pages)
                {
                    page.ImageAnnotations = new CyraNia.Imaging.Annotations.ICAnnotationObjects();
                    page.ImageAnnotationsCache = null;
                }
                foreach (XElement element in document.Root.Elements("Object"))
                {
                    int index = (int)element.Element("Index");
                    CyraNia.Imaging.Annotations.ICAnnotationObject annotation = ReadAnnotation(element);
                    if (annotation != null && index >= 0 && index < pages.Count)
                    {
                        pages[index].ImageAnnotations.PageIndex = index;
                        pages[index].ImageAnnotations.Add(annotation);
                    }
                }
                RefreshAnnotations();
            }
            catch (Exception ex)
            {
                if (errorOccurredHandler != null)
                    errorOccurredHandler(this, "ImgAnnotations", "LoadAnnotations", ex.Message);
            }
        }

        /// <summary>
        /// The engine annotation of one saved object: the class its type names, every value set on
        /// the property of the element's name.
        /// </summary>
        private static CyraNia.Imaging.Annotations.ICAnnotationObject ReadAnnotation(XElement element)
        {
            AnnotationType type = (AnnotationType)(int)element.Element("Type");
            Type annotationType = typeof(CyraNia.Imaging.Annotations.ICAnnotationObject).Assembly.GetType("CyraNia.Imaging.Annotations.Objects.IC" + type);
            if (annotationType == null || annotationType.IsAbstract)
                return null;
            CyraNia.Imaging.Annotations.ICAnnotationObject annotation = (CyraNia.Imaging.Annotations.ICAnnotationObject)Activator.CreateInstance(annotationType);
            annotation.AnnotationObjectType = (CyraNia.Imaging.AnnotationType)(int)type;
            foreach (XElement value in element.Elements())
            {
                string name = value.Name.LocalName;
                if (name.StartsWith("TextFont") && name != "TextFont")
                {
                    PropertyInfo font = annotationType.GetProperty("TextFont");
                    object fontValue = font == null ? null : font.GetValue(annotation, null);
                    string member = name.Substring("TextFont".Length);
                    if (fontValue != null)
                        SetValue(fontValue, member == "Family" || member == "Size" ? "Font" + member : member, value.Value);
                    continue;
                }
                switch (name)
                {
                    case "Transparency": name = "FillTransparency"; break;
                    case "Visible": name = "IsVisible"; break;
                    case "MaxResults": name = "MaxResultValues"; break;
                    case "StopFirstResult": name = "StopOnFirstResult"; break;
                    case "Index":
                    case "FrameSize":
                    case "Type":
                        continue;
                }
                SetValue(annotation, name, value.Value);
            }
            return annotation;
        }

        private static void SetValue(object target, string name, string text)
        {
            PropertyInfo property = target.GetType().GetProperty(name);
            if (property == null || !property.CanWrite)
                return;
            Type type = property.PropertyType;
            object value;
            if (type == typeof(string))
                value = text;
            else if (type == typeof(byte[]))
                value = string.IsNullOrEmpty(text) ? null : Convert.FromBase64String(text);
            else if (type == typeof(CyraNia.Imaging.Annotations.ICColor))
            {
                System.Windows.Media.Color color = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(text);
                value = new CyraNia.Imaging.Annotations.ICColor { A = color.A, R = color.R, G = color.G, B = color.B };
            }
            else if (type.IsEnum)
                value = Enum.ToObject(type, int.Parse(text, CultureInfo.InvariantCulture));
            else
                value = Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            property.SetValue(target, value, null);
        }

        #endregion
    }
}

namespace CyraNia.WPF.Imaging.Annotations.Saved
{
    /// <summary>
    /// The annotation kinds under the names SaveAnnotationsStream (ImgAnnotations.DelegatesAndSaving.cs, another
    /// build) gives them, as the engine's kinds its pages store. Its six shape kinds are this
    /// product's six shape annotations, in the same order: ellipse, highlight (rectangle), hide
    /// (capsule), line (timer), freehand and line segments (polygon).
    /// </summary>
    internal static class AnnotationType
    {
        internal const CyraNia.Imaging.AnnotationType AnnotationArrow = CyraNia.Imaging.AnnotationType.ArrowAnnotation;
        internal const CyraNia.Imaging.AnnotationType AnnotationBarcodeZone = CyraNia.Imaging.AnnotationType.BarcodeZoneAnnotation;
        internal const CyraNia.Imaging.AnnotationType AnnotationEllipse = CyraNia.Imaging.AnnotationType.EllipseAnnotation;
        internal const CyraNia.Imaging.AnnotationType AnnotationEmbeddedImage = CyraNia.Imaging.AnnotationType.EmbeddedImageAnnotation;
        internal const CyraNia.Imaging.AnnotationType AnnotationCapsule = CyraNia.Imaging.AnnotationType.HideAnnotation;
        internal const CyraNia.Imaging.AnnotationType AnnotationRectangle = CyraNia.Imaging.AnnotationType.HighlightAnnotation;
        internal const CyraNia.Imaging.AnnotationType AnnotationTimer = CyraNia.Imaging.AnnotationType.LineAnnotation;
        internal const CyraNia.Imaging.AnnotationType AnnotationOCRZone = CyraNia.Imaging.AnnotationType.OCRZoneAnnotation;
        internal const CyraNia.Imaging.AnnotationType AnnotationStamp = CyraNia.Imaging.AnnotationType.StampAnnotation;
        internal const CyraNia.Imaging.AnnotationType AnnotationText = CyraNia.Imaging.AnnotationType.TextAnnotation;
        internal const CyraNia.Imaging.AnnotationType AnnotationZoomToZone = CyraNia.Imaging.AnnotationType.ZoomToZoneAnnotation;
        internal const CyraNia.Imaging.AnnotationType AnnotationFreehand = (CyraNia.Imaging.AnnotationType)13;
        internal const CyraNia.Imaging.AnnotationType AnnotationPolygon = CyraNia.Imaging.AnnotationType.LineSegmentsAnnotation;
    }
}
