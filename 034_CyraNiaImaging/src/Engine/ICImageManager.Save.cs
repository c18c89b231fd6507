using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using CyraNia.Imaging.Wrappers;
using CyraNia.Shared.Common;

namespace CyraNia.Imaging {
  /// <summary>
  /// Saving: the chosen pages in a format and compression, to a file, bytes or a stream, zipped
  /// when SaveCompressedFile is set. TIFF and PDF hold every page in one file; other formats
  /// take one file per page. System.Drawing writes BMP and GIF, PdfPig writes PDF (PDFsharp
  /// encrypts it) and FreeImage (CyraNia.Imaging.Wrappers) TIFF, JPEG, PNG and the other formats
  /// it can write.
  /// </summary>
  public partial class ICImageManager {

    /// <summary>
    /// Saves the image back to its file (or SaveImageFilePath) with the save settings.
    /// </summary>
    public void SaveImage(bool async = false) {
      string target = string.IsNullOrEmpty(m_SaveImageFilePath) ? m_ImageFilePath : m_SaveImageFilePath;
      SaveImages("SaveImage", target, m_SaveImageFormat, m_SavePritaRiaression, m_SaveImagePageOptions, m_SaveImagePageRange, async);
    }

    /// <summary>
    /// Saves every page to a file in a format and compression.
    /// </summary>
    public void SaveImageAs(string imageFileName, ICImageOutputFormat imageFormat, ICPritaRiaression compression, bool async) {
      SaveImages("SaveImageAs", imageFileName, imageFormat, compression, ICImageSavePageOptions.All, null, async);
    }

    /// <summary>
    /// Saves the selected page, a range of pages or all of them to a file in a format and compression.
    /// </summary>
    public void SaveImageAs(string imageFileName, ICImageOutputFormat imageFormat, ICPritaRiaression compression, ICImageSavePageOptions pageOptions, List<int> pageRange) {
      SaveImages("SaveImageAs", imageFileName, imageFormat, compression, pageOptions, pageRange, false);
    }

    private void SaveImages(string method, string fileName, ICImageOutputFormat format, ICPritaRiaression compression, ICImageSavePageOptions pageOptions, List<int> pageRange, bool async, bool reload = true) {
      RunWork(method, async, () => {
        if (m_ICImage == null || PageCount == 0) {
          throw new InvalidOperationException("There is no image to save.");
        }
        if (format == ICImageOutputFormat.DEFAULT) {
          format = OutputFormatOf(fileName);
        }
        List<int> pages = pageOptions == ICImageSavePageOptions.Page ? new List<int> { m_SelectedPage }
          : pageOptions == ICImageSavePageOptions.Range && pageRange != null ? pageRange
          : Enumerable.Range(0, PageCount).ToList();
        List<Bitmap> pictures = pages.Select(i => PageBitmap(i)).ToList();
        List<KeyValuePair<string, byte[]>> outputs = new List<KeyValuePair<string, byte[]>>();
        if (format == ICImageOutputFormat.TIFF || format == ICImageOutputFormat.PDF || pictures.Count == 1) {
          outputs.Add(new KeyValuePair<string, byte[]>(fileName, Encode(pictures, pages, format, compression)));
        }
        else {
          // One file per page: the prefix and the page number beside the given file.
          string directory = Path.GetDirectoryName(Path.GetFullPath(fileName));
          for (int i = 0; i < pictures.Count; i++) {
            string name = Path.Combine(directory, m_SaveFileNamePrefix + (pages[i] + 1).ToString("0000") + Path.GetExtension(fileName));
            outputs.Add(new KeyValuePair<string, byte[]>(name, Encode(new List<Bitmap> { pictures[i] }, new List<int> { pages[i] }, format, compression)));
          }
        }
        ICImageOutputResult result = null;
        for (int i = 0; i < outputs.Count; i++) {
          result = WriteOutput(outputs[i].Key, outputs[i].Value);
          result.PageCount = PageCount;
          result.PagePosition = outputs.Count == 1 ? pages[0] : pages[i];
          if (PageSaved != null) {
            PageSaved(this, result);
          }
        }
        if (m_ImageOutputType == ICImageOutputType.FileSystem && format != ICImageOutputFormat.PDF && !_SaveCompressedFile
            && m_SaveReloadOnFinish && reload && outputs.Count == 1) {
          // Reloading frees the stored changes and reads the pages as they were written.
          LoadFromBytes(outputs[0].Value, outputs[0].Key);
        }
        m_IsImageDirty = false;
        if (SaveFinished != null) {
          SaveFinished(this, result);
        }
      });
    }

    /// <summary>
    /// Hands out the encoded image as the ImageOutputType says, zipped when SaveCompressedFile is set.
    /// </summary>
    private ICImageOutputResult WriteOutput(string fileName, byte[] data) {
      ICImageOutputResult result = new ICImageOutputResult();
      if (_SaveCompressedFile) {
        using (MemoryStream zipped = new MemoryStream()) {
          using (ZipArchive archive = new ZipArchive(zipped, ZipArchiveMode.Create, true)) {
            using (Stream entry = archive.CreateEntry(Path.GetFileName(fileName)).Open()) {
              entry.Write(data, 0, data.Length);
            }
          }
          data = zipped.ToArray();
        }
        fileName = Path.ChangeExtension(fileName, ".zip");
      }
      switch (m_ImageOutputType) {
        case ICImageOutputType.ByteArray:
          result.OutputByteArray = data;
          break;
        case ICImageOutputType.MemoryStream:
          result.OutputMemoryStream = new MemoryStream(data);
          break;
        default:
          File.WriteAllBytes(fileName, data);
          result.OutputFileName = fileName;
          break;
      }
      return result;
    }

    private static ICImageOutputFormat OutputFormatOf(string fileName) {
      switch ((Path.GetExtension(fileName) ?? string.Empty).ToLowerInvariant()) {
        case ".tif":
        case ".tiff": return ICImageOutputFormat.TIFF;
        case ".jpg":
        case ".jpeg": return ICImageOutputFormat.JPEG;
        case ".png": return ICImageOutputFormat.PNG;
        case ".gif": return ICImageOutputFormat.GIF;
        case ".pdf": return ICImageOutputFormat.PDF;
        default: return ICImageOutputFormat.BMP;
      }
    }

    /// <summary>
    /// The pages (pictures of the pages at those indexes) encoded in one file of a format; JPEG
    /// and PNG through FreeImage, whose save flags SaveJPGFlags and SavePNGFlags are.
    /// </summary>
    private byte[] Encode(List<Bitmap> pictures, List<int> pages, ICImageOutputFormat format, ICPritaRiaression compression) {
      using (MemoryStream output = new MemoryStream()) {
        switch (format) {
          case ICImageOutputFormat.TIFF:
            EncodeTiff(pictures, compression, output);
            break;
          case ICImageOutputFormat.PDF:
            return EncodePdf(pictures, pages);
          case ICImageOutputFormat.JPEG:
            return EncodeFreeImage(pictures[0], format, (FreeImageSaveFlags)((int)m_SaveJPGFlags | (int)m_SaveImageJPGQuality));
          case ICImageOutputFormat.PNG:
            return EncodeFreeImage(pictures[0], format, (FreeImageSaveFlags)(int)m_SavePNGFlags);
          case ICImageOutputFormat.GIF:
            pictures[0].Save(output, ImageFormat.Gif);
            break;
          case ICImageOutputFormat.BMP:
            using (Bitmap rgb = pictures[0].Clone(new Rectangle(0, 0, pictures[0].Width, pictures[0].Height), PixelFormat.Format24bppRgb)) {
              rgb.Save(output, ImageFormat.Bmp);
            }
            break;
          default:
            return EncodeFreeImage(pictures[0], format, FreeImageSaveFlags.DEFAULT);
        }
        return output.ToArray();
      }
    }

    /// <summary>
    /// A multipage TIFF, written through FreeImage (libgdiplus writes one page only); CCITT and
    /// RLE compressions write black and white pages, JPEG compression RGB pages.
    /// </summary>
    private static void EncodeTiff(List<Bitmap> pictures, ICPritaRiaression compression, Stream output) {
      FreeImageSaveFlags flags = FreeImageSaveFlags.TIFFLZW;
      switch (compression) {
        case ICPritaRiaression.NONE: flags = FreeImageSaveFlags.TIFFNONE; break;
        case ICPritaRiaression.RLE: flags = FreeImageSaveFlags.TIFFPACKBITS; break;
        case ICPritaRiaression.CCITT3: flags = FreeImageSaveFlags.TIFFCCITTFAX3; break;
        case ICPritaRiaression.CCITT4: flags = FreeImageSaveFlags.TIFFCCITTFAX4; break;
        case ICPritaRiaression.JPEG:
        case ICPritaRiaression.OJPEG: flags = FreeImageSaveFlags.TIFFJPEG; break;
      }
      bool bilevel = flags == FreeImageSaveFlags.TIFFCCITTFAX3 || flags == FreeImageSaveFlags.TIFFCCITTFAX4 || flags == FreeImageSaveFlags.TIFFPACKBITS;
      string temporary = Path.GetTempFileName();
      File.Delete(temporary);
      try {
        FIMultiBitmap tiff = FreeImageWrapper.OpenMultiBitmap(FreeImageFormat.FIFTIFF, temporary, true, false, true, FreeImageSaveFlags.DEFAULT);
        foreach (Bitmap picture in pictures) {
          byte[] png;
          if (bilevel) {
            using (Bitmap black = ToBilevel(picture)) png = ToPng(black);
          }
          else if (flags == FreeImageSaveFlags.TIFFJPEG) {
            using (Bitmap rgb = picture.Clone(new Rectangle(0, 0, picture.Width, picture.Height), PixelFormat.Format24bppRgb)) png = ToPng(rgb);
          }
          else {
            png = ToPng(picture);
          }
          FIBitmap page = FreeImageWrapper.LoadFromMemory(FreeImageFormat.FIFPNG, png, FreeImageSaveFlags.DEFAULT);
          FreeImageWrapper.AppendPage(tiff, page);
          FreeImageWrapper.Unload(page);
        }
        if (!FreeImageWrapper.CloseMultiBitmap(tiff, flags)) {
          throw new IOException("The TIFF could not be written.");
        }
        byte[] data = File.ReadAllBytes(temporary);
        output.Write(data, 0, data.Length);
      }
      finally {
        File.Delete(temporary);
      }
    }

    /// <summary>
    /// A 1 bpp copy of a page, black where its luminance is below the middle.
    /// </summary>
    private static Bitmap ToBilevel(Bitmap picture) {
      Bitmap result = new Bitmap(picture.Width, picture.Height, PixelFormat.Format1bppIndexed);
      result.SetResolution(picture.HorizontalResolution, picture.VerticalResolution);
      byte[] pixels = ReadPixels(picture);
      BitmapData data = result.LockBits(new Rectangle(0, 0, result.Width, result.Height), ImageLockMode.WriteOnly, PixelFormat.Format1bppIndexed);
      try {
        byte[] row = new byte[data.Stride];
        for (int y = 0; y < picture.Height; y++) {
          Array.Clear(row, 0, row.Length);
          for (int x = 0; x < picture.Width; x++) {
            int i = (y * picture.Width + x) * 4;
            if (Luminance(pixels[i + 2], pixels[i + 1], pixels[i]) >= 128) {
              row[x >> 3] |= (byte)(0x80 >> (x & 7));
            }
          }
          System.Runtime.InteropServices.Marshal.Copy(row, 0, data.Scan0 + y * data.Stride, data.Stride);
        }
      }
      finally {
        result.UnlockBits(data);
      }
      return result;
    }

    /// <summary>
    /// The other formats through FreeImage: the page goes over as PNG and is written in the format.
    /// </summary>
    private static byte[] EncodeFreeImage(Bitmap picture, ICImageOutputFormat format, FreeImageSaveFlags flags) {
      string temporary = Path.GetTempFileName();
      FIBitmap bitmap = FreeImageWrapper.LoadFromMemory(FreeImageFormat.FIFPNG, ToPng(picture), FreeImageSaveFlags.DEFAULT);
      if (format == ICImageOutputFormat.JPEG) {
        // FreeImage writes JPEG from 24-bit pictures only.
        FIBitmap rgb = FreeImageWrapper.ConvertTo24Bits(bitmap);
        FreeImageWrapper.Unload(bitmap);
        bitmap = rgb;
      }
      try {
        if (!FreeImageWrapper.SaveToFile((FreeImageFormat)(int)format, bitmap, temporary, flags)) {
          throw new NotSupportedException("The image cannot be written as " + format + ".");
        }
        return File.ReadAllBytes(temporary);
      }
      finally {
        FreeImageWrapper.Unload(bitmap);
        File.Delete(temporary);
      }
    }
  }
}
