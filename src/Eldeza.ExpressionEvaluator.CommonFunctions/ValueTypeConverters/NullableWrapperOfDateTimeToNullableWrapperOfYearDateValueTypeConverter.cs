/*
 * Converts a nullable DateTime wrapper into a nullable YearDate wrapper, keeping a missing value
 * missing.
 */
using System;
using Eldeza.CommonValueObjects;
using Eldeza.CommonValueObjects;
using Eldeza.ExpressionEvaluator;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters
{
    [ValueTypeConverter]
    internal sealed class NullableWrapperOfDateTimeToNullableWrapperOfYearDateValueTypeConverter : ValueTypeConverter<NullableWrapperOfStruct<DateTime>, NullableWrapperOfStruct<YearDate>>
    {
        public override NullableWrapperOfStruct<YearDate> Convert(ExpressionEvaluationContext context, NullableWrapperOfStruct<DateTime> from)
        {
            // The type pattern matches only when a DateTime is present, so a missing value yields
            // an empty wrapper rather than a YearDate built from some default date.
            if (!(from.Value is DateTime value))
            {
                return new NullableWrapperOfStruct<YearDate>(null);
            }

            return new NullableWrapperOfStruct<YearDate>(new YearDate(value));
        }
    }
}
