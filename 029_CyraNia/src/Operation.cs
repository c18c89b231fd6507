/*
 * Sets up a token-handling step from its constructor arguments, then on each Dispatch stamps the
 * incoming SignedNumber with this step's prefix, suffix, mode and value before routing it by Mode.
 * Modes 0 and 1 register Target with ControlWordRegistry at construction. At dispatch they pass
 * Target to Context.foo and then either forward the token to the filter from Context.wjq or hand
 * that filter's priority to Context.fos. Modes 2 to 4 forward the token to that filter, and mode 5
 * may instead feed it text one character at a time. A static tracing flag controls console and
 * context trace output around each dispatch.
 */
using System;

internal sealed class Operation
{
    /// <summary>
    /// Static, so every instance shares it; the trace branches run only while it is true.
    /// </summary>
    private static bool tracing;

    protected Context2 Context;

    protected string Target = string.Empty;

    protected int Ordinal;

    protected bool IsRecorded;

    protected int Mode = -1;

    protected string Value = string.Empty;

    protected float Threshold = -1f;

    protected SignedNumber Payload;

    protected string Label = string.Empty;

    protected string Prefix = StringTable.fvc(-1509996227);

    protected string Suffix = StringTable.fvc(-1510126724);

    public Operation(Context2 context, string target, int ordinal, bool isRecorded, int mode, string prefix, string suffix, string value)
    {
        Context = context;
        Target = target;
        Ordinal = ordinal;
        IsRecorded = isRecorded;
        Mode = mode;
        Prefix = prefix;
        Suffix = suffix;
        Value = value;
        // For modes 0 and 1 a null Value is replaced by a table string before registration, so the
        // registered array's first element is not null.
        if (Mode == 0 || Mode == 1)
        {
            if (Value == null)
            {
                Value = StringTable.fvc(-1509982360);
            }

            string extra = string.Empty;
            ControlWordRegistry.Register(Target, new object[]
            {
                Value,
                extra
            });
        }
        else if (Mode != 5)
        {
            if (Value == null)
            {
                Value = Target;
            } else if (Value.Length > 1 && Value.EndsWith(StringTable.fvc(-1510121590)))
            {
                Value += Target;
            }
        }
    }

    public bool Dispatch(SignedNumber token)
    {
        bool result = false;
        // These fields are written before any early return, so the token carries this step's
        // settings even when routing is skipped.
        Payload = token;
        FilterBase filter = null;
        Payload.Lead = Prefix;
        Payload.Tail = Suffix;
        Payload.IsOptional = Context.wjm().fqi;
        Payload.Priority = Mode;
        Payload.Note = Value;
        // A token without its own number gets Ordinal as its digits only when IsRecorded is set;
        // otherwise HasNumber stays false.
        if (!Payload.HasNumber)
        {
            if (IsRecorded)
            {
                Payload.HasNumber = true;
                Payload.Digits = Ordinal.ToString();
            }
        }

        if (tracing)
        {
            Trace(StringTable.fvc(-1509982575) + Payload.Head + StringTable.fvc(-1509982536) + token.Digits);
            Context2.foo(Context.wjn(), Context.fou() + 1, StringTable.fvc(-1509982549) + Payload.Head + StringTable.fvc(-1510126724));
        }

        // A token whose Head equals this table string skips routing and Complete, and Dispatch
        // returns true.
        if (Payload.Head.Equals(StringTable.fvc(-1510198972)))
        {
            return true;
        }
        if (!CanProceed())
        {
            return true;
        }
        switch (Mode)
        {
            case 2:
            case 3:
            case 4:
                    filter = Context.wjq();
                    if (filter != null)
                    {
                        filter.ProcessToken(Payload);
                    }
                    break;
            case 5:
                    filter = Context.wjq();
                    if (filter != null)
                    {
                        // If both wjx and wju return true, wju wins because it runs second and
                        // overwrites text with Value. If neither does, or Value is null, the whole
                        // token goes to ProcessToken.
                        string text = null;
                        if (Context.wjx())
                        {
                            text = Prefix + Payload.Head + Suffix;
                        }
                        if (Context.wju())
                        {
                            text = Value;
                        }
                        if (text != null)
                        {
                            char[] characters = text.ToCharArray();
                            foreach (char character in characters)
                            {
                                filter.ProcessCharacter(character);
                            }
                        } else
                        {
                            filter.ProcessToken(Payload);
                        }
                    }
                    break;
            case 0:
            case 1:
                    Context.foo(Target);
                    filter = Context.wjq();
                    if (filter != null)
                    {
                        // Only a filter with priority 5 receives the token; for any other priority
                        // the priority is passed to Context.fos and the token is not forwarded.
                        if (filter.GetPriority() == 5)
                        {
                            filter.ProcessToken(Payload);
                        } else
                        {
                            Context.fos(filter.GetPriority());
                        }
                    }
                    break;
        }
        // The return value is discarded; the call matters only for its trace line.
        Complete();
        if (tracing)
        {
            Context2.foo(Context.wjn(), Context.fou() + 1, StringTable.fvc(-1509982483) + Payload.Head + StringTable.fvc(-1510126724));
        }
        return result;
    }

    /// <summary>
    /// Returns true after an optional trace, so the check in Dispatch lets routing continue.
    /// </summary>
    protected bool CanProceed()
    {
        if (tracing)
        {
            Trace(StringTable.fvc(-1509982714));
        }
        return true;
    }

    protected bool Reject()
    {
        if (tracing)
        {
            Trace(StringTable.fvc(-1509982674));
        }
        return false;
    }

    protected bool Complete()
    {
        if (tracing)
        {
            Trace(StringTable.fvc(-1509982625));
        }
        return true;
    }

    /// <summary>
    /// Writes the runtime type name, a table separator and the message as one line to standard
    /// output.
    /// </summary>
    private void Trace(string message)
    {
        System.IO.TextWriter writer = Console.Out;
        string typeName = GetType().Name;
        string separator = StringTable.fvc(-1510081267);
        writer.WriteLine(typeName + separator + message);
    }
}
