/*
 * Decides whether a filter condition is incomplete: either no operator is chosen, or the reference
 * value is a formula whose text is blank (&& binds before ||).
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ExpressionEditor.Visualization;

internal static class FilterExpressionConditionExtensions
{
	internal static bool HasError(this IFilterExpressionCondition condition)
	{
		Guard.ThrowIf.Argument.IsNull(condition, nameof(condition));
		return condition.Operator == ComparisonOperator.NotSpecified
			|| condition.ReferenceValue.ReferenceValueType == ReferenceValueType.Formula
			&& string.IsNullOrWhiteSpace(condition.ReferenceValue.FormulaValue.Formula);
	}
}
