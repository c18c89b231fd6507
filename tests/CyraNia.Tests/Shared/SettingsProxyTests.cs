using System;
using System.Collections.Generic;
using CyraNia.Shared.ImgEdit;
using CyraNia.Shared.ImgScan.Twain;
using CyraNia.Shared.ImgScan.WIA;
using Xunit;

namespace CyraNia.Tests.Shared
{
    /// <summary>
    /// The scanner settings proxies forward every property to the parent object the scan engine
    /// hands them, by name; the parent keeps its own (here: plain int) types.
    /// </summary>
    public class SettingsProxyTests
    {
        public class HostArea
        {
            public int Units { get; set; }
            public float Top { get; set; }
        }

        public class HostValues
        {
            public List<float> XResolutions { get; set; }
            public List<float> YResolutions { get; set; }
        }

        public class HostCapabilities
        {
            public int IcapImageXferMech { get; set; }
            public HostValues IcapCapabilities { get; set; }
            public HostArea IcapAreaRegion { get; set; }
        }

        [Fact]
        public void TwainImageCapabilities_ReadAndWriteThroughTheParent()
        {
            HostCapabilities host = new HostCapabilities { IcapImageXferMech = 1, IcapAreaRegion = new HostArea { Top = 2.5f } };
            ImageCapabilities capabilities = new ImageCapabilities(host);

            Assert.Equal(ICAP_XFERMECH.TWSX_FILE, capabilities.ImageXferMech);
            capabilities.ImageXferMech = ICAP_XFERMECH.TWSX_MEMORY;
            Assert.Equal(2, host.IcapImageXferMech);

            Assert.Equal(2.5f, capabilities.AreaRegion.Top);
            capabilities.AreaRegion.Units = ICAP_UNITS.TWUN_CENTIMETERS;
            Assert.Equal(1, host.IcapAreaRegion.Units);

            // The capability values object is made from the parent's declared type and shares
            // its resolution lists.
            capabilities.ICapabilitiesValues.XResolutions = new List<float> { 300f };
            Assert.Equal(new List<float> { 300f }, capabilities.ICapabilitiesValues.XResolutions);
        }

        [Fact]
        public void WiaSettings_ReadOnlyPropertiesRefuseWritesOnlyInDesignMode()
        {
            WIAValues values = new WIAValues(true);
            values.WIADeviceSettings.DeviceName = "Scanner";
            values.WIAImageSettings.ItemName = "Top";
            values.WIAImageSettings.PageSize = PageSize.A4;
            Assert.Equal(string.Empty, values.WIADeviceSettings.DeviceName);
            Assert.Equal(string.Empty, values.WIAImageSettings.ItemName);
            Assert.Equal(PageSize.A4, values.WIAImageSettings.PageSize);

            values.SetInternalValue(false);
            values.WIADeviceSettings.DeviceName = "Scanner";
            values.WIAImageSettings.ItemName = "Top";
            Assert.Equal("Scanner", values.WIADeviceSettings.DeviceName);
            Assert.Equal("Top", values.WIAImageSettings.ItemName);
        }

        public class HostCaptureSize
        {
            public int Width { get; set; }
            public int Height { get; set; }
        }

        [Fact]
        public void CameraCaptureSizes_TheKeptListIsRefilledFromTheDevicesList()
        {
            // As ICCamera.CaptureSizes passes them: the device's list, then the list it keeps.
            List<HostCaptureSize> device = new List<HostCaptureSize> { new HostCaptureSize { Width = 640, Height = 480 }, new HostCaptureSize { Width = 320, Height = 240 } };
            List<HostCaptureSize> kept = new List<HostCaptureSize> { new HostCaptureSize { Width = 160, Height = 120 } };
            CyraNia.Utilities.Reflection.Helper.CopyListObject(device, kept);

            Assert.Equal(2, kept.Count);
            Assert.Equal(640, kept[0].Width);
            Assert.Equal(240, kept[1].Height);
            Assert.NotSame(device[0], kept[0]);
        }

        public class HostReading
        {
            public int Level { get; set; }
            public string Label { get { return "Level " + Level; } }
            public int this[int step] { get { return Level * step; } }
            public int Step { get; set; }
        }

        [Fact]
        public void CopyObject_SkipsGetOnlyPropertiesAndIndexers()
        {
            // As ICCamera's capability getters copy the device's object into the one they keep.
            HostReading kept = new HostReading();
            CyraNia.Utilities.Reflection.Helper.CopyObject(new HostReading { Level = 4, Step = 2 }, kept);

            Assert.Equal(4, kept.Level);
            Assert.Equal(2, kept.Step);
        }

        [Fact]
        public void TwainCustomCapabilities_KeepTheNumberInTheirObjectValue()
        {
            // CustomCapabilities copies each of the parent's entries with Helper.CopyObject.
            CapabilityValues copy = new CapabilityValues();
            CyraNia.Utilities.Reflection.Helper.CopyObject(new CapabilityValues { CustomCapability = 0x8001, Value = 3 }, copy);

            Assert.Equal(0x8001, copy.CustomCapability);
            Assert.Equal(3, copy.Value);
        }

        public class HostEngine
        {
            public event EventHandler Done;
            public void RaiseDone() { if (Done != null) Done(this, EventArgs.Empty); }
        }

        public class HostListener
        {
            public int Calls;
            public void OnDone(object sender, EventArgs e) { Calls++; }
        }

        [Fact]
        public void EngineHandlers_RemovingOneEnginesHandlersKeepsTheOthers()
        {
            // As ICOCREngine attaches to its own engine and removes that engine's handlers at Dispose.
            HostEngine first = new HostEngine(), second = new HostEngine();
            HostListener listener = new HostListener();
            CyraNia.Utilities.Reflection.Helper.AddEventHandler(first, "Done", listener, "OnDone");
            CyraNia.Utilities.Reflection.Helper.AddEventHandler(second, "Done", listener, "OnDone");
            CyraNia.Utilities.Reflection.Helper.RemoveEventHandlers(first);
            first.RaiseDone();
            second.RaiseDone();
            Assert.Equal(1, listener.Calls);

            CyraNia.Utilities.Reflection.Helper.RemoveEventHandlers(second);
            second.RaiseDone();
            Assert.Equal(1, listener.Calls);
        }

        public class HostZone
        {
            public float X { get; set; }
            public float Y { get; set; }
            public float Width { get; set; }
            public float Height { get; set; }
        }

        public class HostComparable
        {
            public HostZone ImageZone { get; set; }
        }

        [Fact]
        public void ComparableImage_ZoneIsTheParentsZoneProperty()
        {
            HostComparable host = new HostComparable { ImageZone = new HostZone { X = 1, Y = 2, Width = 30, Height = 40 } };
            ICRectangle zone = new ICComparableImage(host).ImageZone;

            Assert.Equal(30f, zone.Width);
            zone.Height = 45;
            Assert.Equal(45f, host.ImageZone.Height);
            Assert.True(new ICComparableImage().ImageZone.IsEmpty);
        }
    }
}
