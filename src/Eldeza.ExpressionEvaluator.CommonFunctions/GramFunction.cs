/*
 * Expression function "Gram" that builds a Kilogram value from a plain number by passing it to
 * Kilogram.FromGram, so the mass is held in the Kilogram type.
 */
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class GramFunction : ICustomFunction<double, Kilogram> {
	public string Name => "Gram";

	public string Description => Resources.Strings.GramDescription;

	public Kilogram Evaluate(ExpressionEvaluationContext evaluationContext, double value) {
		return ValueObjectsAccess.Kilogram.FromGram(value);
	}
}
