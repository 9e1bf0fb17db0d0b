/*
 * Produces a transformation matrix placed at a given position and oriented by three Euler angles.
 */
using Eldeza.ExpressionEvaluator;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class TransformationFromPosition3DAndRotationFunction
	: ICustomFunction<Position3D, Angle, Angle, Angle, TransformationMatrix>
{
	/// <summary>
	/// Gets the function name.
	/// </summary>
	public string Name => "TransformationFromPositionAndRotation";

	/// <summary>
	/// Gets the function description.
	/// </summary>
	public string Description => Strings.TransformationFromPositionAndRotation;



	public TransformationMatrix Evaluate(
		ExpressionEvaluationContext evaluationContext,
		Position3D position,
		Angle xAngle,
		Angle yAngle,
		Angle zAngle)
	{
		// The angles are turned into a rotation first. Only its XAxis, YAxis and ZAxis vectors are
		// carried into the new matrix, and the position comes from the argument.
		var transformation = EulerAngles.From(xAngle, yAngle, zAngle);
		return new TransformationMatrix(
			position,
			transformation.XAxis(),
			transformation.YAxis(),
			transformation.ZAxis());
	}
}
