/*
 * Holds the state for an OCR run through Ocr.OcrEngine on CyraNia images: an image manager, the
 * engine, a language list, a bounding rectangle, the image or page being read, optional zones, the
 * resulting word list, counters, status flags and five kinds of callback. Callers register
 * callbacks through matching Add and Remove pairs. They hand in work through one of three DoOCR
 * overloads or through Process, and they read results through the Get methods. The private On
 * methods receive engine cycle results, progress values and a finished word list, and the class is
 * disposable.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using CyraNia.Imaging;
using CyraNia.Imaging.OCR;
using CyraNia.Shared.Common;
using System.IO;
using CyraNia.Shared.UtilityClasses;
using CyraNia.Shared.Native;

namespace OcrSupport
{
    internal partial class OcrProcessor : IDisposable
    {
        
        private CyraNia.Imaging.ICImageManager imageManager;
        
        
        private Ocr.OcrEngine ocrEngine;
        
        
        /// <summary>
        /// Uses the private OCRLanguage enum, while GetLanguages and SetLanguages use
        /// CyraNia.Shared.Common.ICImageOCRLanguages; a List of one enum cannot be assigned to a
        /// List of the other, so moving values between them needs a conversion.
        /// </summary>
        private List<OCRLanguage> languages;
        
        
        /// <summary>
        /// Because Rectangle is a struct, this starts as an all-zero rectangle at the origin until
        /// something assigns it.
        /// </summary>
        private System.Drawing.Rectangle bounds;
        
    
        private CyraNia.Imaging.ICImage image;
        
        
        private CyraNia.Imaging.ICImage.ICImagePage imagePage;
        
        
        /// <summary>
        /// Has the same element type as the list taken by the zone overload of DoOCR.
        /// </summary>
        private List<CyraNia.Imaging.OCR.ImageOCRZone> zones;
        
        
        private CyraNia.Imaging.ICImageWordList wordList;
        
        
        private Int32 pageCount;
        
        
        private Int32 zoneCount;
        
        
        private Int32 progress;
        
        
        private System.Collections.Generic.List<System.String> dataFiles;
        
        
        private System.Boolean isReady;
        
        
        private System.Boolean isCancelled;
        
        
        private Imaging2.BitmapHolder bitmapHolder;
        
        
        private System.Drawing.Bitmap bitmap;
        
        
        private System.Boolean cleanUp;
        
        
        private System.Boolean disposed;
        
        
        private System.String dataPath;
        
        
        /// <summary>
        /// Each of the five handler fields matches one Add and Remove pair below, and each pair
        /// takes a delegate of that field's type.
        /// </summary>
        private StageHandler stageHandler;
        
        
        private ProgressHandler progressHandler;
        
        
        private CompletedHandler completedHandler;
        
        
        private ErrorHandler errorHandler;
        
        
        private ResultHandler resultHandler;
        
        
        private System.String text;
        
        
        /// <summary>
        /// Being internal, this constructor is available only inside this assembly; callers outside
        /// it must use the public constructor, which takes an image manager.
        /// </summary>
        internal OcrProcessor()
        {
        }
        
        public OcrProcessor(CyraNia.Imaging.ICImageManager manager)
        {
        }
        
        private System.Boolean IsAssemblyLoaded(System.Reflection.Assembly assembly)
        {
            return true;
        }
        
        /// <summary>
        /// Add and Remove come in pairs for each handler type, so a caller that registers a handler
        /// can later unregister the same delegate.
        /// </summary>
        public void AddStageHandler(StageHandler handler)
        {
        }
        
        public void RemoveStageHandler(StageHandler handler)
        {
        }
        
        public void AddProgressHandler(ProgressHandler handler)
        {
        }
        
        public void RemoveProgressHandler(ProgressHandler handler)
        {
        }
        
        public void AddCompletedHandler(CompletedHandler handler)
        {
        }
        
        public void RemoveCompletedHandler(CompletedHandler handler)
        {
        }
        
        public void AddErrorHandler(ErrorHandler handler)
        {
        }
        
        public void RemoveErrorHandler(ErrorHandler handler)
        {
        }
        
        public void AddResultHandler(ResultHandler handler)
        {
        }
        
        public void RemoveResultHandler(ResultHandler handler)
        {
        }
        
        public System.Int32 PageCount()
        {
            return 0;
        }
        
        public System.Int32 ZoneCount()
        {
            return 0;
        }
        
        /// <summary>
        /// Rectangle is a value type, so the caller gets a copy, and changing it leaves the stored
        /// bounds as they were until SetBounds is called.
        /// </summary>
        public System.Drawing.Rectangle GetBounds()
        {
            return bounds;
        }
        
        public void SetBounds(System.Drawing.Rectangle Rectangle)
        {
            
        }
        
        public System.Collections.Generic.List<CyraNia.Shared.Common.ICImageOCRLanguages> GetLanguages()
        {
            return null;
        }
        
        public void SetLanguages(System.Collections.Generic.List<CyraNia.Shared.Common.ICImageOCRLanguages> Languages)
        {
            
        }
        
        public string GetText()
        {
            return null;
        }
        
        public void SetText(string Path)
        {

        }
        
        public System.Boolean GetIsReady()
        {
            return true;
        }
        
        public void SetIsReady(System.Boolean Enable)
        {

        }
        
        public CyraNia.Imaging.ICImageWordList GetWords()
        {
            return null;
        }

        private void InitializeEngine()
        {
        }

        private System.Boolean CheckLanguageData()
        {
            return true;
        }
        
        private System.String GetLanguageString(List<OCRLanguage> Subset)
        {
            return null;
        }
        
        private System.String GetDataPath()
        {
            return null;
        }
        
        private System.String GetLibraryPath()
        {
            return null;
        }
        
        private System.String GetConfigPath()
        {
            return null;
        }
        
        private System.String GetTempFilePath()
        {
            return null;
        }

        private void PrepareImage()
        {
        }

        private void ReleaseImage()
        {
        }

        private void ResetState()
        {
        }

        /// <summary>
        /// There are three entry points for the input: a whole ICImage, a single ICImagePage, or an
        /// ICImage with a list of ImageOCRZone regions to read.
        /// </summary>
        public void DoOCR(ICImage ImageObject)
        {
            
        }
        
        public void DoOCR(ICImage.ICImagePage ImagePage)
        {
            
        }
        
        public void DoOCR(ICImage ImageObject, List<ImageOCRZone> ImageOCRZones)
        {
            
        }
        
        public void Process()
        {
            
        }


        /// <summary>
        /// The three cycle callbacks each receive an Ocr.OcrEngine.OcrResult, one for the start,
        /// one for progress and one for the end of an engine cycle.
        /// </summary>
        private void OnCycleStarted(Ocr.OcrEngine.OcrResult Cycle)
        {
            
        }
        
        private void OnCycleProgress(Ocr.OcrEngine.OcrResult Cycle)
        {
            
        }
        
        private void OnCycleEnded(Ocr.OcrEngine.OcrResult Cycle)
        {

        }

        /// <summary>
        /// Takes the finished ICImageWordList, the same type that GetWords returns and that the
        /// wordList field holds.
        /// </summary>
        private void OnWordListReady(ICImageWordList WordList)
        {
            
        }
        
        private void OnProgress(System.Int32 Progress)
        {
            
        }
        
        /// <summary>
        /// Unlike the parameterless ZoneCount, this takes the page to count zones for as an
        /// argument.
        /// </summary>
        public System.Int32 GetZoneCount(ICImage.ICImagePage ImagePage)
        {
            return 0;
        }
        
        public void Dispose()
        {
          
        }
        
        /// <summary>
        /// Protected and virtual, so a derived class can override it to add its own cleanup; in the
        /// usual IDisposable pattern the flag tells whether managed objects may still be released.
        /// </summary>
        protected virtual void Dispose(System.Boolean disposing)
        {
        }
        
        /// <summary>
        /// Members take implicit values from 0 in declaration order: English is 0, and Yiddish, the
        /// 105th member, is 104. Inserting or reordering members renumbers every later one, which
        /// matters wherever a value is stored or cast as an integer.
        /// </summary>
        [Obfuscation(Feature = "renaming", Exclude = true)]
        private enum OCRLanguage
        {
            English,
            French,
            Italian,
            German,
            Spanish,
            Dutch,
            Portuguese,
            Ukrainian,
            Turkish,
            Thai,
            Swedish,
            Swahili,
            Serbian,
            Albanian,
            Slovenian,
            Slovak,
            Romanian,
            Polish,
            Norwegian,
            Lithuanian,
            Korean,
            Kannada,
            Icelandic,
            Indonesian,
            Hindi,
            Hungarian,
            Croatian,
            Hebrew,
            Galician,
            Finnish,
            Basque,
            Estonian,
            Esperanto,
            Greek,
            Danish,
            Czech,
            Catalan,
            Bulgarian,
            Belarusian,
            Azerbaijani,
            Arabic,
            Afrikaans,
            Japanese,
            /// <summary>
            /// Lowercase short names like this one are ordinary members and count in the numbering
            /// like the rest.
            /// </summary>
            chi_sim,
            ChineseTraditional,
            Russian,
            Vietnamese,
            Frankish,
            MathEquations,
            Amharic,
            Assamese,
            AzerbaijaniCyrillic,
            Bengali,
            Tibetan,
            Bosnian,
            Cebuano,
            Cherokee,
            Welsh,
            Dzongkha,
            MiddleEnglish,
            Persian,
            MiddleFrench,
            Irish,
            AncientGreek,
            Gujarati,
            HaitianCreole,
            Inuktitut,
            ita_old,
            Javanese,
            Georgian,
            kat_old,
            Kazakh,
            Khmer,
            Kyrgyz,
            Kurdish,
            Lao,
            lat,
            Latvian,
            Malayalam,
            Marathi,
            Macedonian,
            Maltese,
            Malay,
            Burmese,
            Nepali,
            Oriya,
            Punjabi,
            Pashto,
            Sanskrit,
            sin,
            spa_old,
            srp_latn,
            Syriac,
            Tamil,
            Telugu,
            Tajik,
            Tagalog,
            Tigrinya,
            mcre,
            MongolianCyrillic,
            Uyghur,
            Urdu,
            Uzbek,
            UzbekCyrillic,
            /// <summary>
            /// Because this is the last member, a new language added after it leaves every existing
            /// value unchanged.
            /// </summary>
            Yiddish
        }
    }
}
