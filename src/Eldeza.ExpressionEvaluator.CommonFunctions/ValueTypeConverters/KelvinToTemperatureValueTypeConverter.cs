/*
 * Wraps a Kelvin quantity into a Temperature value object via Temperature.CreateOrThrow, leaving
 * any validation to that factory; the context is unused.
 */
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class KelvinToTemperatureValueTypeConverter : ValueTypeConverter<Kelvin, Temperature>
{
    public override Temperature Convert(ExpressionEvaluationContext context, Kelvin kelvin) =>
        Temperature.CreateOrThrow( kelvin );
}
