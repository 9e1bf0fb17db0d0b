using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Функция создания матрицы трансформации, повернутой на угол относительно глобальной координатной системы
/// </summary>
[CustomFunction]
public sealed class RotateAroundZAxisFunction : ICustomFunction<Angle, TransformationMatrix>
{
    /// <summary>
    /// Имя функции.
    /// </summary>
    public string Name
        => "RotateAroundZAxis";

    /// <summary>
    /// Описание функции.
    /// </summary>
    public string Description
        => Resources.Strings.RotateAroundZAxisDescription;

    /// <summary>
    /// Вычисление.
    /// </summary>
    public TransformationMatrix Evaluate(ExpressionEvaluationContext evaluationContext, Angle angle)
        => TransformationMatrix.Identity.RotateCoordinateSystem(Vector3.ZAxis, angle);
}
