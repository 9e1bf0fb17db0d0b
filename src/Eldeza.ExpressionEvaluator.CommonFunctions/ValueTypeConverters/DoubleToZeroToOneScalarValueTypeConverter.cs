/*
 * Turns a double into a ZeroToOneScalar through the ValueObjectsAccess alias for the units
 * library's factory; CreateOrThrow decides which inputs are refused, and the context is unused.
 */
using Prisarix.Common.InternationalSystemOfUnits;
using ValueObjectsAccess = Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class DoubleToZeroToOneScalarValueTypeConverter : ValueTypeConverter<double, ZeroToOneScalar>
{
    public override ZeroToOneScalar Convert(ExpressionEvaluationContext context, double from) =>
        ValueObjectsAccess.ZeroToOneScalar.CreateOrThrow( from );
}
