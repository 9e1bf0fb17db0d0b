/*
 * Groups an instance id, its transformed meshes and a precision range.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.MeshDecimation;

namespace Eldeza.CadViewDocuments.Projection;

public sealed record ShellEntitiesInfo(
    InstanceId Id,
    List<Eldeza.Projection.TransformedMesh> Meshes,
    PrecisionRange Precision);
