using System;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Функция округления в указанную сторону double до int.
/// </summary>
[CustomFunction]
public sealed class RoundFunctionForDouble : ICustomFunction<double, int>
{
    /// <summary>
    /// Имя функции.
    /// </summary>
    public string Name
        => "Round";

    /// <summary>
    /// Описание функции.
    /// </summary>
    public string Description
        => Resources.Strings.RoundDescription;

    /// <summary>
    /// Функция округления в указанную сторону double до Int.
    /// </summary>
    /// <param name="evaluationContext">Контекст вычисления выражения</param>
    /// <param name="value">Округляемое значение.</param>
    public int Evaluate(ExpressionEvaluationContext evaluationContext, double value)
        => (int)Math.Round(value, MidpointRounding.AwayFromZero);
}
