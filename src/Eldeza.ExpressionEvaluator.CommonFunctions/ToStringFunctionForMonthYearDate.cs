/*
 * Registers an expression function named ToString that turns a wrapped, possibly absent
 * MonthYearDate into text.
 */
using Eldeza.CommonValueObjects;
using Eldeza.ExpressionEvaluator;
using Eldeza.ExpressionEvaluator.CommonFunctions;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;


[CustomFunction]
public sealed class ToStringFunctionForMonthYearDate : ICustomFunction<NullableWrapperOfStruct<MonthYearDate>, string>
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
	/// An empty wrapper makes the null-conditional call yield null, and the coalesce then returns
	/// an empty string instead of null; otherwise the date's own ToString sets the format.
	/// </summary>
	public string Evaluate(ExpressionEvaluationContext evaluationContext, NullableWrapperOfStruct<MonthYearDate> value)
		=> value.Value?.ToString() ?? string.Empty;
}
