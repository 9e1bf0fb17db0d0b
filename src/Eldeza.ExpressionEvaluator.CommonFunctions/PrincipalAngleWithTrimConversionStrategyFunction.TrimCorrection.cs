using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Функция создания <see cref="PrincipalAngle"/> со значениями строго между 0 и PI.
/// </summary>
[CustomFunction]
public sealed class PrincipalAngleWithTrimConversionStrategyFunction : ICustomFunction<Angle, PrincipalAngle>
{
    /// <summary>
    /// Имя функции.
    /// </summary>
    public string Name
        => "PrincipalAngleWithTrimConversionStrategy";

    /// <summary>
    /// Описание функции.
    /// </summary>
    public string Description
        => Strings.PrincipalAngleWithTrimConversionStrategyDescription;

    /// <summary>
    /// Функция создания <see cref="PrincipalAngle"/> со значениями строго между 0 и PI.
    /// </summary>
    /// <param name="evaluationContext">Контекст вычисления выражения. Не используется.</param>
    /// <param name="angle">Угол.</param>
    public PrincipalAngle Evaluate(ExpressionEvaluationContext evaluationContext, Angle angle)
        => angle.ToPrincipalAngle(AngleConversionStrategy.TrimCorrection);
}
