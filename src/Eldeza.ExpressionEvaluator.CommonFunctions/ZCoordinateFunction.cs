/*
 * Exposes an expression function named Z that returns the Z coordinate of a Position3D as a Meter.
 * It complements WithoutZ, which drops that coordinate.
 */
using Eldeza.ExpressionEvaluator;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class ZCoordinateFunction : ICustomFunction<Position3D, Meter>
{
	/// <summary>
	/// Gets the function name.
	/// </summary>
	public string Name => "Z";

	/// <summary>
	/// Gets the function description.
	/// </summary>
	public string Description => Strings.ZCoordinateDescription;


	/// <summary>
	/// The coordinate is read straight from the position, so (1, 2, 3) yields 3.
	/// </summary>
	public Meter Evaluate(ExpressionEvaluationContext evaluationContext, Position3D position)
		=> position.Z;
}
