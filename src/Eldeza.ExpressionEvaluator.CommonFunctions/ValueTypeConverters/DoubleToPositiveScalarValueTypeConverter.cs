/*
 * Turns a double into a PositiveScalar through the ValueObjectsAccess alias for the units
 * library's factory; CreateOrThrow decides which inputs are refused, and the context is unused.
 */
using Prisarix.Common.InternationalSystemOfUnits;
using ValueObjectsAccess = Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class DoubleToPositiveScalarValueTypeConverter : ValueTypeConverter<double, PositiveScalar>
{
    public override PositiveScalar Convert(ExpressionEvaluationContext context, double from) =>
        ValueObjectsAccess.PositiveScalar.CreateOrThrow( from );
}
