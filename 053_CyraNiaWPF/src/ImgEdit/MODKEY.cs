using System;

namespace CyraNia.WPF.ImgEdit
{
    /// <summary>
    /// The modifier flags of user32's RegisterHotKey (MOD_ALT, MOD_CONTROL, MOD_SHIFT, MOD_WIN).
    /// </summary>
    [Flags]
    internal enum MODKEY : uint
    {
        Alt = 0x0001,
        Control = 0x0002,
        Shift = 0x0004,
        Win = 0x0008
    }
}
