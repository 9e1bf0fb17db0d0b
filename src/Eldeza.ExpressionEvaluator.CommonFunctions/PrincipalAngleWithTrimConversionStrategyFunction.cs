/*
 * Exposes a formula function that converts an Angle to a PrincipalAngle with
 * AngleConversionStrategy.Trim; ToPrincipalAngle decides what happens to out-of-range angles.
 */
using Eldeza.Localization;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class PrincipalAngleWithTrimConversionStrategyFunction :
    ICustomFunction<Angle, PrincipalAngle>, IDocumentableFunction
{
    /// <summary>
    /// The strategy is fixed; this function offers no way to choose another one.
    /// </summary>
    public string Name => "PrincipalAngleWithTrimConversionStrategy";

    public string Description => Resources.Strings.PrincipalAngleWithTrimConversionStrategyDescription;

    public PrincipalAngle Evaluate(
        ExpressionEvaluationContext evaluationContext,
        Angle angle) =>
        angle.ToPrincipalAngle(AngleConversionStrategy.Trim);
}
