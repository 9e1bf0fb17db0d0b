/*
 * Expression function "ToString" for a collection of a plain enum type. The constructor caches the
 * enum's values once. Evaluate walks that cached order, keeps the values the collection contains,
 * converts each with ConcurrentLocalizedEnumConverter and joins them with the separator.
 */
using Prisarix.Common.CodeConventions.Attributes;
using System.Text;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Eldeza.Localization;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

public sealed partial class EnumCollectionToStringFunction<TCollection, TEnum>
	: ICustomFunction<TCollection, string, string> where TCollection : IReadOnlyCollection<TEnum>
	where TEnum : struct, Enum {
	/// <summary>
	/// Holds the values in the order Type.GetEnumValues returns them; this order, not the
	/// collection's, decides the output order.
	/// </summary>
	private readonly IReadOnlyList<TEnum> _enumValues;

	public EnumCollectionToStringFunction() {
		var enumValues = new List<TEnum>();

		foreach (var val in typeof(TEnum).GetEnumValues()) {
			enumValues.Add((TEnum) val);
		}

		_enumValues = enumValues;
	}

	public string Name => "ToString";

	public string Description => Resources.Strings.EnumCollectionToStringFunction;

	public string Evaluate(ExpressionEvaluationContext evaluationContext, TCollection collection, string separator) {
		Guard.ThrowIf.Argument.IsNull(collection);
		Guard.ThrowIf.Argument.IsNull(separator);

		var sb = new StringBuilder();
		var converter = new ConcurrentLocalizedEnumConverter<TEnum>();

		// Text lists the enum values the collection holds, in enum order. An empty input yields an
		// empty string.
		foreach (var enumVal in GetCollectionInEnumOrder(collection)) {
			if (sb.Length != 0) {
				sb.Append(separator);
			}

			sb.Append(converter.Convert(enumVal));
		}

		return sb.ToString();
	}
	
	/// <summary>
	/// Each enum value is emitted at most once, so duplicates in the input collapse. For enum {A,
	/// B, C}, input {C, A, C} gives A's text, the separator, then C's text.
	/// </summary>
	private ReadOnlyList<TEnum> GetCollectionInEnumOrder(TCollection collection) {
		var result = new List<TEnum>();

		foreach (var enumValue in _enumValues) {
			if (collection.Contains(enumValue))
				result.Add(enumValue);
		}

		return result;
	}
}
