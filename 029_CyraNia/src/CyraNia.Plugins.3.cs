/*
 * Builds pieces of output that write themselves to a Stream, plus a descriptor that keeps a
 * private copy of source bytes with a digest. SectionNode holds a list of items, turns layout
 * items into stream sinks through the current TextWriter2's helper, and writes them between start,
 * slot-header and body markers. SectionSet groups up to four SectionNodes keyed by slots 0, 1, 2
 * and 4, and its state field decides whether only slot one or every present slot is written.
 * EntryBlock resolves an ItemList into sinks once at construction and writes them after fixed
 * headers and an optional spacing value. The writer and version must be pushed down through
 * SetWriter, ApplyVersion and SetVersion so nested nodes resolve and pick headers consistently.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;

/// <summary>
/// Describes one input either by a buffer segment, with only the handle set and name, label and
/// scope left null, or by a name tied to a BuildRequest, with the handle left null; the payload
/// bytes are optional in both forms.
/// </summary>
internal sealed class SourceDescriptor {
	private readonly BuildRequest scope;
	private readonly string label;
	private readonly ResourceName identifier;
	private readonly BufferSegment handle;
	private byte[] payload;
	private Digest digest;

    public SourceDescriptor(BufferSegment segment, byte[] data) {
        if (segment == null)
        {
            throw new System.ArgumentNullException(StringTable.Get(-1510387279));
        }
        handle = segment;
        scope = null;
        label = null;
        identifier = null;
        SetPayload(data);
    }

    /// <summary>
    /// The label is taken from the ResourceName's ToString, so it matches whatever text that type
    /// renders.
    /// </summary>
    public SourceDescriptor(ResourceName name, BuildRequest request, byte[] data) {
        if (name == null)
        {
            throw new System.ArgumentNullException(StringTable.Get(-1510387289));
        }
        if (request == null)
        {
            throw new System.ArgumentNullException(StringTable.Get(-1510024540));
        }
        handle = null;
        identifier = name;
        label = name.ToString();
        scope = request;
        SetPayload(data);
    }

    /// <summary>
    /// Unlike the ResourceName overload, an empty string is rejected here before a ResourceName is
    /// built from it.
    /// </summary>
    public SourceDescriptor(string name, BuildRequest request, byte[] data) {
        if (name == null)
        {
            throw new System.ArgumentNullException(StringTable.Get(-1510387243));
        }
        if (request == null)
        {
            throw new System.ArgumentNullException(StringTable.Get(-1510024540));
        }
        if (name.Length == 0)
        {
            throw new System.ArgumentException(StringTable.Get(-1510387258));
        }
        identifier = new ResourceName(name);
        scope = request;
        label = name;
        handle = null;
        SetPayload(data);
    }

    public BufferSegment GetHandle() {
        return handle;
    }

    public ResourceName GetIdentifier() {
        return identifier;
    }

    public string GetLabel() {
        return label;
    }

    public BuildRequest GetScope() {
        return scope;
    }

    /// <summary>
    /// The array is cloned so later edits by the caller do not reach the stored payload; the digest
    /// is computed from the caller's array at this moment, when its contents equal the clone. A
    /// null array leaves both payload and digest null.
    /// </summary>
    private void SetPayload(byte[] data) {
        if (data == null)
        {
            payload = null; digest = null; return;
        }
        payload = (byte[])data.Clone();
        digest = Digest.Create((object)HashUtil.Compute(data));
    }

    public byte[] GetPayloadCopy() {
        return ArrayUtil.Copy(payload);
    }

    /// <summary>
    /// Output starts with a bracket and a newline; named descriptors print scope and label, segment
    /// descriptors print the handle, and the digest line appears only when a payload was given.
    /// </summary>
    public override string ToString() {
        string newLine = ErrorFactory.NewLine;
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        builder.Append('[');
        builder.Append(newLine);
        if (scope != null)
        {
            builder.Append(StringTable.Get(-1510387426)).Append((object)scope).Append(newLine);
            builder.Append(StringTable.Get(-1510387394)).Append(label).Append(newLine);
        }
        else
        {
            builder.Append(StringTable.Get(-1510387361)).Append((object)GetHandle()).Append(newLine);
        }
        if (digest != null)
        {
            builder.Append(StringTable.Get(-1510387387)).Append((object)digest).Append(newLine);
        }
        return builder.ToString();
    }

    }

	/// <summary>
	/// A section whose items are either raw layout objects or resolved IStreamSink objects; version
	/// and slot pick which header bytes WriteTo emits, and both default to 1.
	/// </summary>
	internal sealed class SectionNode:ContentSource, IStreamSink, ISection {
		/// <summary>
		/// Copies the source's mode, then its primary item, an optional ContextLink and its
		/// secondary item into a Brush, in that order. With a writer the Brush is resolved and only
		/// the first resulting sink is kept; without one the Brush itself is stored. Because items
		/// is allocated before resolving, an EncodingException leaves a one-slot array whose entry
		/// is null.
		/// </summary>
		private TextWriter2 writer; private object[] items; private int version = 1; private int slot = 1; protected internal SectionNode(TextWriter2 writer, ContentSource source, int version, int slot) : base(new ItemList(string.Empty), false) {
			this.writer = writer; this.version = version; this.slot = slot; Brush brush = new Brush(); brush.SetMode(source.GetMode()); if (source.GetPrimaryItem() != null) {
				brush.Add(source.GetPrimaryItem());
			}
			if (source.HasContextLink()) {
				brush.Add(new ContextLink(this.writer));
			}
			if (source.GetSecondaryItem() != null) {
				brush.Add(source.GetSecondaryItem());
			}
			try {
				items = new object[1]; if (this.writer != null) {
					items[0] = this.writer.GetHelper().Resolve(brush)[0]; ((IStreamSink)items[0]).SetOwnsStream(true);
				}
				else {
					items[0] = brush;
				}
			}
			catch (EncodingException) {
			}
		}

		/// <summary>
		/// Reuses the source node's items array itself rather than a copy, so resolving LayoutNode
		/// entries here also replaces them in the source's array. Version keeps its default of 1
		/// until SetVersion is called, and each sink is marked as owning its stream.
		/// </summary>
		protected internal SectionNode(TextWriter2 writer, SectionNode source, int slot) : base(new ItemList(string.Empty), false) {
			this.writer = writer; items = source.GetItems(); this.slot = slot; for (int i = 0; i < items.Length; i++) {
				if (items[i] is LayoutNode) {
					try {
						items[i] = this.writer.GetHelper().Resolve((LayoutNode)items[i])[0];
					}
					catch (EncodingException) {
					}
				}
				if (items[i] is IStreamSink) {
					((IStreamSink)items[i]).SetOwnsStream(true);
				}
			}
		}

		/// <summary>
		/// Same Brush building as the four-argument constructor, but it always resolves through the
		/// writer and leaves version and slot at their default of 1.
		/// </summary>
		protected internal SectionNode(TextWriter2 writer, ContentSource source) : base(new ItemList(string.Empty), false) {
			this.writer = writer; Brush brush = new Brush(); brush.SetMode(source.GetMode()); if (source.GetPrimaryItem() != null) {
				brush.Add(source.GetPrimaryItem());
			}
			if (source.HasContextLink()) {
				brush.Add(new ContextLink(this.writer));
			}
			if (source.GetSecondaryItem() != null) {
				brush.Add(source.GetSecondaryItem());
			}
			try {
				items = new object[1]; items[0] = writer.GetHelper().Resolve(brush)[0]; ((IStreamSink)items[0]).SetOwnsStream(true);
			}
			catch (EncodingException) {
			}
		}

        /// <summary>
        /// Stores the nodes unresolved; a later SetWriter resolves only those that are
        /// UnresolvedEntry, and WriteTo skips any item that is not an IStreamSink.
        /// </summary>
        public SectionNode(LayoutNode[] nodes) : base(new ItemList(string.Empty), false) {
            items = new object[nodes.Length];
            for (int i = 0; i < nodes.Length; i++) {
				items[i] = nodes[i];
			}
        }

		/// <summary>
		/// Header bytes per slot; the plain set is used when version is 1 and the alt set for any
		/// other version.
		/// </summary>
		private static byte[] slot1Bytes = ByteConverter.ToBytes(StringTable.Get(-1509998031)), slot0Bytes = ByteConverter.ToBytes(StringTable.Get(-1509998045)), slot2Bytes = ByteConverter.ToBytes(StringTable.Get(-1509997998)), slot4Bytes = ByteConverter.ToBytes(StringTable.Get(-1509998003)), altSlot1Bytes = ByteConverter.ToBytes(StringTable.Get(-1509997956)), altSlot0Bytes = ByteConverter.ToBytes(StringTable.Get(-1509997970)), altSlot2Bytes = ByteConverter.ToBytes(StringTable.Get(-1509998183)), altSlot4Bytes = ByteConverter.ToBytes(StringTable.Get(-1509998200));

		/// <summary>
		/// UnresolvedEntry items are replaced by the first sink the helper returns; items that
		/// already are sinks just receive the new writer. A null writer only updates the field. An
		/// EncodingException leaves that item as it was and the loop moves on.
		/// </summary>
		public void SetWriter(TextWriter2 writer) {
			this.writer = writer; if (this.writer != null) {
				for (int i = 0; i < items.Length; i++) {
					try {
						if (items[i] is UnresolvedEntry) {
							items[i] = this.writer.GetHelper().Resolve((LayoutNode)items[i])[0]; ((IStreamSink)items[i]).SetOwnsStream(true);
						}
						else if (items[i] is IStreamSink) {
							((IStreamSink)items[i]).SetWriter(this.writer); ((IStreamSink)items[i]).SetOwnsStream(true);
						}
					}
					catch (EncodingException) {
					}
				}
			}
		}

        /// <summary>
        /// Writes the start marker, one slot header, the body start, every item that is an
        /// IStreamSink in list order, then the body end. A slot other than 0, 1, 2 or 4 writes no
        /// header; for example version 2 with slot 4 writes altSlot4Bytes.
        /// </summary>
        public void WriteTo(System.IO.Stream output) {
            output.Write(ContentWriter.StartMarker, 0, ContentWriter.StartMarker.Length); if (version == 1) {
					if (slot == 1) {
						output.Write(slot1Bytes, 0, slot1Bytes.Length);
					}
					else if (slot == 0) {
						output.Write(slot0Bytes, 0, slot0Bytes.Length);
					}
					else if (slot == 2) {
						output.Write(slot2Bytes, 0, slot2Bytes.Length);
					}
					else if (slot == 4) {
						output.Write(slot4Bytes, 0, slot4Bytes.Length);
					}
				}
				else {
					if (slot == 1) {
						output.Write(altSlot1Bytes, 0, altSlot1Bytes.Length);
					}
					else if (slot == 0) {
						output.Write(altSlot0Bytes, 0, altSlot0Bytes.Length);
					}
					else if (slot == 2) {
						output.Write(altSlot2Bytes, 0, altSlot2Bytes.Length);
					}
					else if (slot == 4) {
						output.Write(altSlot4Bytes, 0, altSlot4Bytes.Length);
					}
				}
				output.Write(ContentWriter.BodyStart, 0, ContentWriter.BodyStart.Length); for (int i = 0; i < items.Length; i++) {
					if (items[i] is IStreamSink) {
						((IStreamSink)items[i]).WriteTo(output);
					}
				}
				output.Write(ContentWriter.BodyEnd, 0, ContentWriter.BodyEnd.Length);
        }

        public void SetSlot(int slot) {
            this.slot = slot;
        }

        public void SetVersion(int version)
        {
            this.version = version;
        }

        private object[] GetItems() {
            return items;
        }

        public void SetOption(bool value)
        {
        }

        public void SetOwnsStream(bool value)
        {
        }

        /// <summary>
        /// Pushes one mode to this node and to its Brush, SlotSetter and Canvas items; items of
        /// other types keep their mode.
        /// </summary>
        public void ApplyModeToChildren(int mode)
        {
            SetMode(mode);
            for (int i = 0; i < items.Length; i++) {
				if (items[i] is Brush) {
					((Brush)items[i]).SetMode(mode);
				}
				else if (items[i] is SlotSetter) {
					((SlotSetter)items[i]).SetMode(mode);
				}
				else if (items[i] is Canvas) {
					((Canvas)items[i]).SetMode(mode);
				}
			}
        }

	}

	/// <summary>
	/// State 0 means nothing has been added and WriteTo writes nothing, 1 means a single slot-one
	/// section, and 2 means any mix of slots 0, 1, 2 and 4.
	/// </summary>
	internal sealed class SectionSet:ContentSource, IStreamSink, ISection {
        private int state; private SectionNode slotOne; private SectionNode slotZero; private SectionNode slotTwo; private SectionNode slotFour; private TextWriter2 writer; private int version = 1; public SectionSet() : base(new ItemList(string.Empty), false) {
            state = 0;
        }

        public SectionSet(TextWriter2 writer, int version) : base(new ItemList(string.Empty), false) {
            this.writer = writer; this.version = version;
        }

		/// <summary>
		/// Copies each present slot through the SectionNode copy constructor, which shares item
		/// arrays with the source, then pushes this set's version to every copy because that
		/// constructor leaves version at 1.
		/// </summary>
		public SectionSet(TextWriter2 writer, SectionSet source, int version) : base(new ItemList(string.Empty), false) {
			this.writer = writer; state = source.GetState(); this.version = version; if (source.GetSlotOneSection() != null) {
				slotOne = new SectionNode(this.writer, source.GetSlotOneSection(), 1);
			}
			if (source.GetSlotZeroSection() != null) {
				slotZero = new SectionNode(this.writer, source.GetSlotZeroSection(), 0);
			}
			if (source.GetSlotTwoSection() != null) {
				slotTwo = new SectionNode(this.writer, source.GetSlotTwoSection(), 2);
			}
			if (source.GetSlotFourSection() != null) {
				slotFour = new SectionNode(this.writer, source.GetSlotFourSection(), 4);
			}
			ApplyVersion(this.version);
		}

		/// <summary>
		/// The given section is copied into slot one rather than stored, so its items array is
		/// shared with the caller's node.
		/// </summary>
		public SectionSet(TextWriter2 writer, SectionNode section, int version) : base(new ItemList(string.Empty), false) {
			this.writer = writer; this.version = version; state = 1; slotOne = new SectionNode(writer, section, 1); slotOne.SetVersion(this.version);
		}

		public SectionSet(TextWriter2 writer, ContentSource source, int version) : base(new ItemList(string.Empty), false) {
			this.writer = writer; this.version = version; state = 1; slotOne = new SectionNode(writer, source, version, 1); slotOne.SetVersion(this.version);
		}

		public void SetWriter(TextWriter2 writer) {
			this.writer = writer; if (slotOne != null) {
				slotOne.SetWriter(this.writer);
			}
			if (slotZero != null) {
				slotZero.SetWriter(this.writer);
			}
			if (slotTwo != null) {
				slotTwo.SetWriter(this.writer);
			}
			if (slotFour != null) {
				slotFour.SetWriter(this.writer);
			}
		}

        /// <summary>
        /// In state 2 sections are written in the fixed order 0, 2, 4, 1, skipping empty slots;
        /// state 1 writes only slot one.
        /// </summary>
        public void WriteTo(System.IO.Stream output) {
            if (state == 1) {
				slotOne.WriteTo(output); return;
			}
			if (state == 2) {
				if (slotZero != null) {
					slotZero.WriteTo(output);
				}
				if (slotTwo != null) {
					slotTwo.WriteTo(output);
				}
				if (slotFour != null) {
					slotFour.WriteTo(output);
				}
				if (slotOne != null) {
					slotOne.WriteTo(output);
				}
			}
        }

        /// <summary>
        /// The section itself is stored, not copied, after taking this set's writer, version and
        /// the slot number. A slot outside 0, 1, 2 and 4 stores nothing but still switches the
        /// state to 2 and changes the section.
        /// </summary>
        public void AttachSection(SectionNode section, int slot) {
            state = 2; section.SetWriter(writer); section.SetVersion(version); section.SetSlot(slot); switch (slot) {
				case 1: {
					slotOne = section; break;
				}
				case 0: {
					slotZero = section; break;
				}
				case 2: {
					slotTwo = section; break;
				}
				case 4: {
					slotFour = section; break;
				}
			}
        }

		/// <summary>
		/// Builds a fresh section for the slot from the source using the set's current writer and
		/// version; an existing section in that slot is replaced.
		/// </summary>
		public void CreateSection(ContentSource source, int slot) {
			state = 2; switch (slot) {
				case 1: {
					slotOne = new SectionNode(writer, source, version, slot); break;
				}
				case 0: {
					slotZero = new SectionNode(writer, source, version, slot); break;
				}
				case 2: {
					slotTwo = new SectionNode(writer, source, version, slot); break;
				}
				case 4: {
					slotFour = new SectionNode(writer, source, version, slot); break;
				}
			}
		}

		/// <summary>
		/// Acts only in state 1: slot zero becomes a copy of slot one and slot one is kept, so both
		/// are written.
		/// </summary>
		public void ExpandToSlotZero() {
			if (state == 1) {
				state = 2; slotZero = new SectionNode(writer, slotOne, 0); slotZero.SetVersion(version);
			}
		}

        /// <summary>
        /// In state 1 slot one is copied into slots two and four and then dropped. In state 2 only
        /// missing slots two and four are filled from slot one, and slot one is dropped even when
        /// both already existed.
        /// </summary>
        public void ExpandToSlotsTwoAndFour() {
            if (state == 1) {
				state = 2; slotTwo = new SectionNode(writer, slotOne, 2); slotTwo.SetVersion(version); slotFour = new SectionNode(writer, slotOne, 4); slotFour.SetVersion(version); slotOne = null; return;
			}
			if (state == 2) {
				if (slotTwo == null && slotOne != null) {
					slotTwo = new SectionNode(writer, slotOne, 2); slotTwo.SetVersion(version);
				}
				if (slotFour == null && slotOne != null) {
					slotFour = new SectionNode(writer, slotOne, 4); slotFour.SetVersion(version);
				}
				slotOne = null;
			}
        }

        public bool HasSlotZero() {
            return slotZero != null;
        }

        public bool HasSlotTwoOrFour() {
            if (slotTwo != null) {
				return true;
			}
			return slotFour != null;
        }

        public void SetOption(bool value)
        {
        }

        public void SetOwnsStream(bool value)
        {
        }

        /// <summary>
        /// Keeps the set and every present section on one version so their header choice stays
        /// consistent.
        /// </summary>
        public void ApplyVersion(int version)
        {
            this.version = version;
			if (slotOne != null) {
				slotOne.SetVersion(this.version);
			}
			if (slotZero != null) {
				slotZero.SetVersion(this.version);
			}
			if (slotTwo != null) {
				slotTwo.SetVersion(this.version);
			}
			if (slotFour != null) {
				slotFour.SetVersion(this.version);
			}
        }

        protected int GetState() {
            return state;
        }

        protected SectionNode GetSlotOneSection() {
            return slotOne;
        }

        protected SectionNode GetSlotZeroSection() {
            return slotZero;
        }

        protected SectionNode GetSlotTwoSection() {
            return slotTwo;
        }

        protected SectionNode GetSlotFourSection() {
            return slotFour;
        }

    }

	/// <summary>
	/// Resolves its items once in the constructor; entries then holds IStreamSink objects in item
	/// order.
	/// </summary>
	internal class EntryBlock: ContentWriter {
        private int spacing; protected System.Collections.ArrayList entries = new System.Collections.ArrayList();
        protected internal EntryBlock(TextWriter2 writer) : base(writer) {
        }

        /// <summary>
        /// With a null list the block stays empty with spacing 0. Spacing is the list's value times
        /// 20, truncated: 1.5 gives 30, while 0.04 gives 0 and so no length tag is written.
        /// </summary>
        public EntryBlock(TextWriter2 writer, ItemList items) : base(writer) {
			if (items == null) {
				return;
			}
			if (items.HasSpacing()) {
				spacing = (int)(items.GetSpacing()*20d);
			}
			else {
				spacing = 0;
			}
			// The template is evaluated without a writer, and each TemplatedEntry gets its value
			// set before the node is resolved. One node may yield several sinks, all appended in
			// order; a node that throws EncodingException contributes none.
			QueryTemplate template = new QueryTemplate((TextWriter2)null, items.GetTemplate()); for (int i = 0; i < items.Count; i++) {
				LayoutNode node = (LayoutNode)items[i]; if ((object)node is TemplatedEntry) {
					((TemplatedEntry)(object)node).SetValue(template.Evaluate(((TemplatedEntry)(object)node).GetExpression()));
				}
				try {
					IStreamSink[] sinks = writer.GetHelper().Resolve(node); for (int j = 0; j < sinks.Length; j++) {
						entries.Add(sinks[j]);
					}
				}
				catch (EncodingException) {
				}
			}
		}

		public static byte[] Header1 = ByteConverter.ToBytes(StringTable.Get(-1509963265)), Header2 = ByteConverter.ToBytes(StringTable.Get(-1509963285)), OptionalTag = ByteConverter.ToBytes(StringTable.Get(-1509963292)), LengthTag = ByteConverter.ToBytes(StringTable.Get(-1509963503));

        /// <summary>
        /// Header order is fixed: Header1, Header2, the optional tag when IsTagged, then the length
        /// tag followed by the encoded spacing only when spacing is positive, and finally each
        /// entry.
        /// </summary>
        public override void WriteTo(System.IO.Stream output) {
            output.Write(Header1, 0, Header1.Length); output.Write(Header2, 0, Header2.Length); if (IsTagged) {
				output.Write(OptionalTag, 0, OptionalTag.Length);
			}
			if (spacing > 0) {
				output.Write(LengthTag, 0, LengthTag.Length); byte[] encoded = EncodeNumber(spacing); output.Write(encoded, 0, encoded.Length);
			}
			foreach (IStreamSink entry in entries) {
				entry.WriteTo(output);
			}
        }

        public override void SetOption(bool value)
        {
            base.SetOption(value);
			for (int i = 0; i < entries.Count; i++) {
				((IStreamSink)entries[i]).SetOption(value);
			}
        }

        /// <summary>
        /// Completion is passed on to the entries as stream ownership through SetOwnsStream.
        /// </summary>
        public override void SetComplete(bool value)
        {
            base.SetComplete(value);
			for (int i = 0; i < entries.Count; i++) {
				((IStreamSink)entries[i]).SetOwnsStream(value);
			}
        }

        /// <summary>
        /// Entries receive CurrentWriter as read after the base call, not the argument itself.
        /// </summary>
        public override void SetWriter(TextWriter2 writer) {
            base.SetWriter(writer); for (int i = 0; i < entries.Count; i++) {
				((IStreamSink)entries[i]).SetWriter(CurrentWriter);
			}
        }
        	}
