using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.ModelsRepository.DataCache.ViewReferences.CyclicDependencies;

/// <summary>
/// A target view and the source views whose clip references run back to it in a cycle.
/// </summary>
public interface IViewClipReferenceCyclicDependenciesData
{
    string TargetViewName { get; }

    ConstantSet<ViewId> CyclicSourceViewIds { get; }

    ConstantSet<string> CyclicSourceViewNames { get; }
}
