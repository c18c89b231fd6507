using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using CyraNia.ScanEngine;
using CyraNia.Shared.ImgScan.Twain;
using Xunit;

namespace CyraNia.Tests.Scanning
{
    /// <summary>
    /// The scan engine against the stand-in scanner of stubs/Twain. Twain, the engine's entry, admits
    /// no unsigned caller (and, its marker string being hidden, no caller at all here), so the pages
    /// are fetched as TwainManager fetches them, through the engine's public TWAIN classes.
    /// </summary>
    public class TwainEngineTests : IDisposable
    {
        private readonly Identity m_App = new Identity
        {
            Version = new TwainVersion { MajorNum = 1, Language = LANGUAGE.USA, Country = COUNTRY.USA, Info = "tests" },
            ProtocolMajor = 2,
            ProtocolMinor = 3,
            SupportedGroups = (int)DG.CONTROL | (int)DG.IMAGE | 0x20000000,
            Manufacturer = "CyraNia",
            ProductFamily = "Tests",
            ProductName = "CyraNia.Tests"
        };

        private readonly Identity m_Source = new Identity();

        private IntPtr m_Parent = IntPtr.Zero;

        public TwainEngineTests()
        {
            Twain.UseTwain32Manager = false;
            Assert.Equal(TWRC.SUCCESS, TwainNative.DSM_Entry(false, m_App, IntPtr.Zero, DG.CONTROL, DAT.PARENT, MSG.OPENDSM, ref m_Parent));
            TwainEntryPoint entryPoint = new TwainEntryPoint();
            Assert.Equal(TWRC.SUCCESS, TwainNative.DSM_Entry(m_App, IntPtr.Zero, DG.CONTROL, DAT.ENTRYPOINT, MSG.GET, entryPoint));
            DsmMemory.SetEntryPoint(entryPoint);
            Assert.Equal(TWRC.SUCCESS, TwainNative.DSM_Entry(false, m_App, IntPtr.Zero, DG.CONTROL, DAT.IDENTITY, MSG.OPENDS, m_Source));
        }

        public void Dispose()
        {
            TwainNative.DSM_Entry(false, m_App, IntPtr.Zero, DG.CONTROL, DAT.IDENTITY, MSG.CLOSEDS, m_Source);
            TwainNative.DSM_Entry(false, m_App, IntPtr.Zero, DG.CONTROL, DAT.PARENT, MSG.CLOSEDSM, ref m_Parent);
            DsmMemory.SetEntryPoint(null);
        }

        [Fact]
        public void Acquires_two_pages_of_the_negotiated_size_by_native_transfer()
        {
            Assert.Equal(2, CapabilityRequest.Set(CAPABILITIES.CAP_XFERCOUNT, (short)2, m_App, m_Source).IntegerValue);
            Assert.Equal(TWCC.SUCCESS, CapabilityRequest.Set(CAPABILITIES.CAP_ICAP_PIXELTYPE, (int)ICAP_PIXELTYPE.TWPT_RGB, TWTY.TWTY_UINT16, m_App, m_Source).ConditionCode);
            Assert.Equal(200, CapabilityRequest.Set(CAPABILITIES.CAP_ICAP_XRESOLUTION, 200, TWTY.TWTY_FIX32, m_App, m_Source).IntegerValue);

            ControlDS_INPUT_ENABLE enable = new ControlDS_INPUT_ENABLE { bShowUI = 0, bModalUI = 1, hParent = m_Parent };
            Assert.Equal(TWRC.SUCCESS, TwainNative.DSM_Entry(false, m_App, m_Source, DG.CONTROL, DAT.USERINTERFACE, MSG.ENABLEDS, enable));
            TwainEvent twainEvent = new TwainEvent();
            Assert.Equal(TWRC.DSEVENT, TwainNative.DSM_Entry(false, m_App, m_Source, DG.CONTROL, DAT.EVENT, MSG.PROCESSEVENT, ref twainEvent));
            Assert.Equal(MSG.XFERREADY, twainEvent.Message);

            List<Bitmap> pages = new List<Bitmap>();
            PendingXfers pending = new PendingXfers();
            do
            {
                ImageInfo info = new ImageInfo();
                Assert.Equal(TWRC.SUCCESS, TwainNative.DSM_Entry(false, m_App, m_Source, DG.IMAGE, DAT.IMAGEINFO, MSG.GET, info));
                IntPtr dib = IntPtr.Zero;
                Assert.Equal(TWRC.XFERDONE, TwainNative.DSM_Entry(false, m_App, m_Source, DG.IMAGE, DAT.IMAGENATIVEXFER, MSG.GET, ref dib));
                using (BitmapSource source = new BitmapSource(dib))
                    pages.Add(source.ConvertDib());
                Assert.Equal(TWRC.SUCCESS, TwainNative.DSM_Entry(false, m_App, m_Source, DG.CONTROL, DAT.PENDINGXFERS, MSG.ENDXFER, pending));
            } while (pending.Count != 0 && pages.Count < 5);
            TwainNative.DSM_Entry(false, m_App, m_Source, DG.CONTROL, DAT.USERINTERFACE, MSG.DISABLEDS, enable);

            Assert.Equal(2, pages.Count);
            foreach (Bitmap page in pages)
            {
                // US letter, 8.5 x 11 inches, at 200 x 100 dpi; a white page in 24 bits.
                Assert.Equal(new Size(1700, 1100), page.Size);
                Assert.Equal(PixelFormat.Format24bppRgb, page.PixelFormat);
                Assert.Equal(Color.White.ToArgb(), page.GetPixel(1699, 1099).ToArgb());
                page.Dispose();
            }
        }

        [Fact]
        public void A_capability_the_source_refuses_is_reported_as_an_error()
        {
            CapabilityResponse unsupported = CapabilityRequest.Set(CAPABILITIES.CAP_AUTOSCAN, true, m_App, m_Source);
            Assert.Equal(TWRC.FAILURE, unsupported.ErrorCode);
            Assert.Equal(TWCC.CAPUNSUPPORTED, unsupported.ConditionCode);

            CapabilityResponse badValue = CapabilityRequest.Set(CAPABILITIES.CAP_ICAP_XRESOLUTION, 123, TWTY.TWTY_FIX32, m_App, m_Source);
            Assert.Equal(TWCC.BADVALUE, badValue.ConditionCode);
            Assert.Equal(100, new CapabilityRequest(CAPABILITIES.CAP_ICAP_XRESOLUTION, TWTY.TWTY_FIX32, m_App, m_Source).GetCurrent().IntegerValue);
        }
    }

    public class ScanEngineCallerTests
    {
        [Fact]
        public void The_scan_managers_refuse_an_unsigned_caller()
        {
            Assert.ThrowsAny<Exception>(() => new Twain());
        }
    }
}
