using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Функция разворота направления оси Z вокруг оси X.
/// </summary>
[CustomFunction]
public sealed class RevertZDirectionAroundXFunction : ICustomFunction<TransformationMatrix, TransformationMatrix>
{
    /// <summary>
    /// Имя функции.
    /// </summary>
    public string Name
        => "RevertZDirectionAroundX";

    /// <summary>
    /// Описание функции.
    /// </summary>
    public string Description
        => Resources.Strings.ReverseZDirectionAroundXDescription;

    /// <summary>
    /// Вычисление.
    /// </summary>
    public TransformationMatrix Evaluate(ExpressionEvaluationContext evaluationContext, TransformationMatrix value)
    {
        // Guarded here so that a null argument fails with an argument error before the matrix
        // method is called.
        ThrowIf.Argument.IsNull(value);

        // The result of the call is returned and the input variable is not reassigned here.
        return value.RevertZDirectionAroundX();
    }
}
