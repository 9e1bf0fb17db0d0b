/*
 * Provides a ToString expression function that hands a MultilineString and a caller-chosen
 * separator to its ToSingleLineStringWithSeparator method, so the lines come back as one string.
 */
using Eldeza.CommonValueObjects;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.Guard;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
[DoNotGenerateOverloadForCollections]
public sealed class ToStringFunctionForMultilineStringWithSeparator : ICustomFunction<MultilineString, string, string>
{
	/// <summary>
	/// Gets the function name.
	/// </summary>
	public string Name => "ToString";

	/// <summary>
	/// Gets the function description.
	/// </summary>
	public string Description => Strings.MultilineStringToStringFunctionWithSeparator;


	public string Evaluate(ExpressionEvaluationContext evaluationContext, MultilineString multiline, string separator)
	{
		// Both arguments are checked before conversion, so a null separator or null multiline
		// string throws here; an empty separator is not rejected.
		ThrowIf.Argument.IsNull(separator);
		ThrowIf.Argument.IsNull(multiline);
		return multiline.ToSingleLineStringWithSeparator(separator);
	}
}
