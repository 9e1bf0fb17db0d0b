/*
 * Expression function "GetConnectionPointHeight" that looks up a connection point by name in a
 * ParametricGraphicState and returns its Height. An unknown name yields Length.Default instead of
 * an error, and a null name or state throws.
 */
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class
	GetConnectionPointHeightFunction : ICustomFunction<string, ParametricGraphicState, Length> {
	public string Name => "GetConnectionPointHeight";

	public string Description => Resources.Strings.GetConnectionPointHeight;

	public Length Evaluate(ExpressionEvaluationContext evaluationContext, string name,
		ParametricGraphicState state) {
		Guard.ThrowIf.Argument.IsNull(name);
		Guard.ThrowIf.Argument.IsNull(state);

		return !state.ConnectionPoints.TryGetValue(name, out var connectionPoint)
			? Length.Default
			: connectionPoint.Height;
	}
}
