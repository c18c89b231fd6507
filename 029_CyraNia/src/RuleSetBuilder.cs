/*
 * Collects rule blocks into seven AttributeBase tables and assembles them, with an optional
 * initial table, into one RuleMerger result. Initialize creates the key maps, adds the given table
 * to MergedTable and reserves every key found in its nested tables. The primary, secondary,
 * fallback and directional Add methods rename their key through GenerateKey before storing the
 * block and return that name. Without Initialize, KeyMap stays null and keys pass through
 * unchanged.
 */
using System.Collections;

internal sealed class RuleSetBuilder
{
    /// <summary>
    /// Only its keys are used: names taken inside nested tables of the initial table, which
    /// generated names must avoid.
    /// </summary>
    protected Hashtable KeyMap;

    protected AttributeBase MergedTable;

    protected AttributeBase PrimaryRules =
        new AttributeBase();

    protected AttributeBase SecondaryRules =
        new AttributeBase();

    protected AttributeBase FallbackRules =
        new AttributeBase();

    protected AttributeBase LeftRules =
        new AttributeBase();

    protected AttributeBase RightRules =
        new AttributeBase();

    protected AttributeBase UpRules =
        new AttributeBase();

    protected AttributeBase DownRules =
        new AttributeBase();

    /// <summary>
    /// Remembers each original key's generated name, so repeated calls with one key yield one name.
    /// </summary>
    protected Hashtable GeneratedKeys;

    /// <summary>
    /// A one-element array so a counter passed to Initialize is shared, and advanced, by reference.
    /// </summary>
    protected int[] counters = new int[1];

    internal RuleSetBuilder()
    {
    }

    internal void Initialize(AttributeBase location, int[] counter)
    {
        if (counter != null)
            this.counters = counter;

        this.KeyMap = new Hashtable();
        this.GeneratedKeys = new Hashtable();

        if (location == null)
            return;

        this.MergedTable = new AttributeBase();
        this.MergedTable.phi(location);

        // Entries whose jpu value is non-null and passes phx are treated as nested tables: their
        // keys are reserved and a copy is stored under the same key.
        foreach (MessageKind key in location.yhe())
        {
            var value = CipherPayload.jpu(location.ygu(key));
            if (value == null || !value.phx())
                continue;

            var y = (AttributeBase)value;
            foreach (MessageKind k in y.yhe())
                this.KeyMap[k] = null;

            var s = new AttributeBase();
            s.phi(y);
            this.MergedTable.phi(key, s);
        }
    }

    internal MessageKind GenerateKey(MessageKind key)
    {
        int n;
        var k1 = key;

        if (this.KeyMap != null)
        {
            k1 = (MessageKind)this.GeneratedKeys[key];

            if (k1 == null)
            {
                // Example: with counters[0] at 3 and "#3" reserved, the loop skips "#3", returns
                // "#4" and leaves the counter at 5.
                do
                {
                    var prefix = "#";
                    ref var counter = ref this.counters[0];
                    n = counter++;
                    k1 = new MessageKind(prefix + n);
                } while (this.KeyMap.ContainsKey(k1));

                this.GeneratedKeys[key] = k1;
            }
        }

        return k1;
    }

    internal MessageKind AddPrimaryRule(MessageKind key, DataBlock b)
    {
        key = GenerateKey(key);

        this.PrimaryRules.phi(key, b);

        return key;
    }

    internal MessageKind AddSecondaryRule(MessageKind key, DataBlock b)
    {
        key = GenerateKey(key);

        this.SecondaryRules.phi(key, b);

        return key;
    }

    internal MessageKind AddFallbackRule(MessageKind key, DataBlock b)
    {
        key = GenerateKey(key);

        this.FallbackRules.phi(key, b);

        return key;
    }

    /// <summary>
    /// The key is stored as given, without GenerateKey; null or yhi values use the one-argument
    /// phi.
    /// </summary>
    internal void AddRule(MessageKind key, GlyphReference value)
    {
        if (value == null || value.yhi())
            this.FallbackRules.phi(key);
        else
            this.FallbackRules.phi(key, value);
    }

    internal void AddFallbackRules(AttributeBase l2)
    {
        var x = this;

        x.FallbackRules.phi(l2);
    }

    internal void RemoveFallbackRules(AttributeBase l2)
    {
        var x = this;

        x.FallbackRules.phj(l2);
    }

    internal MessageKind AddRightRule(MessageKind key, DataBlock b)
    {
        key = GenerateKey(key);

        this.RightRules.phi(key, b);

        return key;
    }

    internal MessageKind AddLeftRule(MessageKind key, DataBlock b)
    {
        key = GenerateKey(key);

        this.LeftRules.phi(key, b);

        return key;
    }

    internal MessageKind AddUpRule(MessageKind key, DataBlock b)
    {
        key = GenerateKey(key);

        this.UpRules.phi(key, b);

        return key;
    }

    internal MessageKind AddDownRule(MessageKind key, DataBlock b)
    {
        key = GenerateKey(key);

        this.DownRules.phi(key, b);

        return key;
    }

    /// <summary>
    /// After the initial table and an empty StringValue under maa, each rule table is filed under
    /// its own MessageKind.
    /// </summary>
    internal AttributeBase BuildTable()
    {
        var d1 = new RuleMerger();

        if (this.MergedTable != null)
            d1.phi(this.MergedTable);

        d1.phi(MessageKind.maa, new StringValue(string.Empty));

        d1.rem(MessageKind.lrs, this.PrimaryRules);

        d1.rem(MessageKind.mhj, this.SecondaryRules);

        d1.rem(MessageKind.lnc, this.FallbackRules);

        d1.rem(MessageKind.lyz, this.LeftRules);

        d1.rem(MessageKind.HostData, this.RightRules);

        d1.rem(MessageKind.lqm, this.UpRules);

        d1.rem(MessageKind.mac, this.DownRules);

        return d1;
    }

    /// <summary>
    /// MergedTable is not considered; only the seven rule tables are checked.
    /// </summary>
    internal bool HasRules()
    {
        var x = this;

        if (x.PrimaryRules.yhf() > 0)
            return true;

        x = this;

        if (x.SecondaryRules.yhf() > 0)
            return true;

        x = this;

        if (x.FallbackRules.yhf() > 0)
            return true;

        if (this.LeftRules.yhf() > 0)
            return true;

        if (this.RightRules.yhf() > 0)
            return true;

        if (this.UpRules.yhf() > 0)
            return true;

        if (this.DownRules.yhf() > 0)
            return true;

        return false;
    }
}
