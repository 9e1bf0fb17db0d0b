/*
 * Rebuilds a Distance as a Length from its Meter value through Length.CreateOrThrow; the context
 * is not consulted.
 */
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class DistanceToLengthValueTypeConverter : ValueTypeConverter<Distance, Length>
{
    public override Length Convert(ExpressionEvaluationContext context, Distance distance) =>
        Length.CreateOrThrow( distance.Meter );
}
