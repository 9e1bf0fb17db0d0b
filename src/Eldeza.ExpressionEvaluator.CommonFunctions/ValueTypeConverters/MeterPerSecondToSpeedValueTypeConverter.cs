/*
 * Wraps a MeterPerSecond quantity into a Speed value object via Speed.CreateOrThrow, leaving any
 * validation to that factory; the context is unused.
 */
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class MeterPerSecondToSpeedValueTypeConverter : ValueTypeConverter<MeterPerSecond, Speed>
{
    public override Speed Convert(ExpressionEvaluationContext context, MeterPerSecond meterPerSecond) =>
        Speed.CreateOrThrow( meterPerSecond );
}
