/*
 * Scans the entries in order and returns the first whose runtime type is T with true, or null and
 * false when none is, including for an empty list.
 */
using System.Diagnostics.CodeAnalysis;

using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.ModelsRepository.Filters.Implementation;

public static partial class FilterProvider
{
  /// <summary>
  /// The first entry of type <typeparamref name="T"/>.
  /// </summary>
  private static bool TryGetFilterInner<TEntry, T>(ReadOnlyList<TEntry> entries, [MaybeNullWhen(false)] out T filter)
    where T : class, TEntry
  {
    foreach (TEntry entry in entries)
    {
      if (entry is T found)
      {
        filter = found;
        return true;
      }
    }

    filter = null;
    return false;
  }
}
