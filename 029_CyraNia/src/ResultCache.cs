using System.Collections;

internal sealed class ResultCache
{
	private Hashtable results;
	private Hashtable profiles;
	private Hashtable messages;
	private Hashtable texts;
	private TextWriter2 writer;
	private Arguments arguments;
	public ResultCache(TextWriter2 writer, Arguments arguments)
	{
		this.writer = writer;
		this.arguments = arguments;
		results = new Hashtable();
		profiles = new Hashtable();
		messages = new Hashtable();
		texts = new Hashtable();
	}

	public bool StoreResult(string key, string template)
	{
		QueryTemplate query = new QueryTemplate(template);
		if (query != null)
		{
			query.Execute(writer);
			int id = writer.GetSectionWriter().Register(query);
			// The registered id is kept as its decimal string, and storing again under the same
			// key replaces the earlier id.
			results[key] = id.ToString();
			return true;
		}
		return false;
	}

	public bool StoreResultWithLimit(string key, string template, int limit)
	{
		QueryTemplate query = new QueryTemplate(template);
		// A negative limit leaves the query without a limit, while zero is still applied as a
		// limit.
		if (limit >= 0)
		{
			query.SetLimit(limit);
		}
		query.Execute(writer);
		int id = writer.GetSectionWriter().Register(query);
		results[key] = id.ToString();
		return true;
	}

	public bool StoreFilteredResult(string key, string template, string filter, int limit)
	{
		QueryTemplate query = new QueryTemplate(template);
		if (limit >= 0)
		{
			query.SetLimit(limit);
		}
		// A null or empty filter leaves the query unfiltered.
		if (filter != null && filter.Length > 0)
		{
			query.SetFilter(filter);
		}
		query.Execute(writer);
		int id = writer.GetSectionWriter().Register(query);
		results[key] = id.ToString();
		return true;
	}

	public string GetResult(string key)
	{
		// An unknown key gives the shared default text from StringTable, not null, just as
		// GetProfile and GetMessage do.
		return ((results.ContainsKey(key)) ? (string)results[key] : StringTable.GetString(-1510091542));
	}

	public void StoreProfile(string key, RgbColor color)
	{
		ColorEntry entry = new ColorEntry(writer, color);
		int index = entry.GetIndex();
		// The colour index is kept as a string, so GetProfile can return it without conversion.
		profiles[key] = index.ToString();
	}

	public string GetProfile(string key)
	{
		return ((profiles.ContainsKey(key)) ? (string)profiles[key] : StringTable.GetString(-1510091542));
	}

	public void StoreText(string key, string text)
	{
		texts[key] = text;
	}

	public string GetText(string key)
	{
		// Unlike the other lookups, an unknown text key gives null.
		return ((texts.ContainsKey(key)) ? (string)texts[key] : null);
	}

	public bool RunBinding(string key, BindingSource source)
	{
		BindingRunner runner = new BindingRunner(writer, source);
		runner.Execute(writer);
		messages[key] = runner.GetId().ToString();
		return true;
	}

	public string GetMessage(string key)
	{
		return ((messages.ContainsKey(key)) ? (string)messages[key] : StringTable.GetString(-1510091542));
	}
}
