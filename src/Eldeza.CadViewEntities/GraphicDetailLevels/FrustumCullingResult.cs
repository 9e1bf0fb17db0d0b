/*
 * Answers viewport visibility by membership in the set of visible instance ids given at
 * construction; an id missing from the set counts as outside the viewport.
 */
using System.Collections.Generic;
using Eldeza.ModelsRepository.DataProvider;
using Guard;

namespace Eldeza.CadViewEntities.GraphicDetailLevels;

internal sealed class FrustumCullingResult : IFrustumCullingResult
{
    private readonly IReadOnlySet<InstanceId> _visibleObjects;

    public FrustumCullingResult(IReadOnlySet<InstanceId> visibleObjects)
    {
        ThrowIf.Argument.IsNull(visibleObjects);
        _visibleObjects = visibleObjects;
    }

    public bool IsObjectInViewport(InstanceId id)
    {
        return _visibleObjects.Contains(id);
    }
}
