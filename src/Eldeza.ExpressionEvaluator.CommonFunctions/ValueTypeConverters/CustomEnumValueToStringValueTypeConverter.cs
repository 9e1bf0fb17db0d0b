/*
 * Returns a CustomEnumValue's string value, but only after checking it against the valid values
 * the evaluation context reports for that enum.
 */
using System.Linq;
using Eldeza.CommonValueObjects;
using Prisarix.Common.Guard;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class CustomEnumValueToStringValueTypeConverter : ValueTypeConverter<CustomEnumValue, string>
{
    public override string Convert(ExpressionEvaluationContext evaluationContext, CustomEnumValue from)
    {
        Guard.ThrowIf.Argument.IsNull( evaluationContext, nameof( evaluationContext ) );
        Guard.ThrowIf.Argument.IsNull( from, nameof( from ) );

        // The empty value skips the range check and always becomes an empty string.
        if( from.Equals( CustomEnumValue.Empty ) )
        {
            return string.Empty;
        }

        // If the context finds no range for this value, RangeValues.Empty stands in, so the
        // membership test below fails and the value is rejected.
        var rangeOfValidValues = evaluationContext.GetCustomEnumRangeValidValuesByValue( from ).ValueOrDefault( RangeValues.Empty );

        // Contains<object> compares each listed value with from by object equality.
        if( !rangeOfValidValues.Values.Contains<object>( from ) )
        {
            throw CustomEnumHelper.NewValueOutOfRangeException( from );
        }

        return from.Value;
    }
}
