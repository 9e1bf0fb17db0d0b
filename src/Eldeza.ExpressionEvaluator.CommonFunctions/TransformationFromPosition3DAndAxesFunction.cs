/*
 * Builds a transformation matrix directly from a position and three axis vectors that the caller
 * supplies.
 */
using Eldeza.ExpressionEvaluator;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class TransformationFromPosition3DAndAxesFunction
	: ICustomFunction<Position3D, Vector3, Vector3, Vector3, TransformationMatrix>
{
	/// <summary>
	/// Gets the function name.
	/// </summary>
	public string Name => "TransformationFromPositionAndAxes";

	/// <summary>
	/// Gets the function description.
	/// </summary>
	public string Description => Strings.TransformationFromPositionAndAxesDescription;



	/// <summary>
	/// The vectors go to the TransformationMatrix constructor in x, y, z order. No normalization or
	/// orthogonality check happens in this method.
	/// </summary>
	public TransformationMatrix Evaluate(
		ExpressionEvaluationContext evaluationContext,
		Position3D position,
		Vector3 xAxis,
		Vector3 yAxis,
		Vector3 zAxis) => new(position, xAxis, yAxis, zAxis);
}
