/*
 * Wraps a Meter quantity into a Length via Length.CreateOrThrow; LengthToMeterValueTypeConverter
 * performs the opposite step.
 */
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class MeterToLengthValueTypeConverter : ValueTypeConverter<Meter, Length>
{
    public override Length Convert(ExpressionEvaluationContext context, Meter meter) =>
        Length.CreateOrThrow( meter );
}
