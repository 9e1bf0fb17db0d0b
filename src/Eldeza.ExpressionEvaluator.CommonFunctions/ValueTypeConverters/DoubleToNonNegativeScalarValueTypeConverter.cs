/*
 * Turns a double into a NonNegativeScalar through the ValueObjectsAccess alias for the units
 * library's factory; CreateOrThrow decides which inputs are refused, and the context is unused.
 */
using Prisarix.Common.InternationalSystemOfUnits;
using ValueObjectsAccess = Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class DoubleToNonNegativeScalarValueTypeConverter : ValueTypeConverter<double, NonNegativeScalar>
{
    public override NonNegativeScalar Convert(ExpressionEvaluationContext context, double from) =>
        ValueObjectsAccess.NonNegativeScalar.CreateOrThrow( from );
}
