/*
 * Wraps a PascalPerMeter quantity into a PressurePerUnit value object via
 * PressurePerUnit.CreateOrThrow, so any validation rests with that factory; the context is unused.
 */
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.HVAC;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class PascalPerMeterToPressurePerUnitValueTypeConverter : ValueTypeConverter<PascalPerMeter, PressurePerUnit>
{
    public override PressurePerUnit Convert(ExpressionEvaluationContext context, PascalPerMeter pascalPerMeter) =>
        PressurePerUnit.CreateOrThrow( pascalPerMeter );
}
