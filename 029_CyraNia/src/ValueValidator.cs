/// <summary>
/// Base scanline codec bound to an ExecutionContext host, whose capability queries answer
/// permissively (decode and encode allowed, interlace not) and whose every scanline encode and
/// decode entry point fails by default. Subclasses override the capability answers and the scanline
/// methods they actually handle. The constructor stores the host, descriptor and label, and the
/// label appears in failure reports when the host's FindValidator finds a validator for its
/// Info.Name. Begin and End are empty hooks, and GetStripPixels and GetTileSize supply default
/// sizes when callers pass values below 1.
/// </summary>
internal class ValueValidator
{
    protected ExecutionContext Host;
    protected internal Descriptor Target;
    protected internal string Label;

    public ValueValidator(ExecutionContext plugin, Descriptor spec, string name)
    {
        this.Target = spec;
        this.Host = plugin;
        Label = name;
    }

    public virtual bool SupportsPlanarInterlace()
    {
        return false;
    }

    public virtual bool SupportsInterlace()
    {
        return false;
    }

    public virtual bool CanDecode()
    {
        return true;
    }

    public virtual bool CanEncode()
    {
        return true;
    }

    public virtual bool CanDecodeColorType(short colorType)
    {
        return true;
    }

    public virtual bool DecodeScanline(byte[] scanline, int srcx, int width, short scanlineIndex)
    {
        // The text passed names the scanline variant and is shared with the matching encode
        // method, so the two reports differ only in their decode or encode message.
        return ReportUnsupportedDecode(StringTable.Get(-1510129859));
    }

    public virtual bool DecodeScanlineType1(byte[] scanline, int srcx, int width, short scanlineIndex)
    {
        return ReportUnsupportedDecode(StringTable.Get(-1510126583));
    }

    public virtual bool DecodeScanlineType2(byte[] scanline, int srcx, int width, short scanlineIndex)
    {
        return ReportUnsupportedDecode(StringTable.Get(-1510126587));
    }

    public virtual bool CanEncodeType1()
    {
        return true;
    }

    public virtual bool CanEncodeType1ColorType(short colorType)
    {
        return true;
    }

    public virtual bool CanEncodeType2()
    {
        return true;
    }

    public virtual bool EncodeScanline(byte[] scanline, int srcx, int width, short scanlineIndex)
    {
        return ReportUnsupportedEncode(StringTable.Get(-1510129859));
    }

    public virtual bool EncodeScanlineType1(byte[] scanline, int srcx, int width, short scanlineIndex)
    {
        return ReportUnsupportedEncode(StringTable.Get(-1510126583));
    }

    public virtual bool EncodeScanlineType2(byte[] scanline, int srcx, int width, short scanlineIndex)
    {
        return ReportUnsupportedEncode(StringTable.Get(-1510126587));
    }

    public virtual void Begin()
    {
    }

    public virtual bool EncodeInterlacedPass(int srcx)
    {
        // Interlaced encoding is unsupported by default; the report carries no format arguments,
        // and the false result signals the failure.
        ExecutionContext.Report(Host, Host.Reporter, Host.Location, StringTable.Get(-1510129876), new object[0]);
        return false;
    }

    public virtual void End()
    {
    }

    public virtual int GetStripPixels(int pixels)
    {
        // Only requests below 1 are replaced, so positive values pass through unchanged. The
        // default aims at about 8192 bytes per strip: at 3 bytes per pixel, 8192 / 3 gives 2730
        // pixels, and zero bytes per pixel is treated as 1, giving 8192.
        if (1 > pixels)
        {
            int hk = Host.GetBytesPerPixel();
            pixels = 8192 / (0 == hk ? 1 : hk);

            // More than 8192 bytes per pixel makes the division yield 0, so the strip is clamped
            // to one pixel.
            if (0 == pixels)
            {
                pixels = 1;
            }
        }
        return pixels;
    }

    public virtual void GetTileSize(ref int width, ref int height)
    {
        if (1 > width)
        {
            // The 256 default is already a multiple of 16, so the alignment steps below leave it
            // alone.
            width = 256;
        }

        if (1 > height)
        {
            height = 256;
        }

        // By default, consumers of plugins have had to be aware of
        // tiling and thus, scroll height using the realheight to always
        // be the block rounded up height; so let's round up.
        if (0 != (15 & width))
        {
            width = ExecutionContext.RoundUp(width, 16);
        }

        if (0 != (15 & height))
        {
            height = ExecutionContext.RoundUp(height, 16);
        }
    }

    private bool ReportUnsupportedEncode(string by)
    {
        // The message shows the registered validator's Label when the host's format name resolves
        // to one, and the raw Info.Name otherwise. It always returns false, so stubs return its
        // result directly.
        var hl = Host.FindValidator(Host.Info.Name);

        if (hl != null)
        {
            ExecutionContext.Report(Host, Host.Reporter, Host.Location, StringTable.Get(-1510129813), new object[] { hl.Label, by });
        }
        else
        {
            ExecutionContext.Report(Host, Host.Reporter, Host.Location, StringTable.Get(-1510130047), new object[] { Host.Info.Name, by });
        }
        return false;
    }

    private bool ReportUnsupportedDecode(string by)
    {
        // Same lookup and fallback as ReportUnsupportedEncode, with decode message keys.
        var hl = Host.FindValidator(Host.Info.Name);

        if (null != hl)
        {
            ExecutionContext.Report(Host, Host.Reporter, Host.Location, StringTable.Get(-1510129982), new object[] { hl.Label, by });
        }
        else
        {
            ExecutionContext.Report(Host, Host.Reporter, Host.Location, StringTable.Get(-1510130152), new object[] { Host.Info.Name, by });
        }
        return false;
    }
}
