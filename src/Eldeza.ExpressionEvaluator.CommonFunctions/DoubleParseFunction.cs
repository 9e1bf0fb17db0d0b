/*
 * Expression function "DoubleParse" that converts a string to a double by handing it to
 * DoubleUtils.ParseWithInvariantCulture; the guard rejects a null string before parsing.
 */
using Prisarix.Common.CodeConventions.Attributes;
using Eldeza.Utils;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class DoubleParseFunction: ICustomFunction<string,double> {
	public string Name => "DoubleParse";

	public string Description => Resources.Strings.DoubleParseDescription;
	
	/// <summary>
	/// Converts string to double variable;
	/// </summary>
	public double Evaluate(ExpressionEvaluationContext evaluationContext, string originalString) {
		Guard.ThrowIf.Argument.IsNull(originalString);

		return DoubleUtils.ParseWithInvariantCulture(originalString);
	}
}
