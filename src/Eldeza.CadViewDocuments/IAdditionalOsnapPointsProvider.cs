/*
 * Declares a source of extra Osnap points for a product instance, computed from an OsnapMode, a
 * pick point and a direction.
 */
using Eldeza.ModelsRepository.DataCache;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments;

public interface IAdditionalOsnapPointsProvider {
  IReadOnlyList<Position3D> GetOsnapPoints(
    OsnapMode osnapMode,
    Position3D pickPoint,
    Vector3 direction,
    IProductInstanceData productInstance);
}
