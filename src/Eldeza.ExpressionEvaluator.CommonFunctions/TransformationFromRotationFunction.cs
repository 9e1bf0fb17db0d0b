/*
 * Returns a rotation-only transformation built from three Euler angles.
 */
using Eldeza.ExpressionEvaluator;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class TransformationFromRotationFunction
	: ICustomFunction<Angle, Angle, Angle, TransformationMatrix>
{
	/// <summary>
	/// Gets the function name.
	/// </summary>
	public string Name => "TransformationFromRotation";

	/// <summary>
	/// Gets the function description.
	/// </summary>
	public string Description => Strings.TransformationFromRotation;


	public TransformationMatrix Evaluate(
		ExpressionEvaluationContext evaluationContext,
		Angle xAngle,
		Angle yAngle,
		Angle zAngle)
	{
		// The result of EulerAngles.From is returned as the TransformationMatrix without any
		// translation. TransformationFromPosition3DAndRotation shows how to pair it with a
		// position.
		var rotation = EulerAngles.From(xAngle, yAngle, zAngle);
		return rotation;
	}
}
