/*
 * Turns property open and close events into element open and close calls on the DocumentReader
 * base. ApplyProperty lowercases the name and dispatches by PropertyKinds category: some
 * categories are ignored, effect entries record one key/value pair in pageAttributes, page entries
 * merge mapped attributes into pageAttributes and open a page element, names with a StyleRule open
 * that rule's target, and anything else opens under its own name. ResetProperty mirrors this
 * dispatch to close elements. pageAttributes and suppressMargins persist across calls, so state
 * gathered in one event shapes later ones.
 */
using System;
using System.Collections;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.Text;

internal sealed class StyleApplier : DocumentReader {
    /// <summary>
    /// Set when one rule target yields a positive parsed value, and cleared only when an element of
    /// that target closes; while set, it overwrites four attributes on elements of both targets
    /// checked in ApplyProperty.
    /// </summary>
    private bool suppressMargins;
    /// <summary>
    /// One instance lives for the reader's lifetime, so effect and metadata values written here
    /// accumulate and are passed to OpenElement when a page opens.
    /// </summary>
    private AttributeMap pageAttributes = new AttributeMap();

    public StyleApplier(FilterOptions options) : base(options, new PropertyKinds()) {
    }

    public StyleApplier(FilterOptions options, StyleOptions styleOptions) : base(options, new PropertyKinds(), styleOptions) {
    }

    public StyleApplier(FilterOptions options, Hashtable properties) : base(options, properties) {
    }

    public override void ApplyProperty(string uri, string localName, string name, Hashtable attributes) {
        string attributeName = null;
        // Invariant lowercasing makes names that differ only in case dispatch the same way and hit
        // the same rules entry.
        name = name.ToLower(CultureInfo.InvariantCulture);
        if (PropertyKinds.IsDocument(name)) {
            // nothing to do
            return;
        }
        if (PropertyKinds.IsHead(name)) {
            // nothing to do
            return;
        }
        if (PropertyKinds.IsMetadata(name)) {
            // nothing to do
            return;
        }
        if (PropertyKinds.IsEffect(name)) {
            string effect = null;
            string options = null;
            if (attributes != null) {
                // Keys are compared case-insensitively, so if two keys differ only in case,
                // whichever Hashtable enumeration visits last wins.
                foreach (string key in attributes.Keys) {
                    attributeName = key;
                    if (TextUtil.EqualsIgnoreCase(attributeName, StringTable.Get(-1510205817))) {
                        options = (string)attributes[attributeName];
                        continue;
                    }
                    if (TextUtil.EqualsIgnoreCase(attributeName, StringTable.Get(-1510206939))) {
                        effect = (string)attributes[attributeName];
                        continue;
                    }
                }
            }
            // Both attributes must be present; otherwise nothing is recorded.
            if (effect != null && options != null) {
                pageAttributes.Set(effect, options);
            }
            return;
        }
        if (PropertyKinds.IsGroup(name)) {
            // nothing to do
            return;
        }
        if (PropertyKinds.IsPage(name)) {
            // A fresh rule is built for each page element, mapping four attribute names before the
            // converted values are merged into the shared pageAttributes.
            StyleRule rule = new StyleRule(StringTable.Get(-1510206734), name);
            rule.Map(StringTable.Get(-1510207407), StringTable.Get(-1510209846));
            rule.Map(StringTable.Get(-1510207409), StringTable.Get(-1510209798));
            rule.Map(StringTable.Get(-1510207451), StringTable.Get(-1510209884));
            rule.Map(StringTable.Get(-1510207442), StringTable.Get(-1510209865));
            pageAttributes.PutAll(rule.Convert(attributes));
            OpenElement(rule.GetTarget(), pageAttributes);
            return;
        }
        if (rules.ContainsKey(name)) {
            StyleRule rule = (StyleRule)rules[name];
            // Only these two targets get the margin adjustment; other rules convert and open
            // directly.
            if (StringTable.Get(-1510209366).Equals(rule.GetTarget()) || StringTable.Get(-1510206127).Equals(rule.GetTarget())) {
                AttributeMap converted = rule.Convert(attributes);
                if (StringTable.Get(-1510209366).Equals(rule.GetTarget())) {
                    string @string = converted.GetString(StringTable.Get(-1510207432));
                    string dpi;
                    dpi = @string;
                    // A value of "0" leaves the flag as it was, while "72" sets it; a non-numeric
                    // value makes Single.Parse throw FormatException.
                    if (@string != null && Single.Parse(dpi, NumberFormatInfo.InvariantInfo) > 0) {
                        suppressMargins = true;
                    }
                }
                // The flag may have been set by an enclosing element, so nested elements of either
                // target also get these four attributes overwritten.
                if (suppressMargins) {
                    converted.Set(StringTable.Get(-1510207442), StringTable.Get(-1510085938));
                    converted.Set(StringTable.Get(-1510207451), StringTable.Get(-1510085938));
                    converted.Set(StringTable.Get(-1510207407), StringTable.Get(-1510085938));
                    converted.Set(StringTable.Get(-1510207409), StringTable.Get(-1510085938));
                }
                OpenElement(rule.GetTarget(), converted);
                return;
            }
            OpenElement(rule.GetTarget(), rule.Convert(attributes));
            return;
        }
        AttributeMap lowered = new AttributeMap();
        if (attributes != null) {
            foreach (string key in attributes.Keys) {
                // Both keys and values are lowercased, and each value is cast to string.
                lowered.Set(key.ToLower(CultureInfo.InvariantCulture), ((string)attributes[key]).ToLower(CultureInfo.InvariantCulture));
            }
        }
        OpenElement(name, lowered);
    }

    public override void ResetProperty(string uri, string localName, string name) {
        name = name.ToLower(CultureInfo.InvariantCulture);
        // This name is checked before every category, so it always pops the node stack and returns
        // the node to NodePool.
        if (StringTable.Get(-1510209093).Equals(name)) {
            NodePool.Release((LayoutNode)nodeStack.Pop());
            return;
        }
        if (PropertyKinds.IsHead(name)) {
            // nothing to do
            return;
        }
        if (PropertyKinds.IsMetadata(name)) {
            // With no collector, nothing is recorded.
            if (metadataCollector != null)
                pageAttributes.Set(StringTable.Get(-1510205813), metadataCollector.GetValue());
            return;
        }
        if (PropertyKinds.IsEffect(name)) {
            // nothing to do
            return;
        }
        if (PropertyKinds.IsGroup(name)) {
            // nothing to do
            return;
        }
        if (PropertyKinds.IsPage(name)) {
            // nothing to do
            return;
        }
        if (rules.ContainsKey(name)) {
            StyleRule rule = (StyleRule)rules[name];
            // Only this target clears the flag; closing the other target leaves it set.
            if (StringTable.Get(-1510209366).Equals(rule.GetTarget())) {
                suppressMargins = false;
            }
            CloseElement(rule.GetTarget());
            return;
        }
        // This matches the fallback open, which used the same lowercased name.
        CloseElement(name);
    }
}
