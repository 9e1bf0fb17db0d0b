/*
 * Decides which views must be projected when a plotted view is output: the plotted view is checked
 * first, then each source view reachable from it through clip references. A view is kept only if
 * it has cached view data with ShowProjection set. The result is ordered with the plotted view
 * first, then the source views in the order the traversal set enumerates them. No view appears
 * more than once.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataCache.ViewReferences;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadViewDocuments.Projection;

/// <summary>
/// Определяет просмотры, которые нужно спроецировать при выводе печатного представления.
/// Сначала учитывается сам выводимый вид, затем исходные виды, достижимые из него по ссылкам на вырезы.
/// </summary>
[InstancePerMatchingLifetimeScope (typeof (IProjectLifetimeTag))]
internal sealed class ConcurrentPlotProjectionViewsResolver : IConcurrentPlotProjectionViewsResolver {
    private readonly IConcurrentDataCache<ISpaceDwgViewData> _dwgViewDataCache;
    private readonly IConcurrentDataCache<IViewClipReferenceStructureData> _clipReferenceStructureCache;

    /// <summary>
    /// Создаёт анализатор проекционных видов для печатных видов.
    /// </summary>
    /// <param name="dwgViewDataCache">Кэшированные данные видов.</param>
    /// <param name="clipReferenceStructureCache">Структура ссылок на вырезы для вторичных исходных видов.</param>
    public ConcurrentPlotProjectionViewsResolver(
        IConcurrentDataCache<ISpaceDwgViewData> dwgViewDataCache,
        IConcurrentDataCache<IViewClipReferenceStructureData> clipReferenceStructureCache) {
        Guard.ThrowIf.Argument.IsNull (dwgViewDataCache);
        Guard.ThrowIf.Argument.IsNull (clipReferenceStructureCache);
        _dwgViewDataCache = dwgViewDataCache;
        _clipReferenceStructureCache = clipReferenceStructureCache;
    }

    public ConstantList<ViewId> ResolveViewsNeedingProjection (ViewId plottedViewId) {
        // Shared across both steps so that a view reachable from itself, or listed twice, is
        // checked and added only once.
        var visitedViewIds = new HashSet<ViewId>();
        var views = ConstantList.CreateBuilder<ViewId> (0);
        AddIfProjectionView (plottedViewId, visitedViewIds, views);
        // The traversal starts from a one-element set holding only the plotted view. Whether the
        // plotted view itself comes back in the result set, it is already marked visited and is
        // skipped.
        ConstantSet<ViewId> secondarySourceViews = ClipReferenceTraversal.CollectSourceViewsReachableFrom (
            new HashSet<ViewId> { plottedViewId }, _clipReferenceStructureCache);
        foreach (ViewId sourceViewId in secondarySourceViews)
            AddIfProjectionView (sourceViewId, visitedViewIds, views);
        return views.MoveToConstant ();
    }

    private void AddIfProjectionView (
        ViewId viewId,
        HashSet<ViewId> visitedViewIds,
        ConstantList<ViewId>.Builder views) {
        // HashSet.Add returns false for a view already seen, so each view is checked at most once.
        // A view that fails the check is still marked visited.
        if (visitedViewIds.Add (viewId) && IsProjectionView (viewId))
            views.Add (viewId);
    }

    /// <summary>
    /// A view with no cached data counts as not needing projection. It is not treated as an error.
    /// </summary>
    private bool IsProjectionView (ViewId viewId) =>
        _dwgViewDataCache.TryGetCachedData (viewId.AsUntyped (), out ISpaceDwgViewData viewData) && viewData.ShowProjection;
}
