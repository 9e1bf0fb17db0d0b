using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Функция создания базовой величины "Угол" <see cref="Radian"/> из числа.
/// </summary>
[CustomFunction]
public sealed class RadianFunction : ICustomFunction<double, Radian>
{
    /// <summary>
    /// Имя функции.
    /// </summary>
    public string Name
        => "Radian";

    /// <summary>
    /// Описание функции.
    /// </summary>
    public string Description
        => Resources.Strings.RadianDescription;

    /// <summary>
    /// Функция создания базовой величины "Угол" <see cref="Radian"/> из числа.
    /// </summary>
    public Radian Evaluate(ExpressionEvaluationContext evaluationContext, double value)
        => ValueObjectsAccess.Radian.FromRadian(value);
}
