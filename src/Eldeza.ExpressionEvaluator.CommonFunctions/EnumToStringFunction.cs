/*
 * Expression function "ToString" for a single enum value of type T, returning the text from a
 * ConcurrentLocalizedEnumConverter created anew on each call.
 */
using Prisarix.Common.CodeConventions.Attributes;
using Eldeza.Localization;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

public sealed class EnumToStringFunction<T> : ICustomFunction<T, string>
	where T : struct, Enum {
	public string Name => "ToString";

	public string Description => Resources.Strings.EnumToStringDescription;

	public string Evaluate(ExpressionEvaluationContext evaluationContext, T @enum) {
		return new ConcurrentLocalizedEnumConverter<T>().Convert(@enum);
	}
}
