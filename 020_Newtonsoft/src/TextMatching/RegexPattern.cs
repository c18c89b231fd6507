/*
 * A MatchValue whose Type always reports RegexKind.Regex, holding its pattern and options as
 * MatchSetting properties.
 */
using System;
using System.Runtime.Serialization.Json;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using eg;
using em;
using eq;
namespace TextMatching
{
	internal class RegexPattern : MatchValue
	{
		public RegexPattern(string initPattern, string initOptions)
		{
		}

		/// <summary>
		/// Fixed kind, independent of the stored pattern.
		/// </summary>
		public override RegexKind Type
		{
			get
			{
				return RegexKind.Regex;
			}
		}

		public MatchSetting Pattern { get; set; }

		public MatchSetting Options { get; set; }
	}
}
