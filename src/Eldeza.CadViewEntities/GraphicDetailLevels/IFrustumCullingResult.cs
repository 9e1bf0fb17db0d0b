/*
 * Holds a frustum-culling outcome, queried per instance identifier for whether the object is in
 * the viewport.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadViewEntities.GraphicDetailLevels
{
    public interface IFrustumCullingResult
    {
        bool IsObjectInViewport(InstanceId id);
    }
}
