/*
 * Reports pending changes when seu is nonzero or when any of the first seq entries of sew is
 * non-null and nonzero.
 */
using CyraNia.Utilities;

internal class DirtyTracker : CellGrid
{
	public virtual bool HasPendingChanges()
	{
		if ((int)seu != 0)
		{
			return true;
		}
		if (sew != null)
		{
			for (int i = seq - 1; i >= 0; i--)
			{
				if (sew[i] != null && (int)sew[i] != 0)
				{
					return true;
				}
			}
		}
		return false;
	}
}
