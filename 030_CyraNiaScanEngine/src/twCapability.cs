/*
 * Wraps the TWAIN capability triplet (DataGroup.Control, DataArgumentTypes.Capability) sent
 * through twain_32.Capability, using the origin and destination identities held by the parent
 * Twain's MsgPump. The thin public methods send one message each and hand back the return code.
 * GetValue, GetCurrentValue and the int QuerySupport then decode the container handle the source
 * fills in: the container type picks a private reader. Each reader locks the handle with
 * GlobalLock, walks it with a running byte offset that every Read helper advances by the size it
 * consumed, and unlocks it before returning.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.VisualBasic.CompilerServices;

namespace CyraNia.ScanEngine
{
	/// <summary>
	/// One instance belongs to a Twain object and uses that object's message pump and operation
	/// triplets for every call.
	/// </summary>
	public class twCapability
	{
		/// <summary>
		/// Holds the reference to the owning Twain rather than copies of its identities, so each
		/// call reads MsgPump.pOrigin and pDest as they are at that moment.
		/// </summary>
		private Twain _twain;

		/// <summary>
		/// Parent is taken by ref, but only its current reference is stored; reassigning the
		/// caller's variable later does not change this instance.
		/// </summary>
		public twCapability(ref Twain Parent)
		{
			_twain = Parent;
		}

		/// <summary>
		/// Sends the Get message and returns the raw return code; decoding cap.hContainer is left
		/// to the caller.
		/// </summary>
		public Enumerations.ReturnCode Get(DataStructures.twCapability Cap)
		{
			return DllImports.twain_32.Capability(_twain.MsgPump.pOrigin, _twain.MsgPump.pDest, Enumerations.DataGroup.Control, Enumerations.DataArgumentTypes.Capability, Enumerations.Message.Get, Cap);
		}

		public Enumerations.ReturnCode GetCurrent(DataStructures.twCapability Cap)
		{
			return DllImports.twain_32.Capability(_twain.MsgPump.pOrigin, _twain.MsgPump.pDest, Enumerations.DataGroup.Control, Enumerations.DataArgumentTypes.Capability, Enumerations.Message.GetCurrent, Cap);
		}

		public Enumerations.ReturnCode GetDefault(DataStructures.twCapability Cap)
		{
			return DllImports.twain_32.Capability(_twain.MsgPump.pOrigin, _twain.MsgPump.pDest, Enumerations.DataGroup.Control, Enumerations.DataArgumentTypes.Capability, Enumerations.Message.GetDefault, Cap);
		}

		public Enumerations.ReturnCode QuerySupport(DataStructures.twCapability Cap)
		{
			return DllImports.twain_32.Capability(_twain.MsgPump.pOrigin, _twain.MsgPump.pDest, Enumerations.DataGroup.Control, Enumerations.DataArgumentTypes.Capability, Enumerations.Message.QuerySupport, Cap);
		}

		/// <summary>
		/// Converts the enum to its ushort id and defers to the bit-flag overload.
		/// </summary>
		public int QuerySupport(Enumerations.Capability Capability)
		{
			return QuerySupport((ushort)Capability);
		}

		/// <summary>
		/// Returns the capability's support flags as an int, or 0 when the query fails or the
		/// answer is not a one-value container.
		/// </summary>
		public int QuerySupport(ushort aCapId)
		{
			// Opens the data source first so the QuerySupport message has a destination to go to.
			_twain.OperationTriplets.Control.Identity.OpenDs();

			int support = 0;
			DataStructures.twCapability cap = new DataStructures.twCapability(aCapId);

			if (QuerySupport(cap) == Enumerations.ReturnCode.Success)
			{
				if (cap.ConType == Enumerations.Containers.twOneValue)
				{
					// The one-value item is read according to its item type here, and Conversions.ToInteger
					// turns the boxed result into an int for the bit tests.
					int flags = Conversions.ToInteger(ReadOneValue(aCapId, cap).Item);
					// Only bits 1, 2, 4, 8 and 16 are copied, so the result equals flags & 31; for
					// example flags 35 (32 + 2 + 1) gives support 3, dropping bit 32.
					if ((flags & 1) != 0)
					{
						support += 1;
					}
					if ((flags & 8) != 0)
					{
						support += 8;
					}
					if ((flags & 4) != 0)
					{
						support += 4;
					}
					if ((flags & 16) != 0)
					{
						support += 16;
					}
					if ((flags & 2) != 0)
					{
						support += 2;
					}
					return support;
				}

				// For a non-one-value answer the container type is traced and 0 is returned; ids
				// below 8000 are logged by enum name, the rest as a number.
				if (aCapId < 8000)
				{
					MyTrace.Write(p.bq(-1195588313) + ((ushort)cap.ConType).ToString() + p.bq(-1195588160) + Enum.GetName(typeof(Enumerations.Capability), aCapId), TraceLevelEnum.Information);
				}
				else
				{
					MyTrace.Write(p.bq(-1195588313) + ((ushort)cap.ConType).ToString() + p.bq(-1195588131) + aCapId.ToString(), TraceLevelEnum.Information);
				}
			}
			else
			{
				MyTrace.WriteLine(p.bq(-1195588124), TraceLevelEnum.Error);
			}
			return support;
		}

		/// <summary>
		/// Tests one flag against the decoded mask; with support 3 and a SupportOp of value 2, 3
		/// &amp; 2 = 2, so true.
		/// </summary>
		public bool QuerySupport(ushort aCapId, Enumerations.QuerySupport SupportOp)
		{
			return (QuerySupport(aCapId) & (int)SupportOp) != 0;
		}

		public bool QuerySupport(Enumerations.Capability Capability, Enumerations.QuerySupport SupportOp)
		{
			return QuerySupport((ushort)Capability, SupportOp);
		}

		/// <summary>
		/// Unlike the other senders, this one returns a bool: the return code is passed to
		/// Status.RcCc together with a label built from cap.Cap, and RcCc's result is returned.
		/// </summary>
		public bool Set(DataStructures.twCapability cap)
		{
			Enumerations.ReturnCode rc = DllImports.twain_32.Capability(_twain.MsgPump.pOrigin, _twain.MsgPump.pDest, Enumerations.DataGroup.Control, Enumerations.DataArgumentTypes.Capability, Enumerations.Message.Set, cap);
			return _twain.OperationTriplets.Control.Status.RcCc(p.bq(-1195588097) + cap.Cap.ToString(), rc, -1, false);
		}

		public Enumerations.ReturnCode Reset(DataStructures.twCapability cap)
		{
			return DllImports.twain_32.Capability(_twain.MsgPump.pOrigin, _twain.MsgPump.pDest, Enumerations.DataGroup.Control, Enumerations.DataArgumentTypes.Capability, Enumerations.Message.Reset, cap);
		}

		/// <summary>
		/// Returns the value text from a Get, or string.Empty when the call fails or the container
		/// type matches no case.
		/// </summary>
		public string GetValue(ushort aCapId)
		{
			DataStructures.twCapability cap = new DataStructures.twCapability((Enumerations.Capability)aCapId);
			Enumerations.ReturnCode rc = DllImports.twain_32.Capability(_twain.MsgPump.pOrigin, _twain.MsgPump.pDest, Enumerations.DataGroup.Control, Enumerations.DataArgumentTypes.Capability, Enumerations.Message.Get, cap);
			if (rc == Enumerations.ReturnCode.Success)
			{
				// Array and enumeration results come from those structures' own ToString; a range
				// yields only its CurrentValue, so a range with current value 300 returns "300".
				switch (cap.ConType)
				{
					case Enumerations.Containers.twArray:
						return ReadArray(aCapId, cap).ToString();
					case Enumerations.Containers.twEnum:
						return ReadEnumeration(aCapId, cap).ToString();
					case Enumerations.Containers.twOneValue:
						return ReadOneValue(aCapId, cap).Item.ToString();
					case Enumerations.Containers.twRange:
						return ReadRange(aCapId, cap).CurrentValue.ToString();
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// Same decoding as GetValue, but sends GetCurrent, so the text reflects the source's
		/// current setting.
		/// </summary>
		public string GetCurrentValue(ushort aCapId)
		{
			DataStructures.twCapability cap = new DataStructures.twCapability((Enumerations.Capability)aCapId);
			Enumerations.ReturnCode rc = DllImports.twain_32.Capability(_twain.MsgPump.pOrigin, _twain.MsgPump.pDest, Enumerations.DataGroup.Control, Enumerations.DataArgumentTypes.Capability, Enumerations.Message.GetCurrent, cap);
			if (rc == Enumerations.ReturnCode.Success)
			{
				switch (cap.ConType)
				{
					case Enumerations.Containers.twArray:
						return ReadArray(aCapId, cap).ToString();
					case Enumerations.Containers.twEnum:
						return ReadEnumeration(aCapId, cap).ToString();
					case Enumerations.Containers.twOneValue:
						return ReadOneValue(aCapId, cap).Item.ToString();
					case Enumerations.Containers.twRange:
						return ReadRange(aCapId, cap).CurrentValue.ToString();
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// Builds the exception text for an item type a reader cannot decode, naming the capability
		/// by enum name for ids below 32768 and by hex id otherwise, so id 32769 appears as 8001.
		/// </summary>
		private static string UnsupportedTypeMessage(string prefix, ushort aCapId, DataStructures.twCapability cap, Enumerations.ItemType itemType)
		{
			string message = prefix + ((ushort)itemType).ToString() + p.bq(-1195585141);
			if (aCapId < 32768)
			{
				message += Enum.GetName(typeof(Enumerations.Capability), cap.Cap);
			}
			else
			{
				message = message + p.bq(-1195589108) + aCapId.ToString("X");
			}
			return message;
		}

		/// <summary>
		/// The array container is laid out as a 2-byte item type, a 4-byte item count and then the
		/// items back to back, so the first item starts at offset 6.
		/// </summary>
		private static DataStructures.twArray ReadArray(ushort aCapId, DataStructures.twCapability cap)
		{
			DataStructures.twArray result = new DataStructures.twArray();
			int offset = 0;

			if (aCapId < 32768)
			{
				MyTrace.WriteLine(p.bq(-1195588220) + Enum.GetName(typeof(Enumerations.Capability), cap.Cap), TraceLevelEnum.Information);
			}
			else
			{
				MyTrace.WriteLine(p.bq(-1195588184) + aCapId.ToString("X"), TraceLevelEnum.Information);
			}

			// The locked pointer is valid only until GlobalUnlock below, so all reads happen
			// between the two calls.
			IntPtr pointer = DllImports.kernel32.GlobalLock(cap.hContainer);
			// A checked cast, so an item type read as a negative short, for example 0x8000 read as
			// -32768, throws OverflowException instead of wrapping.
			result.ItemType = (Enumerations.ItemType)checked((ushort)ReadInt16(pointer, ref offset));
			result.NumItems = ReadInt32(pointer, ref offset);
			MyTrace.WriteLine(p.bq(-1195588162) + Enum.GetName(typeof(Enumerations.ItemType), result.ItemType), TraceLevelEnum.Information);
			MyTrace.WriteLine(p.bq(-1195589054) + result.NumItems.ToString(), TraceLevelEnum.Information);

			// With a count of zero or less no list is allocated and no items are read.
			if (result.NumItems > 0)
			{
				result.ItemList = new object[result.NumItems];
				for (int i = 0; i < result.NumItems; i++)
				{
					switch (result.ItemType)
					{
						case Enumerations.ItemType.Int32:
							result.ItemList[i] = ReadInt32(pointer, ref offset);
							break;
						case Enumerations.ItemType.UInt16:
							result.ItemList[i] = ReadUInt16(pointer, ref offset);
							break;
						case Enumerations.ItemType.Str32:
							result.ItemList[i] = ReadStr32(pointer, ref offset);
							break;
						case Enumerations.ItemType.Fix32:
							result.ItemList[i] = ReadFix32(pointer, ref offset);
							break;
						default:
							// Only Int32, UInt16, Str32 and Fix32 items are decoded here; any
							// other type ends the read with an exception.
							throw new Exception(UnsupportedTypeMessage(p.bq(-1195589034), aCapId, cap, result.ItemType));
					}
					MyTrace.WriteLine(p.bq(-1195589104) + i.ToString() + p.bq(-1195589076) + DataStructures.twCapability.CapValue(cap.Cap, result.ItemList[i]), TraceLevelEnum.Information);
				}
			}

			DllImports.kernel32.GlobalUnlock(cap.hContainer);
			return result;
		}

		/// <summary>
		/// The enumeration header is item type (2 bytes), count, current index and default index (4
		/// bytes each), so items begin at offset 14.
		/// </summary>
		private static DataStructures.twEnumeration ReadEnumeration(ushort aCapId, DataStructures.twCapability cap)
		{
			DataStructures.twEnumeration result = new DataStructures.twEnumeration();

			if (aCapId < 32768)
			{
				MyTrace.WriteLine(p.bq(-1195589062) + Enum.GetName(typeof(Enumerations.Capability), cap.Cap), TraceLevelEnum.Information);
			}
			else
			{
				MyTrace.WriteLine(p.bq(-1195588914) + aCapId.ToString("X"), TraceLevelEnum.Error);
			}

			int offset = 0;
			IntPtr pointer = DllImports.kernel32.GlobalLock(cap.hContainer);
			result.ItemType = (Enumerations.ItemType)checked((ushort)ReadInt16(pointer, ref offset));
			result.NumItems = ReadInt32(pointer, ref offset);
			// Both indexes use checked uint casts, so a negative stored value throws
			// OverflowException.
			result.CurrentIndex = checked((uint)ReadInt32(pointer, ref offset));
			result.DefaultIndex = checked((uint)ReadInt32(pointer, ref offset));
			MyTrace.WriteLine(p.bq(-1195588162) + Enum.GetName(typeof(Enumerations.ItemType), result.ItemType), TraceLevelEnum.Information);
			MyTrace.WriteLine(p.bq(-1195589054) + result.NumItems.ToString(), TraceLevelEnum.Information);
			MyTrace.WriteLine(p.bq(-1195588908) + result.CurrentIndex.ToString(), TraceLevelEnum.Information);
			MyTrace.WriteLine(p.bq(-1195588872) + result.DefaultIndex.ToString(), TraceLevelEnum.Information);

			if (result.NumItems > 0)
			{
				result.ItemList = new object[result.NumItems];
				for (int i = 0; i < result.NumItems; i++)
				{
					switch (result.ItemType)
					{
						case Enumerations.ItemType.UInt16:
							result.ItemList[i] = ReadUInt16(pointer, ref offset);
							break;
						case Enumerations.ItemType.Str32:
							result.ItemList[i] = ReadStr32(pointer, ref offset);
							break;
						case Enumerations.ItemType.Fix32:
							result.ItemList[i] = ReadFix32(pointer, ref offset);
							break;
						case Enumerations.ItemType.Bool:
							result.ItemList[i] = ReadBool(pointer, ref offset);
							break;
						case Enumerations.ItemType.Frame:
							result.ItemList[i] = ReadFrame(pointer, ref offset);
							break;
						default:
							throw new Exception(UnsupportedTypeMessage(p.bq(-1195588980), aCapId, cap, result.ItemType));
					}
					MyTrace.Write(p.bq(-1195589104) + i.ToString() + p.bq(-1195589076) + result.ItemList[i].ToString(), TraceLevelEnum.Information);
					MyTrace.WriteLine(p.bq(-1195583789) + DataStructures.twCapability.CapValue(cap.Cap, result.ItemList[i]), TraceLevelEnum.Information);
				}
			}

			DllImports.kernel32.GlobalUnlock(cap.hContainer);
			return result;
		}

		/// <summary>
		/// The one-value container is a 2-byte item type followed by a single item, which is read
		/// at offset 2.
		/// </summary>
		private static DataStructures.twOneValue ReadOneValue(ushort aCapId, DataStructures.twCapability cap)
		{
			DataStructures.twOneValue result = new DataStructures.twOneValue();
			int offset = 0;

			// Ids below 8000 are traced by enum name, others in hex.
			if (aCapId < 8000)
			{
				MyTrace.WriteLine(p.bq(-1195588959) + Enum.GetName(typeof(Enumerations.Capability), cap.Cap), TraceLevelEnum.Information);
			}
			else
			{
				MyTrace.WriteLine(p.bq(-1195588939) + aCapId.ToString("X"), TraceLevelEnum.Information);
			}

			IntPtr pointer = DllImports.kernel32.GlobalLock(cap.hContainer);
			result.ItemType = (Enumerations.ItemType)checked((ushort)ReadInt16(pointer, ref offset));
			MyTrace.WriteLine(p.bq(-1195588162) + Enum.GetName(typeof(Enumerations.ItemType), result.ItemType), TraceLevelEnum.Information);

			switch (result.ItemType)
			{
				case Enumerations.ItemType.Int16:
					result.Item = ReadInt16(pointer, ref offset);
					break;
				case Enumerations.ItemType.Int32:
					result.Item = ReadInt32(pointer, ref offset);
					break;
				case Enumerations.ItemType.Bool:
					result.Item = ReadBool(pointer, ref offset);
					break;
				case Enumerations.ItemType.Fix32:
					result.Item = ReadFix32(pointer, ref offset);
					break;
				case Enumerations.ItemType.Frame:
					result.Item = ReadFrame(pointer, ref offset);
					break;
				// UInt32 items are read as a signed int, so values above int.MaxValue come back
				// negative in the boxed Item.
				case Enumerations.ItemType.UInt32:
					result.Item = ReadInt32(pointer, ref offset);
					break;
				case Enumerations.ItemType.UInt16:
					result.Item = ReadUInt16(pointer, ref offset);
					break;
				case Enumerations.ItemType.Str32:
					result.Item = ReadStr32(pointer, ref offset);
					break;
				case Enumerations.ItemType.Str128:
					result.Item = ReadStr128(pointer, ref offset);
					break;
				case Enumerations.ItemType.Str255:
					result.Item = ReadStr255(pointer, ref offset);
					break;
				default:
					throw new Exception(UnsupportedTypeMessage(p.bq(-1195588773), aCapId, cap, result.ItemType));
			}

			MyTrace.Write(p.bq(-1195588748) + result.Item.ToString(), TraceLevelEnum.Information);
			MyTrace.WriteLine(p.bq(-1195583789) + DataStructures.twCapability.CapValue(cap.Cap, result.Item), TraceLevelEnum.Information);
			DllImports.kernel32.GlobalUnlock(cap.hContainer);
			return result;
		}

		/// <summary>
		/// The range container holds the item type and then Min, Max, Step, Default and Current in
		/// that order, each in the width its type uses.
		/// </summary>
		private static DataStructures.twRange ReadRange(ushort aCapId, DataStructures.twCapability cap)
		{
			DataStructures.twRange result = new DataStructures.twRange();
			int offset = 0;

			if (aCapId < 8000)
			{
				MyTrace.WriteLine(p.bq(-1195588840) + Enum.GetName(typeof(Enumerations.Capability), cap.Cap), TraceLevelEnum.Information);
			}
			else
			{
				MyTrace.WriteLine(p.bq(-1195588820) + aCapId.ToString("X"), TraceLevelEnum.Information);
			}

			IntPtr pointer = DllImports.kernel32.GlobalLock(cap.hContainer);
			result.ItemType = (Enumerations.ItemType)checked((ushort)ReadInt16(pointer, ref offset));
			MyTrace.WriteLine(p.bq(-1195588162) + Enum.GetName(typeof(Enumerations.ItemType), result.ItemType), TraceLevelEnum.Information);

			switch (result.ItemType)
			{
				// Int8 ranges take one byte per field, so the five values fill offsets 2 to 6.
				case Enumerations.ItemType.Int8:
					result.MinValue = ReadByte(pointer, ref offset);
					result.MaxValue = ReadByte(pointer, ref offset);
					result.StepSize = ReadByte(pointer, ref offset);
					result.DefaultValue = ReadByte(pointer, ref offset);
					result.CurrentValue = ReadByte(pointer, ref offset);
					break;
				case Enumerations.ItemType.Fix32:
					// Fix32 values are rounded to int with Math.Round's default to-even rule, so
					// 300.5 becomes 300 and 301.5 becomes 302.
					result.MinValue = checked((int)Math.Round(ReadFix32(pointer, ref offset)));
					result.MaxValue = checked((int)Math.Round(ReadFix32(pointer, ref offset)));
					result.StepSize = checked((int)Math.Round(ReadFix32(pointer, ref offset)));
					result.DefaultValue = checked((int)Math.Round(ReadFix32(pointer, ref offset)));
					result.CurrentValue = checked((int)Math.Round(ReadFix32(pointer, ref offset)));
					break;
				case Enumerations.ItemType.Int32:
					result.MinValue = ReadInt32(pointer, ref offset);
					result.MaxValue = ReadInt32(pointer, ref offset);
					result.StepSize = ReadInt32(pointer, ref offset);
					result.DefaultValue = ReadInt32(pointer, ref offset);
					result.CurrentValue = ReadInt32(pointer, ref offset);
					break;
				case Enumerations.ItemType.Int16:
					// Int16 fields take 4 bytes each here, and the unchecked cast keeps only the
					// low 16 bits: 0x00010005 gives 5, and 0x0000FFFF gives -1.
					result.MinValue = unchecked((short)ReadInt32(pointer, ref offset));
					result.MaxValue = unchecked((short)ReadInt32(pointer, ref offset));
					result.StepSize = unchecked((short)ReadInt32(pointer, ref offset));
					result.DefaultValue = unchecked((short)ReadInt32(pointer, ref offset));
					result.CurrentValue = unchecked((short)ReadInt32(pointer, ref offset));
					break;
				default:
					throw new Exception(UnsupportedTypeMessage(p.bq(-1195588814), aCapId, cap, result.ItemType));
			}

			MyTrace.WriteLine(p.bq(-1195588632) + result.MinValue.ToString(), TraceLevelEnum.Information);
			MyTrace.WriteLine(p.bq(-1195588612) + result.MaxValue.ToString(), TraceLevelEnum.Information);
			MyTrace.WriteLine(p.bq(-1195588736) + result.StepSize.ToString(), TraceLevelEnum.Information);
			MyTrace.WriteLine(p.bq(-1195588716) + result.DefaultValue.ToString(), TraceLevelEnum.Information);
			MyTrace.WriteLine(p.bq(-1195588680) + result.CurrentValue.ToString(), TraceLevelEnum.Information);
			DllImports.kernel32.GlobalUnlock(cap.hContainer);
			return result;
		}

		/// <summary>
		/// Each Read helper catches any failure of its Marshal read, leaves offset unchanged and
		/// returns the default value, here 0.
		/// </summary>
		private static byte ReadByte(IntPtr pointer, ref int offset)
		{
			byte value = 0;
			try
			{
				value = Marshal.ReadByte(pointer, offset);
				offset += 1;
			}
			catch (Exception)
			{
			}
			return value;
		}

		/// <summary>
		/// Reads a signed 2-byte value and advances the offset by 2.
		/// </summary>
		private static short ReadInt16(IntPtr pointer, ref int offset)
		{
			short value = 0;
			try
			{
				value = Marshal.ReadInt16(pointer, offset);
				offset += 2;
			}
			catch (Exception)
			{
			}
			return value;
		}

		private static int ReadInt32(IntPtr pointer, ref int offset)
		{
			int value = 0;
			try
			{
				value = Marshal.ReadInt32(pointer, offset);
				offset += 4;
			}
			catch (Exception)
			{
			}
			return value;
		}

		/// <summary>
		/// Reads the bytes as a signed short and adds 65536 when negative to recover the unsigned
		/// value; a raw -2 becomes 65534.
		/// </summary>
		private static ushort ReadUInt16(IntPtr pointer, ref int offset)
		{
			int value = 0;
			try
			{
				value = Marshal.ReadInt16(pointer, offset);
				offset += 2;
				if (value < 0)
				{
					value += 65536;
				}
			}
			catch (Exception)
			{
			}
			return (ushort)value;
		}

		/// <summary>
		/// A 2-byte field in which any nonzero value, such as 0xFFFF, counts as true.
		/// </summary>
		private static bool ReadBool(IntPtr pointer, ref int offset)
		{
			bool value = false;
			try
			{
				short raw = Marshal.ReadInt16(pointer, offset);
				offset += 2;
				value = raw != 0;
			}
			catch (Exception)
			{
			}
			return value;
		}

		private static double ReadFix32(IntPtr pointer, ref int offset)
		{
			DataStructures.twFix32 fix = new DataStructures.twFix32(0d);
			try
			{
				fix.Whole = Marshal.ReadInt16(pointer, offset);
				offset += 2;
				// The fraction is read signed and lifted by 65536 when negative, so a raw -32768
				// is stored as 32768.
				int fraction = Marshal.ReadInt16(pointer, offset);
				if (fraction < 0)
				{
					fraction += 65536;
				}
				offset += 2;
				fix.Frac = (ushort)fraction;
			}
			catch (Exception)
			{
			}
			return fix.ToDouble();
		}

		/// <summary>
		/// A frame is four consecutive Fix32 values, 16 bytes in all, read as Left, Top, Right,
		/// Bottom.
		/// </summary>
		private static DataStructures.twFrame ReadFrame(IntPtr pointer, ref int offset)
		{
			DataStructures.twFrame frame = new DataStructures.twFrame();
			frame.Left = ReadFix32(pointer, ref offset);
			frame.Top = ReadFix32(pointer, ref offset);
			frame.Right = ReadFix32(pointer, ref offset);
			frame.Bottom = ReadFix32(pointer, ref offset);
			return frame;
		}

		/// <summary>
		/// Copies bytes one per char, each char taking the byte's value as its code point, and
		/// stops at the first zero byte. The offset then moves past the whole fixed-width field.
		/// </summary>
		private static string ReadString(IntPtr pointer, ref int offset, int length)
		{
			int start = offset;
			StringBuilder text = new StringBuilder(length);
			try
			{
				for (int count = 0; count < length; count++)
				{
					byte value = Marshal.ReadByte(pointer, offset);
					if (value == 0)
					{
						break;
					}
					text.Append(Convert.ToChar(value));
					offset += 1;
				}
				// Skipping to start + length keeps the next read aligned whatever the text length;
				// "A4" in a Str32 field yields "A4" and advances the offset by 34.
				offset = start + length;
			}
			catch (Exception)
			{
			}
			return text.ToString();
		}

		/// <summary>
		/// Str32 fields take 34 bytes in this layout.
		/// </summary>
		private static string ReadStr32(IntPtr pointer, ref int offset)
		{
			return ReadString(pointer, ref offset, 34);
		}

		/// <summary>
		/// Str128 fields take 130 bytes.
		/// </summary>
		private static string ReadStr128(IntPtr pointer, ref int offset)
		{
			int start = offset;
			string value = ReadString(pointer, ref offset, 130);
			// Sets the offset to start + 130 here as well, so the next field lines up even when
			// ReadString's catch path left the offset short.
			offset = start + 130;
			return value;
		}

		/// <summary>
		/// Str255 fields take 256 bytes.
		/// </summary>
		private static string ReadStr255(IntPtr pointer, ref int offset)
		{
			return ReadString(pointer, ref offset, 256);
		}
	}
}
