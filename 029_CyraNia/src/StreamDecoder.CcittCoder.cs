/*
 * Implements a CCITT fax codec: it decodes bit streams into packed one-bit rows and encodes packed
 * rows back into run codes. InitializeCodec sets up the host hooks, InitializeState sizes the run
 * buffers, and PrepareDecode or BeginStrip must run before rows are decoded or encoded. Decoding
 * reads bits through the shared accumulator rtr and its count rts, collects each row as
 * alternating run lengths in rtu, and hands them to Output for painting. Two-dimensional modes
 * keep the previous row's runs as a reference by swapping the two halves of rtu, and encoding
 * keeps the previous row in rue.
 */
using System;

/// <summary>
/// CCITT coder (performs encoding and decoding).
/// </summary>
internal sealed partial class StreamDecoder : ValueValidator
{
    /// <summary>
    /// Returns every field to its default; InitializeCodec calls this first and then fills in the
    /// host-specific values.
    /// </summary>
    private void ResetState()
    {
        Options = DecoderOptions.CLASSIC;
        Reader = BitReader.UNKNOWN;
        Header = BlockHeader.CLEAN;
        Position = 0;
        Length = 0;
        Flags = 0;
        Name = null;
        Version = 0;
        Label2 = null;
        Output = null;
        rtm = 0;
        rtn = 0;
        rto = 0;
        rtp = StreamDecoder.TreeNode.OneDimensional;
        rtq = null;
        rtr = 0;
        rts = 0;
        rtt = 0;
        rtu = null;
        rtv = 0;
        rtw = 0;
        rtx = 0;
        rty = 0;
        rtz = 0;
        rua = 0;
        rub = 0;
        ruc = StreamDecoder.DecodeState.OneDimensional;
        rud = false;
        rue = null;
        ruf = 0;
        rug = 0;
        ruh = 0;
        rui = null;
        ruj = 0;
    }

    // Interface overrides

    public override bool DecodeAuto()
    {
        Descriptor h = Target;
        // Dispatch on Target: CCITTFAX3 goes to rvd, CCITTFAX4 to rvg, CCITTRLE to rve and
        // CCITTRLEW to rvf; any other descriptor returns false.
        if (h != Descriptor.CCITTRLE && h != Descriptor.CCITTRLEW)
        {
            if (h == Descriptor.CCITTFAX3)
            {
                return this.rvd();
            }
            if (h == Descriptor.CCITTFAX4)
            {
                return this.rvg();
            }
        }
        else if (h == Descriptor.CCITTRLE)
        {
            return this.rve();
        }
        else
        {
            return this.rvf();
        }
        return false;
    }

    public override bool CanEncode()
    {
        return true;
    }

    public override bool IsSinglePass()
    {
        return true;
    }

    public override bool DecodeGroup3()
    {
        return this.InitializeState();
    }

    public override bool PrepareDecode(short h)
    {
        // Clears the bit accumulator rtr, its bit count rts and rtt, so the first read pulls fresh
        // bytes from Host.Buffer; SyncToEndOfLine only searches for the 11 zero bits while rtt is
        // 0.
        rts = 0;
        rtr = 0;
        rtt = 0;
        // rtq maps each input byte before it enters the accumulator; which table is used depends
        // on whether the reader's bit order is LSB2MSB.
        rtq = ExecutionContext.SelectTable(!(Host.Reader.dxe == BitOrder.LSB2MSB));
        // rtv is -1 for one-dimensional streams (see InitializeState), so only two-dimensional
        // decoding gets a seeded reference line: one first-colour run of the full width rto
        // followed by an empty run.
        if (rtv >= 0)
        {
            rtu[rtv] = rto;
            rtu[rtv + 1] = 0;
        }
        // ruh counts decoded rows and is included in every error and warning report.
        ruh = 0;
        return true;
    }

    public override bool DecodeRow(byte[] h, int w, int length, short rowsCount)
    {
        // rtp selects the row decoder; InitializeState switches it to TwoDimensional for Group 3
        // data with the 2D option, and any unlisted value returns false. rowsCount is not used.
        switch (rtp)
        {
            case StreamDecoder.TreeNode.OneDimensional:
                return this.DecodeRows1D(h, w, length);
            case StreamDecoder.TreeNode.TwoDimensional:
                return this.DecodeRows2D(h, w, length);
            case StreamDecoder.TreeNode.Group4:
                return this.rva(h, w, length);
            case StreamDecoder.TreeNode.RunLength:
                return this.ruz(h, w, length);
        }
        return false;
    }

    public override bool DecodeScanlinesByMode(byte[] h, int w, int length, short rowsCount)
    {
        return this.DecodeRow(h, w, length, rowsCount);
    }

    public override bool DecodeAutoBlock(byte[] h, int w, int length, short rowsCount)
    {
        return this.DecodeRow(h, w, length, rowsCount);
    }

    public override bool ReadImageDimensions()
    {
        return this.InitializeState();
    }

    public override bool BeginStrip(short h)
    {
        // rts = 8 with rtr = 0 is the empty encoder state; FlushBits and EncodeRow1D only call yvy
        // when rts differs from 8. ruc starts at OneDimensional, so the first row of each strip is
        // coded one-dimensionally.
        rts = 8;
        rtr = 0;
        ruc = StreamDecoder.DecodeState.OneDimensional;
        // The reference row starts as all zero bits.
        if (rue != null)
        {
            Array.Clear(rue, 0, rue.Length);
        }
        if (this.Is2DEncoding())
        {
            // The cycle length rug comes from the resolution dxn: centimetre values are turned
            // into per-inch values by multiplying by 2.54, and above 150 gives 4, otherwise 2.
            // Example: 80 per centimetre becomes 203.2, so rug = 4 and ruf = 3, and EncodeRows
            // writes one 1D row followed by three 2D rows before repeating.
            float w = Host.Reader.dxn;
            if (Host.Reader.dxo == LengthUnit.CENTIMETER)
            {
                w *= 2.54f;
            }
            rug = (w > 150f ? 4 : 2);
            ruf = rug - 1;
        }
        else
        {
            rug = 0;
            ruf = 0;
        }
        ruh = 0;
        return true;
    }

    public override bool FinishRow()
    {
        // rud picks between the rvh path and flushing the partially filled encoder byte.
        if (rud)
        {
            return this.rvh();
        }
        return this.FlushBits();
    }

    public override bool DecodeTwoDRow(byte[] h, int w, int length, short rowsCount)
    {
        // With rud false, this entry encodes the rows in h through EncodeRows.
        if (rud)
        {
            return this.rvb(h, w, length);
        }
        return this.EncodeRows(h, w, length);
    }

    public override bool DecodeFaxRow(byte[] h, int w, int length, short rowsCount)
    {
        return this.DecodeTwoDRow(h, w, length, rowsCount);
    }

    public override bool DecodeRowStripe(byte[] h, int w, int length, short rowsCount)
    {
        return this.DecodeTwoDRow(h, w, length, rowsCount);
    }

    // Finisher / epilogue phases

    public override void InitializeCodeTables()
    {
        // num is a code value num2 bits wide, 1 in 12 bits by default. In 2D mode one tag bit is
        // appended, 1 when ruc is OneDimensional and 0 otherwise, giving 13 bits, e.g. 3 (binary
        // ...011). The six ruw calls and the final yvy are skipped entirely when NORTC is set.
        int num = 1;
        int num2 = 12;
        if ((Options & DecoderOptions.NORTC) == 0)
        {
            if (this.Is2DEncoding())
            {
                if (ruc == StreamDecoder.DecodeState.OneDimensional)
                {
                    num = (num << 1) | 1;
                }
                else
                {
                    num = num << 1;
                }
                num2++;
            }
            for (int i = 0; i < 6; i++)
            {
                this.ruw(num, num2);
            }
            this.yvy();
        }
    }

    public override void RestoreStream()
    {
        // Puts back the Host.Output value that InitializeCodec saved in rtk before installing rtl.
        Host.Output = rtk;
    }

    // Helpers

    private bool Is2DEncoding()
    {
        return (Reader & BitReader.ENCODING2D) != 0;
    }

    private void AdvanceReference(ref int h)
    {
        // rua equal to rtz, the state set at the start of each row, leaves h unchanged; otherwise
        // reference runs at rub are added in pairs, moving rub on by two each time, until h passes
        // the current column rtx or reaches the width rto.
        if (rua != rtz)
        {
            while (h <= rtx && h < rto)
            {
                h += rtu[rub] + rtu[rub + 1];
                rub += 2;
            }
        }
    }

    private static void Swap(ref int h, ref int w)
    {
        int num = h;
        h = w;
        w = num;
    }

    /// <summary>
    /// Tests a byte index into the array, not a memory address, for being a multiple of 4.
    /// </summary>
    private static bool IsWordAligned(int h)
    {
        return h % 4 == 0;
    }

    private static bool IsEven(int h)
    {
        return h % 2 == 0;
    }

    /// <summary>
    /// Writes h copies of by, ending at mv + h - 1, and advances mv by h; counts outside 1..7 write
    /// nothing, and FillRuns only passes remainders below 8.
    /// </summary>
    private static void FillBytes(int h, byte[] w, ref int mv, byte by)
    {
        if (h <= 7 && h > 0)
        {
            for (int i = h; i > 0; i--)
            {
                w[mv + i - 1] = by;
            }
            mv += h;
        }
    }

    private static void FillRuns(byte[] h, int w, int[] mv, int by, int lx, int ax)
    {
        // Runs come in pairs, the even entry clearing bits and the odd entry setting them,
        // starting at bit 0 of the row at byte offset w. An odd count gets a zero-length closing
        // run written at mv[lx], so mv must have room for that slot.
        if ((lx - by & 1) != 0)
        {
            mv[lx] = 0;
            lx++;
        }
        int num = 0;
        while (by < lx)
        {
            int num2 = mv[by];
            // The unsigned comparisons also catch negative lengths. A run that would pass the
            // width ax is cut to ax - num and written back into mv; after that num equals ax, so
            // every later run in the row is cut to zero.
            if ((ulong)(num + num2) > (ulong)((long)ax) || (ulong)num2 > (ulong)((long)ax))
            {
                mv[by] = ax - num;
                num2 = mv[by];
            }
            if (num2 != 0)
            {
                // dpi is the byte holding bit num and num3 the offset inside it, where bit 0 of a
                // byte is its most significant bit.
                int dpi = w + (num >> 3);
                int num3 = num & 7;
                // Example: num = 5, num2 = 10. The first byte keeps its top five bits (mask 0xF8),
                // leaving 7 bits to clear; no whole bytes follow, and 255 >> 7 clears the top
                // seven bits of the next byte, so 3 + 7 = 10 bits are cleared in all.
                if (num2 > 8 - num3)
                {
                    if (num3 != 0)
                    {
                        h[dpi] &= (byte)(255 << 8 - num3);
                        dpi++;
                        num2 -= 8 - num3;
                    }
                    int num4 = num2 >> 3;
                    if (num4 != 0)
                    {
                        // num4 / 4 > 1 means at least 8 whole bytes. These are cleared one at a
                        // time until dpi is a multiple of 4, then in a block whose size is a
                        // multiple of 4, and the remainder below 4 goes to FillBytes.
                        if (num4 / 4 > 1)
                        {
                            while (num4 != 0 && !IsWordAligned(dpi))
                            {
                                h[dpi] = 0;
                                dpi++;
                                num4--;
                            }
                            int num5 = num4 - num4 % 4;
                            num4 -= num5;
                            int num6 = num5 + dpi;
                            while (dpi < num6)
                            {
                                h[dpi] = 0;
                                dpi++;
                            }
                        }
                        FillBytes(num4, h, ref dpi, 0);
                        num2 &= 7;
                    }
                    if (num2 != 0)
                    {
                        h[dpi] &= (byte)(255 >> num2);
                    }
                }
                else
                {
                    // A run that ends inside the current byte uses the ruv entry for its length,
                    // shifted right to the start offset.
                    h[dpi] &= (byte)~(ruv[num2] >> num3);
                }
                num += mv[by];
            }
            num2 = mv[by + 1];
            if ((ulong)(num + num2) > (ulong)((long)ax) || (ulong)num2 > (ulong)((long)ax))
            {
                mv[by + 1] = ax - num;
                num2 = mv[by + 1];
            }
            if (num2 != 0)
            {
                int dpi2 = w + (num >> 3);
                int num7 = num & 7;
                if (num2 > 8 - num7)
                {
                    if (num7 != 0)
                    {
                        // Same steps as the zero run, but setting bits: the rest of a partial byte
                        // is filled from bit num7 on.
                        h[dpi2] |= (byte)(255 >> num7);
                        dpi2++;
                        num2 -= 8 - num7;
                    }
                    int num8 = num2 >> 3;
                    if (num8 != 0)
                    {
                        if (num8 / 4 > 1)
                        {
                            while (num8 != 0 && !IsWordAligned(dpi2))
                            {
                                h[dpi2] = 255;
                                dpi2++;
                                num8--;
                            }
                            int num9 = num8 - num8 % 4;
                            num8 -= num9;
                            int num10 = num9 + dpi2;
                            while (dpi2 < num10)
                            {
                                h[dpi2] = 255;
                                dpi2++;
                            }
                        }
                        FillBytes(num8, h, ref dpi2, 255);
                        num2 &= 7;
                    }
                    if (num2 != 0)
                    {
                        // 65280 >> num2, truncated to a byte, sets the top num2 bits; e.g. num2 =
                        // 3 gives 0x1FE0, which truncates to 0xE0.
                        h[dpi2] |= (byte)(65280 >> num2);
                    }
                }
                else
                {
                    h[dpi2] |= (byte)(ruv[num2] >> num7);
                }
                num += mv[by + 1];
            }
            by += 2;
        }
    }

    private static int CountZeroRun(byte[] h, int w, int r, int by)
    {
        // Counts zero bits in the row at offset w from bit r up to bit by, and returns 0 when by
        // <= r. num is the current byte, num2 the bits left and num3 the offset inside the first
        // byte.
        int num = w + (r >> 3);
        int num2 = by - r;
        int num3 = r & 7;
        int num4 = 0;
        if (num2 > 0)
        {
            if (num3 != 0)
            {
                // Shifting the first byte left by num3 brings bit r to the top before the rut
                // lookup. The count is cut to the bits left in that byte and to num2, and is
                // returned at once when the run ends inside the byte.
                num4 = rut[h[num] << num3 & 255];
                if (num4 > 8 - num3)
                {
                    num4 = 8 - num3;
                }
                if (num4 > num2)
                {
                    num4 = num2;
                }
                if (num3 + num4 < 8)
                {
                    return num4;
                }
                num2 -= num4;
                num++;
            }
            // For spans of 64 bits or more, bytes are checked one at a time up to a 4-aligned
            // index, then four at a time. At most three single steps are needed, so num2 stays
            // positive.
            if (num2 >= 64)
            {
                while (!IsWordAligned(num))
                {
                    if (h[num] != 0)
                    {
                        return num4 + rut[(int)h[num]];
                    }
                    num4 += 8;
                    num2 -= 8;
                    num++;
                }
                for (; num2 >= 32; num += 4)
                {
                    bool flag = true;
                    for (int i = 0; i < 4; i++)
                    {
                        if (h[num + i] != 0)
                        {
                            flag = false;
                            break;
                        }
                    }
                    if (!flag)
                    {
                        break;
                    }
                    num4 += 32;
                    num2 -= 32;
                }
            }
            // Remaining whole bytes are checked one by one, and the first nonzero byte ends the
            // run with its rut entry added.
            while (num2 >= 8)
            {
                if (h[num] != 0)
                {
                    return num4 + rut[(int)h[num]];
                }
                num4 += 8;
                num2 -= 8;
                num++;
            }
            // A final partial byte adds its rut entry, cut to the bits left.
            if (num2 > 0)
            {
                num3 = rut[(int)h[num]];
                num4 += ((num3 > num2) ? num2 : num3);
            }
        }
        return num4;
    }

    private static int CountOneRun(byte[] h, int w, int r, int by)
    {
        // Mirror of CountZeroRun for one bits: it uses ruu and treats 0xFF bytes as lying wholly
        // inside the run.
        int num = w + (r >> 3);
        int num2 = r & 7;
        int num3 = 0;
        int num4 = by - r;
        if (num4 > 0)
        {
            if (num2 != 0)
            {
                num3 = ruu[h[num] << num2 & 255];
                if (num3 > 8 - num2)
                {
                    num3 = 8 - num2;
                }
                if (num3 > num4)
                {
                    num3 = num4;
                }
                if (num2 + num3 < 8)
                {
                    return num3;
                }
                num4 -= num3;
                num++;
            }
            if (num4 >= 64)
            {
                while (!IsWordAligned(num))
                {
                    if (h[num] != byte.MaxValue)
                    {
                        return num3 + ruu[(int)h[num]];
                    }
                    num3 += 8;
                    num4 -= 8;
                    num++;
                }
                for (; num4 >= 32; num += 4)
                {
                    bool flag = true;
                    for (int i = 0; i < 4; i++)
                    {
                        if (h[num + i] != byte.MaxValue)
                        {
                            flag = false;
                            break;
                        }
                    }
                    if (!flag)
                    {
                        break;
                    }
                    num3 += 32;
                    num4 -= 32;
                }
            }
            while (num4 >= 8)
            {
                if (h[num] != byte.MaxValue)
                {
                    return num3 + ruu[(int)h[num]];
                }
                num3 += 8;
                num4 -= 8;
                num++;
            }
            if (num4 > 0)
            {
                num2 = ruu[(int)h[num]];
                num3 += ((num2 > num4) ? num4 : num2);
            }
        }
        return num3;
    }

    private static int FindChange(byte[] h, int w, int r, int by, int lx)
    {
        // Returns the position just past the run of colour lx that starts at r, where 0 means zero
        // bits and any other value means one bits.
        if (lx == 0)
        {
            return r + CountZeroRun(h, w, r, by);
        }
        return r + CountOneRun(h, w, r, by);
    }

    private static int FindChangeBounded(byte[] h, int w, int r, int by, int lx)
    {
        // A start at or past by returns by itself, so a change search from the end of the row
        // yields the row end.
        if (r < by)
        {
            return FindChange(h, w, r, by, lx);
        }
        return by;
    }

    private bool IsInputExhausted()
    {
        // Host.BufferLength serves as the read index into Host.Buffer, and input counts as
        // exhausted once it reaches Host.BytesRead.
        return Host.BufferLength >= Host.BytesRead;
    }

    private int PeekBits(int h)
    {
        // The oldest bit sits in the lowest bit of the accumulator: PeekBits returns the low h
        // bits and ConsumeBits shifts them out. Example: rtr = 0b10110 and PeekBits(3) gives
        // 0b110.
        return rtr & (1 << h) - 1;
    }

    private void ConsumeBits(int h)
    {
        rts -= h;
        rtr >>= h;
    }

    private bool FillBits8(int h)
    {
        // At most one byte is appended, placed above the bits already held.
        if (rts < h)
        {
            if (this.IsInputExhausted())
            {
                // When input runs out but some bits are left, rts is raised to h so a final short
                // code can still be looked up; with no bits left the read fails.
                if (rts == 0)
                {
                    return false;
                }
                rts = h;
            }
            else
            {
                rtr |= (int)rtq[(int)Host.Buffer[Host.BufferLength]] << rts;
                Host.BufferLength++;
                rts += 8;
            }
        }
        return true;
    }

    /// <summary>
    /// Same as FillBits8, but a second byte is appended when one is not enough. Example: rts = 2
    /// and h = 11 take two bytes, reaching 18 bits.
    /// </summary>
    private bool FillBits16(int h)
    {
        if (rts < h)
        {
            if (this.IsInputExhausted())
            {
                if (rts == 0)
                {
                    return false;
                }
                rts = h;
            }
            else
            {
                rtr |= (int)rtq[(int)Host.Buffer[Host.BufferLength]] << rts;
                Host.BufferLength++;
                rts += 8;
                if (rts < h)
                {
                    if (this.IsInputExhausted())
                    {
                        rts = h;
                    }
                    else
                    {
                        rtr |= (int)rtq[(int)Host.Buffer[Host.BufferLength]] << rts;
                        Host.BufferLength++;
                        rts += 8;
                    }
                }
            }
        }
        return true;
    }

    private bool ReadCode(out StreamDecoder.CodeWord h, int w)
    {
        if (!this.FillBits8(w))
        {
            h = default(StreamDecoder.CodeWord);
            return false;
        }
        // tdm looks up the peeked w bits in ruk; the tdk field of the result gives how many bits
        // are then consumed, which can be fewer than w.
        h = StreamDecoder.CodeWord.tdm(ruk, this.PeekBits(w));
        this.ConsumeBits((int)h.tdk);
        return true;
    }

    private bool ReadRunCode(out StreamDecoder.CodeWord h, int w, bool consTable)
    {
        if (!this.FillBits16(w))
        {
            h = default(StreamDecoder.CodeWord);
            return false;
        }
        // consTable selects rum, otherwise rul; up to 16 bits of buffered input take part in the
        // lookup.
        if (consTable)
        {
            h = StreamDecoder.CodeWord.tdm(rum, this.PeekBits(w));
        }
        else
        {
            h = StreamDecoder.CodeWord.tdm(rul, this.PeekBits(w));
        }
        this.ConsumeBits((int)h.tdk);
        return true;
    }

    private bool SyncToEndOfLine()
    {
        // Unless rtt is nonzero, bits are dropped one at a time until the next 11 bits are all
        // zero; running out of input returns false.
        if (rtt == 0)
        {
            while (true)
            {
                if (!this.FillBits16(11))
                {
                    return false;
                }
                if (this.PeekBits(11) == 0)
                {
                    break;
                }
                this.ConsumeBits(1);
            }
        }
        // Then whole zero bytes are skipped, then single zero bits up to the first 1, which is
        // consumed too. The single-bit loop ends because the previous peek found a 1 within the
        // next 8 bits.
        while (true)
        {
            if (!this.FillBits8(8))
            {
                return false;
            }
            if (this.PeekBits(8) != 0)
            {
                break;
            }
            this.ConsumeBits(8);
        }
        while (this.PeekBits(1) == 0)
        {
            this.ConsumeBits(1);
        }
        this.ConsumeBits(1);
        rtt = 0;
        return true;
    }

    private bool InitializeState()
    {
        // Only a dwz of 1 is accepted; any other value is reported and the call fails.
        if (Host.Reader.dwz != 1)
        {
            ExecutionContext.goa(Host, Host.State, Host.EntryName, StringTable.Lookup(-1510126217), new object[0]);
            return false;
        }
        int num = 0;
        int num2 = 0;
        // num becomes the byte length of one row (rtn, the step between rows) and num2 its width
        // in pixels (rto); Host.wpp() decides which host values supply them.
        if (Host.wpp())
        {
            num = Host.goi();
            num2 = Host.Reader.dwv;
        }
        else
        {
            num = Host.wpj();
            num2 = Host.Reader.dws;
        }
        rtn = num;
        rto = num2;
        // A reference line is needed for 2D Group 3 data and for Group 4 data.
        bool flag = (Reader & BitReader.ENCODING2D) != 0 || Host.Reader.dxb == Descriptor.CCITTFAX4;
        rtu = null;
        // num3 is the run capacity for one row, doubled when a reference row shares the array.
        // Both checks keep the array length 2 * num3 from being zero or going past int.MaxValue.
        int num3 = ExecutionContext.goa(num2, 32);
        if (flag)
        {
            long num4 = (long)num3 * 2L;
            if (num4 > 2147483647L)
            {
                ExecutionContext.goa(Host, Host.State, Host.EntryName, StringTable.Lookup(-1510126413), new object[]
                {
                    num2
                });
                return false;
            }
            num3 = (int)num4;
        }
        if (num3 == 0 || (long)num3 * 2L > 2147483647L)
        {
            ExecutionContext.goa(Host, Host.State, Host.EntryName, StringTable.Lookup(-1510126413), new object[]
            {
                num2
            });
            return false;
        }
        // rtu holds two halves of num3 entries each: the current row's runs start at rtw = 0 and,
        // in 2D, the reference row's runs start at rtv = num3. DecodeRows2D swaps the two offsets
        // after each row.
        rtu = new int[2 * num3];
        rtw = 0;
        if (flag)
        {
            rtv = num3;
        }
        else
        {
            rtv = -1;
        }
        if (Host.Reader.dxb == Descriptor.CCITTFAX3 && this.Is2DEncoding())
        {
            rtp = StreamDecoder.TreeNode.TwoDimensional;
        }
        if (flag)
        {
            // rue is one byte longer than a row and holds the previous row for EncodeRow2D.
            rue = new byte[num + 1];
        }
        else
        {
            rue = null;
        }
        return true;
    }

    private void ReportDecodeError(string h)
    {
        // Each report passes the entry name, the row counter ruh, a label and position chosen by
        // Host.wpp(), and the current column rtx.
        ExecutionContext.goa(Host, Host.State, h, StringTable.Lookup(-1510126399), new object[]
        {
            Host.EntryName,
            ruh,
            (Host.wpp() ? StringTable.Lookup(-1510126587) : StringTable.Lookup(-1510126583)),
            (Host.wpp() ? Host.WindowPosition : Host.BitBuffer),
            rtx
        });
    }

    private void ReportExtensionError(string h)
    {
        ExecutionContext.goa(Host, Host.State, h, StringTable.Lookup(-1510126544), new object[]
        {
            Host.EntryName,
            ruh,
            (Host.wpp() ? StringTable.Lookup(-1510126587) : StringTable.Lookup(-1510126583)),
            (Host.wpp() ? Host.WindowPosition : Host.BitBuffer),
            rtx
        });
    }

    private void ReportLengthWarning(string h)
    {
        // This warning also picks its text by whether rtx reached the width rto, and includes rto.
        ExecutionContext.gob(Host, Host.State, h, StringTable.Lookup(-1510126484), new object[]
        {
            Host.EntryName,
            (rtx >= rto) ? StringTable.Lookup(-1510126674) : StringTable.Lookup(-1510126635),
            ruh,
            (Host.wpp() ? StringTable.Lookup(-1510126587) : StringTable.Lookup(-1510126583)),
            (Host.wpp() ? Host.WindowPosition : Host.BitBuffer),
            rtx,
            rto
        });
    }

    private void ReportEndWarning(string h)
    {
        ExecutionContext.gob(Host, Host.State, h, StringTable.Lookup(-1510126599), new object[]
        {
            Host.EntryName,
            ruh,
            (Host.wpp() ? StringTable.Lookup(-1510126587) : StringTable.Lookup(-1510126583)),
            (Host.wpp() ? Host.WindowPosition : Host.BitBuffer),
            rtx
        });
    }

    private bool DecodeRows1D(byte[] h, int w, int length)
    {
        // Runs for each row are written to rtu starting at rtz = rtw; one-dimensional rows use no
        // reference, so this start stays the same for every row.
        rtz = rtw;
        while (length > 0)
        {
            // rtx is the current column and rua the next free run slot; both are reset for each
            // row.
            rtx = 0;
            rty = 0;
            rua = rtz;
            // Each row must begin with an end-of-line code. On any failure, the runs decoded so
            // far are still painted through Output before the method returns false.
            if (!this.SyncToEndOfLine())
            {
                this.rva(StringTable.Lookup(-1510126847));
                Output(h, w, rtu, rtz, rua, rto);
                return false;
            }
            if (!this.ywa(StringTable.Lookup(-1510126847)))
            {
                Output(h, w, rtu, rtz, rua, rto);
                return false;
            }
            // Output takes the same arguments as FillRuns: buffer, byte offset, run array, first
            // and end run index, and width. w then moves on by one row of rtn bytes, and length
            // counts the bytes still to fill.
            Output(h, w, rtu, rtz, rua, rto);
            w += rtn;
            length -= rtn;
            ruh++;
        }
        return true;
    }

    private bool DecodeRows2D(byte[] h, int w, int length)
    {
        while (length > 0)
        {
            rtx = 0;
            rty = 0;
            rua = rtw;
            rtz = rtw;
            bool flag = false;
            if (!this.SyncToEndOfLine())
            {
                flag = true;
            }
            if (!flag && !this.FillBits8(1))
            {
                flag = true;
            }
            if (flag)
            {
                this.rva(StringTable.Lookup(-1510126796));
                Output(h, w, rtu, rtz, rua, rto);
                return false;
            }
            // The bit after the end-of-line code is the tag: a nonzero tag decodes the row with
            // ywa, and a zero tag decodes it with ruw against the reference runs.
            int num = this.PeekBits(1);
            this.ConsumeBits(1);
            // rub walks the reference runs starting at rtv; the first reference run num2 is passed
            // to ruw, and rub is left pointing at the next one.
            rub = rtv;
            int num2 = rtu[rub];
            rub++;
            bool flag2 = false;
            if (num != 0)
            {
                flag2 = this.ywa(StringTable.Lookup(-1510126796));
            }
            else
            {
                flag2 = this.ruw(StringTable.Lookup(-1510126796), num2);
            }
            if (!flag2)
            {
                Output(h, w, rtu, rtz, rua, rto);
                return false;
            }
            Output(h, w, rtu, rtz, rua, rto);
            this.yvw(0);
            // Swapping the offsets makes the row just decoded the reference for the next row,
            // which then overwrites the old reference half. Example: rtw = 0 and rtv = num3 become
            // rtw = num3 and rtv = 0.
            StreamDecoder.Swap(ref rtw, ref rtv);
            w += rtn;
            length -= rtn;
            ruh++;
        }
        return true;
    }

    private bool EncodeRow1D()
    {
        // Runs alternate starting with zero bits, so a row that starts with a one bit first emits
        // a zero-length zero run. i is the column, and the loop stops once it reaches the width
        // rto.
        int i = 0;
        for (;;)
        {
            int r = CountZeroRun(rui, ruj, i, rto);
            this.ruw(r, false);
            i += r;
            if (i >= rto)
            {
                break;
            }
            r = CountOneRun(rui, ruj, i, rto);
            this.ruw(r, true);
            i += r;
            if (i >= rto)
            {
                break;
            }
        }
        // With BYTEALIGN or WORDALIGN set, yvy is called when bits are pending (rts not 8);
        // WORDALIGN also calls it once more when Host.BufferLength is odd.
        if ((Options & (DecoderOptions.BYTEALIGN | DecoderOptions.WORDALIGN)) != 0)
        {
            if (rts != 8)
            {
                this.yvy();
            }
            if ((Options & DecoderOptions.WORDALIGN) != 0 && !IsEven(Host.BufferLength))
            {
                this.yvy();
            }
        }
        return true;
    }

    private bool EncodeRow2D()
    {
        int i = 0;
        // num (a1) is the first change in the current row and num2 (b1) the first change in the
        // reference row rue; a leading one bit counts as a change at 0. i (a0) starts at 0.
        int num = (StreamDecoder.GetBit(rui, ruj, 0) != 0) ? 0 : StreamDecoder.FindChange(rui, ruj, 0, rto, 0);
        int num2 = (StreamDecoder.GetBit(rue, 0, 0) != 0) ? 0 : StreamDecoder.FindChange(rue, 0, 0, rto, 0);
        for (;;)
        {
            // num3 (b2) is the next reference change after b1, and the choice follows ITU-T T.4
            // two-dimensional coding. If b2 comes before a1, ruq is written and a0 moves to b2. If
            // b1 - a1 falls outside -3..3, rup is written with two run lengths up to a2. Otherwise
            // rur[d + 3] is written and a0 moves to a1.
            int num3 = StreamDecoder.FindChangeBounded(rue, 0, num2, rto, StreamDecoder.GetBit(rue, 0, num2));
            if (num3 < num)
            {
                this.ruw(StreamDecoder.ruq);
                i = num3;
            }
            else
            {
                int num4 = num2 - num;
                if (num4 > 3 || num4 < -3)
                {
                    int num5 = StreamDecoder.FindChangeBounded(rui, ruj, num, rto, StreamDecoder.GetBit(rui, ruj, num));
                    this.ruw(StreamDecoder.rup);
                    // Run colours follow the pixel at a0, and a0 = a1 = 0 is treated as starting
                    // on zero bits.
                    if (i + num == 0 || StreamDecoder.GetBit(rui, ruj, i) == 0)
                    {
                        this.ruw(num - i, false);
                        this.ruw(num5 - num, true);
                    }
                    else
                    {
                        this.ruw(num - i, true);
                        this.ruw(num5 - num, false);
                    }
                    i = num5;
                }
                else
                {
                    // Example: a1 = 10 and b1 = 12 give d = 2 and rur[5]; b1 = 20 gives d = 10 and
                    // takes the rup path instead.
                    this.ruw(StreamDecoder.rur[num4 + 3]);
                    i = num;
                }
            }
            if (i >= rto)
            {
                break;
            }
            // The next a1 is the end of the run at a0. The next b1 first skips the reference run
            // of the colour opposite a0's, then the run of a0's colour, landing on the first
            // reference change to the colour opposite a0's.
            num = StreamDecoder.FindChange(rui, ruj, i, rto, StreamDecoder.GetBit(rui, ruj, i));
            int num6 = StreamDecoder.GetBit(rui, ruj, i);
            if (num6 == 0)
            {
                num6 = 1;
            }
            else
            {
                num6 = 0;
            }
            num2 = StreamDecoder.FindChange(rue, 0, i, rto, num6);
            num2 = StreamDecoder.FindChange(rue, 0, num2, rto, StreamDecoder.GetBit(rui, ruj, i));
        }
        return true;
    }

    private static int GetBit(byte[] h, int w, int r)
    {
        // Reads bit r, most significant bit first, from the row at byte offset w; the byte index
        // is clamped to the last byte of h. Example: r = 10 reads byte w + 1 shifted right by 5.
        return (int)h[Math.Min(w + (r >> 3), h.Length - 1)] >> 7 - (r & 7) & 1;
    }

    private bool EncodeRows(byte[] h, int w, int length)
    {
        // rui and ruj give the encode helpers the current row's buffer and byte offset.
        rui = h;
        ruj = w;
        while (length > 0)
        {
            // Unless NOEOL is set, yvz is called before every row.
            if ((Options & DecoderOptions.NOEOL) == 0)
            {
                this.yvz();
            }
            if (this.Is2DEncoding())
            {
                // Example with rug = 4: one 1D row sets ruc to TwoDimensional, then three 2D rows
                // count ruf down from 3 to 0, and reaching zero resets ruc and ruf for the next
                // cycle.
                if (ruc == StreamDecoder.DecodeState.OneDimensional)
                {
                    if (!this.EncodeRow1D())
                    {
                        return false;
                    }
                    ruc = StreamDecoder.DecodeState.TwoDimensional;
                }
                else
                {
                    if (!this.EncodeRow2D())
                    {
                        return false;
                    }
                    ruf--;
                }
                if (ruf == 0)
                {
                    ruc = StreamDecoder.DecodeState.OneDimensional;
                    ruf = rug - 1;
                }
                else
                {
                    // A row is copied into rue only when the next row is 2D and needs it as its
                    // reference.
                    Buffer.BlockCopy(rui, ruj, rue, 0, rtn);
                }
            }
            else if (!this.EncodeRow1D())
            {
                return false;
            }
            ruj += rtn;
            length -= rtn;
        }
        return true;
    }

    private bool FlushBits()
    {
        // An rts other than 8 means bits are pending in the encoder.
        if (rts != 8)
        {
            this.yvy();
        }
        return true;
    }

    private void InitializeCodec()
    {
        // ResetState runs before the host values are read, and Host.Output is saved in rtk before
        // rtl replaces it; RestoreStream undoes that swap.
        Host.gob(StreamDecoder.rth, StreamDecoder.rth.Length);
        this.ResetState();
        rtm = Host.EntryIndex;
        rtk = Host.Output;
        Host.Output = rtl;
        Reader = 0;
        Flags = 0;
        Name = null;
        Label2 = null;
        // An EntryIndex of 0 adds NOBITREV to Host.Header.
        if (rtm == 0)
        {
            Host.Header |= OptionFlags.NOBITREV;
        }
        rtu = null;
        // Registers FillRuns as the FAXFILLFUNC sink, which has the same parameter shape that
        // Output is called with.
        Host.goa(ProcessingStage.FAXFILLFUNC, new object[]
        {
            new ExecutionContext.OutputSink(StreamDecoder.FillRuns)
        });
        rue = null;
        rtp = StreamDecoder.TreeNode.OneDimensional;
        // While rud stays false, FinishRow flushes pending bits and DecodeTwoDRow encodes.
        rud = false;
    }
}
