/*
 * Wraps a Position3D in a transformation matrix that only translates, using the standard unit X, Y
 * and Z axes. It matches TransformationFromMeter but takes an existing position instead of
 * separate coordinates.
 */
using Eldeza.ExpressionEvaluator;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class TransformationFromPosition3DFunction : ICustomFunction<Position3D, TransformationMatrix>
{
	/// <summary>
	/// Gets the function name.
	/// </summary>
	public string Name => "TransformationFromPosition";

	/// <summary>
	/// Gets the function description.
	/// </summary>
	public string Description => Strings.TransformationFromPosition;



	public TransformationMatrix Evaluate(ExpressionEvaluationContext evaluationContext, Position3D position)
		=> new(position, Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis);
}
