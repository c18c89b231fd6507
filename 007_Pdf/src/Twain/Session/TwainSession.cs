/*
 * Internal session class whose only member is a public parameterless constructor.
 */
using System.Runtime.CompilerServices;
using CyraNia.Shared.ImgScan.Twain;

namespace Twain.Session;

internal class TwainSession
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public TwainSession()
	{
	}
}
