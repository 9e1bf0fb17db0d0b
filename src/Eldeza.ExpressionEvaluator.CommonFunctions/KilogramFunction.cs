/*
 * Expression function "Kilogram" that wraps a plain number in the Kilogram type through
 * Kilogram.FromKilogram, so expressions can write masses as numbers.
 */
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class KilogramFunction : ICustomFunction<double, Kilogram> {
	public string Name => "Kilogram";

	public string Description => Resources.Strings.KilogramDescription;

	public Kilogram Evaluate(ExpressionEvaluationContext evaluationContext, double value) {
		return ValueObjectsAccess.Kilogram.FromKilogram(value);
	}
}
