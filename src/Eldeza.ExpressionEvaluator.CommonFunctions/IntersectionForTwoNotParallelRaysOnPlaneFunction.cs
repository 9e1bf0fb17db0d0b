/*
 * Expression function "IntersectionForTwoNotParallelRaysOnPlane" that takes two rays, each a start
 * Position3D and a direction Vector3. It passes them to
 * LineIntersectionHelper.GetSingleIntersectionPointForTwoRays and returns the point that helper
 * produces.
 */
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public class IntersectionForTwoNotParallelRaysOnPlaneFunction
	: ICustomFunction<Position3D, Vector3, Position3D, Vector3, Position3D> {
	public string Name => "IntersectionForTwoNotParallelRaysOnPlane";

	public string Description => Resources.Strings.IntersectionForTwoNotParallelRaysOnPlaneDescription;

	public Position3D Evaluate(ExpressionEvaluationContext evaluationContext,
		Position3D firstPoint, Vector3 firstDirection, Position3D secondPoint, Vector3 secondDirection)
		=> Geometry.LineIntersectionHelper.GetSingleIntersectionPointForTwoRays(firstPoint, firstDirection, secondPoint, secondDirection);
}
