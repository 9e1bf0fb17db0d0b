/*
 * Wraps a Meter quantity into a Distance via Distance.CreateOrThrow; this is the reverse of
 * DistanceToMeterValueTypeConverter.
 */
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class MeterToDistanceValueTypeConverter : ValueTypeConverter<Meter, Distance>
{
    public override Distance Convert(ExpressionEvaluationContext context, Meter meter) =>
        Distance.CreateOrThrow( meter );
}
