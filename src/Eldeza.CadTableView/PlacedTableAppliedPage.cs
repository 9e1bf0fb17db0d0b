using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadTableView;

/// <summary>
/// Состоявшаяся страница размещённой таблицы.
/// </summary>
/// <param name="Table">Таблица страницы.</param>
/// <param name="Page">Состоявшаяся страница содержимого.</param>
internal sealed record PlacedTableAppliedPage(ObjectId Table, TablePage? Page);
