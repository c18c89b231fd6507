using System;
using System.Collections;
using System.Collections.Generic;

internal static class EnumFlags {
    ///<summary>Returns all values of the enum type that consist of exactly one flag.</summary>
    public static IEnumerable<Enum> __Flatten(Type t) {
        long p = 1;
        foreach (Enum x in Enum.GetValues(t)) {
            long v = Convert.ToInt64(x);
            if (v == 0) continue;
            while (p < v) p <<= 1;
            if (p != v) continue;
            yield return x;
        }
    }
}
