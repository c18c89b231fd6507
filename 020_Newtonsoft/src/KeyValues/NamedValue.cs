/*
 * Pairs a MatchSetting name with its MatchValue; both are settable.
 */
using eg;
using em;
namespace KeyValues
{
	internal class NamedValue
	{
		public MatchSetting Name { get; set; }

		public MatchValue Value { get; set; }
	}
}
