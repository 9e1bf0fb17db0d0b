/*
 * Looks up a filter of a requested type among product filter entries or among view filters. Both
 * overloads first reject a ReadOnlyList whose IsValid is false. They then pass the search to
 * TryGetFilterInner and return its result and out value unchanged.
 */
using System.Diagnostics.CodeAnalysis;

using Eldeza.ModelsRepository.BasicData;

using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.ModelsRepository.Filters.Implementation;

public static partial class FilterProvider
{
  public static bool TryGetFilter<T>(ReadOnlyList<IProductFilter> filterEntries, [MaybeNullWhen(false)] out T filter)
    where T : class, IProductFilter
  {
    Guard.ThrowIf.Argument.IsStructNotInitialized(filterEntries.IsValid, nameof(filterEntries));

    return TryGetFilterInner(filterEntries, out filter);
  }

  public static bool TryGetFilter<T>(ReadOnlyList<IViewDocumentFilter> viewFilters, [MaybeNullWhen(false)] out T filter)
    where T : class, IViewDocumentFilter
  {
    Guard.ThrowIf.Argument.IsStructNotInitialized(viewFilters.IsValid, nameof(viewFilters));

    return TryGetFilterInner(viewFilters, out filter);
  }
}
