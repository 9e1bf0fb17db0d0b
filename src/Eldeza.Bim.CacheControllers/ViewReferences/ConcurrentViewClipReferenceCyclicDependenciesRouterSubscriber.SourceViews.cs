using Eldeza.ModelsRepository.BasicData.ViewReferences;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.Bim.CacheControllers.ViewReferences;

internal sealed partial class ConcurrentViewClipReferenceCyclicDependenciesRouterSubscriber
{
    /// <summary>
    /// The source views a view's clip references show, each once; a clip without a source view shows none.
    /// </summary>
    private static ConstantSet<ViewId> CollectSourceViewIds(ReadOnlyList<IViewClipReference> viewClipReferences)
    {
        var sourceViewIds = ConstantSet.CreateBuilder<ViewId>();
        foreach (var clipReference in viewClipReferences)
        {
            if (!clipReference.SourceViewId.IsEmpty)
            {
                sourceViewIds.Add(clipReference.SourceViewId);
            }
        }

        return sourceViewIds.MoveToConstant();
    }
}
