using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate;

/// <summary>
/// Builds the leaders that leader templates place on a view's product instances.
/// </summary>
internal interface IConcurrentDrawingDataByLeaderTemplateCacheUpdater
{
    /// <summary>
    /// Updates the view's cache entry for every leader of the view, keeping the leaders already built; with
    /// <paramref name="ensureCacheEntryCreated"/> it creates the view's entry first if it has none.
    /// </summary>
    void UpdateForWholeViewWithExistingFamilyDataReusing(ViewId viewWithDwgTemplateId,
        DataForLeadersByLeaderTemplateUpdateProvider dataForUpdateProvider, bool ensureCacheEntryCreated = false);

    /// <summary>
    /// Updates the view's cache entry, if it has one, building again the leaders whose references the predicate names.
    /// </summary>
    void UpdateForChangedLeadersByTemplate(ViewId viewWithDwgTemplateId,
        DataForLeadersByLeaderTemplateUpdateProvider dataForUpdateProvider,
        Predicate<ITemplateLeaderReference> isLeaderByTemplateChanged);
}
