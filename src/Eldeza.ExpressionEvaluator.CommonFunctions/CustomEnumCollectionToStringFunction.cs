/*
 * Expression function "ToString" that joins a list of CustomEnumValue into one string. It follows
 * the order of the valid range values that the evaluation context reports for that list, not the
 * order of the list itself. Each matched value is separated by the given separator.
 */
using System.Text;
using Eldeza.CommonValueObjects;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Extensions;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Changes CustomEnumValues collection to enumerated values string representation.
/// </summary>
[CustomFunction]
public sealed class CustomEnumCollectionToStringFunction
	: ICustomFunction<IReadOnlyList<CustomEnumValue>, string, string> {
	public string Name => "ToString";

	public string Description => Resources.Strings.EnumCollectionToStringFunction;

	public string Evaluate(ExpressionEvaluationContext evaluationContext, IReadOnlyList<CustomEnumValue> collection, string separator) {
		Guard.ThrowIf.Argument.IsNull(separator);
		Guard.ThrowIf.Argument.IsNull(collection);
		Guard.ThrowIf.Argument.IsNull(evaluationContext);

		// With no range found for the list, RangeValues.Empty is used in its place.
		var rangeValues =
			evaluationContext.GetCustomEnumRangeValidValuesByValue(collection).ValueOrDefault(RangeValues.Empty);

		CustomEnumHelper.ThrowIfThereIsValueOutOfRange(collection.ToReadOnly(), rangeValues);

		if (rangeValues.Values.IsEmpty())
			return string.Empty;

		var sb = new StringBuilder();

		// The loop walks the range rather than the input, so output follows range order and
		// repeated inputs appear once. For example, range {a, b, c}, input {c, a, c} and separator
		// ", " give "a, c".
		foreach (var obj in rangeValues.Values) {
			if (obj is CustomEnumValue enumValue && collection.Contains(enumValue)) {
				if (sb.Length != 0)
					sb.Append(separator);

				sb.Append(enumValue.Value);
			}
		}

		return sb.ToString();
	}
}
