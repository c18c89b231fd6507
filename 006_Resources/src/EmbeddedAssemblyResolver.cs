/*
 * Hooks the app domain's ResourceResolve event so that a resource request made by this assembly is
 * answered by loading another assembly chosen from a fixed name table. The table is built once, on
 * the first request, behind a double-checked lock. Each entry caches its loaded assembly, so
 * Assembly.Load runs at most once per entry, and names that share an entry share that cache.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

internal static class EmbeddedAssemblyResolver {

  private static readonly Assembly thisAssembly = typeof(EmbeddedAssemblyResolver).Assembly;
  /// <summary>
  /// Volatile so that another thread passing the unlocked null check sees the fully built
  /// dictionary.
  /// </summary>
  private static volatile Dictionary<string, AssemblyEntry> entries;
  internal static void RegisterResolver() {
    AppDomain.CurrentDomain.ResourceResolve += ResolveAttach;
  }

  private static Assembly ResolveAttach(object sender, ResolveEventArgs args) {
    // Requests from any other assembly get null, which leaves them to other handlers or to the
    // normal failure.
    if (args.RequestingAssembly != thisAssembly) return null;

    EnsureDataStructure();
    AssemblyEntry entry;
    if (!entries.TryGetValue(args.Name, out entry)) return null;
    return entry.LoadAssembly();
  }

  private static void EnsureDataStructure() {
    if (entries != null) return;
    lock (thisAssembly) {
      if (entries != null) return;
      // Entries are separated by ':' and each has the form "name,name|assembly", so
      // "GetTransform|CyraNia.CS.Internal.Transforms" maps the single key GetTransform to that
      // assembly.
      const string data = "GetPolygon,GetPolygon2|CyraNia.Core.Common.Primitives:GetThumbnail,GetThumbnail2|CyraNia.CS.Internal:GetTransform|CyraNia.CS.Internal.Transforms";

      var items = data.Split(':');
      int i = items.Length;
      var arr = new Dictionary<string, AssemblyEntry>(11, StringComparer.Ordinal);
      for (int item = 0; item != i; item++) {
        var key = items[item];
        var split = key.Split('|');
        // The segment after the last '|' is the assembly name, and every name in split[0] gets
        // this same entry; a repeated name makes Add throw.
        var val = new AssemblyEntry(split[split.Length - 1]);
        var names = split[0].Split(',');
        for (int inner = 0, j = names.Length; inner != j; inner++) {
          var innerkey = names[inner];
          arr.Add(innerkey, val);
        }
      }
      entries = arr;
    }
  }



  private sealed class AssemblyEntry {
    private readonly string assemblyName;
    private volatile Assembly assembly;
    internal AssemblyEntry(string assemblyName) {
      this.assemblyName = assemblyName;
    }
    internal Assembly LoadAssembly() {
      if (assembly == null) {
        lock (this) {
          if (assembly == null)
            assembly = Assembly.Load(assemblyName);
        }
      }
      return assembly;
    }
  }
}
