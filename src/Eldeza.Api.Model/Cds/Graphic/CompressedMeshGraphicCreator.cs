/*
 * Compresses vertex positions and face indices through MeshCompressor and wraps the result in a
 * HashedMeshGraphic for use as graphic geometry.
 */
using Eldeza.MeshCompression;

using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Api.Model.Cds.Graphic;

public static class CompressedMeshGraphicCreator
{
	public static HashedMeshGraphic CreateHashedMeshGraphic(
		ReadOnlyList<Position3D> vertices,
		ReadOnlyList<int> faces)
	{
		return new HashedMeshGraphic(MeshCompressor.ToCompressedMesh(vertices, faces));
	}
}
