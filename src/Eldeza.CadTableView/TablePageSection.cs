namespace Eldeza.CadTableView;

using Eldeza.TableView.Render;
using Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Раздел страницы ЧТЗ: структура раздела и его высота.
/// </summary>
/// <param name="Section">Структура раздела.</param>
/// <param name="Height">Высота раздела.</param>
internal sealed record TablePageSection(
    TableRenderSection Section,
    Distance Height);
