/*
 * Try-pattern delegate that maps an instance identifier to a CAD object identifier.
 */
using Prisarix.CadInterop.Objects.Primitives;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadViewEntities.SceneUpdating
{
    public delegate bool TryConvertId(
        InstanceId instanceId,
        out ObjectId objectId);
}
