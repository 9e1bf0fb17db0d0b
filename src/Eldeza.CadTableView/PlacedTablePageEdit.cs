using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadTableView;

/// <summary>
/// Правка страницы размещённой таблицы.
/// </summary>
/// <param name="Page">Страница содержимого.</param>
/// <param name="Table">Таблица страницы.</param>
/// <param name="Change">Изменение страницы.</param>
internal sealed record PlacedTablePageEdit(TablePage Page, ObjectId Table, PlacedTablePageChange Change);
