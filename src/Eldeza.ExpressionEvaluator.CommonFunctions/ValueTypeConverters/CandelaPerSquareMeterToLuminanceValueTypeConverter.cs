/*
 * Wraps a CandelaPerSquareMeter quantity into a Luminance value object through
 * Luminance.CreateOrThrow, so any check on the input is left to that factory; the context is
 * unused.
 */
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Lighting;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class CandelaPerSquareMeterToLuminanceValueTypeConverter : ValueTypeConverter<CandelaPerSquareMeter, Luminance>
{
    public override Luminance Convert(ExpressionEvaluationContext context, CandelaPerSquareMeter candelaPerSquareMeter) =>
        Luminance.CreateOrThrow(candelaPerSquareMeter);
}
