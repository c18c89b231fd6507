/*
 * Runs text recognition on a document image through a Tesseract-based engine in three modes: every
 * page in turn, one chosen page, or a list of zone rectangles on given pages. Each public DoOCR
 * overload checks that the language files exist, points the engine's single OcrDone callback at
 * its matching completion handler and starts the first item. That handler joins the returned words
 * into text, raises the progress and finished events, and then calls back into the page or zone
 * step to start the next item, until the index reaches the item count. PrivateItemIndex,
 * PrivateItemCount, AbortOCRRequested and the OcrDone callback are shared by all modes, so
 * starting a new run resets the index and replaces the callback of any run still in progress.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using CyraNia.Imaging.OCR;
using CyraNia.Imaging.Annotations.Objects;
using System.Reflection;
using System.IO;

namespace CyraNia.Imaging.OCR
{
        public class ImageOCR : IDisposable
        {
                /// <summary>
                /// Value is a percentage: the handlers in this class send 0 when an item starts,
                /// pass the engine's own values through while it runs, and send 100 when the item's
                /// result arrives.
                /// </summary>
                public delegate void ProgressEventHandler(object sender, int Value);
                /// <summary>
                /// Value is the text of one page, or an empty string after an abort; WorkFinished
                /// is true only for the last page of a run, for a single-page run, or on abort.
                /// </summary>
                public delegate void FinishedEventHandler(object sender, string Value, bool WorkFinished);
                /// <summary>
                /// Raised once per zone after the zone's annotation has its OCRResult set; an
                /// aborted zone run raises OCRFinished instead of this event.
                /// </summary>
                public delegate void FinishedZoneEventHandler(object sender, ImageOCRZone OCRImageZone, bool WorkFinished);

                public event ProgressEventHandler OCRProgress;
                public event FinishedEventHandler OCRFinished;
                public event FinishedZoneEventHandler OCRZoneFinished;

                /// <summary>
                /// One engine instance serves every run; Init is called again before each page or
                /// zone, so language and contrast settings can differ from item to item.
                /// </summary>
                private OCREngine.Tesseract OCREngine = new OCREngine.Tesseract();
                private Rectangle PrivateImageRectangle = Rectangle.Empty;
                /// <summary>
                /// Its enum member name is used as text twice: as the file-name prefix in
                /// CheckSupportedLibraries and as the language argument to the engine's Init.
                /// </summary>
                private ImageOCR.Languages OCRLanguage;
                private ICImageOCRType PrivateOCRType;
                /// <summary>
                /// Set to -1 at the start of a page run so that it moves to 0 before the first page.
                /// </summary>
                private int PrivateItemIndex = -1;
                private ICImage OCRImageObject;
                /// <summary>
                /// Set per run: the image's page count, PagePosition + 1 for a single page, or the
                /// number of zones.
                /// </summary>
                private int PrivateItemCount;
                /// <summary>
                /// Kept by reference, so the caller's zone objects receive OCRResult on their
                /// annotations as each zone finishes.
                /// </summary>
                private List<ImageOCRZone> ImageOCRZones;
                private List<string> privateSupportedLibraries;
                private int CurrentOCRZoneID = -1;
                /// <summary>
                /// Checked only when an engine result comes back, so an abort takes effect after
                /// the current item and not during it. Each run clears it when it starts.
                /// </summary>
                private bool AbortOCRRequested = false;
                private string PrivateOCRLanguagesPath;
                private string PrivateImageManagerIdentifier;

                /// <summary>
                /// The assembly check runs before anything else; any failure, including one from
                /// SetSupportedLibraries, leaves the constructor as a new exception carrying
                /// EvaluationOrDeployedVersionText, so the first exception is not passed on.
                /// </summary>
                public ImageOCR()
                {
                        try
                        {
                                // Taken here, this is the assembly whose code called the
                                // constructor, and it is what CheckSystemCode compares against.
                                Assembly CurrentAssembly = Assembly.GetCallingAssembly();
                                if (!CheckSystemCode(CurrentAssembly))
                                {
                                        throw new Exception(Global.EvaluationOrDeployedVersionText);
                                }
                                else
                                {
                                        SetSupportedLibraries();
                                }
                        }
                        catch
                        {
                                throw new Exception(Global.EvaluationOrDeployedVersionText);
                        }
                }

                /// <summary>
                /// Compares the 31 characters that start at the last occurrence of a marker in two
                /// assembly full names: the one passed in, and the caller of this method, which is
                /// this class's own assembly when the constructor calls it. If either name lacks
                /// the marker, LastIndexOf gives -1 and Substring throws; fewer than 31 characters
                /// after the marker also throws; both cases end in the catch and return false.
                /// </summary>
                private bool CheckSystemCode(Assembly values)
                {
                        try
                        {
                                string valueString1 = values.FullName;
                                string valueString2 = Assembly.GetCallingAssembly().FullName;
                                int valueInt1 = valueString2.LastIndexOf(Global.EvaluationOrDeployedVersionCodeLevel9);
                                int valueInt2 = valueString1.LastIndexOf(Global.EvaluationOrDeployedVersionCodeLevel9);
                                string valueString3 = valueString2.Substring(valueInt1, 31);
                                string valueString4 = valueString1.Substring(valueInt2, 31);
                                return valueString3.Equals(valueString4);
                        }
                        catch
                        {
                                return false;
                        }

                }

                [Description("Current OCR item index."), Category("OCR")]
                public int ItemIndex
                {
                        get { return this.PrivateItemIndex; }
                }

                [Description("Total of OCR items."), Category("OCR")]
                public int ItemCount
                {
                        get { return this.PrivateItemCount; }
                }

                [Description("Specifies the path of the OCR languages path. For sample: \"C:\\OCR\""), Category("OCR")]
                public string OCRLanguagesPath
                {
                        get { return PrivateOCRLanguagesPath; }
                        set { PrivateOCRLanguagesPath = value; }
                }

                [Description("Specifies the image rectangle."), Category("OCR")]
                public Rectangle ImageRectangle
                {
                        get { return this.PrivateImageRectangle; }
                        set { this.PrivateImageRectangle = value; }
                }

                [Description("Specifies the languages of the OCR."), Category("OCR")]
                public ICImageOCRLanguages ImageOCRLanguage
                {
                        // Both directions convert by integer value, so the two enums must keep
                        // matching numbers: for example, 2 becomes ita and ita becomes whichever
                        // ICImageOCRLanguages member has the value 2.
                        get { return (ICImageOCRLanguages)Convert.ToInt32(this.OCRLanguage); }
                        set { this.OCRLanguage = (ImageOCR.Languages)Convert.ToInt32(value); }
                }

                [Description("Specifies the ImageOCRType."), Category("OCR")]
                public ICImageOCRType ImageOCRType
                {
                        get { return this.PrivateOCRType; }
                        set { this.PrivateOCRType = value; }
                }

                [Description("[NOT IMPLEMENTED]Specifies the image manager identifier attached to this image. Using this is not required, use only if you want to track the result back to the ImageManager.")]
                public string ImageManagerIdentifier
                {
                        get { return this.PrivateImageManagerIdentifier; }
                        set { this.PrivateImageManagerIdentifier = value; }
                }

                /// <summary>
                /// Holds file-name suffixes; CheckSupportedLibraries prefixes each one with the
                /// languages path and the current language name.
                /// </summary>
                private void SetSupportedLibraries()
                {
                        this.privateSupportedLibraries = new List<string>();
                        this.privateSupportedLibraries.Add("EngLanguage.txt");
                        this.privateSupportedLibraries.Add("FraLanguage.txt");
                        this.privateSupportedLibraries.Add("ItaLanguage.txt");
                        this.privateSupportedLibraries.Add("DeuLanguage.txt");
                        this.privateSupportedLibraries.Add("SpaLanguage.txt");
                        this.privateSupportedLibraries.Add("NldLanguage.txt");
                        this.privateSupportedLibraries.Add("PorLanguage.txt");
                        // This entry sits in the same list, so it is required for every language
                        // and even when ImageOCRType is not Contrast.
                        this.privateSupportedLibraries.Add("EngContrast.traineddata");
                }
                /// <summary>
                /// Throws when the path is null, empty or not an existing directory; otherwise
                /// returns false at the first missing file and true only if every listed file
                /// exists, and each caller turns false into a SupportedLibrariesNotFound exception.
                /// </summary>
                private bool CheckSupportedLibraries()
                {
                        if (this.OCRLanguagesPath == null || this.OCRLanguagesPath == string.Empty)
                        {
                                throw new Exception(Global.LanguagesPathIsEmpty);
                        }
                        else
                        {
                                if (!this.OCRLanguagesPath.EndsWith(Global.LanguagesPathEnd))
                                {
                                        // The normalised path is written back through the
                                        // property, so after any run the caller reads
                                        // OCRLanguagesPath with LanguagesPathEnd appended.
                                        this.OCRLanguagesPath = this.OCRLanguagesPath + Global.LanguagesPathEnd;
                                }
                        }

                        if (!Directory.Exists(this.OCRLanguagesPath))
                        {
                                throw new Exception(Global.LanguagesDirectoryDoesNotExists);
                        }


                        // For example, with the language set to fra it looks for path + "fra" +
                        // "EngLanguage.txt", then path + "fra" + "FraLanguage.txt", and so on for
                        // all eight suffixes.
                        string OCRLanguage = this.OCRLanguage.ToString();
                        foreach (string Item in this.privateSupportedLibraries)
                        {
                                if (!File.Exists(this.OCRLanguagesPath + OCRLanguage + Item))
                                {
                                        return false;
                                }
                        }


                        return true;
                }

                /// <summary>
                /// Starts a run over all pages. The file check comes before the null test, so
                /// missing files throw even for a null image, while a null image with files present
                /// returns without raising any event.
                /// </summary>
                public void DoOCR(ICImage ImageObject)
                {
                        if (!this.CheckSupportedLibraries())
                        {
                                throw new Exception(Global.SupportedLibrariesNotFound);
                        }
                        else
                        {
                                if (ImageObject != null)
                                {
                                        this.OCRImageObject = ImageObject;
                                        // Removing before adding keeps exactly one subscription,
                                        // however many runs this instance starts.
                                        this.OCREngine.ProgressEvent -= new OCREngine.Tesseract.ProgressHandler(this.OCREngine_ProgressEvent);
                                        this.OCREngine.ProgressEvent += new OCREngine.Tesseract.ProgressHandler(this.OCREngine_ProgressEvent);
                                        // OcrDone is assigned rather than added to, so only this
                                        // mode's handler receives results until another overload
                                        // replaces it.
                                        OCREngine.OcrDone = new OCREngine.Tesseract.OcrDoneHandler(this.DonePage);
                                        this.PrivateItemIndex = -1;
                                        this.AbortOCRRequested = false;
                                        this.DoOCR();
                                }
                        }
                }

                /// <summary>
                /// Reads one page and raises a single OCRFinished with WorkFinished true through
                /// Done. ItemIndex becomes PagePosition and ItemCount becomes PagePosition + 1, so
                /// a page at position 4 reports index 4 of 5, like the last page of a full run.
                /// </summary>
                public void DoOCR(ICImage.ICImagePage ImagePage)
                {
                        if (!this.CheckSupportedLibraries())
                        {
                                throw new Exception(Global.SupportedLibrariesNotFound);
                        }
                        else
                        {
                                if (ImagePage != null && ImagePage.Page != null)
                                {
                                        this.AbortOCRRequested = false;
                                        if (OCRProgress != null)
                                        {
                                                OCRProgress(this, 0);
                                        }

                                        this.PrivateItemIndex = ImagePage.PagePosition;
                                        this.PrivateItemCount = ImagePage.PagePosition + 1;
                                        string OCRLanguage = this.OCRLanguage.ToString();
                                        // The engine is initialised before the handlers are
                                        // attached and the page is sent; ImageOCRType Contrast
                                        // selects contrast mode.
                                        OCREngine.Init(this.OCRLanguagesPath, OCRLanguage, this.ImageOCRType == ICImageOCRType.Contrast);


                                        this.OCREngine.ProgressEvent -= new OCREngine.Tesseract.ProgressHandler(this.OCREngine_ProgressEvent);
                                        this.OCREngine.ProgressEvent += new OCREngine.Tesseract.ProgressHandler(this.OCREngine_ProgressEvent);
                                        OCREngine.OcrDone = new OCREngine.Tesseract.OcrDoneHandler(this.Done);
                                        this.OCREngine.DoOCR(ImagePage.Page, this.PrivateImageRectangle);
                                }
                        }
                }


                /// <summary>
                /// Reads each zone in list order. A null image, a null list or an empty list ends
                /// the call after the file check, with no events raised.
                /// </summary>
                public void DoOCR(ICImage ImageObject, List<ImageOCRZone> ImageOCRZones)
                {
                        if (!this.CheckSupportedLibraries())
                        {
                                throw new Exception(Global.SupportedLibrariesNotFound);
                        }
                        else
                        {
                                if (ImageObject != null && ImageOCRZones != null && ImageOCRZones.Count > 0)
                                {
                                        // Sets the index to 0, the first zone, whatever an
                                        // earlier run left in it.
                                        this.PrivateItemIndex = 0;
                                        this.AbortOCRRequested = false;
                                        this.ImageOCRZones = ImageOCRZones;
                                        this.OCRImageObject = ImageObject;
                                        this.OCREngine.ProgressEvent -= new OCREngine.Tesseract.ProgressHandler(this.OCREngine_ProgressEvent);
                                        this.OCREngine.ProgressEvent += new OCREngine.Tesseract.ProgressHandler(this.OCREngine_ProgressEvent);
                                        OCREngine.OcrDone = new OCREngine.Tesseract.OcrDoneHandler(this.DoneZone);
                                        this.DoOCRZone();
                                }
                        }
                }

                /// <summary>
                /// Only sets the flag; the engine keeps reading the current item, and the run ends
                /// when that item's result arrives.
                /// </summary>
                public void AbortOCR()
                {
                        AbortOCRRequested = true;
                }


                /// <summary>
                /// Starts the next page, if any. ItemCount is read again from ImagePages on each
                /// step. With 3 pages and the index at -1, the first call starts page 0; once page
                /// 2 is done the index is 2, 2 + 1 &lt; 3 fails, and nothing more happens.
                /// </summary>
                private void DoOCR()
                {
                        this.PrivateItemCount = this.OCRImageObject.ImagePages.Count;

                        // With no pages, nothing is started and no event is raised, so subscribers
                        // never get OCRFinished.
                        if ((PrivateItemIndex + 1) < OCRImageObject.ImagePages.Count)
                        {
                                if (OCRProgress != null)
                                {
                                        OCRProgress(this, 0);
                                }

                                string OCRLanguage = this.OCRLanguage.ToString();
                                OCREngine.Init(this.OCRLanguagesPath, OCRLanguage, this.ImageOCRType == ICImageOCRType.Contrast);

                                // The index is advanced before the engine call, so while the page
                                // is read and in DonePage it names the page being read.
                                PrivateItemIndex += 1;
                                OCREngine.DoOCR(OCRImageObject.ImagePages[PrivateItemIndex].Page, PrivateImageRectangle);
                        }

                }

                //Do ocr zone manager
                private void DoOCRZone()
                {
                        this.PrivateItemCount = this.ImageOCRZones.Count;
                        // When the index reaches the zone count, the call does nothing and the
                        // zone run ends.
                        if (PrivateItemIndex < this.ImageOCRZones.Count)
                        {
                                ImageOCRZone OCRZoneObject = ImageOCRZones[PrivateItemIndex];
                                Rectangle OCRZoneRectangle = new Rectangle();

                                // The casts drop any fractional part of the annotation's position
                                // and size, so a zone at X 10.7 starts at pixel 10.
                                OCRZoneRectangle.X = (int)OCRZoneObject.OCRZoneAnnotation.X;
                                OCRZoneRectangle.Y = (int)OCRZoneObject.OCRZoneAnnotation.Y;
                                OCRZoneRectangle.Width = (int)OCRZoneObject.OCRZoneAnnotation.Width;
                                OCRZoneRectangle.Height = (int)OCRZoneObject.OCRZoneAnnotation.Height;

                                CurrentOCRZoneID = OCRZoneObject.OCRZoneAnnotation.ZoneID;

                                if (OCRProgress != null)
                                {
                                        OCRProgress(this, 0);
                                }

                                bool IsContrastDocument = false;
                                // When a zone carries its own settings, its language is used for
                                // that zone only; later zones without their own settings keep the
                                // shared OCRLanguage. Both enums convert through their integer
                                // values, as in ImageOCRLanguage.
                                if (OCRZoneObject.OCRZoneAnnotation.ApplyAnnotationOCRSettings)
                                {
                                        ImageOCR.Languages ZoneLanguage = (ImageOCR.Languages)Convert.ToInt32(OCRZoneObject.OCRZoneAnnotation.OCRLanguage);
                                        IsContrastDocument = ((ICImageOCRType)Convert.ToInt32(OCRZoneObject.OCRZoneAnnotation.OCRType) == ICImageOCRType.Contrast) ? true : false;
                                        OCREngine.Init(this.OCRLanguagesPath, ZoneLanguage.ToString(), IsContrastDocument);
                                }
                                else
                                {
                                        IsContrastDocument = (this.ImageOCRType == ICImageOCRType.Contrast) ? true : false;
                                        OCREngine.Init(this.OCRLanguagesPath, OCRLanguage.ToString(), IsContrastDocument);
                                }


                                // Advanced before the engine call, so DoneZone finds the zone it
                                // has just read at PrivateItemIndex - 1.
                                PrivateItemIndex += 1;
                                // The zone's PageIndex picks the page, and the zone rectangle is
                                // applied to that page only.
                                OCREngine.DoOCR(OCRImageObject.ImagePages[OCRZoneObject.PageIndex].Page, OCRZoneRectangle);
                        }

                }

                /// <summary>
                /// Completion handler for all-page runs. After an abort it reports 100 and an empty
                /// final result and does not call DoOCR, so no further page starts.
                /// </summary>
                protected void DonePage(List<OCREngine.Word> words)
                {
                        if (this.AbortOCRRequested)
                        {
                                if (OCRProgress != null)
                                {
                                        OCRProgress(this, 100);
                                }
                                if (OCRFinished != null)
                                {
                                        OCRFinished(this, string.Empty, true);
                                }
                        }
                        else
                        {
                                string CurrentOCRItem = string.Empty;
                                int WordLineIndex = -1;
                                int LastLineIndex = -1;

                                // Builds the text line by line from each word's LineIndex; an
                                // empty word list gives an empty string, which is still reported.
                                for (int Word = 0; Word < words.Count; Word++)
                                {
                                        WordLineIndex = words[Word].LineIndex;
                                        if (Word > 0)
                                        {
                                                if (LastLineIndex != WordLineIndex)
                                                {
                                                        LastLineIndex = WordLineIndex;

                                                        //remove last space
                                                        CurrentOCRItem = CurrentOCRItem.Substring(0, CurrentOCRItem.Length - 1);

                                                        CurrentOCRItem += Global.OCRLineEndsWithLineFeed;
                                                }
                                        }
                                        else
                                        {
                                                LastLineIndex = WordLineIndex;
                                        }



                                        CurrentOCRItem += words[Word].Text + Global.OCRWordEndsWithSpace;
                                }

                                if (OCRProgress != null)
                                {
                                        OCRProgress(this, 100);
                                }

                                if (OCRFinished != null)
                                {
                                        // With 3 pages, pages 0 and 1 are reported with
                                        // WorkFinished false, and page 2, where 2 + 1 == 3, with
                                        // true.
                                        if (((PrivateItemIndex + 1) < OCRImageObject.ImagePages.Count))
                                        {
                                                OCRFinished(this, CurrentOCRItem, false);
                                        }

                                        if ((PrivateItemIndex + 1) == OCRImageObject.ImagePages.Count)
                                        {
                                                OCRFinished(this, CurrentOCRItem, true);
                                        }
                                }

                                // Runs even with no OCRFinished subscriber, so the run always
                                // continues; after the last page it does nothing.
                                DoOCR();
                        }
                }


                /// <summary>
                /// Completion handler for single-page runs: the same word joining as DonePage, but
                /// it always reports WorkFinished true and starts nothing after.
                /// </summary>
                protected void Done(List<OCREngine.Word> words)
                {
                        if (this.AbortOCRRequested)
                        {
                                if (OCRProgress != null)
                                {
                                        OCRProgress(this, 100);
                                }
                                if (OCRFinished != null)
                                {
                                        OCRFinished(this, string.Empty, true);
                                }
                        }
                        else
                        {
                                string CurrentOCRItem = string.Empty;
                                int WordLineIndex = -1;
                                int LastLineIndex = -1;
                                for (int Word = 0; Word < words.Count; Word++)
                                {
                                        WordLineIndex = words[Word].LineIndex;
                                        if (Word > 0)
                                        {
                                                if (LastLineIndex != WordLineIndex)
                                                {
                                                        LastLineIndex = WordLineIndex;

                                                        //remove last space
                                                        CurrentOCRItem = CurrentOCRItem.Substring(0, CurrentOCRItem.Length - 1);

                                                        CurrentOCRItem += Global.OCRLineEndsWithLineFeed;
                                                }
                                        }
                                        else
                                        {
                                                LastLineIndex = WordLineIndex;
                                        }

                                        CurrentOCRItem += words[Word].Text + Global.OCRWordEndsWithSpace;
                                }

                                if (OCRProgress != null)
                                {
                                        OCRProgress(this, 100);
                                }

                                if (OCRFinished != null)
                                {
                                        OCRFinished(this, CurrentOCRItem, true);
                                }
                        }
                }

                /// <summary>
                /// Completion handler for zone runs: the same word joining, then the text is stored
                /// on the finished zone and the next zone is started.
                /// </summary>
                protected void DoneZone(List<OCREngine.Word> words)
                {
                        if (this.AbortOCRRequested)
                        {
                                if (OCRProgress != null)
                                {
                                        OCRProgress(this, 100);
                                }
                                if (OCRFinished != null)
                                {
                                        OCRFinished(this, string.Empty, true);
                                }
                        }
                        else
                        {
                                string CurrentOCRItem = string.Empty;
                                int WordLineIndex = -1;
                                int LastLineIndex = -1;
                                for (int Word = 0; Word < words.Count; Word++)
                                {
                                        WordLineIndex = words[Word].LineIndex;
                                        if (Word > 0)
                                        {
                                                if (LastLineIndex != WordLineIndex)
                                                {
                                                        LastLineIndex = WordLineIndex;

                                                        //remove last space
                                                        CurrentOCRItem = CurrentOCRItem.Substring(0, CurrentOCRItem.Length - 1);

                                                        CurrentOCRItem += Global.OCRLineEndsWithLineFeed;
                                                }
                                        }
                                        else
                                        {
                                                LastLineIndex = WordLineIndex;
                                        }

                                        CurrentOCRItem += words[Word].Text + Global.OCRWordEndsWithSpace;
                                }

                                if (OCRProgress != null)
                                {
                                        OCRProgress(this, 100);
                                }

                                if (OCRZoneFinished != null)
                                {
                                        // The zone just read sits at PrivateItemIndex - 1, because
                                        // DoOCRZone advanced the index before calling the engine.
                                        // OCRResult is written only inside this subscriber check,
                                        // so without an OCRZoneFinished handler the annotations
                                        // are not updated.
                                        ICOCRZoneAnnotation CurrentZone = ImageOCRZones[PrivateItemIndex - 1].OCRZoneAnnotation;
                                        CurrentZone.OCRResult = CurrentOCRItem;

                                        // With 2 zones, zone 0 is reported with the index at 1 (1
                                        // < 2, false), and zone 1 with the index at 2 (2 == 2,
                                        // true).
                                        if ((PrivateItemIndex) < ImageOCRZones.Count)
                                        {
                                                OCRZoneFinished(this, ImageOCRZones[PrivateItemIndex - 1], false);
                                        }

                                        if ((PrivateItemIndex) == ImageOCRZones.Count)
                                        {
                                                OCRZoneFinished(this, ImageOCRZones[PrivateItemIndex - 1], true);
                                        }
                                }

                                // Starts the next zone, or does nothing once the index equals the
                                // zone count.
                                DoOCRZone();
                        }
                }

                /// <summary>
                /// Re-raises the engine's progress values unchanged, with this instance as the
                /// sender.
                /// </summary>
                private void OCREngine_ProgressEvent(int Value)
                {
                        if (OCRProgress != null)
                        {
                                OCRProgress(this, Value);
                        }
                }


                #region "IDisposable Support"

                public void Dispose()
                {
                        Dispose(true);
                        GC.SuppressFinalize(this);
                }

                ~ImageOCR()
                {
                        Dispose(false);
                }

                /// <summary>
                /// Only the disposing path frees anything, and the finalizer path does nothing
                /// here. The null checks make a second Dispose call skip both steps.
                /// </summary>
                protected virtual void Dispose(bool disposing)
                {
                        if (disposing)
                        {
                                if (this.privateSupportedLibraries != null)
                                {
                                        this.privateSupportedLibraries.Clear();
                                        this.privateSupportedLibraries = null;
                                }
                                if (this.OCREngine != null)
                                {
                                        this.OCREngine.Dispose();
                                        this.OCREngine = null;
                                }
                        }
                }

                #endregion

                /// <summary>
                /// The member names are used as text, so renaming a member changes the language
                /// files looked for and the language passed to the engine; the numbers must match
                /// ICImageOCRLanguages for the property conversion.
                /// </summary>
                private enum Languages : int
                {
                        eng = 0,
                        fra = 1,
                        ita = 2,
                        deu = 3,
                        spa = 4,
                        nld = 5,
                        por = 6,
                }

       }

}
