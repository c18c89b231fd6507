using System;
using System.Collections;

/// <summary>
/// A fixed-size table of slots in which an element may occupy a range of consecutive slots.
/// </summary>
internal sealed class SlotAllocator : LayoutNode
{
	//--------------------------------------------
	//------------ Instance variables ------------
	//--------------------------------------------
	/// <summary>
	/// The number of slots in this table.
	/// </summary>
	protected int SlotCount;
	/// <summary>
	/// The accumulated span of the elements put into this table.
	/// </summary>
	protected int SpanOverhead;
	/// <summary>
	/// This variable is true if a slot is reserved or holds an object.
	/// </summary>
	protected bool [] SlotInUse;
	/// <summary>
	/// This array holds the objects placed at the slots.
	/// </summary>
	protected object [] SlotOwners;
	/// <summary>
	/// The tag.
	/// </summary>
	protected int tag;

	/// <summary>
	/// Constructor for SlotAllocator.
	/// </summary>
	/// <param name="sz">The initial size of the array.</param>
	internal SlotAllocator(int sz)
	{
		SlotCount = sz;
		// All slots start free and empty.
		SlotInUse = new Boolean[sz];
		SlotOwners = new Object[sz];
		SpanOverhead = 0;
	}

	/// <summary>
	/// The kind of an empty value.
	/// </summary>
	public static int KindNone = 0;
	/// <summary>
	/// The kind of an element.
	/// </summary>
	public static int KindBlock = 1;
	/// <summary>
	/// The kind of a slot setter.
	/// </summary>
	public static int KindLink = 2;

	/// <summary>
	/// Lets the visitor visit this table.
	/// </summary>
	/// <param name="visitor">The visitor.</param>
	/// <returns>The visitor's result, or false if encoding failed.</returns>
	public bool TryVisit(INodeVisitor visitor)
	{
		// Only an EncodingException becomes false; any other exception reaches the caller.
		try
		{
			return visitor.__n29c4c860c7e9a99097279dd6(this);
		}
		catch (EncodingException)
		{
			return false;
		}
	}

	/// <summary>
	/// Returns the code of this node.
	/// </summary>
	/// <returns>The node code.</returns>
	public int getNodeCode()
	{
		return 21;
	}

	/// <summary>
	/// Creates a new, empty list.
	/// </summary>
	/// <returns>A new list.</returns>
	public ArrayList infladate()
	{
		return new ArrayList();
	}

	/// <summary>
	/// This method will always return true.
	/// </summary>
	/// <returns> true </returns>
	public Boolean IsReady()
	{
		return true;
	}

	/// <summary>
	/// Implemented for Compliance.
	/// </summary>
	/// <returns>Returns false.</returns>
	public Boolean IsLocked()
	{
		return false;
	}

	/// <summary>
	/// This method will remove a slot, shrinking the elements that span across it; this is a slow method.
	/// </summary>
	/// <param name="index">The index to remove.</param>
	internal void RemoveAt(int index)
	{
		if ((index < SlotCount) && (index >= 0))
		{
			SlotCount--;
			Boolean [] tempCheck = new Boolean[SlotCount];
			Object [] tempInflated = new Object[SlotCount];
			for (int i = 0; i < index; i++)
			{
				tempCheck[i] = SlotInUse[i];
				tempInflated[i] = SlotOwners[i];
				if (tempInflated[i] is ElementBase)
				{
					// An element whose span reaches past the removed slot loses one slot, so its
					// end stays put. For example, an element at 2 with span 3 covers 2..4, and
					// removing 3 leaves it at 2 with span 2.
					if (i + ((ElementBase) tempInflated[i]).pbl() > index)
					{
						((ElementBase) SlotOwners[i]).pbk(((ElementBase) SlotOwners[i]).pbl() - 1);
					}
				} 
			}
			// Entries after the removed slot move down by one.
			for (int i = index; i < SlotCount; i++)
			{
				tempCheck[i] = SlotInUse[i + 1];
				tempInflated[i] = SlotOwners[i + 1];
			}
			// An element that starts at the removed slot and spans more than one slot is kept at
			// that index with its span cut by one, taking the slot the shift filled.
			if ((SlotOwners[index] is ElementBase) && (((ElementBase) SlotOwners[index]).pbl() > 1))
			{
				tempInflated[index] = SlotOwners[index];
				((ElementBase) tempInflated[index]).pbk(((ElementBase) tempInflated[index]).pbl() - 1);
			}
			SlotInUse = tempCheck;
			SlotOwners = tempInflated;
		}
		else
		{
			throw new Exception("The index your attempting to remove with is not in this list." + index);
		}
	}
	
	/// <summary>
	/// Puts an object at the index given by the accumulated span.
	/// </summary>
	/// <param name="obj">The object to set.</param>
	/// <returns>The index that obj got put at.</returns>
	internal int Add(object obj)
	{
		// The index is the sum of the spans of earlier successful inserts, not the next free
		// slot.
		return InsertAt(obj,SpanOverhead);
	}

	/// <summary>
	/// Use this method with this structure to set objects.
	/// </summary>
	/// <param name="obj">The object to set.</param>
	/// <param name="index">The index to set to.</param>
	/// <returns>The index that obj got put at or -1 for failure.</returns>
	internal int InsertAt(object obj, int index)
	{
		if (obj == null)
		{
			throw new Exception("You should not be attempting to put a null value in.");
		}
		// An index equal to SlotCount gets past this check, but ReserveRange throws for it with
		// any span of one or more.
		if ((index < 0) || (index > SlotCount))
		{
			throw new Exception("The argument your trying to put to is out of scope.");
		}

		// Null was rejected above, so only objects that are neither elements nor slot setters are
		// refused here.
		if (type(obj) != SlotAllocator.KindBlock && type(obj) != SlotAllocator.KindLink)
		{
			throw new System.ArgumentException("Object must be a MapArrayList or a SingleValue: ");
		}

		int size = 1;
		if (obj is ElementBase)
		{
			size = ((ElementBase) obj).pbl();
		}

		// Only the start slot stores the object; the other slots it covers are marked in use but
		// hold null.
		if (ReserveRange(index, size))
		{
			SlotOwners[index] = obj;
			// A span of 3 adds 3 here, which moves the index Add uses next.
			SpanOverhead += size;
			return index;
		}
		else
		{
			return -1;
		}
	}

	/// <summary>
	/// Places an object at a free index.
	/// </summary>
	/// <param name="obj">The object to set.</param>
	/// <param name="index">The index to set to.</param>
	internal void PlaceAt(object obj, int index)
	{
		if(SlotInUse[index]) 
		{
			throw new ArgumentException("This index is already in use.");
		}
		SlotOwners[index] = obj;
		// A null object leaves the slot free.
		if (obj != null)
		{
			SlotInUse[index] = true;
		}
	}
	
	/// <summary>
	/// This method is an helper function that uses one index.
	/// </summary>
	/// <param name="index">The index to work with.</param>
	/// <returns>Returns true if the index could be reserved.</returns>
	internal Boolean TryReserve(int index)
	{
		return ReserveRange(index,1);
	}
	
	/// <summary>
	/// This methods reserves a range of slots if none of them is in use.
	/// </summary>
	/// <param name="index">The index in question.</param>
	/// <param name="range">The range it will occupy.</param>
	/// <returns>True if the range was free and is now reserved.</returns>
	internal Boolean ReserveRange(int index, int range)
	{
		// Out-of-range requests throw rather than return false, so false only means a collision.
		if ((index < 0) || (index + range > SlotCount))
		{
			throw new Exception("Your index is out of range for this list.");
		}
		for (int i = index; i < index + range; i++)
		{
			// A slot already in use ends the attempt, and the slots before it back down to index are
			// cleared before reporting failure.
			if (SlotInUse[i])
			{
				for (int j = i - 1; j >= index; j--)
				{
					SlotInUse[j] = false;
				}
				return false;
			}
			SlotInUse[i] = true;
		}
		return true;
	}

	/// <summary>
	/// This method tells whether the slot at index is in use.
	/// </summary>
	/// <param name="index">The index to check.</param>
	/// <returns>True if the slot is in use.</returns>
	internal Boolean IsOccupied(int index)
	{
		return SlotInUse[index];
	}

	/// <summary>
	/// This method returns the kind of an object, or -1 for any other object.
	/// </summary>
	/// <param name="obj">The object to check.</param>
	/// <returns>An int corresponding to whether the object is empty, an element or a slot setter.</returns>
	private int type(Object obj)
	{
		if (obj == null)
		{
			return KindNone;
		}
		if (obj is ElementBase)
		{
			return KindBlock;
		}
		else if (obj is SlotSetter)
		{
			return KindLink;
		}
		else
		{
			return -1;
		}
	}

	/// <summary>
	/// Fetches the object at index.
	/// </summary>
	/// <param name="index">The index to acquire from.</param>
	/// <returns>The object at index.</returns>
	public Object Get(int index)
	{
		if (index < 0 || index >= SlotCount)
		{
			throw new Exception("You cannot access " + index + " in this list with size " + SlotCount);
		}
		return SlotOwners[index];
	}

	/// <summary>
	/// This method returns whether or not all the slots hold no object.
	/// </summary>
	/// <returns> True if no slot holds an object.</returns>
	public Boolean IsEmpty()
	{
		// Only stored objects count, so slots that are merely reserved or covered by a span still
		// leave the table empty.
		for (int i = 0; i < SlotCount; i++)
		{
			if (SlotOwners[i] != null)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// This method returns the size.
	/// </summary>
	/// <returns>The size of the list.</returns>
	public int Capacity()
	{
		return SlotCount;
	}

	/// <summary>
	/// This method returns the tag.
	/// </summary>
	/// <returns>The tag.</returns>
	public int GetTag()
	{
		return tag;
	}

	/// <summary>
	/// This method allows the setting of the tag.
	/// </summary>
	/// <param name="newLevel">The new tag.</param>
	public void SetTag(int newLevel)
	{
		tag = newLevel;
	}

	/// <summary>
	/// Returns the string representation of this object.
	/// </summary>
	/// <returns> The String representation of this object. </returns>
	public override System.String ToString()
	{
		return base.ToString();
	}
}
