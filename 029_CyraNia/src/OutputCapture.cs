/*
 * Collects incoming characters and tokens into a text buffer and, depending on the context's
 * state, either writes that text to an output writer as log items or packs it into section chunks
 * for the destination. ProcessCharacter fills the buffer, and AddLog flushes it to output and
 * clears it. CanLoad, CanSave and FinishPage flush whatever remains at their points in the flow.
 * In skip state the instance registers itself as a change listener, and StorePage and FinishPage
 * gather chunks in transferRecord, which WriteImage hands to the destination and then drops. The
 * buffer, mode and transferRecord are state shared across all these calls.
 */
using System;
using System.Text;

internal sealed class OutputCapture : FilterBase, IRequestHandler, IChangeListener
{
    /// <summary>
    /// Target of every item written by AddLog(string); it is refreshed from the context in
    /// SetContext.
    /// </summary>
    private TextWriter2 output;
    /// <summary>
    /// WriteImage asks the context for the destination again instead of reading this field.
    /// </summary>
    private Arguments destination;
    /// <summary>
    /// Holds text not yet flushed. ResetState and StorePage replace it with a new builder rather
    /// than clearing it, so it is non-null once the constructor has run.
    /// </summary>
    private System.Text.StringBuilder buffer;
    /// <summary>
    /// Selects the branch of the switch in ProcessToken: 0 and 1 log tokens, 2 accepts them
    /// silently, and any other value makes ProcessToken return false.
    /// </summary>
    private int mode;
    private int entryCount;
    /// <summary>
    /// Pending collection of chunks for the destination. Null means nothing is pending; it is
    /// created lazily and set back to null by WriteImage.
    /// </summary>
    private Brush transferRecord;

    /// <summary>
    /// ResetState must run here because the other methods read buffer.Length without a null check.
    /// </summary>
    public OutputCapture(Context2 obj)
        : base(obj)
    {
        output = obj.GetOutput();

        destination = obj.GetDestination();

        mode = obj.GetMode();

        this.ResetState();

        if (context.IsInSkipState())
        {
            context.GetCurrentState().FireEvents.RegisterListener((IChangeListener)this);
        }
    }

    /// <summary>
    /// Token heads that ProcessToken does not log in modes 0 and 1. Matching uses the string
    /// equality of ArrayList.Contains.
    /// </summary>
    private static System.Collections.ArrayList skippedEvents =
        new System.Collections.ArrayList(new string[] {ki.fvc(-1510002210),
                                                  ki.fvc(-1509983640),
                                                  ki.fvc(-1509987342),
                                                  ki.fvc(-1509983619),
                                                  ki.fvc(-1510010441),
                                                  ki.fvc(-1509998669),
                                                  ki.fvc(-1510210284),
                                                  ki.fvc(-1510004502),
                                                  ki.fvc(-1510004726),
                                                  ki.fvc(-1510004710),
                                                  ki.fvc(-1510004488),
                                                  ki.fvc(-1509987559),
                                                  ki.fvc(-1509987573),
                                                  ki.fvc(-1509983098),
                                                  ki.fvc(-1509959975)});

    /// <summary>
    /// Holds a single head, the same value as the first entry of skippedEvents.
    /// </summary>
    private static System.Collections.ArrayList primaryEvents =
        new System.Collections.ArrayList(new string[] {ki.fvc(-1510002210)});

    /// <summary>
    /// Repeats the constructor's setup for a new context. Replacing the buffer discards any text
    /// that was not flushed beforehand.
    /// </summary>
    public override void SetContext(Context2 obj)
    {
        context = obj;
        output = obj.GetOutput();
        destination = obj.GetDestination();
        mode = obj.GetMode();

        this.ResetState();

        if (context.IsInSkipState())
        {
            context.GetCurrentState().FireEvents.RegisterListener((IChangeListener)this);
        }
    }

    /// <summary>
    /// Flushes pending text only in final state, but unregisters the listener in every state.
    /// </summary>
    public override bool CanSave()
    {
        if (context.IsFinalState())
        {
            if (buffer.Length > 0)
            {
                this.AddLog();
            }
        }

        context.GetCurrentState().FireEvents.UnRegisterListener((IChangeListener)this);

        return true;
    }

    /// <summary>
    /// In skip state, makes sure a record exists so later chunks have somewhere to go. Always
    /// returns true.
    /// </summary>
    public override bool IsCacheable()
    {
        this.NotifyStartAll();

        if (context.IsInSkipState() && transferRecord == null)
        {
            transferRecord = new Brush();
        }

        return true;
    }


    public override bool CanLoad()
    {
        if (context.IsFinalState())
        {
            if (buffer.Length > 0)
            {
                this.AddLog();
            }
        }

        return true;
    }

    /// <summary>
    /// In final state, the buffered text is written before a fixed closing item, so that item
    /// always comes last.
    /// </summary>
    public override bool FinishPage()
    {
        this.NotifyDataAll();

        if (context.IsFinalState())
        {
            if (buffer.Length > 0)
            {
                this.AddLog();
            }

            this.AddLog(ki.fvc(-1510082445));
        }

        if (context.IsInSkipState())
        {
            if (buffer.Length > 0 && transferRecord == null)
            {
                transferRecord = new Brush();
            }

            // This relies on the check above having created transferRecord whenever the buffer is
            // non-empty.
            if (buffer.Length > 0)
            {
                SectionDefinition chunk = new SectionDefinition();
                chunk.SetData(buffer.ToString());
                transferRecord.Add(chunk);
            }

            if (transferRecord != null)
            {
                this.WriteImage();
            }
        }

        return true;
    }

    /// <summary>
    /// Always returns true. The cast to char keeps only the low 16 bits of data.
    /// </summary>
    public override bool ProcessCharacter(int data)
    {
        bool ret = true;

        int ival = data;

        this.NotifyData(ival);

        if (context.IsFinalState())
        {
            // Flushes once 255 characters are held, before the append. With 255 characters
            // buffered, the 256th causes those 255 to be logged and then starts a fresh buffer, so
            // logged chunks stay at 255 characters or fewer.
            if (buffer.Length > 254)
            {
                this.AddLog();
            }

            buffer.Append((char)data);
        }

        // In skip state characters are only buffered, with no length limit; StorePage or
        // FinishPage collects them.
        if (context.IsInSkipState())
        {
            buffer.Append((char)data);
        }

        return ret;
    }

    public override bool ProcessToken(SignedNumber evObj)
    {
        bool ret = false;

        this.NotifyData(evObj);

        // In final state, the token's head picks which builder conversion rewrites its digits
        // before the token is logged below. Each head is tested separately.
        if (context.IsFinalState())
        {
            if (evObj.Head.Equals(ki.fvc(-1510198892)))
            {
                evObj.Digits = context.GetBuilder().ToUorS(evObj.Digits);
            }

            if (evObj.Head.Equals(ki.fvc(-1509985305)))
            {
                evObj.Digits = context.GetBuilder().ToSorN(evObj.Digits);
            }

            if (evObj.Head.Equals(ki.fvc(-1509985463)))
            {
                evObj.Digits = context.GetBuilder().ToSorN(evObj.Digits);
            }

            if (evObj.Head.Equals(ki.fvc(-1509986227)))
            {
                evObj.Digits = context.GetBuilder().ToSorN(evObj.Digits);
            }

            if (evObj.Head.Equals(ki.fvc(-1509986177)))
            {
                evObj.Digits = context.GetBuilder().ToSorN(evObj.Digits);
            }

            if (evObj.Head.Equals(ki.fvc(-1509986196)))
            {
                evObj.Digits = context.GetBuilder().ToSorN(evObj.Digits);
            }

            if (evObj.Head.Equals(ki.fvc(-1509986402)))
            {
                evObj.Digits = context.GetBuilder().ToSorN(evObj.Digits);
            }

            if (evObj.Head.Equals(ki.fvc(-1510006150)))
            {
                evObj.Digits = context.GetBuilder().ToSorN(evObj.Digits);
            }

            if (evObj.Head.Equals(ki.fvc(-1510006200)))
            {
                evObj.Digits = context.GetBuilder().ToSorN(evObj.Digits);
            }

            if (evObj.Head.Equals(ki.fvc(-1509984541)))
            {
                evObj.Digits = context.GetBuilder().ToSorN(evObj.Digits);
            }

            if (evObj.Head.Equals(ki.fvc(-1510010103)))
            {
                evObj.Digits = context.GetBuilder().ToSorL(evObj.Digits);
            }
        }

        if (context.IsInSkipState())
        {
            if (evObj.Head.Equals(ki.fvc(-1510014872)))
            {
                this.WriteImage();
            }

            if (evObj.Head.Equals(ki.fvc(-1510006292)))
            {
                entryCount++;
            }

            if (evObj.Head.Equals(ki.fvc(-1510209329)))
            {
                entryCount += 1;
            }

            if (evObj.Head.Equals(ki.fvc(-1510209329)))
            {
                entryCount += 1;
            }
        }

        // Priority 4 adds the token itself as a listener, and priorities 2 and 3 remove it. Other
        // priorities leave the listener set unchanged.
        if (evObj.Priority == 4)
        {
            context.GetCurrentState().FireEvents.RegisterListener(evObj);
        }

        if (evObj.Priority == 2 || evObj.Priority == 3)
        {
            context.GetCurrentState().FireEvents.UnRegisterListener(evObj);
        }

        switch (mode)
        {
            case 0:
                {
                    if (!skippedEvents.Contains(evObj.Head))
                    {
                        // Flushing buffered characters before the token text keeps the output in
                        // the same order as the input.
                        this.AddLog();
                        this.AddLog(evObj.ToString());
                    }

                    ret = true;

                    break;
                }

            case 1:
                {
                    if (!skippedEvents.Contains(evObj.Head))
                    {
                        this.AddLog();
                        this.AddLog(evObj.ToString());
                    }

                    ret = true;

                    break;
                }

            case 2:
                {
                    ret = true;

                    break;
                }

            default:
                {
                    ret = false;
                    break;
                }
        }

        return ret;
    }

    /// <summary>
    /// Writes the whole buffer as one item and then starts an empty buffer.
    /// </summary>
    private void AddLog()
    {
        this.AddLog(buffer.ToString());

        this.ResetState();
    }

    /// <summary>
    /// While the context's state flag is set, a fixed item is written first and the flag is
    /// cleared, so it appears once ahead of the next content. An empty string writes nothing else.
    /// </summary>
    private void AddLog(string str_)
    {
        if (context.GetStateFlag())
        {
            output.WriteItem(new TextContent(ki.fvc(-1510148045)));
            context.SetStateFlag(false);
        }

        if (str_.Length > 0)
        {
            output.WriteItem(new TextContent(str_));
        }
    }

    public override void ResetState()
    {
        buffer = new System.Text.StringBuilder();
    }

    public void CheckPrefix(string str)
    {
    }

    /// <summary>
    /// Does nothing when the buffer is empty. Otherwise, only strings starting with a specific
    /// prefix turn the buffered text into a chunk.
    /// </summary>
    public void StorePage(string str)
    {
        if (buffer.Length == 0)
        {
            return;
        }

        if (str.StartsWith(ki.fvc(-1509959986)))
        {
            SectionDefinition ch = new SectionDefinition();

            ch.SetData(buffer.ToString());

            // The text has moved into the chunk, so a fresh buffer with capacity 255 replaces it.
            buffer = new System.Text.StringBuilder(255);

            System.Collections.Hashtable ht =
              context.GetCurrentState().FireEvents.GetSection(ki.fvc(-1509959986));

            // A value stored under this key names the profile to look up; without it a fixed
            // default name is used.
            string strea = (string)ht[ki.fvc(-1509989665)];

            string str2 = null;
            if (strea != null)
            {
                str2 = strea;
            }
            else
            {
                str2 = ki.fvc(-1510091542);
            }

            Page prof = ((MessageHandler)context.FindHandler(ki.fvc(-1510007159))).
              GetResult(str2);

            // Builds a bitmask from which keys are present in the section. For example, having the
            // first and third keys gives 1 | 4 = 5.
            int dm = 0;

            if (ht.ContainsKey(ki.fvc(-1509984049)))
            {
                dm = dm | 1;
            }

            if (ht.ContainsKey(ki.fvc(-1509960177)))
            {
                dm = dm | 2;
            }

            if (ht.ContainsKey(ki.fvc(-1509960138)))
            {
                dm = dm | 4;
            }

            Page lm = null;

            // Loads the page from the profile data with size 12, mask dm and black color, and
            // attaches it to the chunk as its log mode.
            lm = PageCache.Load(prof.GetProfileData(), 12f, dm, new RgbColor(0, 0, 0));

            ch.SetLogMode(lm);

            if (transferRecord == null)
            {
                transferRecord = new Brush();
            }

            transferRecord.Add(ch);
        }
    }

    /// <summary>
    /// Any exception from the destination is ignored. The record is cleared either way, so a
    /// transfer that failed is not attempted again.
    /// </summary>
    private void WriteImage()
    {
        if (transferRecord != null)
        {
            try
            {
                context.GetDestination().ReadImageInformation(
                  transferRecord);
            }
            catch
            {
                //no need to do any thing
            }

            transferRecord = null;
        }
    }
}
