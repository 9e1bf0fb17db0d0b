/*
 * Turns a Length into a Distance through its Meter value. Guard rejects a null Length before
 * Distance.CreateOrThrow runs, so the property is never read on null.
 */
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class LengthToDistanceValueTypeConverter : ValueTypeConverter<Length, Distance>
{
    public override Distance Convert(ExpressionEvaluationContext context, Length length)
    {
        Guard.ThrowIf.Argument.IsNull( length, nameof( length ) );

        return Distance.CreateOrThrow( length.Meter );
    }
}
