/*
 * Reads each cell of the base grid as a pair of PixelInfo arrays from __nab1de1f479aaa679de304780.
 * Index 0 is exposed as the low band and index 1 as the high band, and these pairs are tested or
 * printed.
 */
using System;

internal sealed class PrecinctGrid : CellGrid {
    public int GetFirstValue(int x, int y) {
        // Reads the first low-band entry, so the cell needs at least one entry there.
        return ((PixelInfo[][]) __nab1de1f479aaa679de304780(x, y))[0][0].PlanarConfig();
    }

    public PixelInfo[] GetLowBand(int x, int y) {
        return ((PixelInfo[][]) __nab1de1f479aaa679de304780(x, y))[0];
    }

    public PixelInfo[] GetHighBand(int x, int y) {
        return ((PixelInfo[][]) __nab1de1f479aaa679de304780(x, y))[1];
    }

    public override String ToString() {
        String str = String.Empty;

        str = str + StringTable.Lookup(-1510185301) + seq.ToString() + StringTable.Lookup(-1510185307) + ser.ToString() +
                  StringTable.Lookup(-1510185257);

        for (int x = 0; x < seq; x++) {
            for (int y = 0; y < ser; y++) {
                PixelInfo[][] nodesArr = (PixelInfo[][]) __nab1de1f479aaa679de304780(x, y);

                str = str + StringTable.Lookup(-1510185268) + x.ToString() +
                    StringTable.Lookup(-1510185222) + y.ToString() +
                    StringTable.Lookup(-1510081530);

                str += StringTable.Lookup(-1510185232);
                // Null entries print as empty text through the null-conditional call.
                foreach (PixelInfo node in nodesArr[0])
                    str = str + StringTable.Lookup(-1510126724) + node?.ToString();

                str += StringTable.Lookup(-1510185234);
                foreach (PixelInfo node in nodesArr[1])
                    str = str + StringTable.Lookup(-1510126724) + node?.ToString();

                str += StringTable.Lookup(-1510115991);
            }
        }

        return str;
    }

    /// <summary>
    /// True only when every compared entry in both arrays reports true. The indices follow the low
    /// band, so the high band must be at least as long, and an empty low band gives true.
    /// </summary>
    public bool AreAllZero(int x, int y) {
        PixelInfo[] top = GetLowBand(x, y);
        PixelInfo[] bottom = GetHighBand(x, y);

        for (int i = top.Length - 1; i >= 0; i--) {
            if (top[i].__n68b51d55a1ed7d151be257e1() == false || bottom[i].__n68b51d55a1ed7d151be257e1() == false) {
                return false;
            }
        }

        return true;
    }
}
