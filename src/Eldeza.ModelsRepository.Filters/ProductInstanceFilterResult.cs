using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.Filters;

/// <summary>
/// The filtering of a product instance: its decision and the family filters that left it undecided, which its
/// children run again.
/// </summary>
/// <param name="FilterResult">The decision.</param>
/// <param name="NotSetFilters">The family filters still undecided.</param>
public sealed record ProductInstanceFilterResult(FilteringByFamilyResult FilterResult, ConstantList<IFamilyFilter> NotSetFilters);
