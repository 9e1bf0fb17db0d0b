/*
 * Holds the cached view data entry and reads the show-projection flag and the camera rotation
 * matrix from it on each access. It also keeps one world-to-Z-plane projection instance. The
 * explicit ITransformationService members forward to the class's own Transform overloads.
 */
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewEntities;

public sealed partial class ProjectionTransformationService : ITransformationService
{
    private readonly IDataCacheEntry<ISpaceDwgViewData> _spaceDwgViewData;

    private bool ShowProjection => _spaceDwgViewData.GetShowProjection();

    private TransformationMatrixStruct GetCameraRotation() => _spaceDwgViewData.GetProjectionTransformationMatrix();

    private readonly WorldToZPlaneProjection _worldToZPlaneProjection = new WorldToZPlaneProjection();

    public ProjectionTransformationService(IDataCacheEntry<ISpaceDwgViewData> viewDataEntry)
    {
        Guard.ThrowIf.Argument.IsNull(viewDataEntry);

        _spaceDwgViewData = viewDataEntry;
    }

    Position3D ITransformationService.Transform(in Position3D position)
    {
        return Transform(in position);
    }

    Vector3 ITransformationService.Transform(in Vector3 vector)
    {
        return Transform(in vector);
    }
}
