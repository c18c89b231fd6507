/*
 * Keeps named settings values in a hashtable, loads fixed preset groups, and tracks four flags
 * that record which groups have been written to. Every write or removal follows the same sequence:
 * listeners get the removal callback, the table changes, listeners get the change callback, and
 * ApplyFlag turns on the flag whose group string prefixes the key. A write whose value equals the
 * stored int or long is skipped without any callback. ResetDefaults applies all five presets in a
 * fixed order.
 */
#pragma warning disable 1591
#pragma warning disable 1573
using System.Collections;

internal sealed class SettingsStore
{
    /// <summary>
    /// Within this class, these flags are set only to true through ApplyFlag, and only the public
    /// setters can clear them.
    /// </summary>
    private bool m_showHeader;
    private bool m_showFooter;
    private bool m_showBorder;
    private bool m_showGrid;
    protected Hashtable entries = new Hashtable();
    /// <summary>
    /// Duplicates are allowed, so a listener added twice is called twice per event, and
    /// ArrayList.Remove in RemoveHandler drops only the first copy.
    /// </summary>
    private ArrayList m_Handlers = new ArrayList();

    public SettingsStore()
    {
    }

    public void ResetDefaults()
    {
        ApplyPreset(StringTable.fvc(-1509960432));
        ApplyPreset(StringTable.fvc(-1509959986));
        ApplyPreset(StringTable.fvc(-1509959937));
        ApplyPreset(StringTable.fvc(-1509959956));
        ApplyPreset(StringTable.fvc(-1509960161));
    }

    public void ApplyPreset(string path)
    {
        // Integer literals below resolve to the SetValue(string, int) overload, while the colours
        // and the string value use the object overload. Only the integer entries can therefore be
        // skipped as unchanged.
        if (StringTable.fvc(-1509960432).Equals(path))
        {
            SetValue(StringTable.fvc(-1509960435), new RgbColor(0, 0, 0));
            SetValue(StringTable.fvc(-1509960388), new RgbColor(255, 255, 255));
            return;
        }
        if (StringTable.fvc(-1509959986).Equals(path))
        {
            SetValue(StringTable.fvc(-1509984049), 0);
            SetValue(StringTable.fvc(-1509960138), 0);
            SetValue(StringTable.fvc(-1509960177), 0);
            SetValue(StringTable.fvc(-1509960401), 24);
            SetValue(StringTable.fvc(-1509989665), 0);
            return;
        }
        if (StringTable.fvc(-1509959937).Equals(path))
        {
            SetValue(StringTable.fvc(-1509960368), 0);
            SetValue(StringTable.fvc(-1509960321), 0);
            SetValue(StringTable.fvc(-1509960549), 0);
            SetValue(StringTable.fvc(-1509960517), 0);
            SetValue(StringTable.fvc(-1509960539), 0);
            SetValue(StringTable.fvc(-1509960500), 0);
            return;
        }
        if (StringTable.fvc(-1509959956).Equals(path))
        {
            SetValue(StringTable.fvc(-1509960469), 0);
            SetValue(StringTable.fvc(-1510002820), 0);
            SetValue(StringTable.fvc(-1509960683), 0);
            SetValue(StringTable.fvc(-1509960661), 0);
            SetValue(StringTable.fvc(-1509960631), 0);
            return;
        }
        if (StringTable.fvc(-1509960161).Equals(path))
        {
            SetValue(StringTable.fvc(-1509960600), 12240);
            SetValue(StringTable.fvc(-1509960822), 15480);
            SetValue(StringTable.fvc(-1509960779), 1800);
            SetValue(StringTable.fvc(-1509960748), 1440);
            SetValue(StringTable.fvc(-1509960714), 1800);
            SetValue(StringTable.fvc(-1509960938), 1440);
            SetValue(StringTable.fvc(-1509960905), 1);
            SetValue(StringTable.fvc(-1509960874), 1);
            SetValue(StringTable.fvc(-1509960841), StringTable.fvc(-1510091542));
            SetValue(StringTable.fvc(-1509961066), 0);
            return;
        }
    }

    public bool ApplyRecord(SignedNumber record)
    {
        // GetValue is called only after this check because the Hashtable indexer throws on a null
        // key.
        string key = record.Note;
        if (key == null || key.Length == 0)
        {
            return false;
        }

        // Works as a toggle: a missing key is stored as int 1, a nonzero int or long is removed,
        // and a zero int or long is left untouched. For example, three calls on a new key store 1,
        // then remove it, then store 1 again. Any other stored type is written back to itself
        // through the object overload, which fires both callbacks and sets the flag.
        object value = GetValue(key);
        if (value == null)
        {
            value = 1;
        }
        else
        {
            if (value is int)
            {
                if ((int)value != 0)
                {
                    RemoveValue(key);
                }

                return true;
            }

            if (value is long)
            {
                if ((long)value != 0)
                {
                    RemoveValue(key);
                }

                return true;
            }
        }

        SetValue(key, value);
        return true;
    }

    public bool StoreRecord(SignedNumber record)
    {
        string key = record.Note;
        object value = record.Digits;
        SetValue(key, value);
        return true;
    }

    private bool SetValue(string key, object value)
    {
        int num;
        long num2;
        if (key == null || value == null)
        {
            return false;
        }

        // The equality shortcut applies only when both values are int or both are long. An int 5
        // written over a long 5, or a value of any other type, counts as a change.
        object obj = GetValue(key);
        if (obj is int && value is int)
        {
            int num3 = (int)obj;
            num = (int)value;
            if (num3 == num)
            {
                return true;
            }
        }

        if (obj is long && value is long)
        {
            long num4 = (long)obj;
            num2 = (long)value;
            if (num4 == num2)
            {
                return true;
            }
        }

        // The removal callback fires even when the key was absent, before the new value is stored.
        NotifyHandlersOfRemoval(key);
        entries[key] = value;
        NotifyHandlersOfChange(key);
        ApplyFlag(key, true);
        return true;
    }

    private bool SetValue(string key, int value)
    {
        if (key == null)
        {
            return false;
        }

        object obj = GetValue(key);
        if (obj is int)
        {
            if ((int)obj == value)
            {
                return true;
            }
        }

        NotifyHandlersOfRemoval(key);
        entries[key] = value;
        NotifyHandlersOfChange(key);
        ApplyFlag(key, true);
        return true;
    }

    private bool SetValue(string key, long value)
    {
        if (key == null)
        {
            return false;
        }

        object obj = GetValue(key);
        if (obj is long)
        {
            if ((long)obj == value)
            {
                return true;
            }
        }

        NotifyHandlersOfRemoval(key);
        entries[key] = value;
        NotifyHandlersOfChange(key);
        ApplyFlag(key, true);
        return true;
    }

    private bool RemoveValue(string key)
    {
        string text = key;
        if (text == null)
        {
            return false;
        }

        // An absent key still returns true but fires no callbacks and sets no flag.
        if (entries.ContainsKey(key))
        {
            NotifyHandlersOfRemoval(key);
            entries.Remove(key);
            NotifyHandlersOfChange(key);
            ApplyFlag(key, true);
        }

        return true;
    }

    public object GetValue(string key)
    {
        // Returns null for a missing key; a null key throws from the Hashtable indexer.
        return entries[key];
    }

    /// <summary>
    /// Builds a new table, so later writes to the store do not show in the result, though the value
    /// objects themselves are shared. The prefix test uses string.StartsWith(string), which is
    /// culture-sensitive.
    /// </summary>
    public Hashtable GetEntriesWithPrefix(string key)
    {
        Hashtable hashtable = new Hashtable();
        if (entries.Count != 0)
        {
            foreach (string text in entries.Keys)
            {
                string text2 = text;
                if (!text2.StartsWith(key))
                {
                    continue;
                }

                hashtable[text2] = entries[text2];
            }
        }

        return hashtable;
    }

    public bool HasAnyFlag()
    {
        if (m_showHeader)
        {
            return true;
        }

        if (m_showFooter)
        {
            return true;
        }

        if (m_showBorder)
        {
            return true;
        }

        return m_showGrid;
    }

    public void ApplyFlag(string key, bool value)
    {
        // Prefixes are tested in order and the first match wins; a key that matches none leaves
        // every flag unchanged. The four strings are the same ones ApplyPreset accepts as group
        // names, apart from its first preset.
        if (key.StartsWith(StringTable.fvc(-1509959986)))
        {
            SetShowHeader(value);
            return;
        }

        if (key.StartsWith(StringTable.fvc(-1509959937)))
        {
            SetShowFooter(value);
            return;
        }

        if (key.StartsWith(StringTable.fvc(-1509959956)))
        {
            SetShowBorder(value);
            return;
        }

        if (key.StartsWith(StringTable.fvc(-1509960161)))
        {
            SetShowGrid(value);
        }
    }

    public bool GetShowHeader()
    {
        return m_showHeader;
    }

    public void SetShowHeader(bool value)
    {
        m_showHeader = value;
    }

    public bool GetShowFooter()
    {
        return m_showFooter;
    }

    public void SetShowFooter(bool value)
    {
        m_showFooter = value;
    }

    public bool GetShowBorder()
    {
        return m_showBorder;
    }

    public void SetShowBorder(bool value)
    {
        m_showBorder = value;
    }

    public bool GetShowGrid()
    {
        return m_showGrid;
    }

    public void SetShowGrid(bool value)
    {
        m_showGrid = value;
    }

    public void AddHandler(IChangeListener handler)
    {
        ArrayList handlers = m_Handlers;
        IChangeListener value = handler;
        int num = handlers.Add(value);
    }

    public void RemoveHandler(IChangeListener handler)
    {
        ArrayList handlers = m_Handlers;
        IChangeListener value = handler;
        handlers.Remove(value);
    }

    /// <summary>
    /// Listeners must not add or remove handlers from inside a callback, because changing the
    /// ArrayList during foreach makes the enumerator throw.
    /// </summary>
    public void NotifyHandlersOfRemoval(string description)
    {
        foreach (IChangeListener handler in m_Handlers)
        {
            handler.__nd0ba0d48b0a26cb7bde34ee5(description);
        }
    }

    public void NotifyHandlersOfChange(string description)
    {
        foreach (IChangeListener handler in m_Handlers)
        {
            handler.__n2fd16a2e313e315b1d2f73bf(description);
        }
    }
}
