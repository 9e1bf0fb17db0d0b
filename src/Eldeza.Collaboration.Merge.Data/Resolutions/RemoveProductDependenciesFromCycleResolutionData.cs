using ProductCyclicDependency = Eldeza.Collaboration.Merge.Data.Conflicts.ProductCyclicDependency;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.Collaboration.Merge.Data.Resolutions;

/// <summary>
/// Vyřešení cyklické závislosti odebráním závislostí mezi produkty.
/// </summary>
/// <param name="EdgesToRemove">Závislosti k odebrání.</param>
public sealed record RemoveProductDependenciesFromCycleResolutionData(
    ConstantSet<ProductCyclicDependency.ProductDependency> EdgesToRemove)
    : IMergeConflictResolutionData;
