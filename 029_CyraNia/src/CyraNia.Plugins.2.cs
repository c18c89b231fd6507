/// <summary>
/// Builds public-key recipient data, copies pages from a source document into a writer, and
/// validates certificate paths. RecipientEntries DER-encodes, for each recipient, a CMS
/// enveloped-data structure around one shared 20-byte seed plus a 4-byte permission value; a random
/// content key is encrypted to each recipient's certificate key, and the result is cached on the
/// entry. FontFace turns source pages into form stream objects, renumbering referenced source
/// objects lazily and writing them in Finish. ContentStream is a fixed four-number rectangle, and
/// PathChecks runs critical-extension, revocation, name, validity and trust checks on an attribute
/// certificate and its issuer path.
/// </summary>
internal sealed class RecipientEntries
{

	private System.Collections.ArrayList entries;

	private byte[] seed;

	/// <summary>
	/// The seed is drawn once per instance, so every recipient's envelope carries the same 20
	/// bytes.
	/// </summary>
	public RecipientEntries()
	{
		seed = SecureBytes.Create(20);
		entries = new System.Collections.ArrayList();
	}

	public void AddEntry(RecipientEntry entry)
	{
		entries.Add(entry);
	}

	/// <summary>
	/// Returns a copy, so callers cannot alter the seed that later EncryptEntry calls pack.
	/// </summary>
	protected internal byte[] GetSeed()
	{
		return (byte[])seed.Clone();
	}

	public int EntryCount()
	{
		return entries.Count;
	}

	/// <summary>
	/// Result is cached on the entry: once encoded, later calls return the same array without
	/// encrypting again. The 24-byte payload is the seed followed by the permission value in
	/// big-endian order.
	/// </summary>
	public byte[] EncryptEntry(int index)
	{
		RecipientEntry entry = (RecipientEntry)entries[index];
		byte[] encoded = entry.GetCachedBytes();
		if (encoded != null)
		{
			return encoded;
		}
		BufferSegment certificate = entry.GetKeyInfo();
		int tag = entry.GetTag();
		// revision is fixed at 3, so the -3904 mask is always the one applied.
		int revision = 3;
		// OR-ing -3904 sets the high bits, the -4 mask clears bits 0 and 1, and +1 sets bit 0. For
		// tag 0 this gives -3904, hex FFFFF0C0, then FFFFF0C1; for tag 4 it gives FFFFF0C5.
		int permissions = ((tag | (revision == 3 ? -3904 : -64)) & -4) + 1;
		byte[] data = new byte[24];
		byte lowest = (byte)permissions;
		byte second = (byte)(permissions >> 8);
		byte third = (byte)(permissions >> 16);
		byte highest = (byte)(permissions >> 24);
		// Bytes 0..19 are the seed; bytes 20..23 take the permission value with its highest byte
		// first, e.g. FF FF F0 C1 for tag 0.
		System.Array.Copy(seed, 0, data, 0, 20);
		data[20] = highest;
		data[21] = third;
		data[22] = second;
		data[23] = lowest;
		HashUtil envelope = CreateEnvelope(data, certificate);
		System.IO.MemoryStream stream = new System.IO.MemoryStream();
		new DerWriter(stream).WriteObject(envelope);
		encoded = stream.ToArray();
		entry.SetCachedBytes(encoded);
		return encoded;
	}

	/// <summary>
	/// Each entry contributes one text value holding its encoded envelope, in entry order.
	/// EncryptEntry's cache means repeated calls produce the same strings.
	/// </summary>
	public EncodableVector BuildCollection()
	{
		EncodableVector result = new EncodableVector();
		byte[] encoded = null;
		for (int i = 0; i < entries.Count; i++)
		{
			try
			{
				encoded = EncryptEntry(i);
				result.Add(new TextValue(BrushBase.ToText(encoded)));
			}
			catch
			{
				// An exception from any entry sets result to null.
				result = null;
			}
		}
		return result;
	}

	/// <summary>
	/// The data is encrypted with a fresh 16-byte random key and an IV sized to the cipher's block.
	/// The key itself goes to the recipient through CreateRecipient, and the IV is stored in the
	/// algorithm parameters so the content can be decrypted.
	/// </summary>
	private HashUtil CreateEnvelope(byte[] data, BufferSegment certificate)
	{
		string algorithmId = StringTable.Get(-1510165120);
		// The 100-byte buffer holds the 24-byte payload plus any padding the block cipher adds.
		// Only the first length bytes are copied out as the ciphertext.
		byte[] output = new byte[100];
		Document algorithm = new Document(algorithmId);
		byte[] key = SecureBytes.Create(16);
		RsaSigner cipher = CipherFactory.GetCipher(algorithm);
		ByteSource keyParameter = new ByteSource(key);
		byte[] iv = SecureBytes.Create(cipher.GetBlockSize());
		BufferedSource parameters = new BufferedSource(keyParameter, iv);
		cipher.Init(true, parameters);
		int length = cipher.DoFinal(data, output, 0);
		byte[] encrypted = new byte[length];
		System.Array.Copy(output, 0, encrypted, 0, length);
		BufferReader encryptedData = new BufferReader(encrypted);
		RecipientSet recipients = new RecipientSet(new RecipientInfo(CreateRecipient(certificate, key)));
		ItemCollection items = new ItemCollection(new ContentItem[0]);
		// The algorithm parameters are a sequence of the value 58 followed by the IV octets.
		items.Add(new ContentItem[]
		{
			new WrappedEntry(58)
		});
		items.Add(new ContentItem[]
		{
			new BufferReader(iv)
		});
		ItemEnumerable sequence = new ItemEnumerable(items);
		PackageInfo algorithmInfo = new PackageInfo(algorithm, sequence);
		EncryptedContent content = new EncryptedContent(ContentTypes.Data, algorithmInfo, encryptedData);
		// No originator info and no unprotected attributes are included.
		EnvelopedContent enveloped = new EnvelopedContent((OriginInfo)null, recipients, content, (ItemSet)null);
		return new ContentEnvelope(ContentTypes.EnvelopedData, enveloped).GetItems();
	}

	/// <summary>
	/// Parses the certificate body to take the issuer and serial number, which identify the
	/// recipient, and the public-key algorithm. The symmetric key is then encrypted under the
	/// certificate's public key with that algorithm.
	/// </summary>
	private RecipientKeyInfo CreateRecipient(BufferSegment certificate, byte[] key)
	{
		StructureReader reader = new StructureReader(new System.IO.MemoryStream(certificate.GetBodyBytes()));
		CertificateBody body = CertificateBody.GetInstance(reader.ReadObject());
		PackageInfo algorithm = body.GetPublicKeyInfo().GetAlgorithm();
		IssuerSerial issuerSerial = new IssuerSerial(body.GetIssuer(), body.GetSerialNumber().GetValue());
		RsaSigner cipher = CipherFactory.GetCipher(algorithm.GetObjectId());
		cipher.Init(true, certificate.GetPublicKey());
		// The output is written into an oversized 10000-byte buffer, then trimmed to the length
		// DoFinal reports.
		byte[] output = new byte[10000];
		int length = cipher.DoFinal(key, output, 0);
		byte[] encryptedKey = new byte[length];
		System.Array.Copy(output, 0, encryptedKey, 0, length);
		BufferReader keyData = new BufferReader(encryptedKey);
		return new RecipientKeyInfo(new RecipientId(issuerSerial), algorithm, keyData);
	}
}

/// <summary>
/// Holds one recipient's certificate and permission tag, plus the encoded envelope once
/// RecipientEntries.EncryptEntry has produced it.
/// </summary>
internal sealed class RecipientEntry
{

	private BufferSegment keyInfo;

	private int tag;

	/// <summary>
	/// Null until the first EncryptEntry call for this entry; afterwards it short-circuits
	/// re-encryption.
	/// </summary>
	protected byte[] cachedBytes;

	public RecipientEntry(BufferSegment keyInfo, int tag)
	{
		this.keyInfo = keyInfo;
		this.tag = tag;
	}

	public BufferSegment GetKeyInfo()
	{
		return keyInfo;
	}

	public int GetTag()
	{
		return tag;
	}

	protected internal void SetCachedBytes(byte[] bytes)
	{
		cachedBytes = bytes;
	}

	protected internal byte[] GetCachedBytes()
	{
		return cachedBytes;
	}
}

/// <summary>
/// Imports pages of one source as form objects into a writer, renumbering referenced source objects
/// as they are reached.
/// </summary>
internal sealed class FontFace
{

	/// <summary>
	/// Maps a source object number to its number in the writer; 0 means not yet assigned. Its size
	/// equals the source's object count.
	/// </summary>
	internal int[] sequenceNumbers;

	internal SourceReader source;

	internal ByteReader2 reader;

	internal Context writer;

	/// <summary>
	/// Page number to CenteredPaint, one wrapper per page, created on demand by GetWrapper.
	/// </summary>
	internal System.Collections.Hashtable wrappers = new System.Collections.Hashtable();

	/// <summary>
	/// Source object numbers already written, used as a set; values are null.
	/// </summary>
	internal System.Collections.Hashtable visited = new System.Collections.Hashtable();

	/// <summary>
	/// Source object numbers that got a writer number but have not been written yet.
	/// </summary>
	internal System.Collections.ArrayList pending = new System.Collections.ArrayList();

	internal FontFace(SourceReader source, Context writer)
	{
		this.source = source;
		this.writer = writer;
		reader = source.OpenReader();
		sequenceNumbers = new int[source.GetObjectCount()];
	}

	internal static TextValue EmptyValue = new TextValue(StringTable.Get(-1510153310));
	internal static CodeMessage DefaultPadding = new CodeMessage(1);

	internal SourceReader GetSource()
	{
		return source;
	}

	/// <summary>
	/// Requires full access to the source and a 1-based page number within the page count. Repeated
	/// calls for a page return the same cached wrapper.
	/// </summary>
	internal CenteredPaint GetWrapper(int pageNumber)
	{
		if (!source.HasFullAccess())
		{
			throw new System.ArgumentException(StringTable.Get(-1510151967));
		}
		if (pageNumber < 1 || pageNumber > source.GetPageCount())
		{
			throw new System.ArgumentException(StringTable.Get(-1510166386) + pageNumber.ToString());
		}
		CenteredPaint wrapper = (CenteredPaint)wrappers[pageNumber];
		if (wrapper == null)
		{
			wrapper = new CenteredPaint(this, writer, pageNumber);
			wrappers[pageNumber] = wrapper;
		}
		return wrapper;
	}

	/// <summary>
	/// Assigns a writer number on first sight and queues the object for writing. Later calls reuse
	/// the stored number, so each source object is written at most once.
	/// </summary>
	internal int ResolveIndex(int number, int generation)
	{
		if (sequenceNumbers[number] == 0)
		{
			sequenceNumbers[number] = writer.NextReferenceNumber();
			pending.Add(number);
		}
		return sequenceNumbers[number];
	}

	internal ByteReader2 GetReader()
	{
		return reader;
	}

	internal GlyphReference GetEntryValue(int pageNumber)
	{
		return SourceReader.Resolve(source.GetPage(pageNumber).Get(MessageKind.ResourceData));
	}

	/// <summary>
	/// Reads the wrapper from the wrappers table directly, so GetWrapper must already have run for
	/// this page. Stream contents keep their own dictionary and data. Other contents are read as
	/// bytes through the shared reader, and a page without contents becomes an empty stream.
	/// </summary>
	internal GlyphBase BuildEntry(int pageNumber, int compressionLevel)
	{
		AttributeBase page = source.GetPage(pageNumber);
		GlyphReference contents = SourceReader.Resolve(page.Get(MessageKind.BytesData));
		AttributeBase dictionary = new AttributeBase();
		byte[] bytes = null;
		if (contents != null)
		{
			if (contents.IsStream())
			{
				dictionary.Merge((StreamObject)contents);
			}
			else
			{
				bytes = source.ReadContent(pageNumber, reader);
			}
		}
		else
		{
			bytes = new byte[0];
		}
		dictionary.Put(MessageKind.ResourceData, SourceReader.Resolve(page.Get(MessageKind.ResourceData)));
		dictionary.Put(MessageKind.TypeKey, MessageKind.ObjectValue);
		dictionary.Put(MessageKind.SubtypeKey, MessageKind.FormValue);
		CenteredPaint wrapper = (CenteredPaint)wrappers[pageNumber];
		dictionary.Put(MessageKind.BoundsData, new ContentStream(wrapper.GetBounds()));
		EncodableVector matrix = wrapper.GetMatrix();
		// A wrapper without a matrix gets EmptyValue written in its place.
		if (matrix == null)
		{
			dictionary.Put(MessageKind.MatrixData, EmptyValue);
		}
		else
		{
			dictionary.Put(MessageKind.MatrixData, matrix);
		}
		dictionary.Put(MessageKind.FormTypeKey, DefaultPadding);
		StreamObject stream;
		if (bytes == null)
		{
			stream = new StreamObject((StreamObject)contents, dictionary);
		}
		else
		{
			stream = new StreamObject(source, bytes);
			stream.Merge(dictionary);
		}
		return stream;
	}

	/// <summary>
	/// Each round swaps in a fresh pending list before working through the batch. Numbers queued
	/// while AddToBody runs land in the next round, and the loop ends only when a round queues
	/// nothing new. visited stops an object from being written twice.
	/// </summary>
	internal void FlushPending()
	{
		while (pending.Count > 0)
		{
			System.Collections.ArrayList batch = pending;
			pending = new System.Collections.ArrayList();
			for (int i = 0; i < batch.Count; i++)
			{
				int number = (int)batch[i];
				if (!visited.ContainsKey(number))
				{
					visited[number] = null;
					writer.AddToBody(source.GetObject(number), sequenceNumbers[number]);
				}
			}
		}
	}

	/// <summary>
	/// Writes every page wrapper at its reserved reference, then flushes the objects those pages
	/// pulled in. The finally block always releases the source and closes the reader, and it
	/// swallows errors from that cleanup.
	/// </summary>
	internal void Finish()
	{
		try
		{
			reader.Reopen();
			foreach (CenteredPaint wrapper in wrappers.Values)
			{
				writer.AddToBody(wrapper.GetGlyph(writer.GetCompressionLevel()), wrapper.GetReference());
			}
			FlushPending();
		}
		finally
		{
			try
			{
				source.Release();
				reader.Close();
			}
			catch
			{
			}
		}
	}
}

/// <summary>
/// Rectangle stored both as four fields and as four numeric list items. The Add overrides reject
/// further items, so the list stays at those four values.
/// </summary>
internal sealed class ContentStream : EncodableVector
{

	private float left;

	private float top;

	private float right;

	private float bottom;

	public ContentStream(float x1, float y1, float x2, float y2, int rotation)
	{
		// For 90 or 270 degrees, x and y are swapped. (10, 20, 110, 220, 90) yields left 20, top
		// 10, right 220, bottom 110, so GetWidth is 200 and GetHeight is 100.
		if (rotation == 90 || rotation == 270)
		{
			left = y1;
			top = x1;
			right = y2;
			bottom = x2;
		}
		else
		{
			left = x1;
			top = y1;
			right = x2;
			bottom = y2;
		}
		base.Add(new CodeMessage(left));
		base.Add(new CodeMessage(top));
		base.Add(new CodeMessage(right));
		base.Add(new CodeMessage(bottom));
	}

	public ColorSpaceInfo ToRectangle()
	{
		return new ColorSpaceInfo(GetLeft(), GetTop(), GetRight(), GetBottom());
	}

	public override bool Add(GlyphReference item)
	{
		return false;
	}

	public override bool Add(float[] values)
	{
		return false;
	}

	public override bool Add(int[] values)
	{
		return false;
	}

	public override void AddFirst(GlyphReference item)
	{
	}

	public float GetLeft()
	{
		return left;
	}

	public float GetRight()
	{
		return right;
	}

	public float GetBottom()
	{
		return bottom;
	}

	public float GetTop()
	{
		return top;
	}

	/// <summary>
	/// These margin helpers return adjusted values and leave the rectangle unchanged.
	/// </summary>
	public float MoveLeft(int margin)
	{
		return left + margin;
	}

	public float ShrinkRight(int margin)
	{
		return right - margin;
	}

	public float ShrinkBottom(int margin)
	{
		return bottom - margin;
	}

	public float MoveTop(int margin)
	{
		return top + margin;
	}

	public float GetWidth()
	{
		return right - left;
	}

	public float GetHeight()
	{
		return bottom - top;
	}

	/// <summary>
	/// Swaps the axes with rotation 0, so applying it twice gives back the original values.
	/// </summary>
	public ContentStream Transpose()
	{
		return new ContentStream(top, left, bottom, right, 0);
	}
}

internal sealed class PathChecks
{

	/// <summary>
	/// The constraints extension, when critical, must parse; after that it counts as handled. Each
	/// configured checker then gets the remaining critical keys, and any key still present
	/// afterwards fails validation with the keys listed.
	/// </summary>
	internal static void ExecuteAction(BuildResult certificate, Counter path, Counter checkedPath, CheckOptions options)
	{
		IChannelCollection criticalKeys = ((IExtensionHolder)certificate).GetCriticalKeys();
		if (criticalKeys.Contains(Payload.ConstraintsKey.GetId()))
		{
			try
			{
				ArgumentCollection.FromObject(PathHelper.GetExtensionObject((IExtensionHolder)certificate, Payload.ConstraintsKey));
			}
			catch (System.Exception e)
			{
				throw new ValidationException(StringTable.Get(-1510386163), e);
			}
		}
		criticalKeys.Remove(Payload.ConstraintsKey.GetId());
		// The same collection object is passed to every checker in turn.
		foreach (object checker in options.GetCheckers())
		{
			((CollectionBuilderBase)checker).FillCollection(certificate, path, checkedPath, (System.Collections.ICollection)criticalKeys);
		}
		if (!criticalKeys.IsEmpty())
		{
			string message = StringTable.Get(-1510386089);
			string details;
			if (criticalKeys == null)
			{
				details = null;
			}
			else
			{
				details = criticalKeys.ToString();
			}
			throw new ValidationException(message + details);
		}
	}

	/// <summary>
	/// Runs only when revocation checking is enabled. With the skip extension absent, revocation is
	/// checked against each listed distribution point and then against the issuer name. Evidence is
	/// gathered until status leaves 11 or every reason is covered. With the skip extension present,
	/// a distribution or access extension on the certificate is an error.
	/// </summary>
	internal static void ProcessCertificates(BuildResult certificate, CheckOptions options, BufferSegment issuer, System.DateTime validDate, System.Collections.IList issuerCertificates)
	{
		if (options.IsRevocationEnabled())
		{
			if (((IExtensionHolder)certificate).GetExtensionValue(Payload.SkipKey) == null)
			{
				DistributionList distributionList = null;
				try
				{
					distributionList = DistributionList.FromObject(PathHelper.GetExtensionObject((IExtensionHolder)certificate, Payload.DistributionKey));
				}
				catch (System.Exception e)
				{
					throw new ValidationException(StringTable.Get(-1510039383), e);
				}
				try
				{
					PathHelper.AddStores(distributionList, options);
				}
				catch (System.Exception e)
				{
					throw new ValidationException(StringTable.Get(-1510039305), e);
				}
				StatusHolder status = new StatusHolder();
				BitFlags reasons = new BitFlags();
				System.Exception lastError = null;
				bool validated = false;
				if (distributionList != null)
				{
					DistributionEntry[] points = null;
					try
					{
						points = distributionList.GetPoints();
					}
					catch (System.Exception e)
					{
						throw new ValidationException(StringTable.Get(-1510036271), e);
					}
					try
					{
						// One try wraps the whole loop, so the first failing point stops the
						// remaining points and its error is kept in lastError.
						for (int i = 0; i < points.Length && (status.GetStatus() == 11 && !reasons.IsAll()); i++)
						{
							// Each point is checked with a cloned options object, so changes
							// CheckSource makes to it do not carry over to the next point.
							CheckOptions pointOptions = (CheckOptions)options.Clone();
							CheckSource(points[i], certificate, pointOptions, validDate, issuer, status, reasons, issuerCertificates);
							validated = true;
						}
					}
					catch (System.Exception e)
					{
						lastError = new System.Exception(StringTable.Get(-1510386290), e);
					}
				}
				// If the listed points leave reasons uncovered, the certificate issuer's name is
				// tried as a directory-name distribution point.
				if (status.GetStatus() == 11 && !reasons.IsAll())
				{
					try
					{
						HashUtil issuerName = null;
						try
						{
							issuerName = new StructureReader(issuer.GetSubject().GetEncoded()).ReadObject();
						}
						catch (System.Exception e)
						{
							throw new System.Exception(StringTable.Get(-1510039459), e);
						}
						DistributionEntry point = new DistributionEntry(new EntryName(0, new NameList(new NameEntry(4, issuerName))), (ReasonSet)null, (NameList)null);
						CheckOptions issuerOptions = (CheckOptions)options.Clone();
						CheckSource(point, certificate, issuerOptions, validDate, issuer, status, reasons, issuerCertificates);
						validated = true;
					}
					catch (System.Exception e)
					{
						lastError = new System.Exception(StringTable.Get(-1510386290), e);
					}
				}
				// validated is set only after a CheckSource call returns normally, so this throws
				// when every attempt failed, carrying the last failure.
				if (!validated)
				{
					throw new ValidationException(StringTable.Get(-1510386209), lastError);
				}
				if (status.GetStatus() != 11)
				{
					// The message includes the revocation date, formatted with a fixed format and
					// culture, and the name of the status from RevocationHelper.StatusNames.
					string revocationDate = status.GetRevocationDate().GetValue().ToString(StringTable.Get(-1510202586), System.Globalization.CultureInfo.CreateSpecificCulture(StringTable.Get(-1510383713)));
					throw new ValidationException(StringTable.Get(-1510386235) + revocationDate + StringTable.Get(-1510383697) + RevocationHelper.StatusNames[status.GetStatus()]);
				}
				// If status is still 11 but not all reasons were covered, status becomes 12, and
				// the next check rejects it.
				if (!reasons.IsAll() && status.GetStatus() == 11)
				{
					status.SetStatus(12);
				}
				if (status.GetStatus() == 12)
				{
					throw new ValidationException(StringTable.Get(-1510386409));
				}
			}
			else if (((IExtensionHolder)certificate).GetExtensionValue(Payload.DistributionKey) != null || ((IExtensionHolder)certificate).GetExtensionValue(Payload.AccessKey) != null)
			{
				throw new ValidationException(StringTable.Get(-1510386349));
			}
		}
	}

	/// <summary>
	/// Every prohibited attribute name must be absent and every necessary one present; the first
	/// violation throws with that name.
	/// </summary>
	internal static void ValidateNames(BuildResult certificate, CheckOptions options)
	{
		foreach (string name in options.GetProhibitedNames())
		{
			if (certificate.GetAttributes(name) != null)
			{
				throw new ValidationException(StringTable.Get(-1510386549) + name + StringTable.Get(-1510121590));
			}
		}
		foreach (string name in options.GetNecessaryNames())
		{
			if (certificate.GetAttributes(name) == null)
			{
				throw new ValidationException(StringTable.Get(-1510386473) + name + StringTable.Get(-1510121590));
			}
		}
	}

	/// <summary>
	/// Expired and not-yet-valid both become the same ValidationException, with the original kept
	/// as the inner exception.
	/// </summary>
	internal static void ValidateCall(BuildResult certificate, CheckOptions options)
	{
		try
		{
			certificate.CheckValidity(PathHelper.GetValidDate(options));
		}
		catch (ExpiredException e)
		{
			throw new ValidationException(StringTable.Get(-1510386678), e);
		}
		catch (NotYetValidException e)
		{
			throw new ValidationException(StringTable.Get(-1510386678), e);
		}
	}

	/// <summary>
	/// A trusted source matches when its label equals the certificate subject formatted with the
	/// default lookup, or when its handle equals the certificate. All sources are scanned even
	/// after a match.
	/// </summary>
	internal static void CheckKeyUsage(BufferSegment certificate, CheckOptions options)
	{
		bool found = false;
		IChannelCollection sources = options.GetTrustedSources();
		foreach (SourceDescriptor source in sources)
		{
			if (certificate.GetSubject().Format(false, ResourceName.DefaultLookup).Equals(source.GetLabel()) || certificate.Equals(source.GetHandle()))
			{
				found = true;
			}
		}
		if (!found)
		{
			throw new ValidationException(StringTable.Get(-1510386656));
		}
	}

	/// <summary>
	/// A null key-usage array passes; otherwise bit 0 or bit 1 must be set. The path length must be
	/// -1, or the certificate is rejected.
	/// </summary>
	internal static void ValidateKeyPair(BufferSegment certificate, CheckOptions options)
	{
		if (certificate.GetKeyUsage() != null && !certificate.GetKeyUsage()[0] && !certificate.GetKeyUsage()[1])
		{
			throw new ValidationException(StringTable.Get(-1510386580));
		}
		if (certificate.GetPathLength() != -1)
		{
			throw new ValidationException(StringTable.Get(-1510386743));
		}
	}

	/// <summary>
	/// Validation failures are rewrapped with this method's message, keeping the original as the
	/// inner exception.
	/// </summary>
	internal static PathResult CreateSigner(Counter path, CheckOptions options)
	{
		PathValidator validator = new PathValidator();
		try
		{
			return validator.Validate(path, options);
		}
		catch (ValidationException e)
		{
			throw new ValidationException(StringTable.Get(-1510386939), e);
		}
	}

	/// <summary>
	/// Collects candidate issuer certificates from the holder's entity names and base issuer names,
	/// searching the stores in options. Either source that is present must yield at least one
	/// candidate. A path is then built for each candidate, and outcome keeps the last successful
	/// build.
	/// </summary>
	internal static Counter BuildChain(BuildResult certificate, CheckOptions options)
	{
		BuildOutcome outcome = null;
		IChannelCollection found = new ObjectSet();
		BuildOptions buildOptions;
		ValidationException lastError;
		if (certificate.GetHolder().GetEntityNames() != null)
		{
			CertSelector selector = new CertSelector();
			selector.SetCriteria(certificate.GetHolder().GetIssuerName());
			ResourceName[] names = certificate.GetHolder().GetEntityNames();
			for (int i = 0; i < names.Length; i++)
			{
				try
				{
					selector.SetCriteria(names[i]);
					found.AddAll((System.Collections.IEnumerable)PathHelper.FindCertificates(selector, options.GetStores()));
				}
				catch (System.Exception e)
				{
					throw new ValidationException(StringTable.Get(-1510032416), e);
				}
			}
			if (found.IsEmpty())
			{
				throw new ValidationException(StringTable.Get(-1510387046));
			}
		}
		if (certificate.GetHolder().GetBaseIssuer() != null)
		{
			CertSelector selector = new CertSelector();
			ResourceName[] names = certificate.GetHolder().GetBaseIssuer();
			for (int i = 0; i < names.Length; i++)
			{
				try
				{
					selector.SetCriteria(names[i]);
					found.AddAll((System.Collections.IEnumerable)PathHelper.FindCertificates(selector, options.GetStores()));
				}
				catch (System.Exception e)
				{
					throw new ValidationException(StringTable.Get(-1510032416), e);
				}
			}
			if (found.IsEmpty())
			{
				throw new ValidationException(StringTable.Get(-1510386957));
			}
		}
		buildOptions = BuildOptions.FromOptions(options);
		lastError = null;
		foreach (BufferSegment candidate in found)
		{
			CertSelector selector = new CertSelector();
			selector.SetCriteria(candidate);
			// buildOptions is shared across candidates; only its target selector changes, and
			// Build receives a fresh copy made by FromOptions.
			buildOptions.SetTarget(selector);
			PathBuilder builder = new PathBuilder();
			try
			{
				outcome = builder.Build(BuildOptions.FromOptions(buildOptions));
			}
			catch (BuildException e)
			{
				lastError = new ValidationException(StringTable.Get(-1510387120), e);
			}
		}
		// lastError is set when any candidate's build fails, and it is thrown here even if another
		// candidate built successfully.
		if (lastError != null)
		{
			throw lastError;
		}
		return outcome.GetCertPath();
	}

	/// <summary>
	/// Checks one distribution point's revocation lists, updating the shared status and reasons in
	/// place. A validDate later than the current UTC time is rejected.
	/// </summary>
	private static void CheckSource(DistributionEntry point, BuildResult certificate, CheckOptions options, System.DateTime validDate, BufferSegment issuer, StatusHolder status, BitFlags reasons, System.Collections.IList issuerCertificates)
	{
		if (((IExtensionHolder)certificate).GetExtensionValue(Payload.SkipKey) != null)
		{
			return;
		}
		System.DateTime now = System.DateTime.UtcNow;
		if (validDate.CompareTo(now) > 0)
		{
			throw new System.Exception(StringTable.Get(-1510039059));
		}
		IChannelCollection lists = PathHelper.FindLists(point, certificate, now, options);
		bool validated = false;
		System.Exception lastError = null;
		System.Collections.IEnumerator enumerator = lists.GetEnumerator();
		// Stops as soon as status leaves 11 or all reasons are covered. A failure on one list is
		// recorded and the next list is tried.
		while (enumerator.MoveNext() && status.GetStatus() == 11 && !reasons.IsAll())
		{
			try
			{
				RevocationList list = (RevocationList)enumerator.Current;
				BitFlags interimReasons = RevocationHelper.GetReasons(list, point);
				// A list whose reasons do not overlap the current reasons is skipped and does not
				// set validated.
				if (!interimReasons.Overlaps(reasons))
				{
					continue;
				}
				IChannelCollection issuerKeys = RevocationHelper.FindIssuerKeys(list, certificate, (BufferSegment)null, (BuildRequest)null, options, issuerCertificates);
				BuildRequest signingKey = RevocationHelper.GetSigningKey(list, issuerKeys);
				RevocationList delta = null;
				if (options.IsUseDeltas())
				{
					delta = RevocationHelper.GetDelta(PathHelper.FindDeltaLists(now, options, list), signingKey);
				}
				// Under any validity model other than 1, a list issued after the certificate's
				// notAfter is refused.
				if (options.GetValidityModel() != 1)
				{
					if (certificate.GetNotAfter().CompareTo(list.GetThisUpdate()) < 0)
					{
						throw new System.Exception(StringTable.Get(-1510039295));
					}
				}
				RevocationHelper.CheckDistributionPoint(point, certificate, list);
				RevocationHelper.CheckIssuingPoint(point, certificate, list);
				RevocationHelper.CheckDelta(delta, list, options);
				RevocationHelper.CheckDeltaEntry(validDate, delta, certificate, status, options);
				RevocationHelper.CheckEntry(validDate, list, certificate, status);
				// Status 8 from the entry checks is turned back to 11.
				if (status.GetStatus() == 8)
				{
					status.SetStatus(11);
				}
				// Reasons from the list are added only after all checks on it pass.
				reasons.Union(interimReasons);
				validated = true;
			}
			catch (System.Exception e)
			{
				lastError = e;
			}
		}
		// If no list passed, the last recorded error is rethrown.
		if (!validated)
		{
			throw lastError;
		}
	}
}
