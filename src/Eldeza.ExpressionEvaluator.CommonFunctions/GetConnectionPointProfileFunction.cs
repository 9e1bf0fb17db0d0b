/*
 * Expression function "GetConnectionPointProfile" that looks up a connection point by name and
 * returns its ProfileType. An unknown name yields PipeProfileType.Ellipse, which callers cannot
 * tell apart from a real ellipse point.
 */
using Prisarix.Common.CodeConventions.Attributes;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class
	GetConnectionPointProfileFunction : ICustomFunction<string, ParametricGraphicState, PipeProfileType> {
	public string Name => "GetConnectionPointProfile";

	public string Description => Resources.Strings.GetConnectionPointProfile;

	public PipeProfileType Evaluate(ExpressionEvaluationContext evaluationContext, string name,
		ParametricGraphicState state) {
		Guard.ThrowIf.Argument.IsNull(name);
		Guard.ThrowIf.Argument.IsNull(state);

		return !state.ConnectionPoints.TryGetValue(name, out var connectionPoint)
			? PipeProfileType.Ellipse
			: connectionPoint.ProfileType;
	}
}
