/*
 * Binds managed signatures to the single entry point of the TWAIN data source manager, imported by
 * ordinal from TWAINDSM.dll, so every method here calls the same native function. Each declaration
 * is one marshaling shape for that function's six arguments. These are the origin identity, a
 * destination (a raw pointer or a source TwainIdentity), the DG, DAT and MSG codes, and a data
 * argument whose managed type decides how it is passed. Callers pick the declaration whose data
 * type fits the DAT they send, and read the outcome from the returned TWRC.
 */
namespace ScannerNative
{
    using System.Runtime.InteropServices;

    using CyraNia.Shared.ImgScan.Twain;
    using Native.Twain;
    using Twain.CapabilityBlocks;
    using Twain.CapabilityNames;
    using Twain.EventBlocks;
    using Twain.ExtImage;
    using Twain.Extended;
    using Twain.Files;
    using Twain.Identity;
    using Twain.MemoryBlocks;
    using Twain.Pending;
    using Twain.Versions;

    /// <summary>
    /// Each shape gets its own name because several differ only in attributes or not at all, for
    /// example DsmCallIdentityOut and DsmCallIdentityOnly, and C# cannot overload on that.
    /// </summary>
    internal static class ScannerNativeMethods
    {
        /// <summary>
        /// EntryPoint "#1" selects the export by ordinal rather than by name. The ref IntPtr data
        /// passes the address of the caller's variable, so the DSM can write a handle back into it.
        /// </summary>
        [DllImport("TWAINDSM.dll", EntryPoint = @"#1")]
        internal static extern TWRC DsmCallHandleRef([In, Out] TwainIdentity origin, global::System.IntPtr parent, DG group, DAT dataType, MSG message, ref global::System.IntPtr data);

        /// <summary>
        /// EventBlock is marshaled in and copied back out, so fields the DSM fills are visible on
        /// the managed object after the call.
        /// </summary>
        [DllImport("TWAINDSM.dll", EntryPoint = @"#1")]
        internal static extern TWRC DsmCallEvent([In, Out] TwainIdentity origin, global::System.IntPtr parent, DG group, DAT dataType, MSG message, [In, Out] EventBlock data);

        /// <summary>
        /// Data is [In, Out], so identity fields the DSM writes are copied back into the managed
        /// TwainIdentity.
        /// </summary>
        [DllImport("TWAINDSM.dll", EntryPoint = @"#1")]
        internal static extern TWRC DsmCallIdentityOut([In, Out] TwainIdentity origin, global::System.IntPtr parent, DG group, DAT dataType, MSG message, [In, Out] TwainIdentity data);

        /// <summary>
        /// The entry point always takes six arguments; a zero pointer fills the destination slot.
        /// </summary>
        [DllImport("TWAINDSM.dll", EntryPoint = @"#1")]
        internal static extern TWRC DsmCallIdentityOnly([In, Out] TwainIdentity origin, global::System.IntPtr zero, DG group, DAT dataType, MSG message, [In, Out] TwainIdentity data);

        /// <summary>
        /// Data has no direction attribute, so it is marshaled with the default direction for its
        /// type, unlike the [In, Out] data of its neighbours.
        /// </summary>
        [DllImport("TWAINDSM.dll", EntryPoint = @"#1")]
        internal static extern TWRC DsmCallCapability([In, Out] TwainIdentity origin, [In, Out] TwainIdentity source, DG group, DAT dataType, MSG message, CapabilityBlock data);

        /// <summary>
        /// This is the class form of image info; DsmCallImageInfoRef below passes the same type by
        /// ref instead.
        /// </summary>
        [DllImport("TWAINDSM.dll", EntryPoint = @"#1")]
        internal static extern TWRC DsmCallImageInfo([In, Out] TwainIdentity origin, [In, Out] TwainIdentity source, DG group, DAT dataType, MSG message, [In, Out] ImageInfoBlock data);

        [DllImport("TWAINDSM.dll", EntryPoint = @"#1")]
        internal static extern TWRC DsmCallImageInfoRef([In, Out] TwainIdentity origin, [In, Out] TwainIdentity source, DG group, DAT dataType, MSG message, ref ImageInfoBlock data);

        /// <summary>
        /// The source is [In] only here and in every declaration from DsmCallHandleIn onward, so
        /// the marshaler is not asked to copy it back. DsmCallExtended keeps [In, Out].
        /// </summary>
        [DllImport("TWAINDSM.dll", EntryPoint = @"#1")]
        internal static extern TWRC DsmCallSetup([In, Out] TwainIdentity origin, [In] TwainIdentity source, DG group, DAT dataType, MSG message, [In, Out] CapabilityName data);

        [DllImport("TWAINDSM.dll", EntryPoint = @"#1")]
        internal static extern TWRC DsmCallExtended([In, Out] TwainIdentity origin, [In, Out] TwainIdentity source, DG group, DAT dataType, MSG message, [In, Out] ExtendedBlock data);

        /// <summary>
        /// This uses the same ref IntPtr data as DsmCallHandleRef, but it is addressed to a source
        /// identity instead of a pointer.
        /// </summary>
        [DllImport("TWAINDSM.dll", EntryPoint = @"#1")]
        internal static extern TWRC DsmCallHandleIn([In, Out] TwainIdentity origin, [In] TwainIdentity source, DG group, DAT dataType, MSG message, ref global::System.IntPtr data);

        /// <summary>
        /// DsmCallStatus, DsmCallPending and DsmCallPendingAlt share one signature and differ only
        /// in name.
        /// </summary>
        [DllImport("TWAINDSM.dll", EntryPoint = @"#1")]
        internal static extern TWRC DsmCallStatus([In, Out] TwainIdentity origin, [In] TwainIdentity source, DG group, DAT dataType, MSG message, [In, Out] PendingBlock data);

        /// <summary>
        /// ParentBlock here and LayoutBlock next go by ref, so the DSM reads and writes the
        /// caller's own variable.
        /// </summary>
        [DllImport("TWAINDSM.dll", EntryPoint = @"#1")]
        internal static extern TWRC DsmCallParentRef([In, Out] TwainIdentity origin, [In] TwainIdentity source, DG group, DAT dataType, MSG message, ref ParentBlock data);

        [DllImport("TWAINDSM.dll", EntryPoint = @"#1")]
        internal static extern TWRC DsmCallLayoutRef([In, Out] TwainIdentity origin, [In] TwainIdentity source, DG group, DAT dataType, MSG message, ref LayoutBlock data);

        [DllImport("TWAINDSM.dll", EntryPoint = @"#1")]
        internal static extern TWRC DsmCallExtImage([In, Out] TwainIdentity origin, [In] TwainIdentity source, DG group, DAT dataType, MSG message, [In, Out] ExtImageBlock data);

        /// <summary>
        /// TwainArray is named by its full namespace because no using directive brings it in, and
        /// the file-related types below are named the same way.
        /// </summary>
        [DllImport("TWAINDSM.dll", EntryPoint = @"#1")]
        internal static extern TWRC DsmCallTransferRef([In, Out] TwainIdentity origin, [In] TwainIdentity source, DG group, DAT dataType, MSG message, ref Twain.Arrays.TwainArray data);

        [DllImport("TWAINDSM.dll", EntryPoint = @"#1")]
        internal static extern TWRC DsmCallMemory([In, Out] TwainIdentity origin, [In] TwainIdentity source, DG group, DAT dataType, MSG message, [In, Out] MemoryBlock data);

        [DllImport("TWAINDSM.dll", EntryPoint = @"#1")]
        internal static extern TWRC DsmCallPending([In, Out] TwainIdentity origin, [In] TwainIdentity source, DG group, DAT dataType, MSG message, [In, Out] PendingBlock data);

        [DllImport("TWAINDSM.dll", EntryPoint = @"#1")]
        internal static extern TWRC DsmCallPendingAlt([In, Out] TwainIdentity origin, [In] TwainIdentity source, DG group, DAT dataType, MSG message, [In, Out] PendingBlock data);

        [DllImport("TWAINDSM.dll", EntryPoint = @"#1")]
        internal static extern TWRC DsmCallFile([In, Out] TwainIdentity origin, [In] TwainIdentity source, DG group, DAT dataType, MSG message, [In, Out] Twain.Messaging.TwainMessage data);

        /// <summary>
        /// MemoryReference data is copied in and back like the other [In, Out] classes.
        /// </summary>
        [DllImport("TWAINDSM.dll", EntryPoint = @"#1")]
        internal static extern TWRC DsmCallFileSpec([In, Out] TwainIdentity origin, [In] TwainIdentity source, DG group, DAT dataType, MSG message, [In, Out] Twain.Memory.MemoryReference data);
    }
}
