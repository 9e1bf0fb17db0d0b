/*
 * Expression function "GetConnectionPointTransformation" that returns the Transformation of the
 * named connection point in a ParametricGraphicState. An unknown name yields
 * TransformationMatrix.Identity, so a missing point acts as no transformation at all. A null name
 * or state throws.
 */
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class
	GetConnectionPointTransformationFunction : ICustomFunction<string, ParametricGraphicState, TransformationMatrix> {
	public string Name => "GetConnectionPointTransformation";

	public string Description => Resources.Strings.GetConnectionPointTransformation;

	public TransformationMatrix Evaluate(ExpressionEvaluationContext evaluationContext, string name,
		ParametricGraphicState state) {
		Guard.ThrowIf.Argument.IsNull(name);
		Guard.ThrowIf.Argument.IsNull(state);

		return !state.ConnectionPoints.TryGetValue(name, out var connectionPoint)
			? TransformationMatrix.Identity
			: connectionPoint.Transformation;
	}
}
