/*
 * Converts an Angle into a PrincipalAngle by passing the angle's Radian value to
 * PrincipalAngle.CreateOrThrow; the context argument is not used.
 */
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class AngleToPrincipalAngleValueTypeConverter : ValueTypeConverter<Angle, PrincipalAngle>
{
    public override PrincipalAngle Convert(ExpressionEvaluationContext context, Angle angle) =>
        PrincipalAngle.CreateOrThrow(angle.Radian);
}
