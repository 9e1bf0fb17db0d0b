using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate;

/// <summary>
/// Builds the drawing data a view's DWG view template places on the view's product instances.
/// </summary>
internal interface IConcurrentDrawingDataByDwgViewTemplateCacheUpdater
{
    /// <summary>
    /// Creates the view's cache entry if it has none, then updates it for every instance of the view.
    /// </summary>
    void UpdateForWholeViewWithForceCacheEntryCreation(ViewId viewWithDwgTemplateId, in DataForViewWithDwgTemplateUpdateProvider dataForUpdateProvider);

    /// <summary>
    /// Updates the view's cache entry, if it has one, for every instance of the view.
    /// </summary>
    void UpdateForWholeView(ViewId viewWithDwgTemplateId, in DataForViewWithDwgTemplateUpdateProvider dataForUpdateProvider);

    /// <summary>
    /// Updates the view's cache entry, if it has one, for the changed instances still in the view.
    /// </summary>
    void UpdateForChangedInstances(ViewId viewWithDwgTemplateId, in DataForViewWithDwgTemplateUpdateProvider dataForUpdateProvider,
        ConstantSet<ProductInstanceId> changedInstancesIds);
}
