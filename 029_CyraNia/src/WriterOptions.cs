/// <summary>
/// Writer settings. Enabled, visible, active and allowed start true, mode starts at 2, and no key
/// is set.
/// </summary>
internal sealed class WriterOptions
{
    private TextWriter2 writer;

    private bool dirty;

    private bool busy;

    private bool pending;

    private int status;

    private string key;

    private bool locked;

    private bool enabled = true;

    private bool visible = true;

    private int mode = 2;

    private bool active = true;

    private bool allowed = true;

    public WriterOptions(TextWriter2 writer)
    {
        this.writer = writer;
    }

    public bool IsDirty()
    {
        return dirty;
    }

    public void SetDirty(bool value)
    {
        dirty = value;
    }

    public bool IsEnabled()
    {
        return enabled;
    }

    public void SetEnabled(bool value)
    {
        enabled = value;
    }

    public bool IsBusy()
    {
        return busy;
    }

    public void SetBusy(bool value)
    {
        busy = value;
    }

    public bool IsVisible()
    {
        return visible;
    }

    public void SetVisible(bool value)
    {
        visible = value;
    }

    public void Enqueue(StyleSpec style)
    {
        SectionWriter sectionWriter = writer.GetSectionWriter();
        sectionWriter.AddStyle(style);
    }

    /// <summary>
    /// Only 1 and 3 are kept; any other value, e.g. 5 or 0, becomes 2.
    /// </summary>
    public void SetMode(int value)
    {
        if (value != 1)
        {
            if (value == 3)
            {
                mode = 3;
                return;
            }
        }
        else
        {
            mode = 1;
            return;
        }

        mode = 2;
    }

    public int GetMode()
    {
        return mode;
    }

    public bool IsActive()
    {
        return active;
    }

    public void SetActive(bool value)
    {
        active = value;
    }

    public bool IsPending()
    {
        return pending;
    }

    public void SetPending(bool value)
    {
        pending = value;
    }

    public void EnablePending()
    {
        SetEnabled(true);
        SetPending(true);
    }

    public void MarkPending()
    {
        SetPending(true);
    }

    public void ClearPending()
    {
        SetPending(false);
    }

    public void Disable()
    {
        SetEnabled(false);
    }

    /// <summary>
    /// With no key, the status is set first and the key hash is stored only if that succeeds. With
    /// a key, newKey must hash to the stored value, so this never changes the key. On failure it
    /// returns false and leaves both fields unchanged. Status 0 is refused while no key is set.
    /// </summary>
    public bool TrySetKey(int newStatus, string newKey)
    {
        bool result = false;
        if (key == null)
        {
            if (!TrySetStatus(newStatus))
            {
                result = false;
            }
            else
            {
                key = Hasher.ComputeHash(newKey);
                result = true;
            }
        }
        else if (key.Equals(Hasher.ComputeHash(newKey)))
        {
            if (!TrySetStatus(newStatus))
            {
                result = false;
            }
            else
            {
                key = Hasher.ComputeHash(newKey);
                result = true;
            }
        }

        return result;
    }

    /// <summary>
    /// Needs the current key, and clearing also resets status to 0.
    /// </summary>
    public bool TryClearKey(string currentKey)
    {
        bool result = false;
        if (key != null && key.Equals(Hasher.ComputeHash(currentKey)))
        {
            status = 0;
            key = null;
            result = true;
        }

        return result;
    }

    /// <summary>
    /// Accepts 1, 2, 4 and 8, and 0 only while a key is set. Any other value returns false and
    /// keeps the old status.
    /// </summary>
    public bool TrySetStatus(int value)
    {
        bool result = false;
        switch (value)
        {
            case 0:
                if (key != null)
                {
                    status = value;
                    result = true;
                }
                break;
            case 1:
            case 2:
            case 4:
            case 8:
                status = value;
                result = true;
                break;
        }

        return result;
    }

    /// <summary>
    /// Stores the value as given, not hashed. Null clears it, and any length other than 8 is
    /// ignored without notice.
    /// </summary>
    public void SetKey(string value)
    {
        if (value != null && value.Length != 8)
        {
            return;
        }

        key = value;
    }

    /// <summary>
    /// Maps status 1, 2, 4, 8 to 0..3. Status 0 and unknown values also give 0, so they cannot be
    /// told apart from 1 here.
    /// </summary>
    private int ComputeStatusIndex()
    {
        int index = 0;
        switch (status)
        {
            case 1:
                index = 0;
                break;
            case 2:
                index = 1;
                break;
            case 4:
                index = 2;
                break;
            case 8:
                index = 3;
                break;
        }

        return index;
    }

    public int GetStatus()
    {
        return status;
    }

    public int GetStatusIndex()
    {
        return ComputeStatusIndex();
    }

    public byte[] GetIndexBytes()
    {
        // Decimal text of the index, e.g. status 4 gives "2".
        return ByteConverter.ToBytes(ComputeStatusIndex().ToString());
    }

    /// <summary>
    /// Replaces the key hash but keeps the current status.
    /// </summary>
    public bool TryReplaceKey(string currentKey, string newKey)
    {
        bool result = false;
        if (key != null && key.Equals(Hasher.ComputeHash(currentKey)))
        {
            key = Hasher.ComputeHash(newKey);
            result = true;
        }

        return result;
    }

    public void SetLocked(bool value)
    {
        locked = value;
    }

    public bool IsLocked()
    {
        return locked;
    }

    public bool HasKey()
    {
        return key != null;
    }

    public byte[] GetKeyBytes()
    {
        return ByteConverter.ToBytes(key);
    }

    public void SetAllowed(bool value)
    {
        allowed = value;
    }

    public bool IsAllowed()
    {
        return allowed;
    }
}
