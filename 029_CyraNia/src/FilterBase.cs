/*
 * Defines the base for filters that receive a stream of characters and tokens through abstract
 * callbacks. It also keeps one static list of Filter observers, which subclasses notify through
 * the Notify methods. Because the list is static, AddFilter and RemoveFilter called on any
 * instance change the observers seen by every FilterBase subclass. Each Notify method walks the
 * list in insertion order and returns a fixed value (null, 0 or true), not anything taken from the
 * observers.
 */
using System;
using System.Collections;

internal abstract class FilterBase
{
	protected Context2 context;

	protected bool active;

	protected SignedNumber currentToken;

	/// <summary>
	/// Static, so all instances share it; ArrayList also allows the same Filter to be added twice.
	/// </summary>
	private static ArrayList filters = new ArrayList();

	public abstract bool CanSave();

	public abstract bool CanLoad();

	public abstract bool FinishPage();

	public abstract bool IsCacheable();

	public abstract bool ProcessCharacter(int character);

	public abstract bool ProcessToken(SignedNumber token);

	public abstract void ResetState();

	public FilterBase()
	{
		this.context = null;
	}

	public FilterBase(Context2 context)
	{
		this.context = context;
	}

	/// <summary>
	/// Keeps the existing context when it equals the new one; when the current context is null it
	/// always assigns.
	/// </summary>
	public virtual void SetContext(Context2 context)
	{
		if (this.context != null && this.context.Equals(context))
		{
			return;
		}
		this.context = context;
	}

	public bool IsActive()
	{
		return this.active;
	}

	public bool AddFilter(Filter filter)
	{
		FilterBase.filters.Add(filter);
		return true;
	}

	/// <summary>
	/// Removes only the first matching entry, so a Filter added twice stays registered once.
	/// </summary>
	public bool RemoveFilter(Filter filter)
	{
		int index = FilterBase.filters.IndexOf(filter);
		if (index >= 0)
		{
			FilterBase.filters.RemoveAt(index);
			return true;
		}
		return false;
	}

	protected SignedNumber NotifyStart(SignedNumber token)
	{
		foreach (Filter filter in FilterBase.filters)
		{
			filter.__na4d864e85bdc723f8d2b9696(token);
		}
		return null;
	}

	protected SignedNumber NotifyData(SignedNumber token)
	{
		foreach (Filter filter in FilterBase.filters)
		{
			filter.__n7eaa98d21f9b0fa42b05f598(token);
		}
		return null;
	}

	protected SignedNumber NotifyEnd(SignedNumber token)
	{
		foreach (Filter filter in FilterBase.filters)
		{
			filter.__n648e5fc92d4a13a51310b539(token);
		}
		return null;
	}

	protected int NotifyStart(int character)
	{
		foreach (Filter filter in FilterBase.filters)
		{
			filter.__na4d864e85bdc723f8d2b9696(character);
		}
		return 0;
	}

	protected int NotifyData(int character)
	{
		foreach (Filter filter in FilterBase.filters)
		{
			filter.__n7eaa98d21f9b0fa42b05f598(character);
		}
		return 0;
	}

	protected int NotifyEnd(int character)
	{
		foreach (Filter filter in FilterBase.filters)
		{
			filter.__n648e5fc92d4a13a51310b539(character);
		}
		return 0;
	}

	protected bool NotifyStartAll()
	{
		foreach (Filter filter in FilterBase.filters)
		{
			filter.__na4d864e85bdc723f8d2b9696();
		}
		return true;
	}

	protected bool NotifyDataAll()
	{
		foreach (Filter filter in FilterBase.filters)
		{
			filter.__n7eaa98d21f9b0fa42b05f598();
		}
		return true;
	}

	public virtual int GetPriority()
	{
		return 5;
	}
}
