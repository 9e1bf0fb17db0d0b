using System;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate;

/// <summary>
/// Builds the leaders a leader template places on a view.
/// </summary>
internal interface IConcurrentDrawingDataByLeaderTemplateCacheUpdater
{
    /// <summary>
    /// Updates the view's leaders, reusing the data of those that did not change.
    /// </summary>
    void UpdateForWholeViewWithExistingFamilyDataReusing(ViewId viewWithDwgTemplateId, DataForLeadersByLeaderTemplateUpdateProvider dataForUpdateProvider,
        bool ensureCacheEntryCreated);

    /// <summary>
    /// Builds again the view's leaders whose template references changed.
    /// </summary>
    void UpdateForChangedLeadersByTemplate(ViewId viewWithDwgTemplateId, DataForLeadersByLeaderTemplateUpdateProvider dataForUpdateProvider,
        Predicate<ITemplateLeaderReference> isLeaderByTemplateChanged);
}
