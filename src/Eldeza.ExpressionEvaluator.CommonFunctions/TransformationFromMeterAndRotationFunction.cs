/*
 * Builds a transformation matrix from three Meter offsets and three angles. The offsets become a
 * Position3D translation, and EulerAngles.From turns the angles into a rotation. The translation
 * is then attached to that rotation.
 */
using Eldeza.ExpressionEvaluator;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class TransformationFromMeterAndRotationFunction
	: ICustomFunction<Meter, Meter, Meter, Angle, Angle, Angle, TransformationMatrix>
{
	/// <summary>
	/// Gets the function name.
	/// </summary>
	public string Name => "TransformationFromMeterAndRotation";

	/// <summary>
	/// Gets the function description.
	/// </summary>
	public string Description => Strings.TransformationFromMeterAndRotationDescription;



	public TransformationMatrix Evaluate(
		ExpressionEvaluationContext evaluationContext,
		Meter x,
		Meter y,
		Meter z,
		Angle xAngle,
		Angle yAngle,
		Angle zAngle)
	{
		var translation = new Position3D(x, y, z);
		// The angles go to EulerAngles.From in x, y, z order, matching the parameter names.
		var rotation = EulerAngles.From(xAngle, yAngle, zAngle);
		// The translation is applied through WithTranslation on the rotation result, not by
		// building a matrix from separate axes.
		return rotation.WithTranslation(translation);
	}
}
