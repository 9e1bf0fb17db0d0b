/*
 * Expression function "GramPerMeter" that builds a KilogramPerMeter value from a plain number
 * through KilogramPerMeter.FromGramPerMeter, so the result is held in the KilogramPerMeter type.
 */
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class GramPerMeterFunction : ICustomFunction<double, KilogramPerMeter> {
	public string Name => "GramPerMeter";

	public string Description => Resources.Strings.GramPerMeterDescription;

	public KilogramPerMeter Evaluate(ExpressionEvaluationContext evaluationContext, double value) {
		return ValueObjectsAccess.KilogramPerMeter.FromGramPerMeter(value);
	}
}
