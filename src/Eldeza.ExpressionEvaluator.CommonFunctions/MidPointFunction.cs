/*
 * Registered custom function that returns the midpoint of two 3D positions by averaging each
 * coordinate separately.
 */
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed partial class MidPointFunction : ICustomFunction<Position3D, Position3D, Position3D> {
	/// <summary>
	/// Named formula function returning the point halfway between two positions.
	/// </summary>
	public string Name => "MidPoint";

	public string Description => Resources.Strings.MidPointDescription;

	/// <summary>
	/// Each axis is averaged on its own, so first (2, 0, 4) and second (6, 2, 0) give (4, 1, 2).
	/// </summary>
	public Position3D Evaluate(ExpressionEvaluationContext evaluationContext, Position3D first, Position3D second) =>
		new((first.X + second.X) / 2, (first.Y + second.Y) / 2, (first.Z + second.Z) / 2);
}
