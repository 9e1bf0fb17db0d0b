using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Функция создания матрицы трансформации, повернутой на 90 градусов относительно глобальной координатной системы
/// </summary>
[CustomFunction]
public sealed class RotateOnHalfPiAroundZAxisFunction : ICustomFunction<TransformationMatrix>
{
    /// <summary>
    /// Имя функции.
    /// </summary>
    public string Name
        => "RotateOnHalfPiAroundZAxis";

    /// <summary>
    /// Описание функции.
    /// </summary>
    public string Description
        => Resources.Strings.RotateOnHalfPiAroundZAxisDescription;

    /// <summary>
    /// Вычисление.
    /// </summary>
    /// <param name="evaluationContext">Контекст вычисления выражения</param>
    public TransformationMatrix Evaluate(ExpressionEvaluationContext evaluationContext) => TargetTransformation;

    /// <summary>
    /// Матрица трансформации вращения на угол 90 градусов вокруг оси Z глобальной трансформации.
    /// </summary>
    private static readonly TransformationMatrix TargetTransformation = TransformationMatrix
        .Identity
        .RotateCoordinateSystem(Vector3.ZAxis, Angle.HalfPi);
}
