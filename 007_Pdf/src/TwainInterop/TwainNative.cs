/*
 * Declares P/Invoke entry points into twain_32.dll, each bound to the same ordinal-1 export under
 * a different managed signature, so one native function can be called with whatever data structure
 * an operation needs. Every call passes the caller's identity first, then either a zero pointer or
 * a source identity, then the DG, DAT and MSG values that select the operation, and returns a TWRC
 * code.
 */
using System;
using System.Runtime.InteropServices;
using CyraNia.Shared.ImgScan.Twain;
using Native.Twain;
using Twain.Identity;
using Twain.CapabilityNames;
using Twain.CapabilityBlocks;
using Twain.MemoryBlocks;
using Twain.Extended;
using Twain.Files;
using Twain.Versions;
using Twain.ExtImage;
using Twain.Pending;
using Twain.Arrays;
using Twain.Memory;
using Twain.Messaging;

namespace TwainInterop
{
	internal static class TwainNative
	{
		/// <summary>
		/// A zero second argument addresses the manager rather than a source; the parent handle
		/// goes by ref, so native code receives the address of the caller's IntPtr variable.
		/// </summary>
		[DllImport("twain_32.dll", EntryPoint = "#1")]
		internal static extern TWRC DsmParent([In][Out] TwainIdentity origin, IntPtr zero, DG dg, DAT dat, MSG msg, ref IntPtr parent);

		/// <summary>
		/// Same signature as DsmEntryIdentity below; both marshal the identity in and back out so
		/// the native side can fill in its fields.
		/// </summary>
		[DllImport("twain_32.dll", EntryPoint = "#1")]
		internal static extern TWRC DsmIdentity([In][Out] TwainIdentity origin, IntPtr zero, DG dg, DAT dat, MSG msg, [In][Out] TwainIdentity identity);

		/// <summary>
		/// The entry point always takes six arguments; the zero pointer fills the destination slot.
		/// </summary>
		[DllImport("twain_32.dll", EntryPoint = "#1")]
		internal static extern TWRC DsmEntryIdentity([In][Out] TwainIdentity origin, IntPtr zero, DG dg, DAT dat, MSG msg, [In][Out] TwainIdentity identity);

		/// <summary>
		/// The capability block has no In or Out attributes, so its copy-back follows the default
		/// marshalling for its type.
		/// </summary>
		[DllImport("twain_32.dll", EntryPoint = "#1")]
		internal static extern TWRC DsCapability([In][Out] TwainIdentity origin, [In][Out] TwainIdentity source, DG dg, DAT dat, MSG msg, CapabilityBlock capability);

		/// <summary>
		/// With In and Out, native changes to the image-info block are copied back after the call
		/// returns.
		/// </summary>
		[DllImport("twain_32.dll", EntryPoint = "#1")]
		internal static extern TWRC DsImageInfo([In][Out] TwainIdentity origin, [In][Out] TwainIdentity source, DG dg, DAT dat, MSG msg, [In][Out] ImageInfoBlock imageInfo);

		/// <summary>
		/// This form takes ImageInfoBlock by ref, so the native side works through the address of
		/// the caller's variable.
		/// </summary>
		[DllImport("twain_32.dll", EntryPoint = "#1")]
		internal static extern TWRC DsImageInfoRef([In][Out] TwainIdentity origin, [In][Out] TwainIdentity source, DG dg, DAT dat, MSG msg, ref ImageInfoBlock imageInfo);

		/// <summary>
		/// The source identity is In only, so any native changes to it are not copied back; only
		/// origin and capabilityName return changes.
		/// </summary>
		[DllImport("twain_32.dll", EntryPoint = "#1")]
		internal static extern TWRC DsCapabilityName([In][Out] TwainIdentity origin, [In] TwainIdentity source, DG dg, DAT dat, MSG msg, [In][Out] CapabilityName capabilityName);

		[DllImport("twain_32.dll", EntryPoint = "#1")]
		internal static extern TWRC DsExtended([In][Out] TwainIdentity origin, [In][Out] TwainIdentity source, DG dg, DAT dat, MSG msg, [In][Out] ExtendedBlock extended);

		[DllImport("twain_32.dll", EntryPoint = "#1")]
		internal static extern TWRC DsHandle([In][Out] TwainIdentity origin, [In] TwainIdentity source, DG dg, DAT dat, MSG msg, ref IntPtr handle);

		/// <summary>
		/// Shares the PendingBlock type with DsPending and DsPendingEx; the DG, DAT and MSG values
		/// alone decide which operation runs.
		/// </summary>
		[DllImport("twain_32.dll", EntryPoint = "#1")]
		internal static extern TWRC DsStatus([In][Out] TwainIdentity origin, [In] TwainIdentity source, DG dg, DAT dat, MSG msg, [In][Out] PendingBlock status);

		/// <summary>
		/// ParentBlock and LayoutBlock go by ref, so the native side can write results into them.
		/// </summary>
		[DllImport("twain_32.dll", EntryPoint = "#1")]
		internal static extern TWRC DsParentBlock([In][Out] TwainIdentity origin, [In] TwainIdentity source, DG dg, DAT dat, MSG msg, ref ParentBlock parent);

		[DllImport("twain_32.dll", EntryPoint = "#1")]
		internal static extern TWRC DsLayout([In][Out] TwainIdentity origin, [In] TwainIdentity source, DG dg, DAT dat, MSG msg, ref LayoutBlock layout);

		[DllImport("twain_32.dll", EntryPoint = "#1")]
		internal static extern TWRC DsExtImage([In][Out] TwainIdentity origin, [In] TwainIdentity source, DG dg, DAT dat, MSG msg, [In][Out] ExtImageBlock extImage);

		/// <summary>
		/// The array descriptor passes by ref, so native writes reach the caller's variable.
		/// </summary>
		[DllImport("twain_32.dll", EntryPoint = "#1")]
		internal static extern TWRC DsArray([In][Out] TwainIdentity origin, [In] TwainIdentity source, DG dg, DAT dat, MSG msg, ref TwainArray array);

		[DllImport("twain_32.dll", EntryPoint = "#1")]
		internal static extern TWRC DsMemory([In][Out] TwainIdentity origin, [In] TwainIdentity source, DG dg, DAT dat, MSG msg, [In][Out] MemoryBlock memory);

		[DllImport("twain_32.dll", EntryPoint = "#1")]
		internal static extern TWRC DsPending([In][Out] TwainIdentity origin, [In] TwainIdentity source, DG dg, DAT dat, MSG msg, [In][Out] PendingBlock pending);

		/// <summary>
		/// Identical in signature to DsPending; only the managed name differs.
		/// </summary>
		[DllImport("twain_32.dll", EntryPoint = "#1")]
		internal static extern TWRC DsPendingEx([In][Out] TwainIdentity origin, [In] TwainIdentity source, DG dg, DAT dat, MSG msg, [In][Out] PendingBlock pending);

		[DllImport("twain_32.dll", EntryPoint = "#1")]
		internal static extern TWRC DsMessage([In][Out] TwainIdentity origin, [In] TwainIdentity source, DG dg, DAT dat, MSG msg, [In][Out] TwainMessage message);

		/// <summary>
		/// Both identities pass by reference, and the memory reference is copied in and back out.
		/// </summary>
		[DllImport("twain_32.dll", EntryPoint = "#1")]
		internal static extern TWRC DsMemoryReference([In][Out] TwainIdentity origin, [In] TwainIdentity source, DG dg, DAT dat, MSG msg, [In][Out] MemoryReference memoryReference);
	}
}
