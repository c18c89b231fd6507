/*
 * Implements a self-painted text entry box with a blinking caret and an optional rotation. Each
 * typed character is appended to the full text and becomes a TextMarker that carries its line
 * index, pixel location and measured size. OnPaint rotates the drawing surface by the stored
 * angle, draws every marker, then draws the caret after the last one. A 500 ms timer toggles the
 * caret while the control has focus. A resize replays the whole text through the same append path,
 * so line wrapping follows the new size.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Timers;

#endregion

internal sealed class BlinkingTextBox : System.Windows.Forms.UserControl
{
    #region Instance Variables

    /// <summary>
    /// Full text in its internal form. SetText and GetText convert between this form and the
    /// caller's form by swapping two decoded sequences in opposite directions.
    /// </summary>
    private string str = String.Empty;

    private IContainer container = null;
    private System.Timers.Timer t = null;

    // private variables

    private Point ptCursor = new Point(0, 0);

    private SizeF cursorSize = new SizeF(0, 0);

    /// <summary>
    /// Finished text of each earlier line, indexed by line number, so that backspace can restore
    /// the previous line once the current one is used up.
    /// </summary>
    private List<string> oldStr = new List<string>();

    /// <summary>
    /// One marker per character, in typing order. OnPaint and backspace both rely on the last entry
    /// being the most recently typed character.
    /// </summary>
    private List<TextMarker> lineStructure = new List<TextMarker>();

    /// <summary>
    /// Zero-based index of the line the latest character landed on, as computed by AddTempLine_New.
    /// </summary>
    private int nLineCounter = 0;

    private int m_nCurrentLine = 0;

    /// <summary>
    /// Characters on the current line only. Its measured width fixes the X position of each new
    /// marker.
    /// </summary>
    private string currentString = string.Empty;

    /// <summary>
    /// True while the caret is in its visible phase. The timer flips it, and focus changes reset
    /// it.
    /// </summary>
    private bool boolCursor = false;

    private System.Drawing.Font m_Font;

    private double m_dbCurrentStringAngle;

    private Color m_ForegroundColor = Color.Black;

    private bool m_bEnabled;

    #endregion

    #region Constructors and Destructors

    public BlinkingTextBox()
        : base()
    {
        InitializeComponent();

        // User painting plus double buffering keeps the blink from flickering, since the blink
        // repaints the whole control twice a second.
        SetStyle(ControlStyles.UserPaint, true);
        SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        SetStyle(ControlStyles.DoubleBuffer, true);

        t = new System.Timers.Timer(500.0);
        // The synchronizing object marshals Elapsed onto the control's UI thread, so the handler
        // can flip boolCursor and call Invalidate without cross-thread access.
        t.SynchronizingObject = this;
        t.Elapsed += new ElapsedEventHandler(
        delegate(object sender, ElapsedEventArgs e)
        {
            if (boolCursor)
            {
                boolCursor = false;
                Invalidate();
            }
            else
            {
                boolCursor = true;
                Invalidate();
            }
        } );

        SetTextFont(new Font(ResourceStringDecoder.DecodeString(-743655810), 10));
        Focus();
    }

    protected override bool IsInputKey(Keys keyData)
    {
        Keys key = keyData;
        // Claiming the arrow keys as input keys stops the form from using them for focus
        // navigation, so they reach OnKeyDown.
        if (key == Keys.Right
        || keyData == Keys.Left
        || keyData == Keys.Up
        || keyData == Keys.Down)
        {
            return true;
        }
        return base.IsInputKey(keyData);
    }

    public Font GetTextFont()
    {
        return m_Font;
    }

    public void SetTextFont(Font font)
    {
        m_Font = font;
    }

    public string GetText()
    {
        return str.Replace(ResourceStringDecoder.DecodeString(-743655798), ResourceStringDecoder.DecodeString(-743655806));
    }

    public void SetText(string text)
    {
        str = text.Replace(ResourceStringDecoder.DecodeString(-743655806), ResourceStringDecoder.DecodeString(-743655798));
    }

    public double GetRotationAngle()
    {
        return m_dbCurrentStringAngle;
    }

    public void SetRotationAngle(double angle)
    {
        m_dbCurrentStringAngle = angle;
    }

    public Color GetTextColor()
    {
        return m_ForegroundColor;
    }

    public void SetTextColor(Color foreColor)
    {
        m_ForegroundColor = foreColor;
    }

    public bool GetShowBorder()
    {
        return m_bEnabled;
    }

    public void SetShowBorder(bool enabled)
    {
        m_bEnabled = enabled;
    }

    #endregion

    #region Methods

    protected override void OnKeyDown(KeyEventArgs ke)
    {
        base.OnKeyDown(ke);

        // Arrow keys are accepted but move nothing; the caret is always drawn after the last
        // marker.
        switch (ke.KeyCode)
        {
            case (Keys.Left):
                break;

            case (Keys.Up):
                break;

            case (Keys.Right):
                break;

            case (Keys.Down):
                break;
        }
    }

    protected override void OnKeyPress(KeyPressEventArgs kpe)
    {
        base.OnKeyPress(kpe);

        switch (kpe.KeyChar)
        {
            // Character 8 is backspace and goes to OnKeyPress_CapsLock. Character 13 (Enter) is
            // dropped, so new lines come only from wrapping or from the split character already
            // present in the text.
            case (char)8:
                OnKeyPress_CapsLock(kpe);
                return;
            case (char)(13):
                return;
            default:
                Add_String(kpe.KeyChar.ToString(), true);
                return;
        }
    }

    protected override void OnMouseClick(MouseEventArgs e)
    {
        base.OnMouseClick(e);
        Focus();
    }

    protected override void OnMouseEnter(EventArgs e)
    {
        Cursor = System.Windows.Forms.Cursors.IBeam;
        base.OnMouseEnter(e);
    }

    protected override void OnMouseLeave(EventArgs e)
    {
        Cursor = System.Windows.Forms.Cursors.Default;
        base.OnMouseLeave(e);
    }

    protected override void OnGotFocus(EventArgs e)
    {
        base.OnGotFocus(e);
        // The timer runs only while the control is focused. The caret starts visible so it shows
        // at once instead of after the first 500 ms tick.
        t.Start();
        boolCursor = true;
    }

    protected override void OnLostFocus(EventArgs e)
    {
        base.OnLostFocus(e);
        t.Stop();
        boolCursor = false;
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);

        #region Vars Definition

        float fLenDraw = 0;             // Length of all chars drawn so far
        float fXStartPoint = 0;         // Next X Pos of Drawn Char
        float fYStartPoint = 0;         // Next Y Pos of Drawn Char

        float fCurrentCharHeight = 0;   // Height of Current Char to Draw

        StringFormat drawFormat = new StringFormat();   // Format of String Drawed
        int m_nCurrentLineDrawn = 0;    // Current Line of String Drawed

        int ncurrentCharWidth = 0;  // Width of Current Char to Draw

        #endregion

        #region Transformations

        // The container keeps the translate and rotate below from leaking into later drawing. Only
        // angles that truncate to 0, 90, 180 or 270 get an origin shift; any other angle is
        // rotated about the top-left corner.
        var GraphicState = e.Graphics.BeginContainer();

        // set the correct origin for the rotation relative to the user control
        switch ((int)GetRotationAngle())
        {
            case 0:     // the drawing starts from upper left corner, so no tranform is due
                e.Graphics.TranslateTransform(0, 0);
                break;
            case 90:    // the drawing starts from upper right corner
                e.Graphics.TranslateTransform(Width, 0);
                break;
            case 180:   // the drawing starts from bottom right corner
                e.Graphics.TranslateTransform(Width, Height);
                break;
            case 270:   // the drawing starts from bottom left corner
                e.Graphics.TranslateTransform(0, Height);
                break;
        }

        // make the transformation preremptively
        e.Graphics.RotateTransform((float)GetRotationAngle());

        #endregion

        #region Write String

        // Markers already hold their final positions, so drawing just places each one. The values
        // left from the last iteration describe the last character, and the caret is placed from
        // them.
        foreach (TextMarker item in lineStructure)
        {
            if (m_nCurrentLineDrawn != item.GetIndex())
            {
                m_nCurrentLineDrawn = item.GetIndex();
                fXStartPoint = 0;
            }

            // Accumulates the widths of all characters across every line, not just the current
            // one.
            fLenDraw += item.GetSize().Width;
            fXStartPoint = item.GetLocation().X;
            fYStartPoint = item.GetLocation().Y;
            fCurrentCharHeight = item.GetSize().Height;

            e.Graphics.DrawString(item.GetText(), GetTextFont(), new SolidBrush(GetTextColor()), fXStartPoint, fYStartPoint, drawFormat);

            ncurrentCharWidth = (int)item.GetSize().Width;
        }

        #endregion

        #region Draw Cursor

        // If the current line is empty, the caret sits at the origin even when earlier lines
        // exist, with the height of a measured sample string plus 2. Otherwise it starts at the
        // right edge of the last character, for example X 40 plus width 7 gives X 47, and takes
        // that character's height.
        if (boolCursor)
        {
            if (String.IsNullOrEmpty(currentString))
            {
                cursorSize = (SizeF)MeasureText(ResourceStringDecoder.DecodeString(-743655782));
                cursorSize.Height += 2;
                ptCursor = new Point(0, 0);
            }
            else
            {
                cursorSize.Width = fLenDraw;
                cursorSize.Height = fCurrentCharHeight;

                ptCursor = new Point((int)(fXStartPoint + ncurrentCharWidth), (int)fYStartPoint);
            }

            // The caret is a one-pixel-wide black outline, independent of the text color.
            Rectangle m_rcCursor = new Rectangle(ptCursor.X, ptCursor.Y, 1, (int)cursorSize.Height);

            Pen m_Pen = new Pen(new SolidBrush(System.Drawing.Color.Black));

            e.Graphics.DrawRectangle(m_Pen, m_rcCursor);

            e.Graphics.EndContainer(GraphicState);
        }

        #endregion
    }

    protected override void OnResize(EventArgs e)
    {
        // Rebuilding recomputes every marker against the new client size, since the wrap points
        // depend on the width or height.
        RebuildLayout();
        base.OnResize(e);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (container != null))
        {
            container.Dispose();
        }

        base.Dispose(disposing);
    }

    #region Component Designer code

    private void InitializeComponent()
    {
        this.container = new System.ComponentModel.Container();
    }

    #endregion

    /// <summary>
    /// Creates a Graphics for each call. The width is truncated and reduced by 4 pixels, and every
    /// marker position and wrap computation uses this adjusted width.
    /// </summary>
    public System.Drawing.Size MeasureText(string str)
    {
        using (Graphics Graphics = CreateGraphics())
        {
            SizeF size = Graphics.MeasureString(str, GetTextFont());
            return new System.Drawing.Size((int)size.Width - 4, (int)size.Height);
        }
    }

    private void OnKeyPress_CapsLock(KeyPressEventArgs kpe)
    {
        if (currentString.Length > 1)
        {
            currentString = currentString.Substring(0, currentString.Length - 1);
        }
        else if (nLineCounter > 0)
        {
            nLineCounter--;
            currentString = oldStr[nLineCounter];
            oldStr.Remove(oldStr[oldStr.Count - 1]);
        }
        else
        {
            currentString = string.Empty;
        }

        // The last marker and the last character of str are dropped together so the two stay in
        // step. With no markers, str is left as it is.
        if (lineStructure.Count > 0)
        {
            lineStructure.Remove(lineStructure[lineStructure.Count - 1]);
            str = str.Substring(0, str.Length - 1);

            m_nCurrentLine--;
        }
        Invalidate();
    }

    /// <summary>
    /// Appends one character. AddTempLine_New decides its line; on a line change, the finished line
    /// is archived in oldStr and the current line starts empty. The marker is then positioned from
    /// measured widths. Convert.ToChar needs a one-character string, so callers pass characters one
    /// at a time.
    /// </summary>
    private void Add_String(string _strToAdd, bool invalidate)
    {
        TextMarker lineStr = new TextMarker();

        lineStr.SetMarker(Convert.ToChar(_strToAdd));

        lineStr.SetText(_strToAdd);

        m_nCurrentLine++;

        int tempCurrentLine = nLineCounter;

        // The line is computed before the character joins str. The character is passed separately
        // so the measurement includes it.
        nLineCounter = AddTempLine_New(_strToAdd);

        if (nLineCounter != tempCurrentLine)
        {
            // A new line index beyond the archive appends the finished line. Otherwise the slot at
            // the new index is overwritten with it.
            if (nLineCounter > oldStr.Count - 1)
            {
                oldStr.Add(currentString);
            }
            else
            {
                oldStr[nLineCounter] = currentString;
            }

            currentString = string.Empty;
        }

        lineStr.SetIndex(nLineCounter);

        str += Convert.ToChar(_strToAdd);
        currentString += Convert.ToChar(_strToAdd);

        if (!string.IsNullOrEmpty(currentString))
        {
            lineStr.SetLocation(new Point(
                MeasureText(currentString).Width - MeasureText(lineStr.GetText()).Width,
                nLineCounter * MeasureText(currentString).Height));
        }

        lineStr.SetSize((SizeF)MeasureText(lineStr.GetText()));

        lineStructure.Add(lineStr);

        if (invalidate == true)
        {
            Invalidate();
        }
    }

    private int AddTempLine_New(string _strToAdd)
    {
        // The text plus the new character is split on this single decoded character, and each
        // split counts as one line.
        char[] ch = new char[] { Convert.ToChar(ResourceStringDecoder.DecodeString(-743655798)) };
        int nLine = 0;

        string[] strlines = (str + _strToAdd).Split(ch);
        // Each pass overwrites nLine, so only the last segment decides the result. It is the
        // segment count minus one, plus the integer quotient of that segment's width (measured
        // with the new character appended again) over the usable extent. For example, 3 segments,
        // a width of 250 and a usable extent of 100 give 2 + 2 = 4.
        foreach (string strLine in strlines)
        {
            nLine = strlines.Length - 1;

            // At 0 or 180 degrees text runs along the width; at other angles it runs along the
            // height. That extent, less 2 pixels, is the wrap limit.
            if (GetRotationAngle() == 0 || GetRotationAngle() == 180)
            {
                nLine += (MeasureText(strLine + _strToAdd).Width / (Width - 2));
            }
            else
            {
                nLine += (MeasureText(strLine + _strToAdd).Width / (Height - 2));
            }
        }

        return nLine;
    }

    /// <summary>
    /// Replays the stored text one character at a time with repainting suppressed, so markers, the
    /// line archive and the counters are rebuilt from scratch. str is emptied first because
    /// Add_String appends to it. This is also what lays out text given through SetText, which
    /// changes only str.
    /// </summary>
    public void RebuildLayout()
    {
        oldStr.Clear();
        currentString = string.Empty;
        lineStructure.Clear();
        m_nCurrentLine = 0;
        nLineCounter = 0;

        string valueToSet = str;
        str = string.Empty;

        for (int i = 0; i < valueToSet.Length; i++)
        {
            Add_String(valueToSet.Substring(i, 1), false);
        }

        Invalidate();
    }

    #endregion
}
