namespace Eldeza.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// The full names of the documentation stages <see cref="StageInWordsFunction"/> gives.
/// </summary>
public sealed partial class StageInWordsFunction
{
    private const string DesignDocumentation = "Проектная документация";

    private const string WorkingDocumentation = "Рабочая документация";
}
