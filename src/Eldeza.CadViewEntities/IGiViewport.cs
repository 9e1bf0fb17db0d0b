/*
 * Viewport queries: transforms between model, world and eye space in both directions, and pixels
 * per meter near a point with or without perspective. Also view direction, camera target, line
 * type scale values and device corner coordinates through a Try method.
 */
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.CadViewEntities;

public interface IGiViewport
{
	TransformationMatrixStruct GetModelToEyeTransform();
	TransformationMatrixStruct GetEyeToModelTransform();
	TransformationMatrixStruct GetWorldToEyeTransform();
	TransformationMatrixStruct GetEyeToWorldTransform();
	(ScalarPerMeter XScalar, ScalarPerMeter YScalar) GetNumPixelsInUnitSquare(Position3D point, bool usePerspective);
	bool TryGetViewportDcCorners(out Position2D lowerLeft, out Position2D upperRight);
	Vector3 ViewDirection();
	Position3D GetCameraTarget();
	double LineTypeScaleMultiplier();
	double LineTypeGenerationCriteria();
}
