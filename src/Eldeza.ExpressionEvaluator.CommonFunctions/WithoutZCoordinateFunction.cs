using Eldeza.ExpressionEvaluator;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Projects a 3D position onto the plane by dropping its height; the X and Y values are kept.
/// </summary>
[CustomFunction]
public sealed class WithoutZCoordinateFunction : ICustomFunction<Position3D, Position2D>
{
	/// <summary>
	/// Gets the function name.
	/// </summary>
	public string Name => "WithoutZ";

	/// <summary>
	/// Gets the function description.
	/// </summary>
	public string Description => Strings.WithoutZCoordinateDescription;


	/// <summary>
	/// Example: a position at (4, 2, 7) becomes the 2D position (4, 2).
	/// </summary>
	public Position2D Evaluate(ExpressionEvaluationContext evaluationContext, Position3D arg1)
		=> arg1.WithoutZCoordinate();
}
