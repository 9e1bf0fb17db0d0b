using Prisarix.Common.Guard;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Функция нумерации семейства экземпляров в контексте вычисления выражения
/// </summary>
[CustomFunction]
public sealed class SequenceNumberFunction : ICustomFunction<uint>
{
    /// <summary>
    /// Имя функции.
    /// </summary>
    public string Name
        => "SequenceNumber";

    /// <summary>
    /// Описание функции.
    /// </summary>
    public string Description
        => Resources.Strings.SequenceNumberFunction;

    /// <summary>
    /// Функция нумерации семейства экземпляров в контексте вычисления выражения
    /// </summary>
    public uint Evaluate(ExpressionEvaluationContext evaluationContext)
    {
        // The context is needed here because the number comes from it.
        ThrowIf.Argument.IsNull(evaluationContext);

        // When the context has no generated id, the result is 0, so 0 cannot be told apart from an
        // unnumbered instance.
        return evaluationContext.GeneratedId.GetValueOrDefault();
    }
}
