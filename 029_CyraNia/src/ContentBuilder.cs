/*
 * Collects entries into a sink and, at build time, combines a reference to them with loaded
 * package info and a loader result into one output. Build passes on the document, path and package
 * info that LoadSource stores, and these stay null until LoadSource runs. Reset swaps in a new
 * sink and calls qiu() on the attachment list, but it keeps the loaded source.
 */
#pragma warning disable 1591
#pragma warning disable 1573
using System;
using System.Collections;

internal sealed class ContentBuilder
{
    private ContentSink m_sink;
    private Document m_document;
    private PackageInfo m_packageInfo;
    private string m_sourcePath;
    private readonly AttachmentList m_attachments = new AttachmentList();

    public ContentBuilder()
    {
        m_sink = new ContentSink();
    }

    public void Reset()
    {
        m_sink = new ContentSink();
        m_attachments.qiu();
    }

    public void AddObjectRef(ObjectReference reference)
    {
        m_sink.nmf(reference.oik);
    }

    public void AddObjectId(ObjectIdentifier identifier)
    {
        m_sink.nmf(ObjectConverter.tdi((object)identifier.oio));
    }

    public void AddWrappedValue(BigNumber value)
    {
        m_sink.nmf(new WrappedEntry(value));
    }

    public void AddTimestamp(DateTime dt)
    {
        m_sink.nmf(new TimestampEntry(dt));
    }

    public void SetTimestamp(DateTime dt)
    {
        m_sink.nmg(new TimestampEntry(dt));
    }

    public void LoadSource(string path)
    {
        m_sourcePath = path;
        // Only the document load is wrapped. Its failure becomes an ArgumentException without the
        // original as inner exception, while a failure reading package info below propagates as
        // is.
        try
        {
            m_document = PackageLoader.uij(path);
        }
        catch (Exception)
        {
            throw new ArgumentException(StringTable.fvc(-1510031714));
        }

        m_packageInfo = PackageLoader.uij(m_document, path);
        m_sink.nmf(m_packageInfo);
    }

    public void AddConvertedValue(NumericValue value)
    {
        m_sink.nmf(ValueConverter.qcu((object)value.__nc4eff87151c0788fa2a83770()));
    }

    public void AddFlags(bool[] flags)
    {
        throw ErrorFactory.jzf(StringTable.fvc(-1510402401));
    }

    public void AddAttachment(string name, bool flag, ContentItem item)
    {
        m_attachments.qiu(new Document(name), flag, item);
    }

    public void AddAttachmentBytes(string name, bool flag, byte[] data)
    {
        m_attachments.qiu(new Document(name), flag, data);
    }

    public BuildResult Build(BuildRequest request)
    {
        return BuildWithOptions(request, null);
    }

    public BuildResult BuildWithOptions(BuildRequest request, BuildOptions options)
    {
        BuildResult result;
        // A build does not clear the attachments, so each call appends ynz() to the sink again
        // whenever yny() returns false. This happens before nmf() takes the reference.
        if (!m_attachments.yny())
        {
            m_sink.nmf(m_attachments.ynz());
        }

        ContentReference reference = m_sink.nmf();
        ItemCollection items = new ItemCollection(new ContentItem[0]);
        items.rnf(new ContentItem[] { reference, m_packageInfo });
        try
        {
            // The output order is reference, package info, then loader result. A failure here or
            // while wrapping the output becomes a BuildException that carries the original as
            // inner exception.
            items.rnf(new ContentItem[] { new ResultPart(PackageLoader.uij(m_document, m_sourcePath, request, options, (ContentItem)reference)) });
            result = new BuildOutput(OutputWrapper.ulx((object)new ItemEnumerable(items)));
        }
        catch (Exception ex)
        {
            throw new BuildException(StringTable.fvc(-1510402427), ex);
        }

        return result;
    }

    public IEnumerable GetEntries()
    {
        return PackageLoader.uij();
    }
}
