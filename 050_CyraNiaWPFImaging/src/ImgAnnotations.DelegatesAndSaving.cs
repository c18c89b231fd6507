/*
 * Declares the event delegate signatures for the annotation control, the ObjectsType filter, and
 * the code that writes page annotations out as XML. SaveAnnotationsStream walks every page of the
 * image held by imageEdit and keeps the annotations that pass the ObjectsType filter. For each one
 * it builds an XML element with shared geometry fields, followed by fields chosen by its
 * annotation type. SaveAnnotationsString calls it and decodes the returned bytes as UTF-8 text.
 * Both methods report caught exceptions through errorOccurredHandler and return null instead, and
 * a successful stream save also stores its bytes in the savedAnnotations field.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Media;
using System.Windows.Controls;

using System.IO;
using System.Xaml;
using System.Xml;
using System.Xml.Linq;

using System.Globalization;

using CyraNia.Shared;
using CyraNia.WPF.AppResources;
using CyraNia.WPF.AppResources.Dialogs;
using static CyraNia.Imaging.ICImage;
using CyraNia.Imaging.Annotations;
using CyraNia.Imaging.Annotations.Objects;
using CyraNia.Environment;
using System.Windows;
using SharedImgAnnotations = CyraNia.WPF.Imaging.Annotations.Saved;

namespace CyraNia.WPF.Imaging
{
    /// <summary>    
    /// This class contain methods and event of annotations.
    /// </summary>
    public partial class ImgAnnotations : Control, IDisposable
    {
        /// <summary>
        /// Occurs when annotation object is added.
        /// </summary>
        /// 
        /// <param name="sender">
        /// Object in which the event occurred.
        /// </param>        
        /// 
        /// <param name="AnnotationObject">
        /// Added annotation object.
        /// </param>
        public delegate void AnnotationAddedEventHandler(
            object sender, Annotations.ICAnnotationObject AnnotationObject);
        
        /// <summary>
        /// Occurs when annotation object is deleted.
        /// </summary>
        /// 
        /// <param name="sender">
        /// Object in which the event occurred.
        /// </param>        
        public delegate void AnnotationDeletedEventHandler(
            object sender);

        /// <summary>
        /// Occurs when annotation object is changed.
        /// </summary>
        /// 
        /// <param name="sender">
        /// Object in which the event occurred.
        /// </param>
        /// 
        /// <param name="PageIndex">
        /// Index of image page.
        /// </param>
        public delegate void AnnotationChangedEventHandler(
            object sender, int PageIndex);

        /// <summary>
        /// Occurs when annotation object is selected.
        /// </summary>
        /// 
        /// <param name="sender">
        /// Object in which the event occurred.
        /// </param>     
        /// 
        /// <param name="AnnotationObject">
        /// Selected annotation object.
        /// </param>
        public delegate void SelectedAnnotationEventHandler(
            object sender, Annotations.ICAnnotationObject AnnotationObject);

        /// <summary>
        /// Occurs when change annotation location or size.
        /// </summary>
        /// 
        /// <param name="sender">
        /// Object in which the event occurred.
        /// </param>   
        /// 
        /// <param name="AnnotationPosition">
        /// New annotation position.
        /// </param>
        /// 
        /// <param name="AnnotationSize">
        /// New annotation size.
        /// </param>
        public delegate void AnnotationLayoutChangedEventHandler(
                object sender, Point AnnotationPosition, Annotations.ICSize AnnotationSize);
 
        /// <summary>
        /// Occur when annotation object is double click.
        /// </summary>
        /// 
        /// <param name="sender">
        /// Object in which the event occurred.
        /// </param>  
        /// 
        /// <param name="AnnotationObject">
        /// Selected annotation object.
        /// </param>
        public delegate void AnnotationDoubleClickEventHandler(
                    object sender, Annotations.ICAnnotationObject AnnotationObject);

        /// <summary>
        /// Occurs when error exception occurs.
        /// </summary>
        /// 
        /// <param name="sender">
        /// Object in which the event occurred.
        /// </param>
        /// 
        /// <param name="ControlName">
        /// Name of used control.
        /// </param>
        /// 
        /// <param name="MethodName">
        /// Name of executed method.
        /// </param>
        /// 
        /// <param name="ErrorMessage">
        /// Exception message.
        /// </param>
        public delegate void ErrorOccurredEventHandler(
            object sender, string ControlName, string MethodName, string ErrorMessage);

        /// <summary>
        /// Type of annotations objects.
        /// </summary>
        public enum ObjectsType : int
        {
            /// <summary>
            /// All annotations objects.
            /// </summary>
            All = 0,
            /// <summary>
            /// Annotations objects without zones.
            /// </summary>
            Annotation = 1,
            /// <summary>
            /// Zone annotations objects only.
            /// </summary>
            AnnotationZones = 2,
        }

        /// <summary>    
        /// This function will save all annotations objects to string.
        /// </summary>
        /// 
        /// <param name="AnnotationsType">
        /// Type of annotations that will be saved. (Annotation, Zones or All)
        /// </param>
        /// 
        /// <returns>
        /// String with annotations objects
        /// </returns>
        public string SaveAnnotationsString(ObjectsType AnnotationsType)
        {
            // Errors are reported, not rethrown. Callers get null both when there was nothing to
            // save and when the save failed, and cannot tell the two apart from the return value.
            try
            {
                // All filtering, the license check and the XML writing happen in
                // SaveAnnotationsStream. It swallows its own exceptions, so the catch here only
                // sees failures while copying or decoding the returned bytes.
                Byte[] AnnotationsObjects = SaveAnnotationsStream(AnnotationsType);
                
                // Null here means no annotation matched the filter or the save failed. In both
                // cases control falls through to the final return null.
                if (AnnotationsObjects != null)
                {
                    // Capacity is preset to the byte count so the single Write below fills the
                    // stream without regrowing it.
                    using (MemoryStream MemoryStreamAnnotations = new MemoryStream(AnnotationsObjects.Length))
                    {
                        // Copies the whole array in one call, leaving the stream position at its
                        // end.
                        MemoryStreamAnnotations.Write(AnnotationsObjects, 0, AnnotationsObjects.Length);
                        // Rewinding is required: after Write the position sits at the end, and
                        // ReadToEnd would then return an empty string.
                        MemoryStreamAnnotations.Position = 0;
                        // StreamReader skips a leading UTF-8 byte-order mark if one is present.
                        // Because the XML declaration was omitted when the bytes were written, the
                        // text starts directly with the Objects element.
                        string AnnotationsString = new StreamReader(MemoryStreamAnnotations, Encoding.UTF8).ReadToEnd();
                        return AnnotationsString;
                    }
                }                
            }
            catch (Exception ex)
            {
                // The handler is checked for null because invoking a null delegate throws. The
                // method name passed here separates decoding failures from those reported inside
                // SaveAnnotationsStream.
                if (errorOccurredHandler != null)
                    errorOccurredHandler(this, "ImgAnnotations", "SaveAnnotationsString", ex.Message);
            }

            // Reached when SaveAnnotationsStream returned null and after any caught exception.
            return null;
        }

        /// <summary>    
        /// This function will save all annotations objects to stream.
        /// </summary>
        /// 
        /// <param name="AnnotationsType">
        /// Type of annotations that will be saved. (Annotation, Zones or All)
        /// </param>
        /// 
        /// <returns>
        /// Stream with annotations objects
        /// </returns>
        public Byte[] SaveAnnotationsStream(ObjectsType AnnotationsType)
        {
            // Builds one Objects document covering every page and returns it as UTF-8 bytes. The
            // result is null when nothing matched or any step threw; exceptions are not rethrown,
            // and when errorOccurredHandler is set it is called with the control name, method name and message.
            try
            {
                //Check license
                if (!LicenseInstance.LicensePresent || !LicenseInstance.Products.Contains("ImgAnnotations"))
                {
                    // When the license does not list this product, a modal registration dialog is
                    // shown. ShowDialog blocks until the dialog closes, and execution then
                    // continues into the save below either way.
                    System.Windows.Window message = new RunTimeRegistrationDialog(this) { IsMethodCall = true };
                    message.ShowDialog();
                }
                
                // A fixed en-US culture makes the numeric fields written with Convert.ToString use
                // a dot as decimal separator whatever the thread culture is. For example, a width
                // of 12.5 is written as "12.5" rather than "12,5".
                CultureInfo SaveCultureInfo = new CultureInfo("en-US");
          
                // Set as soon as any annotation passes the filter. It decides between returning
                // bytes and returning null, so an empty Objects document is never produced.
                bool ContainObjects = false;
                XDocument XmlDocument = new XDocument();
                
                // The document has a single root named Objects. Every saved annotation becomes a
                // direct Object child regardless of its page, so pages are told apart only by each
                // Object's Index element.
                XElement RootObject = new XElement("Objects");
                XmlDocument.AddFirst(RootObject);
                
                // Pages are visited in the order ImagePages enumerates them, and annotations in
                // Items order. That order is the order of Object elements in the output.
                foreach (ICImagePage ImagePage in imageEdit.ImageManager.ICImage.ImagePages)
                {
                    // Each page carries its own annotation collection. A page without one is
                    // handled by the null check below.
                    ICAnnotationObjects FrameAnnotations = ImagePage.ImageAnnotations;

                    // Pages with no annotation collection, or an empty one, add nothing and are
                    // skipped.
                    if (FrameAnnotations != null)
                    {
                        if (FrameAnnotations.Count > 0)
                        {
                            // The collection's PageIndex is overwritten with the page's current
                            // position before anything is written, so the Index element reflects
                            // where the page sits now. The assignment stays on the collection
                            // after the save.
                            FrameAnnotations.PageIndex = ImagePage.PagePosition;

                            // Reused for each saved annotation; it always refers to the Object
                            // element currently being filled.
                            XElement AnnotationObject = null;
                            foreach (ICAnnotationObject Annotation in FrameAnnotations.Items)
                            {
                                // Starts true, so an ObjectsType value outside the three handled
                                // cases leaves the filter open. Such a value saves every
                                // annotation, the same as All.
                                bool SaveAnnotation = true;
                                switch (AnnotationsType)
                                {
                                    // Three annotation types count as zones: OCR, barcode and
                                    // zoom-to-zone. Only these pass the AnnotationZones filter.
                                    case ObjectsType.AnnotationZones:
                                        if (Annotation.AnnotationObjectType == SharedImgAnnotations.AnnotationType.AnnotationOCRZone ||
                                            Annotation.AnnotationObjectType == SharedImgAnnotations.AnnotationType.AnnotationBarcodeZone ||
                                            Annotation.AnnotationObjectType == SharedImgAnnotations.AnnotationType.AnnotationZoomToZone)
                                            SaveAnnotation = true;
                                        else
                                            SaveAnnotation = false;
                                        break;
                                    // The exact complement of the zone case: every type except the
                                    // three zone types passes. The two cases split the annotations
                                    // with no overlap, and All is their union.
                                    case ObjectsType.Annotation:
                                        if (Annotation.AnnotationObjectType != SharedImgAnnotations.AnnotationType.AnnotationOCRZone &&
                                            Annotation.AnnotationObjectType != SharedImgAnnotations.AnnotationType.AnnotationBarcodeZone &&
                                            Annotation.AnnotationObjectType != SharedImgAnnotations.AnnotationType.AnnotationZoomToZone)
                                            SaveAnnotation = true;
                                        else
                                            SaveAnnotation = false;
                                        break;
                                    // No type check is made here; every annotation on every
                                    // non-empty page is kept.
                                    case ObjectsType.All:
                                        SaveAnnotation = true;
                                        break;
                                }

                                // Only annotations that passed the filter create an Object
                                // element. Skipped ones leave no trace in the output.
                                if (SaveAnnotation)
                                {
                                    // One saved annotation is enough to make the method return
                                    // bytes instead of null.
                                    ContainObjects = true;
                                    AnnotationObject = new XElement("Object"); //Add Object
                                    // The element is attached to the root before its children are
                                    // added. The root holds this same XElement, so the Adds below
                                    // still land in the document.
                                    RootObject.Add(AnnotationObject);

                                    // Index holds the page position set above, formatted by
                                    // XElement itself.
                                    AnnotationObject.Add(new XElement("Index", FrameAnnotations.PageIndex)); //Add PageIndex
                                    // FrameSize records the page's width and height as one
                                    // comma-joined string, e.g. 2480 and 3508 become "2480,3508".
                                    // Unlike the fractional fields below, it uses ToString without
                                    // the fixed culture.
                                    AnnotationObject.Add(new XElement("FrameSize", ImagePage.ImagePageProperties.Width.ToString() + "," + ImagePage.ImagePageProperties.Height.ToString()));
                                    // The annotation type is stored as its integer enum value, not
                                    // its name. The switch below uses the same type to choose
                                    // which extra fields follow.
                                    AnnotationObject.Add(new XElement("Type", Convert.ToInt32(Annotation.AnnotationObjectType))); //Add Type
                                    // Values passed straight to XElement are formatted by XElement
                                    // itself. Booleans such as AutoSize, IsProtected and Visible
                                    // come out as lowercase "true" or "false".
                                    AnnotationObject.Add(new XElement("AutoSize", Annotation.AutoSize)); //Add AutoSize
                                    // Height, Rotation, Width, X and Y go through Convert.ToString
                                    // with the en-US culture so their decimal separator is fixed.
                                    AnnotationObject.Add(new XElement("Height", Convert.ToString(Annotation.Height, SaveCultureInfo))); //Add Height
                                    AnnotationObject.Add(new XElement("ID", Annotation.ID)); //Add ID
                                    AnnotationObject.Add(new XElement("UID", Annotation.UID));
                                    AnnotationObject.Add(new XElement("IsProtected", Annotation.IsProtected)); //Add IsProtected
                                    AnnotationObject.Add(new XElement("Rotation", Convert.ToString(Annotation.Rotation, SaveCultureInfo))); //Add Rotation
                                    // A null ToolTip or Tag adds an empty element rather than
                                    // failing, because XElement ignores null content.
                                    AnnotationObject.Add(new XElement("ToolTip", Annotation.ToolTip)); //Add ToolTip
                                    AnnotationObject.Add(new XElement("Tag", Annotation.Tag)); //Add Tag
                                    AnnotationObject.Add(new XElement("Visible", Annotation.IsVisible)); //Add Visible
                                    AnnotationObject.Add(new XElement("Width", Convert.ToString(Annotation.Width, SaveCultureInfo))); //Add Width
                                    AnnotationObject.Add(new XElement("X", Convert.ToString(Annotation.X, SaveCultureInfo))); //Add X
                                    AnnotationObject.Add(new XElement("Y", Convert.ToString(Annotation.Y, SaveCultureInfo))); //Add Y

                                    // Type-specific fields follow the shared ones. An annotation
                                    // whose type has no case here is saved with the shared fields
                                    // only.
                                    switch (Annotation.AnnotationObjectType)
                                    {
                                        case SharedImgAnnotations.AnnotationType.AnnotationText:
                                            // Each case casts to the interface matching its type
                                            // code. If an object's type code does not match its
                                            // actual class, the cast throws and the catch below
                                            // makes the whole save return null.
                                            ICTextAnnotation Text = (ICTextAnnotation)Annotation;
                                            AnnotationObject.Add(new XElement("Text", Text.Text)); //Add Text
                                            // Colors are converted through ToHex, the same
                                            // conversion used for every color field in this
                                            // method.
                                            AnnotationObject.Add(new XElement("TextColor", Text.TextColor.ToHex())); //Add TextColor
                                            AnnotationObject.Add(new XElement("TextFontFamily", Text.TextFont.FontFamily)); //Add TextFontFamily
                                            AnnotationObject.Add(new XElement("TextFontSize", Convert.ToString(Text.TextFont.FontSize, SaveCultureInfo))); //Add TextFontSize
                                            AnnotationObject.Add(new XElement("TextFontIsBold", Text.TextFont.IsBold)); //Add TextFontIsBold
                                            AnnotationObject.Add(new XElement("TextFontIsItalic", Text.TextFont.IsItalic)); //Add TextFontIsItalic
                                            AnnotationObject.Add(new XElement("TextFontIsStrikeout", Text.TextFont.IsStrikeout)); //Add TextFontIsStrikeout
                                            AnnotationObject.Add(new XElement("TextFontIsUnderline", Text.TextFont.IsUnderline)); //Add TextFontIsUnderline
                                            AnnotationObject.Add(new XElement("LineWidth", Convert.ToString(Text.LineWidth, SaveCultureInfo))); //Add LineWidth
                                            AnnotationObject.Add(new XElement("LineColor", Text.LineColor.ToHex())); //Add LineColor
                                            // Text annotations carry the font fields plus the same
                                            // line and fill fields that shapes write.
                                            AnnotationObject.Add(new XElement("Fill", Text.Fill)); //Add Fill
                                            AnnotationObject.Add(new XElement("FillColor", Text.FillColor.ToHex())); //Add FillColor
                                            AnnotationObject.Add(new XElement("Transparency", Text.FillTransparency)); //Add Transparency
                                            break;
                                        // Stamps keep text and font fields plus TextAngle, but
                                        // write no line or fill elements.
                                        case SharedImgAnnotations.AnnotationType.AnnotationStamp:
                                            ICStampAnnotation Stamp = (ICStampAnnotation)Annotation;
                                            AnnotationObject.Add(new XElement("Text", Stamp.Text)); //Add Text
                                            AnnotationObject.Add(new XElement("TextColor", Stamp.TextColor.ToHex())); //Add TextColor
                                            AnnotationObject.Add(new XElement("TextAngle", Convert.ToString(Stamp.TextAngle, SaveCultureInfo))); //Add TextAngle
                                            AnnotationObject.Add(new XElement("TextFontFamily", Stamp.TextFont.FontFamily)); //Add TextFontFamily
                                            AnnotationObject.Add(new XElement("TextFontSize", Convert.ToString(Stamp.TextFont.FontSize, SaveCultureInfo))); //Add TextFontSize
                                            AnnotationObject.Add(new XElement("TextFontIsBold", Stamp.TextFont.IsBold)); //Add TextFontIsBold
                                            AnnotationObject.Add(new XElement("TextFontIsItalic", Stamp.TextFont.IsItalic)); //Add TextFontIsItalic
                                            AnnotationObject.Add(new XElement("TextFontIsStrikeout", Stamp.TextFont.IsStrikeout)); //Add TextFontIsStrikeout
                                            AnnotationObject.Add(new XElement("TextFontIsUnderline", Stamp.TextFont.IsUnderline)); //Add TextFontIsUnderline
                                            break;
                                        // Six types share the ICShapeAnnotation fields and are
                                        // written by this one branch. A type added here must have
                                        // objects that can be cast to ICShapeAnnotation.
                                        case SharedImgAnnotations.AnnotationType.AnnotationEllipse:
                                        case SharedImgAnnotations.AnnotationType.AnnotationRectangle:
                                        case SharedImgAnnotations.AnnotationType.AnnotationCapsule:
                                        case SharedImgAnnotations.AnnotationType.AnnotationTimer:
                                        case SharedImgAnnotations.AnnotationType.AnnotationFreehand:
                                        case SharedImgAnnotations.AnnotationType.AnnotationPolygon:
                                            ICShapeAnnotation Shape = (ICShapeAnnotation)Annotation;
                                            AnnotationObject.Add(new XElement("LineWidth", Convert.ToString(Shape.LineWidth, SaveCultureInfo))); //Add LineWidth
                                            AnnotationObject.Add(new XElement("LineColor", Shape.LineColor.ToHex())); //Add LineColor
                                            AnnotationObject.Add(new XElement("Fill", Shape.Fill)); //Add Fill
                                            AnnotationObject.Add(new XElement("FillColor", Shape.FillColor.ToHex())); //Add FillColor
                                            AnnotationObject.Add(new XElement("Transparency", Shape.FillTransparency)); //Add Transparency
                                            // Data is written as whatever the shape's Data
                                            // property holds, through XElement's content
                                            // formatting.
                                            AnnotationObject.Add(new XElement("Data", Shape.Data)); //Add Data
                                            break;
                                        // Arrows write the shape line and fill fields but no Data
                                        // element. ShowBothPointers is the only arrow-specific
                                        // field.
                                        case SharedImgAnnotations.AnnotationType.AnnotationArrow:
                                            ICArrowAnnotation Arrow = (ICArrowAnnotation)Annotation;
                                            AnnotationObject.Add(new XElement("LineWidth", Convert.ToString(Arrow.LineWidth, SaveCultureInfo))); //Add LineWidth
                                            AnnotationObject.Add(new XElement("LineColor", Arrow.LineColor.ToHex())); //Add LineColor
                                            AnnotationObject.Add(new XElement("Fill", Arrow.Fill)); //Add Fill
                                            AnnotationObject.Add(new XElement("FillColor", Arrow.FillColor.ToHex())); //Add FillColor
                                            AnnotationObject.Add(new XElement("Transparency", Arrow.FillTransparency)); //Add Transparency
                                            AnnotationObject.Add(new XElement("ShowBothPointers", Arrow.ShowBothPointers)); //Add ShowBothPointers
                                            break;
                                        // OCR zones add zone identity, OCR settings and
                                        // keyword-search fields to the line and fill fields.
                                        case SharedImgAnnotations.AnnotationType.AnnotationOCRZone:
                                            ICOCRZoneAnnotation OCRZoneAnnotation = (ICOCRZoneAnnotation)Annotation;
                                            AnnotationObject.Add(new XElement("LineWidth", Convert.ToString(OCRZoneAnnotation.LineWidth, SaveCultureInfo))); //Add LineWidth
                                            AnnotationObject.Add(new XElement("LineColor", OCRZoneAnnotation.LineColor.ToHex())); //Add LineColor
                                            AnnotationObject.Add(new XElement("Fill", OCRZoneAnnotation.Fill)); //Add Fill
                                            AnnotationObject.Add(new XElement("FillColor", OCRZoneAnnotation.FillColor.ToHex())); //Add FillColor
                                            AnnotationObject.Add(new XElement("Transparency", OCRZoneAnnotation.FillTransparency)); //Add Transparency
                                            AnnotationObject.Add(new XElement("ZoneID", OCRZoneAnnotation.ZoneID)); //Add ZoneID
                                            AnnotationObject.Add(new XElement("AppendData", OCRZoneAnnotation.AppendData)); //Add AppendData
                                            // OCRType and OCRLanguage are stored as integer enum
                                            // values, like Type.
                                            AnnotationObject.Add(new XElement("OCRType", Convert.ToInt32(OCRZoneAnnotation.OCRType))); //Add OCRType
                                            AnnotationObject.Add(new XElement("OCRLanguage", Convert.ToInt32(OCRZoneAnnotation.OCRLanguage))); //Add OCRLanguage
                                            // This flag goes through
                                            // Convert.ToBoolean(...).ToString(), which gives
                                            // "True" or "False" with a capital letter. Booleans
                                            // handed straight to XElement give lowercase, so a
                                            // reader of this XML has to accept both forms.
                                            AnnotationObject.Add(new XElement("ApplyAnnotationOCRSettings", Convert.ToBoolean(OCRZoneAnnotation.ApplyAnnotationOCRSettings).ToString())); //Add ApplyAnnotationOCRSettings
                                            AnnotationObject.Add(new XElement("BlackList", OCRZoneAnnotation.BlackList)); //Add Blacklist
                                            AnnotationObject.Add(new XElement("WhiteList", OCRZoneAnnotation.WhiteList)); //Add Whitelist 
                                            AnnotationObject.Add(new XElement("KeyWord", OCRZoneAnnotation.KeyWord)); //Add KeyWord 
                                            // The element is named MaxResults but is filled from
                                            // MaxResultValues; the XML name and the property name
                                            // differ.
                                            AnnotationObject.Add(new XElement("MaxResults", OCRZoneAnnotation.MaxResultValues)); //Add MaxResults 
                                            AnnotationObject.Add(new XElement("IsResultAfter", OCRZoneAnnotation.IsResultAfter)); //Add IsResultAfter 
                                            AnnotationObject.Add(new XElement("EqualityValue", OCRZoneAnnotation.EqualityValue)); //Add EqualityValue 
                                            AnnotationObject.Add(new XElement("UseKeyWordSearch", OCRZoneAnnotation.UseKeyWordSearch)); //Add UseKeyWordSearch 
                                            AnnotationObject.Add(new XElement("EnableKeyWordZone", OCRZoneAnnotation.EnableKeyWordZone)); //Add EnableKeyWordZone 
                                            break;
                                        // Barcode zones share the line, fill, ZoneID and
                                        // AppendData fields with OCR zones and add barcode
                                        // decoding settings.
                                        case SharedImgAnnotations.AnnotationType.AnnotationBarcodeZone:
                                            ICBarcodeZoneAnnotation BarcodeZoneAnnotation = (ICBarcodeZoneAnnotation)Annotation;
                                            AnnotationObject.Add(new XElement("LineWidth", Convert.ToString(BarcodeZoneAnnotation.LineWidth, SaveCultureInfo))); //Add LineWidth
                                            AnnotationObject.Add(new XElement("LineColor", BarcodeZoneAnnotation.LineColor.ToHex())); //Add LineColor
                                            AnnotationObject.Add(new XElement("Fill", BarcodeZoneAnnotation.Fill)); //Add Fill
                                            AnnotationObject.Add(new XElement("FillColor", BarcodeZoneAnnotation.FillColor.ToHex())); //Add FillColor
                                            AnnotationObject.Add(new XElement("Transparency", BarcodeZoneAnnotation.FillTransparency)); //Add Transparency
                                            AnnotationObject.Add(new XElement("ZoneID", BarcodeZoneAnnotation.ZoneID)); //Add ZoneID
                                            AnnotationObject.Add(new XElement("AppendData", BarcodeZoneAnnotation.AppendData)); //Add AppendData
                                            // Barcode type, orientation and search mode are stored
                                            // as integer enum values.
                                            AnnotationObject.Add(new XElement("BarcodeType", Convert.ToInt32(BarcodeZoneAnnotation.BarcodeType))); //Add BarcodeType
                                            AnnotationObject.Add(new XElement("BarcodeOrientation", Convert.ToInt32(BarcodeZoneAnnotation.BarcodeOrientation))); //Add BarcodeOrientation                                                                                                                                                                                                                                                        
                                            AnnotationObject.Add(new XElement("ApplyAnnotationBarcodeSettings", Convert.ToBoolean(BarcodeZoneAnnotation.ApplyAnnotationBarcodeSettings).ToString())); //Add ApplyAnnotationBarcodeSettings                                                                                                                                                                                                                                                
                                            // StopFirstResult is read from StopOnFirstResult. Like
                                            // the two flags around it, it is written as a
                                            // capitalized "True" or "False".
                                            AnnotationObject.Add(new XElement("StopFirstResult", Convert.ToBoolean(BarcodeZoneAnnotation.StopOnFirstResult).ToString())); //Add StopFirstResult                                                                                                                                                                                                                                                      
                                            AnnotationObject.Add(new XElement("EnableCheckDigit", Convert.ToBoolean(BarcodeZoneAnnotation.EnableCheckDigit).ToString())); //Add EnableCheckDigit                                                                                                                                                                                                                                                      
                                            AnnotationObject.Add(new XElement("ImageBarcodeSearchMode", Convert.ToInt32(BarcodeZoneAnnotation.ImageBarcodeSearchMode))); //Add ImageBarcodeSearchMode
                                            break;
                                        // Zoom-to-zone objects write only the line, fill and
                                        // ZoneID fields.
                                        case SharedImgAnnotations.AnnotationType.AnnotationZoomToZone:
                                            ICZoomToZoneAnnotation ZoomToZoneAnnotation = (ICZoomToZoneAnnotation)Annotation;
                                            AnnotationObject.Add(new XElement("LineWidth", Convert.ToString(ZoomToZoneAnnotation.LineWidth, SaveCultureInfo))); //Add LineWidth
                                            AnnotationObject.Add(new XElement("LineColor", ZoomToZoneAnnotation.LineColor.ToHex())); //Add LineColor
                                            AnnotationObject.Add(new XElement("Fill", ZoomToZoneAnnotation.Fill)); //Add Fill
                                            AnnotationObject.Add(new XElement("FillColor", ZoomToZoneAnnotation.FillColor.ToHex())); //Add FillColor
                                            AnnotationObject.Add(new XElement("Transparency", ZoomToZoneAnnotation.FillTransparency)); //Add Transparency
                                            AnnotationObject.Add(new XElement("ZoneID", ZoomToZoneAnnotation.ZoneID)); //Add ZoneID 
                                            break;                                     
                                        // Embedded images store the picture bytes inside the XML
                                        // itself rather than as a reference.
                                        case SharedImgAnnotations.AnnotationType.AnnotationEmbeddedImage:
                                            ICEmbeddedImageAnnotation EmbeddedImage = (ICEmbeddedImageAnnotation)Annotation;
                                            AnnotationObject.Add(new XElement("IsTransparent", EmbeddedImage.IsTransparent)) ; //Add IsTransparent                     
                                            // The bytes are Base64-encoded so they fit in element
                                            // text. A null array makes Convert.ToBase64String
                                            // throw, and the whole save then returns null.
                                            AnnotationObject.Add(new XElement("EmbeddedImage", Convert.ToBase64String(EmbeddedImage.EmbeddedImage))); //Add EmbeddedImage 
                                            break; 
                                    }
                                }
                            }
                        }
                    }
                }
                
                // When no annotation was saved, writing is skipped, the method returns null and
                // savedAnnotations keeps its earlier value.
                if (ContainObjects)
                {
                    using (MemoryStream ms = new MemoryStream())
                    {
                        // These settings fix the exact bytes produced: UTF-8 encoding, no
                        // declaration, and indented elements.
                        XmlWriterSettings settings = new XmlWriterSettings();
                        settings.Encoding = Encoding.UTF8;
                        // No XML declaration is written, so the output begins with the Objects
                        // element.
                        settings.OmitXmlDeclaration = true;
                        // CloseOutput makes disposing the writer also close the MemoryStream.
                        settings.CloseOutput = true;
                        settings.Indent = true;
                        // The writer must be disposed before the bytes are read, because disposal
                        // flushes any buffered output into ms.
                        using (XmlWriter xr = XmlWriter.Create(ms, settings))
                        { XmlDocument.WriteTo(xr); }

                        // ToArray is called after the writer has closed ms, which MemoryStream
                        // still allows. The same array is both stored in savedAnnotations and
                        // returned, so changes made by a caller are visible through the field.
                        savedAnnotations = ms.ToArray();

                        return savedAnnotations;
                    }
                }              
            }
            catch (Exception ex)
            {
                // The failure is reported under this method's name, and any partly built document
                // is discarded.
                if (errorOccurredHandler != null)
                    errorOccurredHandler(this, "ImgAnnotations", "SaveAnnotationsStream", ex.Message);
            }

            // Reached when nothing passed the filter and after any caught exception.
            return null;
        }        
    }
}
