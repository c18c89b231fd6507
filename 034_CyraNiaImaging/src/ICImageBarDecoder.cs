using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using CyraNia.Imaging.Annotations.Objects;
using ZXing;
using SharedBarcodeType = CyraNia.Shared.ImgBarcodes.ICImageBarcodeType;
using SharedBarcodeOrientation = CyraNia.Shared.ImgBarcodes.ICImageBarcodeOrientation;

namespace CyraNia.Imaging {
  /// <summary>
  /// Reads the barcodes of the image an ICImageManager holds: all its pages, one page, an area of a
  /// page, or the barcode zone annotations. A read runs on its own thread; each barcode found is
  /// reported through ScanResult, the end (or an abort or error) through ScanFinished. The decoding
  /// itself is ZXing.Net's.
  /// </summary>
  public class ICImageBarDecoder {

    public delegate void ScanResultHandler(object sender, BarcodesResult Result);
    public delegate void ScanFinishedHandler(object sender, bool Sucess, string Message);

    public event ScanResultHandler ScanResult;
    public event ScanFinishedHandler ScanFinished;

    /// <summary>
    /// Fast scans a part of the rows of each image; Extensive scans them all.
    /// </summary>
    public enum SearchMode : int {
      Fast = 0,
      Extensive = 1,
    }

    private ICImageManager m_ImageManager;
    private string m_ProductID;
    private string m_ImageManagerIdentifier;
    private ICImageBarcodeType m_BarcodeType = ICImageBarcodeType.NONE;
    private ICImageBarcodeOrientation m_BarcodeOrientation = ICImageBarcodeOrientation.Auto;
    private List<SharedBarcodeType> m_BarcodeTypes;
    private List<SharedBarcodeOrientation> m_BarcodeOrientations;
    private SearchMode m_BarcodeSearchMode = SearchMode.Fast;
    private bool m_StopOnFirstResult;
    private bool m_EnableCheckDigit;
    private bool m_CloseImageOnFinish;
    private volatile bool m_AbortRequested;

    public ICImageBarDecoder(ICImageManager ImageManager, string ProductID) {
      m_ImageManager = ImageManager;
      m_ProductID = ProductID;
    }

    #region Properties
    public ICImageManager ImageManager {
      get { return m_ImageManager; }
    }

    /// <summary>
    /// The type to read when BarcodeTypes is empty; NONE reads every type.
    /// </summary>
    public ICImageBarcodeType BarcodeType {
      get { return m_BarcodeType; }
      set { m_BarcodeType = value; }
    }

    /// <summary>
    /// The orientation to read when BarcodeOrientations is empty; Auto reads all four.
    /// </summary>
    public ICImageBarcodeOrientation BarcodeOrientation {
      get { return m_BarcodeOrientation; }
      set { m_BarcodeOrientation = value; }
    }

    public List<SharedBarcodeType> BarcodeTypes {
      get { return m_BarcodeTypes; }
      set { m_BarcodeTypes = value; }
    }

    public List<SharedBarcodeOrientation> BarcodeOrientations {
      get { return m_BarcodeOrientations; }
      set { m_BarcodeOrientations = value; }
    }

    public SearchMode BarcodeSearchMode {
      get { return m_BarcodeSearchMode; }
      set { m_BarcodeSearchMode = value; }
    }

    public bool StopOnFirstResult {
      get { return m_StopOnFirstResult; }
      set { m_StopOnFirstResult = value; }
    }

    /// <summary>
    /// A Code 39 barcode must end in a valid check digit, which is left out of the text.
    /// </summary>
    public bool EnableCheckDigit {
      get { return m_EnableCheckDigit; }
      set { m_EnableCheckDigit = value; }
    }

    /// <summary>
    /// Kept for the caller, which closes the image when the read has finished.
    /// </summary>
    public bool CloseImageOnFinish {
      get { return m_CloseImageOnFinish; }
      set { m_CloseImageOnFinish = value; }
    }

    /// <summary>
    /// Kept for the caller, to find the manager a result belongs to.
    /// </summary>
    public string ImageManagerIdentifier {
      get { return m_ImageManagerIdentifier; }
      set { m_ImageManagerIdentifier = value; }
    }
    #endregion

    #region Read methods
    /// <summary>
    /// Reads every page of the image.
    /// </summary>
    public void ReadImageBarcodes() {
      List<ReadItem> items = new List<ReadItem>();
      for (int page = 0; page < PageTotal(); page++) {
        items.Add(new ReadItem(page, Rectangle.Empty, null));
      }
      StartRead(items);
    }

    /// <summary>
    /// Reads one page (its index in the image).
    /// </summary>
    public void ReadImageBarcodes(int Page) {
      List<ReadItem> items = new List<ReadItem>();
      items.Add(new ReadItem(Page, Rectangle.Empty, null));
      StartRead(items);
    }

    /// <summary>
    /// Reads an area of one page.
    /// </summary>
    public void ReadImageBarcodes(int Page, int X, int Y, int Width, int Height) {
      List<ReadItem> items = new List<ReadItem>();
      items.Add(new ReadItem(Page, new Rectangle(X, Y, Width, Height), null));
      StartRead(items);
    }

    /// <summary>
    /// Reads each zone on its page; the text found is written to the zone's annotation.
    /// </summary>
    public void ReadImageBarcodeZones(List<ImageBarcodeZone> BarcodeZones) {
      List<ReadItem> items = new List<ReadItem>();
      foreach (ImageBarcodeZone zone in BarcodeZones) {
        ICBarcodeZoneAnnotation annotation = zone.BarcodeZoneAnnotation;
        items.Add(new ReadItem(zone.PageIndex, new Rectangle((int)annotation.X, (int)annotation.Y, (int)annotation.Width, (int)annotation.Height), zone));
      }
      StartRead(items);
    }

    /// <summary>
    /// Stops the running read after the item being read; ScanFinished then reports it.
    /// </summary>
    public void AbortBarcodeRead() {
      m_AbortRequested = true;
    }
    #endregion

    #region Reading
    private class ReadItem {
      public int Page;
      public Rectangle Area;
      public ImageBarcodeZone Zone;

      public ReadItem(int page, Rectangle area, ImageBarcodeZone zone) {
        Page = page;
        Area = area;
        Zone = zone;
      }
    }

    private int PageTotal() {
      if (m_ImageManager == null || m_ImageManager.ICImage == null) {
        return 0;
      }
      return m_ImageManager.ICImage.ImagePagesCount;
    }

    private void StartRead(List<ReadItem> items) {
      m_AbortRequested = false;
      Thread reader = new Thread(delegate() { Read(items); });
      reader.IsBackground = true;
      reader.Start();
    }

    private void Read(List<ReadItem> items) {
      try {
        for (int index = 0; index < items.Count; index++) {
          if (m_AbortRequested) {
            OnScanFinished(false, "The barcode read was aborted.");
            return;
          }
          ReadItem item = items[index];
          if (item.Page < 0 || item.Page >= PageTotal()) {
            throw new ArgumentOutOfRangeException("Page", item.Page, "The image has no such page.");
          }
          ICImageBarcodeType barcodeType = m_BarcodeType;
          ICImageBarcodeOrientation barcodeOrientation = m_BarcodeOrientation;
          bool stopOnFirstResult = m_StopOnFirstResult;
          bool enableCheckDigit = m_EnableCheckDigit;
          List<SharedBarcodeType> barcodeTypes = m_BarcodeTypes;
          List<SharedBarcodeOrientation> barcodeOrientations = m_BarcodeOrientations;
          ICBarcodeZoneAnnotation zoneAnnotation = null;
          if (item.Zone != null) {
            zoneAnnotation = item.Zone.BarcodeZoneAnnotation;
            if (zoneAnnotation.ApplyAnnotationBarcodeSettings) {
              barcodeType = zoneAnnotation.BarcodeType;
              barcodeOrientation = zoneAnnotation.BarcodeOrientation;
              stopOnFirstResult = zoneAnnotation.StopOnFirstResult;
              enableCheckDigit = zoneAnnotation.EnableCheckDigit;
              barcodeTypes = null;
              barcodeOrientations = null;
            }
          }

          List<BarcodesResult> results;
          using (Bitmap image = PageImage(item.Page, item.Area)) {
            bool code39Extended = barcodeTypes != null && barcodeTypes.Count > 0 ? barcodeTypes.Contains(SharedBarcodeType.CODE39EXT) : barcodeType == ICImageBarcodeType.CODE39EXT;
            results = Decode(image, FormatsOf(barcodeType, barcodeTypes), OrientationsOf(barcodeOrientation, barcodeOrientations), stopOnFirstResult, enableCheckDigit, code39Extended);
          }
          foreach (BarcodesResult result in results) {
            result.PageNumber = item.Page;
            result.ItemIndex = index;
            result.ItemCount = items.Count;
            if (zoneAnnotation != null) {
              result.ZoneID = zoneAnnotation.ZoneID;
              zoneAnnotation.BarcodeResult = zoneAnnotation.AppendData ? zoneAnnotation.BarcodeResult + result.Text : result.Text;
            }
            if (ScanResult != null) {
              ScanResult(this, result);
            }
            if (stopOnFirstResult) {
              break;
            }
          }
          if (stopOnFirstResult && results.Count > 0 && item.Zone == null) {
            break;
          }
        }
        OnScanFinished(true, string.Empty);
      } catch (Exception ex) {
        OnScanFinished(false, ex.Message);
      }
    }

    private void OnScanFinished(bool finished, string message) {
      if (ScanFinished != null) {
        ScanFinished(this, finished, message);
      }
    }

    /// <summary>
    /// A copy of the page, or of the area of it, to read (the manager reopens a closed page).
    /// </summary>
    private Bitmap PageImage(int page, Rectangle area) {
      return m_ImageManager.PageCopy(page, false, area.IsEmpty ? null : new ICImageSelection(area.Location, area.Size));
    }

    /// <summary>
    /// Each orientation is read on the image turned so that a barcode of that orientation reads
    /// left to right; a barcode found the other way round belongs to another orientation.
    /// </summary>
    private List<BarcodesResult> Decode(Bitmap image, List<BarcodeFormat> formats, List<ICImageBarcodeOrientation> orientations, bool stopOnFirstResult, bool enableCheckDigit, bool code39Extended) {
      List<BarcodesResult> found = new List<BarcodesResult>();
      if (formats.Count == 0) {
        return found;
      }
      BarcodeReader reader = new BarcodeReader();
      reader.AutoRotate = false;
      reader.Options.PossibleFormats = formats;
      reader.Options.TryHarder = m_BarcodeSearchMode == SearchMode.Extensive;
      reader.Options.AssumeCode39CheckDigit = enableCheckDigit;
      reader.Options.UseCode39ExtendedMode = code39Extended;
      LuminanceSource source = new BitmapLuminanceSource(image);
      Dictionary<string, ICImageBarcodeOrientation> twoDimensional = new Dictionary<string, ICImageBarcodeOrientation>();
      foreach (ICImageBarcodeOrientation orientation in orientations) {
        LuminanceSource turned = source;
        for (int turn = 0; turn < CounterClockwiseTurnsOf(orientation); turn++) {
          turned = turned.rotateCounterClockwise();
        }
        Result[] results = reader.DecodeMultiple(turned);
        if (results == null) {
          continue;
        }
        foreach (Result result in results) {
          if (result.ResultMetadata != null && result.ResultMetadata.ContainsKey(ResultMetadataType.ORIENTATION) &&
              Convert.ToInt32(result.ResultMetadata[ResultMetadataType.ORIENTATION]) != 0) {
            continue;
          }
          ICImageBarcodeOrientation first;
          if ((result.BarcodeFormat & BarcodeFormat.All_1D) == 0) {
            // A 2-D code reads in more than one turn: it counts in the first orientation it was found in.
            if (twoDimensional.TryGetValue(result.Text, out first) && first != orientation) {
              continue;
            }
            twoDimensional[result.Text] = orientation;
          }
          BarcodesResult barcodesResult = new BarcodesResult();
          barcodesResult.Text = result.Text;
          barcodesResult.Count = result.Text.Length;
          barcodesResult.BarcodeType = TypeOf(result.BarcodeFormat);
          barcodesResult.BarcodeOrientation = orientation;
          found.Add(barcodesResult);
          if (stopOnFirstResult) {
            return found;
          }
        }
      }
      return found;
    }

    /// <summary>
    /// TopToBottom is a barcode turned a quarter clockwise from LeftToRight, so a quarter turn
    /// back makes it read left to right.
    /// </summary>
    private static int CounterClockwiseTurnsOf(ICImageBarcodeOrientation orientation) {
      switch (orientation) {
        case ICImageBarcodeOrientation.TopToBottom:
          return 1;
        case ICImageBarcodeOrientation.RightToLeft:
          return 2;
        case ICImageBarcodeOrientation.BottomToTop:
          return 3;
        default:
          return 0;
      }
    }

    private static List<ICImageBarcodeOrientation> OrientationsOf(ICImageBarcodeOrientation orientation, List<SharedBarcodeOrientation> orientations) {
      List<ICImageBarcodeOrientation> list = new List<ICImageBarcodeOrientation>();
      if (orientations != null && orientations.Count > 0) {
        foreach (SharedBarcodeOrientation item in orientations) {
          switch (item) {
            case SharedBarcodeOrientation.LeftToRight: AddOnce(list, ICImageBarcodeOrientation.LeftToRight); break;
            case SharedBarcodeOrientation.TopToBottom: AddOnce(list, ICImageBarcodeOrientation.TopToBottom); break;
            case SharedBarcodeOrientation.RightToLeft: AddOnce(list, ICImageBarcodeOrientation.RightToLeft); break;
            case SharedBarcodeOrientation.BottomToTop: AddOnce(list, ICImageBarcodeOrientation.BottomToTop); break;
            default: return OrientationsOf(ICImageBarcodeOrientation.Auto, null);
          }
        }
        return list;
      }
      if (orientation == ICImageBarcodeOrientation.Auto) {
        list.Add(ICImageBarcodeOrientation.LeftToRight);
        list.Add(ICImageBarcodeOrientation.TopToBottom);
        list.Add(ICImageBarcodeOrientation.RightToLeft);
        list.Add(ICImageBarcodeOrientation.BottomToTop);
      } else {
        list.Add(orientation);
      }
      return list;
    }

    private static List<BarcodeFormat> FormatsOf(ICImageBarcodeType barcodeType, List<SharedBarcodeType> barcodeTypes) {
      List<BarcodeFormat> list = new List<BarcodeFormat>();
      if (barcodeTypes != null && barcodeTypes.Count > 0) {
        foreach (SharedBarcodeType item in barcodeTypes) {
          switch (item) {
            case SharedBarcodeType.AUTO: return FormatsOf(ICImageBarcodeType.NONE, null);
            case SharedBarcodeType.UPCE: AddOnce(list, BarcodeFormat.UPC_E); break;
            default:
              ICImageBarcodeType same;
              if (Enum.TryParse(item.ToString(), out same)) {
                foreach (BarcodeFormat format in FormatsOf(same, null)) {
                  AddOnce(list, format);
                }
              }
              break;
          }
        }
        return list;
      }
      switch (barcodeType) {
        case ICImageBarcodeType.NONE:
          list.AddRange(new BarcodeFormat[] { BarcodeFormat.EAN_13, BarcodeFormat.UPC_A, BarcodeFormat.ITF, BarcodeFormat.CODE_39, BarcodeFormat.CODE_93,
                                              BarcodeFormat.EAN_8, BarcodeFormat.CODABAR, BarcodeFormat.CODE_128 });
          break;
        case ICImageBarcodeType.EAN13: list.Add(BarcodeFormat.EAN_13); break;
        case ICImageBarcodeType.UPCA: list.Add(BarcodeFormat.UPC_A); break;
        case ICImageBarcodeType.ILV2OF5: list.Add(BarcodeFormat.ITF); break;
        case ICImageBarcodeType.CODE39:
        case ICImageBarcodeType.CODE39EXT: list.Add(BarcodeFormat.CODE_39); break;
        case ICImageBarcodeType.CODE93: list.Add(BarcodeFormat.CODE_93); break;
        case ICImageBarcodeType.EAN8: list.Add(BarcodeFormat.EAN_8); break;
        case ICImageBarcodeType.CODABAR: list.Add(BarcodeFormat.CODABAR); break;
        case ICImageBarcodeType.CODE128:
        case ICImageBarcodeType.CODE128A:
        case ICImageBarcodeType.CODE128B:
        case ICImageBarcodeType.CODE128C: list.Add(BarcodeFormat.CODE_128); break;
        case ICImageBarcodeType.PDF417: list.Add(BarcodeFormat.PDF_417); break;
        case ICImageBarcodeType.QRCODE: list.Add(BarcodeFormat.QR_CODE); break;
        default:
          throw new NotSupportedException("The barcode type " + barcodeType + " cannot be read.");
      }
      return list;
    }

    private static ICImageBarcodeType TypeOf(BarcodeFormat format) {
      switch (format) {
        case BarcodeFormat.EAN_13: return ICImageBarcodeType.EAN13;
        case BarcodeFormat.UPC_A: return ICImageBarcodeType.UPCA;
        case BarcodeFormat.ITF: return ICImageBarcodeType.ILV2OF5;
        case BarcodeFormat.CODE_39: return ICImageBarcodeType.CODE39;
        case BarcodeFormat.CODE_93: return ICImageBarcodeType.CODE93;
        case BarcodeFormat.EAN_8: return ICImageBarcodeType.EAN8;
        case BarcodeFormat.CODABAR: return ICImageBarcodeType.CODABAR;
        case BarcodeFormat.CODE_128: return ICImageBarcodeType.CODE128;
        case BarcodeFormat.PDF_417: return ICImageBarcodeType.PDF417;
        case BarcodeFormat.QR_CODE: return ICImageBarcodeType.QRCODE;
        default: return ICImageBarcodeType.NONE;
      }
    }

    private static void AddOnce<T>(List<T> list, T item) {
      if (!list.Contains(item)) {
        list.Add(item);
      }
    }
    #endregion

    #region Class ImageBarcodeZone
    /// <summary>
    /// A barcode zone annotation and the index of the page it lies on.
    /// </summary>
    public class ImageBarcodeZone {
      private ICBarcodeZoneAnnotation m_BarcodeZoneAnnotation;
      private int m_PageIndex;

      public ImageBarcodeZone(ICBarcodeZoneAnnotation barcodeZoneAnnotation, int pageIndex) {
        m_BarcodeZoneAnnotation = barcodeZoneAnnotation;
        m_PageIndex = pageIndex;
      }

      public ICBarcodeZoneAnnotation BarcodeZoneAnnotation {
        get { return m_BarcodeZoneAnnotation; }
        set { m_BarcodeZoneAnnotation = value; }
      }

      public int PageIndex {
        get { return m_PageIndex; }
        set { m_PageIndex = value; }
      }
    }
    #endregion

    #region Class BarcodesResult
    /// <summary>
    /// One barcode found: its text (Count is its length), type and orientation, the page (and
    /// zone) it was found on, and the item of the read (ItemIndex of ItemCount pages or zones).
    /// </summary>
    public class BarcodesResult {
      private string m_Text = string.Empty;
      private int m_Count;
      private int m_ZoneID;
      private int m_PageNumber;
      private int m_ItemIndex;
      private int m_ItemCount;
      private ICImageBarcodeType m_BarcodeType = ICImageBarcodeType.NONE;
      private ICImageBarcodeOrientation m_BarcodeOrientation = ICImageBarcodeOrientation.LeftToRight;

      public string Text { get { return m_Text; } internal set { m_Text = value; } }
      public int Count { get { return m_Count; } internal set { m_Count = value; } }
      public int ZoneID { get { return m_ZoneID; } internal set { m_ZoneID = value; } }
      public int PageNumber { get { return m_PageNumber; } internal set { m_PageNumber = value; } }
      public int ItemIndex { get { return m_ItemIndex; } internal set { m_ItemIndex = value; } }
      public int ItemCount { get { return m_ItemCount; } internal set { m_ItemCount = value; } }
      public ICImageBarcodeType BarcodeType { get { return m_BarcodeType; } internal set { m_BarcodeType = value; } }
      public ICImageBarcodeOrientation BarcodeOrientation { get { return m_BarcodeOrientation; } internal set { m_BarcodeOrientation = value; } }
    }
    #endregion
  }
}
