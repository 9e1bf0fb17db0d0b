/*
 * Keeps the orientation of a transformation matrix but moves its origin to Position3D.Zero by
 * building a new matrix from the input's axes.
 */
using Eldeza.ExpressionEvaluator;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class TranslateToZeroPositionFunction : ICustomFunction<TransformationMatrix, TransformationMatrix>
{
	/// <summary>
	/// Gets the function name.
	/// </summary>
	public string Name => "TranslateToZeroPosition";

	/// <summary>
	/// Gets the function description.
	/// </summary>
	public string Description => Strings.TranslateToZeroPositionDescription;



	public TransformationMatrix Evaluate(
		ExpressionEvaluationContext evaluationContext,
		TransformationMatrix value)
	{
		// A null matrix throws before its axes are read.
		ThrowIf.Argument.IsNull(value);
		var position = Position3D.Zero;

		// Only XAxis, YAxis and ZAxis are copied across. For example, a matrix at (5, 0, 2)
		// becomes one at the origin with the same three axes.
		return new TransformationMatrix(
			position,
			value.XAxis,
			value.YAxis,
			value.ZAxis);
	}
}
