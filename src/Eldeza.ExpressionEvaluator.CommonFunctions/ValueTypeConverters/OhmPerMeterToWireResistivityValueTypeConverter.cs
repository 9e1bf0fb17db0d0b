/*
 * Wraps an OhmPerMeter quantity into a WireResistivity value object via
 * WireResistivity.CreateOrThrow, leaving any validation to that factory; the context is unused.
 */
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Electricity;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class OhmPerMeterToWireResistivityValueTypeConverter : ValueTypeConverter<OhmPerMeter, WireResistivity>
{
    public override WireResistivity Convert(ExpressionEvaluationContext context, OhmPerMeter ohmPerMeter) => 
        WireResistivity.CreateOrThrow( ohmPerMeter );
}
