/*
 * Returns the Meter quantity a Distance already carries, with no conversion or check;
 * MeterToDistanceValueTypeConverter goes the other way.
 */
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class DistanceToMeterValueTypeConverter : ValueTypeConverter<Distance, Meter>
{
    public override Meter Convert(ExpressionEvaluationContext context, Distance distance) =>
        distance.Meter;
}
