/*
 * Expression function "Degree" that turns a plain number into a Radian by passing it to
 * Radian.FromDegree, so expressions can write angles as numbers.
 */
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class DegreeFunction : ICustomFunction<double, Radian> {
	public string Name => "Degree";

	public string Description => Resources.Strings.DegreeDescription;

	public Radian Evaluate(ExpressionEvaluationContext evaluationContext, double value) {
		return ValueObjectsAccess.Radian.FromDegree(value);
	}
}
