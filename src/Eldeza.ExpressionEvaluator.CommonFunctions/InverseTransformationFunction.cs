/*
 * Expression function "InverseTransformation" that returns value.Inverse() for a
 * TransformationMatrix, letting an expression undo a transformation; a null matrix throws.
 */
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class InverseTransformationFunction
	: ICustomFunction<TransformationMatrix, TransformationMatrix> {
	public string Name => "InverseTransformation";

	public string Description => Resources.Strings.InverseTransformationDescription;

	public TransformationMatrix Evaluate(ExpressionEvaluationContext evaluationContext, TransformationMatrix value) {
		Guard.ThrowIf.Argument.IsNull(value);

		return value.Inverse();
	}
}
