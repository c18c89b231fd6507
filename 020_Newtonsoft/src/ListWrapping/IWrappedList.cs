/*
 * Non-generic list that also exposes the collection it wraps.
 */
using System.Collections;
using System.Collections.Generic;

namespace ListWrapping
{
	internal interface IWrappedList : IList, ICollection, IEnumerable
	{
		object UnderlyingCollection
		{
			get;
		}
	}
}
