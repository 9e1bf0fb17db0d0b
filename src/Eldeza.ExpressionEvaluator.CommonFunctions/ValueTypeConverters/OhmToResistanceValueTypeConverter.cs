/*
 * Wraps an Ohm quantity into a Resistance value object via Resistance.CreateOrThrow, leaving any
 * validation to that factory; the context is unused.
 */
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Electricity;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class OhmToResistanceValueTypeConverter : ValueTypeConverter<Ohm, Resistance>
{
    public override Resistance Convert(ExpressionEvaluationContext context, Ohm ohm) => 
        Resistance.CreateOrThrow( ohm );
}
