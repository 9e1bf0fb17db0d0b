/*
 * Prints a NonNegativeScalar by casting it to double and formatting with up to three decimals, so
 * 0.5 gives 0.5.
 */
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class NonNegativeScalarToStringValueTypeConverter : ValueTypeConverter<NonNegativeScalar, string>
{
    public override string Convert(ExpressionEvaluationContext context, NonNegativeScalar from) =>
        ( (double) from ).ToString( "0.###;-0.###;0" );
}
