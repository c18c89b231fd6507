// Stand-in for the Tesseract wrapper (namespace OCREngine: Tesseract, Word) that 028's ImageOCR
// calls and that no registry serves. It hands the page on to Debian's tesseract command-line
// engine (package tesseract-ocr) and reads its TSV output back into words, so OCR really reads
// the image. Only the members ImageOCR calls are here.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace OCREngine
{
    /// <summary>
    /// One recognised word and the index of the line it stands on (lines counted from 0 over the
    /// whole page).
    /// </summary>
    public class Word
    {
        public string Text;
        public int LineIndex;
    }

    public class Tesseract : IDisposable
    {
        public delegate void ProgressHandler(int Value);
        public delegate void OcrDoneHandler(List<Word> words);

        public event ProgressHandler ProgressEvent;

        /// <summary>
        /// Receives the words of each DoOCR call.
        /// </summary>
        public OcrDoneHandler OcrDone;

        private string dataPath;
        private string language;

        /// <summary>
        /// Chooses the language to read. The language data is taken from dataPath when it holds
        /// the language's .traineddata file, otherwise from the engine's own; in contrast mode
        /// the language's "EngContrast" data is used where dataPath holds it.
        /// </summary>
        public void Init(string dataPath, string language, bool contrast)
        {
            this.dataPath = null;
            this.language = language;
            if (contrast && File.Exists(Path.Combine(dataPath ?? string.Empty, language + "EngContrast.traineddata")))
                this.language = language + "EngContrast";
            if (File.Exists(Path.Combine(dataPath ?? string.Empty, this.language + ".traineddata")))
                this.dataPath = dataPath;
        }

        /// <summary>
        /// Reads the image, or only the given rectangle of it when the rectangle is not empty,
        /// and hands the words to OcrDone.
        /// </summary>
        public void DoOCR(Image image, Rectangle rectangle)
        {
            string imageFile = Path.Combine(Path.GetTempPath(), "ocr-" + Guid.NewGuid().ToString("N") + ".png");
            try
            {
                using (Bitmap page = new Bitmap(image))
                {
                    Rectangle area = new Rectangle(0, 0, page.Width, page.Height);
                    if (!rectangle.IsEmpty)
                        area.Intersect(rectangle);
                    using (Bitmap part = page.Clone(area, page.PixelFormat))
                        part.Save(imageFile, ImageFormat.Png);
                }

                string arguments = "\"" + imageFile + "\" stdout -l " + this.language;
                if (this.dataPath != null)
                    arguments += " --tessdata-dir \"" + this.dataPath + "\"";
                arguments += " -c tessedit_create_tsv=1";

                ProcessStartInfo startInfo = new ProcessStartInfo("tesseract", arguments);
                startInfo.UseShellExecute = false;
                startInfo.RedirectStandardOutput = true;
                startInfo.RedirectStandardError = true;
                string tsv;
                using (Process engine = Process.Start(startInfo))
                {
                    engine.ErrorDataReceived += delegate { };
                    engine.BeginErrorReadLine();
                    tsv = engine.StandardOutput.ReadToEnd();
                    engine.WaitForExit();
                    if (engine.ExitCode != 0)
                        throw new InvalidOperationException("tesseract failed with exit code " + engine.ExitCode);
                }

                if (ProgressEvent != null)
                    ProgressEvent(100);

                List<Word> words = ReadWords(tsv);
                if (OcrDone != null)
                    OcrDone(words);
            }
            finally
            {
                if (File.Exists(imageFile))
                    File.Delete(imageFile);
            }
        }

        /// <summary>
        /// TSV columns: level, page, block, paragraph, line, word, left, top, width, height,
        /// confidence, text. Level 5 rows are words.
        /// </summary>
        private static List<Word> ReadWords(string tsv)
        {
            List<Word> words = new List<Word>();
            string lastLine = null;
            int lineIndex = -1;
            foreach (string row in tsv.Split('\n'))
            {
                string[] columns = row.TrimEnd('\r').Split('\t');
                if (columns.Length < 12 || columns[0] != "5" || columns[11].Trim().Length == 0)
                    continue;

                string line = columns[2] + "." + columns[3] + "." + columns[4];
                if (line != lastLine)
                {
                    lastLine = line;
                    lineIndex++;
                }
                words.Add(new Word { Text = columns[11], LineIndex = lineIndex });
            }
            return words;
        }

        public void Dispose()
        {
            OcrDone = null;
            ProgressEvent = null;
        }
    }
}
