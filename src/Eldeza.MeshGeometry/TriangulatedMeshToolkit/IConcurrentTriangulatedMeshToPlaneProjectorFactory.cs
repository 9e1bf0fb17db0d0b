/*
 * Produces projectors through a parameterless Create; the call-logging factory decorates this
 * contract.
 */
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.MeshGeometry.TriangulatedMeshToolkit;

public interface IConcurrentTriangulatedMeshToPlaneProjectorFactory
{
    ITriangulatedMeshToPlaneProjector Create();
}
