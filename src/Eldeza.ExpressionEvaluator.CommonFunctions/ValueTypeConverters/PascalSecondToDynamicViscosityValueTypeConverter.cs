/*
 * Wraps a PascalSecond quantity into a DynamicViscosity value object via
 * DynamicViscosity.CreateOrThrow, so any validation rests with that factory; the context is
 * unused.
 */
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.HVAC;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class PascalSecondToDynamicViscosityValueTypeConverter : ValueTypeConverter<PascalSecond, DynamicViscosity>
{
    public override DynamicViscosity Convert(ExpressionEvaluationContext context, PascalSecond pascalSecond) =>
        DynamicViscosity.CreateOrThrow( pascalSecond );
}
