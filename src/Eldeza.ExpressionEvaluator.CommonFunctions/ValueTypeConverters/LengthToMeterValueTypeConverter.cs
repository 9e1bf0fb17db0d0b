/*
 * Returns the Meter quantity held by a Length. Guard first rejects a null argument, so the caller
 * gets a guard exception instead of a failure on property access.
 */
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class LengthToMeterValueTypeConverter : ValueTypeConverter<Length, Meter>
{
    public override Meter Convert(ExpressionEvaluationContext context, Length length)
    {
        Guard.ThrowIf.Argument.IsNull( length, nameof( length ) );

        return length.Meter;
    }
}
