/*
 * Wraps a Pascal quantity into a Pressure value object via Pressure.CreateOrThrow, leaving any
 * validation to that factory; the context is unused.
 */
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class PascalToPressureValueTypeConverter : ValueTypeConverter<Pascal, Pressure>
{
    public override Pressure Convert(ExpressionEvaluationContext context, Pascal pascal) =>
        Pressure.CreateOrThrow(pascal);
}
