/*
 * Expression function "Distance" that returns first.DistanceTo(second) for two Position3D values,
 * leaving the whole calculation to Position3D.
 */
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class DistanceFunction : ICustomFunction<Position3D, Position3D, Distance> {
	public string Name => "Distance";

	public string Description => Resources.Strings.DistanceDescription;

	public Distance Evaluate(ExpressionEvaluationContext evaluationContext, Position3D first, Position3D second) {
		return first.DistanceTo(second);
	}
}
