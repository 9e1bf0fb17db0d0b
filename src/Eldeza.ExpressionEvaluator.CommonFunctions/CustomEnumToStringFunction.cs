/*
 * Single-value "ToString" for CustomEnumValue. CustomEnumValue.Empty gives an empty string with no
 * lookup. Any other value must appear among the valid range values the context reports for it, or
 * an out-of-range exception is thrown. Otherwise its Value text is returned.
 */
using Eldeza.CommonValueObjects;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Represents function that converts custom enums to string.
/// </summary>
[CustomFunction]
[DoNotGenerateOverloadForCollections]
public sealed class CustomEnumToStringFunction : ICustomFunction<CustomEnumValue, string> {
	public string Name => "ToString";

	public string Description => Resources.Strings.ToStringDescription;

	public string Evaluate(ExpressionEvaluationContext evaluationContext, CustomEnumValue value) {
		Guard.ThrowIf.Argument.IsNull(evaluationContext);
		Guard.ThrowIf.Argument.IsNull(value);

		if (value.Equals(CustomEnumValue.Empty))
			return string.Empty;

		var valueIsValid =
			evaluationContext.GetCustomEnumRangeValidValuesByValue(value).ValueOrDefault(RangeValues.Empty).Values
				.Contains(value);

		if (!valueIsValid)
			throw CustomEnumHelper.NewValueOutOfRangeException(value);

		return value.Value;
	}
}
