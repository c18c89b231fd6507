/*
 * Finds zone annotations by ID, burns annotations into the image, and loads saved annotations.
 * Burning sends one page, or all pages, to the image manager to be drawn into the image, then
 * clears that page's annotation objects. Loading starts from the savedAnnotations byte buffer or
 * from a caller's stream, reads it as UTF-8 text and passes the text to a string overload of
 * LoadAnnotations. Lookup and loading report failures through errorOccurredHandler instead of
 * throwing, and stay silent when that handler is null.
 */
using System;
using System.Xaml;
using System.Text;
using System.Windows;
using System.IO;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Xml.Serialization;
using System.Runtime.Serialization.Json;

using CyraNia.Environment;
using CyraNia.Environment.Utilities;
using CyraNia.Imaging;
using CyraNia.WPF.Imaging.Annotations;
using CyraNia.WPF.Imaging.Annotations.Objects;

using img = CyraNia.Environment.Utilities.Localization.Localize;

namespace CyraNia.WPF.Imaging
{
    public partial class ImgAnnotations : Control, IDisposable
    {
        /// <summary>
        /// Gets the annotation by a given ID
        /// This intended for OCR or Barcodes
        /// </summary>
        /// <param name="ZoneID">The zone ID</param>
        /// <returns>The annotation</returns>
        public ICAnnotationObject GetAnnotation(int ZoneID)
        {
            // Any exception during the page walk is reported and the method returns null, so
            // callers cannot tell a failure from a missing ID.
            try
            {
                if (HasImage())
                {
                    // Pages are searched in order and the first match wins, so if zones on two
                    // pages share an ID, the one on the lower page is returned.
                    foreach (ICImage.ICImagePage Page in imageEdit.ImageManager.ICImage.ImagePages)
                    {
                        // The as cast gives null for an empty cache or one holding another type,
                        // and such pages are skipped.
                        ICAnnotationObjects Annotation = Page.ImageAnnotationsCache as ICAnnotationObjects;

                        if (Annotation == null)
                        {
                            continue;
                        }

                        foreach (ICAnnotationObject o in Annotation.Items)
                        {
                            // Only barcode, OCR and zoom-to-zone annotations are compared by
                            // ZoneID; every other annotation type falls through the switch
                            // unmatched.
                            switch (o.AnnotationObjectType)
                            {
                                case AnnotationType.BarcodeZoneAnnotation:

                                    if ((o as ICBarcodeZoneAnnotation).ZoneID == ZoneID)
                                    {
                                        return o;
                                    }

                                    break;

                                case AnnotationType.OCRZoneAnnotation:

                                    if ((o as ICOCRZoneAnnotation).ZoneID == ZoneID)
                                    {
                                        return o;
                                    }

                                    break;

                                case AnnotationType.ZoomToZoneAnnotation:

                                    if ((o as ICZoomToZoneAnnotation).ZoneID == ZoneID)
                                    {
                                        return o;
                                    }

                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (errorOccurredHandler != null)
                {
                    errorOccurredHandler(this, img.ToUserLocale("DisplayLabelError"), img.ToUserLocale("ErrorMessageGettingAnnotation"), ex.Message);
                }
            }

            return null;
        }

        /// <summary>
        /// Burns all annotations on the current page
        /// </summary>
        public void BurnAnnotations()
        {
            // An invalid page index is ignored without any error being reported.
            if (IsValidPage(imageEdit.SelectedPage))
            {
                // Burning comes before ClearAnnotations, so the page's annotation objects are
                // drawn into the image before they are cleared.
                imageEdit.ImageManager.BurnAnnotations(imageEdit.SelectedPage);
                ClearAnnotations(imageEdit.SelectedPage);
            }
        }

        /// <summary>
        /// Burns all annotations on the specified page
        /// </summary>
        /// <param name="PageIndex">the specified page index</param>
        public void BurnAnnotations(int PageIndex)
        {
            if (IsValidPage(PageIndex))
            {
                imageEdit.ImageManager.BurnAnnotations(PageIndex);
                ClearAnnotations(PageIndex);
            }
        }

        /// <summary>
        /// Burns all annotations for all pages
        /// </summary>
        public void BurnAllAnnotations()
        {
            if (HasImage())
            {
                // The parameterless overloads burn and then clear across every page at once.
                imageEdit.ImageManager.BurnAnnotations();
                ClearAnnotations();
            }
        }

        /// <summary>
        /// Loads the annotations from the internal buffer
        /// </summary>
        public void LoadAnnotations()
        {
            try
            {
                // A missing or empty buffer returns quietly and leaves the current annotations as
                // they are.
                if ((savedAnnotations == null) || (savedAnnotations.Length == 0))
                {
                    return;
                }

                MemoryStream Stream = new MemoryStream(savedAnnotations.Length);

                try
                {
                    Stream.Write(savedAnnotations, 0, savedAnnotations.Length);
                    // Write leaves the position at the end of the data, so without this rewind the
                    // stream overload would read an empty string.
                    Stream.Position = 0;
                    LoadAnnotations(Stream);
                }
                finally
                {
                    Stream.Dispose();
                }
            }
            catch (Exception ex)
            {
                // This catch only sees failures in building the memory stream, because the stream
                // overload reports its own errors.
                string errMessage = ex.Message;

                if (errorOccurredHandler != null)
                {
                    errorOccurredHandler(this, img.ToUserLocale("DisplayLabelError"), img.ToUserLocale("ErrorMessageLoadingAnnotation"), errMessage);
                }
            }
        }

        /// <summary>
        /// Loads the annotations from a specified stream
        /// </summary>
        /// <param name="ImageAnnotation">The annotation stream</param>
        public void LoadAnnotations(Stream ImageAnnotation)
        {
            StreamReader Reader = null;
            string FileName = null;

            try
            {
                // The stream is decoded from its current position to its end.
                Reader = new StreamReader(ImageAnnotation, Encoding.UTF8);

                string xmlString = Reader.ReadToEnd();
                FileName = xmlString;

                // FileName holds the decoded text, not a path, and that text is passed to the
                // string overload.
                LoadAnnotations(FileName);

                if (ImageAnnotation != null)
                {
                    // On success the caller's stream is closed, so it cannot be used again;
                    // setting the parameter to null affects only this method.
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
            catch (Exception ex)
            {
                // Errors from reading or from the string overload are reported here and do not
                // propagate to the caller.
                if (errorOccurredHandler != null)
                {
                    errorOccurredHandler(this, img.ToUserLocale("DisplayLabelError"), img.ToUserLocale("ErrorMessageLoadingAnnotation"), ex.Message);
                }
            }
        }
    } //end class ImgAnnotations
} //end namespace CyraNia.WPF.Imaging
