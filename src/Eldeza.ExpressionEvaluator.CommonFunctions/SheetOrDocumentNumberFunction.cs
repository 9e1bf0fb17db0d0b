using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using System.Collections.Generic;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Функция нумерации листов или документов
/// </summary>
[CustomFunction]
public sealed class SheetOrDocumentNumberFunction : ICustomFunction<IReadOnlyDictionary<InstanceId, string>, string, string>
{
    /// <summary>
    /// Имя функции.
    /// </summary>
    public string Name
        => "SheetOrDocumentNumber";

    /// <summary>
    /// Описание функции.
    /// </summary>
    public string Description
        => Resources.Strings.SheetOrDocumentNumberDescription;

    /// <summary>
    /// Вычисление
    /// </summary>
    /// <param name="evaluationContext">Контекст вычисления выражения</param>
    /// <param name="mainSetSheetOrDocumentAutoNumbers">Словарь Id экземпляра-Номер основного комплекта листов или документов из схемы документирования. Поле "Список листов и документов для нумерации" в схеме документирования представляет собой семейства экземпляров. <see cref="InstanceId"/> - Id одного из экземпляров в семействе </param>
    /// <param name="numberOverride">Значение номера для переопределения</param>
    public string Evaluate(
        ExpressionEvaluationContext evaluationContext,
        IReadOnlyDictionary<InstanceId, string> mainSetSheetOrDocumentAutoNumbers,
        string numberOverride)
    {
        // All three arguments are checked before the override test, so a null input throws even
        // when an override is given.
        ThrowIf.Argument.IsNull(evaluationContext);
        ThrowIf.Argument.IsNull(mainSetSheetOrDocumentAutoNumbers);
        ThrowIf.Argument.IsNull(numberOverride);

        // A non-empty override always wins, even if it is only whitespace. Only an empty string
        // falls back to the auto number looked up by the family id of the context. That lookup may
        // return an empty string when the family has no number.
        return numberOverride.Length > 0
            ? numberOverride
            : DocumentationNumberingLookup.GetValueOrEmpty(evaluationContext.FamilyId, mainSetSheetOrDocumentAutoNumbers);
    }
}
