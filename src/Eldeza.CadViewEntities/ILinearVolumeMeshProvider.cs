/*
 * Returns a mesh paired with its model-space bounding box for a linear volume identifier.
 */
using Eldeza.Mesh;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewEntities;

public interface ILinearVolumeMeshProvider
{
	(Eldeza.Mesh.Mesh Mesh, BoundingBox3D ModelSpaceBoundingBox) GetMesh(
		in LinearVolumeMeshIdentifier identifier);
}
