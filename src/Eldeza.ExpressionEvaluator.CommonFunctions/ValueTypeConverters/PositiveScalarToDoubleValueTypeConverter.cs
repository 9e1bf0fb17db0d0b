/*
 * Unwraps a PositiveScalar into a double through the type's explicit conversion; the context is
 * unused.
 */
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class PositiveScalarToDoubleValueTypeConverter : ValueTypeConverter<PositiveScalar, double>
{
    public override double Convert(ExpressionEvaluationContext context, PositiveScalar scalar) => (double)scalar;
}
