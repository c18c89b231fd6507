/*
 * Declares the TW-prefixed enums. TWMF and TWQC are flag sets whose members are single bits and
 * may be combined with bitwise OR. TWON, TWTY and TW_PALETTE8 are plain value lists with fixed
 * underlying types.
 */
using System;

namespace CyraNia.Blazor.ImgScan;


[Flags]
public enum TWMF : int
{
    APPOWNS = 1,
    DSMOWNS = 2,
    DSOWNS = 4,
    POINTER = 8,
    HANDLE = 16,
}


public enum TWON : short
{
    ARRAY       = 3,
    ENUMERATION = 4,
    ONEVALUE    = 5,
    RANGE       = 6,
    DONTCARE    = -1,
}



[Flags]
public enum TWQC : ushort
{
    GET          = 1,
    SET          = 2,
    GETDEFAULT   = 4,
    GETCURRENT   = 8,
    RESET        = 16,
    SETCONSTRAINT = 32,
    CONSTRAINABLE = 64,
    /// <summary>
    /// Bit value 128 is skipped, so GETHELP follows CONSTRAINABLE (64) at 256.
    /// </summary>
    GETHELP      = 256,
    GETLABEL     = 512,
    GETLABELENUM = 1024,
}



public enum TWTY : short
{
    INT8    = 0,
    INT16   = 1,
    INT32   = 2,
    UINT8   = 3,
    UINT16  = 4,
    UINT32  = 5,
    BOOL    = 6,
    FIX32   = 7,
    FRAME   = 8,
    STR32   = 9,
    STR64   = 10,
    STR128  = 11,
    STR255  = 12,
    STR1024 = 13,
    STR512  = 14,
    UNI512  = 14,
    HANDLE  = 15,
}


public enum TW_PALETTE8 : int
{
    TWPA_RGB = 0,
    TWPA_GRAY = 1,
    TWPA_CMY = 2,
}
