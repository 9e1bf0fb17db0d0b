using Eldeza.ModelsRepository.BasicData.Tables;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.TableView.Render;

/// <summary>
/// Данные для построения таблицы.
/// </summary>
public sealed record TableComposeInput(
    TableTemplate Template,
    TableViewDocumentRows DocumentRows);

/// <summary>
/// Ячейка общего вида для компонуемой таблицы.
/// </summary>
public sealed record TableRenderCell(string Text, TableCellStyle Style);
