using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace CyraNia.SL.Utilities
{
	/// <summary>
	/// Use to create a WeakReference that will track the liveliness of elements that dispose to see if there's a leak
	/// Ultimately meant to be an example on how to use and just a starting point. In it's present form will help with:
	/// * Detecting what is going on memory wise and single stepping all the way from there.
	/// * Finding dangling references quickly 
	///
	/// To use:
	/// * Call MemoryProfiler.AddReference at the place where you want to see if an item lives to long
	/// * Call MemoryProfiler.SignalDisposed inside your Dispose method.
	/// * Call MemoryProfiler.Check to see if there's any things alive unexpectedly.
	/// * Then singlestep from there to find out what isn't disposing
	/// </summary>
	public class MemoryProfiler
	{
		#region Nested type: TrackedReference

		private sealed class TrackedReference
		{
			public bool IsDisposed;
			public string StackTrace;
			public WeakReference Reference;
			public int Index;

			public TrackedReference(WeakReference value, int index, string stackTrace)
			{
				Reference = value;
				Index = index;
				StackTrace = stackTrace;
				IsDisposed = false;
			}

			public override string ToString()
			{
				return Index + " " + Reference.Target + " " + IsDisposed;
			}
		}
		#endregion

		private static readonly object myLock = new object();
		private static readonly List<TrackedReference> RefList = new List<TrackedReference>();

		private static int jumpHere = 0;

		[Conditional("DEBUG")]
		public static void AddReference(object obj)
		{
			lock (myLock)
			{
				// An object already tracked is ignored, so one object never has more than one
				// entry.
				if (RefList.Any(r => r.Reference.Target == obj))
					return;

				// Index records which Check cycle the reference was added in, so survivors can be
				// told apart by generation.
				RefList.Add(new TrackedReference(new WeakReference(obj), jumpHere, new StackTrace().ToString()));
			}
		}

		[Conditional("DEBUG")]
		public static void Check()
		{
			lock (myLock)
			{
				// Passing true forces a full collection first, so only objects still reachable
				// stay alive.
				GC.GetTotalMemory(true); // force proper GC

				int idx;

				for (idx = 0; idx < RefList.Count; idx++)
				{
					if (!RefList[idx].Reference.IsAlive)
					{
						// The index is decremented after removal so the element shifted into this
						// slot is not skipped.
						RefList.RemoveAt(idx--);
					}
				}
			}
			jumpHere++;
			// Runs outside the lock. Inspect RefList here; the entries left are objects still
			// alive.
			Debugger.Break(); // singlestep from here
		}

		[Conditional("DEBUG")]
		public static void SignalDisposed(object obj)
		{
			lock (myLock)
			{
				var stops = RefList.Where(r => r.Reference.Target == obj);
				// The flag is set only when exactly one entry matches. Untracked objects are
				// ignored.
				if (stops.Any() && stops.Count() == 1)
				{
					stops.First().IsDisposed = true;
				}
			}
		}
	}
}
