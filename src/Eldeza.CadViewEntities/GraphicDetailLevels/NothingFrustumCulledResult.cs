/*
 * Stateless singleton culling result that reports every instance as inside the viewport, so
 * nothing is culled.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadViewEntities.GraphicDetailLevels;

internal sealed class NothingFrustumCulledResult : IFrustumCullingResult
{
    private NothingFrustumCulledResult()
    {
    }

    public bool IsObjectInViewport(InstanceId id)
    {
        return true;
    }

    public static IFrustumCullingResult Instance { get; } = new NothingFrustumCulledResult();
}
