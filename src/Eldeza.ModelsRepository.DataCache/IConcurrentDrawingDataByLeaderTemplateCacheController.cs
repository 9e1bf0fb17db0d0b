/*
 * Receives change and forget notifications for views with leaders by template and for leader
 * template products, keyed by view and model identifiers.
 */
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache;

public interface IConcurrentDrawingDataByLeaderTemplateCacheController
{
    void OnViewWithLeadersByTemplateChanged(
        ViewId viewId,
        StateOfViewWithLeadersByTemplate stateOfViewWithLeadersByTemplate);

    void ForgetViewWithLeadersByTemplate(ViewId viewId);

    void OnLeaderTemplateProductChanged(ModelId leaderTemplateProductId);

    void ForgetLeaderTemplateProduct(ModelId leaderTemplateProductId);
}
