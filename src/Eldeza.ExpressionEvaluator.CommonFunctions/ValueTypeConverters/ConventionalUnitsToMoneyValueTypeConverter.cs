/*
 * Builds a Money value from a ConventionalUnits quantity via Money.CreateOrThrow; the evaluation
 * context plays no part.
 */
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class ConventionalUnitsToMoneyValueTypeConverter : ValueTypeConverter<ConventionalUnits, Money>
{
    public override Money Convert(ExpressionEvaluationContext context, ConventionalUnits conventionalUnits) =>
        Money.CreateOrThrow(conventionalUnits);
}
