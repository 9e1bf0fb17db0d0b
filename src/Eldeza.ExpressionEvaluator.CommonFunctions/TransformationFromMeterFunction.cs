/*
 * Creates a translation-only transformation matrix from three Meter coordinates.
 */
using Eldeza.ExpressionEvaluator;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class TransformationFromMeterFunction : ICustomFunction<Meter, Meter, Meter, TransformationMatrix>
{
	/// <summary>
	/// Gets the function name.
	/// </summary>
	public string Name => "TransformationFromMeter";

	/// <summary>
	/// Gets the function description.
	/// </summary>
	public string Description => Strings.TransformationFromMeter;


	public TransformationMatrix Evaluate(
		ExpressionEvaluationContext evaluationContext,
		Meter x,
		Meter y,
		Meter z)
	{
		var translation = new Position3D(x, y, z);
		// The standard X, Y and Z axis vectors leave the orientation untouched. For example, x=1,
		// y=2, z=3 gives a matrix positioned at (1, 2, 3) with unrotated axes.
		return new TransformationMatrix(
			translation,
			Vector3.XAxis,
			Vector3.YAxis,
			Vector3.ZAxis);
	}
}
