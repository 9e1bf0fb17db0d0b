using System;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Функция для вычисления квадратного корня числа
/// </summary>
[CustomFunction]
public sealed class SqrtFunction : ICustomFunction<double, double>
{
    /// <summary>
    /// Возвращает имя функции.
    /// </summary>
    public string Name
        => "Sqrt";

    /// <summary>
    /// Описание функции.
    /// </summary>
    public string Description
        => Resources.Strings.SqrtFunctionDescription;

    /// <summary>
    /// Возвращает результат вычисления квадратного корня числа.
    /// </summary>
    /// <param name="evaluationContext">Контекст вычисления выражения.</param>
    /// <param name="value">Значение, для которого вычисляется корень.</param>
    /// <returns>Результат вычисления квадратного корня.</returns>
    public double Evaluate(ExpressionEvaluationContext evaluationContext, double value) =>
        Math.Sqrt(value);
}
