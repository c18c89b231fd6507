/*
 * Two helpers. CipherTransform picks one of two paths in its constructor: with colorType 4 it
 * keeps a copy of the given bytes and holds back the first 16 bytes passed to Transform, then
 * builds a StreamTransform from both. With any other colorType it sets up a BlockCipher2 and
 * returns each chunk processed at once. Finish then drains the StreamTransform, or returns null on
 * the cipher path. CompositeNode passes each IDrawCommands call on to all its children.
 */
using System;

internal sealed class CipherTransform
{
    protected BlockCipher2 Cipher = null;
    protected StreamTransform Decryptor = null;

    /// <summary>
    /// Copy of the constructor bytes; it is used only on the colorType 4 path, as an argument to
    /// StreamTransform.
    /// </summary>
    private byte[] prevrow = null;
    private bool rgb = false;
    private bool inflateDone = false;
    private int idatIndex = 0;
    /// <summary>
    /// Its length of 16 sets how many leading bytes are buffered before any output can be produced.
    /// </summary>
    private byte[] fullIdat = new byte[16];

    public CipherTransform(byte[] chunkdata, int offset, int length, int colorType)
    {
        this.rgb = colorType == 4;

        if (this.rgb)
        {
            this.prevrow = new byte[length];

            // The bytes are copied, so the caller may reuse chunkdata after construction.
            Array.Copy(chunkdata, offset, this.prevrow, 0, length);
        }
        else
        {
            this.Cipher = new BlockCipher2();
            this.Cipher.Init(chunkdata, offset, length);
        }
    }

    public byte[] Transform(byte[] chunkdata, int offset, int length)
    {
        if (this.rgb)
        {
            if (this.inflateDone)
            {
                return (this.Decryptor.Transform(chunkdata, offset, length));
            }
            else
            {
                // Takes only what still fits in the buffer. For example, with idatIndex 10 and
                // length 20, count is 6, which fills the buffer; the other 14 bytes go straight to
                // the new decryptor.
                int count = Math.Min(this.fullIdat.Length - this.idatIndex, length);

                Array.Copy(chunkdata, offset, this.fullIdat, this.idatIndex, count);

                offset += count;
                length -= count;
                this.idatIndex += count;

                if (this.idatIndex == this.fullIdat.Length)
                {
                    this.Decryptor = new StreamTransform(false, this.prevrow, this.fullIdat);
                    // From now on, calls skip buffering and go straight to Decryptor.
                    this.inflateDone = true;

                    if (length > 0)
                    {
                        return (this.Decryptor.Transform(chunkdata, offset, length));
                    }
                }

                // Null means no output yet: either the buffer is still filling, or it just filled
                // and no input bytes were left over.
                return null;
            }
        }
        else
        {
            // Each call allocates a fresh array the same size as the input, so output length
            // always equals input length.
            byte[] data = new byte[length];
            this.Cipher.Process(chunkdata, offset, length, data, 0);

            return data;
        }
    }
    /// <summary>
    /// On the colorType 4 path, at least 16 bytes must have reached Transform first, because
    /// Decryptor is assigned only then.
    /// </summary>
    public byte[] Finish()
    {
        if (this.rgb)
        {
            return (this.Decryptor.TransformAll());
        }
        else
        {
            return null;
        }
    }
}

internal sealed class CompositeNode : IDrawCommands
{
    /// <summary>
    /// The list is filled only through AddChild, so every entry can be cast back to IDrawCommands.
    /// </summary>
    protected System.Collections.ArrayList children = new System.Collections.ArrayList();

    public CompositeNode()
    {
    }

    public void AddChild(IDrawCommands ch)
    {
                this.children.Add(ch);
    }

    #region IDrawCommands Members

    /// <summary>
    /// Every member below forwards its arguments unchanged to each child, in the order the children
    /// were added; with no children it does nothing.
    /// </summary>
    public void DrawLine(Context context, Arguments arguments)
    {
        foreach (IDrawCommands ch in this.children)
        {
            ch.DrawLine(context, arguments);
        }
    }

    public void DrawRectangle(Context context, Arguments arguments)
    {
        foreach (IDrawCommands ch in this.children)
        {
            ch.DrawRectangle(context, arguments);
        }
    }

    public void FillRectangle(Context context, Arguments arguments)
    {
        foreach (IDrawCommands ch in this.children)
        {
            ch.FillRectangle(context, arguments);
        }
    }

    public void FillPath(Context context, Arguments arguments)
    {
        foreach (IDrawCommands ch in this.children)
        {
            ch.FillPath(context, arguments);
        }
    }

    public void DrawLine(Context context, Arguments arguments, float value)
    {
        foreach (IDrawCommands ch in this.children)
        {
            ch.DrawLine(context, arguments, value);
        }
    }

    public void DrawRectangle(Context context, Arguments arguments, float value)
    {
        foreach (IDrawCommands ch in this.children)
        {
            ch.DrawRectangle(context, arguments, value);
        }
    }

    public void DrawLine(Context context, Arguments arguments, float value, Brush brush)
    {
        foreach (IDrawCommands ch in this.children)
        {
            ch.DrawLine(context, arguments, value, brush);
        }
    }

    public void FillRectangle(Context context, Arguments arguments, float value)
    {
        foreach (IDrawCommands ch in this.children)
        {
            ch.FillRectangle(context, arguments, value);
        }
    }

    public void DrawLine(Context context, Arguments arguments, float value, int index, Brush brush)
    {
        foreach (IDrawCommands ch in this.children)
        {
            ch.DrawLine(context, arguments, value, index, brush);
        }
    }

    public void FillPath(Context context, Arguments arguments, float value)
    {
        foreach (IDrawCommands ch in this.children)
        {
            ch.FillPath(context, arguments, value);
        }
    }

    public void DrawLine(Context context, Arguments arguments, ColorSpaceInfo colorSpace, string name)
    {
        foreach (IDrawCommands ch in this.children)
        {
            ch.DrawLine(context, arguments, colorSpace, name);
        }
    }

    #endregion
}
