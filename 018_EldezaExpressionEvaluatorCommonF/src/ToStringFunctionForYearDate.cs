using Eldeza.CommonValueObjects;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Registered under the shared name "ToString"; the evaluator tells it apart from the other
/// ToString functions by its year date parameter type.
/// </summary>
[CustomFunction]
public sealed class ToStringFunctionForYearDate : ICustomFunction<NullableWrapperOfStruct<YearDate>, string>
{
	/// <summary>
	/// Gets the function name.
	/// </summary>
	public string Name => "ToString";

	/// <summary>
	/// Gets the function description.
	/// </summary>
	public string Description => Strings.ToStringDescription;

	/// <summary>
	/// A missing date yields an empty string, as for a month/year date.
	/// </summary>
	public string Evaluate(ExpressionEvaluationContext evaluationContext, NullableWrapperOfStruct<YearDate> value)
		=> value.Value?.ToString() ?? string.Empty;
}
