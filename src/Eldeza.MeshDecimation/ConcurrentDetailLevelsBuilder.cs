/*
 * Builds the detail levels for a mesh. It measures the vertex bounding box, asks the precision
 * calculator for an original and a simplified range, decimates the mesh, and keeps the decimated
 * copy only if enough faces were removed. The result has either two levels, the full mesh on the
 * original range and then the decimated mesh on the simplified range, or one level holding the
 * full mesh on the simplified range.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Mesh;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using Guard;

namespace Eldeza.MeshDecimation;

/// <summary>
/// Provides an implementation of <see cref="IConcurrentDetailLevelsBuilder"/>.
/// It is safe for multithreaded access.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal class ConcurrentDetailLevelsBuilder
	: IConcurrentDetailLevelsBuilder
{
	private const double MaxRelativeAreaChanging = 0.008;
	private const double MinFractionOfDecimatedCells = 0.4;
	private readonly IConcurrentPrecisionRangeCalculator _precisionRangeCalculator;
	/// <summary>
	/// A single decimation instance, configured with the area-change limit above, is reused for
	/// every call.
	/// </summary>
	private readonly MeshDecimation _meshDecimation = new(MaxRelativeAreaChanging);

	/// <summary>
	/// Initializes a new instance of the <see cref="ConcurrentDetailLevelsBuilder"/> class.
	/// </summary>
	/// <param name="precisionRangeCalculator">A service that provides business logic
	/// operations for calculation precision ranges.</param>
	/// <exception cref="ArgumentNullException">precisionRangeCalculator is null.</exception>
	public ConcurrentDetailLevelsBuilder(IConcurrentPrecisionRangeCalculator precisionRangeCalculator)
	{
		ThrowIf.Argument.IsNull(precisionRangeCalculator, nameof(precisionRangeCalculator));
		_precisionRangeCalculator = precisionRangeCalculator;
	}

	/// <inheritdoc/>
	public ConstantList<DetailLevel> GenerateDetailLevels(Mesh.Mesh mesh)
	{
		ThrowIf.Argument.IsNull(mesh, nameof(mesh));

		BoundingBox3D meshBoundingBox = GetMeshBoundingBox(mesh);
		PrecisionRange originalGraphicRange = _precisionRangeCalculator.GetOriginalGraphicRange(meshBoundingBox);
		PrecisionRange simplifiedGraphicRange = _precisionRangeCalculator.GetSimplifiedGraphicRange(meshBoundingBox);
		Mesh.Mesh decimatedMesh = _meshDecimation.Decimate(mesh);

		// Valuable means at least 40% of the faces were removed. For example, 1000 faces decimated
		// to 550 gives 1 - 0.55 = 0.45, so two levels are returned; decimating to 700 gives 0.3,
		// so one level is returned. With zero input faces the ratio is NaN, the comparison is
		// false, and two levels are returned.
		bool isDecimatedMeshValuable =
			!(1d - (double)decimatedMesh.Faces.Count / mesh.Faces.Count < MinFractionOfDecimatedCells);

		return isDecimatedMeshValuable
			? ConstantList.Create(
				new DetailLevel(mesh, originalGraphicRange),
				new DetailLevel(decimatedMesh, simplifiedGraphicRange))
			: ConstantList.Create(new DetailLevel(mesh, simplifiedGraphicRange));
	}

	private static BoundingBox3D GetMeshBoundingBox(Mesh.Mesh mesh)
	{
		var boxBuilder = new BoundingBox3D.Builder();
		boxBuilder.AddPoints(mesh.Vertices);
		
		return boxBuilder.Build();
	}
}
