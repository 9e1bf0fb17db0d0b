/*
 * Bundles the product and family violation cache entries of one recomputation into the single
 * project-level value the controller pushes, exposing both lists as its inner entries.
 */
using System.Collections.Generic;
using System.Linq;
using Eldeza.ModelsRepository.DataCache.ModelIdViolations;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation.ModelIdViolations;

internal sealed class ProjectUniqueIdViolationsData : IProjectUniqueIdViolationsData
{
    /// <summary>
    /// Both lists are kept as given, not copied; the controller builds new lists on each run.
    /// </summary>
    public ProjectUniqueIdViolationsData(IReadOnlyList<IDataCacheEntry<IProductUniqueIdViolationData>> productUniqueIdViolations, IReadOnlyList<IDataCacheEntry<IFamilyUniqueIdViolationData>> familyUniqueViolations)
    {
        ThrowIf.Argument.IsNull(familyUniqueViolations);
        ThrowIf.Argument.IsNull(productUniqueIdViolations);
            
        ProductUniqueIdViolations = productUniqueIdViolations;
        FamilyUniqueIdViolations = familyUniqueViolations;
    }

    public IReadOnlyList<IDataCacheEntry<IProductUniqueIdViolationData>> ProductUniqueIdViolations { get; }
    public IReadOnlyList<IDataCacheEntry<IFamilyUniqueIdViolationData>> FamilyUniqueIdViolations { get; }

    /// <summary>
    /// Products come first, then families, so two product violations and one family violation give
    /// three inner entries in that order. Cast widens the product entries so Concat can join the
    /// family ones.
    /// </summary>
    public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries => ProductUniqueIdViolations.Cast<IDataCacheEntry<object>>().Concat(FamilyUniqueIdViolations);
}
