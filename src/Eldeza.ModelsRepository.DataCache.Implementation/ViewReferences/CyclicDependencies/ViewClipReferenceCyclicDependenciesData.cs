/*
 * Immutable per-view cycle record holding the view's name, the ids of its direct sources that
 * close a cycle back to it, and those sources' display names. Null names and default sets are
 * rejected, but empty sets pass. Names form a separate set, so they are not paired with ids by
 * position, and equal names collapse into one.
 */
using Eldeza.ModelsRepository.DataCache.ViewReferences.CyclicDependencies;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.CyclicDependencies;

internal sealed class ViewClipReferenceCyclicDependenciesData :
    IViewClipReferenceCyclicDependenciesData
{
    public ViewClipReferenceCyclicDependenciesData(string targetViewName,
        ConstantSet<ViewId> cyclicSourceViewIds, ConstantSet<string> cyclicSourceViewNames)
    {
        Guard.ThrowIf.Argument.IsNull(targetViewName);
        Guard.ThrowIf.Argument.IsStructNotInitialized(cyclicSourceViewIds.IsValid);
        Guard.ThrowIf.Argument.IsStructNotInitialized(cyclicSourceViewNames.IsValid);

        TargetViewName = targetViewName;
        CyclicSourceViewIds = cyclicSourceViewIds;
        CyclicSourceViewNames = cyclicSourceViewNames;
    }

    public string TargetViewName { get; }

    public ConstantSet<ViewId> CyclicSourceViewIds { get; }

    public ConstantSet<string> CyclicSourceViewNames { get; }
}
