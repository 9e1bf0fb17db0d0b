/*
 * Converts a CAD part, identified by Guid, into meshes through the entity controller's parts
 * manipulator. Each vertex is rescaled by the reciprocal of the DWG scale, and the result is
 * cached per part id. Only successful conversions are cached, so a part that fails is converted
 * again on the next request. Face index lists are passed through unchanged.
 */
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Eldeza.CadGeometryConverters;
using Eldeza.CadViewEntities;
using Gi=Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadExportToDwg.Commands.WorldDraw;

using Mesh = Eldeza.Mesh.Mesh;

internal sealed class ParametricMeshProvider
{
	private readonly PositiveScalar _dwgScale;
	private readonly Dictionary<Guid, ConstantList<Mesh>> _cache = new();

	public ParametricMeshProvider(PositiveScalar dwgScale)
	{
		_dwgScale = dwgScale;
	}

	public bool TryGetMeshes(
		EntityController entityController,
		Guid partId,
		out ConstantList<Mesh> meshes)
	{
		if (_cache.TryGetValue(partId, out meshes))
			return true;

		// A failed conversion is not cached, so a later call for the same part tries the
		// conversion again.
		if (!entityController.PartsManipulator.TryConvertToMeshes(partId, out var rawMeshes))
		{
			meshes = default;
			return false;
		}

		meshes = ConvertToScaledMeshes(rawMeshes.ToReadOnly());

		_cache.Add(partId, meshes);

		return true;
	}

	private ConstantList<Mesh> ConvertToScaledMeshes(ReadOnlyList<Gi.Mesh> rawMeshes)
	{
		// Example: a DWG scale of 1000 gives a factor of 0.001, which is passed to ToPoint for
		// every vertex.
		double scale = 1 / (double)_dwgScale;

		ConstantList<Mesh>.Builder builder = ConstantList.CreateBuilder<Mesh>(rawMeshes.Count);

		foreach (var mesh in rawMeshes)
		{
			var vertices = ConvertToScaledVertices(mesh.Vertices.ToReadOnly(), scale);
			// The faces are passed through unchanged, because scaling moves vertices but leaves
			// the indices into them valid.
			builder.Add(new Mesh(vertices, mesh.Faces));
		}

		return builder.MoveToConstant();
	}

	private static Position3D[] ConvertToScaledVertices(
		ReadOnlyList<Gi.CadPoint3D> vertices,
		double scale)
	{
		Position3D[] vertexArray = new Position3D[vertices.Count];

		for (int i = 0; i < vertices.Count; i++)
		{
			vertexArray[i] = vertices[i].ToPoint(scale);
		}

		return vertexArray;
	}
}
