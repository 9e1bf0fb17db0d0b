/*
 * Registers a value type converter that turns an Ampere into a Current through
 * Current.CreateOrThrow and does not use the evaluation context.
 */
using Eldeza.ExpressionEvaluator.CommonFunctions;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Electricity;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters
{
    [ValueTypeConverter]
    internal sealed class AmpereToCurrentValueTypeConverter : ValueTypeConverter<Ampere, Current>
    {
        public override Current Convert(ExpressionEvaluationContext context, Ampere ampere)
        {
            return Current.CreateOrThrow(ampere);
        }
    }
}
