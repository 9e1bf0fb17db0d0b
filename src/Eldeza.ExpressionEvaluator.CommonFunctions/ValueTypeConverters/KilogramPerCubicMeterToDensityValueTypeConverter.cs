/*
 * Wraps a KilogramPerCubicMeter quantity into a Density value object via Density.CreateOrThrow, so
 * any validation rests with that factory; the context is unused.
 */
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class KilogramPerCubicMeterToDensityValueTypeConverter : ValueTypeConverter<KilogramPerCubicMeter, Density>
{
    public override Density Convert(ExpressionEvaluationContext context, KilogramPerCubicMeter kilogramPerCubicMeter) =>
        Density.CreateOrThrow( kilogramPerCubicMeter );
}
