/*
 * Non-generic dictionary that also exposes the object it wraps.
 */
using System.Collections;

namespace DictionaryWrapping
{
	internal interface IWrappedDictionary : IDictionary, ICollection, IEnumerable
	{
		object UnderlyingDictionary
		{
			get;
		}
	}
}
