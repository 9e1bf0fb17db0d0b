/*
 * Expression function "Meter" that wraps a plain number in the Meter type through Meter.FromMeter,
 * so expressions can write lengths as numbers.
 */
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class MeterFunction : ICustomFunction<double, Meter> {
	public string Name => "Meter";

	public string Description => Resources.Strings.MeterDescription;

	public Meter Evaluate(ExpressionEvaluationContext evaluationContext, double value) {
		return ValueObjectsAccess.Meter.FromMeter(value);
	}
}
