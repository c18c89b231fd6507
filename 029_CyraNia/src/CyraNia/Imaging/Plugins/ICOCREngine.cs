/*
 * Wraps an OCR engine that is loaded at run time by reflection, so the program calls it without a
 * compile-time reference. The constructor finds and creates the engine object, then routes its
 * progress and completion events into this class, which raises them again as ProgressEvent and
 * OcrDone. Getters and methods forward by member name to the loaded object and return a default
 * (false, 0, empty or null) when nothing is loaded. Results come back as raw objects wrapped in
 * ICDocumentLayout, whose Blocks and Get methods walk blocks, paragraphs, lines, words and
 * characters; the nested IC classes read bounds, text and confidence from those items by property
 * name.
 */
using CyraNia.Utilities;
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using CyraNia.Utilities.Reflection;
using Helper = CyraNia.Utilities.Reflection.Helper;

namespace CyraNia.Imaging.Plugins
{
    /// <summary>
    /// Facade over the reflected engine object; when loading fails it stays inert rather than
    /// throwing from its getters and methods.
    /// </summary>
    public class ICOCREngine : IDisposable
    {
        /// <summary>
        /// The engine instance. Null means loading produced nothing or Dispose has run, and every
        /// null-checked member then returns its default.
        /// </summary>
        private object _ocrControl;
        /// <summary>
        /// Static, so it is shared by every instance: the first constructor fixes it, and later
        /// instances reuse it and ignore their own path argument.
        /// </summary>
        private static string _assemblyPath;
        /// <summary>
        /// Set only by a successful Init so that later Init calls return at once; Dispose clears
        /// it.
        /// </summary>
        private bool _initialized = false;
        /// <summary>
		/// Event for Progress 
		/// </summary>
		public delegate void ProgressEventHandler(int percent);
        /// <summary>
        /// Backing delegate that ProgressCallback invokes when the engine reports progress.
        /// </summary>
        private event ProgressEventHandler Progress;

        /// <summary>
        /// Custom accessors that update the backing delegate without a lock.
        /// </summary>
        public event ProgressEventHandler ProgressEvent
        {
            add
            {
                var newHandler = Progress;
                ProgressEventHandler comparand;
                // Reads the current delegate, builds the combined one, and swaps it in only if the
                // field still holds the value that was read; if another thread changed it
                // meanwhile, CompareExchange returns the newer value and the loop retries with
                // that.
                do
                {
                    comparand = newHandler;
                    ProgressEventHandler combinedHandler = (ProgressEventHandler)Delegate.Combine(comparand, value);
                    newHandler = System.Threading.Interlocked.CompareExchange<ProgressEventHandler>(ref Progress, combinedHandler, comparand);
                }
                while ((object)newHandler != (object)comparand);
            }
            remove
            {
                var newHandler = Progress;
                ProgressEventHandler comparand;
                // Same compare-and-swap retry as add, using Delegate.Remove; removing a handler
                // that was never added leaves the list unchanged.
                do
                {
                    comparand = newHandler;
                    ProgressEventHandler combinedHandler = (ProgressEventHandler)Delegate.Remove(comparand, value);
                    newHandler = System.Threading.Interlocked.CompareExchange<ProgressEventHandler>(ref Progress, combinedHandler, comparand);
                }
                while ((object)newHandler != (object)comparand);
            }
        }

        /// <summary>
        /// Event for OCR done  
        /// </summary>
        public delegate void OcrDoneEventHandler(ICDocumentLayout target);
        /// <summary>
        /// Backing delegate raised from OCRDone with the wrapped result.
        /// </summary>
        private OcrDoneEventHandler _ocrDone;

        public event OcrDoneEventHandler OcrDone
        {
            // Same lock-free retry loop as ProgressEvent, applied to _ocrDone.
            add
            {
                var newHandler = _ocrDone;
                OcrDoneEventHandler comparand;
                do
                {
                    comparand = newHandler;
                    OcrDoneEventHandler combinedHandler = (OcrDoneEventHandler)Delegate.Combine(comparand, value);
                    newHandler = System.Threading.Interlocked.CompareExchange<OcrDoneEventHandler>(ref _ocrDone, combinedHandler, comparand);
                }
                while ((object)newHandler != (object)comparand);
            }
            remove
            {
                var newHandler = _ocrDone;
                OcrDoneEventHandler comparand;
                do
                {
                    comparand = newHandler;
                    OcrDoneEventHandler combinedHandler = (OcrDoneEventHandler)Delegate.Remove(comparand, value);
                    newHandler = System.Threading.Interlocked.CompareExchange<OcrDoneEventHandler>(ref _ocrDone, combinedHandler, comparand);
                }
                while ((object)newHandler != (object)comparand);
            }
        }


        /// <summary>
        /// Resolves the library folder, creates the engine type by name from it, and subscribes to
        /// its events.
        /// </summary>
        public ICOCREngine(string path)
        {
            string fileName = "WinOCREngine.dll";
            // Only the first construction sets the path: a null or empty argument triggers a
            // search for the library file, and a second instance given a different folder still
            // uses the first result.
            if (_assemblyPath == null)
            {
                _assemblyPath = path;
                if (string.IsNullOrEmpty(path))
                {
                    _assemblyPath = SystemTools.FindAssemblyPath(fileName, false);
                }
            }

            if (_ocrControl == null)
            {
                // The assembly name is the file name without its extension, and the type is named
                // as a string, so renaming either on the engine side makes the load yield nothing.
                _ocrControl = Helper.LoadAssembly(_assemblyPath, System.IO.Path.GetFileNameWithoutExtension(fileName), "CyraNia.Imaging.WinOcr.WOCostReader");
            }

            if (_ocrControl != null)
            {
                // The engine's events are bound to this object's methods by name, so renaming
                // ProgressCallback or OCRDone breaks the link without a compile error.
                Helper.AddEventHandler(_ocrControl, "ProgressEvent", this, "ProgressCallback");
                Helper.AddEventHandler(_ocrControl, "OCRDone", this, "OCRDone");
            }
        }

        public bool IsAssemblyLoaded
        {
            get
            {
                return _ocrControl != null;
            }
        }

        public bool AsyncOcr
        {
            get
            {
                if (_ocrControl != null)
                {
                    // Reads the engine property by name; a null value and a missing engine both
                    // give false.
                    object returnObj = Helper.GetPropertyValue(_ocrControl, "AsyncOcr");
                    if (returnObj != null)
                    {
                        return Convert.ToBoolean(returnObj);
                    }
                }

                return false;
            }
            set
            {
                // Forwards to the engine without the null check the getter has.
                Helper.SetPropertyValue(_ocrControl, "AsyncOcr", value);
            }
        }

        public int ROutputType
        {
            get
            {
                if (_ocrControl != null)
                {
                    // Converts the engine's value to int; 0 is returned both for an unloaded
                    // engine and for a null value.
                    object returnObj = Helper.GetPropertyValue(_ocrControl, "ROutputType");
                    if (returnObj != null)
                    {
                        return Convert.ToInt32(returnObj);
                    }
                }

                return 0;
            }
            set
            {
                Helper.SetPropertyValue(_ocrControl, "ROutputType", value);
            }
        }

        public int CurrentPage
        {
            get
            {
                if (_ocrControl != null)
                {
                    // Same read-convert-default pattern as ROutputType, for the page index.
                    object returnObj = Helper.GetPropertyValue(_ocrControl, "CurrentPage");
                    if (returnObj != null)
                    {
                        return Convert.ToInt32(returnObj);
                    }
                }

                return 0;
            }
            set
            {
                Helper.SetPropertyValue(_ocrControl, "CurrentPage", value);
            }
        }

        public string OcrVersion
        {
            get
            {
                if (_ocrControl != null)
                {
                    // Fetched through InvokeMember rather than GetPropertyValue; the empty string
                    // stands for no engine or no value.
                    object returnObj = Helper.InvokeMember(_ocrControl, "OcrVersion", null);

                    if (returnObj != null)
                    {
                        return returnObj.ToSafeString();
                    }
                }

                return String.Empty;
            }
        }

        /// <summary>
        /// Initializes the OCR engine.
        /// </summary>
        /// <param name="LanguagePath">The language path.</param>
        /// <param name="Language">The language.</param>
        /// <param name="OCRType">Type of the ocr.</param>
        public bool Init(string LanguagePath, string Language, int OCRType)
        {
            // Only a true result from the engine is remembered. A false or null result leaves
            // _initialized false, so the next call tries Init again with whatever arguments it
            // gets.
            if (_ocrControl != null)
            {
                //the Init has been called before.
                if (_initialized)
                {
                    return true;
                }

                // The three arguments are passed in this order to the engine's Init.
                object returnObj = Helper.InvokeMember(_ocrControl, "Init", new object[] { LanguagePath, Language, OCRType });
                if (returnObj != null)
                {
                    bool result = Convert.ToBoolean(returnObj);
                    _initialized = result;
                    return result;
                }
            }

            return false;
        }


        public void SetVariable(string Key, string Value)
        {
            if (_ocrControl != null)
            {
                // Forwards a key/value setting to the engine's Init_SetVariable; no result is
                // returned.
                Helper.InvokeMember(_ocrControl, "Init_SetVariable", new object[] { Key, Value });
            }
        }

        public bool SetPageSegMode(int PageSegMode)
        {
            if (_ocrControl != null)
            {
                // Returns the engine's result as a bool, or false when there is no engine or the
                // call returns null.
                object returnObj = Helper.InvokeMember(_ocrControl, "Init_SetPageSegMode", new object[] { PageSegMode });
                if (returnObj != null)
                {
                    return Convert.ToBoolean(returnObj);
                }
            }

            return false;
        }



        public void InitForAnalysePage()
        {
            if (_ocrControl != null)
            {
                // Forwards to the engine; does nothing when no engine is loaded.
                Helper.InvokeMember(_ocrControl, "InitForAnalysePage", null);
            }
        }



        public void AnalyseLayout(Image img)
        {
            if (_ocrControl != null)
            {
                // The image is handed to the engine as is; this wrapper keeps no reference to it.
                Helper.InvokeMember(_ocrControl, "AnalyseLayout", new object[] { img });
            }
        }

        public int GetRotation()
        {
            if (_ocrControl != null)
            {
                // 0 is returned both when the engine reports no rotation and when no engine is
                // loaded, so callers cannot tell these apart.
                object returnObj = Helper.InvokeMember(_ocrControl, "GetRotation", null);

                if (returnObj != null)
                {
                    return Convert.ToInt32(returnObj);
                }
            }

            return 0;
        }

        public void Clear()
        {
            if (_ocrControl != null)
            {
                // Forwards to the engine's Fre_Ocr_Entry.
                Helper.InvokeMember(_ocrControl, "Fre_Ocr_Entry", null);
            }
        }


        /// <summary>
        /// Target of the engine's ProgressEvent through the name-based binding in the constructor;
        /// it passes the percentage on to subscribers of ProgressEvent.
        /// </summary>
        public void ProgressCallback(int Percent)
        {
            if (Progress != null)
            {
                Progress.Invoke(Percent);
            }
        }

        /// <summary>
        /// OCR page
        /// </summary>
        public ICDocumentLayout DoOCR(Bitmap bmp, Rectangle rect)
        {
            // Synchronous path: the engine's result is wrapped in a new ICDocumentLayout, which
            // the caller owns and should dispose. Null means no engine or no result.
            if (_ocrControl != null)
            {
                object returnObj = Helper.InvokeMember(_ocrControl, "OCR", new object[] { bmp, rect });
                if (returnObj != null)
                {
                    return new ICDocumentLayout(returnObj);
                }
            }

            return null;
        }

        /// <summary>
        /// Target of the engine's OCRDone event; the result is wrapped even when no one is
        /// subscribed, and the wrapper is handed to OcrDone subscribers.
        /// </summary>
        public void OCRDone(object target)
        {
            ICDocumentLayout layout = new ICDocumentLayout(target);
            if (_ocrDone != null)
            {
                _ocrDone.Invoke(layout);
            }
        }


        /// <summary>
        /// Unhooks the engine events before disposing the engine, so no callback reaches this
        /// object during or after teardown. Afterwards IsAssemblyLoaded is false, and since only
        /// the constructor loads, this instance cannot be reused.
        /// </summary>
        public void Dispose()
        {
            _initialized = false;
            if (_ocrControl != null)
            {
                Helper.RemoveEventHandlers(_ocrControl);
                Helper.InvokeMember(_ocrControl, "Dispose", null);
                _ocrControl = null;
            }
        }


        /// <summary>
        /// Wraps one raw result object. Blocks and OutputResult are read from it lazily, and the
        /// Get methods take items from the previous level to reach the next.
        /// </summary>
        public class ICDocumentLayout : IDisposable
        {
            object _documentLayout;
            IEnumerable _blocks;
            string _ocrResult;

            public ICDocumentLayout(object docLayout)
            {
                _documentLayout = docLayout;
            }

            public IEnumerable Blocks
            {
                // Cached after the first non-null read; a null or non-enumerable value is not
                // cached, so the property is queried again on the next access.
                get { return _blocks ?? (_blocks = Helper.GetPropertyValue(_documentLayout, "Blocks") as IEnumerable); }
            }

            /// <summary>
            /// Gets the result of the ocr.
            /// </summary>
            /// <value>The OCR result.</value>
            public string OutputResult
            {
                get
                {
                    // Caches only a non-null value, so a missing result is looked up again on
                    // every access and stays null until the engine provides one.
                    if (_ocrResult == null)
                    {
                        object returnObj = Helper.GetPropertyValue(_documentLayout, "OutputResult");
                        if (returnObj != null)
                        {
                            _ocrResult = returnObj.ToString();
                        }

                        return _ocrResult;
                    }

                    return _ocrResult;

                }
            }

            public IEnumerable GetParagraphs(object block)
            {
                // Returns null when the item's Paragraphs value is not enumerable; the same holds
                // for the three methods below at their levels.
                return Helper.GetPropertyValue(block, "Paragraphs") as IEnumerable;
            }

            public IEnumerable GetTextLines(object paragraph)
            {
                return Helper.GetPropertyValue(paragraph, "TextLines") as IEnumerable;
            }

            public IEnumerable GetWords(object textLine)
            {
                return Helper.GetPropertyValue(textLine, "Words") as IEnumerable;
            }

            public IEnumerable GetChars(object word)
            {
                return Helper.GetPropertyValue(word, "TextChars") as IEnumerable;
            }


            /// <summary>
            /// Drops the cached blocks and disposes the wrapped result through the engine's own
            /// Dispose; items already taken from Blocks belong to that result.
            /// </summary>
            public void Dispose()
            {
                if (_blocks != null)
                {
                    _blocks = null;
                }

                if (_documentLayout != null)
                {
                    Helper.InvokeMember(_documentLayout, "Dispose", null);
                }
            }
        }

        /// <summary>
        /// Keeps its own reference beside the base class's. Dispose clears only this one, so the
        /// inherited bounds can still be read afterwards.
        /// </summary>
        public class ICBlock : ICRectBounds, IDisposable
        {
            object _block;

            public ICBlock(object block)
                : base(block)
            {
                _block = block;
            }

            public void Dispose()
            {
                if (_block != null)
                {
                    _block = null;
                }
            }
        }

        /// <summary>
        /// Same shape as ICBlock, for a paragraph item.
        /// </summary>
        public class ICParagraph : ICRectBounds, IDisposable
        {
            object _paragraph;

            public ICParagraph(object paragraph)
                : base(paragraph)
            {
                _paragraph = paragraph;
            }

            public void Dispose()
            {
                if (_paragraph != null)
                {
                    _paragraph = null;
                }
            }
        }

        /// <summary>
        /// Same shape as ICBlock, for a text line item.
        /// </summary>
        public class ICLine : ICRectBounds, IDisposable
        {
            object _line;

            public ICLine(object line)
                : base(line)
            {
                _line = line;
            }

            public void Dispose()
            {
                if (_line != null)
                {
                    _line = null;
                }
            }
        }

        public class ICWord : ICRectBounds, IDisposable
        {

            object _word;

            public ICWord(object word)
                : base(word)
            {
                _word = word;
            }

            public double Confidence
            {
                get
                {
                    if (_word != null)
                    {
                        return Convert.ToDouble(Helper.GetPropertyValue(_word, "Confidence"));
                    }

                    return 0;
                }
            }

            public int FontIndex
            {
                get
                {
                    if (_word != null)
                    {
                        return Convert.ToInt32(Helper.GetPropertyValue(_word, "FontIndex"));
                    }

                    return 0;
                }
            }

            public int FontSize
            {
                get
                {
                    if (_word != null)
                    {
                        return Convert.ToInt32(Helper.GetPropertyValue(_word, "FontSize"));
                    }

                    return 0;
                }
            }

            /// <summary>
            /// Returns the engine's Formating value as an int, with 0 after Dispose.
            /// </summary>
            public int Formating
            {
                get
                {
                    if (_word != null)
                    {
                        return Convert.ToInt32(Helper.GetPropertyValue(_word, "Formating"));
                    }

                    return 0;
                }
            }


            public int LineIndex
            {
                get
                {
                    if (_word != null)
                    {
                        return Convert.ToInt32(Helper.GetPropertyValue(_word, "LineIndex"));
                    }

                    return 0;
                }
            }

            public int PointSize
            {
                get
                {
                    if (_word != null)
                    {
                        return Convert.ToInt32(Helper.GetPropertyValue(_word, "PointSize"));
                    }

                    return 0;
                }
            }

            public string Text
            {
                get
                {
                    if (_word != null)
                    {
                        // The cast yields null rather than an empty string when the value is not a
                        // string, while a disposed word gives an empty string.
                        return Helper.GetPropertyValue(_word, "Text") as string;
                    }

                    return String.Empty;
                }
            }

            IEnumerable _characters;
            /// <summary>
            /// Caches the first non-null sequence. After that the argument is ignored: a call with
            /// another word returns the first word's characters.
            /// </summary>
            public IEnumerable GetChars(object word)
            {
                return _characters ?? (_characters = Helper.GetPropertyValue(word, "TextChars") as IEnumerable);
            }

            /// <summary>
            /// After this, every property above returns its default and GetChars queries again, but
            /// the bounds from ICRectBounds still read the original item.
            /// </summary>
            public void Dispose()
            {
                if (_characters != null)
                {
                    _characters = null;
                }

                if (_word != null)
                {
                    _word = null;
                }
            }
        }

        /// <summary>
        /// Wraps one character item and reads its confidence and text by property name.
        /// </summary>
        public class ICCharacter : ICRectBounds, IDisposable
        {

            object _character;

            public ICCharacter(object character)
                : base(character)
            {
                _character = character;
            }

            public double Confidence
            {
                get
                {
                    if (_character != null)
                    {
                        return Convert.ToDouble(Helper.GetPropertyValue(_character, "Confidence"));
                    }

                    return 0;
                }
            }

            public string CharString
            {
                get
                {
                    if (_character != null)
                    {
                        // Reads the engine property CharacterString; a value that is not a string
                        // gives null.
                        return Helper.GetPropertyValue(_character, "CharacterString") as string;
                    }

                    return String.Empty;
                }
            }

            public void Dispose()
            {
                if (_character != null)
                {
                    _character = null;
                }
            }
        }

        /// <summary>
        /// Base for every item wrapper; the four edges are read from the item on each access and
        /// never cached.
        /// </summary>
        public class ICRectBounds
        {
            object _bounds;

            public ICRectBounds(object bounds)
            {
                _bounds = bounds;
            }

            public int Top
            {
                get
                {
                    if (_bounds != null)
                    {
                        // A null property value converts to 0, so a missing edge cannot be told
                        // apart from a real coordinate of 0.
                        return Convert.ToInt32(Helper.GetPropertyValue(_bounds, "Top"));
                    }

                    return 0;
                }
            }

            public int Bottom
            {
                get
                {
                    if (_bounds != null)
                    {
                        return Convert.ToInt32(Helper.GetPropertyValue(_bounds, "Bottom"));
                    }

                    return 0;
                }
            }

            public int Left
            {
                get
                {
                    if (_bounds != null)
                    {
                        return Convert.ToInt32(Helper.GetPropertyValue(_bounds, "Left"));
                    }

                    return 0;
                }
            }

            public int Right
            {
                get
                {
                    if (_bounds != null)
                    {
                        return Convert.ToInt32(Helper.GetPropertyValue(_bounds, "Right"));
                    }

                    return 0;
                }
            }
        }
    }
}
