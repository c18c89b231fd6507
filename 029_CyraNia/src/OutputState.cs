/*
 * Keeps per-filter state: characters passed to ProcessCharacter build up text, and integer fields
 * are exposed through plain get/set pairs. ProcessToken notifies about every token and forwards
 * some to a collaborator taken from the context. Its result depends only on the context's current
 * fos() value. The cache is taken from the context at construction and again in SetContext.
 * ResetState clears text and the integer fields but keeps name, label, cache and context.
 */
using System.Security.Cryptography.X509Certificates;

internal sealed class OutputState : FilterBase
{

	private int first;


	private int second;


	private int count;

	private int mode;

	private string text = "";
	private int left;
	private int top;
	private int height;

	private string label = "";
	private int right;

	private int depth;
	/// <summary>
	/// Unlike the other integers, index starts at -1, and ResetState restores -1.
	/// </summary>
	private int index = -1;
	private int limit;

	private int start;

	private int end;

	private int offset;
	private int step;
	private string name = "";

	/// <summary>
	/// Null when the parameterless constructor is used, since that constructor passes a null
	/// context to the base.
	/// </summary>
	private ResultCache cache;

	public OutputState() : base(null)
	{
	}

	public OutputState(Context2 owner, string initialName) : base(owner)
	{
		cache = owner.wjp();
		name = initialName;
	}

	public override void SetContext(Context2 newContext)
	{
		context = newContext;
		// Refreshed together with context so the cache belongs to the current context.
		cache = newContext.wjp();
	}



	public void SetName(string value)
	{
		name = value;
	}

	public void SetLabel(string value)
	{
		label = value;
	}

	public override bool CanLoad()
	{
		return false;
	}

	public override bool CanSave()
	{
		return true;
	}

	public override bool ProcessToken(SignedNumber token)
	{
		bool flag = true;
		NotifyData(token);
		// Only priorities 2, 3 and 4 are forwarded, although every token has already gone to
		// NotifyData.
		if (token.Priority == 2 || token.Priority == 4 || token.Priority == 3)
		{
			context.wjm().fqj.vkj(token);
		}
		// The token plays no part in the result: fos() values 0, 1 and 2 give true, and any other
		// value gives false.
		switch (context.fos())
		{
		case 0:
			flag = true;
			break;
		case 1:
			flag = true;
			break;
		case 2:
			flag = true;
			break;
		default:
			flag = false;
			break;
		}
		return flag;
	}

	public override bool FinishPage()
	{
		return true;
	}

	public override bool IsCacheable()
	{
		return true;
	}

	public override bool ProcessCharacter(int character)
	{
		// The cast keeps only the low 16 bits, so values above 0xFFFF wrap; each call builds a new
		// string.
		char c = (char)character;
		text += c;
		return true;
	}


	public void ResetName()
	{
	}

	public int SetMode(int value)
	{
		mode = value;
		return mode;
	}

	public int GetMode()
	{
		return mode;
	}

	public int SetCount(int value)
	{
		count = value;
		return count;
	}

	public int GetCount()
	{
		return count;
	}

	public int GetLeft()
	{
		return left;
	}


	public void SetLeft(int value)
	{
		left = value;
	}

	public int GetTop()
	{
		return top;
	}


	public void SetTop(int value)
	{
		top = value;
	}

	public int GetRight()
	{
		return right;
	}


	public void SetRight(int value)
	{
		right = value;
	}

	/// <summary>
	/// Reads top, so GetOffsetY and GetTop always agree, and SetOffsetY and SetTop overwrite each
	/// other.
	/// </summary>
	public int GetOffsetY()
	{
		return top;
	}


	public void SetOffsetY(int value)
	{
		top = value;
	}

	public int GetDepth()
	{
		return depth;
	}


	public void SetDepth(int value)
	{
		depth = value;
	}

	public int GetHeight()
	{
		return height;
	}


	public void SetHeight(int value)
	{
		height = value;
	}

	public int GetIndex()
	{
		return index;
	}


	public void SetIndex(int value)
	{
		index = value;
	}

	public int GetLimit()
	{
		return limit;
	}


	public void SetLimit(int value)
	{
		limit = value;
	}

	public int GetStart()
	{
		return start;
	}


	public void SetStart(int value)
	{
		start = value;
	}

	public int GetEnd()
	{
		return end;
	}


	public void SetEnd(int value)
	{
		end = value;
	}

	public int GetStep()
	{
		return step;
	}


	public void SetStep(int value)
	{
		step = value;
	}

	public int GetOffset()
	{
		return offset;
	}


	public void SetOffset(int value)
	{
		offset = value;
	}

	public int GetFirst()
	{
		return first;
	}


	public void SetFirst(int value)
	{
		first = value;
	}

	public int GetSecond()
	{
		return second;
	}


	public void SetSecond(int value)
	{
		second = value;
	}




	/// <summary>
	/// Restores the starting values of these fields, while name and label keep whatever was last
	/// set.
	/// </summary>
	public override void ResetState()
	{
		text = "";
		first = 0;
		second = 0;
		count = 0;
		mode = 0;
		left = 0;
		top = 0;
		height = 0;
		right = 0;
		depth = 0;
		index = -1;
		limit = 0;
		start = 0;
		end = 0;
		offset = 0;
		step = 0;
	}
}
