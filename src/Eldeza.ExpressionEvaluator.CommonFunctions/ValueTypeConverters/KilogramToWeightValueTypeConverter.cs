/*
 * Wraps a Kilogram quantity into a Weight value object via Weight.CreateOrThrow, leaving any
 * validation to that factory; the context is unused.
 */
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class KilogramToWeightValueTypeConverter : ValueTypeConverter<Kilogram, Weight>
{
    public override Weight Convert(ExpressionEvaluationContext context, Kilogram kilogram) =>
        Weight.CreateOrThrow( kilogram );
}
