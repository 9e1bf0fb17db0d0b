namespace Eldeza.CadViewDocuments.Stamps;

/// <summary>
/// Запрос заполнения одной таблицы штампа листа.
/// </summary>
/// <param name="Table">Таблица штампа листа.</param>
/// <param name="Fill">Новое заполнение граф или <see langword="null"/>, если таблица не требует записи.</param>
public readonly record struct StampTableRequest(StampTableKind Table, StampTableFill? Fill);
