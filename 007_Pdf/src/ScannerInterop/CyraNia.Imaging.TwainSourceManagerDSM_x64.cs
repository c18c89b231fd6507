/*
 * Declares managed methods whose parameter lists copy those of the TWAIN source-manager entry
 * declarations in ScannerNativeMethods, most with an extra leading bool. Each body ignores its
 * arguments and returns default(TWRC), the zero value of that enum. Nothing is called, and ref or
 * [In, Out] data comes back as the caller passed it. The methods share no state, so they may be
 * called in any order.
 */
namespace ScannerInterop
{
    using System;
    using System.Runtime.CompilerServices;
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
    /// There is one method per native declaration, and the names pair up by data kind: for example,
    /// ForwardCapabilityPair goes with DsmCallCapability and ForwardTransferByRef with
    /// DsmCallTransferRef.
    /// </summary>
    internal static class ScannerStubs
    {
        /// <summary>
        /// NoInlining keeps the JIT from folding this body into its callers, so every call stays a
        /// distinct method call. The same attribute sits on every method below.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static TWRC ForwardIdentityWithFlag(bool flag, [In, Out] TwainIdentity origin, IntPtr parent, DG group, DAT dataType, MSG message, ref IntPtr data)
        {
            // The zero value of TWRC is returned whatever the inputs, and data, a ref IntPtr,
            // keeps the value the caller passed in.
            return default(TWRC);
        }

        /// <summary>
        /// This is the only method here without the leading bool flag, matching the six-argument
        /// shape of DsmCallEvent with an EventBlock as data.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static TWRC ForwardEventPayload([In, Out] TwainIdentity origin, IntPtr parent, DG group, DAT dataType, MSG message, [In, Out] EventBlock data)
        {
            return default(TWRC);
        }

        /// <summary>
        /// It pairs with the two identity declarations in ScannerNativeMethods, which put an IntPtr
        /// in the second slot and take a TwainIdentity as data.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static TWRC ForwardIdentityPair(bool flag, [In, Out] TwainIdentity origin, IntPtr parent, DG group, DAT dataType, MSG message, [In, Out] TwainIdentity data)
        {
            return default(TWRC);
        }

        /// <summary>
        /// From here on the second slot is a source TwainIdentity rather than a pointer, and every
        /// later method keeps that layout.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static TWRC ForwardCapabilityPair(bool flag, [In, Out] TwainIdentity origin, [In, Out] TwainIdentity source, DG group, DAT dataType, MSG message, CapabilityBlock data)
        {
            return default(TWRC);
        }

        /// <summary>
        /// Image info comes in two shapes: a class passed [In, Out] here, and a ref ImageInfoBlock
        /// in ForwardImageInfoByRef, mirroring DsmCallImageInfo and DsmCallImageInfoRef.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static TWRC ForwardImageInfo(bool flag, [In, Out] TwainIdentity origin, [In, Out] TwainIdentity source, DG group, DAT dataType, MSG message, [In, Out] ImageInfoBlock data)
        {
            return default(TWRC);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static TWRC ForwardImageInfoByRef(bool flag, [In, Out] TwainIdentity origin, [In, Out] TwainIdentity source, DG group, DAT dataType, MSG message, ref ImageInfoBlock data)
        {
            return default(TWRC);
        }

        /// <summary>
        /// The source here is [In] only, as on DsmCallSetup. ForwardExtendedBlock goes back to [In,
        /// Out], and every method after it uses [In].
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static TWRC ForwardSetupBlock(bool flag, [In, Out] TwainIdentity origin, [In] TwainIdentity source, DG group, DAT dataType, MSG message, [In, Out] CapabilityName data)
        {
            return default(TWRC);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static TWRC ForwardExtendedBlock(bool flag, [In, Out] TwainIdentity origin, [In, Out] TwainIdentity source, DG group, DAT dataType, MSG message, [In, Out] ExtendedBlock data)
        {
            return default(TWRC);
        }

        /// <summary>
        /// This mirrors DsmCallHandleIn, which, unlike DsmCallHandleRef, takes a source identity
        /// instead of a window pointer alongside its ref IntPtr data.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static TWRC ForwardHandleByRef(bool flag, [In, Out] TwainIdentity origin, [In] TwainIdentity source, DG group, DAT dataType, MSG message, ref IntPtr data)
        {
            return default(TWRC);
        }

        /// <summary>
        /// ForwardStatusBlock, ForwardPendingBlock and ForwardPendingBlockAlt have identical
        /// signatures and differ only in name, each matching its own native declaration.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static TWRC ForwardStatusBlock(bool flag, [In, Out] TwainIdentity origin, [In] TwainIdentity source, DG group, DAT dataType, MSG message, [In, Out] PendingBlock data)
        {
            return default(TWRC);
        }

        /// <summary>
        /// ParentBlock here and LayoutBlock in the next method go by ref, so the signature lets a
        /// callee write straight into the caller's variable.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static TWRC ForwardParentByRef(bool flag, [In, Out] TwainIdentity origin, [In] TwainIdentity source, DG group, DAT dataType, MSG message, ref ParentBlock data)
        {
            return default(TWRC);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static TWRC ForwardLayoutByRef(bool flag, [In, Out] TwainIdentity origin, [In] TwainIdentity source, DG group, DAT dataType, MSG message, ref LayoutBlock data)
        {
            return default(TWRC);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static TWRC ForwardImageExtBlock(bool flag, [In, Out] TwainIdentity origin, [In] TwainIdentity source, DG group, DAT dataType, MSG message, [In, Out] ExtImageBlock data)
        {
            return default(TWRC);
        }

        /// <summary>
        /// TwainArray is named by its full Twain.Arrays namespace, since no using directive brings
        /// it in.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static TWRC ForwardTransferByRef(bool flag, [In, Out] TwainIdentity origin, [In] TwainIdentity source, DG group, DAT dataType, MSG message, ref Twain.Arrays.TwainArray data)
        {
            return default(TWRC);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static TWRC ForwardMemoryBlock(bool flag, [In, Out] TwainIdentity origin, [In] TwainIdentity source, DG group, DAT dataType, MSG message, [In, Out] MemoryBlock data)
        {
            return default(TWRC);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static TWRC ForwardPendingBlock(bool flag, [In, Out] TwainIdentity origin, [In] TwainIdentity source, DG group, DAT dataType, MSG message, [In, Out] PendingBlock data)
        {
            return default(TWRC);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static TWRC ForwardPendingBlockAlt(bool flag, [In, Out] TwainIdentity origin, [In] TwainIdentity source, DG group, DAT dataType, MSG message, [In, Out] PendingBlock data)
        {
            return default(TWRC);
        }

        /// <summary>
        /// The data types of the two file methods are also fully qualified:
        /// Twain.Messaging.TwainMessage here and Twain.Memory.MemoryReference below.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static TWRC ForwardFileBlock(bool flag, [In, Out] TwainIdentity origin, [In] TwainIdentity source, DG group, DAT dataType, MSG message, [In, Out] Twain.Messaging.TwainMessage data)
        {
            return default(TWRC);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static TWRC ForwardFileSpecBlock(bool flag, [In, Out] TwainIdentity origin, [In] TwainIdentity source, DG group, DAT dataType, MSG message, [In, Out] Twain.Memory.MemoryReference data)
        {
            return default(TWRC);
        }
    }
}
