using Eldeza.Mesh;

namespace Eldeza.MeshDecimation;

/// <summary>
/// Represents a combination precision range and mesh
/// that is suitable for this range.
/// </summary>
/// <param name="Mesh">A mesh.</param>
/// <param name="PrecisionRange">A precision range.</param>
public sealed record DetailLevel(Mesh.Mesh Mesh, PrecisionRange PrecisionRange);
