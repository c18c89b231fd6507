/*
 * Collects one entry at a time from a stream of tokens and characters, and stores it when a page
 * finishes. ProcessToken matches each token's head to fill the entry's fields or to switch
 * readState, and readState decides which buffer ProcessCharacter appends to. FinishPage commits
 * the entry only when readState is 0. CommitEntry trims the text, may store it in the result
 * cache, and may resolve a Page, which it keeps in results under the entry name for GetResult.
 * SetContext reinitializes all of this only when the context changes.
 */
using System;
using System.Collections;

internal sealed class MessageHandler : FilterBase
{
	private ResultCache resultCache;

	private int pageIndex;

	private int pageSize;

	private string lookupKey = string.Empty;

	private string entryName = string.Empty;

	private string sourceName = string.Empty;

	private string sequenceText = string.Empty;

	private string noteText = string.Empty;

	private string textBuffer = string.Empty;

	private string altBuffer = string.Empty;

	/// <summary>
	/// In 0 characters go to textBuffer, in 1 to altBuffer and in 3 to noteText; in any other state
	/// they are dropped.
	/// </summary>
	private int readState;

	private string sectionName = string.Empty;

	private string title = string.Empty;

	/// <summary>
	/// Maps an entry name to its resolved Page; every Initialize replaces it with an empty table,
	/// so a context change loses all earlier results.
	/// </summary>
	private Hashtable results;

	/// <summary>
	/// Nothing is initialized here: results and resultCache stay null until SetContext supplies a
	/// context.
	/// </summary>
	public MessageHandler() : base(null)
	{
	}

	public MessageHandler(Context2 context) : base(context)
	{
		Initialize(true);
	}

	public override void SetContext(Context2 value)
	{
		// Reinitializes only for a first or unequal context, so setting an equal context again
		// keeps the current results.
		if (context == null || !context.Equals(value))
		{
			context = value;
			Initialize(true);
		}
	}

	private void Initialize(bool loadPages)
	{
		results = new Hashtable();
		if (context != null)
		{
			// With a null context resultCache keeps whatever value it had before.
			resultCache = context.wjp();
		}
		ResetState();
		if (loadPages)
		{
			CountPages();
		}
	}

	public override bool CanLoad()
	{
		return true;
	}

	public override bool CanSave()
	{
		return true;
	}

	public override bool FinishPage()
	{
		// Text gathered while in another read state is not committed, and readState always returns
		// to 0 for the next page.
		if (readState == 0)
		{
			CommitEntry();
		}
		readState = 0;
		return true;
	}

	public override bool IsCacheable()
	{
		return true;
	}

	public override bool ProcessCharacter(int character)
	{
		// Each character is cast to char and appended, so building an entry of n characters
		// creates n strings.
		switch (readState)
		{
		case 0:
			textBuffer += (char)character;
			break;
		case 1:
			altBuffer += (char)character;
			break;
		case 3:
			noteText += (char)character;
			break;
		}
		return true;
	}

	public override bool ProcessToken(SignedNumber token)
	{
		bool handled = true;
		// Every check runs whatever the earlier ones matched, so a later match overwrites a field
		// or readState set by an earlier one. Fields take either the token's digits or a fixed
		// table string.
		if (token.Head.Equals(StringTable.fvc(-1510198892)))
		{
			SetEntryName(token.Digits);
			handled = true;
		}
		if (token.Head.Equals(StringTable.fvc(-1509989971)))
		{
			SetSequenceText(token.Digits);
			handled = true;
		}
		if (token.Head.Equals(StringTable.fvc(-1510006973)))
		{
			SetSourceName(StringTable.fvc(-1510146810));
			handled = true;
		}
		if (token.Head.Equals(StringTable.fvc(-1510007350)))
		{
			SetSourceName(StringTable.fvc(-1510146810));
			handled = true;
		}
		if (token.Head.Equals(StringTable.fvc(-1510007544)))
		{
			SetSourceName(StringTable.fvc(-1509960100));
			handled = true;
		}
		if (token.Head.Equals(StringTable.fvc(-1510006979)))
		{
			SetSourceName(StringTable.fvc(-1509960120));
			handled = true;
		}
		if (token.Head.Equals(StringTable.fvc(-1510007522)))
		{
			SetSourceName(StringTable.fvc(-1510209933));
			handled = true;
		}
		if (token.Head.Equals(StringTable.fvc(-1509989890)))
		{
			SetSourceName(StringTable.fvc(-1509960123));
			handled = true;
		}
		if (token.Head.Equals(StringTable.fvc(-1510007547)))
		{
			SetSourceName(StringTable.fvc(-1509960079));
			handled = true;
		}
		if (token.Head.Equals(StringTable.fvc(-1509989990)))
		{
			SetSourceName(StringTable.fvc(-1509960084));
			handled = true;
		}
		if (token.Head.Equals(StringTable.fvc(-1510007223)))
		{
			SetPageIndex(token.Digits);
			handled = true;
		}
		if (token.Head.Equals(StringTable.fvc(-1509989778)))
		{
			SetPageSize(token.Digits);
			handled = true;
		}
		if (token.Head.Equals(StringTable.fvc(-1510007021)))
		{
			SetLookupKey(StringTable.fvc(-1510007021));
			handled = true;
		}
		if (token.Head.Equals(StringTable.fvc(-1509990356)))
		{
			SetLookupKey(StringTable.fvc(-1509990356));
			handled = true;
		}
		if (token.Head.Equals(StringTable.fvc(-1509989924)))
		{
			SetLookupKey(StringTable.fvc(-1509989924));
			handled = true;
		}
		if (token.Head.Equals(StringTable.fvc(-1509989994)))
		{
			SetLookupKey(StringTable.fvc(-1509989994));
			handled = true;
		}
		if (token.Head.Equals(StringTable.fvc(-1510007038)))
		{
			SetLookupKey(StringTable.fvc(-1510007038));
			handled = true;
		}
		if (token.Head.Equals(StringTable.fvc(-1509990305)))
		{
			SetLookupKey(StringTable.fvc(-1509990305));
			handled = true;
		}
		if (token.Head.Equals(StringTable.fvc(-1509989937)))
		{
			SetLookupKey(StringTable.fvc(-1509989937));
			handled = true;
		}
		if (token.Head.Equals(StringTable.fvc(-1509990015)))
		{
			SetLookupKey(StringTable.fvc(-1509990015));
			handled = true;
		}
		if (token.Head.Equals(StringTable.fvc(-1510014895)))
		{
			readState = 3;
			handled = true;
		}
		if (token.Head.Equals(StringTable.fvc(-1510007004)))
		{
			readState = 2;
			handled = true;
		}
		if (token.Head.Equals(StringTable.fvc(-1509989845)))
		{
			readState = 1;
			handled = true;
		}
		if (token.Head.Equals(StringTable.fvc(-1510006932)))
		{
			readState = 4;
			handled = true;
		}
		if (token.Head.Equals(StringTable.fvc(-1510007478)))
		{
			SetTitle(StringTable.fvc(-1510007478));
			handled = true;
		}
		if (token.Head.Equals(StringTable.fvc(-1510008002)))
		{
			SetTitle(StringTable.fvc(-1510008002));
			handled = true;
		}
		if (token.Head.Equals(StringTable.fvc(-1510006932)))
		{
			readState = 5;
			handled = true;
		}
		if (token.Head.Equals(StringTable.fvc(-1509987093)))
		{
			SetSectionName(token.Digits);
			handled = true;
		}
		// Kept in the base class's currentToken after all checks, whatever the head matched.
		currentToken = token;
		return handled;
	}

	public void SetSectionName(string value)
	{
		sectionName = value;
	}

	public void SetTitle(string value)
	{
		title = value;
	}

	public void SetPageIndex(string value)
	{
		// int.Parse throws FormatException for empty or non-numeric digits, leaving the old value
		// in place.
		pageIndex = int.Parse(value);
	}

	public void SetPageSize(string value)
	{
		pageSize = int.Parse(value);
	}

	public void SetLookupKey(string value)
	{
		lookupKey = value;
	}

	public void SetTextBuffer(string value)
	{
		textBuffer = value;
	}

	public void SetSourceName(string value)
	{
		sourceName = value;
	}

	public void SetEntryName(string value)
	{
		entryName = value;
	}

	public void SetAltBuffer(string value)
	{
		altBuffer = value;
	}

	public void SetSequenceText(string value)
	{
		// An empty value is replaced by the default table string, the same default CommitEntry
		// uses when sequenceText is still empty after ResetState.
		if (value.Length == 0)
		{
			value = StringTable.fvc(-1510091542);
		}
		sequenceText = value;
	}

	public override void ResetState()
	{
		lookupKey = string.Empty;
		entryName = string.Empty;
		textBuffer = string.Empty;
		sourceName = string.Empty;
		sequenceText = string.Empty;
		pageIndex = 0;
		noteText = string.Empty;
		altBuffer = string.Empty;
		pageSize = 0;
		sectionName = string.Empty;
		title = string.Empty;
		readState = 0;
	}

	private void CommitEntry()
	{
		textBuffer = textBuffer.Trim();
		// An entry without text or without a name is skipped; these returns also skip the
		// ResetState at the end, so the gathered fields remain.
		if (textBuffer.Length == 0)
		{
			return;
		}
		if (entryName.Length == 0)
		{
			return;
		}
		// Keeps only the text before the first ';', for example "  red; blue " trims to "red;
		// blue" and becomes "red".
		if (textBuffer.Length > 0 && textBuffer.IndexOf(';') >= 0)
		{
			textBuffer = textBuffer.Substring(0, textBuffer.IndexOf(';'));
		}
		if (context.wjx())
		{
			// When the store with the main text returns false and alternative text exists, the
			// same store is tried once with altBuffer under the same limit.
			if (!resultCache.StoreResultWithLimit(entryName, textBuffer, int.Parse((sequenceText == string.Empty) ? StringTable.fvc(-1510091542) : sequenceText, null)) && altBuffer.Length > 0)
			{
				resultCache.StoreResultWithLimit(entryName, altBuffer, int.Parse((sequenceText == string.Empty) ? StringTable.fvc(-1510091542) : sequenceText, null));
			}
		}
		if (context.wju())
		{
			string text = textBuffer;
			// Tries the text first and then altBuffer; a page counts as found only when its zct()
			// is not null.
			Page page = FindPage(text);
			if (page.zct() == null && altBuffer.Length > 0)
			{
				page = FindPage(altBuffer);
			}
			if (page.zct() == null)
			{
				// IndexOf tests whether the text occurs inside each fixed table string, and the
				// first string that contains it is loaded as the page name; when none does, the
				// second string is used.
				if (StringTable.fvc(-1510207769).IndexOf(text) > -1)
				{
					page = PageCache.Load(StringTable.fvc(-1510207769));
				}
				else if (StringTable.fvc(-1510207983).IndexOf(text) > -1)
				{
					page = PageCache.Load(StringTable.fvc(-1510207983));
				}
				else if (StringTable.fvc(-1510208341).IndexOf(text) > -1)
				{
					page = PageCache.Load(StringTable.fvc(-1510208341));
				}
				else if (StringTable.fvc(-1510207945).IndexOf(text) > -1)
				{
					page = PageCache.Load(StringTable.fvc(-1510207945));
				}
				else if (StringTable.fvc(-1510207968).IndexOf(text) > -1)
				{
					page = PageCache.Load(StringTable.fvc(-1510207968));
				}
				else
				{
					page = PageCache.Load(StringTable.fvc(-1510207983));
				}
			}
			// An existing page for the same entry name is overwritten.
			results[entryName] = page;
		}
		ResetState();
	}

	private Page FindPage(string name)
	{
		Page result = null;
		int spaceIndex;
		// Drops one trailing word per pass until a page is found or no space remains, for example
		// "a b c" tries "a b c", then "a b", then "a". The last load is returned even when its
		// zct() is null, so callers must check it.
		do
		{
			result = PageCache.Load(name);
			if (result.zct() != null)
			{
				break;
			}
			spaceIndex = name.LastIndexOf(' ');
			if (spaceIndex > 0)
			{
				name = name.Substring(0, spaceIndex);
			}
		}
		while (spaceIndex > 0);
		return result;
	}

	public Page GetResult(string name)
	{
		// The Hashtable indexer yields null for a name that has no result; the cast then returns
		// null.
		return (Page)results[name];
	}

	private void CountPages()
	{
		// The count returned by PageCache is not kept.
		PageCache.Count();
	}
}
