/*
 * Wraps a KilogramPerMeter quantity into a LinearWeight value object via
 * LinearWeight.CreateOrThrow, so any validation rests with that factory; the context is unused.
 */
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class KilogramPerMeterToLinearWeightValueTypeConverter : ValueTypeConverter<KilogramPerMeter, LinearWeight>
{
    public override LinearWeight Convert(ExpressionEvaluationContext context, KilogramPerMeter kilogramPerMeter) =>
         LinearWeight.CreateOrThrow( kilogramPerMeter );
}
