using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Функция проекции матрицы трансформации на плоскость XOY.
/// </summary>
[CustomFunction]
public sealed class ProjectOnXOYFunction : ICustomFunction<TransformationMatrix, Position2D>
{
    /// <summary>
    /// Имя функции.
    /// </summary>
    public string Name
        => "ProjectOnXOY";

    /// <summary>
    /// Описание функции.
    /// </summary>
    public string Description
        => Resources.Strings.ProjectOnXOYDescription;

    /// <summary>
    /// Функция проекции матрицы трансформации на плоскость XOY.
    /// </summary>
    /// <param name="evaluationContext">Контекст вычисления выражения</param>
    /// <param name="matrix">Матрица трансформации для преобразования в функцию XOY.</param>
    public Position2D Evaluate(ExpressionEvaluationContext evaluationContext, TransformationMatrix matrix)
    {
        // Only the translation part of the matrix is used, so any rotation or scale in it is
        // dropped. The Z coordinate of the origin is discarded as well.
        ThrowIf.Argument.IsNull(matrix);

        // The result is the placement origin seen from above.
        return new(matrix.Translation.X, matrix.Translation.Y);
    }
}
