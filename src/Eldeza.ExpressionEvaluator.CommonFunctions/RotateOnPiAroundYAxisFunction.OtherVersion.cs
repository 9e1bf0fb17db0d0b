using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Функция создания матрицы трансформации, повернутой на 180 градусов относительно глобальной координатной системы
/// </summary>
[CustomFunction]
public sealed class RotateOnPiAroundYAxisFunction : ICustomFunction<TransformationMatrix>
{
    /// <summary>
    /// Имя функции.
    /// </summary>
    public string Name
        => "RotateOnPiAroundYAxis";

    /// <summary>
    /// Описание функции.
    /// </summary>
    public string Description
        => Resources.Strings.RotateOnPiAroundYAxisDescription;

    /// <summary>
    /// Вычисление.
    /// </summary>
    /// <param name="evaluationContext">Контекст вычисления выражения</param>
    public TransformationMatrix Evaluate(ExpressionEvaluationContext evaluationContext) => TargetTransformation;

    /// <summary>
    /// Матрица трансформации вращения на угол 180 градусов вокруг оси Y глобальной трансформации.
    /// </summary>
    private static readonly TransformationMatrix TargetTransformation = TransformationMatrix
        .Identity
        .RotateCoordinateSystem(Vector3.YAxis, Angle.Pi);
}
