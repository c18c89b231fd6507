/*
 * Parses an XML input, given as a document, a file name or a text reader, into a reader kept in
 * the loader field. The instance Load overloads choose the reader type: options alone give a plain
 * DocumentReader, while an update document or a settings table gives a NamespacedReader. Each
 * static Read overload creates a fresh loader and calls the matching Load, and returns nothing, so
 * the parsed reader never reaches the caller.
 */
using System.Collections;
using System.Xml;

internal class DocumentLoader
{
	/// <summary>
	/// Replaced on every Load call, so it holds the reader from the most recent parse, and it stays
	/// null until Load runs.
	/// </summary>
	protected DocumentReader loader;
	
	public virtual void Load(FilterOptions options, XmlDocument inputDocument)
	{
		loader = new DocumentReader(options);
		loader.Parse(inputDocument);
	}
	
	public virtual void Load(FilterOptions options, string inputDocumentFilename)
	{
		loader = new DocumentReader(options);
		loader.Parse(inputDocumentFilename);
	}
	
	public virtual void Load(FilterOptions options, XmlTextReader inputDocumentReader)
	{
		loader = new DocumentReader(options);
		loader.Parse(inputDocumentReader);
	}
	
	/// <summary>
	/// The update document is wrapped in a SchemaSource and passed to the NamespacedReader
	/// constructor before Parse runs, so the reader has it for that parse.
	/// </summary>
	public virtual void Load(FilterOptions options, XmlDocument inputDocument, XmlDocument updateDocument)
	{
		loader = new NamespacedReader(options, new SchemaSource(updateDocument));
		loader.Parse(inputDocument);
	}
	
	/// <summary>
	/// Mixes sources: the input comes from an open reader, while the update document is named by a
	/// file.
	/// </summary>
	public virtual void Load(FilterOptions options, XmlTextReader inputDocumentReader, string updateDocumentFilename)
	{
		loader = new NamespacedReader(options, new SchemaSource(updateDocumentFilename));
		loader.Parse(inputDocumentReader);
	}
	
	public virtual void Load(FilterOptions options, string inputDocumentFilename, string updateDocumentFilename)
	{
		loader = new NamespacedReader(options, new SchemaSource(updateDocumentFilename));
		loader.Parse(inputDocumentFilename);
	}
	
	/// <summary>
	/// Here the NamespacedReader gets the settings table directly instead of a SchemaSource.
	/// </summary>
	public virtual void Load(FilterOptions options, string inputDocumentFilename, Hashtable hashSettings)
	{
		loader = new NamespacedReader(options, hashSettings);
		loader.Parse(inputDocumentFilename);
	}
	
	public virtual void Load(FilterOptions options, XmlTextReader inputDocumentReader, Hashtable hashSettings)
	{
		loader = new NamespacedReader(options, hashSettings);
		loader.Parse(inputDocumentReader);
	}
	
	/// <summary>
	/// The local copies below only alias the arguments, and the new DocumentLoader is dropped after
	/// Load, so callers keep no access to its reader.
	/// </summary>
	public static void Read(FilterOptions options, XmlDocument inputDocument)
	{
		DocumentLoader myObject=new DocumentLoader();
		
		FilterOptions opts=options;
		XmlDocument inputDoc=inputDocument;
		
		myObject.Load(opts,inputDoc);
	}
	
	public static void Read(FilterOptions options,string inputDocumentFilename)
	{
		DocumentLoader myObject=new DocumentLoader();
		
		FilterOptions opts=options;
		string inputDocument=inputDocumentFilename;
		
		myObject.Load(opts,inputDocument);
	}
	
	public static void Read(FilterOptions options,XmlTextReader inputDocumentReader)
	{
		DocumentLoader myObject=new DocumentLoader();
		
		FilterOptions opts=options;
		XmlTextReader inputDoc=inputDocumentReader;
		
		myObject.Load(opts,inputDoc);
	}
	
	public static void Read(FilterOptions options,XmlDocument inputDocument,XmlDocument updateDocument)
	{
		DocumentLoader myObject=new DocumentLoader();
		
		FilterOptions opts=options;
		XmlDocument inputDoc=inputDocument;
		XmlDocument updateDoc=updateDocument;
		
		myObject.Load(opts,inputDoc,updateDoc);
	}
	
	public static void Read(FilterOptions options,XmlTextReader inputDocumentReader,string updateDocumentFilename)
	{
		DocumentLoader myObject=new DocumentLoader();
		
		FilterOptions opts=options;
		XmlTextReader inputDoc=inputDocumentReader;
		string updateDoc=updateDocumentFilename;
		
		myObject.Load(opts,inputDoc,updateDoc);
	}
	
	public static void Read(FilterOptions options,string inputDocumentFilename,string updateDocumentFilename)
	{
		DocumentLoader myObject=new DocumentLoader();
		
		FilterOptions opts=options;
		string inputDoc=inputDocumentFilename;
		string updateDoc=updateDocumentFilename;
		
		myObject.Load(opts,inputDoc,updateDoc);
	}
	
	public static void Read(FilterOptions options,string inputDocumentFilename,Hashtable hashSettings)
	{
		DocumentLoader myObject=new DocumentLoader();
		
		FilterOptions opts=options;
		string inputDoc=inputDocumentFilename;
		Hashtable hSettings=hashSettings;
		
		myObject.Load(opts,inputDoc,hSettings);
	}
	
	/// <summary>
	/// Same pattern as the other Read overloads, pairing a text reader with a settings table.
	/// </summary>
	public static void Read(FilterOptions options,XmlTextReader inputDocumentReader,Hashtable hashSettings)
	{
		DocumentLoader myObject=new DocumentLoader();
		
		FilterOptions opts=options;
		XmlTextReader inputDoc=inputDocumentReader;
		Hashtable hSettings=hashSettings;
		
		myObject.Load(opts,inputDoc,hSettings);
	}
}
