/*
 * Collects red, green and blue values from incoming tokens and, at each ';' character or page
 * finish, commits them as one RgbColor keyed by the running page index. ProcessToken routes
 * matching token heads to range-checked setters. CommitEntry stores the colour in the ResultCache,
 * in the local entries table, or both, as two context flags allow; it then resets the per-entry
 * state and advances the index. SetContext and the context constructor both clear the table,
 * restart the index at 0 and fetch the cache again.
 */
using System;
using System.Collections;

internal sealed class PageEntryBuilder : FilterBase
{
	private ResultCache cache;

	private int pageIndex;

	private Hashtable entries;

	private int red = -1;

	private int green = -1;

	private int blue = -1;

	private int primaryLevel = 255;

	private int secondaryLevel = 255;

	private int paletteIndex = -1;

	public PageEntryBuilder() : base(null)
	{
		this.entries = new Hashtable();
		this.pageIndex = 0;
	}

	public PageEntryBuilder(Context2 context) : base(context)
	{
		this.entries = new Hashtable();
		this.pageIndex = 0;
		this.cache = context.wjp();
		this.ResetState();
	}

	public override void SetContext(Context2 context)
	{
		this.context = context;
		this.entries = new Hashtable();
		this.pageIndex = 0;
		this.cache = context.wjp();
		this.ResetState();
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
		this.CommitEntry();
		return true;
	}

	public override bool IsCacheable()
	{
		return true;
	}

	public override bool ProcessCharacter(int character)
	{
		// Only the low 16 bits are compared, so 59 (';') closes one entry.
		if ((ushort)character == 59)
		{
			this.CommitEntry();
		}
		return true;
	}

	public override bool ProcessToken(SignedNumber token)
	{
		// These are independent ifs, not else-if, so each token is tested against every head.
		if (token.Head.Equals(StringTable.fvc(-1510207390)))
		{
			this.SetBlue(token.ParseInt());
		}
		if (token.Head.Equals(StringTable.fvc(-1510207368)))
		{
			this.SetRed(token.ParseInt());
		}
		if (token.Head.Equals(StringTable.fvc(-1510207370)))
		{
			this.SetGreen(token.ParseInt());
		}
		if (token.Head.Equals(StringTable.fvc(-1509987274)))
		{
			this.SetSecondaryLevel(token.ParseInt());
		}
		if (token.Head.Equals(StringTable.fvc(-1509987251)))
		{
			this.SetPrimaryLevel(token.ParseInt());
		}
		return true;
	}

	public override void ResetState()
	{
		this.red = -1;
		this.green = -1;
		this.blue = -1;
		this.primaryLevel = 255;
		this.secondaryLevel = 255;
		this.paletteIndex = -1;
	}

	private void CommitEntry()
	{
		// A colour is committed only when all three channels were set. For example, red 10, green
		// 20, blue 30 then ';' stores key "0". A missing blue stores nothing but still advances
		// the index, so later keys still count every entry.
		if (this.red != -1 && this.green != -1 && this.blue != -1)
		{
			if (this.context.wjx())
			{
				this.cache.StoreProfile(this.pageIndex.ToString(), new RgbColor(this.red, this.green, this.blue));
			}
			if (this.context.wju())
			{
				this.entries[this.pageIndex.ToString()] = new RgbColor(this.red, this.green, this.blue);
			}
		}
		this.ResetState();
		this.pageIndex++;
	}

	private void SetRed(int value)
	{
		// Out-of-range values are dropped and the previous value stays, so 300 leaves red at -1.
		if (value >= 0 && value <= 255)
		{
			this.red = value;
		}
	}

	private void SetGreen(int value)
	{
		if (value >= 0 && value <= 255)
		{
			this.green = value;
		}
	}

	private void SetBlue(int value)
	{
		if (value >= 0 && value <= 255)
		{
			this.blue = value;
		}
	}

	private void SetPrimaryLevel(int value)
	{
		if (value >= 0 && value <= 255)
		{
			this.primaryLevel = value;
			// Keeps at most one of the two levels below 255: setting primary to 100 resets
			// secondary to 255.
			if (value < 255)
			{
				this.secondaryLevel = 255;
			}
		}
	}

	private void SetSecondaryLevel(int value)
	{
		if (value >= 0 && value <= 255)
		{
			this.secondaryLevel = value;
			if (value < 255)
			{
				this.primaryLevel = 255;
			}
		}
	}

	private void SetPaletteIndex(int value)
	{
		if (value >= -1 && value <= 15)
		{
			this.paletteIndex = value;
			return;
		}
		this.paletteIndex = -1;
	}

	public RgbColor GetEntry(string key)
	{
		return (RgbColor)this.entries[key];
	}
}
