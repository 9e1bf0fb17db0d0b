/*
 * Prints Money as its amount in conventional units, read through the Account alias of
 * ValueObjectsAccess, with up to three decimals, so 12.3456 gives 12.346 and zero gives 0.
 */
using Account = Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class MoneyToStringValueTypeConverter : ValueTypeConverter<Money, string>
{
    public override string Convert(ExpressionEvaluationContext context, Money from) => 
        Account.ConventionalUnits.ValueInConventionalUnits( from.ConventionalUnits ).ToString( "0.###;-0.###;0" );
}
