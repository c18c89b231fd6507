/*
 * Wraps one TWAIN data source and moves scanner settings between it and the shared Settings
 * object. Static factories ask the source manager for a default, user-chosen or enumerated source
 * identity and build instances from it. InitSource opens the source and reads each capability into
 * Settings.CurrentValues, and unless forced also copies it into Settings.Values. ApplySettings
 * later writes the differing Values back before EnableImageTransfer or EnableUserInterfaceOnly
 * enables the source. TwainController.State tracks the open and enabled steps, and TwainController
 * must be set before any of these calls. Progress and failures go through Log_Message to the
 * subscribed error handlers.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;

using CyraNia;
using CyraNia.Shared.ImgScan.Twain;
using CyraNia.Utilities.Reflection;
using CyraNia.Utilities;
using Helper = CyraNia.Utilities.Reflection.Helper;

namespace CyraNia.ScanEngine
{
    /// <summary>
    /// This is a high level class that represents a Twain Source.
    /// </summary>
    internal sealed class TwainSource : IDisposable
    {
        #region Class Variables

        /// <summary>
        /// Default constructor for Twain Source object.
        /// </summary>
        /// <param name="logicalIdentity"></param>
        /// <param name="physicalIdentity"></param>
        /// <param name="hookManager">Windows Message Hook</param>
        public TwainSource( Identity logicalIdentity,
                              Identity physicalIdentity,
                              IWindowsMessageHook hookManager)
        {
            // The logical identity is stored as given and is sent as the origin of every source
            // manager and capability call this instance makes. The physical identity is stored
            // through Clone(). OpenEnumeration hands the same Identity object to each of its
            // GETNEXT calls, so each instance built there relies on this Clone() rather than on
            // that shared object.
            this.logicalIdentity = logicalIdentity;
            SetSourceIdentity(physicalIdentity.Clone());
            // The hook manager is kept for its WindowHandle, which EnableImageTransfer and
            // EnableUserInterfaceOnly pass as the parent window when enabling the source.
            // TwainController is not set here. It must be assigned through TwainController or
            // SetManager before InitSource, Enable, OpenSource or the capability calls, because
            // they read its State without a null check.
            SetHookManager(hookManager);

            // subscribe an empty handler so that logging always has a target
            SetErrorHandler((sender, e) => { });
        }

        #endregion

        #region Class Properties
        /// <summary>
        /// Get the current source's identity
        /// </summary>
        /// <returns>TwainIdentity</returns>
        internal Identity GetSourceIdentity()
        {
            // Returns the identity stored by the constructor. Every capability request and source
            // manager call passes it as the destination. Its ProductName is what InitSource
            // compares against the loaded device ID and what LookFor matches against a device
            // name.
            return this.sourceIdentity;
        }

        /// <summary>
        /// Private and called only from the constructor, so the identity a TwainSource talks to
        /// cannot be swapped after construction.
        /// </summary>
        private void SetSourceIdentity(Identity value)
        {
            this.sourceIdentity = value;
        }

        /// <summary>
        /// Gets or sets the scan settings used by the Twain Source for transferring images.
        /// </summary>
        internal ScanSettings CurrentScanSettings
        {
            // Holds the ScanSettings handed to InitSource, Enable or UpdateScanSettings.
            // InitSource() without arguments reuses it, and ApplySettings_PixelType reads the
            // pixel type to send from it. It must therefore be non-null by the time settings are
            // applied; Enable assigns it before opening the source.
            get { return sourceScanSettings; }
            set { sourceScanSettings = value; }
        }

        /// <summary>
        /// When the feeder is enabled and the source can detect paper, returns whether the feeder is loaded.
        /// Returns true in all other cases.
        /// </summary>
        internal bool HasDocumentsLoaded()
        {
            // Only the enabled-feeder path can return false. The flag is read from
            // Settings.CurrentValues, which SetCaps_IsFeederEnabled and
            // ApplySettings_IsFeederEnabled keep in line with the source. It reflects the last
            // value read or set, not a fresh query.
            if (Settings.CurrentValues.TwainCapabilities.IsFeederEnabled.Value == true)
            {
                Log_Message(3, "TwainCAP_FEEDERENABLED is TRUE.  Verifying that the Twain Source can detect paper.");

                // The feeder-loaded query further down runs only when this first query succeeds
                // and reports that the source can detect paper. Get() is used here, not
                // GetCurrent().
                CapabilityRequest capGetPaperDetectable = new CapabilityRequest(CAPABILITIES.CAP_PAPERDETECTABLE, TWTY.TWTY_INT16, logicalIdentity, GetSourceIdentity());
                CapabilityResponse capResult = capGetPaperDetectable.Get();
                if (capResult.ConditionCode == TWCC.Success)
                {
                    bool value = capResult.BooleanValue;
                    Log_Message(3, "IsPaperDetectable: " + value);
                    // When the source reports that it cannot detect paper, control falls through
                    // to the final return and the method answers true, since there is nothing it
                    // can verify.
                    if (value)
                    {
                        Log_Message(3, "Verifying to ensure that the feeder is loaded.");

                        CapabilityRequest capGetFeederLoaded = new CapabilityRequest(CAPABILITIES.CAP_FEEDERLOADED, TWTY.TWTY_INT16, logicalIdentity, GetSourceIdentity());
                        capResult = capGetFeederLoaded.Get();

                        // Only a successful CAP_FEEDERLOADED read decides the result. For example,
                        // a source reporting false here makes the method return false, and Enable
                        // then closes the source and fails when its two earlier checks also
                        // failed.
                        if (capResult.ConditionCode == TWCC.Success)
                        {
                            Log_Message(3, "IsFeederLoaded: " + capResult.BooleanValue);
                            return capResult.BooleanValue;
                        }

                        // A failed feeder-loaded query is logged and then treated like an
                        // undetectable feeder, so the method still returns true.
                        Log_Message(3, "Error Occurred querying for FeederLoaded value.");
                    }
                }
                else
                {
                    Log_Message(3, "Error Occurred querying for PaperDetectable.");
                }
            }

            // Every path that does not reach the feeder-loaded answer ends here: a disabled
            // feeder, paper that cannot be detected, or either query failing. Query errors
            // therefore never block a scan through this check.
            return true;            
        }

        /// <summary>
        /// Determines if the Twain Source senses the medium automatically.
        /// </summary>
        /// <returns></returns>
        internal bool IsAutoSenseMediumEnabled()
        {
            // Uses Get() rather than GetCurrent() and treats any failed query as false. A source
            // that does not answer CAP_AUTOMATICSENSEMEDIUM therefore lets Enable go on to the
            // feeder checks instead of skipping them.
            Log_Message(3, "Looking for CAP_AUTOMATICSENSEMEDIUM");
            CapabilityRequest capAutoSense = new CapabilityRequest(CAPABILITIES.CAP_AUTOMATICSENSEMEDIUM, TWTY.TWTY_INT16, logicalIdentity, GetSourceIdentity());
            CapabilityResponse capResult = capAutoSense.Get();
            if (capResult.ConditionCode == TWCC.Success)
            {
                Log_Message(3, "IsAutoSenseMediumEnabled: " + capResult.BooleanValue);
                return capResult.BooleanValue;
            }
            else
            {
                Log_Message(3, "Error Occurred querying for CAP_AUTOMATICSENSEMEDIUM.");
                return false;
            }
        }

        /// <summary>
        /// Determines whether an enabled feeder can be switched off by the application.
        /// The original value is restored after the test.
        /// </summary>
        /// <returns></returns>
        internal bool CanToggleFeeder()
        {
            Log_Message(3, "Looking for CAP_FEEDERENABLED");
            // Null until the current value is read, and afterwards the value to restore. The
            // method answers false in one case only: the source reports the feeder enabled,
            // accepts setting it to false, and still reports true when read back. Every failure,
            // and the already-disabled case, answers true.
            bool? bOrginal = null;
            CapabilityRequest capFeederEnabled = new CapabilityRequest(CAPABILITIES.CAP_FEEDERENABLED, TWTY.TWTY_INT16, logicalIdentity, GetSourceIdentity());
            // GetCurrent() reads the value in force rather than the supported set. The same
            // request object is reused for the read-back after the set.
            CapabilityResponse capResult = capFeederEnabled.GetCurrent();

            if (capResult.ConditionCode == TWCC.Success)
            {
                bOrginal = capResult.BooleanValue;
                Log_Message(3, "CAP_FEEDERENABLED: " + bOrginal.Value.ToString());
            }
            else
            {
                Log_Message(3, "Error occurred querying for CAP_FEEDERENABLED.  Returning Generic value = true.");
                return true;
            }

            // An already-disabled feeder answers true without any set, so the source's settings
            // are not touched in that case.
            if (!bOrginal.Value)
            {
                Log_Message(3, "CAP_FEEDERENABLED Param = FALSE.");
                return true;
            }

            Log_Message(3, "CAP_FEEDERENABLED Param = TRUE. Are we able to set it to FALSE?");

            // This set changes the source. When it takes effect, the original value is written
            // back below so that the probe leaves the scan configuration as it found it.
            capResult = CapabilityRequest.Set(CAPABILITIES.CAP_FEEDERENABLED, false, logicalIdentity, GetSourceIdentity());

            if (capResult.ConditionCode == TWCC.Success)
            {
                capResult = capFeederEnabled.GetCurrent();
                Log_Message(3, "CAP_FEEDERENABLED after change: " + capResult.BooleanValue.ToString());

                // Only a read-back of false counts as a successful toggle. The restore set that
                // follows writes bOrginal, which is true on this path, and its result is not
                // checked before answering true.
                if (!capResult.BooleanValue)
                {
                    // Restore the original value.
                    capResult = CapabilityRequest.Set(CAPABILITIES.CAP_FEEDERENABLED, bOrginal.Value, logicalIdentity, GetSourceIdentity());
                    Log_Message(3, "CanToggleFeeder: true");
                    return true;
                }
            }
            else
            {
                // A rejected set is also reported as true. Only a source that accepts the set but
                // keeps the feeder enabled reaches the false answer below.
                Log_Message(3, "Could not set CAP_FEEDERENABLED to FALSE.");
                return true;
            }

            // Reached when the set succeeded but the read-back still reported true. Nothing is
            // restored, because the value the source reports is the original one.
            Log_Message(3, "CanToggleFeeder: false");
            return false;
        }

        /// <summary>
        /// Whether or not duplex scanning is enabled on this twain source.
        /// </summary>
        internal bool IsDuplexEnabled()
        {
            // Returns the cached flag without querying the source. SetCaps_IsDuplexEnabled sets it
            // from CAP_DUPLEXENABLED during InitSource, and ApplySettings_IsDuplexEnabled updates
            // it when settings are pushed. It is only as fresh as the later of those two calls.
            return isDuplexEnabled;
        }

        /// <summary>
        /// Sets a Boolean that indicates whether duplex scanning is enabled on this data source.
        /// </summary>
        /// <param name="value"></param>
        private void SetDuplexEnabled(bool value)
        {
            // Private, so the flag changes only through the two duplex methods, which keep it in
            // step with Settings.CurrentValues.TwainCapabilities.IsDuplexEnabled.
            this.isDuplexEnabled = value;
        }

        /// <summary>
        /// Gets or sets the Twain device being controlled by this TwainSource
        /// </summary>
        internal TwainManager TwainController
        {
            // The controller owns the State value that OpenSource, EnableImageTransfer,
            // EnableUserInterfaceOnly, SourceClose, DisableScanSourceUI and the capability calls
            // read and advance. In this class STATE_2 means no source is open, STATE_3 means the
            // source is open and STATE_4 means it is enabled.
            get { return twainController; }
            set { twainController = value; }
        }

        /// <summary>
        /// Gets the boolean whether the source has allocated the memory for success response
        /// </summary>
        /// <returns>the boolean indicating whether source is allocating</returns>
        internal bool GetIsAlloc()
        {
            return isAlloc;
        }

        /// <summary>
        /// Sets a boolean whether the source has allocated memory for its success response
        /// </summary>
        /// <param name="value">whether it has allocated memory or not</param>
        internal void SetIsAlloc(bool value)
        {
            this.isAlloc = value;
        }

        /// <summary>
        /// Gets the hookManager used to get the Window Handle for this thread.
        /// </summary>
        /// <returns>Window Handle for this twain source</returns>
        internal IWindowsMessageHook GetMessageHookManager()
        {
            // Returns the hook whose WindowHandle becomes hParent when the source is enabled. The
            // same handle receives the paint message posted after a successful enable.
            return this.hookManager;
        }

        /// <summary>
        /// Sets the message hook manager used for windows message processing.
        /// </summary>
        /// <param name="value"></param>
        internal void SetHookManager(IWindowsMessageHook value)
        {
            // Replacing the hook affects only later enable calls, which read WindowHandle at the
            // moment they run.
            this.hookManager = value;
        }

        /// <summary>
        /// Adds a delegate to be called when logging errors
        /// </summary>
        public void SetErrorHandler(System.EventHandler<ErrorMessageEventArgs> value)
        {
            // Adds value without a lock. Each pass combines the latest observed delegate with
            // value and publishes the result only if the field still holds that observed delegate.
            // If another thread changed the field meanwhile, CompareExchange returns the newer
            // delegate and the loop combines again. Adding the same handler twice leaves it in the
            // list twice, so it is called twice per message.
            EventHandler<ErrorMessageEventArgs> eventDelegate = this.errorMessageHandler;
            EventHandler<ErrorMessageEventArgs> previous;
            do
            {
                previous = eventDelegate;
                System.EventHandler<ErrorMessageEventArgs> combined = (System.EventHandler<ErrorMessageEventArgs>)System.Delegate.Combine(previous, value);
                // CompareExchange returns the field's value from before the exchange. The loop
                // ends once that value equals previous, which means combined was stored.
                eventDelegate = System.Threading.Interlocked.CompareExchange(ref this.errorMessageHandler, combined, previous);
            } while (eventDelegate != previous);
        }

        /// <summary>
        /// Removes a delegate to be called when logging errors
        /// </summary>
        public void RemoveErrorHandler(System.EventHandler<ErrorMessageEventArgs> value)
        {
            // Mirrors SetErrorHandler but uses Delegate.Remove, which drops the last occurrence of
            // value from the list. A handler that was never added leaves the list as it is, and
            // the loop still ends after one exchange.
            EventHandler<ErrorMessageEventArgs> eventDelegate = this.errorMessageHandler;
            EventHandler<ErrorMessageEventArgs> previous;
            do
            {
                previous = eventDelegate;
                System.EventHandler<ErrorMessageEventArgs> remaining = (System.EventHandler<ErrorMessageEventArgs>)System.Delegate.Remove(previous, value);
                eventDelegate = System.Threading.Interlocked.CompareExchange(ref this.errorMessageHandler, remaining, previous);
            } while (eventDelegate != previous);
        }
        #endregion

        #region Member Functions

        /// <summary>
        /// This method is called by the scan engine.  It simply tells the Twain Source
        /// to apply the pre-configured scan settings to the data source to prepare
        /// for transferring the images.
        /// </summary>
        internal bool InitSource()
        {
            // Passes the stored settings with force false. Besides opening and reading the source,
            // it therefore copies every value read into Settings.Values, and the assignment of
            // CurrentScanSettings inside InitSource stores the object it already holds.
            return InitSource(CurrentScanSettings, false);
        }

        /// <summary>
        /// Identity of the application side of the session, sent with every call to the source
        /// manager.
        /// </summary>
        private Identity logicalIdentity;
        private bool isAlloc;
        /// <summary>
        /// Backing field for CurrentScanSettings.
        /// </summary>
        private ScanSettings sourceScanSettings;
        /// <summary>
        /// Cached duplex flag returned by IsDuplexEnabled and SupportsDuplex.
        /// </summary>
        private bool isDuplexEnabled;
        /// <summary>
        /// Clone of the physical identity passed to the constructor.
        /// </summary>
        private Identity sourceIdentity;
        private IWindowsMessageHook hookManager;
        /// <summary>
        /// Controller whose State tracks the open and enabled steps; it is null until assigned.
        /// </summary>
        private TwainManager twainController;
        /// <summary>
        /// Multicast handler list, written only through Interlocked in SetErrorHandler and
        /// RemoveErrorHandler. The constructor adds an empty handler to it.
        /// </summary>
        private EventHandler<ErrorMessageEventArgs> errorMessageHandler;

        /// <summary>
        /// This method is called by the scan engine.  It opens the data source and
        /// loads the current capability values from it into the central settings.
        /// </summary>
        internal bool InitSource(ScanSettings newScanSettings, bool force)
        {
            // The whole load is skipped when the recorded device ID equals this source's
            // ProductName and that device's settings are already marked loaded. For example, a
            // second call for the same product after a successful load returns true at once, even
            // with force true, and leaves CurrentScanSettings as it was. A source with a different
            // ProductName, or a cleared CurrentDeviceSettingsLoaded, makes the next call load
            // again.
            if (ScanSettings.CurrentDeviceID != GetSourceIdentity().ProductName || ScanSettings.CurrentDeviceSettingsLoaded == false)
            {
                //Set the current scan settings.
                CurrentScanSettings = newScanSettings;

                Log_Message(3, "Initializing Scan Source...");
                // Opens only when the source is below STATE_3; an open or enabled source is read
                // as it is. A failed open is the only false return of this method. Later read
                // failures are logged inside each SetCaps method and do not stop the load.
                if (TwainController.State < TWSTATE.STATE_3 && !OpenSource())
                    return false;

                // A forced load first rebuilds the lists of values the source supports. An
                // unforced load leaves those lists as they are.
                if (force)
                {
                    //Load the supported values from the data source.
                    SetCaps_ImageXferMechs();
                    SetCaps_ImageFileFormats();
                    SetCaps_PaperType();
                    SetCaps_PaperOrientation();
                    SetCaps_PixelType();
                    SetCaps_XResolution();
                    SetCaps_YResolution();
                }

                // Load all values from the Data Source into a Central Capability Set for Comparisons
                SetCaps_Units(!force);
                SetCaps_XferMech(!force);
                SetCaps_ImageFileFormat(!force);
                SetCaps_PixelType(!force);
                SetCaps_PaperType(!force);
                SetCaps_PaperOrientation(!force);
                SetCaps_XResolution(!force);
                SetCaps_YResolution(!force);
                // The feeder reader always gets false.
                // Settings.Values.TwainCapabilities.IsFeederEnabled is therefore never overwritten
                // from the source, not even on an unforced load.
                SetCaps_IsFeederEnabled(false);
                SetCaps_IsAutoBrightEnabled(!force);
                SetCaps_Brightness(!force);
                SetCaps_Contrast(!force);
                SetCaps_IsAutoFeedEnabled(!force);
                SetCaps_IsAutoScanEnabled(!force);
                // Besides updating the central settings, this call first clears and then sets the
                // cached duplex flag.
                SetCaps_IsDuplexEnabled(!force);
                SetCaps_DuplexType(!force);
                SetCaps_IsAutoRotationEnabled(!force);
                SetCaps_IsAutoBorderDetectionEnabled(!force);
                SetCaps_IsAutoDeskewEnabled(!force);
                SetCaps_IsAutoRemoveBlankPages(!force);
                SetCaps_ShowProgressIndicator(!force);
                // Replaces Settings.CurrentValues.TwainICapabilities.AreaRegion with a new object
                // before reading. On an unforced load it also makes Settings.Values share that
                // same object.
                SetCaps_ImageArea(!force);
                SetCaps_ImageXferCount(!force);
                SetCaps_CustomDSData(!force);

                Log_Message(3, "Central Capability Set Initialized.");

                // This is recorded after all readers ran, whatever each of them managed to read. A
                // source whose queries failed is still marked as loaded, and later calls for the
                // same product skip the load.
                ScanSettings.SetCurrentDeviceID(GetSourceIdentity().ProductName);
                ScanSettings.CurrentDeviceSettingsLoaded = true;

                return true;
            }
            else
            {
                Log_Message(3, "Initializing Scan Source skipped. Options are loaded.");
                return true;
            }
        }

        /// <summary>
        /// Queries the Twain Source for the supported transfer mechanisms.
        /// </summary>
        private void SetCaps_ImageXferMechs()
        {
            // Runs only during a forced InitSource. The list is emptied first, so a failed query
            // or a thrown exception leaves no supported mechanisms instead of those of an earlier
            // source.
            try
            {
                Log_Message(3, "SetCaps_ImageXferMechs...");
                Settings.CurrentValues.TwainICapabilities.ICapabilitiesValues.ImageXferMechs = new List<ICAP_XFERMECH>();

                //Get supported ImageXferMechs
                CapabilityResponse capResult;
                capResult = new CapabilityRequest(CAPABILITIES.CAP_XFERMECH, TWTY.TWTY_INT16, logicalIdentity, GetSourceIdentity()).Get();
                if (capResult.ConditionCode == TWCC.Success)
                {
                    List<ICAP_XFERMECH> _ImageXferMechs = new List<ICAP_XFERMECH>();
                    // Items are unboxed as UInt16. An item boxed as any other type throws
                    // InvalidCastException, which the catch logs, and the list set above stays
                    // empty.
                    foreach (UInt16 value in (object[])capResult.EnumeratedArray)
                    {
                        // TWSX_FILE2 is left out of the supported list but still logged. For
                        // example, an answer holding TWSX_FILE, TWSX_MEMFILE and TWSX_FILE2 stores
                        // the first two and logs all three.
                        if (value != (ushort)ICAP_XFERMECH.TWSX_FILE2)
                            _ImageXferMechs.Add((ICAP_XFERMECH)(short)value);
                        Log_Message(3, "Supported twain transfer mechanics... " + ((ICAP_XFERMECH)(short)value).ToString());
                    }
                    Settings.CurrentValues.TwainICapabilities.ICapabilitiesValues.ImageXferMechs = _ImageXferMechs;
                }
                else
                    Log_Message(3, "CapGetRequest() failed in SetCaps_ImageXferMechs = " + capResult.ConditionCode.ToString());
            }
            catch (Exception ex)
            {
                Log_Message(3, "SetCaps_ImageXferMechs failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Queries the Twain Source for the supported image file formats.
        /// </summary>
        private void SetCaps_ImageFileFormats()
        {
            try
            {
                Log_Message(3, "SetCaps_ImageFileFormats...");
                // Emptied first, like the other supported lists, so that a failure leaves an empty
                // list.
                Settings.CurrentValues.TwainICapabilities.ICapabilitiesValues.ImageFileFormats = new List<ICAP_IMAGEFILEFORMAT>();

                //Get supported ImageFileFormats
                CapabilityResponse capResult;
                capResult = new CapabilityRequest(CAPABILITIES.CAP_IMAGEFILEFORMAT, TWTY.TWTY_INT16, logicalIdentity, GetSourceIdentity()).Get();
                if (capResult.ConditionCode == TWCC.Success)
                {
                    List<ICAP_IMAGEFILEFORMAT> _ImageFileFormats = new List<ICAP_IMAGEFILEFORMAT>();
                    // A source that answers with a single value instead of a list still yields one
                    // entry: its NumericValue becomes the only supported format.
                    if (capResult.EnumeratedArray == null ||
                        capResult.EnumeratedArray.Length == 0)
                    {
                        _ImageFileFormats.Add((ICAP_IMAGEFILEFORMAT)(ushort)capResult.NumericValue);
                    }
                    else
                    {
                        // Each format is unboxed as UInt16 and cast straight to the enum, without
                        // the short step used for transfer mechanisms.
                        foreach (UInt16 value in (object[])capResult.EnumeratedArray)
                        {
                            _ImageFileFormats.Add((ICAP_IMAGEFILEFORMAT)value);
                            Log_Message(3, "Supported file format... " + ((ICAP_IMAGEFILEFORMAT)value).ToString());
                        }
                    }
                    Settings.CurrentValues.TwainICapabilities.ICapabilitiesValues.ImageFileFormats = _ImageFileFormats;
                }
                else
                    Log_Message(3, "CapGetRequest() failed in SetCaps_ImageFileFormat = " + capResult.ConditionCode.ToString());
            }
            catch (Exception ex)
            {
                Log_Message(3, "SetCaps_ImageFileFormats failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Queries the Twain Source for the supported paper sizes and updates the central settings.
        /// </summary>
        private void SetCaps_PaperType()
        {
            try
            {
                Log_Message(3, "SetCaps_PaperType...");
                // Runs only during a forced InitSource. The paper size list is emptied first, so a
                // failed query leaves it empty.
                Settings.CurrentValues.TwainICapabilities.ICapabilitiesValues.PaperSizes = new List<ICAP_SUPPORTEDSIZES>();

                //Get supported paper types.
                CapabilityResponse capResult;
                capResult = new CapabilityRequest(CAPABILITIES.CAP_SUPPORTEDSIZES, TWTY.TWTY_INT16, logicalIdentity, GetSourceIdentity()).Get();
                if (capResult.ConditionCode == TWCC.Success)
                {
                    List<ICAP_SUPPORTEDSIZES> _PaperSizes = new List<ICAP_SUPPORTEDSIZES>();
                    // This loop reads EnumeratedArray only and has no single-value case. A null
                    // EnumeratedArray makes the foreach throw; the catch logs it and the list
                    // stays empty.
                    foreach (UInt16 value in (object[])capResult.EnumeratedArray)
                    {
                        _PaperSizes.Add((ICAP_SUPPORTEDSIZES)value);
                        Log_Message(3, "SupportedPaperType Added to Local Cache: " + ((ICAP_SUPPORTEDSIZES)value).ToString());
                    }
                    Settings.CurrentValues.TwainICapabilities.ICapabilitiesValues.PaperSizes = _PaperSizes;
                }
                else
                    Log_Message(3, "CapGetRequest() failed in SetCaps_PaperType = " + capResult.ConditionCode.ToString());
            }
            catch (Exception ex)
            {
                Log_Message(3, "SetCaps_PaperType failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Queries the Twain Source for the supported paper orientations and updates the central settings.
        /// </summary>
        private void SetCaps_PaperOrientation()
        {
            try
            {
                Log_Message(3, "SetCaps_PaperOrientation...");
                // Orientations are rebuilt the same way as paper sizes, starting from an empty
                // list.
                Settings.CurrentValues.TwainICapabilities.ICapabilitiesValues.PaperOrientations = new List<ICAP_ORIENTATION>();

                //Get supported paper orientations.
                CapabilityResponse capResult;
                capResult = new CapabilityRequest(CAPABILITIES.CAP_ORIENTATION, TWTY.TWTY_INT16, logicalIdentity, GetSourceIdentity()).Get();
                if (capResult.ConditionCode == TWCC.Success)
                {
                    List<ICAP_ORIENTATION> _PaperOrientations = new List<ICAP_ORIENTATION>();
                    // Each orientation is unboxed as UInt16 and cast straight to ICAP_ORIENTATION.
                    foreach (UInt16 value in (object[])capResult.EnumeratedArray)
                    {
                        _PaperOrientations.Add((ICAP_ORIENTATION)value);
                        Log_Message(3, "SupportedPaperOrientation Added to Local Cache: " + ((ICAP_ORIENTATION)value).ToString());
                    }
                    Settings.CurrentValues.TwainICapabilities.ICapabilitiesValues.PaperOrientations = _PaperOrientations;
                }
                else
                    Log_Message(3, "CapGetRequest() failed in SetCaps_PaperOrientation = " + capResult.ConditionCode.ToString());
            }
            catch (Exception ex)
            {
                Log_Message(3, "SetCaps_PaperOrientation failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Queries the Twain Source for the supported pixel types.
        /// </summary>
        private void SetCaps_PixelType()
        {
            try
            {
                Log_Message(3, "SetCaps_PixelType...");
                // Pixel types are rebuilt from an empty list, so a failure leaves none listed.
                Settings.CurrentValues.TwainICapabilities.ICapabilitiesValues.PixelTypes = new List<ICAP_PIXELTYPE>();

                //Get supported pixel types.
                CapabilityResponse capResult;
                capResult = new CapabilityRequest(CAPABILITIES.CAP_ICAP_PIXELTYPE, TWTY.TWTY_INT16, logicalIdentity, GetSourceIdentity()).Get();
                if (capResult.ConditionCode == TWCC.Success)
                {
                    List<ICAP_PIXELTYPE> _PixelTypes = new List<ICAP_PIXELTYPE>();
                    foreach (UInt16 value in (object[])capResult.EnumeratedArray)
                    {
                        // The UInt16 is narrowed to short before the enum cast, the same
                        // conversion used for transfer mechanisms.
                        _PixelTypes.Add((ICAP_PIXELTYPE)(short)value);
                        Log_Message(3, "Supported ICAP_PIXELTYPE... " + ((ICAP_PIXELTYPE)(short)value).ToString());
                    }
                    Settings.CurrentValues.TwainICapabilities.ICapabilitiesValues.PixelTypes = _PixelTypes;
                }
                else
                    Log_Message(3, "CapGetRequest() failed in SetCaps_PixelType = " + capResult.ConditionCode.ToString());
            }
            catch (Exception ex)
            {
                Log_Message(3, "SetCaps_PixelType failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Queries the Twain Source for the supported X resolutions.
        /// </summary>
        private void SetCaps_XResolution()
        {
            try
            {
                Log_Message(3, "SetCaps_XResolution...");
                // The resolution list is emptied first and then filled according to the container
                // type in the source's answer.
                Settings.CurrentValues.TwainICapabilities.ICapabilitiesValues.XResolutions = new List<float>();

                //Get supported X Resolutions.
                CapabilityResponse capResult;
                capResult = new CapabilityRequest(CAPABILITIES.CAP_ICAP_XRESOLUTION, TWTY.TWTY_INT16, logicalIdentity, GetSourceIdentity()).Get();

                if (capResult.ConditionCode == TWCC.Success)
                {
                    // Array and enumeration answers keep every value, including its fraction,
                    // through Floating. For example, an enumeration of 100, 200 and 300 stores
                    // those three values.
                    if (capResult.ContainerType == TWON.TWON_ARRAY || capResult.ContainerType == TWON.TWON_ENUMERATION)
                    {
                        foreach (TW_FIX32 value in (object[])capResult.EnumeratedArray)
                        {
                            Settings.CurrentValues.TwainICapabilities.ICapabilitiesValues.XResolutions.Add(value.Floating);
                            Log_Message(3, "SupportedXResolutions Added to Local Cache (ARRAY/ENUM Float Value):" + value.WholeNumber + "." + value.FractionNumber);
                        }
                    }
                    
                    // A range answer adds a single entry, the whole part of ItemOne, so a range
                    // whose ItemOne is 75 yields the list [75]. An answer in any other container
                    // adds nothing and leaves the list empty.
                    if (capResult.ContainerType == TWON.TWON_RANGE)
                    {
                        Settings.CurrentValues.TwainICapabilities.ICapabilitiesValues.XResolutions.Add((float)capResult.ItemOne.WholeNumber);
                        Log_Message(3, "PaperXResolutions Value = " + capResult.ItemOne.WholeNumber.ToString());
                    }
                }
                else
                    Log_Message(3, "CapGetRequest() failed in SetCaps_XResolution = " + capResult.ConditionCode.ToString());
            }
            catch (Exception ex)
            {
                Log_Message(3, "SetCaps_XResolution failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Queries the Twain Source for the supported Y resolutions.
        /// </summary>
        private void SetCaps_YResolution()
        {
            try
            {
                Log_Message(3, "SetCaps_YResolution...");
                // Emptied first and filled by container type, like the X list.
                Settings.CurrentValues.TwainICapabilities.ICapabilitiesValues.YResolutions = new List<float>();

                //Get supported Y Resolutions.
                CapabilityResponse capResult;
                capResult = new CapabilityRequest(CAPABILITIES.CAP_ICAP_YRESOLUTION, TWTY.TWTY_INT16, logicalIdentity, GetSourceIdentity()).Get();

                if (capResult.ConditionCode == TWCC.Success)
                {
                    if (capResult.ContainerType == TWON.TWON_ARRAY || capResult.ContainerType == TWON.TWON_ENUMERATION)
                    {
                        foreach (TW_FIX32 value in (object[])capResult.EnumeratedArray)
                        {
                            // Only the whole part of each value is stored, through
                            // Convert.ToInt32, so an entry of 150.5 is stored as 150.
                            Settings.CurrentValues.TwainICapabilities.ICapabilitiesValues.YResolutions.Add((float)Convert.ToInt32(value.WholeNumber));
                            Log_Message(3, "SupportedYResolution Added to Local Cache: " + Convert.ToInt32(value.WholeNumber).ToString());
                        }
                    }

                    if (capResult.ContainerType == TWON.TWON_RANGE)
                    {
                        // A range answer again adds only the whole part of ItemOne.
                        Settings.CurrentValues.TwainICapabilities.ICapabilitiesValues.YResolutions.Add((float)capResult.ItemOne.WholeNumber);
                        Log_Message(3, "SupportedYResolution Added to Local Cache: " + capResult.ItemOne.WholeNumber.ToString());
                    }
                }
                else
                    Log_Message(3, "CapGetRequest() failed in SetCaps_YResolution = " + capResult.ConditionCode.ToString());
            }
            catch (Exception ex)
            {
                Log_Message(3, "SetCaps_YResolution failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Reads the current unit of measure from the Twain Source.
        /// </summary>
        /// <param name="updateCentralCache"></param>
        private void SetCaps_Units(bool updateCentralCache)
        {
            try
            {
                Log_Message(3, "SetCaps_Units...");

                CapabilityResponse capResult;
                // GetCurrent() asks for the unit in force rather than the supported set. With
                // copying on, the unit is also written to Settings.Values, so ApplySettings_Units
                // then finds no difference.
                capResult = new CapabilityRequest(CAPABILITIES.CAP_UNITS, TWTY.TWTY_INT16, logicalIdentity, GetSourceIdentity()).GetCurrent();
                if (capResult.ConditionCode == TWCC.Success)
                {
                    Log_Message(3, "DataSource Settings Retrieved. Applying to Central Twain Options Object");
                    Settings.CurrentValues.TwainICapabilities.UnitsValue = (ICAP_UNITS)(int)capResult.NumericValue;
                    Log_Message(3, "DataSource Capability Identified: " + Settings.CurrentValues.TwainICapabilities.UnitsValue.ToString());

                    // The copy flag is !force from InitSource: true for a normal load and false
                    // for a forced one.
                    if (updateCentralCache)
                        Settings.Values.TwainICapabilities.UnitsValue = Settings.CurrentValues.TwainICapabilities.UnitsValue;
                }
                else
                    Log_Message(3, "CapGetRequest() failed in SetCaps_Units = " + capResult.ConditionCode.ToString());
            }
            catch (Exception ex)
            {
                Log_Message(3, "SetCaps_Units failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Reads the current mechanism used to transfer image data.
        /// </summary>
        private void SetCaps_XferMech(bool updateCentralCache)
        {
            try
            {
                Log_Message(3, "SetCaps_XferMech...");

                CapabilityResponse capResult;
                // Reads the mechanism in force and stores it as reported. This value can differ
                // from the TWSX_MEMFILE that ApplySettings_ImageXferMech records after sending
                // TWSX_FILE.
                capResult = new CapabilityRequest(CAPABILITIES.CAP_XFERMECH, TWTY.TWTY_INT16, logicalIdentity, GetSourceIdentity()).GetCurrent();
                if (capResult.ConditionCode == TWCC.Success)
                {
                    Settings.CurrentValues.TwainICapabilities.ImageXferMech = (ICAP_XFERMECH)(int)capResult.NumericValue;
                    Log_Message(3, "DataSource Capability Identified: " + Settings.CurrentValues.TwainICapabilities.ImageXferMech.ToString());

                    // With copying on, Settings.Values takes the same mechanism, so
                    // ApplySettings_ImageXferMech later compares them as equal and sends nothing.
                    if (updateCentralCache)
                        Settings.Values.TwainICapabilities.ImageXferMech = Settings.CurrentValues.TwainICapabilities.ImageXferMech;
                }
                else
                    Log_Message(3, "CapGetRequest() failed in SetCaps_XferMech = " + capResult.ConditionCode.ToString());
            }
            catch (Exception ex)
            {
                Log_Message(3, "SetCaps_XferMech failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Reads the current image file format.
        /// </summary>
        private void SetCaps_ImageFileFormat(bool updateCentralCache)
        {
            try
            {
                Log_Message(3, "SetCaps_ImageFileFormat...");

                CapabilityResponse capResult;
                capResult = new CapabilityRequest(CAPABILITIES.CAP_IMAGEFILEFORMAT, TWTY.TWTY_INT16, logicalIdentity, GetSourceIdentity()).GetCurrent();
                if (capResult.ConditionCode == TWCC.Success)
                {
                    // The value goes through UInt16 before the enum cast, the same way
                    // ApplySettings_ImageFileFormat reads its answer back.
                    Settings.CurrentValues.TwainICapabilities.ImageFileFormatValue = (ICAP_IMAGEFILEFORMAT)(UInt16)capResult.NumericValue;
                    Log_Message(3, "DataSource Capability Identified: " + Settings.CurrentValues.TwainICapabilities.ImageFileFormatValue.ToString());

                    if (updateCentralCache)
                        Settings.Values.TwainICapabilities.ImageFileFormatValue = Settings.CurrentValues.TwainICapabilities.ImageFileFormatValue;
                }
                else
                    Log_Message(3, "CapGetRequest() failed in SetCaps_ImageFileFormat = " + capResult.ConditionCode.ToString());
            }
            catch (Exception ex)
            {
                Log_Message(3, "SetCaps_ImageFileFormat failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Reads the current pixel type.
        /// </summary>
        private void SetCaps_PixelType(bool updateCentralCache)
        {
            try
            {
                Log_Message(3, "SetCaps_PixelType...");

                CapabilityResponse capResult;
                capResult = new CapabilityRequest(CAPABILITIES.CAP_ICAP_PIXELTYPE, TWTY.TWTY_INT16, logicalIdentity, GetSourceIdentity()).GetCurrent();
                if (capResult.ConditionCode == TWCC.Success)
                {
                    // The pixel type read here becomes the value that ApplySettings_PixelType
                    // compares against.
                    Settings.CurrentValues.TwainICapabilities.PixelTypeValue = (ICAP_PIXELTYPE)(int)capResult.NumericValue;
                    Log_Message(3, "DataSource Capability Identified: " + Settings.CurrentValues.TwainICapabilities.PixelTypeValue.ToString());

                    if (updateCentralCache)
                        Settings.Values.TwainICapabilities.PixelTypeValue = Settings.CurrentValues.TwainICapabilities.PixelTypeValue;
                }
                else
                    Log_Message(3, "CapGetRequest() failed in SetCaps_PixelType = " + capResult.ConditionCode.ToString());
            }
            catch (Exception ex)
            {
                Log_Message(3, "SetCaps_PixelType failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Reads the current paper size.
        /// </summary>
        private void SetCaps_PaperType(bool updateCentralCache)
        {
            try
            {
                Log_Message(3, "SetCaps_PaperType...");

                CapabilityResponse capResult;
                capResult = new CapabilityRequest(CAPABILITIES.CAP_SUPPORTEDSIZES, TWTY.TWTY_INT16, logicalIdentity, GetSourceIdentity()).GetCurrent();
                if (capResult.ConditionCode == TWCC.Success)
                {
                    // CAP_SUPPORTEDSIZES read with GetCurrent() gives the single paper size in
                    // force, stored as PaperSizeValue.
                    Settings.CurrentValues.TwainICapabilities.PaperSizeValue = (ICAP_SUPPORTEDSIZES)(int)capResult.NumericValue;
                    Log_Message(3, "DataSource Capability Identified: " + Settings.CurrentValues.TwainICapabilities.PaperSizeValue.ToString());

                    if (updateCentralCache)
                        Settings.Values.TwainICapabilities.PaperSizeValue = Settings.CurrentValues.TwainICapabilities.PaperSizeValue;
                }
                else
                    Log_Message(3, "CapGetRequest() failed in SetCaps_PaperType = " + capResult.ConditionCode.ToString());
            }
            catch (Exception ex)
            {
                Log_Message(3, "SetCaps_PaperType failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Reads the current paper orientation.
        /// </summary>
        private void SetCaps_PaperOrientation(bool updateCentralCache)
        {
            try
            {
                Log_Message(3, "SetCaps_PaperOrientation...");

                CapabilityResponse capResult;
                capResult = new CapabilityRequest(CAPABILITIES.CAP_ORIENTATION, TWTY.TWTY_INT16, logicalIdentity, GetSourceIdentity()).GetCurrent();
                if (capResult.ConditionCode == TWCC.Success)
                {
                    // The current orientation is stored and, when copying is on, mirrored into
                    // Settings.Values.
                    Settings.CurrentValues.TwainICapabilities.PaperOrientationValue = (ICAP_ORIENTATION)(int)capResult.NumericValue;
                    Log_Message(3, "DataSource Capability Identified: " + Settings.CurrentValues.TwainICapabilities.PaperOrientationValue.ToString());

                    if (updateCentralCache)
                        Settings.Values.TwainICapabilities.PaperOrientationValue = Settings.CurrentValues.TwainICapabilities.PaperOrientationValue;
                }
                else
                    Log_Message(3, "CapGetRequest() failed in SetCaps_PaperOrientation = " + capResult.ConditionCode.ToString());
            }
            catch (Exception ex)
            {
                Log_Message(3, "SetCaps_PaperOrientation failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Reads the current X resolution.
        /// </summary>
        private void SetCaps_XResolution(bool updateCentralCache)
        {
            try
            {
                Log_Message(3, "SetCaps_XResolution...");

                CapabilityResponse capResult;
                capResult = new CapabilityRequest(CAPABILITIES.CAP_ICAP_XRESOLUTION, TWTY.TWTY_INT16, logicalIdentity, GetSourceIdentity()).GetCurrent();
                if (capResult.ConditionCode == TWCC.Success)
                {
                    // The item type decides which field of the response is read. A FIX32 answer
                    // keeps its fraction through FloatValue, and any other type is taken from
                    // IntegerValue. For example, a FIX32 answer of 300.5 stores 300.5, and an
                    // integer answer of 300 stores 300.
                    if (capResult.ItemType == TWTY.TWTY_FIX32)
                        Settings.CurrentValues.TwainICapabilities.XResolutionValue = capResult.FloatValue;
                    else
                        Settings.CurrentValues.TwainICapabilities.XResolutionValue = (float)capResult.IntegerValue;
 
                    Log_Message(3, "DataSource Capability Identified: " + Settings.CurrentValues.TwainICapabilities.XResolutionValue);

                    if (updateCentralCache)
                        Settings.Values.TwainICapabilities.XResolutionValue = Settings.CurrentValues.TwainICapabilities.XResolutionValue;
                }
                else
                    Log_Message(3, "CapGetRequest() failed in SetCaps_XResolution = " + capResult.ConditionCode.ToString());
            }
            catch (Exception ex)
            {
                Log_Message(3, "SetCaps_XResolution failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Reads the current Y resolution.
        /// </summary>
        private void SetCaps_YResolution(bool updateCentralCache)
        {
            try
            {
                Log_Message(3, "SetCaps_Y...");

                CapabilityResponse capResult;
                capResult = new CapabilityRequest(CAPABILITIES.CAP_ICAP_YRESOLUTION, TWTY.TWTY_INT16, logicalIdentity, GetSourceIdentity()).GetCurrent();
                if (capResult.ConditionCode == TWCC.Success)
                {
                    // Same item type check as the X reader: FloatValue for FIX32, IntegerValue
                    // otherwise.
                    if (capResult.ItemType == TWTY.TWTY_FIX32)
                        Settings.CurrentValues.TwainICapabilities.YResolutionValue = capResult.FloatValue;
                    else
                        Settings.CurrentValues.TwainICapabilities.YResolutionValue = (float)capResult.IntegerValue;

                    Log_Message(3, "DataSource Capability Identified: " + Settings.CurrentValues.TwainICapabilities.YResolutionValue);

                    if (updateCentralCache)
                        Settings.Values.TwainICapabilities.YResolutionValue = Settings.CurrentValues.TwainICapabilities.YResolutionValue;
                }
                else
                    Log_Message(3, "CapGetRequest() failed in SetCaps_YResolution = " + capResult.ConditionCode.ToString());
            }
            catch (Exception ex)
            {
                Log_Message(3, "SetCaps_YResolution failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Reads the feeder enabled Capability from the Twain Source.
        /// </summary>
        private void SetCaps_IsFeederEnabled(bool updateCentralCache)
        {
            try
            {
                Log_Message(3, "SetCaps_IsFeederEnabled...");

                CapabilityResponse capResult;
                capResult = new CapabilityRequest(CAPABILITIES.CAP_FEEDERENABLED, TWTY.TWTY_INT16, logicalIdentity, GetSourceIdentity()).GetCurrent();
                if (capResult.ConditionCode == TWCC.Success)
                {
                    Log_Message(3, "DataSource Settings Retrieved. Applying to Central Twain Options Object");
                    // Stored in Settings.CurrentValues only, because InitSource always passes
                    // false for this capability. HasDocumentsLoaded decides from this value
                    // whether to query the feeder.
                    Settings.CurrentValues.TwainCapabilities.IsFeederEnabled = capResult.BooleanValue;
                    Log_Message(3, "DataSource Capability Identified: " + Settings.CurrentValues.TwainCapabilities.IsFeederEnabled);

                    if (updateCentralCache)
                        Settings.Values.TwainCapabilities.IsFeederEnabled = Settings.CurrentValues.TwainCapabilities.IsFeederEnabled;
                }
                else
                    Log_Message(3, "CapGetRequest() failed in SetCaps_FeederEnabled = " + capResult.ConditionCode.ToString());
            }
            catch (Exception ex)
            {
                Log_Message(3, "SetCaps_IsFeederEnabled failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Reads the AutoFeed Capability from the Twain Source.
        /// </summary>
        private void SetCaps_IsAutoFeedEnabled(bool updateCentralCache)
        {
            try
            {
                Log_Message(3, "SetCaps_IsAutoFeedEnabled...");

                CapabilityResponse capResult;
                capResult = new CapabilityRequest(CAPABILITIES.CAP_AUTOFEED, TWTY.TWTY_INT16, logicalIdentity, GetSourceIdentity()).GetCurrent();
                if (capResult.ConditionCode == TWCC.Success)
                {
                    Log_Message(3, "DataSource Settings Retrieved. Applying to Central Twain Options Object");
                    // Auto feed follows the common pattern: BooleanValue is stored, then copied to
                    // Settings.Values only on an unforced load.
                    Settings.CurrentValues.TwainCapabilities.IsAutoFeedEnabled = capResult.BooleanValue;
                    Log_Message(3, "DataSource Capability Identified: " + Settings.CurrentValues.TwainCapabilities.IsAutoFeedEnabled);

                    if (updateCentralCache)
                        Settings.Values.TwainCapabilities.IsAutoFeedEnabled = Settings.CurrentValues.TwainCapabilities.IsAutoFeedEnabled;
                }
                else
                    Log_Message(3, "CapGetRequest() failed in SetCaps_IsAutoFeedEnabled = " + capResult.ConditionCode.ToString());
            }
            catch (Exception ex)
            {
                Log_Message(3, "SetCaps_IsAutoFeedEnabled failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Reads the AutoScan Capability from the Twain Source.
        /// </summary>
        private void SetCaps_IsAutoScanEnabled(bool updateCentralCache)
        {
            try
            {
                Log_Message(3, "SetCaps_IsAutoScanEnabled...");

                CapabilityResponse capResult;
                capResult = new CapabilityRequest(CAPABILITIES.CAP_AUTOSCAN, TWTY.TWTY_INT16, logicalIdentity, GetSourceIdentity()).GetCurrent();
                if (capResult.ConditionCode == TWCC.Success)
                {
                    Log_Message(3, "DataSource Settings Retrieved. Applying to Central Twain Options Object");
                    // Auto scan is stored from BooleanValue in the same way.
                    Settings.CurrentValues.TwainCapabilities.IsAutoScanEnabled = capResult.BooleanValue;
                    Log_Message(3, "DataSource Capability Identified: " + Settings.CurrentValues.TwainCapabilities.IsAutoScanEnabled);

                    if (updateCentralCache)
                        Settings.Values.TwainCapabilities.IsAutoScanEnabled = Settings.CurrentValues.TwainCapabilities.IsAutoScanEnabled;
                }
                else
                    Log_Message(3, "CapGetRequest() failed in SetCaps_IsAutoScanEnabled = " + capResult.ConditionCode.ToString());
            }
            catch (Exception ex)
            {
                Log_Message(3, "SetCaps_IsAutoScanEnabled failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Reads the Duplex Enabled Capability from the Twain Source.
        /// </summary>
        private void SetCaps_IsDuplexEnabled(bool updateCentralCache)
        {
            try
            {
                // Cleared before the query, so a failed read or an exception leaves duplex
                // reported as off instead of keeping a value from an earlier source.
                SetDuplexEnabled(false);
                Log_Message(3, "SetCaps_IsDuplexEnabled...");

                CapabilityResponse capResult;
                capResult = new CapabilityRequest(CAPABILITIES.CAP_DUPLEXENABLED, TWTY.TWTY_INT16, logicalIdentity, GetSourceIdentity()).GetCurrent();
                if (capResult.ConditionCode == TWCC.Success)
                {
                    Log_Message(3, "DataSource Settings Retrieved. Applying to Central Twain Options Object");
                    Settings.CurrentValues.TwainCapabilities.IsDuplexEnabled = capResult.BooleanValue;
                    // The cached flag follows the value just read, keeping IsDuplexEnabled in step
                    // with the central setting.
                    SetDuplexEnabled(capResult.BooleanValue);
                    Log_Message(3, "DataSource Capability Identified: " + Settings.CurrentValues.TwainCapabilities.IsDuplexEnabled);

                    if (updateCentralCache)
                        Settings.Values.TwainCapabilities.IsDuplexEnabled = Settings.CurrentValues.TwainCapabilities.IsDuplexEnabled;
                }
                else
                    Log_Message(3, "CapGetRequest() failed in SetCaps_IsDuplexEnabled = " + capResult.ConditionCode.ToString());
            }
            catch (Exception ex)
            {
                Log_Message(3, "SetCaps_IsDuplexEnabled failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Reads the Duplex type Capability from the Twain Source.
        /// </summary>
        private void SetCaps_DuplexType(bool updateCentralCache)
        {
            try
            {
                Log_Message(3, "SetCaps_DuplexType...");

                CapabilityResponse capResult;
                capResult = new CapabilityRequest(CAPABILITIES.CAP_DUPLEX, TWTY.TWTY_INT16, logicalIdentity, GetSourceIdentity()).GetCurrent();
                if (capResult.ConditionCode == TWCC.Success)
                {
                    Log_Message(3, "DataSource Settings Retrieved. Applying to Central Twain Options Object");
                    // The duplex type is read as a number and cast to CAP_DUPLEX. ApplySettings
                    // has no step that sends it back.
                    Settings.CurrentValues.TwainCapabilities.DuplexTypeValue = (CAP_DUPLEX)(int)capResult.NumericValue;
                    Log_Message(3, "DataSource Capability Identified: " + Settings.CurrentValues.TwainCapabilities.DuplexTypeValue.ToString());

                    if (updateCentralCache)
                        Settings.Values.TwainCapabilities.DuplexTypeValue = Settings.CurrentValues.TwainCapabilities.DuplexTypeValue;
                }
                else
                    Log_Message(3, "CapGetRequest() failed in SetCaps_DuplexType = " + capResult.ConditionCode.ToString());
            }
            catch (Exception ex)
            {
                Log_Message(3, "SetCaps_DuplexType failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Reads the automatic rotation Capability from the Twain Source.
        /// </summary>
        private void SetCaps_IsAutoRotationEnabled(bool updateCentralCache)
        {
            try
            {
                Log_Message(3, "SetCaps_IsAutoRotationEnabled...");

                CapabilityResponse capResult;
                capResult = new CapabilityRequest(CAPABILITIES.CAP_AUTOMATICROTATE, TWTY.TWTY_INT16, logicalIdentity, GetSourceIdentity()).GetCurrent();
                if (capResult.ConditionCode == TWCC.Success)
                {
                    Log_Message(3, "DataSource Settings Retrieved. Applying to Central Twain Options Object");
                    // Automatic rotation, like the other Boolean flags read here, is taken from
                    // BooleanValue and copied to Settings.Values only on an unforced load.
                    Settings.CurrentValues.TwainCapabilities.IsAutoRotationEnabled = capResult.BooleanValue;
                    Log_Message(3, "DataSource Capability Identified: " + Settings.CurrentValues.TwainCapabilities.IsAutoRotationEnabled);

                    if (updateCentralCache)
                        Settings.Values.TwainCapabilities.IsAutoRotationEnabled = Settings.CurrentValues.TwainCapabilities.IsAutoRotationEnabled;
                }
                else
                    Log_Message(3, "CapGetRequest() failed in SetCaps_IsAutoRotationEnabled = " + capResult.ConditionCode.ToString());
            }
            catch (Exception ex)
            {
                Log_Message(3, "SetCaps_IsAutoRotationEnabled failed: " + ex.Message);
            }
        }
       
        /// <summary>
        /// Reads the automatic border detection Capability from the Twain Source.
        /// </summary>
        private void SetCaps_IsAutoBorderDetectionEnabled(bool updateCentralCache)
        {
            try
            {
                Log_Message(3, "SetCaps_IsAutoBorderDetectionEnabled...");

                CapabilityResponse capResult;
                capResult = new CapabilityRequest(CAPABILITIES.CAP_AUTOMATICBORDERDETECTION, TWTY.TWTY_INT16, logicalIdentity, GetSourceIdentity()).GetCurrent();
                if (capResult.ConditionCode == TWCC.Success)
                {
                    Log_Message(3, "DataSource Settings Retrieved. Applying to Central Twain Options Object");
                    // Border detection is stored from BooleanValue under TwainCapabilities.
                    Settings.CurrentValues.TwainCapabilities.IsAutoBorderDetectionEnabled = capResult.BooleanValue;
                    Log_Message(3, "DataSource Capability Identified: " + Settings.CurrentValues.TwainCapabilities.IsAutoBorderDetectionEnabled);

                    if (updateCentralCache)
                        Settings.Values.TwainCapabilities.IsAutoBorderDetectionEnabled = Settings.CurrentValues.TwainCapabilities.IsAutoBorderDetectionEnabled;
                }
                else
                    Log_Message(3, "CapGetRequest() failed in SetCaps_IsAutoBorderDetectionEnabled = " + capResult.ConditionCode.ToString());
            }
            catch (Exception ex)
            {
                Log_Message(3, "SetCaps_IsAutoBorderDetectionEnabled failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Reads the automatic deskew Capability from the Twain Source.
        /// </summary>
        private void SetCaps_IsAutoDeskewEnabled(bool updateCentralCache)
        {
            try
            {
                Log_Message(3, "SetCaps_IsAutoDeskewEnabled...");

                CapabilityResponse capResult;
                capResult = new CapabilityRequest(CAPABILITIES.CAP_AUTOMATICDESKEW, TWTY.TWTY_INT16, logicalIdentity, GetSourceIdentity()).GetCurrent();
                if (capResult.ConditionCode == TWCC.Success)
                {
                    Log_Message(3, "DataSource Settings Retrieved. Applying to Central Twain Options Object");
                    // Deskew is stored from BooleanValue under TwainCapabilities.
                    Settings.CurrentValues.TwainCapabilities.IsAutoDeskewEnabled = capResult.BooleanValue;
                    Log_Message(3, "DataSource Capability Identified: " + Settings.CurrentValues.TwainCapabilities.IsAutoDeskewEnabled);

                    if (updateCentralCache)
                        Settings.Values.TwainCapabilities.IsAutoDeskewEnabled = Settings.CurrentValues.TwainCapabilities.IsAutoDeskewEnabled;
                }
                else
                    Log_Message(3, "CapGetRequest() failed in SetCaps_IsAutoDeskewEnabled = " + capResult.ConditionCode.ToString());
            }
            catch (Exception ex)
            {
                Log_Message(3, "SetCaps_IsAutoDeskewEnabled failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Reads the blank page discard Capability from the Twain Source.
        /// </summary>
        private void SetCaps_IsAutoRemoveBlankPages(bool updateCentralCache)
        {
            try
            {
                Log_Message(3, "SetCaps_IsAutoRemoveBlankPages...");

                CapabilityResponse capResult;
                capResult = new CapabilityRequest(CAPABILITIES.CAP_AUTODISCARDBLANKPAGES, TWTY.TWTY_INT16, logicalIdentity, GetSourceIdentity()).GetCurrent();
                if (capResult.ConditionCode == TWCC.Success)
                {
                    Log_Message(3, "DataSource Settings Retrieved. Applying to Central Twain Options Object");
                    // This value is kept as an ICAP_AUTODISCARDBLANKPAGES enum in
                    // TwainICapabilities rather than as a Boolean, so
                    // ApplySettings_IsAutoRemoveBlankPages sends it back as a number.
                    Settings.CurrentValues.TwainICapabilities.IsAutoRemoveBlankPagesEnabled = (ICAP_AUTODISCARDBLANKPAGES)(int)capResult.NumericValue;
                    Log_Message(3, "DataSource Capability Identified: " + Settings.CurrentValues.TwainICapabilities.IsAutoRemoveBlankPagesEnabled.ToString());

                    if (updateCentralCache)
                        Settings.Values.TwainICapabilities.IsAutoRemoveBlankPagesEnabled = Settings.CurrentValues.TwainICapabilities.IsAutoRemoveBlankPagesEnabled;
                }
                else
                    Log_Message(3, "CapGetRequest() failed in SetCaps_IsAutoRemoveBlankPages = " + capResult.ConditionCode.ToString());
            }
            catch (Exception ex)
            {
                Log_Message(3, "SetCaps_IsAutoRemoveBlankPages failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Reads the automatic brightness Capability from the Twain Source.
        /// </summary>
        private void SetCaps_IsAutoBrightEnabled(bool updateCentralCache)
        {
            try
            {
                Log_Message(3, "SetCaps_IsAutoBrightEnabled...");

                CapabilityResponse capResult;
                capResult = new CapabilityRequest(CAPABILITIES.CAP_AUTOBRIGHT, TWTY.TWTY_INT16, logicalIdentity, GetSourceIdentity()).GetCurrent();
                if (capResult.ConditionCode == TWCC.Success)
                {
                    Log_Message(3, "DataSource Settings Retrieved. Applying to Central Twain Options Object");
                    // Auto brightness is stored under TwainICapabilities, unlike the Boolean flags
                    // kept under TwainCapabilities.
                    Settings.CurrentValues.TwainICapabilities.IsAutoBrightEnabled = capResult.BooleanValue;
                    Log_Message(3, "DataSource Capability Identified: " + Settings.CurrentValues.TwainICapabilities.IsAutoBrightEnabled);

                    if (updateCentralCache)
                        Settings.Values.TwainICapabilities.IsAutoBrightEnabled = Settings.CurrentValues.TwainICapabilities.IsAutoBrightEnabled;
                }
                else
                    Log_Message(3, "CapGetRequest() failed in SetCaps_IsAutoBrightEnabled = " + capResult.ConditionCode.ToString());
            }
            catch (Exception ex)
            {
                Log_Message(3, "SetCaps_IsAutoBrightEnabled failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Reads the Brightness from the Twain Source.
        /// </summary>
        private void SetCaps_Brightness(bool updateCentralCache)
        {
            try
            {
                Log_Message(3, "SetCaps_Brightness...");

                CapabilityResponse capResult;
                capResult = new CapabilityRequest(CAPABILITIES.CAP_BRIGHTNESS, TWTY.TWTY_INT16, logicalIdentity, GetSourceIdentity()).GetCurrent();
                if (capResult.ConditionCode == TWCC.Success)
                {
                    Log_Message(3, "DataSource Settings Retrieved. Applying to Central Twain Options Object");
                    // Brightness is stored from IntegerValue, and ApplySettings_Brightness
                    // compares the desired value against this stored number.
                    Settings.CurrentValues.TwainICapabilities.BrightnessValue = capResult.IntegerValue;
                    Log_Message(3, "DataSource Capability Identified: " + Settings.CurrentValues.TwainICapabilities.BrightnessValue);

                    if (updateCentralCache)
                        Settings.Values.TwainICapabilities.BrightnessValue = Settings.CurrentValues.TwainICapabilities.BrightnessValue;
                }
                else
                    Log_Message(3, "CapGetRequest() failed in SetCaps_Brightness = " + capResult.ConditionCode.ToString());
            }
            catch (Exception ex)
            {
                Log_Message(3, "SetCaps_Brightness failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Reads the Contrast from the Twain Source.
        /// </summary>
        private void SetCaps_Contrast(bool updateCentralCache)
        {
            try
            {
                Log_Message(3, "SetCaps_Contrast...");

                CapabilityResponse capResult;
                capResult = new CapabilityRequest(CAPABILITIES.CAP_CONTRAST, TWTY.TWTY_INT16, logicalIdentity, GetSourceIdentity()).GetCurrent();
                if (capResult.ConditionCode == TWCC.Success)
                {
                    Log_Message(3, "DataSource Settings Retrieved. Applying to Central Twain Options Object");
                    // Contrast is stored from IntegerValue and becomes the comparison base for
                    // ApplySettings_Contrast.
                    Settings.CurrentValues.TwainICapabilities.ContrastValue = capResult.IntegerValue;
                    Log_Message(3, "DataSource Capability Identified: " + Settings.CurrentValues.TwainICapabilities.ContrastValue);

                    if (updateCentralCache)
                        Settings.Values.TwainICapabilities.ContrastValue = Settings.CurrentValues.TwainICapabilities.ContrastValue;
                }
                else
                    Log_Message(3, "CapGetRequest() failed in SetCaps_Contrast = " + capResult.ConditionCode.ToString());
            }
            catch (Exception ex)
            {
                Log_Message(3, "SetCaps_Contrast failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Reads the ProgressIndicator Capability from the Twain Source.
        /// </summary>
        private void SetCaps_ShowProgressIndicator(bool updateCentralCache)
        {
            try
            {
                Log_Message(3, "SetCaps_ShowProgressIndicator...");

                CapabilityResponse capResult;
                capResult = new CapabilityRequest(CAPABILITIES.CAP_INDICATORS, TWTY.TWTY_INT16, logicalIdentity, GetSourceIdentity()).GetCurrent();
                if (capResult.ConditionCode == TWCC.Success)
                {
                    Log_Message(3, "DataSource Settings Retrieved. Applying to Central Twain Options Object");
                    // The progress indicator setting is stored from BooleanValue and compared by
                    // ApplySettings_ShowProgressIndicator.
                    Settings.CurrentValues.TwainCapabilities.ShowProgressIndicator = capResult.BooleanValue;
                    Log_Message(3, "DataSource Capability Identified: " + Settings.CurrentValues.TwainCapabilities.ShowProgressIndicator);

                    if (updateCentralCache)
                        Settings.Values.TwainCapabilities.ShowProgressIndicator = Settings.CurrentValues.TwainCapabilities.ShowProgressIndicator;
                }
                else
                    Log_Message(3, "CapGetRequest() failed in SetCaps_ShowProgressIndicator = " + capResult.ConditionCode.ToString());
            }
            catch (Exception ex)
            {
                Log_Message(3, "SetCaps_ShowProgressIndicator failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Reads the Area Region (aka Signal Crop Region).
        /// </summary>
        private void SetCaps_ImageArea(bool updateCentralCache)
        {
            try
            {
                // A fresh AreaSettings replaces the previous one before any query. A failure in
                // either query below therefore leaves the new object with its default fields
                // rather than the old region.
                Settings.CurrentValues.TwainICapabilities.AreaRegion = new AreaSettings();

                Log_Message(3, "SetCaps_Units...");

                CapabilityResponse capResult;
                // CAP_UNITS is read again so that the region records its unit alongside its edges.
                capResult = new CapabilityRequest(CAPABILITIES.CAP_UNITS, TWTY.TWTY_INT16, logicalIdentity, GetSourceIdentity()).GetCurrent();
                if (capResult.ConditionCode == TWCC.Success)
                {
                    Log_Message(3, "DataSource Settings Retrieved. Applying to Central Twain Options Object");
                    Settings.CurrentValues.TwainICapabilities.AreaRegion.Units = (ICAP_UNITS)(int)capResult.NumericValue;
                    Log_Message(3, "DataSource Capability Identified: " + Settings.CurrentValues.TwainICapabilities.AreaRegion.Units.ToString());

                    // The frame is sent zeroed, and its fields are read back after the get call
                    // succeeds.
                    ImageArea image = new ImageArea
                    {
                        Frame = new TW_FRAME
                        {
                            Left = new TW_FIX32(0f),
                            Top = new TW_FIX32(0f),
                            Right = new TW_FIX32(0f),
                            Bottom = new TW_FIX32(0f)
                        }
                    };

                    // Asks for the image layout through the source manager, with this source as
                    // the destination.
                    if (DsmPassThrough.Call(Twain.UseTwain32Manager, logicalIdentity, GetSourceIdentity(), DG.IMAGE, DAT.IMAGELAYOUT, MSG.GET, image) == TWRC.Success)
                    {
                        // Only the whole part of each edge is kept. For example, a frame with
                        // right edge 8.5 and bottom edge 11 is stored as right 8 and bottom 11.
                        Settings.CurrentValues.TwainICapabilities.AreaRegion.Bottom = (float)image.Frame.Bottom.WholeNumber;
                        Settings.CurrentValues.TwainICapabilities.AreaRegion.Left = (float)image.Frame.Left.WholeNumber;
                        Settings.CurrentValues.TwainICapabilities.AreaRegion.Right = (float)image.Frame.Right.WholeNumber;
                        Settings.CurrentValues.TwainICapabilities.AreaRegion.Top = (float)image.Frame.Top.WholeNumber;
                        Log_Message(3, "Got TW_IMAGELAYOUT: (" + Settings.CurrentValues.TwainICapabilities.AreaRegion.Left.ToString() + "," + Settings.CurrentValues.TwainICapabilities.AreaRegion.Top.ToString() + "," + Settings.CurrentValues.TwainICapabilities.AreaRegion.Right.ToString() + "," + Settings.CurrentValues.TwainICapabilities.AreaRegion.Bottom.ToString() + ")");

                        if (updateCentralCache)
                            Settings.Values.TwainICapabilities.AreaRegion = Settings.CurrentValues.TwainICapabilities.AreaRegion;
                    }
                    else
                    {
                        // A failed layout call is followed by a status query to the source, whose
                        // condition code is only logged.
                        TWCC cc = TwainManager.ReturnStatusFromDS(logicalIdentity, GetSourceIdentity());
                        Log_Message(3, "TW_IMAGELAYOUT not returned: " + cc.ToString());
                    }
                }
                else
                    Log_Message(3, "TW_IMAGELAYOUT not returned: " + capResult.ConditionCode.ToString());
            }
            catch (Exception ex)
            {
                Log_Message(3, "SetCaps_ImageArea failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Reads the image transfer count.
        /// </summary>
        private void SetCaps_ImageXferCount(bool updateCentralCache)
        {
            try
            {
                Log_Message(3, "SetCaps_ImageXferCount...");

                CapabilityResponse capResult;
                // The transfer count in force is stored from IntegerValue.
                // ApplySettings_ImageXferCount treats a desired count of -1 as nothing to apply.
                capResult = new CapabilityRequest(CAPABILITIES.CAP_XFERCOUNT, TWTY.TWTY_INT16, logicalIdentity, GetSourceIdentity()).GetCurrent();
                if (capResult.ConditionCode == TWCC.Success)
                {
                    Log_Message(3, "DataSource Settings Retrieved. Applying to Central Twain Options Object");
                    Settings.CurrentValues.TwainCapabilities.ImageXferCount = capResult.IntegerValue;
                    Log_Message(3, "DataSource Capability Identified: " + Settings.CurrentValues.TwainCapabilities.ImageXferCount);

                    if (updateCentralCache)
                        Settings.Values.TwainCapabilities.ImageXferCount = Settings.CurrentValues.TwainCapabilities.ImageXferCount;
                }
                else
                    Log_Message(3, "CapGetRequest() failed in SetCaps_ImageXferCount = " + capResult.ConditionCode.ToString());
            }
            catch (Exception ex)
            {
                Log_Message(3, "SetCaps_ImageXferCount failed: " + ex.Message);
            }
        }


        /// <summary>
        /// Reads the custom data source data Capability.
        /// </summary>
        private void SetCaps_CustomDSData(bool updateCentralCache)
        {
            try
            {
                Log_Message(3, "SetCaps_CustomDSData...");

                CapabilityResponse capResult;
                capResult = new CapabilityRequest(CAPABILITIES.CAP_CUSTOMDSDATA, TWTY.TWTY_INT16, logicalIdentity, GetSourceIdentity()).GetCurrent();
                if (capResult.ConditionCode == TWCC.Success)
                {
                    Log_Message(3, "DataSource Settings Retrieved. Applying to Central Twain Options Object");
                    // Custom source data support is stored as a Boolean from BooleanValue.
                    Settings.CurrentValues.TwainCapabilities.CustomDSData = capResult.BooleanValue;
                    Log_Message(3, "DataSource Capability Identified: " + Settings.CurrentValues.TwainCapabilities.CustomDSData);

                    if (updateCentralCache)
                        Settings.Values.TwainCapabilities.CustomDSData = Settings.CurrentValues.TwainCapabilities.CustomDSData;
                }
                else
                    Log_Message(3, "CapGetRequest() failed in SetCaps_CustomDSData = " + capResult.ConditionCode.ToString());
            }
            catch (Exception ex)
            {
                Log_Message(3, "SetCaps_CustomDSData failed: " + ex.Message);
            }
        }

        /// <summary>
        /// This method applies the required settings to the scanner.  This must be done
        /// before attemting to transfer images.
        /// </summary>
        private void ApplySettings()
        {
            // Each step catches and logs its own exceptions, so a failing capability never stops
            // the steps after it, and ApplySettings reports nothing to its caller. The order is
            // fixed: units are set before paper size, resolution and image area, and the final
            // image area step sets CAP_UNITS again from its own AreaRegion.Units.
            Log_Message(3, "Applying settings to the data source...");

            ApplySettings_ShowProgressIndicator();
            ApplySettings_ImageXferMech();
            ApplySettings_ImageXferCount();
            ApplySettings_IsFeederEnabled();
            ApplySettings_ImageFileFormat();
            ApplySettings_PixelType();
            ApplySettings_Units();
            ApplySettings_IsAutoBrightEnabled();
            ApplySettings_Brightness();
            ApplySettings_Contrast();
            ApplySettings_PaperSize();
            ApplySettings_PaperOrientation();
            ApplySettings_Resolution();
            ApplySettings_IsAutoFeedEnabled();
            ApplySettings_IsAutoScanEnabled();
            ApplySettings_IsDuplexEnabled();
            ApplySettings_IsAutoRotationEnabled();
            ApplySettings_IsAutoBorderDetectionEnabled();
            ApplySettings_IsAutoDeskewEnabled();
            ApplySettings_IsAutoRemoveBlankPages();
            ApplySettings_ImageArea();

            Log_Message(3, "Settings applied to the data source.");
        }

        /// <summary>
        /// Each ApplySettings step follows one pattern. It compares the value in Settings.Values
        /// with the one in Settings.CurrentValues, sends a set only when they differ, and on
        /// success stores the source's answer in Settings.CurrentValues. A failed set leaves
        /// Settings.CurrentValues as it was, so the same difference is sent again on the next
        /// ApplySettings.
        /// </summary>
        private void ApplySettings_ShowProgressIndicator()
        {
            try
            {
                Log_Message(3, "ApplySettings_ShowProgressIndicator...");
                // A desired value that is null means leave the source alone. The comparison is
                // between nullable Booleans, so a desired true against a current null still counts
                // as different and is sent.
                if (Settings.Values.TwainCapabilities.ShowProgressIndicator.HasValue &&
                    Settings.Values.TwainCapabilities.ShowProgressIndicator != Settings.CurrentValues.TwainCapabilities.ShowProgressIndicator)
                {
                    Log_Message(3, "Applying value: " + Settings.Values.TwainCapabilities.ShowProgressIndicator.ToString());
                    CapabilityResponse capResult = CapabilityRequest.Set(CAPABILITIES.CAP_INDICATORS, Settings.Values.TwainCapabilities.ShowProgressIndicator.Value, logicalIdentity, GetSourceIdentity());
                    if (capResult.ConditionCode == TWCC.Success)
                    {
                        // The stored value is the source's answer, not the requested one, so a
                        // source that ignores the request shows that in Settings.CurrentValues.
                        Settings.CurrentValues.TwainCapabilities.ShowProgressIndicator = capResult.BooleanValue;
                        Log_Message(3, "Successefully set = " + Settings.CurrentValues.TwainCapabilities.ShowProgressIndicator.ToString());
                    }
                    else
                        Log_Message(3, "CapSetRequest() failed in ApplySettings_ShowProgressIndicator: " + capResult.ConditionCode.ToString() + ": " + capResult.ErrorCode.ToString());
                }
                else
                    Log_Message(3, "Value unchanged, nothing to apply.");
            }
            catch (Exception ex)
            {
                Log_Message(3, "ApplySettings_ShowProgressIndicator failed: " + ex.Message);
            }
        }

        private void ApplySettings_ImageFileFormat()
        {
            try
            {
                Log_Message(3, "ApplySettings_ImageFileFormat...");
                // This comparison has no HasValue guard, unlike most of the other steps.
                if (Settings.CurrentValues.TwainICapabilities.ImageFileFormatValue != Settings.Values.TwainICapabilities.ImageFileFormatValue)
                {
                    Log_Message(3, "Applying value: " + Settings.Values.TwainICapabilities.ImageFileFormatValue.ToString());
                    // The enum goes through int to short for the set. The answer is read back
                    // through ushort, as in SetCaps_ImageFileFormat.
                    CapabilityResponse capResult = CapabilityRequest.Set(CAPABILITIES.CAP_IMAGEFILEFORMAT, (short)(int)Settings.Values.TwainICapabilities.ImageFileFormatValue, logicalIdentity, GetSourceIdentity());
                    if (capResult.ConditionCode == TWCC.Success)
                    {
                        Settings.CurrentValues.TwainICapabilities.ImageFileFormatValue = (ICAP_IMAGEFILEFORMAT)(ushort)capResult.NumericValue;
                        Log_Message(3, "Successefully set = " + Settings.CurrentValues.TwainICapabilities.ImageFileFormatValue.ToString());
                    }
                    else
                        Log_Message(3, "CapSetRequest() failed in ApplySettings_ImageFileFormat: " + capResult.ConditionCode.ToString() + ": " + capResult.ErrorCode.ToString());
                }
                else
                    Log_Message(3, "Value unchanged, nothing to apply.");
            }
            catch (Exception ex)
            {
                Log_Message(3, "ApplySettings_ImageFileFormat failed: " + ex.Message);
            }
        }

        private void ApplySettings_ImageXferCount()
        {
            try
            {
                Log_Message(3, "ApplySettings_ImageXferCount...");
                // A desired count of -1 means nothing to apply. For example, a desired 5 against a
                // current -1 sends 5, while a desired -1 is never sent.
                if (Settings.Values.TwainCapabilities.ImageXferCount != -1 &&
                    Settings.Values.TwainCapabilities.ImageXferCount != Settings.CurrentValues.TwainCapabilities.ImageXferCount)
                {
                    Log_Message(3, "Applying value: " + Settings.Values.TwainCapabilities.ImageXferCount.ToString());
                    // The count is narrowed to short for the set, and the stored value comes from
                    // the NumericValue of the answer.
                    CapabilityResponse capResult = CapabilityRequest.Set(CAPABILITIES.CAP_XFERCOUNT, (short)Settings.Values.TwainCapabilities.ImageXferCount, logicalIdentity, GetSourceIdentity());
                    if (capResult.ConditionCode == TWCC.Success)
                    {
                        Settings.CurrentValues.TwainCapabilities.ImageXferCount = (int)capResult.NumericValue;
                        Log_Message(3, "Successefully set = " + Settings.CurrentValues.TwainCapabilities.ImageXferCount.ToString());
                    }
                    else
                        Log_Message(3, "CapSetRequest() failed in ApplySettings_ImageXferCount: " + capResult.ConditionCode.ToString() + ": " + capResult.ErrorCode.ToString());
                }
                else
                    Log_Message(3, "Value unchanged, nothing to apply.");
            }
            catch (Exception ex)
            {
                Log_Message(3, "ApplySettings_ImageXferCount failed: " + ex.Message);
            }
        }

        private void ApplySettings_ImageXferMech()
        {
            try
            {
                Log_Message(3, "ApplySettings_ImageXferMech...");
                // The comparison uses the requested mechanism, including TWSX_MEMFILE, not the one
                // actually sent.
                if (Settings.Values.TwainICapabilities.ImageXferMech != Settings.CurrentValues.TwainICapabilities.ImageXferMech)
                {
                    Log_Message(3, "Applying value: " + Settings.Values.TwainICapabilities.ImageXferMech.ToString());

                    // memory-file transfers are requested from the source as file transfers
                    ICAP_XFERMECH desiredXferMech = Settings.Values.TwainICapabilities.ImageXferMech;
                    if (desiredXferMech == ICAP_XFERMECH.TWSX_MEMFILE)
                        desiredXferMech = ICAP_XFERMECH.TWSX_FILE;

                    // For example, a desired TWSX_MEMFILE is sent as TWSX_FILE; every other
                    // mechanism is sent as it is.
                    CapabilityResponse capResult = CapabilityRequest.Set(CAPABILITIES.CAP_XFERMECH, (short)(int)desiredXferMech, logicalIdentity, GetSourceIdentity());
                    if (capResult.ConditionCode == TWCC.Success)
                    {
                        // On success the requested mechanism is recorded, not the source's answer.
                        // TWSX_MEMFILE therefore stays recorded after TWSX_FILE was sent, and the
                        // next ApplySettings compares equal and sends nothing.
                        Settings.CurrentValues.TwainICapabilities.ImageXferMech = Settings.Values.TwainICapabilities.ImageXferMech;
                        Log_Message(3, "Successefully set = " + Settings.Values.TwainICapabilities.ImageXferMech.ToString());
                    }
                    else
                    {
                        Log_Message(3, "CapSetRequest() failed in ApplySettings_ImageXferMech: " + capResult.ConditionCode.ToString() + ": " + capResult.ErrorCode.ToString());
                        // After a rejected set, the mechanism in force is read and written into
                        // Settings.Values, so the requested mechanism is replaced by the one the
                        // source keeps. Settings.CurrentValues is not touched on this path.
                        capResult = new CapabilityRequest(CAPABILITIES.CAP_XFERMECH, TWTY.TWTY_INT16, logicalIdentity, GetSourceIdentity()).GetCurrent();
                        if (capResult.ConditionCode == TWCC.Success)
                        {
                            Settings.Values.TwainICapabilities.ImageXferMech = (ICAP_XFERMECH)(int)capResult.NumericValue;
                        }
                    }
                }
                else
                    Log_Message(3, "Value unchanged, nothing to apply.");
            }
            catch (Exception ex)
            {
                Log_Message(3, "ApplySettings_ImageXferMech failed: " + ex.Message);
            }
        }

        private void ApplySettings_PixelType()
        {
            try
            {
                Log_Message(3, "ApplySettings_PixelType...");
                // The difference is judged on Settings.Values, but the value sent comes from
                // CurrentScanSettings through DeterminePixelType, which maps anything other than
                // BW, GRAY and RGB to RGB.
                if (Settings.Values.TwainICapabilities.PixelTypeValue != Settings.CurrentValues.TwainICapabilities.PixelTypeValue)
                {
                    ushort desiredPixelValue = (ushort)(int)DeterminePixelType(CurrentScanSettings);
                    Log_Message(3, "Applying value: " + desiredPixelValue.ToString());

                    // Sent as TWTY_UINT16, and the source's answer replaces
                    // Settings.CurrentValues.TwainICapabilities.PixelTypeValue.
                    CapabilityResponse capResult = CapabilityRequest.Set(CAPABILITIES.CAP_ICAP_PIXELTYPE, (int)desiredPixelValue, TWTY.TWTY_UINT16, logicalIdentity, GetSourceIdentity());
                    if (capResult.ConditionCode == TWCC.Success)
                    {
                        Settings.CurrentValues.TwainICapabilities.PixelTypeValue = (ICAP_PIXELTYPE)(int)capResult.NumericValue;
                        Log_Message(3, "Successefully set = " + Settings.CurrentValues.TwainICapabilities.PixelTypeValue.ToString());
                    }
                    else
                        Log_Message(3, "CapSetRequest() failed in ApplySettings_PixelType: " + capResult.ConditionCode.ToString() + ": " + capResult.ErrorCode.ToString());
                }
                else
                    Log_Message(3, "Value unchanged, nothing to apply.");
            }
            catch (Exception ex)
            {
                Log_Message(3, "ApplySettings_PixelType failed: " + ex.Message);
            }
        }

        private void ApplySettings_Units()
        {
            try
            {
                Log_Message(3, "ApplySettings_Units...");
                // Units are compared without a HasValue guard and sent through short as
                // TWTY_UINT16.
                if (Settings.Values.TwainICapabilities.UnitsValue != Settings.CurrentValues.TwainICapabilities.UnitsValue)
                {
                    Log_Message(3, "Applying value: " + Settings.Values.TwainICapabilities.UnitsValue.ToString());
                    CapabilityResponse capResult = CapabilityRequest.Set(CAPABILITIES.CAP_UNITS, (short)Settings.Values.TwainICapabilities.UnitsValue, TWTY.TWTY_UINT16, logicalIdentity, GetSourceIdentity());
                    if (capResult.ConditionCode == TWCC.Success)
                    {
                        Settings.CurrentValues.TwainICapabilities.UnitsValue = (ICAP_UNITS)(int)capResult.NumericValue;
                        Log_Message(3, "Successefully set = " + Settings.CurrentValues.TwainICapabilities.UnitsValue.ToString());
                    }
                    else
                        Log_Message(3, "CapSetRequest() failed in ApplySettings_Units: " + capResult.ConditionCode.ToString() + ": " + capResult.ErrorCode.ToString());
                }
                else
                    Log_Message(3, "Value unchanged, nothing to apply.");
            }
            catch (Exception ex)
            {
                Log_Message(3, "ApplySettings_Units failed: " + ex.Message);
            }
        }

        private void ApplySettings_PaperSize()
        {
            try
            {
                Log_Message(3, "ApplySettings_PaperSize...");
                // A null paper size leaves the source's size alone. Otherwise the size is sent
                // through short as TWTY_UINT16.
                if (Settings.Values.TwainICapabilities.PaperSizeValue.HasValue &&
                    Settings.Values.TwainICapabilities.PaperSizeValue != Settings.CurrentValues.TwainICapabilities.PaperSizeValue)
                {
                    Log_Message(3, "Applying value: " + Settings.Values.TwainICapabilities.PaperSizeValue.ToString());
                    CapabilityResponse capResult = CapabilityRequest.Set(CAPABILITIES.CAP_SUPPORTEDSIZES, (short)Settings.Values.TwainICapabilities.PaperSizeValue.Value, TWTY.TWTY_UINT16, logicalIdentity, GetSourceIdentity());
                    if (capResult.ConditionCode == TWCC.Success)
                    {
                        Settings.CurrentValues.TwainICapabilities.PaperSizeValue = (ICAP_SUPPORTEDSIZES)(int)capResult.NumericValue;
                        Log_Message(3, "Successefully set = " + Settings.CurrentValues.TwainICapabilities.PaperSizeValue.ToString());
                    }
                    else
                        Log_Message(3, "CapSetRequest() failed in ApplySettings_PaperSize: " + capResult.ConditionCode.ToString() + ": " + capResult.ErrorCode.ToString());
                }
                else
                    Log_Message(3, "Value unchanged, nothing to apply.");
            }
            catch (Exception ex)
            {
                Log_Message(3, "ApplySettings_PaperSize failed: " + ex.Message);
            }
        }

        private void ApplySettings_PaperOrientation()
        {
            try
            {
                Log_Message(3, "ApplySettings_PaperOrientation...");
                // A null orientation leaves the source alone. Otherwise the orientation is sent
                // through short as TWTY_UINT16.
                if (Settings.Values.TwainICapabilities.PaperOrientationValue.HasValue &&
                    Settings.Values.TwainICapabilities.PaperOrientationValue != Settings.CurrentValues.TwainICapabilities.PaperOrientationValue)
                {
                    Log_Message(3, "Applying value: " + Settings.Values.TwainICapabilities.PaperOrientationValue.ToString());
                    CapabilityResponse capResult = CapabilityRequest.Set(CAPABILITIES.CAP_ORIENTATION, (short)Settings.Values.TwainICapabilities.PaperOrientationValue.Value, TWTY.TWTY_UINT16, logicalIdentity, GetSourceIdentity());
                    if (capResult.ConditionCode == TWCC.Success)
                    {
                        Settings.CurrentValues.TwainICapabilities.PaperOrientationValue = (ICAP_ORIENTATION)(int)capResult.NumericValue;
                        Log_Message(3, "Successefully set = " + Settings.CurrentValues.TwainICapabilities.PaperOrientationValue.ToString());
                    }
                    else
                        Log_Message(3, "CapSetRequest() failed in ApplySettings_PaperOrientatoin: " + capResult.ConditionCode.ToString() + ": " + capResult.ErrorCode.ToString());
                }
                else
                    Log_Message(3, "Value unchanged, nothing to apply.");
            }
            catch (Exception ex)
            {
                Log_Message(3, "ApplySettings_PaperOrientation failed: " + ex.Message);
            }
        }

        private void ApplySettings_Resolution()
        {
            try
            {
                Log_Message(3, "ApplySettings_XResolution...");
                // X and Y share one try block, so an exception while setting X skips Y. Each axis
                // still has its own difference check and can be applied without the other.
                if (Settings.Values.TwainICapabilities.XResolutionValue.HasValue &&
                    Settings.Values.TwainICapabilities.XResolutionValue != Settings.CurrentValues.TwainICapabilities.XResolutionValue)
                {
                    Log_Message(3, "ApplySettings_XResolution...");
                    Log_Message(3, "Applying value: " + Settings.Values.TwainICapabilities.XResolutionValue.ToString());

                    // The float goes through TW_FIX32, and only its WholeNumber is sent, with type
                    // FIX32. For example, a desired 300.5 is sent as 300. If the source answers
                    // 300, Settings.CurrentValues holds 300, and the next ApplySettings sees 300.5
                    // against 300 and sends again.
                    TW_FIX32 xResolution = new TW_FIX32(Settings.Values.TwainICapabilities.XResolutionValue.Value);
                    CapabilityResponse capResult = CapabilityRequest.Set(CAPABILITIES.CAP_ICAP_XRESOLUTION, (int)xResolution.WholeNumber, TWTY.TWTY_FIX32, logicalIdentity, GetSourceIdentity());
                    if (capResult.ConditionCode == TWCC.Success)
                    {
                        Settings.CurrentValues.TwainICapabilities.XResolutionValue = (float)capResult.IntegerValue;
                        Log_Message(3, "Successefully set = " + Settings.CurrentValues.TwainICapabilities.XResolutionValue.ToString());
                    }
                    else
                        Log_Message(3, "CapSetRequest() failed in ApplySettings_XResolution: " + capResult.ConditionCode.ToString() + ": " + capResult.ErrorCode.ToString());
                }
                else
                    Log_Message(3, "Value unchanged, nothing to apply.");

                Log_Message(3, "ApplySettings_YResolution...");
                if (Settings.Values.TwainICapabilities.YResolutionValue.HasValue &&
                    Settings.Values.TwainICapabilities.YResolutionValue != Settings.CurrentValues.TwainICapabilities.YResolutionValue)
                {
                    Log_Message(3, "Applying value: " + Settings.Values.TwainICapabilities.YResolutionValue.ToString());

                    // Y is converted and sent the same way as X, whole part only.
                    TW_FIX32 yResolution = new TW_FIX32(Settings.Values.TwainICapabilities.YResolutionValue.Value);
                    CapabilityResponse capResult = CapabilityRequest.Set(CAPABILITIES.CAP_ICAP_YRESOLUTION, (int)yResolution.WholeNumber, TWTY.TWTY_FIX32, logicalIdentity, GetSourceIdentity());
                    if (capResult.ConditionCode == TWCC.Success)
                    {
                        Settings.CurrentValues.TwainICapabilities.YResolutionValue = (float)capResult.IntegerValue;
                        Log_Message(3, "Successefully set = " + Settings.CurrentValues.TwainICapabilities.YResolutionValue.ToString());
                    }
                    else
                        Log_Message(3, "CapSetRequest() failed in ApplySettings_YResolution: " + capResult.ConditionCode.ToString() + ": " + capResult.ErrorCode.ToString());
                }
                else
                    Log_Message(3, "Value unchanged, nothing to apply.");
            }
            catch (Exception ex)
            {
                Log_Message(3, "ApplySettings_Resolution failed: " + ex.Message);
            }
        }

        private void ApplySettings_IsAutoBrightEnabled()
        {
            try
            {
                Log_Message(3, "ApplySettings_AutoBright...");
                // Auto brightness is sent as a Boolean when a desired value exists and differs
                // from the current one.
                if (Settings.Values.TwainICapabilities.IsAutoBrightEnabled.HasValue &&
                    Settings.Values.TwainICapabilities.IsAutoBrightEnabled != Settings.CurrentValues.TwainICapabilities.IsAutoBrightEnabled)
                {
                    Log_Message(3, "Applying value: " + Settings.Values.TwainICapabilities.IsAutoBrightEnabled.ToString());
                    CapabilityResponse capResult = CapabilityRequest.Set(CAPABILITIES.CAP_AUTOBRIGHT, Settings.Values.TwainICapabilities.IsAutoBrightEnabled.Value, logicalIdentity, GetSourceIdentity());
                    if (capResult.ConditionCode == TWCC.Success)
                    {
                        Settings.CurrentValues.TwainICapabilities.IsAutoBrightEnabled = capResult.BooleanValue;
                        Log_Message(3, "Successefully set = " + Settings.CurrentValues.TwainICapabilities.IsAutoBrightEnabled.ToString());
                    }
                    else
                        Log_Message(3, "CapSetRequest() failed in ApplySettings_AutoBright: " + capResult.ConditionCode.ToString() + ": " + capResult.ErrorCode.ToString());
                }
                else
                    Log_Message(3, "Value unchanged, nothing to apply.");
            }
            catch (Exception ex)
            {
                Log_Message(3, "ApplySettings_AutoBright failed: " + ex.Message);
            }
        }

        private void ApplySettings_Brightness()
        {
            try
            {
                Log_Message(3, "ApplySettings_Brightness...");
                if (Settings.Values.TwainICapabilities.BrightnessValue.HasValue &&
                    Settings.Values.TwainICapabilities.BrightnessValue != Settings.CurrentValues.TwainICapabilities.BrightnessValue)
                {
                    Log_Message(3, "ApplySettings_Brightness...");
                    Log_Message(3, "Applying value: " + Settings.Values.TwainICapabilities.BrightnessValue.ToString());
                    // Brightness is sent with type TWTY_FIX32 and no narrowing, while contrast
                    // below is narrowed to short first.
                    CapabilityResponse capResult = CapabilityRequest.Set(CAPABILITIES.CAP_BRIGHTNESS, Settings.Values.TwainICapabilities.BrightnessValue.Value, TWTY.TWTY_FIX32, logicalIdentity, GetSourceIdentity());
                    if (capResult.ConditionCode == TWCC.Success)
                    {
                        Settings.CurrentValues.TwainICapabilities.BrightnessValue = capResult.IntegerValue;
                        Log_Message(3, "Successefully set = " + Settings.CurrentValues.TwainICapabilities.BrightnessValue.ToString());
                    }
                    else
                        Log_Message(3, "CapSetRequest() failed in ApplySettings_Brightness: " + capResult.ConditionCode.ToString() + ": " + capResult.ErrorCode.ToString());
                }
                else
                    Log_Message(3, "Value unchanged, nothing to apply.");
            }
            catch (Exception ex)
            {
                Log_Message(3, "ApplySettings_Brightness failed: " + ex.Message);
            }
        }

        private void ApplySettings_Contrast()
        {
            try
            {
                Log_Message(3, "ApplySettings_Contrast...");
                if (Settings.Values.TwainICapabilities.ContrastValue.HasValue &&
                    Settings.Values.TwainICapabilities.ContrastValue != Settings.CurrentValues.TwainICapabilities.ContrastValue)
                {
                    Log_Message(3, "Applying value: " + Settings.Values.TwainICapabilities.ContrastValue.ToString());
                    // Contrast is narrowed to short and sent with type TWTY_FIX32. The answer's
                    // IntegerValue becomes the current contrast.
                    CapabilityResponse capResult = CapabilityRequest.Set(CAPABILITIES.CAP_CONTRAST, (short)Settings.Values.TwainICapabilities.ContrastValue.Value, TWTY.TWTY_FIX32, logicalIdentity, GetSourceIdentity());
                    if (capResult.ConditionCode == TWCC.Success)
                    {
                        Settings.CurrentValues.TwainICapabilities.ContrastValue = capResult.IntegerValue;
                        Log_Message(3, "Successefully set = " + Settings.CurrentValues.TwainICapabilities.ContrastValue.ToString());
                    }
                    else
                        Log_Message(3, "CapSetRequest() failed in ApplySettings_Contrast: " + capResult.ConditionCode.ToString() + ": " + capResult.ErrorCode.ToString());
                }
                else
                    Log_Message(3, "Value unchanged, nothing to apply.");
            }
            catch (Exception ex)
            {
                Log_Message(3, "ApplySettings_Contrast failed: " + ex.Message);
            }
        }

        private void ApplySettings_IsFeederEnabled()
        {
            try
            {
                Log_Message(3, "ApplySettings_IsFeederEnabled...");
                // The feeder flag is applied here even though InitSource never copies it into
                // Settings.Values. The caller's desired value is therefore the only source of a
                // difference.
                if (Settings.Values.TwainCapabilities.IsFeederEnabled.HasValue &&
                    Settings.Values.TwainCapabilities.IsFeederEnabled != Settings.CurrentValues.TwainCapabilities.IsFeederEnabled)
                {
                    Log_Message(3, "Applying value: " + Settings.Values.TwainCapabilities.IsFeederEnabled.ToString());
                    CapabilityResponse capResult = CapabilityRequest.Set(CAPABILITIES.CAP_FEEDERENABLED, Settings.Values.TwainCapabilities.IsFeederEnabled.Value, logicalIdentity, GetSourceIdentity());
                    if (capResult.ConditionCode == TWCC.Success)
                    {
                        Settings.CurrentValues.TwainCapabilities.IsFeederEnabled = capResult.BooleanValue;
                        Log_Message(3, "Successefully set = " + Settings.CurrentValues.TwainCapabilities.IsFeederEnabled.ToString());
                    }
                    else
                        Log_Message(3, "CapSetRequest() failed in ApplySettings_IsFeederEnabled: " + capResult.ConditionCode.ToString() + ": " + capResult.ErrorCode.ToString());
                }
                else
                    Log_Message(3, "Value unchanged, nothing to apply.");
            }
            catch (Exception ex)
            {
                Log_Message(3, "ApplySettings_IsFeederEnabled failed: " + ex.Message);
            }
        }

        private void ApplySettings_IsAutoFeedEnabled()
        {
            try
            {
                Log_Message(3, "ApplySettings_IsAutoFeedEnabled...");
                // Auto feed is sent as a Boolean when it has a desired value that differs from the
                // current one.
                if (Settings.Values.TwainCapabilities.IsAutoFeedEnabled.HasValue &&
                    Settings.Values.TwainCapabilities.IsAutoFeedEnabled != Settings.CurrentValues.TwainCapabilities.IsAutoFeedEnabled)
                {
                    Log_Message(3, "Applying value: " + Settings.Values.TwainCapabilities.IsAutoFeedEnabled.ToString());
                    CapabilityResponse capResult = CapabilityRequest.Set(CAPABILITIES.CAP_AUTOFEED, Settings.Values.TwainCapabilities.IsAutoFeedEnabled.Value, logicalIdentity, GetSourceIdentity());
                    if (capResult.ConditionCode == TWCC.Success)
                    {
                        Settings.CurrentValues.TwainCapabilities.IsAutoFeedEnabled = capResult.BooleanValue;
                        Log_Message(3, "Successefully set = " + Settings.CurrentValues.TwainCapabilities.IsAutoFeedEnabled.ToString());
                    }
                    else
                        Log_Message(3, "CapSetRequest() failed in ApplySettings_IsAutoFeedEnabled: " + capResult.ConditionCode.ToString() + ": " + capResult.ErrorCode.ToString());
                }
                else
                    Log_Message(3, "Value unchanged, nothing to apply.");
            }
            catch (Exception ex)
            {
                Log_Message(3, "ApplySettings_IsAutoFeedEnabled failed: " + ex.Message);
            }
        }

        private void ApplySettings_IsAutoScanEnabled()
        {
            try
            {
                Log_Message(3, "ApplySettings_IsAutoScanEnabled...");
                // Auto scan is sent as a Boolean under the same rule.
                if (Settings.Values.TwainCapabilities.IsAutoScanEnabled.HasValue &&
                    Settings.Values.TwainCapabilities.IsAutoScanEnabled != Settings.CurrentValues.TwainCapabilities.IsAutoScanEnabled)
                {
                    Log_Message(3, "Applying value: " + Settings.Values.TwainCapabilities.IsAutoScanEnabled.ToString());
                    CapabilityResponse capResult = CapabilityRequest.Set(CAPABILITIES.CAP_AUTOSCAN, Settings.Values.TwainCapabilities.IsAutoScanEnabled.Value, logicalIdentity, GetSourceIdentity());
                    if (capResult.ConditionCode == TWCC.Success)
                    {
                        Settings.CurrentValues.TwainCapabilities.IsAutoScanEnabled = capResult.BooleanValue;
                        Log_Message(3, "Successefully set = " + Settings.CurrentValues.TwainCapabilities.IsAutoScanEnabled.ToString());
                    }
                    else
                        Log_Message(3, "CapSetRequest() failed in ApplySettings_IsAutoScanEnabled: " + capResult.ConditionCode.ToString() + ": " + capResult.ErrorCode.ToString());
                }
                else
                    Log_Message(3, "Value unchanged, nothing to apply.");
            }
            catch (Exception ex)
            {
                Log_Message(3, "ApplySettings_IsAutoScanEnabled failed: " + ex.Message);
            }
        }

        private void ApplySettings_IsDuplexEnabled()
        {
            try
            {
                Log_Message(3, "ApplySettings_IsDuplexEnabled...");
                // The flag starts from the source's current value and changes only by a successful set
                // in this method. When the value is unchanged or the set fails, IsDuplexEnabled()
                // returns the source's current value after ApplySettings.
                SetDuplexEnabled(Settings.CurrentValues.TwainCapabilities.IsDuplexEnabled == true);
                if (Settings.Values.TwainCapabilities.IsDuplexEnabled.HasValue &&
                    Settings.Values.TwainCapabilities.IsDuplexEnabled != Settings.CurrentValues.TwainCapabilities.IsDuplexEnabled)
                {
                    Log_Message(3, "Applying value: " + Settings.Values.TwainCapabilities.IsDuplexEnabled.ToString());
                    CapabilityResponse capResult = CapabilityRequest.Set(CAPABILITIES.CAP_DUPLEXENABLED, Settings.Values.TwainCapabilities.IsDuplexEnabled.Value, logicalIdentity, GetSourceIdentity());
                    if (capResult.ConditionCode == TWCC.Success)
                    {
                        Settings.CurrentValues.TwainCapabilities.IsDuplexEnabled = capResult.BooleanValue;
                        // A successful set updates both the central value and the cached flag from
                        // the answer, so IsDuplexEnabled reports what the source accepted.
                        SetDuplexEnabled(capResult.BooleanValue);
                        Log_Message(3, "Successefully set = " + Settings.CurrentValues.TwainCapabilities.IsDuplexEnabled.ToString());
                    }
                    else
                        Log_Message(3, "CapSetRequest() failed in ApplySettings_IsDuplexEnabled: " + capResult.ConditionCode.ToString() + ": " + capResult.ErrorCode.ToString());
                }
                else
                    Log_Message(3, "Value unchanged, nothing to apply.");
            }
            catch (Exception ex)
            {
                Log_Message(3, "ApplySettings_IsDuplexEnabled failed: " + ex.Message);
            }
        }

        private void ApplySettings_IsAutoRotationEnabled()
        {
            try
            {
                Log_Message(3, "ApplySettings_IsAutoRotationEnabled...");
                // Automatic rotation is applied with the common Boolean pattern.
                if (Settings.Values.TwainCapabilities.IsAutoRotationEnabled.HasValue &&
                    Settings.Values.TwainCapabilities.IsAutoRotationEnabled != Settings.CurrentValues.TwainCapabilities.IsAutoRotationEnabled)
                {
                    Log_Message(3, "Applying value: " + Settings.Values.TwainCapabilities.IsAutoRotationEnabled.ToString());
                    CapabilityResponse capResult = CapabilityRequest.Set(CAPABILITIES.CAP_AUTOMATICROTATE, Settings.Values.TwainCapabilities.IsAutoRotationEnabled.Value, logicalIdentity, GetSourceIdentity());
                    if (capResult.ConditionCode == TWCC.Success)
                    {
                        Settings.CurrentValues.TwainCapabilities.IsAutoRotationEnabled = capResult.BooleanValue;
                        Log_Message(3, "Successefully set = " + Settings.CurrentValues.TwainCapabilities.IsAutoRotationEnabled.ToString());
                    }
                    else
                        Log_Message(3, "CapSetRequest() failed in ApplySettings_IsAutoRotationEnabled: " + capResult.ConditionCode.ToString() + ": " + capResult.ErrorCode.ToString());
                }
                else
                    Log_Message(3, "Value unchanged, nothing to apply.");
            }
            catch (Exception ex)
            {
                Log_Message(3, "ApplySettings_IsAutoRotationEnabled failed: " + ex.Message);
            }
        }

        private void ApplySettings_IsAutoBorderDetectionEnabled()
        {
            try
            {
                Log_Message(3, "ApplySettings_IsAutoBorderDetectionEnabled...");
                // Border detection is applied with the common Boolean pattern.
                if (Settings.Values.TwainCapabilities.IsAutoBorderDetectionEnabled.HasValue &&
                    Settings.Values.TwainCapabilities.IsAutoBorderDetectionEnabled != Settings.CurrentValues.TwainCapabilities.IsAutoBorderDetectionEnabled)
                {
                    Log_Message(3, "Applying value: " + Settings.Values.TwainCapabilities.IsAutoBorderDetectionEnabled.ToString());
                    CapabilityResponse capResult = CapabilityRequest.Set(CAPABILITIES.CAP_AUTOMATICBORDERDETECTION, Settings.Values.TwainCapabilities.IsAutoBorderDetectionEnabled.Value, logicalIdentity, GetSourceIdentity());
                    if (capResult.ConditionCode == TWCC.Success)
                    {
                        Settings.CurrentValues.TwainCapabilities.IsAutoBorderDetectionEnabled = capResult.BooleanValue;
                        Log_Message(3, "Successefully set = " + Settings.CurrentValues.TwainCapabilities.IsAutoBorderDetectionEnabled.ToString());
                    }
                    else
                        Log_Message(3, "CapSetRequest() failed in ApplySettings_CAP_AUTOMATICBORDERDETECTION: " + capResult.ConditionCode.ToString() + ": " + capResult.ErrorCode.ToString());
                }
                else
                    Log_Message(3, "Value unchanged, nothing to apply.");
            }
            catch (Exception ex)
            {
                Log_Message(3, "ApplySettings_IsAutoBorderDetectionEnabled failed: " + ex.Message);
            }
        }

        private void ApplySettings_IsAutoDeskewEnabled()
        {
            try
            {
                Log_Message(3, "ApplySettings_IsAutoDeskewEnabled...");
                // Deskew is applied with the common Boolean pattern.
                if (Settings.Values.TwainCapabilities.IsAutoDeskewEnabled.HasValue &&
                    Settings.Values.TwainCapabilities.IsAutoDeskewEnabled != Settings.CurrentValues.TwainCapabilities.IsAutoDeskewEnabled)
                {
                    Log_Message(3, "Applying value: " + Settings.Values.TwainCapabilities.IsAutoDeskewEnabled.ToString());
                    CapabilityResponse capResult = CapabilityRequest.Set(CAPABILITIES.CAP_AUTOMATICDESKEW, Settings.Values.TwainCapabilities.IsAutoDeskewEnabled.Value, logicalIdentity, GetSourceIdentity());
                    if (capResult.ConditionCode == TWCC.Success)
                    {
                        Settings.CurrentValues.TwainCapabilities.IsAutoDeskewEnabled = capResult.BooleanValue;
                        Log_Message(3, "Successefully set = " + Settings.CurrentValues.TwainCapabilities.IsAutoDeskewEnabled.ToString());
                    }
                    else
                        Log_Message(3, "CapSetRequest() failed in ApplySettings_IsAutoDeskewEnabled: " + capResult.ConditionCode.ToString() + ": " + capResult.ErrorCode.ToString());
                }
                else
                    Log_Message(3, "Value unchanged, nothing to apply.");
            }
            catch (Exception ex)
            {
                Log_Message(3, "ApplySettings_IsAutoDeskewEnabled failed: " + ex.Message);
            }
        }

        private void ApplySettings_IsAutoRemoveBlankPages()
        {
            try
            {
                Log_Message(3, "ApplySettings_IsAutoRemoveBlankPagesEnabled...");
                // The enum is sent as a number through int and short, matching how
                // SetCaps_IsAutoRemoveBlankPages reads it.
                if (Settings.Values.TwainICapabilities.IsAutoRemoveBlankPagesEnabled.HasValue &&
                    Settings.Values.TwainICapabilities.IsAutoRemoveBlankPagesEnabled != Settings.CurrentValues.TwainICapabilities.IsAutoRemoveBlankPagesEnabled)
                {
                    Log_Message(3, "Applying value: " + Settings.Values.TwainICapabilities.IsAutoRemoveBlankPagesEnabled.ToString());
                    CapabilityResponse capResult = CapabilityRequest.Set(CAPABILITIES.CAP_AUTODISCARDBLANKPAGES, (short)(int)Settings.Values.TwainICapabilities.IsAutoRemoveBlankPagesEnabled.Value, logicalIdentity, GetSourceIdentity());
                    if (capResult.ConditionCode == TWCC.Success)
                    {
                        Settings.CurrentValues.TwainICapabilities.IsAutoRemoveBlankPagesEnabled = (ICAP_AUTODISCARDBLANKPAGES)(int)capResult.NumericValue;
                        Log_Message(3, "Successefully set = " + Settings.CurrentValues.TwainICapabilities.IsAutoRemoveBlankPagesEnabled.ToString());
                    }
                    else
                        Log_Message(3, "CapSetRequest() failed in ApplySettings_IsAutoRemoveBlankPagesEnabled: " + capResult.ConditionCode.ToString() + ": " + capResult.ErrorCode.ToString());
                }
                else
                    Log_Message(3, "Value unchanged, nothing to apply.");
            }
            catch (Exception ex)
            {
                Log_Message(3, "ApplySettings_IsAutoRemoveBlankPagesEnabled failed: " + ex.Message);
            }
        }

        private void ApplySettings_ImageArea()
        {
            try
            {
                // A null region means nothing to apply. Unlike the other steps, this one makes no
                // comparison with Settings.CurrentValues, so a valid region is sent on every
                // ApplySettings.
                if (Settings.Values.TwainICapabilities.AreaRegion != null)
                {
                    // An invalid region returns without sending the unit or the frame;
                    // ValidateAreaSettings has already logged the reason.
                    if (!ValidateAreaSettings(Settings.Values.TwainICapabilities.AreaRegion))
                        return;

                    Log_Message(3, "ApplySettings_Units...");
                    Log_Message(3, "Applying value: " + Settings.Values.TwainICapabilities.AreaRegion.Units.ToString());

                    // The region's own unit is set first, and the frame is sent only after that
                    // set succeeds.
                    CapabilityResponse capResult = CapabilityRequest.Set(CAPABILITIES.CAP_UNITS, (short)(int)Settings.Values.TwainICapabilities.AreaRegion.Units, logicalIdentity, GetSourceIdentity());
                    if (capResult.ConditionCode == TWCC.Success)
                    {
                        // Settings.CurrentValues may have no region yet if no load has created
                        // one, so a new one is made before the unit is stored.
                        if (Settings.CurrentValues.TwainICapabilities.AreaRegion == null)
                            Settings.CurrentValues.TwainICapabilities.AreaRegion = new AreaSettings();

                        Settings.CurrentValues.TwainICapabilities.AreaRegion.Units = (ICAP_UNITS)(int)capResult.NumericValue;
                        Log_Message(3, "Successefully set = " + Settings.CurrentValues.TwainICapabilities.AreaRegion.Units.ToString());

                        // The frame carries the desired edges as TW_FIX32, fractions included.
                        ImageArea image = new ImageArea
                        {
                            Frame = new TW_FRAME
                            {
                                Left = new TW_FIX32(Settings.Values.TwainICapabilities.AreaRegion.Left),
                                Top = new TW_FIX32(Settings.Values.TwainICapabilities.AreaRegion.Top),
                                Right = new TW_FIX32(Settings.Values.TwainICapabilities.AreaRegion.Right),
                                Bottom = new TW_FIX32(Settings.Values.TwainICapabilities.AreaRegion.Bottom)
                            }
                        };

                        // The set goes through the source manager with this source as the
                        // destination, and image.Frame is read after the call succeeds.
                        if (DsmPassThrough.Call(Twain.UseTwain32Manager, logicalIdentity, GetSourceIdentity(), DG.IMAGE, DAT.IMAGELAYOUT, MSG.SET, image) == TWRC.Success)
                        {
                            // Only whole parts are stored; for example, an edge sent as 8.5 is
                            // stored as 8. After an unforced load the two settings objects share
                            // one region, so these writes also change Settings.Values.
                            Settings.CurrentValues.TwainICapabilities.AreaRegion.Bottom = (float)image.Frame.Bottom.WholeNumber;
                            Settings.CurrentValues.TwainICapabilities.AreaRegion.Left = (float)image.Frame.Left.WholeNumber;
                            Settings.CurrentValues.TwainICapabilities.AreaRegion.Right = (float)image.Frame.Right.WholeNumber;
                            Settings.CurrentValues.TwainICapabilities.AreaRegion.Top = (float)image.Frame.Top.WholeNumber;
                            Log_Message(3, "Set TW_IMAGELAYOUT: (" + Settings.CurrentValues.TwainICapabilities.AreaRegion.Left.ToString() + "," + Settings.CurrentValues.TwainICapabilities.AreaRegion.Top.ToString() + "," + Settings.CurrentValues.TwainICapabilities.AreaRegion.Right.ToString() + "," + Settings.CurrentValues.TwainICapabilities.AreaRegion.Bottom.ToString() + ")");
                        }
                        else
                        {
                            // On failure the source's condition code is fetched and logged; the
                            // stored region keeps the unit set above.
                            TWCC sourceConditionCode = TwainManager.ReturnStatusFromDS(logicalIdentity, GetSourceIdentity());
                            Log_Message(3, "TW_IMAGELAYOUT not returned: " + sourceConditionCode.ToString());
                        }
                    }
                    else
                        Log_Message(3, "CapSetRequest() failed in ApplySettings_AreaRegion: " + capResult.ConditionCode.ToString() + ": " + capResult.ErrorCode.ToString());
                }
                else
                    Log_Message(3, "Value unchanged, nothing to apply.");
            }
            catch (Exception ex)
            {
                Log_Message(3, "ApplySettings_ImageArea failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Validate Area Settings to Make sure they are not undefined.
        /// </summary>
        /// <param name="area"></param>
        /// <returns></returns>
        private bool ValidateAreaSettings(AreaSettings area)
        {
            // A null region is rejected without a log message, while a region with a zero edge is
            // logged below.
            if (area == null)
                return false;
             
            // A zero right or bottom edge marks the area as unset; left and top may be zero, the
            // page's corner. For example, (0, 0, 8.5, 11) passes and (0, 0, 0, 0) does not.
            if (area.Bottom == 0 ||
                area.Right == 0)
            {
                Log_Message(3, "CAP_IMAGEAREA Settings Not Valid (" + area.Left.ToString() + "," + area.Top.ToString() + "," + area.Right.ToString() + "," + area.Bottom.ToString() + ")");
                return false;
            }

            return true;

        }

        /// <summary>
        /// Returns the Twain PixelType that matches the ScanSettings.
        /// </summary>
        /// <param name="settings"></param>
        /// <returns></returns>
        private ICAP_PIXELTYPE DeterminePixelType(ScanSettings settings)
        {
            // The requested pixel type is read from the settings' values. BW, GRAY and RGB map to
            // themselves, and every other value falls through to RGB.
            switch (settings.Values.TwainICapabilities.PixelTypeValue)
            {
                default:
                    break;
                case ICAP_PIXELTYPE.TWPT_BW:
                    return ICAP_PIXELTYPE.TWPT_BW;
                case ICAP_PIXELTYPE.TWPT_GRAY:
                    return ICAP_PIXELTYPE.TWPT_GRAY;
                case ICAP_PIXELTYPE.TWPT_RGB:
                    return ICAP_PIXELTYPE.TWPT_RGB;
            }

            //default is rgb
            return ICAP_PIXELTYPE.TWPT_RGB;
        }

        /// <summary>
        /// Returns the number of bits per pixel used for the specified pixel type.
        /// </summary>
        /// <param name="settings"></param>
        /// <returns></returns>
        private short GetBitsPerPixel(ScanSettings settings)
        {
            // The count follows the pixel type in the ScanSettings' own Values: 1 for BW, 8 for
            // GRAY, 24 for RGB and 24 for anything else.
            switch (settings.Values.TwainICapabilities.PixelTypeValue)
            {
                default:
                    break;
                case ICAP_PIXELTYPE.TWPT_BW:
                    return 1;
                case ICAP_PIXELTYPE.TWPT_GRAY:
                    return 8;
                case ICAP_PIXELTYPE.TWPT_RGB:
                    return 24;
            }

            //default value.
            return 24;
        }

        /// <summary>
        /// Passes a log message to the registered error handlers.
        /// </summary>
        /// <param name="level"></param>
        /// <param name="message"></param>
        internal void Log_Message(int level, string message)
        {
            // The field is copied to a local first, so a handler removed on another thread between
            // the null check and the call cannot cause a null call. The level is passed on
            // unfiltered; this class uses 1, 2 and 3.
            EventHandler<ErrorMessageEventArgs> handler = this.errorMessageHandler;
            if (handler != null)
                handler(this, new ErrorMessageEventArgs(level, message));
        }

        /// <summary>
        /// Opens the source, checks that documents can be scanned and enables the image transfer.
        /// </summary>
        /// <returns></returns>
        internal bool Enable(ScanSettings settings)
        {
            // Stored before anything else, because ApplySettings_PixelType, reached through
            // EnableImageTransfer, reads these settings.
            CurrentScanSettings = settings;

            // OpenSource succeeds from STATE_2 and STATE_3, so Enable on an already open source
            // continues, and on an enabled source it returns false.
            if (!OpenSource())
                return false;

            // Evaluation stops at the first check that passes. Enable gives up only when the
            // source does not sense the medium, CanToggleFeeder answers false and
            // HasDocumentsLoaded answers false. For example, if the CAP_AUTOMATICSENSEMEDIUM read
            // fails and CanToggleFeeder answers true, the feeder-loaded query is never made.
            // CanToggleFeeder may switch the feeder off and back on while it probes.
            if (!IsAutoSenseMediumEnabled() && !CanToggleFeeder() && !HasDocumentsLoaded())
            {
                // Both branches close the source and return false; RaiseFeederEmptyError only
                // decides whether the level 1 message is logged.
                if (settings.RaiseFeederEmptyError)
                {
                    Log_Message(1, "No documents are loaded in the feeder.");
                    SourceClose();
                    return false;
                }

                SourceClose();
                return false;
            }

            // From here the result is that of EnableImageTransfer, which applies all settings and
            // enables the source.
            return EnableImageTransfer(settings);
        }

        /// <summary>
        /// Opens the data source so that capabilities can be negotiated.
        /// </summary>
        /// <returns></returns>
        internal bool OpenSource()
        {
            //Open the source.
            if (TwainController.State == TWSTATE.STATE_2)
            {
                // The open request goes to the source manager itself, so the destination is
                // IntPtr.Zero and the source identity is passed as the data.
                TWRC twainReturnCode = DsmPassThrough.Call(Twain.UseTwain32Manager, logicalIdentity, IntPtr.Zero, DG.CONTROL, DAT.IDENTITY, MSG.OPENDS, GetSourceIdentity());
                if (twainReturnCode != TWRC.Success)
                {
                    //Retrieve Condition Code that describes what Service Actually did in last TWAIN call.
                    TWCC serviceResponse = TwainManager.ReturnStatusFromDS(logicalIdentity, GetSourceIdentity());
                    // Only the failure is logged, and State stays STATE_2.
                    Log_Message(1, "OpenService FAILED (" + this.GetSourceIdentity().ProductName + "/" + serviceResponse.ToString() + ")");
                    return false;
                }

                // Recording STATE_3 is what lets EnableImageTransfer, EnableUserInterfaceOnly and
                // the capability calls go ahead.
                TwainController.State = TWSTATE.STATE_3;
                return true;
            }

            // Opening twice is harmless: an already open source answers true without another call.
            if (TwainController.State == TWSTATE.STATE_3)
            {
                Log_Message(3, "Data source is already open.");
                return true;
            }

            // Any other state, including an enabled source, is refused with a level 2 message.
            Log_Message(2, "Data source cannot be opened in the current state.");
            return false;
        }

        /// <summary>
        /// Applies the settings to the source and enables it, with or without its user interface.
        /// </summary>
        /// <returns></returns>
        internal bool EnableImageTransfer(ScanSettings settings)
        {
            // Works only from STATE_3. Any other state returns false without a log message, so the
            // source must be open and not yet enabled.
            if (TwainController.State == TWSTATE.STATE_3)
            {
                try
                {
                    // The built-in settings are applied first. The custom capabilities are then
                    // set through the controller, and the results are passed to
                    // Settings.UpdateCustomCaps.
                    ApplySettings();
                    Settings.UpdateCustomCaps((IList)TwainController.ProcessCapabilities(Settings.CustomCapabilities, CAPMSG.SET));

                    ControlDS_INPUT_ENABLE enableIn = new ControlDS_INPUT_ENABLE();

                    // Whether or not GUI is displayed depends on setting.
                    enableIn.bShowUI = (ushort)(settings.ShowUi ? 1 : 0);
                    // The source is always enabled as modal, whether or not it shows its own
                    // interface.
                    enableIn.bModalUI = 1;
                    // The hook's window becomes the parent of the source's interface. A null hook
                    // throws here, and the catch below closes the source.
                    enableIn.hParent = GetMessageHookManager().WindowHandle;

                    TWRC twainReturnCode = DsmPassThrough.Call(Twain.UseTwain32Manager, logicalIdentity, GetSourceIdentity(), DG.CONTROL, DAT.USERINTERFACE, MSG.ENABLEDS, enableIn);

                    if (twainReturnCode != TWRC.Success)
                    {
                        // On failure the source's condition code is fetched for the log. Dispose
                        // then runs SourceClose, which closes the source and sets State to
                        // STATE_2.
                        TWCC sourceConditionCode = TwainManager.ReturnStatusFromDS(logicalIdentity, GetSourceIdentity());
                        Log_Message(3, "Twain Enable Failed. " + twainReturnCode.ToString() + "/" + sourceConditionCode.ToString());
                        Dispose();
                        return false;
                    }

                    // A paint message is posted to the parent window once enabling has succeeded.
                    // The other arguments go to NativeMethods.PostMessage as written.
                    NativeMethods.PostMessage(enableIn.hParent, NativeMethods.WM_PAINT, 0, 0, 0, 0, 3u);

                    // STATE_4 marks the source as enabled; SourceClose and DisableScanSourceUI
                    // look for this state before disabling it.
                    TwainController.State = TWSTATE.STATE_4;
                    return true;                       
                }
                catch (Exception ex)
                {
                    // An exception anywhere in the try, such as in the custom capability step or
                    // the enable call, closes the source and falls through to false.
                    Log_Message(3, "Twain Enable failed: " + ex.Message);
                    Dispose();
                }
            }

            return false;            
        }

        /// <summary>
        /// Applies the settings to the source and shows only its user interface.
        /// </summary>
        /// <returns></returns>
        internal bool EnableUserInterfaceOnly()
        {
            if (TwainController.State == TWSTATE.STATE_3)
            {
                try
                {
                    // Same sequence as EnableImageTransfer, except that the source is always asked
                    // to show its interface and is enabled with ENABLEDSUIONLY.
                    ApplySettings();
                    Settings.UpdateCustomCaps((IList)TwainController.ProcessCapabilities(Settings.CustomCapabilities, CAPMSG.SET));

                    ControlDS_INPUT_ENABLE enableIn = new ControlDS_INPUT_ENABLE();
                    enableIn.bShowUI = 1;
                    enableIn.bModalUI = 1;
                    enableIn.hParent = GetMessageHookManager().WindowHandle;

                    TWRC twainReturnCode = DsmPassThrough.Call(Twain.UseTwain32Manager, logicalIdentity, GetSourceIdentity(), DG.CONTROL, DAT.USERINTERFACE, MSG.ENABLEDSUIONLY, enableIn);

                    if (twainReturnCode != TWRC.Success)
                    {
                        TWCC sourceConditionCode = TwainManager.ReturnStatusFromDS(logicalIdentity, GetSourceIdentity());
                        Log_Message(3, "Twain Enable failed: " + twainReturnCode.ToString() + "/" + sourceConditionCode.ToString());
                        // A failed interface-only enable is logged with both codes, and the source
                        // is closed back to STATE_2.
                        Dispose();
                        return false;
                    }

                    // As in EnableImageTransfer, the parent window gets a paint message before
                    // State moves to STATE_4.
                    NativeMethods.PostMessage(enableIn.hParent, NativeMethods.WM_PAINT, 0, 0, 0, 0, 3u);

                    TwainController.State = TWSTATE.STATE_4;
                    return true;
                }
                catch (Exception ex)
                {
                    Log_Message(3, "Twain Enable failed: " + ex.Message);
                    Dispose();
                }
            }

            return false;
        }

        /// <summary>
        /// Sends a request to the data source to return a certain capability.
        /// </summary>
        internal CapabilityValues CapabilityGet(CapabilityValues capRequest)
        {
            // Set when this call had to open the source, so the finally block closes it again. A
            // source that was already open is left open.
            bool isClosing = false;

            // For example, from STATE_2 the source is opened, queried and closed back to STATE_2,
            // while from STATE_3 it is only queried.
            if (TwainController.State < TWSTATE.STATE_3)
            {
                if (!OpenSource())
                {
                    ((CapabilityResult)capRequest).ConditionCode = TWCC.OperationError;
                    return capRequest;
                }

                isClosing = true;
            }

            // Covers an enabled source in STATE_4 and any open that left another state: the
            // request comes back marked OperationError without a query.
            if (TwainController.State != TWSTATE.STATE_3)
            {
                ((CapabilityResult)capRequest).ConditionCode = TWCC.OperationError;
                return capRequest;
            }

            string capLabel = string.Empty;
            try
            {
                CapabilityResponse returnedValue = null;
                CapAttrib capAttrib = null;
                ushort capability = 0;

                // A known capability takes its value type from CapAttrib.GetCapabilityValue.
                // CAP_Unknown marks a custom capability, whose number and types come from the
                // request itself.
                if (capRequest.Capability != CAPABILITIES.CAP_Unknown)
                {
                    capAttrib = CapAttrib.GetCapabilityValue(capRequest.Capability);
                    capLabel = capRequest.Capability.ToString();
                    capability = (ushort)(int)capRequest.Capability;
                }
                else // CustomCapability
                {
                    capAttrib = new CapAttrib(false, capRequest.RawType, capRequest.Type, null);
                    capLabel = "Custom Capability " + capRequest.CustomCapability;
                    capability = capRequest.CustomCapability;
                }

                // Each listed message sends one request and passes the response, together with
                // capRequest, to Helper.CopyObject. For any other message returnedValue stays
                // null, so the code after the switch ends in the catch block, which logs the
                // exception. The finally block still closes a source opened here.
                switch (capRequest.Message)
                {
                    case CAPMSG.GET:
                        Log_Message(3, "CapabilityGet: " + capLabel + " ...");
                        returnedValue = new CapabilityRequest(capability, capAttrib.ValueType, logicalIdentity, GetSourceIdentity()).Get();
                        Helper.CopyObject(returnedValue, capRequest);
                        break;

                    case CAPMSG.GETCURRENT:
                        Log_Message(3, "CapabilityGet: " + capLabel + " ...");
                        returnedValue = new CapabilityRequest(capability, capAttrib.ValueType, logicalIdentity, GetSourceIdentity()).GetCurrent();
                        Helper.CopyObject(returnedValue, capRequest);
                        break;

                    case CAPMSG.GETDEFAULT:
                        Log_Message(3, "CapabilityGet: " + capLabel + " ...");
                        returnedValue = new CapabilityRequest(capability, capAttrib.ValueType, logicalIdentity, GetSourceIdentity()).GetDefault();
                        Helper.CopyObject(returnedValue, capRequest);
                        break;

                    case CAPMSG.GETFIRST:
                    case CAPMSG.GETNEXT:
                        Log_Message(3, "CapabilityGet: " + capLabel + " ...");
                        returnedValue = new CapabilityRequest(capability, capAttrib.ValueType, logicalIdentity, GetSourceIdentity()).Send(capRequest.Message);
                        Helper.CopyObject(returnedValue, capRequest);
                        break;

                    case CAPMSG.RESET:
                        Log_Message(3, "CapabilityGet: " + capLabel + " ...");
                        returnedValue = new CapabilityRequest(capability, capAttrib.ValueType, logicalIdentity, GetSourceIdentity()).Send(capRequest.Message);
                        Helper.CopyObject(returnedValue, capRequest);
                        break;

                    case CAPMSG.QUERYSUPPORT:
                        Log_Message(3, "CapabilityQuerySupport: " + capLabel + " ...");
                        returnedValue = new CapabilityRequest(capability, capAttrib.ValueType, logicalIdentity, GetSourceIdentity()).Send(capRequest.Message);
                        Helper.CopyObject(returnedValue, capRequest);
                        break;
                }

                // capRequest.Value is assigned from the response before its condition code is
                // checked, so a failed query still updates it.
                capRequest.Value = CapabilityValueReader.GetValue(returnedValue);

                if (returnedValue.ConditionCode != TWCC.Success)
                {
                    Log_Message(3, "CapabilityGet: " + capLabel + " failed.  Twain Error: " + returnedValue.ConditionCode.ToString());
                }
            }
            catch (Exception ex)
            {
                Log_Message(3, "CapabilityGet: " + capLabel + " failed.  Exception: " + ex.Message);
            }
            finally
            {
                // Runs on success, failure and exception alike, and undoes only an open made by
                // this call.
                if (isClosing)
                {
                    //Close the twain source
                    SourceClose();
                }
            }

            return capRequest;
        }

        /// <summary>
        /// Sends a request to the data source to set a certain capability.
        /// </summary>
        internal CapabilityValues CapabilitySet(CapabilityValues capRequest)
        {
            // Same open-and-close handling as CapabilityGet: a source opened here is closed again
            // in the finally block.
            bool isClosing = false;

            if (TwainController.State < TWSTATE.STATE_3)
            {
                if (!OpenSource())
                {
                    ((CapabilityResult)capRequest).ConditionCode = TWCC.OperationError;
                    return capRequest;
                }

                isClosing = true;
            }

            if (TwainController.State != TWSTATE.STATE_3)
            {
                ((CapabilityResult)capRequest).ConditionCode = TWCC.OperationError;
                return capRequest;
            }

            string capLabel = string.Empty;
            try
            {
                CapAttrib capAttrib = null;
                ushort capability = 0;

                if (capRequest.Capability != CAPABILITIES.CAP_Unknown)
                {
                    capAttrib = CapAttrib.GetCapabilityValue(capRequest.Capability);
                    capLabel = capRequest.Capability.ToString();
                    capability = (ushort)(int)capRequest.Capability;
                }
                else // CustomCapability
                {
                    // A custom capability is described only by the request's raw and value types,
                    // as in CapabilityGet.
                    capAttrib = new CapAttrib(false, capRequest.RawType, capRequest.Type, null);
                    capLabel = "Custom Capability " + capRequest.CustomCapability;
                    capability = capRequest.CustomCapability;
                }

                Log_Message(3, "CapabilitySet: " + capLabel + " ...");
                Log_Message(3, "Applying value: " + capRequest.Value);

                // The value is passed as object, with the type taken from CapAttrib. The condition
                // and error codes are copied onto the request so the caller can tell a rejected
                // set from a successful one.
                CapabilityResponse returnedValue = CapabilityRequest.SetValue<object>(capability, capRequest.Value, capAttrib.ValueType, logicalIdentity, GetSourceIdentity());
                ((CapabilityResult)capRequest).ConditionCode = returnedValue.ConditionCode;
                ((CapabilityResult)capRequest).ErrorCode = returnedValue.ErrorCode;

                // The source's answer replaces the requested value in capRequest, whether or not
                // the set succeeded.
                capRequest.Value = CapabilityValueReader.GetValue(returnedValue);

                if (returnedValue.ConditionCode == TWCC.Success)
                {
                    Log_Message(3, "Successefully set = " + capRequest.Value);
                }
                else
                {
                    Log_Message(3, "CapabilitySet: " + capLabel + " failed.  Twain Error: " + returnedValue.ConditionCode.ToString() + ": " + returnedValue.ErrorCode.ToString());
                }
            }
            catch (Exception ex)
            {
                Log_Message(3, "CapabilitySet: " + capLabel + " failed.  Exception: " + ex.Message);
            }
            finally
            {
                if (isClosing)
                {
                    //Close the twain source
                    SourceClose();
                }
            }

            return capRequest;
        }

        internal bool SourceClose()
        {
            // Stays true unless the close call fails. A zero Id, a null controller, or a state
            // other than STATE_3 and STATE_4 returns true with no call. STATE_4 disables and then
            // closes, and STATE_3 only closes.
            bool closed = true;

            // An identity Id of 0 is taken to mean there is no source to close.
            if (GetSourceIdentity().Id != 0)
            {
                if (TwainController != null)
                {
                    // A failed disable is only logged. State is still set to STATE_3, so the close
                    // below runs.
                    if (TwainController.State == TWSTATE.STATE_4)
                    {
                        ControlDS_INPUT_ENABLE disableIn = new ControlDS_INPUT_ENABLE();
                        TWRC twainReturnCode = DsmPassThrough.Call(Twain.UseTwain32Manager, logicalIdentity, GetSourceIdentity(), DG.CONTROL, DAT.USERINTERFACE, MSG.DISABLEDS, disableIn);

                        if (twainReturnCode != TWRC.Success)
                        {
                            Log_Message(2, "Twain DisableAPI Failed.");
                        }

                        TwainController.State = TWSTATE.STATE_3;
                    }

                    // Reached both for a source that was already open and for one that was just
                    // disabled above.
                    if (TwainController.State == TWSTATE.STATE_3)
                    {
                        TWRC twainReturnCode = DsmPassThrough.Call(Twain.UseTwain32Manager, logicalIdentity, IntPtr.Zero, DG.CONTROL, DAT.IDENTITY, MSG.CLOSEDS, GetSourceIdentity());
                        if (twainReturnCode != TWRC.Success)
                        {
                            Log_Message(2, "Twain DSClose Failed.");
                            closed = false;
                        }

                        // State becomes STATE_2 even if the close call failed; the false return is
                        // the only trace of that failure.
                        TwainController.State = TWSTATE.STATE_2;
                        return closed;
                    }
                }
            }

            return closed;
        }

        /// <summary>
        /// Factory Method to Open the default Source.
        /// </summary>
        internal static TwainSource Open(Identity logicalIdentity, IWindowsMessageHook hookManager)
        {
            // A new Identity is filled by the source manager's default-source query. Nothing is
            // opened.
            Identity sourceIdentity = new Identity();

            TWRC twrc = DsmPassThrough.Call(Twain.UseTwain32Manager, logicalIdentity, IntPtr.Zero, DG.CONTROL, DAT.IDENTITY, MSG.GETDEFAULT, sourceIdentity);
            if (twrc != TWRC.Success)
            {
                // The status query's result is discarded and null is returned, so callers must
                // check for null.
                TwainManager.ReturnStatusFromDS(logicalIdentity, null);
                return null;
            }

            return new TwainSource(logicalIdentity, sourceIdentity, hookManager);            
        }

        /// <summary>
        /// Factory Method to Open the Source selected by the user.
        /// </summary>
        internal static TwainSource OpenUserSelected(Identity logicalIdentity, IWindowsMessageHook hookManager)
        {
            // Same as Open, but the source manager's selection dialog picks the source. Any return
            // other than Success, such as a cancelled selection, gives null.
            Identity sourceIdentity = new Identity();

            TWRC twrc = DsmPassThrough.Call(Twain.UseTwain32Manager, logicalIdentity, IntPtr.Zero, DG.CONTROL, DAT.IDENTITY, MSG.USERSELECT, sourceIdentity);
            if (twrc != TWRC.Success)
            {
                TwainManager.ReturnStatusFromDS(logicalIdentity, null);
                return null;
            }

            return new TwainSource(logicalIdentity, sourceIdentity, hookManager);
        }

        internal static List<TwainSource> OpenEnumeration(Identity logicalIdentity, IWindowsMessageHook hookManager)
        {
            // Collects one TwainSource per identity the source manager lists; none of them is
            // opened.
            List<TwainSource> twainDataSourceList = new List<TwainSource>();

            Identity sourceIdentity = new Identity();

            // GETFIRST fills sourceIdentity. EndOfList and any other failure both return the list
            // as it is, which is still empty at this point.
            TWRC twrc = DsmPassThrough.Call(Twain.UseTwain32Manager, logicalIdentity, IntPtr.Zero, DG.CONTROL, DAT.IDENTITY, MSG.GETFIRST, sourceIdentity);
            if (twrc == TWRC.EndOfList)
            {
                return twainDataSourceList;
            }
            if (twrc != TWRC.Success)
            {
                return twainDataSourceList;
            }

            // The constructor stores a clone, so GETNEXT can refill this same object for the next
            // source.
            twainDataSourceList.Add(new TwainSource(logicalIdentity, sourceIdentity, hookManager));

            while (true)
            {
                // Loops until EndOfList. Any other failure returns the sources found so far; for
                // example, three listed sources followed by an error on the next call give a list
                // of three.
                twrc = DsmPassThrough.Call(Twain.UseTwain32Manager, logicalIdentity, IntPtr.Zero, DG.CONTROL, DAT.IDENTITY, MSG.GETNEXT, sourceIdentity);
                if (twrc == TWRC.EndOfList)
                {
                    break;
                } 
                if (twrc != TWRC.Success)
                {
                    return twainDataSourceList;
                }

                twainDataSourceList.Add(new TwainSource(logicalIdentity, sourceIdentity, hookManager));
            }

            return twainDataSourceList;
        }

        internal static TwainSource LookFor(string DeviceName, Identity logicalIdentity, IWindowsMessageHook hookManager)
        {
            // Every source is enumerated first, and the first whose ProductName matches
            // DeviceName, ignoring case, is returned. DeviceName must not be null, because Equals
            // is called on it. Unmatched instances are dropped without Dispose, which leaves
            // nothing open because enumeration opens nothing.
            foreach (TwainSource source in OpenEnumeration(logicalIdentity, hookManager))
            {
                if (!DeviceName.Equals(source.GetSourceIdentity().ProductName, StringComparison.InvariantCultureIgnoreCase))
                    continue;

                TwainSource foundSource = source;
                return foundSource;
            }

            // No match, or no sources at all, returns null.
            return null;
        }

        public void Dispose()
        {
            // Disposing only closes the source. A second call finds STATE_2 and makes no further
            // source call.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected void Dispose(bool disposing)
        {
            // With disposing false nothing happens, so no source call is made on that path.
            if (disposing)
            {
                SourceClose();
            }
        }       

        #endregion

        #region Calls of the manager and of Twain

        // TwainManager and Twain name the members above in their own words.

        internal Identity Identity
        {
            get { return GetSourceIdentity(); }
        }

        internal ScanSettings ScanSettings
        {
            get { return CurrentScanSettings; }
        }

        internal void Log(int level, string message)
        {
            Log_Message(level, message);
        }

        internal void AddOnErrorHandler(EventHandler<ErrorMessageEventArgs> handler)
        {
            SetErrorHandler(handler);
        }

        internal void RemoveOnErrorHandler(EventHandler<ErrorMessageEventArgs> handler)
        {
            RemoveErrorHandler(handler);
        }

        internal void SetManager(TwainManager manager)
        {
            TwainController = manager;
        }

        internal void SetWindowHook(IWindowsMessageHook hook)
        {
            SetHookManager(hook);
        }

        internal void UpdateScanSettings(ScanSettings settings)
        {
            CurrentScanSettings = settings;
        }

        /// <summary>
        /// Despite its name, this reads settings from the source through InitSource. With force
        /// false, it overwrites Settings.Values with the source's values.
        /// </summary>
        internal bool ApplyScanSettings(ScanSettings settings, bool force)
        {
            return InitSource(settings, force);
        }

        /// <summary>
        /// Calls InitSource() with the stored settings and force false.
        /// </summary>
        internal bool UpdateSettingsFromDataSourceCurrentlyEnabled()
        {
            return InitSource();
        }

        internal bool EnableSource(ScanSettings settings)
        {
            return Enable(settings);
        }

        /// <summary>
        /// Skips OpenSource and the document checks of Enable, so the source must already be in
        /// STATE_3.
        /// </summary>
        internal bool EnableScanSourceUI(ScanSettings settings)
        {
            return EnableImageTransfer(settings);
        }

        internal bool EnableSourceUIOnly()
        {
            return EnableUserInterfaceOnly();
        }

        /// <summary>
        /// Takes an enabled source back to open (MSG.DISABLEDS).
        /// </summary>
        internal bool DisableScanSourceUI()
        {
            // Unlike SourceClose, a failed disable here returns false and leaves State at STATE_4.
            // A successful one moves to STATE_3 without closing the source.
            if (TwainController.State != TWSTATE.STATE_4)
                return false;
            ControlDS_INPUT_ENABLE disableIn = new ControlDS_INPUT_ENABLE();
            if (DsmPassThrough.Call(Twain.UseTwain32Manager, logicalIdentity, GetSourceIdentity(), DG.CONTROL, DAT.USERINTERFACE, MSG.DISABLEDS, disableIn) != TWRC.Success)
                return false;
            TwainController.State = TWSTATE.STATE_3;
            return true;
        }

        internal bool ReleaseTwainResources()
        {
            return SourceClose();
        }

        internal CapabilityValues GetCapability(CapabilityValues capRequest)
        {
            return CapabilityGet(capRequest);
        }

        internal CapabilityValues SetCapability(CapabilityValues capRequest)
        {
            return CapabilitySet(capRequest);
        }

        internal Identity GetIdentity()
        {
            return GetSourceIdentity();
        }

        internal bool SupportsDuplex()
        {
            // Returns the cached enabled flag from IsDuplexEnabled; the source is not queried.
            return IsDuplexEnabled();
        }

        internal static TwainSource EstablishDefaultSource(Identity logicalIdentity, IWindowsMessageHook hookManager)
        {
            // EstablishDefaultSource and GetDefaultSource both build the default source through
            // Open and may return null.
            return Open(logicalIdentity, hookManager);
        }

        internal static TwainSource GetDefaultSource(Identity logicalIdentity, IWindowsMessageHook hookManager)
        {
            return Open(logicalIdentity, hookManager);
        }

        internal static TwainSource GetSource(string DeviceName, Identity logicalIdentity, IWindowsMessageHook hookManager)
        {
            return LookFor(DeviceName, logicalIdentity, hookManager);
        }

        internal static List<TwainSource> GetSources(Identity logicalIdentity, IWindowsMessageHook hookManager)
        {
            return OpenEnumeration(logicalIdentity, hookManager);
        }

        #endregion
    }
}
