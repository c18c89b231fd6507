internal sealed class BulletItem : BindingSource
{
	protected int Level;

	/// <summary>
	/// Collects list entries and prefixes each one with a marker character chosen by nesting level.
	/// Both constructors reload uvc's value through PageCache.Load, keeping its current size.
	/// Strings are wrapped as acl. Nested BindingSource values are indented and stored, and any
	/// other value is rejected with false.
	/// </summary>
	public BulletItem(int level) : base(true)
	{
		this.Level = level;			

		float size = uvc.__n144e46cef4d4a02e33c7fa08().__n5907da28d4f91c944a44caac();

		uvc.__nca94e78917b932cab1ce88de(PageCache.Load(StringTable.fvc(-1510207968), size, 0));
		uve = StringTable.fvc(-1510126724);
	}

	public BulletItem(int level, int indent) : base(true, indent)
	{
		this.Level = level;			

		float size = uvc.__n144e46cef4d4a02e33c7fa08().__n5907da28d4f91c944a44caac();

		uvc.__nca94e78917b932cab1ce88de(PageCache.Load(StringTable.fvc(-1510207968), size, 0));
		uve = StringTable.fvc(-1510126724);
	}	

	public int GetLevel()
	{
		return Level;
	}

	public void SetLevel(int value)
	{
		Level = value;
	}
	
	public override bool AppendTo(object value)
	{
		if (value is acl)
		{
			acl item = (acl) value;

			SectionDefinition tag = new SectionDefinition(uvd, uvc.__n144e46cef4d4a02e33c7fa08());

			switch (this.Level)
			{
				// The code is uvb + collected count + a level offset; levels above 2 share 201,
				// e.g. uvb 0, two items, level 1 gives char 183.
				case 0 : tag.qpt(((char)(uvb + uuv.Count + 171)).ToString()); break;
				case 1 : tag.qpt(((char)(uvb + uuv.Count + 181)).ToString()); break;
				case 2 : tag.qpt(((char)(uvb + uuv.Count + 191)).ToString()); break;
				default : tag.qpt(((char)(uvb + uuv.Count + 201)).ToString()); break;
			}
					
			tag.qpt(uve);
	
			item.jlr(tag);

			item.jlr(uvh, uuz);
			item.jmd(0f);					
		
			uuv.Add(item);

			return true;
		}
		else if (value is BindingSource)
		{
			BindingSource yw = (BindingSource) value;

			yw.uvi(yw.ziy() + uvh);
			// Adding the nested source raises uuv.Count by one, so lowering uvb keeps the next
			// item's code unchanged.
			uvb--;
			uuv.Add(yw);

			return true;					
		}
		else if (value is string)
			return AppendTo(new acl((string) value));
	
		return false;
	}
}
