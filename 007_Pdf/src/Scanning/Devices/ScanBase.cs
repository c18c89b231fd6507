/*
 * Disposable scanner-device contract. Most of it is add and remove pairs for four event-handler
 * types and two listener types, where each Remove takes the same handler type as its Add. The rest
 * covers device and source naming, device listing, source selection, release, and one settings
 * object type. Initialize, ApplySettings, SetSettings and GetSettings all use that settings type.
 */
using System;
using System.Collections;

namespace Scanning.Devices
{
  internal interface ScanBase : System.IDisposable
  {
    void AddPageScannedHandler(System.EventHandler<ScanEvents.ErrorEventArgs> p0);

    void RemovePageScannedHandler(System.EventHandler<ScanEvents.ErrorEventArgs> p0);

    void AddImageReadyHandler(System.EventHandler<ImageEvents.ImageEventArgs> p0);

    void RemoveImageReadyHandler(System.EventHandler<ImageEvents.ImageEventArgs> p0);

    void AddScanErrorHandler(System.EventHandler<StatusEvents.StatusEventArgs> p0);

    void RemoveScanErrorHandler(System.EventHandler<StatusEvents.StatusEventArgs> p0);

    void AddScanCompletedHandler(System.EventHandler<ProgressEvents.ProgressEventArgs> p0);

    void RemoveScanCompletedHandler(System.EventHandler<ProgressEvents.ProgressEventArgs> p0);

    void AddProgressHandler(bjm.DeviceListener p0);

    void RemoveProgressHandler(bjm.DeviceListener p0);

    void AddErrorHandler(bjn.CapabilityListener p0);

    void RemoveErrorHandler(bjn.CapabilityListener p0);
    
    string GetDeviceName();

    /// <summary>
    /// Returns a non-generic ArrayList, so callers must cast each element themselves.
    /// </summary>
    System.Collections.ArrayList GetDeviceList();

    Scanning.Settings.DialogBase GetSettings();

    void SetSettings(Scanning.Settings.DialogBase p0);

    bool IsDuplexEnabled { get; }

    void Initialize(Scanning.Settings.DialogBase p0);

    bool ApplySettings(Scanning.Settings.DialogBase p0);

    string GetSourceName();

    /// <summary>
    /// The boolean result tells the caller whether the named source was selected.
    /// </summary>
    bool SelectSource(string p0);

    void Release();
  }
}
