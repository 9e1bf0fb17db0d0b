/*
 * Returns a built scene with counts of collected and clipped meshes.
 */
using Prisarix.Common.ValueObjects.Geometry.Projection;

namespace Eldeza.CadViewDocuments.Projection;

public readonly record struct ViewportSceneBuildResult(
    Scene Scene,
    int CollectedMeshCount,
    int ClippedMeshCount);
