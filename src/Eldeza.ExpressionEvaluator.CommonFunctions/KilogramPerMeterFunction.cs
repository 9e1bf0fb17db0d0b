/*
 * Expression function "KilogramPerMeter" that wraps a plain number in the KilogramPerMeter type
 * through KilogramPerMeter.FromKilogramPerMeter, so expressions can write linear masses as
 * numbers.
 */
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class KilogramPerMeterFunction : ICustomFunction<double, KilogramPerMeter> {
	public string Name => "KilogramPerMeter";

	public string Description => Resources.Strings.KilogramPerMeterDescription;

	public KilogramPerMeter Evaluate(ExpressionEvaluationContext evaluationContext, double value) {
		return ValueObjectsAccess.KilogramPerMeter.FromKilogramPerMeter(value);
	}
}
