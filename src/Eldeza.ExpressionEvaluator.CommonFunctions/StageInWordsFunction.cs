using Prisarix.Common.Guard;
using System;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Функция подстановки расшифровки полной стадии из её сокращенного названия.
/// </summary>
[CustomFunction]
public sealed partial class StageInWordsFunction : ICustomFunction<string, string>
{
    /// <summary>
    /// Имя функции.
    /// </summary>
    public string Name
        => "StageInWords";

    /// <summary>
    /// Описание функции.
    /// </summary>
    public string Description
        => Resources.Strings.StageInWordsDescription;

    /// <summary>
    /// Функция для конвертации сокращенного обозначения П в полное DesignDocumentation и Р в WorkingDocumentation.
    /// </summary>
    public string Evaluate(ExpressionEvaluationContext evaluationContext, string stage)
    {
        // Surrounding spaces are ignored when matching the stage code. Any other value, including
        // an empty one, is returned unchanged and untrimmed.
        ThrowIf.Argument.IsNull(stage);

        return stage.Trim() switch
        {
            var trimmedStage when string.Equals(trimmedStage, "П", StringComparison.OrdinalIgnoreCase) => DesignDocumentation,
            var trimmedStage when string.Equals(trimmedStage, "Р", StringComparison.OrdinalIgnoreCase) => WorkingDocumentation,
            _ => stage
        };
    }
}
