using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Editor.Basic.Reactors.Rotating;

/// <summary>
/// Rotates a product instance in the repository in a transaction of its own.
/// </summary>
public interface IConcurrentRotateProductInstanceService
{
    /// <summary>
    /// Turns <paramref name="productInstanceId"/> by <paramref name="angle"/> about <paramref name="axis"/>
    /// through <paramref name="origin"/>.
    /// </summary>
    void Rotate(ProductInstanceId productInstanceId, Position3D origin, Angle angle, Vector3 axis);
}
