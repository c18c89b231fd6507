using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using CyraNia.ScanEngine;
using CyraNia.Shared.ImgScan.Twain;

namespace CyraNia.Imaging {
  /// <summary>
  /// The scanning engine behind the ImgScan components: selects a TWAIN source and acquires through
  /// CyraNia.ScanEngine's Twain manager, and hands each page to the ICImageManager by the acquire
  /// mode (Single: the scan makes a new image; Append: after the last page; Insert: from
  /// InsertAtPosition on; Auto: Append when an image is loaded, else Single). The engine is opened
  /// on first use; its refusals come back as exceptions of the member called, and in LastError
  /// with an empty list from GetAllSources.
  /// </summary>
  public class ICImageScan : IDisposable {

    /// <summary>
    /// The kind of client using the scanner.
    /// </summary>
    public enum ClientAccessType : int {
      Win32Droplet = 0,
    }

    /// <summary>
    /// Raised before a page is handed to the manager; a handler that sets Handled keeps the page
    /// from the manager.
    /// </summary>
    public event EventHandler<ScanStartedEventArgs> ScanStarted;

    /// <summary>
    /// Raised after a page has been handed to the manager, with its position there.
    /// </summary>
    public event EventHandler<ScanEventArgs> ScannedImage;

    /// <summary>
    /// Raised when the acquisition has ended.
    /// </summary>
    public event EventHandler<ScanEventArgs> ScanFinished;

    private ICImageManager m_ImageManager;
    private string m_ProductID;
    private ClientAccessType m_ClientType = ClientAccessType.Win32Droplet;
    private ICImageTransferMode m_DeviceTransferMode = ICImageTransferMode.Native;
    private ICImageAcquireMode m_ImageAcquireType = ICImageAcquireMode.Auto;
    private int m_InsertAtPosition = -1;
    private IScanManager m_ScanManager;
    private ScanSettings m_ScanSettings;
    private string m_ActiveSourceName;
    private string m_LastError = string.Empty;
    private string m_LastFileName = string.Empty;
    private ICImageAcquireMode m_AcquireMode;
    private int m_NextPosition;
    private int m_PagesScanned;

    public ICImageScan(ICImageManager ImageManager, string ProductID) {
      m_ImageManager = ImageManager;
      m_ProductID = ProductID;
    }

    #region Properties
    public ClientAccessType ClientType {
      get { return m_ClientType; }
      set { m_ClientType = value; }
    }

    public ICImageTransferMode DeviceTransferMode {
      get { return m_DeviceTransferMode; }
      set { m_DeviceTransferMode = value; }
    }

    public ICImageAcquireMode ImageAcquireType {
      get { return m_ImageAcquireType; }
      set { m_ImageAcquireType = value; }
    }

    /// <summary>
    /// The page index the first page of an Insert acquisition takes; -1 (unset) takes the
    /// manager's selected page.
    /// </summary>
    public int InsertAtPosition {
      get { return m_InsertAtPosition; }
      set { m_InsertAtPosition = value; }
    }

    /// <summary>
    /// The source selected, or the system's default source; empty before the engine is opened.
    /// </summary>
    public string ActiveSourceName {
      get { return m_ActiveSourceName ?? string.Empty; }
    }

    /// <summary>
    /// The sources the engine finds; when the engine refuses (or fails), none, and its message in
    /// LastError.
    /// </summary>
    public ArrayList GetAllSources {
      get {
        try {
          return ScanManager.SourceNames;
        }
        catch (Exception ex) {
          m_LastError = ex.Message;
          return new ArrayList();
        }
      }
    }

    /// <summary>
    /// The engine's last error message.
    /// </summary>
    public string LastError {
      get { return m_LastError; }
    }

    /// <summary>
    /// The TWAIN engine, made (and its settings and events joined) on first use.
    /// </summary>
    private IScanManager ScanManager {
      get {
        if (m_ScanManager == null) {
          Twain twain = new Twain();
          m_ScanSettings = new ScanSettings();
          twain.Initialize(m_ScanSettings);
          twain.NativeScanFinished += OnNativeScanFinished;
          twain.FileScanFinished += OnFileScanFinished;
          twain.ScanningComplete += OnScanningComplete;
          twain.ErrorMessageRaised += OnErrorMessageRaised;
          m_ScanManager = twain;
          m_ActiveSourceName = twain.DefaultSourceName;
        }
        return m_ScanManager;
      }
    }
    #endregion

    #region Methods
    /// <summary>
    /// Shows the source manager's selection dialog.
    /// </summary>
    public void SelectSource() {
      string sourceName = ScanManager.SelectSource();
      if (!string.IsNullOrEmpty(sourceName)) {
        m_ActiveSourceName = sourceName;
      }
    }

    public bool SelectSource(string SourceName) {
      if (ScanManager.SelectSource(SourceName)) {
        m_ActiveSourceName = SourceName;
        return true;
      }
      return false;
    }

    /// <summary>
    /// Acquires from the active source; the pages arrive through ScanStarted/ScannedImage and the
    /// end through ScanFinished.
    /// </summary>
    public void Acquire() {
      IScanManager scanManager = ScanManager;
      m_ScanSettings.Values.TwainICapabilities.ImageXferMech = XferMechOf(m_DeviceTransferMode);
      if (m_DeviceTransferMode == ICImageTransferMode.File) {
        m_ScanSettings.OutputDirectory = string.IsNullOrEmpty(m_ImageManager.ImageFileDirectory) ? Path.GetTempPath() : m_ImageManager.ImageFileDirectory;
      }
      m_AcquireMode = m_ImageAcquireType;
      if (m_AcquireMode == ICImageAcquireMode.Auto) {
        m_AcquireMode = m_ImageManager.PageCount > 0 ? ICImageAcquireMode.Append : ICImageAcquireMode.Single;
      }
      m_NextPosition = m_InsertAtPosition < 0 ? m_ImageManager.SelectedPage : m_InsertAtPosition;
      m_PagesScanned = 0;
      m_LastError = string.Empty;
      m_LastFileName = string.Empty;
      if (!scanManager.Acquire(m_ScanSettings)) {
        throw new InvalidOperationException(string.IsNullOrEmpty(m_LastError) ? "The scanner source could not acquire." : m_LastError);
      }
    }

    private static ICAP_XFERMECH XferMechOf(ICImageTransferMode transferMode) {
      switch (transferMode) {
        case ICImageTransferMode.File:
          return ICAP_XFERMECH.TWSX_FILE;
        case ICImageTransferMode.Memory:
          return ICAP_XFERMECH.TWSX_MEMORY;
        default:
          return ICAP_XFERMECH.TWSX_NATIVE;
      }
    }

    private void OnNativeScanFinished(object sender, NativeScanFinishedEventArgs e) {
      using (MemoryStream stream = new MemoryStream()) {
        e.Image.Save(stream, ImageFormat.Png);
        HandPage(stream.ToArray(), string.Empty);
      }
    }

    private void OnFileScanFinished(object sender, FileScanFinishedEventArgs e) {
      m_LastFileName = e.FileName;
      HandPage(File.ReadAllBytes(e.FileName), e.FileName);
    }

    /// <summary>
    /// Offers the page to ScanStarted, then hands it to the manager by the acquire mode.
    /// </summary>
    private void HandPage(byte[] image, string fileName) {
      ScanStartedEventArgs started = new ScanStartedEventArgs(image);
      if (ScanStarted != null) {
        ScanStarted(this, started);
      }
      if (started.Handled) {
        return;
      }
      int position;
      if (m_ImageManager.PageCount == 0 || (m_AcquireMode == ICImageAcquireMode.Single && m_PagesScanned == 0)) {
        m_ImageManager.LoadImage(image);
        position = 0;
      } else if (m_AcquireMode == ICImageAcquireMode.Insert && m_NextPosition < m_ImageManager.PageCount) {
        position = m_NextPosition;
        m_ImageManager.InsertPage(image, position, false);
      } else {
        m_ImageManager.AppendPage(image, false);
        position = m_ImageManager.PageCount - 1;
      }
      m_NextPosition = position + 1;
      m_PagesScanned++;
      if (m_DeviceTransferMode == ICImageTransferMode.Memory) {
        // A Memory transfer ends each page in the manager's save (SaveFinished).
        m_ImageManager.SaveImage();
      }
      if (ScannedImage != null) {
        ScannedImage(this, new ScanEventArgs(fileName, image, position));
      }
    }

    private void OnScanningComplete(object sender, ScanningCompleteEventArgs e) {
      if (e.Exception != null) {
        m_LastError = e.Exception.Message;
      }
      if (ScanFinished != null) {
        ScanFinished(this, new ScanEventArgs(m_LastFileName, null, 0));
      }
    }

    /// <summary>
    /// Level 1 is an error of the engine or the source.
    /// </summary>
    private void OnErrorMessageRaised(object sender, ErrorMessageEventArgs e) {
      if (e.Level == 1) {
        m_LastError = e.Message;
      }
    }

    public void Dispose() {
      if (m_ScanManager != null) {
        m_ScanManager.Dispose();
        m_ScanManager = null;
      }
    }
    #endregion

    #region Event arguments
    /// <summary>
    /// A page handed to the manager: its file (File transfer), picture and position in the image.
    /// </summary>
    public class ScanEventArgs : EventArgs {
      private string m_ScannedFilename;
      private byte[] m_ScannedImage;
      private int m_PagePosition;

      public ScanEventArgs(string scannedFilename, byte[] scannedImage, int pagePosition) {
        m_ScannedFilename = scannedFilename;
        m_ScannedImage = scannedImage;
        m_PagePosition = pagePosition;
      }

      public string ScannedFilename {
        get { return m_ScannedFilename; }
      }

      public byte[] ScannedImage {
        get { return m_ScannedImage; }
      }

      public int PagePosition {
        get { return m_PagePosition; }
      }
    }

    /// <summary>
    /// A page arriving from the source; Handled keeps it from the manager.
    /// </summary>
    public class ScanStartedEventArgs : EventArgs {
      private byte[] m_ScannedImage;
      private bool m_Handled;

      public ScanStartedEventArgs(byte[] scannedImage) {
        m_ScannedImage = scannedImage;
      }

      public byte[] ScannedImage {
        get { return m_ScannedImage; }
      }

      public bool Handled {
        get { return m_Handled; }
        set { m_Handled = value; }
      }
    }
    #endregion
  }
}
