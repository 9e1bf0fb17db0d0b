using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadViewDocuments.Stamps;

/// <summary>
/// Часть заполняемой таблицы штампа листа.
/// </summary>
/// <param name="Table">Таблица, к которой относится часть.</param>
/// <param name="BlockId">Блок-таблица, учитываемая при расчётах штампа.</param>
public readonly record struct StampTablePart(StampTableKind Table, ObjectId BlockId);
