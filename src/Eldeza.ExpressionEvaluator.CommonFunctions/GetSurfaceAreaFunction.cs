/*
 * Expression function "GetSurfaceArea" that returns the SurfaceArea already stored on a
 * ParametricGraphicState; it computes nothing itself and throws when the state is null.
 */
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class GetSurfaceAreaFunction : ICustomFunction<ParametricGraphicState, Area> {
	public string Name => "GetSurfaceArea";

	public string Description => Resources.Strings.GetSurfaceArea;

	public Area Evaluate(ExpressionEvaluationContext evaluationContext, ParametricGraphicState state) {
		Guard.ThrowIf.Argument.IsNull(state);

		return state.SurfaceArea;
	}
}
