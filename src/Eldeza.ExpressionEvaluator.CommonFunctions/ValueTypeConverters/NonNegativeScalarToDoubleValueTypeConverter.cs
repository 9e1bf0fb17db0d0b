/*
 * Unwraps a NonNegativeScalar into a double through the type's explicit conversion; the context is
 * unused.
 */
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class NonNegativeScalarToDoubleValueTypeConverter : ValueTypeConverter<NonNegativeScalar, double>
{
    public override double Convert(ExpressionEvaluationContext context, NonNegativeScalar scalar) => (double)scalar;
}
