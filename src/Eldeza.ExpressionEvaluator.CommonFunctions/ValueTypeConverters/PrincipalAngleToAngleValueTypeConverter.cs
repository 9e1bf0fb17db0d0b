/*
 * Returns a PrincipalAngle as an Angle without change; the language accepts this only through an
 * implicit conversion or a base-type relation.
 */
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class PrincipalAngleToAngleValueTypeConverter : ValueTypeConverter<PrincipalAngle, Angle>
{
    public override Angle Convert(ExpressionEvaluationContext context, PrincipalAngle angle) => angle;
}
