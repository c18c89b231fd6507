using System;
using System.Runtime.InteropServices;
using CyraNia.Shared.ImgScan.Twain;

namespace CyraNia.ScanEngine
{
    /// <summary>
    /// The source manager's single entry point, DSM_Entry. useTwain32Manager picks the old 32-bit
    /// twain_32.dll; otherwise the TWAIN 2 manager twaindsm.dll (the one a 64-bit process has).
    /// The overloads differ only in how the data argument is marshalled.
    /// </summary>
    public static class TwainNative
    {
        private const string Twain32 = "twain_32.dll";
        private const string TwainDsm = "twaindsm.dll";

        [DllImport(Twain32, EntryPoint = "DSM_Entry")] private static extern TWRC Parent32([In, Out] Identity origin, IntPtr zero, DG dg, DAT dat, MSG msg, ref IntPtr data);
        [DllImport(TwainDsm, EntryPoint = "DSM_Entry")] private static extern TWRC ParentDsm([In, Out] Identity origin, IntPtr zero, DG dg, DAT dat, MSG msg, ref IntPtr data);
        [DllImport(Twain32, EntryPoint = "DSM_Entry")] private static extern TWRC Identity32([In, Out] Identity origin, IntPtr zero, DG dg, DAT dat, MSG msg, [In, Out] Identity data);
        [DllImport(TwainDsm, EntryPoint = "DSM_Entry")] private static extern TWRC IdentityDsm([In, Out] Identity origin, IntPtr zero, DG dg, DAT dat, MSG msg, [In, Out] Identity data);
        [DllImport(TwainDsm, EntryPoint = "DSM_Entry")] private static extern TWRC EntryPointDsm([In, Out] Identity origin, IntPtr zero, DG dg, DAT dat, MSG msg, [In, Out] TwainEntryPoint data);
        [DllImport(Twain32, EntryPoint = "DSM_Entry")] private static extern TWRC Handle32([In, Out] Identity origin, [In, Out] Identity dest, DG dg, DAT dat, MSG msg, ref IntPtr data);
        [DllImport(TwainDsm, EntryPoint = "DSM_Entry")] private static extern TWRC HandleDsm([In, Out] Identity origin, [In, Out] Identity dest, DG dg, DAT dat, MSG msg, ref IntPtr data);
        [DllImport(Twain32, EntryPoint = "DSM_Entry")] private static extern TWRC Event32([In, Out] Identity origin, [In, Out] Identity dest, DG dg, DAT dat, MSG msg, ref TwainEvent data);
        [DllImport(TwainDsm, EntryPoint = "DSM_Entry")] private static extern TWRC EventDsm([In, Out] Identity origin, [In, Out] Identity dest, DG dg, DAT dat, MSG msg, ref TwainEvent data);
        [DllImport(Twain32, EntryPoint = "DSM_Entry")] private static extern TWRC ImageInfo32([In, Out] Identity origin, [In, Out] Identity dest, DG dg, DAT dat, MSG msg, [In, Out] ImageInfo data);
        [DllImport(TwainDsm, EntryPoint = "DSM_Entry")] private static extern TWRC ImageInfoDsm([In, Out] Identity origin, [In, Out] Identity dest, DG dg, DAT dat, MSG msg, [In, Out] ImageInfo data);
        [DllImport(Twain32, EntryPoint = "DSM_Entry")] private static extern TWRC Pending32([In, Out] Identity origin, [In, Out] Identity dest, DG dg, DAT dat, MSG msg, [In, Out] PendingXfers data);
        [DllImport(TwainDsm, EntryPoint = "DSM_Entry")] private static extern TWRC PendingDsm([In, Out] Identity origin, [In, Out] Identity dest, DG dg, DAT dat, MSG msg, [In, Out] PendingXfers data);
        [DllImport(Twain32, EntryPoint = "DSM_Entry")] private static extern TWRC FileXfer32([In, Out] Identity origin, [In, Out] Identity dest, DG dg, DAT dat, MSG msg, ref SetupFileXfer data);
        [DllImport(TwainDsm, EntryPoint = "DSM_Entry")] private static extern TWRC FileXferDsm([In, Out] Identity origin, [In, Out] Identity dest, DG dg, DAT dat, MSG msg, ref SetupFileXfer data);
        [DllImport(Twain32, EntryPoint = "DSM_Entry")] private static extern TWRC MemXfer32([In, Out] Identity origin, [In, Out] Identity dest, DG dg, DAT dat, MSG msg, ref SetupMemXfer data);
        [DllImport(TwainDsm, EntryPoint = "DSM_Entry")] private static extern TWRC MemXferDsm([In, Out] Identity origin, [In, Out] Identity dest, DG dg, DAT dat, MSG msg, ref SetupMemXfer data);
        [DllImport(Twain32, EntryPoint = "DSM_Entry")] private static extern TWRC ImageMem32([In, Out] Identity origin, [In, Out] Identity dest, DG dg, DAT dat, MSG msg, [In, Out] ImageMemoryXfer data);
        [DllImport(TwainDsm, EntryPoint = "DSM_Entry")] private static extern TWRC ImageMemDsm([In, Out] Identity origin, [In, Out] Identity dest, DG dg, DAT dat, MSG msg, [In, Out] ImageMemoryXfer data);
        [DllImport(Twain32, EntryPoint = "DSM_Entry")] private static extern TWRC UserInterface32([In, Out] Identity origin, [In, Out] Identity dest, DG dg, DAT dat, MSG msg, [In, Out] ControlDS_INPUT_ENABLE data);
        [DllImport(TwainDsm, EntryPoint = "DSM_Entry")] private static extern TWRC UserInterfaceDsm([In, Out] Identity origin, [In, Out] Identity dest, DG dg, DAT dat, MSG msg, [In, Out] ControlDS_INPUT_ENABLE data);
        [DllImport(Twain32, EntryPoint = "DSM_Entry")] private static extern TWRC Status32([In, Out] Identity origin, [In] Identity dest, DG dg, DAT dat, MSG msg, [In, Out] TwainStatus data);
        [DllImport(TwainDsm, EntryPoint = "DSM_Entry")] private static extern TWRC StatusDsm([In, Out] Identity origin, [In] Identity dest, DG dg, DAT dat, MSG msg, [In, Out] TwainStatus data);
        [DllImport(Twain32, EntryPoint = "DSM_Entry")] private static extern TWRC Capability32([In, Out] Identity origin, [In, Out] Identity dest, DG dg, DAT dat, MSG msg, [In, Out] TwainCapability data);
        [DllImport(TwainDsm, EntryPoint = "DSM_Entry")] private static extern TWRC CapabilityDsm([In, Out] Identity origin, [In, Out] Identity dest, DG dg, DAT dat, MSG msg, [In, Out] TwainCapability data);
        [DllImport(Twain32, EntryPoint = "DSM_Entry")] private static extern TWRC Layout32([In, Out] Identity origin, [In, Out] Identity dest, DG dg, DAT dat, MSG msg, [In, Out] ImageArea data);
        [DllImport(TwainDsm, EntryPoint = "DSM_Entry")] private static extern TWRC LayoutDsm([In, Out] Identity origin, [In, Out] Identity dest, DG dg, DAT dat, MSG msg, [In, Out] ImageArea data);

        /// <summary>DAT_PARENT (OPENDSM/CLOSEDSM) with the window handle.</summary>
        public static TWRC DSM_Entry(bool useTwain32Manager, Identity origin, IntPtr zero, DG dg, DAT dat, MSG msg, ref IntPtr data)
        {
            return useTwain32Manager ? Parent32(origin, zero, dg, dat, msg, ref data) : ParentDsm(origin, zero, dg, dat, msg, ref data);
        }

        /// <summary>DAT_IDENTITY calls addressed to the manager (OPENDS, CLOSEDS, GETDEFAULT, ...).</summary>
        public static TWRC DSM_Entry(bool useTwain32Manager, Identity origin, IntPtr zero, DG dg, DAT dat, MSG msg, Identity data)
        {
            return useTwain32Manager ? Identity32(origin, zero, dg, dat, msg, data) : IdentityDsm(origin, zero, dg, dat, msg, data);
        }

        /// <summary>DAT_ENTRYPOINT: only the TWAIN 2 manager has it.</summary>
        public static TWRC DSM_Entry(Identity origin, IntPtr zero, DG dg, DAT dat, MSG msg, TwainEntryPoint data)
        {
            return EntryPointDsm(origin, zero, dg, dat, msg, data);
        }

        /// <summary>A handle back from the source (native image, file transfer).</summary>
        public static TWRC DSM_Entry(bool useTwain32Manager, Identity origin, Identity dest, DG dg, DAT dat, MSG msg, ref IntPtr data)
        {
            return useTwain32Manager ? Handle32(origin, dest, dg, dat, msg, ref data) : HandleDsm(origin, dest, dg, dat, msg, ref data);
        }

        public static TWRC DSM_Entry(bool useTwain32Manager, Identity origin, Identity dest, DG dg, DAT dat, MSG msg, ref TwainEvent data)
        {
            return useTwain32Manager ? Event32(origin, dest, dg, dat, msg, ref data) : EventDsm(origin, dest, dg, dat, msg, ref data);
        }

        public static TWRC DSM_Entry(bool useTwain32Manager, Identity origin, Identity dest, DG dg, DAT dat, MSG msg, ImageInfo data)
        {
            return useTwain32Manager ? ImageInfo32(origin, dest, dg, dat, msg, data) : ImageInfoDsm(origin, dest, dg, dat, msg, data);
        }

        public static TWRC DSM_Entry(bool useTwain32Manager, Identity origin, Identity dest, DG dg, DAT dat, MSG msg, PendingXfers data)
        {
            return useTwain32Manager ? Pending32(origin, dest, dg, dat, msg, data) : PendingDsm(origin, dest, dg, dat, msg, data);
        }

        public static TWRC DSM_Entry(bool useTwain32Manager, Identity origin, Identity dest, DG dg, DAT dat, MSG msg, ref SetupFileXfer data)
        {
            return useTwain32Manager ? FileXfer32(origin, dest, dg, dat, msg, ref data) : FileXferDsm(origin, dest, dg, dat, msg, ref data);
        }

        public static TWRC DSM_Entry(bool useTwain32Manager, Identity origin, Identity dest, DG dg, DAT dat, MSG msg, ref SetupMemXfer data)
        {
            return useTwain32Manager ? MemXfer32(origin, dest, dg, dat, msg, ref data) : MemXferDsm(origin, dest, dg, dat, msg, ref data);
        }

        public static TWRC DSM_Entry(bool useTwain32Manager, Identity origin, Identity dest, DG dg, DAT dat, MSG msg, ImageMemoryXfer data)
        {
            return useTwain32Manager ? ImageMem32(origin, dest, dg, dat, msg, data) : ImageMemDsm(origin, dest, dg, dat, msg, data);
        }

        public static TWRC DSM_Entry(bool useTwain32Manager, Identity origin, Identity dest, DG dg, DAT dat, MSG msg, ControlDS_INPUT_ENABLE data)
        {
            return useTwain32Manager ? UserInterface32(origin, dest, dg, dat, msg, data) : UserInterfaceDsm(origin, dest, dg, dat, msg, data);
        }

        public static TWRC DSM_Entry(bool useTwain32Manager, Identity origin, Identity dest, DG dg, DAT dat, MSG msg, TwainCapability data)
        {
            return useTwain32Manager ? Capability32(origin, dest, dg, dat, msg, data) : CapabilityDsm(origin, dest, dg, dat, msg, data);
        }

        public static TWRC DSM_Entry(bool useTwain32Manager, Identity origin, Identity dest, DG dg, DAT dat, MSG msg, ImageArea data)
        {
            return useTwain32Manager ? Layout32(origin, dest, dg, dat, msg, data) : LayoutDsm(origin, dest, dg, dat, msg, data);
        }

        /// <summary>DAT_STATUS; a null dest asks the manager itself.</summary>
        public static TWRC DSM_StatusEntry(bool useTwain32Manager, Identity origin, Identity dest, DG dg, DAT dat, MSG msg, TwainStatus data)
        {
            return useTwain32Manager ? Status32(origin, dest, dg, dat, msg, data) : StatusDsm(origin, dest, dg, dat, msg, data);
        }
    }

    /// <summary>
    /// The data source's calls as TwainSource makes them; the same entry point as TwainNative.
    /// </summary>
    internal static class DsmPassThrough
    {
        internal static TWRC Call(bool useTwain32Manager, Identity origin, IntPtr zero, DG dg, DAT dat, MSG msg, Identity data)
        {
            return TwainNative.DSM_Entry(useTwain32Manager, origin, zero, dg, dat, msg, data);
        }

        internal static TWRC Call(bool useTwain32Manager, Identity origin, Identity dest, DG dg, DAT dat, MSG msg, ControlDS_INPUT_ENABLE data)
        {
            return TwainNative.DSM_Entry(useTwain32Manager, origin, dest, dg, dat, msg, data);
        }

        internal static TWRC Call(bool useTwain32Manager, Identity origin, Identity dest, DG dg, DAT dat, MSG msg, ImageArea data)
        {
            return TwainNative.DSM_Entry(useTwain32Manager, origin, dest, dg, dat, msg, data);
        }

        internal static TWRC Call(bool useTwain32Manager, Identity origin, Identity dest, DG dg, DAT dat, MSG msg, TwainCapability data)
        {
            return TwainNative.DSM_Entry(useTwain32Manager, origin, dest, dg, dat, msg, data);
        }
    }
}
