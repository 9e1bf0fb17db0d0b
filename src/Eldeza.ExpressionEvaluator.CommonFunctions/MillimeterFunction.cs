/*
 * Expression function "Millimeter" that builds a Meter value from a plain number by passing it to
 * Meter.FromMillimeter, so the result is held in the Meter type.
 */
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class MillimeterFunction : ICustomFunction<double, Meter> {
	public string Name => "Millimeter";

	public string Description => Resources.Strings.MillimeterDescription;

	public Meter Evaluate(ExpressionEvaluationContext evaluationContext, double value) {
		return ValueObjectsAccess.Meter.FromMillimeter(value);
	}
}
