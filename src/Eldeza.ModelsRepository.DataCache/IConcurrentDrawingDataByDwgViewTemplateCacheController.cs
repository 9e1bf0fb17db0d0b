/*
 * Notifies a cache controller of changes to views with a current DWG template, to DWG template
 * products and to leader template products, with paired Forget calls to drop views and DWG
 * template products.
 */
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache;

public interface IConcurrentDrawingDataByDwgViewTemplateCacheController
{
    void OnViewWithCurrentDwgTemplateChanged(
        ViewId viewWithCurrentDwgTemplateId,
        ViewWithCurrentDwgTemplateState viewWithCurrentDwgTemplateState);

    void ForgetViewWithCurrentDwgTemplate(ViewId viewWithCurrentDwgTemplateId);

    void OnDwgTemplateProductChanged(ProductId dwgTemplateProductId, DwgTemplateProductState dwgTemplateProductState);

    void ForgetDwgTemplateProduct(ProductId dwgTemplateProductId);

    void OnLeaderTemplateProductChanged(ModelId leaderTemplateProductId);
}
